/*
 * Draws decals into the deferred G-buffer of each camera that renders this object. One shared
 * command buffer runs before lighting and is attached once to every such camera. It is rebuilt
 * only when the DeferredDecalSystem singleton sets shouldUpdateCommandBuffer. A rebuild draws the
 * cube mesh with each visible decal's material into the diffuse target, then the normals target,
 * then both at once. Disabling the component, or rendering while inactive, detaches the buffer
 * from every recorded camera and clears the list, so a later render attaches it again.
 */
using UnityEngine;

namespace Altatia.VFX
{

    [ExecuteInEditMode]
    public class DeferredDecalRenderer : MonoBehaviour
    {
        public Mesh m_CubeMesh;

        int normalsID;

        private UnityEngine.Rendering.CommandBuffer cmdBuffer;
        /// <summary>
        /// GBuffer0 and GBuffer2 bound together as multiple render targets, for decals that write
        /// albedo and normals in one draw.
        /// </summary>
        private UnityEngine.Rendering.RenderTargetIdentifier[] mrt =
		{
			UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer0, // Diffuse
			UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer2 // Normals
		};
        /// <summary>
        /// Cameras that currently carry cmdBuffer; it prevents attaching the buffer twice and lets
        /// OnDisable detach it from each of them.
        /// </summary>
        private System.Collections.Generic.List<Camera> mCameraList = new System.Collections.Generic.List<Camera>();

        private void Awake()
        {
            normalsID = Shader.PropertyToID("_NormalsCopy");
            // When the Tweakables setting turns deferred decals off, the component disables itself
            // at startup, so no camera ever receives the buffer.
            if (!global::Tweakables.instance.vfxSettings.useDeferredDecals)
                enabled = false;
        }
        public void OnDisable()
        {
            foreach (var cam in mCameraList)
            {
                if (cam != null && cmdBuffer != null)
                    cam.RemoveCommandBuffer(UnityEngine.Rendering.CameraEvent.BeforeLighting, cmdBuffer);
            }
            mCameraList.Clear();
        }

        public void OnRenderObject()
        {
            // Activity is checked here as well; if the object is inactive or disabled, the buffer
            // is detached from all cameras instead of being used.
            var isEnabled = gameObject.activeInHierarchy && enabled;
            if (!isEnabled)
            {
                OnDisable();
                return;
            }

            var cam = Camera.current;
            if (!cam)
                return;
            // Cameras tagged ExcludedDecalCamera never get the buffer attached.
            if (cam.CompareTag("ExcludedDecalCamera"))
                return;

            if (cmdBuffer == null)
            {
                cmdBuffer = new UnityEngine.Rendering.CommandBuffer();
                cmdBuffer.name = "Deferred decals";
            }
            // Every camera holds the same buffer object, so one rebuild below updates them all.
            if (!mCameraList.Contains(cam))
            {
                mCameraList.Add(cam);
                cam.AddCommandBuffer(UnityEngine.Rendering.CameraEvent.BeforeLighting, cmdBuffer);
            }

            DeferredDecalSystem system = DeferredDecalSystem.instance;

            // The flag is reset before the rebuild, so one request produces one rebuild shared by
            // all cameras rather than one per camera.
            if (system.shouldUpdateCommandBuffer)
            {
                system.shouldUpdateCommandBuffer = false;
                cmdBuffer.Clear();

                // Backup buffers
                cmdBuffer.GetTemporaryRT(normalsID, -1, -1);
                // Copies the current normals into a temporary texture at camera pixel size (-1,
                // -1), registered as _NormalsCopy, before GBuffer2 becomes a render target below.
                cmdBuffer.Blit(UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer2, normalsID);
                //Diffuse
                cmdBuffer.SetRenderTarget(UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer0, UnityEngine.Rendering.BuiltinRenderTextureType.CameraTarget); // Set the render targets to the diffuse buffer
                // Decals with visible set to false are skipped; each drawn decal places the cube
                // mesh with its own world matrix.
                foreach (var decal in system.m_DecalsDiffuse)
                {
                    if (!decal.visible)
                        continue;

                    cmdBuffer.DrawMesh(m_CubeMesh, decal.transform.localToWorldMatrix, decal.m_Material);
                }

                //Normals 
                cmdBuffer.SetRenderTarget(UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer2, UnityEngine.Rendering.BuiltinRenderTextureType.CameraTarget); // Set the render targets to the normals buffer
                foreach (var decal in system.m_DecalsNormals)
                {
                    if (!decal.visible)
                        continue;
                    cmdBuffer.DrawMesh(m_CubeMesh, decal.transform.localToWorldMatrix, decal.m_Material);
                }

                //Both
                cmdBuffer.SetRenderTarget(mrt, UnityEngine.Rendering.BuiltinRenderTextureType.CameraTarget); // Sets the render targets to both the diffuse and normals buffer for scripts that use both
                int drawnBothDecals = 0;
                foreach (var decal in system.m_DecalsBoth)
                {
                    if (!decal.visible)
                        continue;
                    cmdBuffer.DrawMesh(m_CubeMesh, decal.transform.localToWorldMatrix, decal.m_Material);
                    ++drawnBothDecals;
                }

                // Restore buffers
                cmdBuffer.ReleaseTemporaryRT(normalsID);
            }
        }

    }
}
