/*
 * Starts a CinemaDirector cutscene once the game manager reaches the game state this object
 * belongs to. Awake resolves the cutscene, taking it from a sibling CutsceneTrigger if none is
 * assigned. It queues the cutscene's Optimize on the delayed loading manager and subscribes to
 * game-state changes. Enabling the object and any state change both run the same start check. The
 * coroutine waits, raises the cutscene-start event and plays. waitingToStart blocks a second start
 * and lets OnDisable cancel a pending one.
 */
using UnityEngine;
using System.Collections;

public class CutsceneHandler : MonoBehaviour {

    public CinemaDirector.Cutscene Cutscene;
    public BoneScaleToCameraOpacity cameraOpacity;

    private GameState gameState;

    bool waitingToStart;

    void Awake() {
        gameState = Helper.GetGameState(gameObject);

        if (Cutscene == null) {
            CinemaDirector.CutsceneTrigger trigger = GetComponent<CinemaDirector.CutsceneTrigger>();
            if (trigger) {
                Cutscene = trigger.Cutscene;
            }
        }
        if (Cutscene != null) {

            UnitySingleton<DelayedLoadingManager>.Instance.StartLoading(()=> { 
                Cutscene.Optimize();
            }, true);

            // Subscribes only when a cutscene exists, which matches the conditional unsubscribe in
            // OnDestroy.
            GameEventManager.OnChangeGameState += OnChangeGameState;
        }
    }
    void OnDestroy() {
        if (Cutscene != null) {
            GameEventManager.OnChangeGameState -= OnChangeGameState;
        }
    }
    IEnumerator DelayCutscenePlay() {

        waitingToStart = true;

		// While waiting, the opacity bone's x scale is set to 1 and its driver is disabled. After
		// Play, the driver is re-enabled with x scale 0.
		if( cameraOpacity != null ) {
			Vector3 scale = cameraOpacity.boneAttached.localScale;
			scale.x = 1;
			cameraOpacity.boneAttached.localScale = scale;
			cameraOpacity.enabled = false;
		}

        yield return CoroutineUtil.WaitForRealSeconds(GetCutscenePlayDelay());

        GameEventManager.CutsceneStart();
        Cutscene.Play();

		if( cameraOpacity != null ) {
			cameraOpacity.enabled = true;
			Vector3 scale = cameraOpacity.boneAttached.localScale;
			scale.x = 0;
			cameraOpacity.boneAttached.localScale = scale;
		}

        waitingToStart = false;
    }

    void OnEnable() {
        CheckCutsceneStart();
    }
    void OnDisable() {
        // Cancels only a pending start and restores the same opacity state that a completed start
        // leaves behind.
        if (waitingToStart) {
            StopAllCoroutines();
            waitingToStart = false;
            if( cameraOpacity != null ) {
                cameraOpacity.enabled = true;
                Vector3 scale = cameraOpacity.boneAttached.localScale;
                scale.x = 0;
                cameraOpacity.boneAttached.localScale = scale;
            }
        }
    }
    void OnChangeGameState(GameState arg1, GameState arg2) {
        CheckCutsceneStart();
    }
    void CheckCutsceneStart() {
        // All conditions must hold. The waitingToStart test stops OnEnable and a state change that
        // arrive together from starting two coroutines.
        if (Cutscene != null && enabled && gameObject.activeSelf && UnitySingleton<GameManager>.Instance.gameState == gameState && !waitingToStart) {
            StartCoroutine(this.DelayCutscenePlay());
        }
    }

    public static float GetCutscenePlayDelay() {
        // Half the stay-to-black time, with a floor of one second: _stayToBlack 3 gives 1.5
        // seconds, and 1 gives 0.5, raised to 1.
        return Mathf.Max(1, Tweakables.instance.gameStateSettings._stayToBlack * 0.5f);
    }
}
