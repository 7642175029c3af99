using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles everything linked to boss animation event projectile fired.
/// REMARK: using normalizedTime for time purpose supposed animation last 1 second.
/// </summary>
public class ShootPatternEventHandler : MonoBehaviour
{
    #region our implementation and usde funcs
    protected Vector3 _projectileWorldPosition;
    protected Vector3 _projectileWorldEulerAngles;
    protected Transform _bone;
    protected Transform _rootBone;
    protected VFXProjectile _vfxProj;
    protected Animator _animator;
    protected ExternalProjectileModel _epm;
    protected Pawn _pawn;
    protected PlayerPawn _playerPawn;
    protected ProjectileSettings _projSettings;

    /// <summary>
    /// The key is Animator.StringToHash of the model's path relative to this transform, matched
    /// against ProjectileInfo.projectileModelHashIndex. Two models with the same path make Add
    /// throw in Awake.
    /// </summary>
    private Dictionary<int, ExternalProjectileModel> _modelProjsHashTable; // Used only if useBossProjectileModel is set. Contains all the ExternalProjectileModel on the boss where the hash of their path is the key
    private List<Projectile> _groupProjectilesList; // Used only if a group is fired (useful for computing the frames where projectiles must be displayed)
    private Color _groupColor; // Used only if a group is fired
    /// <summary>
    /// Keyed by spawn event ID. xyz holds the sum of emitter positions and w holds the count, so
    /// the sound is posted at their average.
    /// </summary>
    private Dictionary<uint, Vector4> _spawnEvents = new Dictionary<uint,Vector4>();

    /// <summary>
    /// ShootPatternTimeGroup events sorted by difficulty:
    /// "patternEvents[0] => easy"
    /// "patternEvents[1] => medium"
    /// "patternEvents[2] => hard"
    /// Clips that contain ShootableInfo or SpecialShootInfo events have them added into patternEvents[1]
    /// </summary>
    public Dictionary<AnimationClip, List<AnimationEvent>>[] patternEvents;
    /// <summary>
    /// Per clip, the events that are not shoot events. These are kept so they can be re-merged with
    /// whichever difficulty set is active.
    /// </summary>
    public Dictionary<AnimationClip, List<AnimationEvent>> otherEvents;
    public Laser[] _modelLasers;

    #region Animator Cache
    /// <summary>
    /// This is shared by every handler using the same controller. The clips are shared assets, so
    /// their events are split only once per controller.
    /// </summary>
    public struct AnimatorEvents
    {
        public Dictionary<AnimationClip, List<AnimationEvent>>[] PatternEvents;
        public Dictionary<AnimationClip, List<AnimationEvent>> OtherEvents;
    }
    /// <summary>
    /// This is created lazily by the first Awake and set back to null by ResetAnimatorCache, after
    /// the original clip events are restored.
    /// </summary>
    public static Dictionary<RuntimeAnimatorController, AnimatorEvents> AnimatorCache = null;
    /// <summary>
    /// Indicates if the game was paused between the analysis the shoot events of the animators
    /// Needed so that returning from a pause doesn't reload the animator events
    /// </summary>
    public static bool WasPaused = false;
    #endregion

