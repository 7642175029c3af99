/*
 * Draws an on-screen column of buttons, one per test group, that switch a GameObject's active
 * state or a MonoBehaviour's enabled flag. OnGUI reads each target's current state to tint its
 * button, blue when on and red when off. A click passes the opposite state to ToggleGroup, which
 * applies it and sets the optional second object to the inverse.
 */
using UnityEngine;
using System;

namespace Altatia.Tools {
	//Simple Test Interface to toggle on/off VFXs
	public class VFXTesterInterface : MonoBehaviour {
		
		[Serializable]
		public class TestGroup{
			public UnityEngine.Object obj;
			public UnityEngine.Object objToDisable;
			public string label;
		}
		public TestGroup[] TestGroups;
		void OnGUI(){
			
			if(TestGroups != null && TestGroups.Length > 0){
				
				// The area is 500 pixels wide and sits 20 pixels in from the right and top edges.
				GUILayout.BeginArea(new Rect(Screen.width-500-20, 20, 500, Screen.height-20));
				
				for(int i=0; i<TestGroups.Length; i++){
					
					// A target that is neither a GameObject nor a MonoBehaviour gets no button.
					if(TestGroups[i].obj is GameObject){
						GameObject go = TestGroups[i].obj as GameObject;						
						GUI.color = go.activeSelf ? new Color(0.8f, 0.8f, 1f) : new Color(1, 0.8f, 0.8f);
						
						if( GUILayout.Button(TestGroups[i].label) ){
							ToggleGroup(TestGroups[i], !go.activeSelf);
						}	
					
					}else if(TestGroups[i].obj is MonoBehaviour){
						MonoBehaviour mono = TestGroups[i].obj as MonoBehaviour;						
						GUI.color = mono.enabled ? new Color(0.8f, 0.8f, 1f) : new Color(1, 0.8f, 0.8f);
						
						if( GUILayout.Button(TestGroups[i].label) ){
							ToggleGroup(TestGroups[i], !mono.enabled);
						}
					}
					
				}
				
				GUILayout.EndArea();
				
			}
			
		}
		
		private void ToggleGroup(TestGroup group, bool toggle){
			if(group.obj is GameObject){
				GameObject go = group.obj as GameObject;
				go.SetActive(toggle);
			}else if(group.obj is MonoBehaviour){
				MonoBehaviour mono = group.obj as MonoBehaviour;
				mono.enabled = toggle;
			}
			
			// objToDisable always ends in the opposite state, so turning a group on turns this
			// object off and turning it off turns this object on.
			if(group.objToDisable != null){
				if(group.objToDisable is GameObject){
					GameObject go2 = group.objToDisable as GameObject;
					go2.SetActive(!toggle);
				}else if(group.objToDisable is MonoBehaviour){
					MonoBehaviour mono2 = group.objToDisable as MonoBehaviour;
					mono2.enabled = !toggle;
				}
			}
		}
	}
}
