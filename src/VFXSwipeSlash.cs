/*
 * Plays a radial slash effect made of three masked layers (edge, area and volume) under one root
 * object, timed from a SwipeSlash's angles, speed and lifespan. Each layer renders a per-instance
 * copy of its reference material. Init recreates those copies and hides the root, and OnDisable
 * hands the reference materials back to the renderers. Draw stores the SwipeSlash, runs Init and
 * Warmup, then the Play coroutine feeds elapsed time to DrawVFX each frame until lifespan, sweep
 * time and remanence have passed. DrawEditor previews a given time outside play mode, and Warmup
 * must run before DrawVFX because it sets sign and radialMoveTime.
 */
using System.Collections;
using UnityEngine;

[ ExecuteInEditMode ]
public class VFXSwipeSlash : MonoBehaviour
{
		private Material iEdgeMaterial;
		[ Tooltip( "Y offset from this transform position" ) ]
		public float yOffset;
		public VFXSwipeSlash.Structura structura;
		private Material iAreaMaterial;
		private Material iVolumeMaterial;
		private float _timer;
		/// <summary>
		/// +1 when the sweep goes from the lower to the higher angle, -1 otherwise; set by Warmup
		/// and read by every mask call.
		/// </summary>
		private float sign;
		private float angleDiff;
		/// <summary>
		/// Seconds the leading edge takes to sweep from startAngle to endAngle.
		/// </summary>
		private float radialMoveTime;
		/// <summary>
		/// Null until Draw or DrawEditor supplies one; InitRoot reads it to choose the root scale.
		/// </summary>
		private SwipeSlash swipeSlashLogic;
		[ Tooltip( "Additional time for Volumetric effects (to get a nice fade out). Complete VFX is done after LifeSpan+Remanence" ) ]
		public float remanence = 0.5f;

		void OnEnable()
		{
				// Refreshes isSetup, which Init checks before touching any reference.
				structura.Check();

				Init();
		}

		void OnDisable()
		{
				// Init stops any running Play and resets the root. The copies it makes are
				// destroyed right after, and the renderers get their reference materials back, so
				// no per-instance copy stays assigned while disabled.
				Init();
				DestroyMaterials();
				ReassignReferenceMaterials();
		}

		private void Init()
		{
				// Cancels a running Play, so a new Draw restarts the effect instead of running two
				// timelines at once.
				StopAllCoroutines();

				if (!structura.isSetup) {
						Debug.LogWarning( "Missing fields in Structura, Fix this" ,this);
						return;
				}

				InitRoot();
				DestroyMaterials();
				InstantiateMaterials();
				// Hidden until Play or DrawVFX shows it again.
				structura.rootObject.SetActive( false );
		}

		private void InitRoot()
		{
				structura.rootObject.transform.localPosition = new Vector3( 0,yOffset, 0 );
				structura.rootObject.transform.localRotation = Quaternion.identity;

				// Without a SwipeSlash, as on the first OnEnable, there is no radius ratio, so
				// unit scale is used.
				if(swipeSlashLogic)
				{
						structura.rootObject.transform.localScale = GetRootScale();
				}
				else
				{
						structura.rootObject.transform.localScale = Vector3.one;
				}
		}

		private Vector3 GetRootScale()
		{
				// Scales meshes authored at referenceRadius to the close-combat radius times the
				// ratio: referenceRadius 8, closeCombatRadius 4 and ratio 1 give a scale of 0.5.
				return Vector3.one / structura.referenceRadius * Tweakables.instance.ccmSettings.closeCombatRadius *
				       swipeSlashLogic.ccmRadiusRatio;
		}

