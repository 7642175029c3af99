using UnityEngine;

/// <summary>
/// A particle system drawn together with a line renderer (the shockwave charge arcs).
/// </summary>
[System.Serializable]
public class ParticleLines
{
    public ParticleSystem _ps;
    public LineRenderer _line;
}
