// Stand-in for the Shroud cloth plugin's instance component: holds the wind the game sets.
using UnityEngine;

public class ShroudInstance : MonoBehaviour
{
    public Vector4 Wind { get; private set; }

    public void UpdateWind(Vector4 wind) => Wind = wind;
}
