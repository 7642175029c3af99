/*
 * Animates one physics piece of a broken wall. On break it becomes dynamic and is thrown outward
 * from the wall's position. During regrowth it turns kinematic and tweens back to the pose
 * recorded in Awake over the wall's timeToRegenerate. When regrowth ends, or the game resets, it
 * snaps to that pose.
 */
using UnityEngine;

[RequireComponent(typeof (Rigidbody))]
public class BreakableWallFragment : MonoBehaviour {
   
  private BreakableWall breakableWall;

  private Vector3 initialPosition;
  private Vector3 initialRotation;

  private GameEventDelegateSubscriber _onBreakSubscriber = new GameEventDelegateSubscriber();
  private GameEventDelegateSubscriber _onRegeneratingSubscriber = new GameEventDelegateSubscriber();
  private GameEventDelegateSubscriber _onRegenerateSubscriber = new GameEventDelegateSubscriber();

  private void Awake() {
    breakableWall = GetComponentInParent<BreakableWall>();
    GameEventManager.OnGameReset += OnReset;

    // The world pose at Awake is the rest pose that every reset and regrowth tween returns to.
    initialPosition = transform.position;
    initialRotation = transform.rotation.eulerAngles;

    _onBreakSubscriber.Callback = OnBreak;
    _onRegeneratingSubscriber.Callback = OnRegenerating;
    _onRegenerateSubscriber.Callback = OnRegenerate;
  }

  private void OnEnable() {
    breakableWall.OnBreakDM.Subscribe(_onBreakSubscriber);
    breakableWall.OnRegeneratingDM.Subscribe(_onRegeneratingSubscriber);
    breakableWall.OnRegenerateDM.Subscribe(_onRegenerateSubscriber);
  }

  private void OnDisable() {
    breakableWall.OnBreakDM.Unsubscribe(_onBreakSubscriber);
    breakableWall.OnRegeneratingDM.Unsubscribe(_onRegeneratingSubscriber);
    breakableWall.OnRegenerateDM.Unsubscribe(_onRegenerateSubscriber);
  }

  private void OnDestroy() {
    GameEventManager.OnGameReset -= OnReset;
  }

  private void OnBreak() {
    GetComponent<Rigidbody>().isKinematic = false;
    GetComponent<Collider>().enabled = true;
    // An explosion of force 300 centred on the wall, with radius 50, pushes the fragment away from
    // the wall's middle.
    GetComponent<Rigidbody>().AddExplosionForce(300, breakableWall.transform.position, 50);
  }

  private void OnRegenerating() {
    // Kinematic with the collider off, so physics does not fight the move and rotate tweens.
    GetComponent<Rigidbody>().isKinematic = true;
    GetComponent<Collider>().enabled = false;
    iTween.MoveTo(gameObject, initialPosition, breakableWall.timeToRegenerate);
    iTween.RotateTo(gameObject, initialRotation, breakableWall.timeToRegenerate);
  }

  private void OnRegenerate() {
    ResetFragment();
  }

  private void OnReset() {
    ResetFragment();
  }

  private void ResetFragment() {
    transform.position = initialPosition;
    transform.rotation = Quaternion.Euler(initialRotation);
    // Stops leftover tweens after snapping, so none keeps moving the fragment away from its rest
    // pose.
    iTween.Stop(gameObject);
  }
}
