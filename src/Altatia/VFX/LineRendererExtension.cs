/*
 * Drives a LineRenderer in world space as a polyline of SegmentCount vertices between two
 * Transforms, optionally bent by a curve-scaled offset on chosen axes. Awake caches the renderer,
 * clamps the count, sizes the vertex buffer and places the vertices. LateUpdate then re-places
 * them every frame and, behind their toggles, pushes colors, widths and attachment positions. The
 * context-menu entry repeats the setup in edit mode. The position loop writes SegmentCount
 * vertices into the buffer sized at setup, so both must match.
 */
using UnityEngine;

namespace Altatia.VFX
{
		[ RequireComponent(typeof(LineRenderer)) ]
		[ ExecuteInEditMode ]
		public class LineRendererExtension : MonoBehaviour
		{
				[ Header( "END-POINTS" ) ]
				[ Tooltip( "First point to attach the line to" ) ]
				public Transform Point1;
				[ Tooltip( "Second point to attach the line to" ) ]
				public Transform Point2;
				[ Header( "CURVE OFFSET" ) ]
				public bool EnableOffset;
				public bool OffsetX;
				public bool OffsetY;
				public bool OffsetZ;
				/// <summary>
				/// Sampled at each vertex's normalized position t, from 0 at Point1 to 1 at Point2;
				/// the default linear curve grows the offset from 0 at Point1 to LineOffsetStrength
				/// at Point2.
				/// </summary>
				public AnimationCurve LineOffset = AnimationCurve.Linear( 0 , 0 , 1 , 1 );
				public float LineOffsetStrength = 1f;
				/// <summary>
				/// When assigned, the offset goes through this transform's rotation and scale; when
				/// null, it is added along world axes.
				/// </summary>
				public Transform LocalSpaceOffset;
				[ Header( "COLORS" ) ]
				[ Tooltip( "Needed to animate colors with legacy animations") ]
				public bool UpdateColors;
				public Color StartColor = new Color( 1 , 1 , 1 , 1 );
				public Color EndColor = new Color( 1 , 1 , 1 , 1 );
				[ Header( "LINE WIDTH" ) ]
				public bool UpdateWidth;
				public float StartWidth = 1f;
				public float EndWidth = 1f;
				public float WidthMultiplier = 1f;
				[ Header( "END-POINTS ATTACHMENTS" ) ]
				public bool UpdateAttachments;
				[ Tooltip( "Object that will always be placed at Point1's position" ) ]
				public GameObject Point1Attachement;
				[ Tooltip( "Place the Attachment at traced ray collision" ) ]
				public bool Point1Raytrace;
				[ Tooltip( "Object that will always be placed at Point2's position" ) ]
				public GameObject Point2Attachement;
				[ Tooltip( "Place the Attachment at traced ray collision" ) ]
				public bool Point2Raytrace;

				private LineRenderer mLine;
				/// <summary>
				/// Number of vertices, not spans; clamped to 2..999 before use, so the minimum
				/// draws one straight span.
				/// </summary>
				public int SegmentCount = 2;
				private int mSegmentsCount;

				void Awake()
				{
						mLine = GetComponent<LineRenderer>();
						// At least 2 is needed because each vertex's t divides by SegmentCount -
						// 1.
						SegmentCount = Mathf.Clamp( SegmentCount , 2 , 999 );

						UpdateLineRendererParameters( mLine );
						UpdateLineRendererPosition( mLine );
				}

				void LateUpdate()
				{

						// Reads Point1 and Point2 every frame, so both must be assigned while this
						// runs.
						UpdateLineRendererPosition( mLine );

						if (UpdateColors)
								UpdateLineRendererColors( mLine );

						if (UpdateWidth)
								UpdateLineRendererWidth( mLine );

						if (UpdateAttachments)
								UpdateAttachmentsPositions();	
				}

				void UpdateLineRendererParameters( LineRenderer lr )
				{
						//Configure Linerenderer
						lr.useWorldSpace = true;
						// The count set here is what UpdateLineRendererPosition fills; if
						// SegmentCount changes at runtime, the two no longer match until setup
						// runs again, for example from the context menu.
						lr.SetVertexCount( SegmentCount );

				}