		private void InstantiateMaterials()
		{
				// The copies go in as sharedMaterial, so DrawVFX sets per-effect properties
				// without changing the reference assets.
				iEdgeMaterial = new Material( structura.edgeMaterial );
				structura.edgeRenderer.sharedMaterial = iEdgeMaterial;

				iAreaMaterial = new Material( structura.areaMaterial );
				structura.areaRenderer.sharedMaterial = iAreaMaterial;

				iVolumeMaterial = new Material( structura.volumeMaterial );
				structura.volumeRenderer.sharedMaterial = iVolumeMaterial;
		}

		private void DestroyMaterials()
		{
				if (iEdgeMaterial) {
						// DestroyImmediate is used because this component also runs in edit mode,
						// where Destroy cannot be called.
						DestroyImmediate( iEdgeMaterial );
				}

				if (iAreaMaterial) {
						DestroyImmediate( iAreaMaterial );
				}

				if (iVolumeMaterial) {
						DestroyImmediate( iVolumeMaterial );
				}
		}

		private void ReassignReferenceMaterials()
		{
				structura.edgeRenderer.sharedMaterial = structura.edgeMaterial;
				structura.areaRenderer.sharedMaterial = structura.areaMaterial;
				structura.volumeRenderer.sharedMaterial = structura.volumeMaterial;
		}


		public void Draw( SwipeSlash swipeSlash )
		{
				structura.Check();

				
				if (!structura.isSetup) return;

				// Stored before Init so InitRoot can scale the root from it.
				swipeSlashLogic = swipeSlash;

				Init();
				Warmup();
				StartCoroutine( Play() );

		}

		public void DrawEditor( SwipeSlash swipeSlash , float time )
		{
				if(!structura.isSetup) return;
				// In play mode, Play drives the timeline instead. Init is not called here, so the
				// copies made in OnEnable are reused.
				if(Application.isPlaying) return;



				swipeSlashLogic = swipeSlash;

				Warmup();
				Simulate( time );
		}

		private IEnumerator Play()
		{
				structura.rootObject.SetActive( true );
				_timer = 0;

				// Runs until elapsed time exceeds lifespan + sweep time + remanence, then hides
				// the root. For example, lifeSpan 0.3, radialMoveTime 0.5 and remanence 0.5 give
				// about 1.3 s.
				while (_timer <= swipeSlashLogic.lifeSpan + radialMoveTime + remanence) {
						_timer += Time.deltaTime;
						DrawVFX( _timer );

						yield return null;
				}

				structura.rootObject.SetActive( false );
		}

		private void Simulate( float time )
		{
				structura.rootObject.transform.localPosition = new Vector3( 0, yOffset, 0 );
				structura.rootObject.transform.localScale = GetRootScale();

				DrawVFX( time );

		}

