/*
 * Teleports the boss to a vector or to gameObjectModel's position, can also set its rotation, and
 * finishes within OnEnter.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Boss")]
	public class PMWarpBoss : PMBossAction
	{
		public bool useGameObjectDestination;

		public Vector3 vectorDestination;

		public bool updateRotation;

		public bool useGameObjectRotation;

		public Vector3 newRotation;

		public GameObject gameObjectModel;

		public override void OnEnter()
		{
			base.OnEnter();
			if (useGameObjectDestination)
			{
				if (gameObjectModel != null)
				{
					// An enabled agent is moved with Warp, while a disabled one lets the transform
					// be set directly.
					if (pawnController.navMeshAgent.enabled)
					{
						pawnController.navMeshAgent.Warp(gameObjectModel.transform.position);
					}
					else
					{
						pawnController.transform.position = gameObjectModel.transform.position;
					}
				}
				else
				{
					// Without a model the position stays unchanged, but rotation handling below
					// still runs.
					Debug.LogWarning("Warning: Using game object model in PMWarpBoss action, but no game object entered.", null);
				}
			}
			else if (pawnController.navMeshAgent.enabled)
			{
				pawnController.navMeshAgent.Warp(vectorDestination);
			}
			else
			{
				pawnController.transform.position = vectorDestination;
			}
			if (updateRotation)
			{
				if (useGameObjectRotation)
				{
					if (gameObjectModel != null)
					{
						pawnController.transform.rotation = gameObjectModel.transform.rotation;
					}
					else
					{
						Debug.LogWarning("Warning: Using game object model in PMWarpBoss action, but no game object entered.", null);
					}
				}
				else
				{
					// newRotation holds Euler angles in degrees.
					pawnController.transform.rotation = Quaternion.Euler(newRotation);
				}
			}
			Finish();
		}
	}
}
