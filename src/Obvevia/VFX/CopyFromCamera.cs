/*
 * Copies refCamera's position plus offset, its rotation and its field of view onto thisCamera. In
 * play mode this runs in LateUpdate; in edit mode it runs in Update only when executeInEditMode is
 * set. Nothing happens while refCamera is unassigned.
 */
using UnityEngine;

namespace Obvevia.VFX {
    [ExecuteInEditMode]
    public class CopyFromCamera : MonoBehaviour {
        public Camera refCamera;
        public Camera thisCamera;
        public Vector3 offset;

        public bool executeInEditMode = false;

        // Update is called once per frame
        void Update() {
            if (!Application.isPlaying && executeInEditMode) {
                Copy();
            }
        }

        private void LateUpdate() {
            if (!Application.isPlaying)
                return;
            Copy();
        }

        private void Copy() {
            if (refCamera == null)
                return;

            thisCamera.transform.position = refCamera.transform.position + offset;
            thisCamera.transform.rotation = refCamera.transform.rotation;
            thisCamera.fieldOfView = refCamera.fieldOfView;
        }
    }
}