		private void DrawVFX( float time )
		{
				float animationTime = 0;

				// Outside play mode, times are measured on the SwipeSlash timeline, so the effect
				// begins at fireTime; in play mode, Play's timer starts at 0.
				if (!Application.isPlaying)
						animationTime = swipeSlashLogic.fireTime;


				// Any time at or below -1 shows the full arc from startAngle to endAngle on all
				// three layers, with no fade or scroll.
				if (time <= -1) {
						structura.rootObject.SetActive( true );

						SetMaterialRadialMask( iEdgeMaterial , swipeSlashLogic.startAngle , swipeSlashLogic.endAngle , structura.edgeSmoothing );
						SetMaterialRadialMask( iAreaMaterial , swipeSlashLogic.startAngle , swipeSlashLogic.endAngle , structura.areaSmoothing );
						SetMaterialRadialMask( iVolumeMaterial , swipeSlashLogic.startAngle , swipeSlashLogic.endAngle , structura.volumeSmoothing );
						return;

				} else if (time < animationTime || time >= (animationTime + swipeSlashLogic.lifeSpan + radialMoveTime + remanence)) {
						// Before the start, or at or after the end of the window, the root is
						// hidden and nothing else is updated.
						structura.rootObject.SetActive( false );
						return;
				} else {
						structura.rootObject.SetActive( true );
				}

				// Three 0..1 progress values. radialTime covers the sweep from the start;
				// lifeSpanTime covers one sweep duration once lifeSpan has passed;
				// volumeCompleteTime covers remanence once lifeSpan has passed. With lifeSpan 0.3,
				// radialMoveTime 0.5, remanence 0.5 and time 0.55, they come out as 1, 0.5 and
				// 0.5.
				float radialTime = Mathf.InverseLerp( 0 , radialMoveTime , ( time - animationTime ) );
				float lifeSpanTime = Mathf.InverseLerp( 0 , radialMoveTime , time - animationTime - swipeSlashLogic.lifeSpan );
				float volumeCompleteTime = Mathf.InverseLerp( 0 , remanence , time - animationTime - swipeSlashLogic.lifeSpan);



				// The leading edge starts one smoothing width behind startAngle in the sweep
				// direction, so at radialTime 0 the mask width passed on is -edgeSmoothing; it
				// reaches endAngle at radialTime 1.
				float edgeEndAngle = Mathf.Lerp( swipeSlashLogic.startAngle - structura.edgeSmoothing * sign , swipeSlashLogic.endAngle , radialTime );
				SetMaterialRadialMask( iEdgeMaterial , swipeSlashLogic.startAngle , edgeEndAngle , structura.edgeSmoothing );
				// Scroll offset grows with time and flips direction with sign.
				iEdgeMaterial.SetFloat( "_uOffset" , time * structura.edgeSpeed * -sign );
				// The edge fades from opaque white to clear as lifeSpanTime goes from 0 to 1.
				iEdgeMaterial.SetColor( "_Color" , Color.Lerp( Color.white , Color.clear , lifeSpanTime ) );



				float areaEndAngle = Mathf.Lerp( swipeSlashLogic.startAngle - structura.areaSmoothing * sign , swipeSlashLogic.endAngle , radialTime );
				// The trailing edge leaves startAngle once lifeSpan has passed and ends one
				// smoothing width past endAngle, so at lifeSpanTime 1 after a finished sweep the
				// area width is -areaSmoothing.
				float areaStartAngle = Mathf.Lerp( swipeSlashLogic.startAngle , swipeSlashLogic.endAngle + structura.areaSmoothing * sign , lifeSpanTime );
				SetMaterialRadialMask( iAreaMaterial , areaStartAngle , areaEndAngle , structura.areaSmoothing );
				iAreaMaterial.SetFloat( "_uOffset" , time * structura.areaSpeed * -sign );
				iAreaMaterial.SetColor( "_Color" , Color.Lerp( Color.white , Color.clear , lifeSpanTime ) );


				// Optional layer, updated only in play mode; Renderer.material gives that renderer
				// its own material instance.
				if (structura.areaBoost && Application.isPlaying) {
						structura.areaBoost.material.SetColor( "_Color" , structura.areaBoostColor );
						// The highlight is the boost color brightened by 0.2 on each RGB channel,
						// with alpha unchanged.
						structura.areaBoost.material.SetColor( "_HighlightColor" , structura.areaBoostColor + new Color( 0.2f , 0.2f , 0.2f , 0 ) );
						structura.areaBoost.material.SetVector( "_CenterWorldPos" , transform.position );
						structura.areaBoost.material.SetVector( "_MaskParams1" , new Vector4( 1,0.5f, structura.areaBoost.transform.lossyScale.x * 0.5f - 0.5f , structura.areaBoost.transform.lossyScale.x * 0.5f ) );



						// Uses the same angles as the area layer, written to _MaskParams2.
						SetMaterialRadialMask( structura.areaBoost.material , "_MaskParams2",areaStartAngle,areaEndAngle, structura.areaSmoothing );
				}




				float volumeEndAngle = Mathf.Lerp( swipeSlashLogic.startAngle - structura.volumeSmoothing * sign , swipeSlashLogic.endAngle , radialTime );
				SetMaterialRadialMask( iVolumeMaterial , swipeSlashLogic.startAngle , volumeEndAngle , structura.volumeSmoothing );
				// The volume layer fades over remanence after lifeSpan, while _VertexNormalOffset
				// rises from 0 to 1 alongside it.
				iVolumeMaterial.SetColor( "_Color" , Color.Lerp( Color.white , Color.clear , volumeCompleteTime ) );
				iVolumeMaterial.SetFloat( "_VertexNormalOffset" , Mathf.Lerp( 0 , 1 , volumeCompleteTime ) );

		}

