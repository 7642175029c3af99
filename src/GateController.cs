/*
 * Controls a start or end gate. In play mode each instance registers in a static slot by type,
 * spawns or reuses a gate scene object, and applies colors to the structure renderer through a
 * property block. Player trigger enter and exit, cutscene calls to ManualTrigger, and game-state
 * changes all lead into Trigger, which animates, or TriggerInit, which snaps. Both toggle the
 * particle systems and the scene object. Trigger also fades a pulse strength over one second,
 * which Update turns into an oscillating emission color. ExecuteInEditMode makes these callbacks
 * run in the editor too, so most of them return early outside play mode.
 */
using UnityEngine;
using System.Collections;
using Altatia.VFX;

[ExecuteInEditMode]
public class GateController : MonoBehaviour
{
    public enum GateType { StartGate,EndGate }
    
    /// <summary>
    /// Set in Awake, so when two gates share a type, the one that wakes last owns the slot.
    /// </summary>
    public static GateController startInstance;
    public static GateController endInstance;

    public GateType type;
    
    [Header( "REFS" )]
    public GateMaterialAnimator GateAnimator;
    [Tooltip( "if null, it will use the placeholder scene")]
    public GameObject gateSceneRef;

    public ParticleSystem[] IdleParticleSystems;
    public ParticleSystem[] DisappearParticleSystems;


    [Tooltip( "Start Height for the bottom gradient")]
    public float groundHeightMin = 0.0f;

    public Renderer GateStructureRenderer;

    [Header("DEBUG")]
    public bool DebugAppear = false;
    public bool DebugDisappear = false;

    private float mPulseStrength = 0;

    #region IMPLEMENTATION =================================================

    #region MATERIAL MANIPULATION

    [Header("VISUAL INTEGRATION")]
    [Tooltip("Unlit color apply to the top of Gate")]
    public Color mainColor = Color.grey;
    [Tooltip("Unlit color apply to the bottom of Gate")]
    public Color groundColor = Color.grey;
    [Tooltip("End Height for the bottom gradient")]
    public float groundHeightMax = 1f;
    
    private GateMPB gateMpb = new GateMPB();

    #endregion

    #region PLAYER TRIGGER MANAGEMENT

    /// <summary> fired when the gate starts its appear animation </summary>
    public event System.Action StartAppear;

    /// <summary> fired when the gate starts its disappear animation </summary>
    public event System.Action StartDisappear;

    private void OnEnable()
    {
        if (!Application.isPlaying)
            return;

        GameEventManager.OnChangeGameState += this.HandleChangeGameState;
    }

    private void OnDisable()
    {
        if (!Application.isPlaying)
            return;

        GameEventManager.OnChangeGameState -= this.HandleChangeGameState;
    }

    /// <summary>
    /// Any state other than PostCombatPath snaps the gate: open if a player is already inside its
    /// sphere, closed otherwise.
    /// </summary>
    private void HandleChangeGameState(GameState previous, GameState _gameState)
    {
        if (_gameState == GameState.PostCombatPath) return;
        if (GotPlayerNearOnStart())
        {
            this.TriggerInit(true);
        }
        else
        {
            this.TriggerInit(false);
        }
    }

    private void Awake()
    {
        if (!Application.isPlaying)
            return;

        GetInstances();
        GetScenePrefab();
        InitGateMaterial();
    }

    private void GetInstances()
    {
        switch (type)
        {
            case GateType.StartGate:
                startInstance = this;
                break;
            case GateType.EndGate:
                endInstance = this;
                break;
        }
    }

    private void GetScenePrefab()
    {
        if (gateSceneRef == null)
        {
            // Instantiate names the copy with a "(Clone)" suffix, and the type suffix follows,
            // e.g. "Gate_PlaceholderScene(Clone)_StartGate"; the copy is placed at y = -1000.
            gateSceneRef = Instantiate(Resources.Load("GateScenesPrefabs/Gate_PlaceholderScene", typeof(GameObject))) as GameObject;
            gateSceneRef.name += "_" + type.ToString();
            gateSceneRef.transform.position = new Vector3(0, -1000, 0);
        }
        // Requires a GateSceneCamera somewhere under the scene object and an assigned
        // GateAnimator; the scene object starts inactive until a trigger turns it on.
        gateSceneRef.GetComponentInChildren<GateSceneCamera>().SceneGate = GateAnimator.transform;
        gateSceneRef.SetActive(false);
    }

    private void InitGateMaterial()
    {
        gateMpb.Init(GateStructureRenderer, mainColor, groundColor, groundHeightMin, groundHeightMax);
    }