    private void Awake()
    {
        // This is used as the reference frame for precalculated projectile positions. Awake does
        // not check it for null.
        _rootBone = transform.Find(NORRELIAStrings.boneRoot);
        _animator = GetComponent<Animator>();
        _pawn = (Helper.FindComponent(gameObject, typeof(Pawn), false) as Pawn);
        _playerPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
        _projSettings = Tweakables.instance.projectileSettings;
        _epm = GetComponentInChildren<ExternalProjectileModel>();

        // Cache any Externam Model Projectile
        _modelProjsHashTable = new Dictionary<int, ExternalProjectileModel>();
        // Inactive children are included, so models that are disabled at start can still be
        // selected by their hash.
        ExternalProjectileModel[] epms = GetComponentsInChildren<ExternalProjectileModel>(true);
        int projModelKey;
        for (int i = 0; i < epms.Length; i++)
        {
            projModelKey = Animator.StringToHash(GetChildPath(epms[i].transform));
            _modelProjsHashTable.Add(projModelKey, epms[i]);
        }

        // Initializes all ShootPatternTimeGroup events from all cuts of the animation in the component
        if (AnimatorCache == null)
        {
            AnimatorCache = new Dictionary<RuntimeAnimatorController, AnimatorEvents>();

            // Setup the cache to clear itself when the game state has changed
            UnitySingleton<GlobalGameManager>.Instance.GameStateChanged += ClearCacheOnGameStateChanged;
        }

        AnimatorEvents cachedEvents;
        // On a cache hit, the clips already hold stripped events, so splitting them again would
        // find no shoot events. The shared dictionaries are reused instead.
        if (AnimatorCache.TryGetValue(_animator.runtimeAnimatorController, out cachedEvents))
        {
            otherEvents = cachedEvents.OtherEvents;
            patternEvents = cachedEvents.PatternEvents;
        }
        else
        {
            // This rewrites clip.events. It must run before the difficulty handler applies a set
            // of events to the clips.
            InitShootPatternsDictionaries();

            // Only the first handler for a controller subscribes. Later handlers of the same
            // controller rely on it to update the shared clips.
            UnitySingleton<GameManager>.Instance.OnDifficultyChanged += OnDifficultyChanged;
            OnDifficultyChanged(UnitySingleton<GameManager>.Instance.CurrentDifficulty);

            // Build and add an AnimatorCache entry
            AnimatorCache.Add(_animator.runtimeAnimatorController,
                new AnimatorEvents() { OtherEvents = otherEvents, PatternEvents = patternEvents });
        }

    }
    /// <summary>
    /// This is called when the GameState is changed. 
    /// This would normally only be Global.Pause and Global.Unpause
    /// </summary>
    /// <param name="state">The new GlobalGameState.</param>
    private static void ClearCacheOnGameStateChanged(GlobalGameState state)
    {
        // Don't clear the cache if pausing. Also indicate that a pause as been done.
        if (state == GlobalGameState.Pause)
        {
            // A pause keeps the cache so that unpausing does not reparse clips that are already
            // stripped.
            WasPaused = true;
            return;
        }

        // The game has not returned from a pause, or the global game state has been reset.
        // For these cases the game play events will need to be refreshed.
        if ((!WasPaused) || (state == GlobalGameState.None))
        {
            // Reload the shoot pattern events on the animator clips
            ResetAnimatorCache();

            // Unregister from this event since it is no longer needed
            UnitySingleton<GlobalGameManager>.Instance.GameStateChanged -= ClearCacheOnGameStateChanged;
        }

        // This is cleared after each non-pause state, so only a state that comes directly after
        // Pause counts as a return from pause.
        WasPaused = false;
    }

    /// <summary>
    /// This puts back on every cached clip the union of its other events and all three difficulty
    /// sets, then drops the cache.
    /// </summary>
    private static void ResetAnimatorCache()
    {
        // For each cached animator
        foreach (KeyValuePair<RuntimeAnimatorController, AnimatorEvents> aCacheEntry in AnimatorCache)
        {
            // Reload involved animation clips
            RuntimeAnimatorController anAnimator = aCacheEntry.Key;
            AnimatorEvents animatorEvents = aCacheEntry.Value;
            foreach (AnimationClip aClip in anAnimator.animationClips)
            {
                // Only clips that were split are rewritten. Clips that had no shoot events were
                // never changed.
                if (animatorEvents.OtherEvents.ContainsKey(aClip)
                    || animatorEvents.PatternEvents[0].ContainsKey(aClip)
                    || animatorEvents.PatternEvents[1].ContainsKey(aClip)
                    || animatorEvents.PatternEvents[2].ContainsKey(aClip))
                {
                    List<AnimationEvent> animationEvents = new List<AnimationEvent>();
                    if (animatorEvents.OtherEvents.ContainsKey(aClip))
                    {
                        animationEvents.AddRange(animatorEvents.OtherEvents[aClip]);
                    }

                    if (animatorEvents.PatternEvents[0].ContainsKey(aClip))
                    {
                        animationEvents.AddRange(animatorEvents.PatternEvents[0][aClip]);
                    }

                    if (animatorEvents.PatternEvents[1].ContainsKey(aClip))
                    {
                        animationEvents.AddRange(animatorEvents.PatternEvents[1][aClip]);
                    }

                    if (animatorEvents.PatternEvents[2].ContainsKey(aClip))
                    {
                        animationEvents.AddRange(animatorEvents.PatternEvents[2][aClip]);
                    }

                    aClip.events = animationEvents.ToArray();
                }
            }
        }

        // Remove all the cached Animators
        ShootPatternEventHandler.AnimatorCache = null;
    }

