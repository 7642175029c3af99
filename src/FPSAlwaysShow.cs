/*
 * At Awake, moves this object under _alwaysShowParent when the alwaysShowFPS tweakable is set.
 */
using UnityEngine;

public class FPSAlwaysShow : MonoBehaviour{
    public Transform _alwaysShowParent;

    private void Awake() {
        if (Tweakables.instance.debugSettings.alwaysShowFPS) {
            transform.SetParent(_alwaysShowParent);
        }
    }
}
