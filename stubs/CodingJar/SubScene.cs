// Stand-in for CodingJar's Advanced Multi-Scene: the component that marks a sub-scene root.
using UnityEngine;

namespace CodingJar.AdditiveScenes
{
    public class SubScene : MonoBehaviour
    {
    }
}
