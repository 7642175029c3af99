/*
 * Plain data for a shootable property that holds only an integer angle range.
 */
using UnityEngine;

public class RandomStartDirectionInfo : ShootablePropertyInfo
{
    public int startAngle;
    
    public int endAngle;
}
