/*
 * Drives two shader floats on the wall renderer from the parent BreakableWall. The damage value is
 * the fraction of hp lost. The regen value is tweened with iTween from its current value to 1 on
 * break, and from 1 to 0 over timeToRegenerate during regrowth. Handlers only store values and set
 * `_changed`; Update writes them to the renderer through one MaterialPropertyBlock at most once
 * per frame. A game reset clears the block.
 */
using UnityEngine;
using System.Collections;

public class BreakableWallAspect : MonoBehaviour {
  [SerializeField]
  private string _damageParameter = "_Entropy";

  [SerializeField]
  private string _regenParameter = "_Degradation";

  [SerializeField]
  private iTween.EaseType _regenEaseType = iTween.EaseType.linear;

  private BreakableWall _damageRoot;

  private int _damageParameterID;
  private int _regenParameterID;

  private Hashtable _degradationHash;

  private MaterialPropertyBlock _materialPropertyBlock;

  private Renderer _renderer;

  private float _regenValue = 0.0f;
  private float _damageValue = 0.0f;

  private bool _toBreak = false;
  private bool _changed = false;

  private GameEventDelegateSubscriber _onBreakSubscriber = new GameEventDelegateSubscriber();
  private GameEventDelegateSubscriber _onRegeneratingSubscriber = new GameEventDelegateSubscriber();

  private void Awake() {
    _regenParameterID = Shader.PropertyToID(_regenParameter);
    _damageParameterID = Shader.PropertyToID(_damageParameter);

    _materialPropertyBlock = new MaterialPropertyBlock();
    _renderer = GetComponent<Renderer>();

    _damageRoot = GetComponentInParent<BreakableWall>();

    // One hash is reused for every tween; only from, to and time change. iTween calls
    // OnValueChange on each step and OnComplete at the end, by name. The name "degradation" lets
    // OnEnable stop it.
    _degradationHash = new Hashtable { { "name", "degradation" },
                                    { "from", 1.0f },
                                    { "to", 0.0f },
                                    { "time", _damageRoot.timeToRegenerate },
                                    { "easetype", _regenEaseType },
                                    { "onupdate", "OnValueChange" },
                                    { "oncomplete", "OnComplete" } };

    GameEventManager.OnGameReset += OnReset;

    _onBreakSubscriber.Callback = OnBreak;
    _onRegeneratingSubscriber.Callback = OnRegenerating;
  }

  private void OnEnable() {
    iTween.StopByName(gameObject, "degradation");

    _damageRoot.OnHealthChanged += OnHealthChanged;
    _damageRoot.OnBreakDM.Subscribe(_onBreakSubscriber);
    _damageRoot.OnRegeneratingDM.Subscribe(_onRegeneratingSubscriber);
    // Example: maxHP 10 and hp 4 give (10 - 4) / 10 = 0.6.
    _damageValue = (_damageRoot.maxHP - _damageRoot.hp) / _damageRoot.maxHP;
    _regenValue = 0.0f;
    _changed = true;
  }

  private void OnDisable() {
    _damageRoot.OnHealthChanged -= OnHealthChanged;
    _damageRoot.OnBreakDM.Unsubscribe(_onBreakSubscriber);
    _damageRoot.OnRegeneratingDM.Unsubscribe(_onRegeneratingSubscriber);
  }

  private void OnDestroy() {
    GameEventManager.OnGameReset -= OnReset;
  }

  private void OnReset() {
    // Stops any running tween before clearing, so OnValueChange cannot write the regen value back
    // afterwards.
    iTween.Stop(gameObject);

    if (_materialPropertyBlock != null) {
      _materialPropertyBlock.Clear();
      // Passing null removes the property block, so the material's own values show until the next
      // Update push.
      _renderer.SetPropertyBlock(null);
      _regenValue = 0.0f;
    } else {
      if (_damageParameter != string.Empty) {
        GetComponent<Renderer>().material.SetFloat(_damageParameterID, 0.0f);
      }

      if (_regenParameter != string.Empty) {
        GetComponent<Renderer>().material.SetFloat(_regenParameterID, 0.0f);
      }
    }
  }

  private void Update() {
    if (_changed) {
      _materialPropertyBlock.Clear();
      _materialPropertyBlock.SetFloat(_damageParameterID, _damageValue);
      _materialPropertyBlock.SetFloat(_regenParameterID, _regenValue);
      _renderer.SetPropertyBlock(_materialPropertyBlock);

      _changed = false;
    }
  }

  private void OnHealthChanged(float hp) {
    if (_materialPropertyBlock != null) {
      _damageValue = (_damageRoot.maxHP - hp) / _damageRoot.maxHP;
      _changed = true;
    } else if (_damageParameter != string.Empty) {
      GetComponent<Renderer>().material.SetFloat(_damageParameter, (_damageRoot.maxHP - hp) / _damageRoot.maxHP);
    }
  }

  private void OnBreak() {
    if (_regenParameter != string.Empty) {
      iTween.Stop(gameObject);

      float from;

      if (_materialPropertyBlock != null) {
        // Starts from the regen value last pushed, so a break during regrowth continues from where
        // the tween stopped.
        from = _materialPropertyBlock.GetFloat(_regenParameterID);
      } else {
        from = GetComponent<Renderer>().material.GetFloat(_regenParameterID);
      }

      _degradationHash["from"] = from;
      _degradationHash["to"] = 1.0f;
      // The duration scales with the distance left, so the rate stays at 1 per second; from 0.25
      // it takes 0.75 seconds.
      _degradationHash["time"] = 1.0f - from;

      iTween.ValueTo(gameObject, _degradationHash);

      _toBreak = true;
    }
  }

  private void OnRegenerating() {
    if (_regenParameter != string.Empty) {
      iTween.Stop(gameObject);

      _degradationHash["from"] = 1.0f;
      _degradationHash["to"] = 0.0f;
      // Matches the wall's own regrowth wait, so the visual finishes as OnRegenerateDM fires.
      _degradationHash["time"] = _damageRoot.timeToRegenerate;

      iTween.ValueTo(gameObject, _degradationHash);

      _toBreak = false;
    }
  }

  private void OnValueChange(float value) {
    if (_materialPropertyBlock != null) {
      _regenValue = value;
      _changed = true;
    } else {
      GetComponent<Renderer>().material.SetFloat(_regenParameterID, value);
    }
  }

  private void OnComplete() {
    // Snaps to the exact end value of the direction that ran: 1 after a break, 0 after regrowth.
    _regenValue = _toBreak ? 1.0f : 0.0f;
    _changed = true;
  }

}