    private void OnDestroy()
    {
        if (UnitySingleton<GameManager>.IsAvailable()) // The GameManager could be completely destroyed
            UnitySingleton<GameManager>.Instance.OnDifficultyChanged -= OnDifficultyChanged;
    }
    #endregion

    #region SPE related funcs
    // Initiates patternXanimEvents for all patterns
    private void InitShootPatternsDictionaries()
    {
        // Index 0, 1 and 2 must match (int)GameDifficulty, because OnDifficultyChanged indexes
        // this array by the enum value.
        patternEvents = new Dictionary<AnimationClip, List<AnimationEvent>>[3];
        patternEvents[0] = new Dictionary<AnimationClip, List<AnimationEvent>>();
        patternEvents[1] = new Dictionary<AnimationClip, List<AnimationEvent>>();
        patternEvents[2] = new Dictionary<AnimationClip, List<AnimationEvent>>();
        otherEvents = new Dictionary<AnimationClip, List<AnimationEvent>>();

        AnimationClip[] clips = _animator.runtimeAnimatorController.animationClips;
        AnimationEvent[] events;

        bool isPattern = false;

        for (int i = 0; i < clips.Length; i++)
        {
            AnimationClip clip = clips[i];
            // A controller can list the same clip more than once, and it must be split only once,
            // because the first split removes the shoot events.
            if (!otherEvents.ContainsKey(clip))
            {
                events = clip.events;
                if (events != null && events.Length >= 0)
                {
                    isPattern = false;
                    for (int j = 0; j < events.Length; j++)
                    {
                        AnimationEvent aEvent = events[j];
                        if (aEvent.objectReferenceParameter is ShootPatternTimeGroup)
                        {
                            GameDifficulty difficulty = (aEvent.objectReferenceParameter as ShootPatternTimeGroup).difficulty;
                            if (difficulty == GameDifficulty.Easy)
                            {
                                if (!patternEvents[0].ContainsKey(clip))
                                    patternEvents[0].Add(clip, new List<AnimationEvent>());
                                patternEvents[0][clip].Add(aEvent);
                            }
                            else if (difficulty == GameDifficulty.Medium)
                            {
                                if (!patternEvents[1].ContainsKey(clip))
                                    patternEvents[1].Add(clip, new List<AnimationEvent>());
                                patternEvents[1][clip].Add(aEvent);
                            }
                            else if (difficulty == GameDifficulty.Hard)
                            {
                                if (!patternEvents[2].ContainsKey(clip))
                                    patternEvents[2].Add(clip, new List<AnimationEvent>());
                                patternEvents[2][clip].Add(aEvent);
                            }
                            isPattern = true;
                        }
                        else if (aEvent.objectReferenceParameter is ShootableInfo || aEvent.objectReferenceParameter is SpecialShootInfo) 
                        {
                            if (!patternEvents[1].ContainsKey(clip))
                                patternEvents[1].Add(clip, new List<AnimationEvent>());
                            patternEvents[1][clip].Add(aEvent);
                            isPattern = true;
                        }
                    }

                    if (isPattern)
                    {
                        otherEvents.Add(clip, new List<AnimationEvent>(events));
                        // Every kind of shoot event is removed. Only non-shoot events remain as
                        // the base for each difficulty.
                        otherEvents[clip].RemoveAll((anEvent) => { return (anEvent.objectReferenceParameter is ShootableInfo || anEvent.objectReferenceParameter is SpecialShootInfo || anEvent.objectReferenceParameter is ShootPatternTimeGroup); });

                        // The clip is left with no shoot events until OnDifficultyChanged adds the
                        // set for the current difficulty.
                        clip.events = otherEvents[clip].ToArray();
                    }
                }
            }
        }

    }

