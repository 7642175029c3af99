// Stand-in for the Melee Weapon Trail component: holds whether it emits.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
    public bool Emit = true;
}
