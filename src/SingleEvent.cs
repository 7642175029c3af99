/*
 * Builds, stores and fires the timed events of a behaviour pattern. A SingleEvent is built from an
 * event name and two raw parameters. Its constructor turns the string parameter, usually JSON,
 * into lists for that event type. Init registers any waypoint names with WaypointsManager,
 * Serialize rebuilds the string parameter from those lists, and Trigger dispatches on the event
 * type to a boss controller, a scene manager or, by default, GameEventManager.AnimSingleEvent.
 * TeleportParams works out custom teleport destinations on the nav mesh,
 * MothershipDronePatternRequest holds one drone's pattern request, and MoveAudioEvent starts and
 * stops a sound on a pawn.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds one event's time, type and raw parameters; the private lists below are filled only for the
/// event types that read them and stay empty for every other type.
/// </summary>
public class SingleEvent
{
    /// <summary>
    /// Stored and written back under "time" by Serialize; Trigger itself does not read it.
    /// </summary>
    public float eventTime;
    /// <summary>
    /// Selects the branch taken in the constructor, Init, Serialize and Trigger, so every per-type
    /// list is meaningful only for the matching value.
    /// </summary>
    public AExecuteBehaviorPattern.ESingleEvents eventType;
    /// <summary>
    /// Depending on the type this is a JSON array, a JSON object or a plain waypoint name;
    /// Serialize overwrites it for the structured types.
    /// </summary>
    public string additionalStringParam;
    /// <summary>
    /// -1 means unset: Serialize leaves out "add_iparam" for it, RaisePillar treats any negative
    /// value as close-all, and AvengerTilesPattern raises negatives to 0 in the constructor.
    /// </summary>
    public int additionalIntParam = -1;

    // These variables are personal, for this class
    // Teleport events
    private List<string> teleportDestinations;

    // Raising pillars
    private List<string> pillarsPositions;

    // Spawning synchronized minions
    private List<int> minionsToSpawn;

    // Handling Maze covers
    private List<int> coversToRaise;
    /// <summary>
    /// Filled only for HandleMazeCovers; RandomMazeCovers reads just the "raise" list.
    /// </summary>
    private List<int> coversToLower;

    // Custom teleport
    private TeleportParams tpParams;
    /// <summary>
    /// -1 means no earlier precise teleport; after each successful TeleportPrecise it holds the
    /// chosen index, so the next draw avoids that index while another candidate remains.
    /// </summary>
    private int lastTpDestinationIndex = -1;

    // Mothership drones patterns event
    private List<MothershipDronePatternRequest> mothershipDronePatternRequest;

    // Spawning random covers
    private List<int> lastRaisedCovers;

    // Synchronized minion patterns
    private string patternToPlay;
    /// <summary>
    /// Read from "pd" only for PlaySynchronizedPatternForMinions and passed with patternToPlay to
    /// the minions manager.
    /// </summary>
    private float patternDelay;

    /// <summary>
    /// Parses the event name, then decodes the string parameter into the lists that Init, Serialize
    /// and Trigger read for that type; decoding errors other than the name are not caught here.
    /// </summary>
    public SingleEvent(float _time, string _eventName, string _addStringParam, int _addIntParam)
    {
        this.eventTime = _time;
        try
        {
            // Enum.Parse is case-sensitive and throws on null or unknown names; a numeric string
            // also parses, even to a value that names no member.
            this.eventType = (AExecuteBehaviorPattern.ESingleEvents)Enum.Parse(typeof(AExecuteBehaviorPattern.ESingleEvents), _eventName);
        }
        catch
        {
            Debug.LogWarning("Error while parsing " + _eventName);
            // An unparsable name becomes TeleportNearMC, which Trigger has no branch for, so such
            // an event ends in the AnimSingleEvent default.
            eventType = AExecuteBehaviorPattern.ESingleEvents.TeleportNearMC;
        }
        this.additionalStringParam = _addStringParam;
        this.additionalIntParam = _addIntParam;

        // Initialize collections
        teleportDestinations = new List<string>();
        // All lists exist before the per-type parsing, so Serialize and Trigger can iterate them
        // for any type; only tpParams and patternToPlay are set solely in their own branches.
        pillarsPositions = new List<string>();
        minionsToSpawn = new List<int>();
        coversToLower = new List<int>();
        coversToRaise = new List<int>();
        lastRaisedCovers = new List<int>();
        mothershipDronePatternRequest = new List<MothershipDronePatternRequest>();

        // Fill collections for specific events
        if (eventType == AExecuteBehaviorPattern.ESingleEvents.TeleportPrecise)
        {
            if (!string.IsNullOrEmpty(additionalStringParam))
            {
                // MiniJSON gives a JSON array as List<object>, so the parameter must be an array
                // of strings; for example ["A","B"] yields two destination names.
                var destinations = (List<object>)MiniJSON.Json.Deserialize(additionalStringParam);
                foreach (var dest in destinations)
                {
                    teleportDestinations.Add((string)dest);
                }
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.TeleportCustom)
        {
            if (!string.IsNullOrEmpty(additionalStringParam))
            {
                // Missing keys in the JSON keep the TeleportParams field defaults.
                tpParams = new TeleportParams(additionalStringParam);
            }
            else
            {
                // With no parameter the teleport uses direction InLineWithMc, the first enum
                // value, and distances 5.5 to 6.5.
                tpParams = new TeleportParams();
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.RaisePillar)
        {
            if (!string.IsNullOrEmpty(additionalStringParam))
            {
                var pillars = (List<object>)MiniJSON.Json.Deserialize(additionalStringParam);
                foreach (var p in pillars)
                {
                    pillarsPositions.Add((string)p);
                }
            }
            else
            {
                // A parameterless RaisePillar keeps one empty position, so the list is never empty
                // and Serialize writes [""].
                pillarsPositions.Add(string.Empty);
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.SpawnMinionsSwarm)
        {
            if (!string.IsNullOrEmpty(additionalStringParam))
            {
                var minions = (List<object>)MiniJSON.Json.Deserialize(additionalStringParam);
                foreach (var m in minions)
                {
                    // MiniJSON yields whole numbers as long, so each boxed value is unboxed as
                    // long before narrowing to int.
                    minionsToSpawn.Add((int)(long)m);
                }
            }
            else
            {
                // A parameterless swarm spawns from a single 0 entry.
                minionsToSpawn.Add(0);
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.PlaceSynchronizedMinions)
        {
            if (!string.IsNullOrEmpty(additionalStringParam))
            {
                // Expects an object with both "m" and "td" arrays, for example
                // {"m":[2,1],"td":["P1","P2"]} giving two minion entries and two destination
                // names.
                var minionsAndDestinations = (Dictionary<string, object>)MiniJSON.Json.Deserialize(additionalStringParam);
                var minions = (List<object>)minionsAndDestinations["m"];
                foreach (var m in minions)
                {
                    minionsToSpawn.Add((int)(long)m);
                }
                var dests = (List<object>)minionsAndDestinations["td"];
                foreach (var d in dests)
                {
                    teleportDestinations.Add((string)d);
                }
            }
            else
            {
                minionsToSpawn.Add(0);
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.HandleMazeCovers)
        {
            if (!string.IsNullOrEmpty(additionalStringParam))
            {
                // Both "lower" and "raise" are optional; a missing key leaves its list empty.
                var coversValues = (Dictionary<string, object>)MiniJSON.Json.Deserialize(additionalStringParam);

                if (coversValues.ContainsKey("lower"))
                {
                    var lowerCoversList = (List<object>)coversValues["lower"];
                    foreach (var lower in lowerCoversList)
                    {
                        coversToLower.Add(Helper.GetInt(lower));
                    }
                }

                if (coversValues.ContainsKey("raise"))
                {
                    var raisewCoversList = (List<object>)coversValues["raise"];
                    foreach (var raise in raisewCoversList)
                    {
                        coversToRaise.Add(Helper.GetInt(raise));
                    }
                }
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.RandomMazeCovers)
        {
            if (!string.IsNullOrEmpty(additionalStringParam))
            {
                // Only "raise" is read here; any "lower" key is ignored and Serialize does not
                // write one for this type.
                var coversValues = (Dictionary<string, object>)MiniJSON.Json.Deserialize(additionalStringParam);

                if (coversValues.ContainsKey("raise"))
                {
                    var raisewCoversList = (List<object>)coversValues["raise"];
                    foreach (var raise in raisewCoversList)
                    {
                        coversToRaise.Add(Helper.GetInt(raise));
                    }
                }
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.PlaySynchronizedPatternForMinions)
        {
            // Expects an object holding the pattern name under "ptp" and the delay under "pd".
            var minionsPatternAndDelay = (Dictionary<string, object>)MiniJSON.Json.Deserialize(additionalStringParam);
            patternToPlay = (string)minionsPatternAndDelay["ptp"];
            patternDelay = Helper.GetFloat(minionsPatternAndDelay["pd"]);
        }
		else if (eventType == AExecuteBehaviorPattern.ESingleEvents.MothershipDronesAttack)
		{
			if (!string.IsNullOrEmpty(additionalStringParam))
			{
				// Each array element must be an object with "di", "pd" and "pn", read by the
				// MothershipDronePatternRequest constructor in order.
				var serializedDroneRequest = (List<object>)MiniJSON.Json.Deserialize(additionalStringParam);

				for (int i = 0; i < serializedDroneRequest.Count; i++)
				{
					mothershipDronePatternRequest.Add(new MothershipDronePatternRequest((Dictionary<string, object>)serializedDroneRequest[i]));
				}
			}
		}
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.ScaleCloneSpawnWithPattern)
        {
            if (!string.IsNullOrEmpty(additionalStringParam))
            {
                // Same layout as PlaceSynchronizedMinions plus a required "ptp" pattern name.
                var minionsPattern = (Dictionary<string, object>)MiniJSON.Json.Deserialize(additionalStringParam);
                var minions = (List<object>)minionsPattern["m"];
                foreach (var m in minions)
                {
                    minionsToSpawn.Add((int)(long)m);
                }
                var dests = (List<object>)minionsPattern["td"];
                foreach (var d in dests)
                {
                    teleportDestinations.Add((string)d);
                }
                patternToPlay = (string)minionsPattern["ptp"];
            }
            else
            {
                minionsToSpawn.Add(0);
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.AvengerTilesPattern && additionalIntParam < 0)
        {
            // Keeps the tile pattern index non-negative, so Trigger's enum cast gets 0 instead of
            // -1 and Serialize writes "add_iparam" as 0.
            additionalIntParam = 0;
        }
    }

    /// <summary>
    /// Registers the waypoint names an event refers to with WaypointsManager, each with a label
    /// naming the event type, and for TeleportCustom passes on to TeleportParams.Init.
    /// </summary>
    public void Init()
    {
        // Add waypoints
        if (eventType == AExecuteBehaviorPattern.ESingleEvents.RaisePillar)
        {
            if (pillarsPositions != null && pillarsPositions.Count > 0)
            {
                for (int i = 0; i < pillarsPositions.Count; i++)
                {
                    // Each pillar position is a waypoint name, including the empty entry added for
                    // a parameterless event.
                    WaypointsManager.AddWaypointToCollection(pillarsPositions[i], "Wise RaisePillar Event");
                }
            }
            else
            {
                pillarsPositions.Add(string.Empty);
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.PlaceSynchronizedMinions) 
        {
            if (teleportDestinations != null && teleportDestinations.Count > 0)
            {
                for (int i = 0; i < teleportDestinations.Count; i++)
                {
                    WaypointsManager.AddWaypointToCollection(teleportDestinations[i], "Place synchronized minions Event");
                }
            }
            else
            {
                // Each Init with no destinations appends another 0; after a parameterless
                // constructor, which already added one, minionsToSpawn becomes [0, 0].
                minionsToSpawn.Add(0);
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.TeleportMC)
        {
            // For TeleportMC the string parameter is the waypoint name itself, not JSON.
            WaypointsManager.AddWaypointToCollection(additionalStringParam, "Teleport MC Event");
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.TeleportPrecise)
        {
            // Every parsed name is registered, even empty ones that Trigger later drops from the
            // list.
            for (int i = 0; i < teleportDestinations.Count; i++)
            {
                WaypointsManager.AddWaypointToCollection(teleportDestinations[i], "Teleport Precise Event");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.TeleportCustom)
        {
            // tpParams is read from the string parameter when it is non-empty. A TeleportCustom
            // event without a parameter has default tpParams here.
            tpParams.Init();
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.ScaleCloneSpawnWithPattern)
        {
            if (teleportDestinations != null && teleportDestinations.Count > 0)
            {
                for (int i = 0; i < teleportDestinations.Count; i++)
                {
                    WaypointsManager.AddWaypointToCollection(teleportDestinations[i], "ScaleCloneSpawnWithPattern Event");
                }
            }
            else
            {
                minionsToSpawn.Add(0);
            }
        }
    }

    /// <summary>
    /// Returns "time" and "event_name", plus "add_param" and "add_iparam" when set; for structured
    /// types the string parameter is rebuilt from the current lists, so destinations removed during
    /// Trigger are missing from the output.
    /// </summary>
    public Dictionary<string, object> Serialize()
    {
        var data = new Dictionary<string, object>();
        data.Add("time", eventTime);
        data.Add("event_name", eventType.ToString());

        if (eventType == AExecuteBehaviorPattern.ESingleEvents.TeleportPrecise)
        {
            additionalStringParam = MiniJSON.Json.Serialize(teleportDestinations);
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.TeleportCustom)
        {
            // TeleportParams always writes "dir", "miDis" and "maDis", so a parameterless custom
            // teleport is saved with its defaults spelled out.
            additionalStringParam = tpParams.Serialize();
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.RaisePillar)
        {
            additionalStringParam = MiniJSON.Json.Serialize(pillarsPositions);
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.SpawnMinionsSwarm)
        {
            additionalStringParam = MiniJSON.Json.Serialize(minionsToSpawn);
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.PlaceSynchronizedMinions)
        {
            var allValues = new Dictionary<string, object>();
            allValues.Add("m", minionsToSpawn);
            allValues.Add("td", teleportDestinations);
            additionalStringParam = MiniJSON.Json.Serialize(allValues);
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.HandleMazeCovers || eventType == AExecuteBehaviorPattern.ESingleEvents.RandomMazeCovers)
        {
            var allValues = new Dictionary<string, object>();
            if (eventType == AExecuteBehaviorPattern.ESingleEvents.HandleMazeCovers)
            {
                // Only HandleMazeCovers writes "lower"; both types write "raise".
                allValues.Add("lower", coversToLower);
            }
            allValues.Add("raise", coversToRaise);
            additionalStringParam = MiniJSON.Json.Serialize(allValues);
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.PlaySynchronizedPatternForMinions)
        {
            var allValues = new Dictionary<string, object>();
            allValues.Add("ptp", patternToPlay);
            allValues.Add("pd", patternDelay);
            additionalStringParam = MiniJSON.Json.Serialize(allValues);
        } 
		else if (eventType == AExecuteBehaviorPattern.ESingleEvents.MothershipDronesAttack)
		{
			// Each drone request becomes a dictionary with "di", "pd" and "pn", the keys its
			// constructor reads back.
			var allValues = new List<object>();

			for (int i = 0; i < mothershipDronePatternRequest.Count; i++)
			{
				allValues.Add(mothershipDronePatternRequest[i].Serialize());
			}

			additionalStringParam = MiniJSON.Json.Serialize(allValues);
		}
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.ScaleCloneSpawnWithPattern)
        {
            var allValues = new Dictionary<string, object>();
            allValues.Add("m", minionsToSpawn);
            allValues.Add("td", teleportDestinations);
            allValues.Add("ptp", patternToPlay);
            additionalStringParam = MiniJSON.Json.Serialize(allValues);
        }

        // Types with no branch above keep the parameter they were built with; an empty or null
        // parameter leaves out the key.
        if (!string.IsNullOrEmpty(additionalStringParam))
        {
            data.Add("add_param", additionalStringParam);
        }
        // Any value other than -1, including other negatives, is written out.
        if (additionalIntParam != -1)
        {
            data.Add("add_iparam", additionalIntParam);
        }

        return data;
    }

    // Removes a destination and keeps the candidate indexes in step with the shortened list.
    private void RemoveTeleportDestination(int index, List<int> candidates)
    {
        teleportDestinations.RemoveAt(index);
        candidates.Remove(index);
        for (int i = 0; i < candidates.Count; i++)
        {
            if (candidates[i] > index)
            {
                candidates[i]--;
            }
        }
    }

    /// <summary>
    /// Runs the event on the given pawn; many branches check pawnName and cast the AI controller to
    /// that boss's type, logging a warning instead when the name differs.
    /// </summary>
    public void Trigger(Pawn pawn)
    {
        if (eventType == AExecuteBehaviorPattern.ESingleEvents.TeleportPrecise)
        {
            // Find destination
            UnityEngine.Vector3 dest = UnityEngine.Vector3.zero;
            bool isDestFound = false;
            // Set when a second, farther destination replaces the first pick, which ends the
            // search.
            bool hasFoundTwoValidDestinations = false;
            // We keep the index to avoid teleporting to the same place twice in a row
            int closestDestinationIndex = -1;
            // Temporary list of the candidate destination indexes
            List<int> tempTpDestinationsList = new List<int>();
            for (int i = 0;i< teleportDestinations.Count; i++)
            {
                tempTpDestinationsList.Add(i);
            }
            // Candidates are drawn at random; the first valid waypoint is taken, and the search
            // stops at the first later one farther from the pawn. Example: draws at distances 3, 2
            // and 5 keep 3, skip 2, then switch to 5 and stop.
            while (teleportDestinations != null && tempTpDestinationsList.Count > 0 && !hasFoundTwoValidDestinations)
            {
                int tempDestIndex = tempTpDestinationsList[UnityEngine.Random.Range(0, tempTpDestinationsList.Count)];
                // The previous destination is redrawn only while more than one candidate remains,
                // so a lone remaining candidate can repeat.
                while (tempDestIndex == lastTpDestinationIndex && tempTpDestinationsList.Count > 1)
                {
                    tempDestIndex = tempTpDestinationsList[UnityEngine.Random.Range(0, tempTpDestinationsList.Count)];
                }
                // Empty names are dropped from teleportDestinations itself, not only from this
                // trigger's candidates.
                if (!string.IsNullOrEmpty(teleportDestinations[tempDestIndex]))
                {
                    GameObject destinationGo = UnitySingleton<WaypointsManager>.Instance.GetWaypoint(teleportDestinations[tempDestIndex]);
                    if (destinationGo != null)
                    {
                        if (!isDestFound 
                            || (pawn.transform.position - destinationGo.transform.position).sqrMagnitude > (pawn.transform.position - dest).sqrMagnitude) 
                        {
                            if (isDestFound)
                            {
                                hasFoundTwoValidDestinations = true;
                            }
                            dest = destinationGo.transform.position;
                            closestDestinationIndex = tempDestIndex;
                            isDestFound = true;
                        }
                        // A valid waypoint is only taken out of the candidates and stays in
                        // teleportDestinations for later triggers.
                        tempTpDestinationsList.Remove(tempDestIndex);
                    }
                    else
                    {
                        // A name with no waypoint is removed for good, so later triggers and
                        // Serialize no longer see it.
                        Debug.LogWarning("Warning: destination <" + teleportDestinations[tempDestIndex] + "> in pattern " + pawn.aiPawn.aiPawnController.currentPlayedPattern.patternName + " is not valid.");
                        // Remove it
                        RemoveTeleportDestination(tempDestIndex, tempTpDestinationsList);
                    }
                }
                else
                {
                    RemoveTeleportDestination(tempDestIndex, tempTpDestinationsList);
                }
            }
            if (!isDestFound)
            {
                // With no valid destination nothing is animated and lastTpDestinationIndex keeps
                // its old value.
                Debug.LogError("Error: pattern " + pawn.aiPawn.aiPawnController.currentPlayedPattern.patternName + " has teleport to precise destination, but none of the given destinations is valid.");
            }
            else
            {
                lastTpDestinationIndex = closestDestinationIndex;
                // The chosen position is handed to the animation event; this branch does not move
                // the pawn itself.
                GameEventManager.AnimSingleEvent(pawn, eventType, dest);
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.TeleportCustom)
        {
            Vector3 dest;
            // On failure after all attempts no teleport is started and only a warning is logged.
            if (tpParams.GetDestination(out dest))
            {
                GameEventManager.AnimSingleEvent(pawn, eventType, dest);
            }
            else
            {
                Debug.LogWarning("Warning: pattern " + pawn.aiPawn.aiPawnController.currentPlayedPattern.patternName + " has custom teleport, but calculated destination is not valid.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.VFXSpecialWarning)
        {
            // The int parameter is cast straight to a VFXSpecialWarning.Position value.
            pawn.aiPawn.aiPawnController.PlayVFXSpecialWarning((VFXSpecialWarning.Position)additionalIntParam);
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.RaisePillar)
        {
            if (pawn.pawnName.Equals("Wise"))
            {
                // A non-negative int parameter opens the listed pillars with that value; the
                // default -1 closes all pillars instead.
                if (additionalIntParam >= 0)
                {
                    ((NPCWisePawnController)pawn.aiPawn.aiPawnController).OpenPillars(this.pillarsPositions, additionalIntParam);
                }
                else
                {
                    ((NPCWisePawnController)pawn.aiPawn.aiPawnController).CloseAllPillars();
                }
            }
            else
            {
                Debug.LogWarning("Warning: RaisePillar events can only be used with Wise.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.SpawnMinionsSwarm)
        {
            // Maze and Scale each receive the same minionsToSpawn list on their own controller
            // type.
            if (pawn.pawnName.Equals("Maze"))
            {
                ((NPCMazePawnController)pawn.aiPawn.aiPawnController).SpawnMinionsSwarm(this.minionsToSpawn);
            }
            else if (pawn.pawnName.Equals("Scale"))
            {
                ((NPCScalePawnController)pawn.aiPawn.aiPawnController).SpawnMinionsSwarm(this.minionsToSpawn);
            }
            else
            {
                Debug.LogWarning("Warning: SpawnMinionsSwarm events can only be used with Maze and Scale.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.PlaceSynchronizedMinions)
        {
            if (pawn.pawnName.Equals("Scale"))
            {
                ((NPCScalePawnController)pawn.aiPawn.aiPawnController).AdjustMinionsAmount(this.minionsToSpawn, this.teleportDestinations);
            }
            else
            {
                Debug.LogWarning("Warning: AdjustMinionsAmount events can only be used with Scale.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.HandleMazeCovers)
        {
            // First, lower covers
            for (int i = 0; i < coversToLower.Count; i++)
            {
                int c = coversToLower[i];
                // Lowering runs before raising, so a cover listed in both ends raised; each int is
                // cast to EMazeInnerCover.
                UnitySingleton<MazeWallManager>.Instance.LowerInnerCovers((MazeWallManager.EMazeInnerCover)c);
            }
            // Then raise covers
            for (int i = 0; i < coversToRaise.Count; i++)
            {
                int c = coversToRaise[i];
                UnitySingleton<MazeWallManager>.Instance.RaiseInnerCovers((MazeWallManager.EMazeInnerCover)c);
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.RandomMazeCovers)
        {
            // We draw a random set of indexes to raise
            List<int> randomSet = new List<int>();
            // Copies the list so drawing does not consume coversToRaise. Up to additionalIntParam
            // covers are picked, skipping any raised last time. Example: raise [1,2,3,4], last
            // [2,3], count 3 gives at most 1 and 4.
            List<int> tempRaiseList = new List<int>(coversToRaise);
            while (randomSet.Count < additionalIntParam && tempRaiseList.Count > 0)
            {
                int rand = UnityEngine.Random.Range(0, tempRaiseList.Count);
                int r = tempRaiseList[rand];
                if (!lastRaisedCovers.Contains(r))
                {
                    randomSet.Add(r);
                }
                // A drawn cover leaves the pool whether it was picked or skipped, so the loop ends
                // once the pool is empty.
                tempRaiseList.RemoveAt(rand);
            }

            // remember the last list
            lastRaisedCovers.Clear();
            // Then raise covers for the random set
            for (int i = 0; i < randomSet.Count; i++)
            {
                int c = randomSet[i];
                // The set raised now is exactly what the next trigger will exclude.
                lastRaisedCovers.Add(c);
                UnitySingleton<MazeWallManager>.Instance.RaiseInnerCovers((MazeWallManager.EMazeInnerCover)c);
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.PlaySynchronizedPatternForMinions)
        {
            if (pawn.pawnName.Equals("Scale"))
            {
                ((NPCScalePawnController)pawn.aiPawn.aiPawnController).minionsManager.PlaySynchronizedPattern(patternToPlay, patternDelay);
            }
            else
            {
                Debug.LogWarning("Warning: PlaySynchronizedPatternForMinions events can only be used with Scale.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.SmoothKillScaleClones)
        {
            if (pawn.pawnName.Equals("Scale"))
            {
                ((NPCScalePawnController)pawn.aiPawn.aiPawnController).SmoothKillAllClones();
            }
            else
            {
                Debug.LogWarning("Warning: KillScaleClones events can only be used with Scale.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.KillMazeDrones)
        {
            if (pawn.pawnName.Equals("Maze"))
            {
                ((NPCMazePawnController)pawn.aiPawn.aiPawnController).KillAllDrones();
            }
            else
            {
                Debug.LogWarning("Warning: KillScaleClones events can only be used with Scale.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.RemoveProjectileTrails)
        {
            GameEventManager.RemoveProjectileTrails();
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.TeleportMC)
        {
            // The string parameter names the waypoint that Init registered for this event.
            GameObject waypoint = UnitySingleton<WaypointsManager>.Instance.GetWaypoint(additionalStringParam);
            if (waypoint != null)
            {
                // MC teleport
                PlayerPawn player = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(UnitySingleton<GameManager>.Instance.gameState);
                player.transform.position = waypoint.transform.position;
                player.transform.rotation = waypoint.transform.rotation;
            }
            else
            {
                Debug.LogError("Waypoint " + additionalStringParam + " could not be found.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.ChallengerBoostStart)
        {
            if (pawn.pawnName.Equals("Challenger"))
            {
                ((NPCChallengerPawnController)pawn.aiPawn.aiPawnController).StartBoostState();
            }
            else
            {
                Debug.LogWarning("Warning: ChallengerBoostStart events can only be used with Challenger.");
            }
        }
		else if (eventType == AExecuteBehaviorPattern.ESingleEvents.MothershipDronesAttack)
		{
			if (pawn.pawnName.Equals("Mothership"))
			{
				((NPCMothershipPawnController)pawn.aiPawn.aiPawnController).RequestDronesPattern(this.mothershipDronePatternRequest);
			}
			else
			{
				Debug.LogWarning("Warning: MothershipDronesAttack events can only be used with Mothership.");
			}
		}
		else if (eventType == AExecuteBehaviorPattern.ESingleEvents.DestroyAllActiveProjectiles)
        {
            // Goes through ActiveProjectilesManager directly, unlike DestroyAllSpecialProjectiles
            // which raises a GameEventManager request.
            UnitySingleton<ActiveProjectilesManager>.Instance.DestroyAllActiveProjectiles(false,true);
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.DestroyAllSpecialProjectiles)
        {
            GameEventManager.RequestDestroyAllSpecialProjectiles();
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.LowerMazeInLineCover)
        {
            if (pawn.pawnName.Equals("Maze"))
            {
                ((NPCMazePawnController)pawn.pawnController).EnableLowerInlineCover(true);
            }
            else
            {
                Debug.LogWarning("Warning: LowerMazeInLineCover events can only be used with Maze.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.StopLowerMazeInLineCover)
        {
            if (pawn.pawnName.Equals("Maze"))
            {
                ((NPCMazePawnController)pawn.pawnController).EnableLowerInlineCover(false);
            }
            else
            {
                Debug.LogWarning("Warning: StopLowerMazeInLineCover events can only be used with Maze.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.MazeRaiseInnerPillars)
        {
            if (pawn.pawnName.Equals("Maze"))
            {
                UnitySingleton<MazeWallManager>.Instance.RaiseInnerPillars();
            }
            else
            {
                Debug.LogWarning("Warning: MazeRaiseInnerPillars events can only be used with Maze.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.MazeLowerInnerPillars)
        {
            if (pawn.pawnName.Equals("Maze"))
            {
                UnitySingleton<MazeWallManager>.Instance.LowerInnerPillars();
            }
            else
            {
                Debug.LogWarning("Warning: MazeLowerInnerPillars events can only be used with Maze.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.PlayFuryVFX)
        {
            GameEventManager.BossFuryBegins(false);
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.ScaleCloneInstantKill)
        {
            // Only Scale clones, not the main Scale enemy, are killed; the clone's ScaleClone
            // component does the kill.
            if (pawn.pawnName.Equals("Scale") && !((AIPawn)pawn).aiPawnController.IsMainEnemy())
            {
                pawn.GetComponent<ScaleClone>().Kill(true);
            } else
            {
                Debug.LogWarning("Warning: KillScaleClones events can only be used with Scale.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.ScaleCloneSpawnWithPattern)
        {
            if (pawn.pawnName.Equals("Scale"))
            {
                ((NPCScalePawnController)pawn.aiPawn.aiPawnController).SpawnMinionsWithPattern(this.minionsToSpawn, this.teleportDestinations, this.patternToPlay);
            }
            else
            {
                Debug.LogWarning("Warning: AdjustMinionsAmount events can only be used with Scale.");
            }
        }
        else if (eventType == AExecuteBehaviorPattern.ESingleEvents.AvengerTilesPattern)
        {
            if (pawn.pawnName.Equals("Avenger"))
            {
                // The int parameter, kept non-negative by the constructor, picks the tile pattern.
                AvengerArenaHandler.StartPattern((AvengerArenaTile.EAvengerTilesPattern)additionalIntParam);
            }
            else
            {
                Debug.LogWarning("Warning: AdjustMinionsAmount events can only be used with Scale.");
            }
        }
        else
		{
			// Every type without its own branch, including the TeleportNearMC used for unparsable
			// names, goes to the animation event with the raw string parameter.
			GameEventManager.AnimSingleEvent(pawn, eventType, additionalStringParam);
		}
	}
}

/// <summary>
/// Direction, distance range and optional waypoint name for TeleportCustom, read from JSON keys
/// "dir", "miDis", "maDis" and "spar" and written back under the same keys.
/// </summary>
public class TeleportParams
{
    // Direction enum
    public enum ETeleportParamDirection
    {
        /// <summary>
        /// Stored as its int value under "dir", so the order of these members decides how saved
        /// data is read.
        /// </summary>
        InLineWithMc,
        RightFromMC,
        MCFront,
        MCRight,
        RandomAround,
        MCToWP
    }

    //DIRECTION
    public ETeleportParamDirection direction;
    //MIN DISTANCE
    public float minDistance = 5.5f;
    //MAX DISTANCE
    public float maxDistance = 6.5f;
    //STRING PARAM
    public string stringParam;

    // Constructor
    public TeleportParams()
    {
    }
    /// <summary>
    /// Each key is optional; a missing one leaves the field default, and stringParam stays null
    /// without "spar".
    /// </summary>
    public TeleportParams(string serializedParams)
    {
        var decodedParams = (Dictionary<string, object>)MiniJSON.Json.Deserialize(serializedParams);
        if (decodedParams.ContainsKey("dir"))
        {
            direction = (ETeleportParamDirection)Helper.GetInt(decodedParams["dir"]);
        }
        if (decodedParams.ContainsKey("miDis"))
        {
            minDistance = Helper.GetFloat(decodedParams["miDis"]);
        }
        if (decodedParams.ContainsKey("maDis"))
        {
            maxDistance = Helper.GetFloat(decodedParams["maDis"]);
        }
        if (decodedParams.ContainsKey("spar"))
        {
            stringParam = (string)decodedParams["spar"];
        }
    }

    /// <summary>
    /// Only MCToWP refers to a waypoint, so only it registers stringParam.
    /// </summary>
    public void Init()
    {
        // Add waypoints
        if (direction == ETeleportParamDirection.MCToWP)
        {
            WaypointsManager.AddWaypointToCollection(stringParam, "Teleport Event with type MC To WP");
        }
    }

    public string Serialize()
    {
        var data = new Dictionary<string, object>();
        data.Add("dir", (int)direction);
        data.Add("miDis", minDistance);
        data.Add("maDis", maxDistance);
        // An empty or null waypoint name is left out of the JSON.
        if (!string.IsNullOrEmpty(stringParam))
        {
            data.Add("spar", stringParam);
        }
        return MiniJSON.Json.Serialize(data);
    }

    // Calculate the destination
    public bool GetDestination(out Vector3 destination)
    {
        // Makes up to 20 attempts, each with a fresh distance in the min-max range around the
        // player, and returns the first nav-mesh hit within 1 unit on the default ground mask.
        UnityEngine.NavMeshHit hit;
        // Player and boss are always looked up for GameState.Arena, whatever the current state.
        Transform mcTr = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform;
        Transform bossTr = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).transform;
        int mask = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < 20; i++)
        {
            float distanceToMC = UnityEngine.Random.Range(minDistance, maxDistance);
            if (direction == ETeleportParamDirection.RandomAround)
            {
                // Random in 360 degree around MC
                float checkCircle = 15;
                float turnCounter = 0;
                // Both bounds are int literals, so the int overload runs and the angle is a whole
                // number from 0 to 359.
                float randAngle = UnityEngine.Random.Range(0, 360);
                pos = mcTr.position + Quaternion.AngleAxis(randAngle, Vector3.up) * Vector3.forward * distanceToMC;
                // Turns the point around the player in 15 degree steps, up to 24 steps; a hit
                // found before the counter reaches 360 is returned at once.
                while (!UnityEngine.NavMesh.SamplePosition(pos, out hit, 1f, mask) && turnCounter < 360)
                {
                    turnCounter += checkCircle;
                    pos = mcTr.position + Quaternion.AngleAxis(randAngle + turnCounter, Vector3.up) * Vector3.forward * distanceToMC;
                }
                if (turnCounter < 360)
                {
                    destination = hit.position;
                    return true;
                }
            }
            else if (direction == ETeleportParamDirection.MCFront || direction == ETeleportParamDirection.MCRight)
            {
                // In front of MC, random distance
                pos = mcTr.position + (direction == ETeleportParamDirection.MCFront ? mcTr.forward : mcTr.right) * distanceToMC;
            }
            else if (direction == ETeleportParamDirection.InLineWithMc || direction == ETeleportParamDirection.RightFromMC)
            {
                // Predict a position between the boss and the player
                if (direction == ETeleportParamDirection.InLineWithMc)
                {
                    // Example: player at (0,0,0), boss at (10,0,0) and distance 6 give (6,0,0), on
                    // the line toward the boss.
                    pos = mcTr.position + ((Vector3)(bossTr.position - mcTr.position).normalized * distanceToMC);
                }
                else
                {
                    // The player-to-boss direction is turned -90 degrees about up; with the same
                    // example this gives (0,0,6).
                    pos = mcTr.position + ((Vector3)(Quaternion.AngleAxis(-90, Vector3.up) * (bossTr.position - mcTr.position)).normalized * distanceToMC);
                }
            }
            else if (direction == ETeleportParamDirection.MCToWP)
            {
                GameObject wp = UnitySingleton<WaypointsManager>.Instance.GetWaypoint(stringParam);
                if (wp != null)
                {
                    // Within about 0.32 units of the waypoint (squared 0.1) the direction is not
                    // used, and a random horizontal direction is picked.
                    if ((wp.transform.position - mcTr.position).sqrMagnitude > 0.1f)
                    {
                        pos = mcTr.position + ((Vector3)(wp.transform.position - mcTr.position).normalized * distanceToMC);
                    }
                    else
                    {
                        Vector2 randDir = UnityEngine.Random.insideUnitCircle.normalized;
                        pos = mcTr.position + new Vector3(randDir.x, 0f, randDir.y) * distanceToMC;
                    }
                }
                else
                {
                    // A missing waypoint fails at once, without using the remaining attempts.
                    destination = Vector3.zero;
                    return false;
                }
            }
            if (UnitySingleton<GameManager>.Instance.combat2DOn)
            {
                // In 2D combat only the offset along the reference's right axis is kept. Example:
                // right (1,0,0), boss at origin, pos (3,0,4) gives (3,0,0).
                float xShift = Vector3.Dot(UnitySingleton<GameManager>.Instance.combat2dReference.right, pos - bossTr.position);
                pos = bossTr.position + (UnitySingleton<GameManager>.Instance.combat2dReference.right * xShift);
            }
            // Snaps the point onto the nav mesh; a miss moves on to the next attempt with a new
            // distance.
            if (UnityEngine.NavMesh.SamplePosition(pos, out hit, 1f, mask))
            {
                destination = hit.position;
                return true;
            }
        }
        // Reached after 20 misses; callers must check the return value and not use the zero
        // vector.
        destination = Vector3.zero;
        return false;
    }
}


// Class to hold request per drone
public class MothershipDronePatternRequest
{
    /// <summary>
    /// Drone index, delay and pattern name are serialized under "di", "pd" and "pn".
    /// </summary>
    public int droneIndex;

    public float patternDelay;
    public string patternName;

    /// <summary>
    /// Sets only the index, leaving delay at 0 and the pattern name null.
    /// </summary>
    public MothershipDronePatternRequest(int index)
    {
        this.droneIndex = index;
    }
    /// <summary>
    /// All three keys are required; a missing one makes the dictionary lookup throw.
    /// </summary>
    public MothershipDronePatternRequest(Dictionary<string, object> serializedPatternRequest)
    {
        this.droneIndex = Helper.GetInt(serializedPatternRequest["di"]);
        this.patternDelay = Helper.GetFloat(serializedPatternRequest["pd"]);
        this.patternName = (string)serializedPatternRequest["pn"];
    }

    public Dictionary<string, object> Serialize()
    {
        var resultingDictionary = new Dictionary<string, object>();
        resultingDictionary.Add("di", droneIndex);
        resultingDictionary.Add("pd", patternDelay);
        resultingDictionary.Add("pn", patternName);

        return resultingDictionary;
    }
}

/// <summary>
/// Pairs an event time with a SoundEvent that Trigger starts and OnExit stops on the same pawn.
/// </summary>
public class MoveAudioEvent
{
	public float eventTime;
	public SoundEvent eventType;

	public MoveAudioEvent(float _time, string _eventName)
	{
		this.eventTime = _time;
		// An empty name or a failed parse leaves eventType at the SoundEvent zero value, which is
		// still played and serialized.
		if (!string.IsNullOrEmpty(_eventName))
		{
			try
			{
				this.eventType = (SoundEvent)Enum.Parse(typeof(SoundEvent), _eventName);
			}
			catch
			{
				Debug.LogWarning("Error while parsing audio event " + _eventName);
			}
		}
	}

	public Dictionary<string, object> Serialize()
	{
		var data = new Dictionary<string, object>();
		data.Add("time", eventTime);
		// Writes the same "time" and "event_name" keys as SingleEvent.Serialize.
		data.Add("event_name", eventType.ToString());
		return data;
	}

	public void Trigger(Pawn pawn)
	{
		pawn.PlaySound(eventType);
	}

	public void OnExit(Pawn pawn)
	{
		// Stops the same SoundEvent that Trigger started on this pawn.
		pawn.StopSound(eventType);
	}
}