    /// <summary>
    /// Unassigns every animation's ShootPatternTimeGroup event which does not match the difficulty
    /// Reassigns ShootPatternTimeGroup events which match the new difficulty in animations assigned as "pattern"
    /// Never reassigns ShootPatternTimeGroup events in animations assigned as "normal" 
    /// </summary>
    /// <param name="newDifficulty">The new difficulty</param>
    private void OnDifficultyChanged(GameDifficulty newDifficulty)
    {
        AnimationClip[] clips = _animator.runtimeAnimatorController.animationClips;
        for (int i = 0; i < clips.Length; i++)
        {
            AnimationClip clip = clips[i];
            // This relies on the enum values of GameDifficulty being 0, 1 and 2. Any other value
            // would index past the array.
            if (patternEvents[(int)newDifficulty].ContainsKey(clip)) // Clip must be refreshed with specific difficulty ShootPatternTimeGroup events
            {
                List<AnimationEvent> events = new List<AnimationEvent>(patternEvents[(int)newDifficulty][clip]); // The "new" difficulty ShootPatternTimeGroup events are put into clips
                events.AddRange(otherEvents[clip]);
                clip.events = events.ToArray();
            }
            else if (patternEvents[1].ContainsKey(clip)) // Clip contains normal difficulty ShootPatternTimeGroup events that should always be in clip
            {
                List<AnimationEvent> events = new List<AnimationEvent>(patternEvents[1][clip]); // The "new" difficulty ShootPatternTimeGroup events are put into clips
                events.AddRange(otherEvents[clip]);
                clip.events = events.ToArray();
            }
            else // Clip contains no ShootPatternTimeGroup events => nothing done
            {
            }
        }
    }

