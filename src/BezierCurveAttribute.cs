/*
 * Property attribute that carries a list of Bezier curves and a string array of display options.
 */
using System.Collections.Generic;
using UnityEngine;

public class BezierCurveAttribute : PropertyAttribute
{
    public List<BezierCurve> curves;
    public string[] displayOptions;
}