		private void Warmup()
		{
				// Start 60 and end -60 give sign -1 and angleDiff 120; a radialSpeed of 240 then
				// makes radialMoveTime 0.5 s.
				sign = swipeSlashLogic.startAngle <= swipeSlashLogic.endAngle ? 1 : -1;
				angleDiff = swipeSlashLogic.endAngle - swipeSlashLogic.startAngle;

				if (sign == -1) {
						angleDiff = swipeSlashLogic.startAngle - swipeSlashLogic.endAngle;
				}

				radialMoveTime = angleDiff / swipeSlashLogic.radialSpeed;
		}


		private void SetMaterialRadialMask( Material material , float startAngle , float endAngle , float smoothing )
		{
				// For a negative sweep the angles are swapped, so a finished arc reaches
				// ApplyMaterialRadialMask with its lower angle first.
				if (sign == 1) {
						ApplyMaterialRadialMask( material , "_MaskParams" , startAngle , endAngle , smoothing );
				} else {
						ApplyMaterialRadialMask( material , "_MaskParams" , endAngle , startAngle , smoothing );
				}
		}

		private void SetMaterialRadialMask( Material material ,string paramName, float startAngle , float endAngle , float smoothing )
		{
				if (sign == 1) {
						ApplyMaterialRadialMask( material , paramName, startAngle , endAngle , smoothing );
				} else {
						ApplyMaterialRadialMask( material , paramName , endAngle , startAngle , smoothing );
				}
		}

		private void ApplyMaterialRadialMask( Material material , string paramName , float startAngle , float endAngle , float smoothing )
		{
				// The mask is sent as a direction plus a width. Start -30 and end 30 give width 60
				// and transform.forward rotated by the midpoint 0 around world up; x is negated
				// and z kept in the first two components.
				float clampedEndAngle = endAngle - startAngle;
				Vector3 dirVector = Quaternion.AngleAxis( startAngle + clampedEndAngle * 0.5f , Vector3.up ) * transform.forward;

				material.SetVector( paramName , new Vector4( -dirVector.x , dirVector.z , clampedEndAngle , smoothing ) );
		}

		[ System.Serializable ]
		public class Structura
		{
				[ Header( "Do not change this if you don't know what you're doing" ) ]
				public GameObject rootObject;
				/// <summary>
				/// Radius the layer meshes are authored for; GetRootScale divides by it.
				/// </summary>
				public float referenceRadius = 8;
				public float edgeSmoothing;
				public float areaSmoothing;
				public float volumeSmoothing = 5;
				public float edgeSpeed;
				public float areaSpeed;
				public float volumeSpeed;
				public Renderer edgeRenderer;
				public Renderer areaRenderer;
				public Renderer volumeRenderer;
				public Material edgeMaterial;
				public Material areaMaterial;
				public Material volumeMaterial;
				public Renderer areaBoost;
				public Color areaBoostColor;

				[ HideInInspector ]
				public bool isSetup;


				/// <summary>
				/// isSetup becomes true only when the root, all three renderers and all three
				/// reference materials are assigned; areaBoost is optional.
				/// </summary>
				public void Check()
				{
						if (!rootObject || !edgeRenderer || !areaRenderer || !volumeRenderer || !edgeMaterial ||
						    !areaMaterial || !volumeMaterial) {
								isSetup = false;
						} else {
								isSetup = true;
						}
				}
		}
}
