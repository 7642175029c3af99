/*
 * Activates one list of GameObjects and deactivates another. This happens once at Awake when
 * TriggerAtStart is set, and again each time a collider with the configured Tag enters this
 * object's trigger. Both paths run TriggerGameObjects, which enables first and disables second, so
 * an object placed in both lists ends up inactive.
 */
using UnityEngine;

namespace Altatia.VFX
{
		[RequireComponent(typeof(Collider))]
		public class GameObjectColliderTrigger : MonoBehaviour
		{
				[ Tooltip ( "Will enable/disable the GameObjects at Awake() if true" ) ]
				public bool TriggerAtStart;

				public GameObject[] ObjectsToEnable;
				public GameObject[] ObjectsToDisable;
				[ Tooltip ( "The tag of the Object entering the Collider trigger" ) ]
				public string Tag = "Player";

				void Awake()
				{
						if(TriggerAtStart)
								TriggerGameObjects();
			
				}

				void OnTriggerEnter( Collider otherObject )
				{
						if(otherObject.CompareTag(Tag))
								TriggerGameObjects();
			
				}

				void TriggerGameObjects()
				{
						// A null list is skipped; a null entry inside a non-null list is not
						// checked.
						if(ObjectsToEnable!=null)
						{
								for(int i =0;i<ObjectsToEnable.Length;i++)
								{
										ObjectsToEnable[i].SetActive(true);
								}
						}

						if(ObjectsToDisable!=null)
						{
								for(int i =0;i<ObjectsToDisable.Length;i++)
								{
										ObjectsToDisable[i].SetActive(false);
								}
						}
				}
		}
}
