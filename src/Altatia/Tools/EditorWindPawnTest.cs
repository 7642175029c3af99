/*
 * Calls Update on the assigned EnvironmentPawns every frame, in edit mode as well as play mode.
 */
using UnityEngine;

namespace Altatia.Tools
{
    [ExecuteInEditMode]
    public class EditorWindPawnTest : MonoBehaviour
    {
        public EnvironmentPawns Pawns;

        void Update()
        {
            // Update only runs while a Pawns reference is assigned in the inspector.
            if (Pawns != null)
                Pawns.Update();
        }
    }
}