    private bool IsArenaState()
    {
        if (UnitySingleton<GameManager>.IsAvailable() && UnitySingleton<GameManager>.Instance.gameState == GameState.Arena)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// In the Arena state this reports no player, so the gate initializes closed.
    /// </summary>
    private bool GotPlayerNearOnStart()
    {
        if (IsArenaState())
        {
            return false;
        }

        // check if the player is in the gate area
        int playerLayer = LayerMask.NameToLayer(NORRELIAStrings.layerPlayer);
        // Converts the layer index to a bitmask, e.g. layer 8 gives 256; the sphere radius comes
        // from this object's SphereCollider, which must exist.
        int playerLayerMask = 1 << playerLayer;
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, GetComponent<SphereCollider>().radius, playerLayerMask);
        return hitColliders.Length > 0 ?  true : false;
    }


    /// <summary>
    /// Only player-tagged colliders outside the Arena state open the gate; the matching exit below
    /// closes it.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (!Application.isPlaying)
            return;

        if (!other.CompareTag(NORRELIAStrings.tagPlayer))
            return;

        if (IsArenaState())
            return;
        
        Trigger(true);
    }

    private void OnTriggerExit(Collider other)
    {
        if (!Application.isPlaying)
            return;

        if (!other.CompareTag(NORRELIAStrings.tagPlayer))
            return;

        if (IsArenaState())
            return;

        Trigger(false);
    }


    public void ManualTrigger(bool bActive)
    {
        if (!Application.isPlaying)
            return;
        
        Trigger(bActive);
    }


    #endregion

    #region ANIMATIONS

    [Header("PULSE ANIM")]
    public bool EnablePulse = true;
    public Color PulseColor = new Color(0.2f, 0.2f, 0.5f);
    public float PulseSpeed = 4f;

    private void Update()
    {
        if (!Application.isPlaying)
            return;

        if (!EnablePulse)
            return;

        if (mPulseStrength > 0)
        {
            // The sine is mapped from [-1,1] to [0,1] and scaled by the pulse strength, e.g. at
            // full strength with sin = 0 the emission sits halfway between black and PulseColor;
            // at zero strength the last color written stays in place.
            var pulseLerp = ((Mathf.Sin(Time.time * PulseSpeed) * 0.5f + 0.5f) * mPulseStrength);
            GateStructureRenderer.material.SetColor("_EmissionColor", Color.Lerp(Color.black, PulseColor, pulseLerp));
        }
    }

    public void AllowCameraRender(bool value)
    {
        if (gateSceneRef != null)
            gateSceneRef.SetActive(value);
    }

    /// <summary>
    /// Snaps the state with no animation, no events and no pulse change; stopping coroutines here
    /// also freezes a pulse fade midway.
    /// </summary>
    public void TriggerInit(bool bActive)
    {
        StopAllCoroutines();
        ActiveParticleSystems(bActive);
        if (gateSceneRef != null) gateSceneRef.SetActive(bActive);
        if (bActive)
        {
            GateAnimator.InitAppear();
        }
        else
        {
            GateAnimator.InitDisappear();
        }
    }

    /// <summary>
    /// Activate or deactivate pulse effect and appear/disappear animation.
    /// make gate scene visible or not
    /// make particle system playing or not
    /// </summary>
    private void Trigger(bool bActive)
    {
        // Stopping first keeps only one pulse fade running; the animator's Play methods stop its
        // own tweens separately.
        StopAllCoroutines();
        StartCoroutine(CR_FadePulse(bActive));

        if (bActive)
        {
            GateAnimator.PlayAppearAnimation();
            if (StartAppear != null)
                StartAppear();
        }
        else
        {
            GateAnimator.PlayDisappearAnimation();
            if (StartDisappear != null)
                StartDisappear();
        }




        ActiveParticleSystems(bActive);

        if (gateSceneRef != null) gateSceneRef.SetActive(bActive);
    }

    private void ActiveParticleSystems(bool bActive)
    {
        // Idle and disappear systems get the same play or stop; null entries are skipped.
        foreach (ParticleSystem ps in IdleParticleSystems)
        {
            if (ps == null)
                continue;
            
            if (bActive)
            {
                ps.Play();
            }
            else
            {
                ps.Stop();
            }
        }

        foreach (ParticleSystem ps in DisappearParticleSystems)
        {
            if (ps == null)
                continue;

            if (bActive)
            {
                ps.Play();
            }
            else
            {
                ps.Stop();
            }
        }
    }

    /// <summary>
    /// Fixed one-second fade, e.g. 0.5 s into a fade-out the strength is 0.5; Clamp01 ends it at
    /// exactly 0 or 1.
    /// </summary>
    private IEnumerator CR_FadePulse(bool fadeIn)
    {
        float t = 0;
        float duration = 1f;
        while (t < duration)
        {
            t += Time.deltaTime;
            float delta = Mathf.Clamp01(t / duration);
            mPulseStrength = fadeIn ? delta : 1 - delta;
            yield return null;
        }
    }


    #endregion

    #endregion
}
