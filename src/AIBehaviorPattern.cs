/*
 * Holds one configurable AI attack or movement pattern, loaded from and saved to a JSON string,
 * together with the bookkeeping that decides when it may be played again. A pattern owns a list of
 * possibilities, each with its own start conditions and moves. CanBePlayed and SetupForPlay run
 * the same interval, once-only and trigger-percentage gates, and SetupForPlay then picks a random
 * valid possibility and copies its moves into a shared move buffer. GetMove reads that buffer by
 * index and appends further possibilities on demand when several are to be chained. OnPlayed marks
 * the start of a play and EndPattern closes it and sets the delay before the next one, while
 * preciseDestinationGameObject picks a waypoint for the pattern to start from.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class AIBehaviorPattern
{
    public static readonly string SPEC_SETTINGS_LOOK_AT_LEFT_ARM = "latLA";
    public static readonly string SPEC_SETTINGS_LOOK_AT_RIGHT_ARM = "latRA";
    public static readonly string SPEC_SETTINGS_LAND_ON_PILLAR = "lanPil";
    public static readonly string SPEC_SETTINGS_TELEPORT_COMBO = "telCombo";
    public static readonly string SPEC_SETTINGS_ALTERNATIVE_FREE_MOVEMENT = "altFM";
    public static readonly string SPEC_SETTINGS_SYNCHRONIZED_PATTERN = "syncP";
    public static readonly string SPEC_SETTINGS_LOOK_AT_THIRD_ARM = "latTA";
    /// <summary>
    /// Shared counter across all instances; each constructor takes the current value as its id and
    /// advances it, so ids start at 1 and rise in construction order.
    /// </summary>
    static private int currentId = 1;

    /// <summary>
    /// Move list that GetMove and IsLastMove index into: the buffer built by SetupForPlay when it
    /// is non-null, otherwise the moves of the possibility last chosen.
    /// </summary>
    private List<AIBehaviorPatternPossibilityMove> moves
    {
        get
        {
            if (_currentMoves != null)
            {
                return _currentMoves;
            }
            return possibilities[currentPlayedPossibilityIndex].moves;
        }
    }

    private int uniqueId;
    public BossPhase.EPatternType patternType;
    public string patternName = string.Empty;
    
    public bool startAtPreciseDestination;
    public float minStartDistance;
    public float maxStartDistance = 50f;
    public bool chooseRandomlyDistanceInRange = true;
    public List<string> preciseDestinationGameObjectNames;
    /// <summary>
    /// Resolved waypoints, built lazily from the names on the first read of
    /// preciseDestinationGameObject and kept index-aligned with the name and weight lists.
    /// </summary>
    private List<GameObject> preciseDestinationGameObjects;
    /// <summary>
    /// Parallel to preciseDestinationGameObjectNames: entry i weighs destination i in the
    /// WeightNotTwice draw, and a weight of zero means that destination is never drawn.
    /// </summary>
    public List<int> preciseDestinationGameObjectWeights;
    public EPreciseDestinationSelectionType preciseDestinationSelectionType;
    public EGapCloserDirection gapCloserDirection;
    public bool straightLineGapCloser;
    public bool preciseDestinationGapCloser;
    public bool handledBySpecificTask;
    public bool isReactiveAttack;
    public bool isFury;
    public bool playOnlyOncePerFight;
    public bool playOnlyOncePerMCLife;

    /// <summary>
    /// -1 means no destination recorded yet. newPreciseDestinationIndex is written by a
    /// WeightNotTwice draw and copied here only in OnPlayed, so a drawn destination counts as used
    /// only if the pattern is actually played.
    /// </summary>
    private int lastPreciseDestinationIndex = -1;
    private int newPreciseDestinationIndex = -1;

    /// <summary>
    /// Chance in percent, compared against Random.Range(0, 100), which yields 0 to 99: 100 always
    /// passes, 0 never does, and 30 passes for rolls 0 to 29.
    /// </summary>
    public int triggerPercentage = 100;

    public float minInterval;
    public bool setMaxIntervalDelayOnNewMode;
    public bool resetIntervalOnlyIfPatternSuccess;
    public float intervalWeight;

    /// <summary>
    /// Gate time in Time.time seconds: the pattern may start only while this is at or below the
    /// current time. -1 means ready now, OnPlayed stores the play start time, and
    /// ResetDelayAfterPlayed pushes it to now plus minInterval.
    /// </summary>
    private float intervalTimer = -1f;
    /// <summary>
    /// Blocks replay only for patterns flagged playOnlyOncePerFight or playOnlyOncePerMCLife; with
    /// neither flag set it has no effect on the gates.
    /// </summary>
    private bool hasBeenPlayed = false;
    /// <summary>
    /// True between OnPlayed and EndPattern; EndPattern updates the played flag and delay only
    /// while this is set, apart from the arena death idle case.
    /// </summary>
    private bool isPlaying = false;

    private bool debugIntervalTimer = false;

    public Dictionary<string, object> characterSpecificSettings;

    // If false, it's just one possibility among moves.
    public bool playPossibilitiesAtRandom = false;
    /// <summary>
    /// Makes GetMove keep appending possibilities and keeps IsLastMove false while any possibility
    /// is valid, regardless of the remaining count.
    /// </summary>
    public bool chainForever = false;
    public int minPossibilitiesAmount = 2;
    public int maxPossibilitiesAmount = 3;
    /// <summary>
    /// Remaining possibilities to append to the move buffer; SetupForPlay sets it and each
    /// successful AddValidPossibilityToMoves call decrements it, so chainForever can drive it below
    /// zero.
    /// </summary>
    private int amountOfPossibilitiesToPlay = 1;

    public int mpeCategory;

    public List<AIBehaviorPatternPossibility> possibilities;
    /// <summary>
    /// Index into possibilities of the one most recently appended; isGrab and grabSequenceId report
    /// that possibility.
    /// </summary>
    private int currentPlayedPossibilityIndex = 0;
    
    public AIBehaviorPattern()
    {
        possibilities = new List<AIBehaviorPatternPossibility>();
        characterSpecificSettings = new Dictionary<string, object>();
        preciseDestinationGameObjectNames = new List<string>();
        preciseDestinationGameObjectWeights = new List<int>();

        uniqueId = currentId;
        ++currentId;
    }
    /// <summary>
    /// Reads a MiniJSON object in which every key except gcd and slgc is optional and keeps the
    /// field default when absent; gap closer patterns must carry gcd and slgc, because those two
    /// are read without a presence check. A reloaded pattern draws a new id rather than keeping the
    /// one it was saved with.
    /// </summary>
    public AIBehaviorPattern(string serializedAttackPattern)
    {
        Dictionary<string, object> dataDictionary = (Dictionary<string, object>)MiniJSON.Json.Deserialize(serializedAttackPattern);

        if (dataDictionary.ContainsKey("name"))
        {
            patternName = (string)dataDictionary["name"];
        }
        if (dataDictionary.ContainsKey("type"))
        {
            patternType = (BossPhase.EPatternType)Helper.GetInt(dataDictionary["type"]);
        }
        if (patternType == BossPhase.EPatternType.GapCloser)
        {
            gapCloserDirection = (EGapCloserDirection)Helper.GetInt(dataDictionary["gcd"]);
            straightLineGapCloser = Helper.GetBool(dataDictionary["slgc"]);
        }
        if (dataDictionary.ContainsKey("sapd"))
        {
            startAtPreciseDestination = Helper.GetBool(dataDictionary["sapd"]);
        }
        if (dataDictionary.ContainsKey("minD"))
        {
            minStartDistance = Helper.GetFloat(dataDictionary["minD"]);
        }
        if (dataDictionary.ContainsKey("maxD"))
        {
            maxStartDistance = Helper.GetFloat(dataDictionary["maxD"]);
        }
        if (dataDictionary.ContainsKey("crir"))
        {
            chooseRandomlyDistanceInRange = Helper.GetBool(dataDictionary["crir"]);
        }
        preciseDestinationGameObjectNames = new List<string>();
        preciseDestinationGameObjectWeights = new List<int>();
        // A pdgons list must come with a pdgows list of at least the same length, matched by
        // index. Each name is also registered with WaypointsManager under a label built from the
        // pattern name, which is why the name is read first.
        if (dataDictionary.ContainsKey("pdgons"))
        {
            List<object> dataList = (List<object>)dataDictionary["pdgons"];
            List<object> dataListWeight = (List<object>)dataDictionary["pdgows"];
            for (int i = 0; i < dataList.Count; ++i)
            {
                preciseDestinationGameObjectNames.Add((string)dataList[i]);
                preciseDestinationGameObjectWeights.Add(Helper.GetInt(dataListWeight[i]));
                WaypointsManager.AddWaypointToCollection((string)dataList[i], "Pattern " + patternName);
            }
        }
        else if (dataDictionary.ContainsKey("pdgon"))
        {
            // Single-destination form: one name with weight 1, so the weighted draw picks it every
            // time.
            preciseDestinationGameObjectNames.Add((string)dataDictionary["pdgon"]);
            preciseDestinationGameObjectWeights.Add(1);
            WaypointsManager.AddWaypointToCollection((string)dataDictionary["pdgon"], "Pattern " + patternName);
        }
        if (dataDictionary.ContainsKey("pdst"))
        {
            preciseDestinationSelectionType = (EPreciseDestinationSelectionType)Helper.GetInt(dataDictionary["pdst"]);
        }
        if (dataDictionary.ContainsKey("tp"))
        {
            triggerPercentage = Helper.GetInt(dataDictionary["tp"]);
        }
        if (dataDictionary.ContainsKey("pdgc"))
        {
            preciseDestinationGapCloser = Helper.GetBool(dataDictionary["pdgc"]);
        }
        if (dataDictionary.ContainsKey("hbst"))
        {
            handledBySpecificTask = Helper.GetBool(dataDictionary["hbst"]);
        }
        if (dataDictionary.ContainsKey("ira"))
        {
            isReactiveAttack = Helper.GetBool(dataDictionary["ira"]);
        }
        if (dataDictionary.ContainsKey("fur"))
        {
            isFury = Helper.GetBool(dataDictionary["fur"]);
        }
        if (dataDictionary.ContainsKey("poopf"))
        {
            playOnlyOncePerFight = Helper.GetBool(dataDictionary["poopf"]);
        }
        if (dataDictionary.ContainsKey("poopml"))
        {
            playOnlyOncePerMCLife = Helper.GetBool(dataDictionary["poopml"]);
        }
        if (dataDictionary.ContainsKey("minI"))
        {
            minInterval = Helper.GetFloat(dataDictionary["minI"]);
        }
        if (dataDictionary.ContainsKey("smid"))
        {
            setMaxIntervalDelayOnNewMode = Helper.GetBool(dataDictionary["smid"]);
        }
        if (dataDictionary.ContainsKey("riois"))
        {
            resetIntervalOnlyIfPatternSuccess = Helper.GetBool(dataDictionary["riois"]);
        }
        if (dataDictionary.ContainsKey("intW"))
        {
            intervalWeight = Helper.GetFloat(dataDictionary["intW"]);
        }
        if (dataDictionary.ContainsKey("npcSS"))
        {
            // The settings dictionary is taken as parsed, so its values are raw MiniJSON values
            // and are read through Helper conversions, as in GetCharacterSpecificBool.
            characterSpecificSettings = (Dictionary<string, object>)dataDictionary["npcSS"];
        }
        else
        {
            characterSpecificSettings = new Dictionary<string, object>();
        }
        if (dataDictionary.ContainsKey("ppar"))
        {
            playPossibilitiesAtRandom = Helper.GetBool(dataDictionary["ppar"]);
        }
        if (dataDictionary.ContainsKey("cpf"))
        {
            chainForever = Helper.GetBool(dataDictionary["cpf"]);
        }
        if (dataDictionary.ContainsKey("mipa"))
        {
            minPossibilitiesAmount = Helper.GetInt(dataDictionary["mipa"]);
        }
        if (dataDictionary.ContainsKey("mapa"))
        {
            maxPossibilitiesAmount = Helper.GetInt(dataDictionary["mapa"]);
        }
        if (dataDictionary.ContainsKey("cat"))
        {
            mpeCategory = Helper.GetInt(dataDictionary["cat"]);
        }

        possibilities = new List<AIBehaviorPatternPossibility>();
        // Each entry of possibilities is itself a serialized string. Without that key but with a
        // moves key, the whole input is parsed again as one possibility. With neither key the list
        // stays empty and CanBePlayed returns false.
        if (dataDictionary.ContainsKey("possibilities"))
        {
            List<object> possibilitiesData = (List<object>)dataDictionary["possibilities"];
            foreach (string possibilityData in possibilitiesData)
            {
                possibilities.Add(new AIBehaviorPatternPossibility(possibilityData));
            }
        }
        else if (dataDictionary.ContainsKey("moves"))
        {
            possibilities.Add(new AIBehaviorPatternPossibility(serializedAttackPattern));
        }

        uniqueId = currentId;
        ++currentId;
    }

    /// <summary>
    /// Returns the move at index in the buffer. When index has run past the buffer and chained
    /// possibilities remain or chainForever is set, one more valid possibility is appended first,
    /// and null is returned if none is valid. Example: two possibilities of 3 moves each are to be
    /// played; indices 0 to 2 come from the first, and asking for index 3 appends the second one's
    /// moves. Each buffered entry then resolves its own move through its GetMove.
    /// </summary>
    public AIBehaviorPatternPossibilityMove GetMove(int index, AIPawnController aiPawnController)
    {
        // If there is not enough moves prepared, get new possibility
        if (index >= moves.Count)
        {
            if (amountOfPossibilitiesToPlay > 0 || chainForever)
            {
                if (!AddValidPossibilityToMoves(aiPawnController))
                {
                    return null;
                }
            }
        }
        return moves[index].GetMove(aiPawnController);
    }
    
    /// <summary>
    /// While more possibilities may be chained, the current move is last only when no possibility
    /// is valid for the controller right now, whatever the index. Otherwise it is last when index
    /// reaches the final buffer entry, e.g. index 4 of a 5-move buffer.
    /// </summary>
    public bool IsLastMove(int index, AIPawnController aiPawnController)
    {
        if (amountOfPossibilitiesToPlay > 0 || chainForever)
        {
            for (int i = 0; i < possibilities.Count; i++)
            {
                if (possibilities[i].IsValid(aiPawnController))
                {
                    return false;
                }
            }
            return true;
        }
        return index >= moves.Count - 1;
    }

    public bool isGrab
    {
        get
        {
            return possibilities[currentPlayedPossibilityIndex].isGrab;
        }
    }
    public GrabSequenceId grabSequenceId
    {
        get
        {
            return possibilities[currentPlayedPossibilityIndex].grabSequenceId;
        }
    }

    /// <summary>
    /// Scratch index list reused by AddValidPossibilityToMoves so it does not allocate on each
    /// call.
    /// </summary>
    private List<int> possibilitesIndexes = new List<int>(10);
    /// <summary>
    /// Frame number and result of the last trigger roll, so every CanTrigger call within one frame
    /// gets the same answer.
    /// </summary>
    private int lastTriggerPercentageCalculFrame = -1;
    private bool lastTriggerResult = true;

    public enum EGapCloserDirection
    {
        Any = 0,
        Closer = 1,
        Further = 2,
    }

    public enum EPreciseDestinationSelectionType
    {
        WeightNotTwice = 0,
        Closest = 1,
        OpposedFromMC = 2,
    }
    /// <summary>
    /// Picks a start waypoint each time it is read, so repeated reads can return different objects.
    /// On the first read every name is resolved through WaypointsManager, and unresolved names are
    /// dropped together with their weights so the indices stay aligned. Returns null, with errors
    /// logged, when no destination remains or none is chosen.
    /// </summary>
    public GameObject preciseDestinationGameObject
    {
        get
        {
            // If no preciseDestinationGameObjects list, then we build the list with the names + Necessary Checks
            if (preciseDestinationGameObjects == null)
            {
                preciseDestinationGameObjects = new List<GameObject>();
                for (int i = 0; i < preciseDestinationGameObjectNames.Count; i++)
                {
                    bool found = false;
                    if (!string.IsNullOrEmpty(preciseDestinationGameObjectNames[i]))
                    {
                        GameObject preciseDestinationCandidate = WaypointsManager.Instance.GetWaypoint(preciseDestinationGameObjectNames[i]);
                        if (preciseDestinationCandidate != null)
                        {
                            found = true;
                            preciseDestinationGameObjects.Add(preciseDestinationCandidate);
                        }
                    }

                    if (!found)
                    {
                        Debug.LogWarning(
                            "Warning: destination <"
                            + preciseDestinationGameObjectNames[i]
                            + "> for pattern " + patternName
                            + " is not valid.");
                        // i is stepped back because the next name has shifted into slot i.
                        preciseDestinationGameObjectNames.RemoveAt(i);
                        preciseDestinationGameObjectWeights.RemoveAt(i);
                        i--;
                    }
                }
            }

            // Error if there is no GameObject (after the check)
            if (preciseDestinationGameObjectNames == null || preciseDestinationGameObjectNames.Count == 0)
            {
                Debug.LogError("Error: pattern " + patternName + " starts at precise destination, but no game object destination was given.");
                Debug.LogError("Could not find any precise destination for pattern " + patternName);
                return null;
            }

            int destinationIndex = -1;
            switch (preciseDestinationSelectionType)
            {
                case EPreciseDestinationSelectionType.WeightNotTwice:
                    // We calcul the sum of all weights
                    int total = 0;
                    for (int i = 0; i < preciseDestinationGameObjectWeights.Count; i++)
                    {
                        total += preciseDestinationGameObjectWeights[i];
                    }
                    // If all weights are zero the draw is skipped and control falls through to the
                    // error at the end.
                    if (total > 0)
                    {
                        // Then we choose a random number smaller than the total
                        int randomChoice = UnityEngine.Random.Range(0, total);

                        // and we choose the destination where there is the random weight
                        for (int i = 0; i < preciseDestinationGameObjectNames.Count; i++)
                        {
                            // Walks the cumulative weights. With weights 3, 1, 2 (total 6) and a
                            // roll of 4, index 0 fails (4 is not below 3, leaving 1), index 1
                            // fails (1 is not below 1, leaving 0), and index 2 wins, so each
                            // destination gets a share of rolls equal to its weight.
                            if (randomChoice < preciseDestinationGameObjectWeights[i])
                            {
                                // Repicking the last-used destination recurses into the getter for
                                // a fresh roll, but only when another destination has weight above
                                // zero.
                                if (preciseDestinationGameObjectNames.Count > 1 && i == lastPreciseDestinationIndex && total > preciseDestinationGameObjectWeights[i])
                                {
                                    // If this destination was used last time, we change it
                                    return preciseDestinationGameObject;
                                }
                                // Recorded here and promoted to last-used only in OnPlayed; the
                                // Closest and OpposedFromMC branches record no index.
                                newPreciseDestinationIndex = i;
                                return preciseDestinationGameObjects[i];
                            }
                            else
                            {
                                randomChoice -= preciseDestinationGameObjectWeights[i];
                            }
                        }
                    }
                    break;
                case EPreciseDestinationSelectionType.Closest:
                    {
                        GameObject closestObject = null;
                        float minDistanceSQR = -1f;
                        for (int i = 0; i < preciseDestinationGameObjectNames.Count; i++)
                        {
                            // Distances to the current boss are compared squared, which gives the
                            // same order without a square root. A negative minimum marks that
                            // nothing has been taken yet, and ties keep the earlier destination.
                            float distanceSQR = (PawnManager.Instance.GetCurrentBossGameObject().transform.position - preciseDestinationGameObjects[i].transform.position).sqrMagnitude;
                            if (minDistanceSQR < 0f || distanceSQR < minDistanceSQR)
                            {
                                minDistanceSQR = distanceSQR;
                                closestObject = preciseDestinationGameObjects[i];
                            }
                        }
                        if (closestObject != null)
                        {
                            return closestObject;
                        }
                    }
                    break;
                case EPreciseDestinationSelectionType.OpposedFromMC:
                    {
                        GameObject opposedObject = null;
                        float minDot = float.MaxValue;
                        for (int i = 0; i < preciseDestinationGameObjectNames.Count; i++)
                        {
                            // Scores each destination by the dot product of its offset from the
                            // boss with the player's offset from the boss and keeps the lowest,
                            // i.e. the one furthest behind the boss as seen from the player.
                            // Example: boss at the origin and player at (10,0,0); a destination at
                            // (5,0,0) scores 50 and one at (-5,0,0) scores -50, so the latter is
                            // chosen.
                            float dot = Vector3.Dot(preciseDestinationGameObjects[i].transform.position - PawnManager.Instance.GetCurrentBossGameObject().transform.position,
                                                    PawnManager.Instance.GetCurrentPlayerGameObject().transform.position - PawnManager.Instance.GetCurrentBossGameObject().transform.position);
                            if (minDot == float.MaxValue || dot < minDot)
                            {
                                minDot = dot;
                                opposedObject = preciseDestinationGameObjects[i];
                            }
                        }
                        if (opposedObject != null)
                        {
                            return opposedObject;
                        }
                    }
                    break;
            }

            // If a destination index was set because it's not found anymore, we remove it
            if (destinationIndex >= 0)
            {
                Debug.LogWarning(
                    "Warning: destination <"
                    + preciseDestinationGameObjectNames[destinationIndex]
                    + "> for pattern " + patternName
                    + " is not valid.");
                preciseDestinationGameObjectNames.RemoveAt(destinationIndex);
                preciseDestinationGameObjectWeights.RemoveAt(destinationIndex);

                // We don't want to return null, so we first check if there is any other object
                if (preciseDestinationGameObjectNames.Count > 0)
                {
                    return preciseDestinationGameObject;
                }
            }

            Debug.LogError("Could not find any precise destination for pattern " + patternName);
            return null;
        }
    }

    ~AIBehaviorPattern()
    {
    }

    /// <summary>
    /// Writes the fields under the same keys the string constructor reads. The fur, poopf, poopml
    /// and cpf flags are written only when true, npcSS only when non-empty, and the destination
    /// lists and selection type only when at least one name exists; absent keys reload as false,
    /// empty or the field default. Possibilities always go under possibilities, so a reload takes
    /// that branch and not the moves branch.
    /// </summary>
    public string Serialize()
    {
        Dictionary<string, object> dataDictionary = new Dictionary<string, object>();

        dataDictionary.Add("name", patternName);
        dataDictionary.Add("type", (int)patternType);
        dataDictionary.Add("gcd", (int)gapCloserDirection);
        dataDictionary.Add("slgc", straightLineGapCloser);
        dataDictionary.Add("sapd", startAtPreciseDestination);
        dataDictionary.Add("minD", minStartDistance);
        dataDictionary.Add("maxD", maxStartDistance);
        dataDictionary.Add("crir", chooseRandomlyDistanceInRange);

        if (preciseDestinationGameObjectNames.Count > 0)
        {
            dataDictionary.Add("pdgons", preciseDestinationGameObjectNames);
            dataDictionary.Add("pdgows", preciseDestinationGameObjectWeights);
            dataDictionary.Add("pdst", (int)preciseDestinationSelectionType);
        }
        dataDictionary.Add("tp", triggerPercentage);
        dataDictionary.Add("pdgc", preciseDestinationGapCloser);
        dataDictionary.Add("hbst", handledBySpecificTask);
        dataDictionary.Add("ira", isReactiveAttack);
        if (isFury)
        {
            dataDictionary.Add("fur", isFury);
        }
        if (playOnlyOncePerFight)
        {
            dataDictionary.Add("poopf", playOnlyOncePerFight);
        }
        if (playOnlyOncePerMCLife)
        {
            dataDictionary.Add("poopml", playOnlyOncePerMCLife);
        }

        dataDictionary.Add("minI", minInterval);
        dataDictionary.Add("smid", setMaxIntervalDelayOnNewMode);
        dataDictionary.Add("riois", resetIntervalOnlyIfPatternSuccess);
        dataDictionary.Add("intW", intervalWeight);

        if (characterSpecificSettings.Count > 0)
        {
            dataDictionary.Add("npcSS", characterSpecificSettings);
        }
        dataDictionary.Add("ppar", playPossibilitiesAtRandom);
        if (chainForever)
        {
            dataDictionary.Add("cpf", chainForever);
        }
        dataDictionary.Add("mipa", minPossibilitiesAmount);
        dataDictionary.Add("mapa", maxPossibilitiesAmount);
        dataDictionary.Add("cat", mpeCategory);
    
        List<string> possibilitiesDataList = new List<string>();
        foreach (AIBehaviorPatternPossibility possibility in possibilities)
        {
            possibilitiesDataList.Add(possibility.Serialize());
        }
        dataDictionary.Add("possibilities", possibilitiesDataList);
        return MiniJSON.Json.Serialize(dataDictionary);
    }

    /// <summary>
    /// Marks the start of a play. It notifies the chosen possibility and then every possibility,
    /// and stores the start time in intervalTimer, which still lets the gates pass until EndPattern
    /// pushes it forward. It also commits the drawn destination as last used and raises the fury
    /// event for fury patterns. Unless resetIntervalOnlyIfPatternSuccess is set, a once-only
    /// pattern counts as played from this point.
    /// </summary>
    public void OnPlayed()
    {
        possibilities[currentPlayedPossibilityIndex].OnPlayed();
        for (int i = 0; i < possibilities.Count; i++)
        {
            possibilities[i].OnPatternPlayed();
        }
        intervalTimer = Time.time;
        if (!resetIntervalOnlyIfPatternSuccess)
        {
            hasBeenPlayed = true;
        }
        if (newPreciseDestinationIndex >= 0)
        {
            lastPreciseDestinationIndex = newPreciseDestinationIndex;
        }
        if (isFury)
        {
            GameEventManager.BossFuryBegins(true);
        }
        isPlaying = true;
    }

    /// <summary>
    /// Rolls against triggerPercentage once per frame and caches the result, so CanBePlayed and
    /// SetupForPlay called in the same frame agree; a failed roll keeps the pattern unavailable for
    /// the rest of that frame.
    /// </summary>
    private bool CanTrigger()
    {
        if (lastTriggerPercentageCalculFrame == Time.frameCount)
        {
            return lastTriggerResult;
        }
        else
        {
            lastTriggerPercentageCalculFrame = Time.frameCount;
            lastTriggerResult = UnityEngine.Random.Range(0, 100) < triggerPercentage;
            return lastTriggerResult;
        }
    }

    /// <summary>
    /// Checks the same gates as SetupForPlay without touching the move buffer: the delay has
    /// passed, the once-only rule allows it (neither flag set, or not yet played), the trigger roll
    /// passes, and at least one possibility is valid for the controller.
    /// </summary>
    public virtual bool CanBePlayed(AIPawnController aiPawnController)
    {
        if (intervalTimer <= Time.time)
        {
            if (!playOnlyOncePerMCLife && !playOnlyOncePerFight || !hasBeenPlayed)
            {
                if (CanTrigger())
                {
                    for (int i = 0; i < possibilities.Count; i++)
                    {
                        if (possibilities[i].IsValid(aiPawnController))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Repeats the CanBePlayed gates, then fixes how many possibilities to chain and loads the
    /// first one into a cleared buffer. The int Random.Range excludes its upper bound, hence the
    /// +1, so min 2 and max 3 gives 2 or 3; without random chaining the count is 1. Returns false
    /// with an empty buffer if no possibility is valid.
    /// </summary>
    public bool SetupForPlay(AIPawnController aiPawnController)
    {
        if (intervalTimer <= Time.time)
        {
            if (!playOnlyOncePerMCLife && !playOnlyOncePerFight || !hasBeenPlayed)
            {
                if (CanTrigger())
                {
                    amountOfPossibilitiesToPlay = playPossibilitiesAtRandom ? UnityEngine.Random.Range(minPossibilitiesAmount, maxPossibilitiesAmount+1) : 1;
                    _currentMoves.Clear();
                    if (AddValidPossibilityToMoves(aiPawnController))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Tries possibilities in random order without repeats, dropping each invalid pick from the
    /// candidates, and appends the moves of the first valid one. Example: with three possibilities
    /// of which only index 2 is valid, picks continue until index 2 comes up, at most three tries.
    /// If every candidate fails, it returns false and leaves the buffer and counter unchanged.
    /// </summary>
    private bool AddValidPossibilityToMoves(AIPawnController aiPawnController)
    {
        possibilitesIndexes.Clear();
        for (int i = 0; i < possibilities.Count; i++)
        {
            possibilitesIndexes.Add(i);
        }

        while (possibilitesIndexes.Count > 0)
        {
            int randomPickIndex = UnityEngine.Random.Range(0, possibilitesIndexes.Count);
            int picked = possibilitesIndexes[randomPickIndex];
            if (possibilities[picked].IsValid(aiPawnController))
            {
                currentPlayedPossibilityIndex = picked;
                _currentMoves.AddRange(possibilities[currentPlayedPossibilityIndex].moves);
                amountOfPossibilitiesToPlay--;
                return true;
            }
            possibilitesIndexes.RemoveAt(randomPickIndex);
        }
        return false;
    }

    /// <summary>
    /// Move buffer filled by SetupForPlay and extended by GetMove; it is cleared only at setup, so
    /// chained possibilities pile up in play order.
    /// </summary>
    List<AIBehaviorPatternPossibilityMove> _currentMoves = new List<AIBehaviorPatternPossibilityMove>(20);

    public virtual bool IsDoingNothing()
    {
        return false;
    }

    /// <summary>
    /// Closes a play. Outside close combat mode, the current phase's arena death idle pattern is
    /// marked played and delayed even if no play is in progress; otherwise nothing happens unless
    /// OnPlayed started a play. A failed play under resetIntervalOnlyIfPatternSuccess leaves both
    /// the played flag and the delay untouched, so it can be tried again at once.
    /// </summary>
    public void EndPattern(bool success, AIPawnController controller)
    {
        if (isFury)
        {
            GameEventManager.BossFuryEnds();
        }
        bool stopfurtherWorkForMCDeathPattern = controller.currentPhase != null && !UnitySingleton<GameManager>.Instance.closeCombatModeOn && patternName.Equals(controller.currentPhase.GetMCArenaDeathIdlePattern().patternName);
        if (isPlaying || stopfurtherWorkForMCDeathPattern)
        {
            if (!resetIntervalOnlyIfPatternSuccess || success)
            {
                hasBeenPlayed = true;
            }
            // The delay is applied only when intervalTimer holds a start time strictly earlier
            // than now, so a play that starts and ends at the same Time.time leaves the timer
            // unchanged.
            if ((intervalTimer > 0 && intervalTimer < Time.time) &&
                (!resetIntervalOnlyIfPatternSuccess || success) || stopfurtherWorkForMCDeathPattern)
            {
                ResetDelayAfterPlayed();
            }
            isPlaying = false;
        }
    }

    /// <summary>
    /// Example: minInterval 5 at time 20 keeps the pattern blocked until time 25.
    /// </summary>
    public void ResetDelayAfterPlayed()
    {
        intervalTimer = Time.time + minInterval;
    }

    /// <summary>
    /// Restarts timing for a new mode or a reset, setting the delay either to a full minInterval
    /// from now or to ready. The played flag is cleared on gameReset, for patterns with neither
    /// once-only flag, or for once-per-MC-life patterns when regenFullHp is set, so a
    /// once-per-fight pattern stays spent until a game reset. Possibility timers and the playing
    /// state are reset as well.
    /// </summary>
    public void ResetIntervalTimer(bool gameReset = false, bool regenFullHp = false)
    {
        if (setMaxIntervalDelayOnNewMode)
        {
            intervalTimer = Time.time + minInterval;
        }
        else
        {
            intervalTimer = -1.0f;
        }
        if (gameReset || ((!playOnlyOncePerFight && !playOnlyOncePerMCLife) || (!playOnlyOncePerFight && playOnlyOncePerMCLife && regenFullHp)))
        {
            hasBeenPlayed = false;
        }
        for (int i = 0; i < possibilities.Count; i++)
        {
            possibilities[i].ResetTimers();
        }
        isPlaying = false;
    }

    /// <summary>
    /// Called when you want to force a pattern to be playable
    /// </summary>
    public void SetReadyToPlay()
    {
        intervalTimer = -1.0f;
        hasBeenPlayed = false;
    }

    public override string ToString()
    {
        return "Pattern " + patternName + "(" + (this == null ? "null" : "not null") + ")";
    }

    /// <summary>
    /// A possibility with stance 0 fits any stance, so its pattern is usable in every stance; start
    /// conditions are not checked here.
    /// </summary>
    public virtual bool CanBeUsedInStance(int stance)
    {
        for (int i = 0; i < possibilities.Count; i++)
        {
            if (possibilities[i].stance == stance || possibilities[i].stance == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Requests for a precise destination also need preciseDestinationGapCloser. Any matches both
    /// directions; for example, Further answers true for goCloser false and false for goCloser
    /// true.
    /// </summary>
    public bool CanUseGapCloser(bool goCloser, bool preciseDestination)
    {
        if (preciseDestination && !preciseDestinationGapCloser)
        {
            return false;
        }
        if (goCloser)
        {
            return gapCloserDirection == AIBehaviorPattern.EGapCloserDirection.Any || gapCloserDirection == AIBehaviorPattern.EGapCloserDirection.Closer;
        }
        else
        {
            return gapCloserDirection == AIBehaviorPattern.EGapCloserDirection.Any || gapCloserDirection == AIBehaviorPattern.EGapCloserDirection.Further;
        }
    }

    /// <summary>
    /// Missing keys read as false; present values go through Helper.GetBool.
    /// </summary>
    public bool GetCharacterSpecificBool(string key)
    {
        if (characterSpecificSettings.ContainsKey(key))
        {
            return Helper.GetBool(characterSpecificSettings[key]);
        }
        return false;
    }
}
