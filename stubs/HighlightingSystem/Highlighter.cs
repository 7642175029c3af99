// Stand-in for the HighlightingSystem: a highlighter component holding its highlight colour and see-through state.
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        public bool IsOn { get; private set; }
        public Color Color { get; private set; }
        public bool SeeThrough { get; private set; } = true;

        public void On(Color color) { IsOn = true; Color = color; }
        public void Off() => IsOn = false;
        public void SeeThroughOn() => SeeThrough = true;
        public void SeeThroughOff() => SeeThrough = false;

        /// <summary>Picks up the renderers and materials again after they changed; nothing is drawn here.</summary>
        public void ReinitMaterials() { }
    }
}