    /// <summary>
    /// Decides whether the event fires at the clip's own time, so that events raised early or late
    /// by blending, transitions or looping are dropped.
    /// </summary>
    private bool CanFirePattern(AnimationEventInfo aei)
    {
        AnimatorClipInfo[] currentClips = (_animator.IsInTransition(0) ? _animator.GetNextAnimatorClipInfo(0) : _animator.GetCurrentAnimatorClipInfo(0));
        AnimatorStateInfo currentStateInfo = _animator.IsInTransition(0) ? _animator.GetNextAnimatorStateInfo(0) : _animator.GetCurrentAnimatorStateInfo(0);
        // While in a transition, the incoming state is the one that is checked.
        float currentNormalizedTime = (_animator.IsInTransition(0) ? _animator.GetNextAnimatorStateInfo(0).normalizedTime : _animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
        // Only the fraction is kept. For example, 2.3 becomes 0.3 on the third loop.
        currentNormalizedTime -= (int)currentNormalizedTime;
        float shootEventNT = aei.time - (int)aei.time;
        for (int j = 0; j < currentClips.Length; j++)
        {
            // Verify that the shoot event should be fired
            if (currentClips[j].clip == aei.clip && Mathf.Abs(currentNormalizedTime - shootEventNT) * currentStateInfo.length < 2 * Time.deltaTime)
            {
                return true;
            }
        }

        // If in transition check the previous state ...
        if (_animator.IsInTransition(0))
        {
            AnimatorTransitionInfo transition = _animator.GetAnimatorTransitionInfo(0);

            // Any-state transitions are skipped, so that jumps such as to a death state do not
            // fire a pattern in the state being left.
            if (!transition.anyState) // If animator _is in transition such as "Idle to Move", OR "Idle To GetHit to Idle" this condition is false
            {                 // check only if there is a transition between current and previous clip and not a "any state transtion". For example, the "die" clip can be triggered from "any state" and this may lead to a shooting pattern.
                currentClips = _animator.GetCurrentAnimatorClipInfo(0);
                currentNormalizedTime = _animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
                currentNormalizedTime -= (int)currentNormalizedTime; // Only gets the cycle part of the normalized time for looping animations

                // Check in previous animators
                for (int j = 0; j < currentClips.Length; j++)
                {
                    float lenght = _animator.GetCurrentAnimatorStateInfo(0).length;
                    // The event must be within 0.1 s of the current time, more than 0.1 s after
                    // the start, and within 0.1 s of the end.
                    bool checkFromCurrentClip = currentClips[j].clip == aei.clip
                        && Mathf.Abs(currentNormalizedTime - shootEventNT) * lenght < 0.1f
                        && shootEventNT * lenght > 0.1f
                        && (1 - shootEventNT) * lenght < 0.1f;

                    if (checkFromCurrentClip)
                    {
                        // - Possibility 1: shoot event is triggered in the current clip and shouldn't be triggered in the next clip (ie. animations starts playing at the specified shoot time)
                        return true;
                    }
                }
            }
        }
        else // If animator is not in transition
        {
            // Check in current animators
            for (int j = 0; j < currentClips.Length; j++)
            {
                // When PAUSE occurs, CanFirePattern() returns different values according to the time when pause occured.
                // At begin, gl pattern isn't fired but is expected to be fired
                bool patternJustResetted = (_pawn.pawnStateController.currentAnimatorStateInfo.fullPathHash == _animator.GetCurrentAnimatorStateInfo(0).fullPathHash
                    ? _pawn.pawnStateController.lastStateChangeWasTriggered
                    : _pawn.pawnStateController.triggeredTriggerHash != 0 || _pawn.pawnStateController.justResetted // a state was adequatly requested
                );

                // - Possibility 3: the shoot event is triggered in a current animator but it's another clip that should trigger it ...
                bool checkFromOtherCurrentClip = currentClips[j].clip != aei.clip
                    && currentNormalizedTime * currentStateInfo.length < Time.deltaTime
                    && !patternJustResetted
                    ;

                if (checkFromOtherCurrentClip)
                {
                    // This case appears for parameters looping animations
                    return true;
                }
            }
        }

        return false;
    }

    private string GetCurrentPlayedAnimationsLog()
    {
        string log = string.Empty;
        AnimatorClipInfo[] currentClips = (_animator.IsInTransition(0) ? _animator.GetNextAnimatorClipInfo(0) : _animator.GetCurrentAnimatorClipInfo(0));
        for(int i = 0; i < currentClips.Length; i++)
        {
            log += "- "+ currentClips[i].clip.name + "\n";
        }

        return log;
    }

    /// <summary>
    /// This is the function which is called by the animation clips shoot events
    /// It uses the object given by the animation clip event which contains its time info to trigger the good group depending on parameters (such as playback speed etc.)
    /// </summary>
    /// <param name="dataObj">An object which must contain "time"</param>
    public virtual void FireGroup(Object dataObj)
    {  
        if (dataObj == null)
        {
            Debug.LogWarning("FireGroup argument is null. Cancelling firing Projectiles...\n" + GetCurrentPlayedAnimationsLog());
            return; 
        }
        ShootPatternTimeGroup timeData = dataObj as ShootPatternTimeGroup;
        if (timeData == null) 
        { 
            Debug.LogWarning("FireGroup parameter is not of type ShootPatternTimeGroup. Cancelling firing Projectiles..."); 
            return; 
        }
		
		if (!CanFirePattern(timeData)) { return; }
		
        // Fire each element from the group, with the designed timing
        if(timeData.shootables != null)
        {
            // With a single shootable the list stays null, so projectiles are initialized without
            // any group.
            _groupProjectilesList = null; // Reset the list
            if(timeData.shootables.Length > 1) // If group is bigger than 1 Shootable, a group list of projectiles is needed to know when the projectiles should be displayed
            {
                // This is sized to the number of shootables, even though overlap-time projectiles
                // are left out of it.
                _groupProjectilesList = GroupProjectilesListsManager.GetAvailableGroupProjectilesList(timeData.shootables.Length);
                _groupColor = _projSettings.projGroupDebugColors[Random.Range(0, _projSettings.projGroupDebugColors.Length)];
            }

            // The map is rebuilt on every group, so each spawn sound averages only the emitters of
            // this call.
            _spawnEvents.Clear();
            for(int i = 0; i < timeData.shootables.Length; i++)
            {
                Shootable obj = null;
                ShootableInfo inf = timeData.shootables[i];

                if (inf.spawnEvent != null
                    && inf.spawnEvent.ID != 0)
                {
                    if(!_spawnEvents.ContainsKey(inf.spawnEvent.ID))
                        _spawnEvents.Add(inf.spawnEvent.ID, Vector4.zero);

                    if (inf as ProjectileInfo != null) { obj = FireProjectile((ProjectileInfo)inf); }
                    else if (inf as LaserInfo != null) { obj = FireLaser((LaserInfo)inf); }

                    if (obj != null)
                    {
                        var wp = transform.position;
                        // w counts the successful shots. An ID whose shots all failed keeps w at 0
                        // and is not posted.
                        _spawnEvents[inf.spawnEvent.ID] += new Vector4(wp.x, wp.y, wp.z, 1);

                        if (timeData.shootables.Length > 1 && obj is Projectile && !(obj as Projectile).useOverlapTimeMethod)
                        {
                            _groupProjectilesList.Add(obj as Projectile);
                        }
                    }
                }
                else
                {
                    if (inf as ProjectileInfo != null) { obj = FireProjectile((ProjectileInfo)inf); }
                    else if (inf as LaserInfo != null) { FireLaser((LaserInfo)inf); }

                    if (obj != null && timeData.shootables.Length > 1 && obj is Projectile && !(obj as Projectile).useOverlapTimeMethod)
                    {
                        _groupProjectilesList.Add(obj as Projectile);
                    }
                }
            }

            foreach (var kvp in _spawnEvents)
            {
                if (kvp.Value.w > 0)
                {
                    // Dividing by w gives the mean position. For example, shots at x=0 and x=4
                    // post at x=2.
                    UnitySingleton<SoundManager>.Instance.PostSpawnEvent(kvp.Key, new Vector3(kvp.Value.x, kvp.Value.y, kvp.Value.z) / kvp.Value.w);
                }
            }
        }

        // Fire each special
        if(timeData.specials != null)
        {
            for(int i = 0; i < timeData.specials.Length; i++)
            {
                FireSpecial(timeData.specials[i]);
            }
        }
	}

    // Check if the clip has ShootPatternTimeGroup events but with difficulties different than the current game difficulty (used only for "pattern" clips)
    private bool CanHandleCurrentDifficulty(AnimationClip clip)
    {
        AnimationEvent[] events = clip.events;
        GameDifficulty currentDiff = UnitySingleton<GameManager>.Instance.CurrentDifficulty;
        for (int i = 0; i < events.Length; i++)
        {
            if (events[i].objectReferenceParameter is ShootPatternTimeGroup)
            {
                ShootPatternTimeGroup timeData = events[i].objectReferenceParameter as ShootPatternTimeGroup;
                if (timeData.difficulty == currentDiff)
                    return true;
                else if (currentDiff == GameDifficulty.Medium && events[i].objectReferenceParameter is ShootableInfo) // Case where the clip plays ShootableInfo and "Normal" pattern...
                    return true;
            }
        }
        return false;
    }
    #endregion


    #region our methods
    #region projectile functions
    public virtual void SetProjectileTransform(ProjectileInfo data)
    {
        if (data.precalculated)
        {
            // A precalculated position and rotation are relative to the root bone, not to a named
            // bone.
            _projectileWorldPosition = _rootBone.TransformPoint(data.position);
            _projectileWorldEulerAngles = data.eulerRotation + _rootBone.eulerAngles;

            if (data.faceMCAtStart)
            {
                _bone = transform.FindChild(data.boneName); // Not 100% foolproof but very rare if ever a same name boss is added twice
                // This removes the bone's rotation before the facing toward the player is added.
                _projectileWorldEulerAngles = _projectileWorldEulerAngles - _bone.rotation.eulerAngles;
                _projectileWorldEulerAngles += ToPlayerEulerRotation(_projectileWorldPosition);
            }
        }
        else
        {
            _bone = transform.FindChild(data.boneName); // Not 100% foolproof but very rare if ever a same name boss is added twice

            _projectileWorldPosition = _bone.position;
            _projectileWorldEulerAngles = data.eulerRotation;

            if (!data.faceMCAtStart)
                _projectileWorldEulerAngles += _bone.eulerAngles;
            else
                _projectileWorldEulerAngles += ToPlayerEulerRotation(_projectileWorldPosition);

            if (data.flattened)
                _projectileWorldEulerAngles.x = _projectileWorldEulerAngles.z = 0;
        }
    }

    protected Vector3 ToPlayerEulerRotation(Vector3 worldPosition)
    {
        Vector3 playerPosition = _playerPawn.transform.position;
        Vector3 lookVector = (playerPosition - worldPosition);
        // LookRotation on a zero vector does not give a usable facing, for example when the
        // emitter is at the player's position.
        return (Quaternion.LookRotation(lookVector)).eulerAngles;
    }

    public virtual Projectile FireProjectile(ProjectileInfo data)
    {
        Projectile proj = null;

        // Checks for possible Heal Projectile instead of the original projectile
        if (data.healProjectileOptions != null)
        {
            for (int i = 0; i < data.healProjectileOptions.Length; i++)
            {
                HealProjectileOption healOption = data.healProjectileOptions[i];
                // NewShot is called for every option, even after a heal projectile has been
                // picked, and only the first option that succeeds is used.
                if (UnitySingleton<HealProjectileOptionsManager>.Instance.NewShot(healOption) && proj == null)
                {
                    proj = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Projectile>(healOption.healProjectilePrefab);
                    proj.replacedByHealOption = true;
                }
            }
        }

        // If not prevented by a heal projectile 
        if (proj == null)
        {
            if (data.useBossProjectileModel) // ExternalModelProjectile
            {
                // Get the projectile from an ExternalModelProjectile if any on the boss                
                if (_modelProjsHashTable == null || _modelProjsHashTable.Count <= 0)
                {
                    Debug.LogWarning("\"Use Boss's projectile\" option is checked but there is no \"ExternalProjectileModel\" component on this boss. Projectile shot cancelled.");
                    return null;
                }

                // Retrieve the external projectile model using the cached model hashes table
                if (data.projectileModelHashIndex != 0)
                {
                    // If the hash is not in the table, the indexer throws. A hash of 0 keeps the
                    // previous _epm, which starts as the first model found.
                    _epm = _modelProjsHashTable[data.projectileModelHashIndex];
                }

                if (_epm != null)
                {
                    proj = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Projectile>(_epm.projectilePrefabToUse);
                    proj.transform.localScale = Vector3.one * data.scale * _projSettings.hitCollisionToVisualRatio;
                    _epm.OnProjectileStart(proj);
                    _epm.SetSize(data.scale);
                }
                else
                {
                    Debug.LogWarning("Wanted external projectile model is null. Shot cancelled");
                    return null;
                }

            }
            else
            {
                proj = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Projectile>(data.prefab);
            }
        }

        // Set projectile's position and rotation related to world
        SetProjectileTransform(data);

        // Prepare the projectile and initialize it
        if (data.removeSimpleShoot)
        {
            proj.triggerProjectileShootEvent = false;
        }

        proj.useOverlapTimeMethod = data.useOverlapTimeMethod;
        proj.overlapTimeFirstBatch = data.overlapTimeFirstBatch;
        proj.overlapTimeAngle = data.overlapTimeAngle;

        // Init receives the current group list and color, so each projectile of one FireGroup call
        // shares them.
        proj.Init(_pawn, _projectileWorldPosition, _projectileWorldEulerAngles, data.speed, data.lifeTime, data.flattened, _groupProjectilesList, _groupColor);
        proj.emitterFaceMCAtStart = data.faceMCAtStart;

        if(!proj.replacedByHealOption)
        {
            if (data.properties != null)
            {
                proj.properties.Clear();
                if (proj.properties.Capacity < data.properties.Length)
                    proj.properties.Capacity = data.properties.Length; // Not a resize as data.properties.Length bigger than proj.properties.Capacity could be an error only for large projectile properties list

                for (int j = 0; j < data.properties.Length; j++)
                {
                    ProjectileProperty pro = UnitySingleton<PoolManager>.Instance.GetNewBehaviour(SPETypes.GetType(data.properties[j].type)) as ProjectileProperty;
                    pro.Init(data.properties[j], proj, data.properties[j].type);
                    proj.properties.Add(pro);
                }
            }
        }
        else // Replaced by heal projectile
        {
            // Look for the circular and/or speed component in heal projectiles

            for (int j = 0; data.properties != null && j < data.properties.Length; j++)
            {
                if (data.properties[j].type == SPEType.CircularProjectileProperty
                    || data.properties[j].type == SPEType.SpeedProjectileProperty)
                {
                    // Only the first circular or speed property is copied onto a heal projectile,
                    // and its other properties are cleared.
                    proj.properties.Clear(); // Just clear what is inside and then reinsert ...
                    ProjectileProperty pro = UnitySingleton<PoolManager>.Instance.GetNewBehaviour(SPETypes.GetType(data.properties[j].type)) as ProjectileProperty;
                    pro.Init(data.properties[j], proj, data.properties[j].type);
                    proj.properties.Add(pro);
                    break; // No raison to keep searching ...
                }
            }
        }
        OnPreProjectileTrigger(proj);

        // Trigger comes last, so property setup and the override hook run on an initialized
        // projectile.
        proj.Trigger();

        return proj;
    }

    /// <summary>
    /// override to handle custom tweaks regarding projectile shoot
    /// </summary>
    /// <param name="proj">The projectile shot</param>
    public virtual void OnPreProjectileTrigger(Projectile proj)
    {
    }
    #endregion
    #region laser functions
    public virtual Laser FireLaser(LaserInfo data)
    {
        Laser laser;
        if (data.useModelLaser)
        {
            if (_modelLasers == null || _modelLasers.Length <= 0)
            {
                Debug.LogWarning("\"Use Model Laser\" option is checked whereas there is no laser on this model. Cancelling laser...");
                return null;
            }
            int i = 0;
            // This takes the first disabled laser. If all of them are enabled, it falls back to
            // the one with the least remaining lifetime.
            do
            {
                laser = _modelLasers[i];
                i++;
            }
            while (i < _modelLasers.Length && laser.enabled);
            if (laser.enabled)
            {
                if (_modelLasers.Length > 1)
                {
                    int iMin = 0;

                    for (i = 1; i < _modelLasers.Length; i++)
                    {
                        if (_modelLasers[i].remainingLifeTime < _modelLasers[iMin].remainingLifeTime)
                        {
                            iMin = i;
                        }
                    }
                    laser = _modelLasers[iMin];
                }
                Debug.LogWarning("Laser \"" + laser.name + "\" from pattern \"" + laser.OwnerPattern + "\" will be interrupted to allow a new laser to be fired");
            }
            laser.enabled = true;
        }
        else
        {
            laser = UnitySingleton<PoolManager>.Instance.GetNewGameObject<Laser>(data.prefab);
        }

        _bone = transform.FindChild(data.boneName);

        if (_bone != null)
        {
            laser.transform.position = _bone.position + _bone.right * data.boneOffset.x + _bone.up * data.boneOffset.y + _bone.forward * data.boneOffset.z;
            if (data.flattened) { laser.transform.eulerAngles = new Vector3(0, _bone.eulerAngles.y + data.eulerRotation.y, 0); }
            else { laser.transform.forward = _bone.forward; }
            // The laser is parented to the bone, so it follows the bone's animation after it
            // fires.
            laser.transform.parent = _bone;
        }
        else
        {
            laser.transform.position = transform.position;
            laser.transform.rotation = transform.rotation;
        }

        laser.Init(data.width, data.length, data.lifeTime, data.flattened, _pawn, data.useCustomHitProperties ? data.hitProperties : null, data.useCustomColor, data.customColor);

        // Init and trigger properties ...
        if (data.properties != null)
        {
            // This only raises the capacity. The existing properties are not cleared first.
            if (laser.properties.Capacity < data.properties.Length)
                laser.properties.Capacity = data.properties.Length; // Not a resize as data.properties.Length bigger than laser.properties.Capacity could be an error only for large laser properties list

            for (int j = 0; j < data.properties.Length; j++)
            {
                ProjectileProperty pro = UnitySingleton<PoolManager>.Instance.GetNewBehaviour(SPETypes.GetType(data.properties[j].type)) as ProjectileProperty;
                pro.Init(data.properties[j], laser, data.properties[j].type);
                laser.properties.Add(pro);
            }
        }


        laser.Trigger();
        return laser;
    }
    #endregion
    #region special shoot functions
    public virtual void FireSpecial(SpecialShootInfo data)
    {
        SpecialShoot special = UnitySingleton<PoolManager>.Instance.GetNewGameObject<SpecialShoot>(data.prefab);
        special.transform.position = this.transform.position;
        special.transform.rotation = this.transform.rotation;

        special.Init(data, _pawn);

        // Overrides the default hit properties if necessary ...
        if (data.useCustomHitProperties)
        {
            special.SetHitProperties(data.customProperties);
        }
        else
        {
            special.ResetHitProperties();
        }



        special.Trigger();
    }
    #endregion
    #region Tools

    /// <summary>
    /// Gets the path of a child in a boss
    /// </summary>
    /// <param name="child">The current transform we're parsing</param>
    /// <returns>The path of the child for Animator.StringToHash</returns>
    private string GetChildPath(Transform child)
    {
        string path = string.Empty;
        // An empty path is returned for a null child, for a child outside this hierarchy, or for
        // the root.
        if (child == null || child == this || !child.IsChildOf(transform))
        {
            return path;
        }

        path = child.name;
        child = child.parent;
        while (child != null && child != transform)
        {
            path = child.name + "/" + path;
            child = child.parent;
        }

        return path;
    }
    #endregion
    #endregion

}
