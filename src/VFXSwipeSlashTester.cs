/*
 * In play mode, waits two seconds after Start and plays the slash once. Every Update also forwards
 * editorTime to DrawEditor, which only acts outside play mode.
 */
using System.Collections;
using UnityEngine;



[ ExecuteInEditMode ]
public class VFXSwipeSlashTester : MonoBehaviour
{
		public SwipeSlash swipeSlashComponent;
		public VFXSwipeSlash vfxSwipeSlashComponent;
		public float editorTime;

		IEnumerator Start()
		{
				if (!Application.isPlaying) yield break;

				yield return new WaitForSeconds( 2 );

				vfxSwipeSlashComponent.Draw( swipeSlashComponent );
		}

		void Update()
		{
				vfxSwipeSlashComponent.DrawEditor( swipeSlashComponent , editorTime );
		}

}
