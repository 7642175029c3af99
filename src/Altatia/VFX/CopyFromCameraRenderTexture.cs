/*
 * Makes thisCamera follow refCamera, copying its position plus offset, its rotation and its field
 * of view, and sets the viewport height to one over the reference aspect. In play mode the copy
 * runs in LateUpdate; in edit mode it runs in Update only when executeInEditMode is set. With
 * useMainCamera, the reference is Camera.current in edit mode and Camera.main otherwise.
 */
using UnityEngine;

namespace Altatia.VFX {
    [ExecuteInEditMode]
    public class CopyFromCameraRenderTexture : MonoBehaviour {
        public bool useMainCamera = false;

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
            if (useMainCamera) {
                if (executeInEditMode && !Application.isPlaying)
                    refCamera = Camera.current;
                else
                    refCamera = Camera.main;
            }

            if (refCamera == null)
                return;

            thisCamera.transform.position = refCamera.transform.position + offset;
            thisCamera.transform.rotation = refCamera.transform.rotation;
            thisCamera.fieldOfView = refCamera.fieldOfView;
            
            // An aspect of 16/9 gives a rect height of 0.5625.
            float hRatio = 1 / refCamera.aspect;
            thisCamera.rect = new Rect(0, 0, 1, hRatio);
        }
    }
}
