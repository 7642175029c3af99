// Stand-in for the Dynamic Bone component: holds the force the game applies to the bone chain.
using UnityEngine;

public class DynamicBone : MonoBehaviour
{
    public Vector3 m_Force = Vector3.zero;
}
