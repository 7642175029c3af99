/*
 * Deactivates its GameObject on Awake and again on each enable whenever no active object in the
 * scene carries the configured Tag.
 */
using UnityEngine;

namespace Altatia.VFX
{
		public class EnableIfTagFound : MonoBehaviour
		{
				[ Tooltip( "The tag to find in the Scene" ) ]
				public string Tag = "Water";

				void Awake()
				{
						if (!SceneHasTag())
								gameObject.SetActive( false );
				}

				void OnEnable()
				{
						if (!SceneHasTag())
								gameObject.SetActive( false );
				}

				private bool SceneHasTag()
				{
						return GameObject.FindGameObjectWithTag( Tag ) != null;
				}
		}
}