				void UpdateLineRendererPosition( LineRenderer lr )
				{
						//Update Position of each segments
						for (int i = 0; i < SegmentCount; ++i) {
								// With SegmentCount 5 this gives t = 0, 0.25, 0.5, 0.75 and 1, so
								// the first and last vertices sit on the endpoints before any
								// offset.
								float time = ( (float)i / ( (float)SegmentCount - 1 ) );

								//First linear interpolation
								Vector3 linearInterpoledPos = Vector3.Lerp( Point1.position , Point2.position , time );

								if (EnableOffset) {
										// A single scalar applied equally to every ticked axis:
										// curve value 0.5 with strength 2 adds 1 on each enabled
										// axis.
										float offsetHeight = LineOffset.Evaluate( time ) * LineOffsetStrength;

										Vector3 offset = new Vector3( OffsetX ? offsetHeight : 0 , OffsetY ? offsetHeight : 0 , OffsetZ ? offsetHeight : 0 );

										if (LocalSpaceOffset != null) {
												// MultiplyVector applies rotation and scale but not
												// translation, so the offset tilts with
												// LocalSpaceOffset without moving to its position.
												linearInterpoledPos += LocalSpaceOffset.localToWorldMatrix.MultiplyVector( offset );
										} else {
												linearInterpoledPos += offset;
										}
								}

								//Set Point Position
								lr.SetPosition( i , linearInterpoledPos );
						}
				}

				void UpdateLineRendererWidth( LineRenderer lr )
				{
						//Set width of line
						lr.SetWidth( StartWidth * WidthMultiplier , EndWidth * WidthMultiplier );
				}

				void UpdateAttachmentsPositions()
				{

						//Move attachments Objects if necessary
						if (Point1Attachement != null) {

								//Raycast if true
								if (Point1Raytrace) {

										// The ray starts at Point2, aims at Point1 and is limited
										// to their distance. The attachment lands on the first
										// collider met from Point2's side, or on Point1 itself
										// when nothing lies in between.
										RaycastHit hitPoint1;

										//Calculate distance between Points
										float distBeetweenPoints = Vector3.Distance( Point2.transform.position , Point1.transform.position );

										//Cast ray to first Point
										if (Physics.Raycast( new Ray( Point2.transform.position , Point1.transform.position - Point2.transform.position ) , out hitPoint1 , distBeetweenPoints )) {
												Point1Attachement.transform.position = hitPoint1.point;
										} else {
												Point1Attachement.transform.position = Point1.transform.position;
										}


								}
										//Assign position directly
								else {
										Point1Attachement.transform.position = Point1.transform.position;
								}
						}

						//Move attachments Objects if necessary
						if (Point2Attachement != null) {

								//Raycast if true
								if (Point2Raytrace) {

										// Mirror of the Point1 case: the ray goes from Point1
										// toward Point2 and falls back to Point2's position when
										// nothing is hit.
										RaycastHit hitPoint2;

										//Calculate distance between Points
										float distBeetweenPoints = Vector3.Distance( Point1.transform.position , Point2.transform.position );

										//Cast ray to second Point
										if (Physics.Raycast( new Ray( Point1.transform.position , Point2.transform.position - Point1.transform.position ) , out hitPoint2 , distBeetweenPoints )) {
												Point2Attachement.transform.position = hitPoint2.point;
										} else {
												Point2Attachement.transform.position = Point2.transform.position;
										}


								}
										//Assign position directly
								else {
										Point2Attachement.transform.position = Point2.transform.position;
								}
						}
				}

				void UpdateLineRendererColors( LineRenderer lr )
				{
						//Set Colors of line
						lr.SetColors( StartColor , EndColor );
				}

				[ ContextMenu( "Update LineRenderer" ) ]
				void UpdateEditor()
				{
						// Clamped here as well, so a value edited in the inspector is corrected
						// before it sizes the vertex buffer.
						SegmentCount = Mathf.Clamp( SegmentCount , 2 , 999 );

						// The position loop reads both endpoints, so nothing is updated until both
						// are assigned.
						if (Point1 == null || Point2 == null)
								return;

						// Fetches the renderer directly rather than relying on the cached mLine.
						LineRenderer lr = GetComponent<LineRenderer>();

						UpdateLineRendererParameters( lr );
						UpdateLineRendererPosition( lr );
				}
		}
}
