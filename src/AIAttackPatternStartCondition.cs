using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// A startCondition for AIAttackPattern.
/// </summary>
[System.Serializable]
public class AIAttackPatternStartCondition
{
    /// <summary>
    /// Type of condition.
    /// For example, startConditionType could be "this pattern can only be started if the MC is not on a side of the NPC".
    /// </summary>
    public enum EConditionType
    {
        EmptySpaceAroundNPC,                // Only play this pattern if there's no wall on a side of the NPC, defined by emptySpaceType. 
        EmptySpaceAroundMC,                 // Only play this pattern if there's no wall on a side of the MC, defined by emptySpaceType.
        StraightLineBetweenMCAndNPC,        // Only play this pattern if MC and NPC can see each other without any wall blocking them.
        MCOnGround,                         // Only play this pattern if MC has been on ground for more than emptyDistance seconds. (Note: MC pawn is kinda off ground when he does perfect boost).
        MCStun,
        NoIncomingBulletOnLeft,             // Only if incoming bullet is not on NPC's left
        NoIncomingBulletOnRight,            // Only if incoming bullet is not on NPC's right
        DistanceFromMC,                     // Only play this pattern if NPC is too far or not far enough from MC (distanceFromMCType is used).
        MCBehindNPC,                        // Only play this pattern if MC is behind NPC.
        CloseObstacle,                      // Only play this pattern if there's a wall in front of or behind the NPC (selected with emptySpaceType). (Used by the Mothership to jump.)
        DontRepeatTooMuch,                  // Play the pattern if it hasn't been played more than intParam times in the last emptyDistance seconds.
        MCBetweenNPCAndArenaEdge,           // Only play this pattern if the MC is between the monster and the arena wall/trap/pillar/edge (Mothership's overrun and Whispers' getaway)
        BulletsHitsInPattern,               // Only play the pattern if MC shots [intParam] bullets during the pattern so far.
        SwordHitsInPattern,                 // Only play the pattern if MC dashed [intParam] times during the pattern so far.
        ProjectileComesBack,                // Only play this pattern if one of the active projectile will come back in less than emptyDistance seconds.
        ArenaMode,                          // Only play this pattern if player is in normal arena mode
        CCMMode,                            // Only play this pattern if player is in CCM
        PlayerStill,                        // Only play this pattern if the player has been still for emptyDistance seconds
        PlayerInTrap,                       // Only play this pattern if boss can spawn a laser trap arounc player position and there is not enough empty space around player (inly used by Whispers)
        WiseNoPillar,                       // Only play this pattern if there's no pillar available anymore (Wise)
        PlayerAlignementStill,              // Only play this pattern if the player has been still for emptyDistance seconds in an alignement way
        PlayerDistanceStill,                // Only play this pattern if the player has been still for emptyDistance seconds in a distance way
        MinionsAmount,                      // Only play this pattern if there [quantity] minion
        ShieldVFXImpactsInPattern,          // Only play the pattern if MC shots [intParam] bullets which are not hitting the pawn directly (like shield impact) during the pattern so far.
        AnyBulletIncoming,                  // Only play the pattern if there is an incoming projectile which is arriving on the NPC
        NotChargedBullet,                   // Do not play the pattern if there is a charged incoming projectile which is arriving on the NPC
        ChargedBulletIncoming,              // Only play the pattern if there is a charged incoming projectile which is arriving on the NPC
        AnySlashIncoming,                   // Only play the pattern if there is an incoming slash which is arriving on the NPC
        NotChargedSlashIncoming,            // Do not play the pattern if there is a charged incoming slash which is arriving on the NPC
        ChargedSlashIncoming,               // Only play the pattern if there is a charged incoming slash which is arriving on the NPC
        McNotChargingSlash,                 // Only play the pattern if the MC is not charging the sword
        McNotChargingBullet,                // Only play the pattern if the MC is not charging the gun
        MCOutOfSight,                       // Only play the pattern if the MC has been outside of the NPC vision for a certain amount of time (ex: Mothership starting to aim the MC before firing)
        MCDistanceFromWaypoint,             // Only play the pattern if the MC pawn is closer or farther than a certain distance from a given waypoint
        NPCDistanceFromWaypoint,            // Only play the pattern if the NPC pawn is closer or farther than a certain distance from a given waypoint
        Cooldown,                           // Only play the pattern if nothing during the last emptyDistance seconds
        AllowCounterAtkDefense,             // Only plays pattern if player is not counter attacking or if it's the first slash of the counter attack
        MothershipLeftHandAlive,            // Mothership: Only play this pattern if Mothership's left hand is alive
        MothershipRightHandAlive,           // Mothership: Only play this pattern if Mothership's right hand is alive
        AlternatePossibility,               // Play this possibility if it's the "intParam" time this is tested
        MothershipLeftHandDead,             // Mothership: Only play this pattern if Mothership's left hand is not alive
        MothershipRightHandDead,            // Mothership: Only play this pattern if Mothership's right hand is not alive
        MCChargingBoost,                    // Only play the pattern if the MC is charging her power with a boost to execute a powerful attack
        MCNotKO,                            // Only play the pattern if the MC alive, can regenerate anyway
        EnemyBulletsAmount,                 // Only play this pattern if there are in total [quantity] bullets emited by an enemy
        MCPoisoned,                         // Only play the pattern if the MC is affected by the status effect Poisoned
        NoEmptySpaceAroundNPC,              // Only play this pattern if there's a wall on a side of the NPC, defined by emptySpaceType.
    }

    /// <summary>
    /// Defines a distance type.
    /// </summary>
    public enum EDistanceFromMCType
    {
        CloserThan,
        FurtherThan,
    }

    /// <summary>
    /// Defines the way intParam is tested against the quantity.
    /// </summary>
    public enum EQuantityType
    {
        LessThan,
        LessOrEqualThan,
        ExactlyEqualsTo,
        MoreOrEqualThan,
        MoreThan
    }

    /// <summary>
    /// Type of empty space: front of back of pawn.
    /// </summary>
    public enum EEmptySpaceType
    {
        Front,
        Behind,
        Left,
        Right,
    }

    public EConditionType conditionType = EConditionType.EmptySpaceAroundNPC;
    public EEmptySpaceType emptySpaceType = EEmptySpaceType.Front;
    private EDistanceFromMCType distanceFromMCType = EDistanceFromMCType.CloserThan;
    private EQuantityType quantityType = EQuantityType.LessThan;                       // Used for specific conditions.
    public int intParam = 0;                                                           // A certain number, like a quantity of bullets or slashes.
    public float emptyDistance = 0;                                                    // Distance of the empty space: the Empty Space condition is valid if the NPC can move this distance to its side / front / back.
    public string stringParam = string.Empty;                                          // Name of a waypoint in the level (used for MCDistanceFromWaypoint and NPCDistanceFromWaypoint types)

    private List<float> playTimes = new List<float>();      // For every play of this startCondition, save the time of the play so we can check the frequency of plays.

    private float lastSightOnMCDate = -1f;
    private int remainingPossibilitiesBeforeThisOne = 0;

    public AIAttackPatternStartCondition()
    {
    }

    /// <summary>
    /// Constructor that deserializes a JSON.
    /// </summary>
    /// <param name="serializedCondition"></param>
    public AIAttackPatternStartCondition(string serializedCondition)
    {
        // Keys are short codes written by Serialize: ct condition type, est empty space side, ed
        // emptyDistance, dfmc distance type, qt quantity type, ip intParam, sp stringParam. ct,
        // est and ed must be present or the indexer throws; the others fall back to defaults when
        // absent.
        Dictionary<string, object> dictionary = (Dictionary<string, object>)Json.Deserialize(serializedCondition);

        this.conditionType = (EConditionType)Helper.GetInt(dictionary["ct"]);
        this.emptySpaceType = (EEmptySpaceType)Helper.GetInt(dictionary["est"]);
        this.emptyDistance = Helper.GetFloat(dictionary["ed"]);
        this.distanceFromMCType = dictionary.ContainsKey("dfmc") ? (EDistanceFromMCType)Helper.GetInt(dictionary["dfmc"]) : EDistanceFromMCType.CloserThan;
        // A missing qt key loads as LessOrEqualThan, while a condition built with the
        // parameterless constructor starts as LessThan. Serialize always writes qt, so this
        // fallback only applies to data saved without it.
        this.quantityType = dictionary.ContainsKey("qt") ? (EQuantityType)Helper.GetInt(dictionary["qt"]) : EQuantityType.LessOrEqualThan;
        // Serialize omits ip when it is zero, so a missing key must load back as 0 to round-trip.
        this.intParam = dictionary.ContainsKey("ip") ? Helper.GetInt(dictionary["ip"]) : 0;
        this.stringParam = dictionary.ContainsKey("sp") ? (string)dictionary["sp"] : string.Empty;

        // playTimes is also allocated at its declaration, so a condition made with the
        // parameterless constructor has an empty list for OnPlayed and IsValid too.
        if (this.conditionType == EConditionType.DontRepeatTooMuch)
        {
            this.playTimes = new List<float>();
        }
    }

    public void Init()
    {
        // Waypoint conditions register their waypoint name early so IsValid can look it up later
        // through GetWaypoint.
        if (this.conditionType == EConditionType.MCDistanceFromWaypoint || this.conditionType == EConditionType.NPCDistanceFromWaypoint)
        {
            WaypointsManager.AddWaypointToCollection(this.stringParam, "Pattern Start Condition " + this.conditionType.ToString());
        }
    }

    /// <summary>
    /// Produces the compact JSON read by the string constructor. ct, est, ed, dfmc and qt are
    /// always written; ip and sp only when non-default, which the constructor's defaults restore.
    /// </summary>
    public string Serialize()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add("ct", (int)this.conditionType);
        dictionary.Add("est", (int)this.emptySpaceType);
        dictionary.Add("ed", this.emptyDistance);
        dictionary.Add("dfmc", (int)this.distanceFromMCType);
        dictionary.Add("qt", (int)this.quantityType);
        
        if (this.intParam != 0)
        {
            dictionary.Add("ip", this.intParam);
        }

        if (!string.IsNullOrEmpty(this.stringParam))
        {
            dictionary.Add("sp", this.stringParam);
        }

        return Json.Serialize(dictionary);
    }

    /// <summary>
    /// Restores the per-fight state: play history for DontRepeatTooMuch, the timestamp shared by
    /// MCOutOfSight and Cooldown, and the AlternatePossibility counter.
    /// </summary>
    public void ResetTimers()
    {
        if (this.playTimes!=null)
        {
            this.playTimes.Clear();
        }

        // -1 marks "never set"; Cooldown treats a negative value as the start of its wait rather
        // than as an elapsed time.
        this.lastSightOnMCDate = -1f;
        this.remainingPossibilitiesBeforeThisOne = 0;
    }

    /// <summary>
    /// Called when the attack pattern has been played at least from beginning to the end (no interrupt).
    /// </summary>
    public void OnPlayed()
    {
        // Only some condition types keep state between evaluations; the other types ignore this
        // call.
        if (this.conditionType == EConditionType.DontRepeatTooMuch)
        {
            this.playTimes.Add(Time.time);
        }
        else if (this.conditionType == EConditionType.MCOutOfSight)
        {
            // Starting the pattern counts as having seen the MC, so the out-of-sight timer
            // restarts from the end of the play.
            this.lastSightOnMCDate = Time.time;
        }
        else if (this.conditionType == EConditionType.Cooldown)
        {
            // Cooldown reuses lastSightOnMCDate as the time of the last completed play, timing
            // emptyDistance seconds from there.
            this.lastSightOnMCDate = Time.time;
        }
        else if (this.conditionType == EConditionType.AlternatePossibility)
        {
            // After this possibility is played it must wait for intParam other pattern plays
            // before it is valid again, counted down by OnPatternPlayed. With intParam 2 it
            // becomes valid on the third check after two plays.
            this.remainingPossibilitiesBeforeThisOne = this.intParam;
        }
    }

    /// <summary>
    /// Called on every pattern play, so the AlternatePossibility counter can drop below zero.
    /// IsValid tests &lt;= 0, so a negative value still counts as ready.
    /// </summary>
    public void OnPatternPlayed()
    {
        if (this.conditionType == EConditionType.AlternatePossibility)
        {
            this.remainingPossibilitiesBeforeThisOne--;
        }
    }

    /// <summary>
    /// Is this condition currently valid for the attack pattern
    /// </summary>
    /// <param name="aiPawnController">Controller to test condition</param>
    /// <returns>Is the condition valid</returns>
    public bool IsValid(AIPawnController aiPawnController)
    {
        // Each branch returns the result for one condition type. A type with no branch, or a
        // branch whose switch or range check falls through, reaches the final return true or its
        // own false.
        if (conditionType == EConditionType.EmptySpaceAroundMC)
        {
            NavMeshHit hit;
            Transform mcTransform = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform;
            int walkableMask = UnitySingleton<NavMeshManager>.Instance.GetDefaultGroundMask();
            Vector3 sampledPosition = mcTransform.position;
            switch (emptySpaceType)
            {
                case EEmptySpaceType.Behind:
                    // Samples a point 2 units past the MC on the far side from the NPC, with a 2
                    // unit search radius on the ground nav mesh.
                    sampledPosition = mcTransform.position + (mcTransform.position - aiPawnController.transform.position).normalized * 2.0f;
                    return NavMesh.SamplePosition(sampledPosition, out hit, 2.0f, walkableMask);
                case EEmptySpaceType.Front:
                    sampledPosition = mcTransform.position - (mcTransform.position - aiPawnController.transform.position).normalized * 2.0f;
                    return NavMesh.SamplePosition(sampledPosition, out hit, 2.0f, walkableMask);
                case EEmptySpaceType.Right:
                    // Rotates the MC-to-NPC direction by 90 degrees around up to get a side point
                    // 2 units from the MC; Left subtracts the same offset.
                    sampledPosition = mcTransform.position + (Quaternion.AngleAxis(90f, Vector3.up) * (aiPawnController.transform.position - mcTransform.position)).normalized * 2.0f;
                    // The side checks use nav mesh area mask 1 instead of the default ground mask.
                    walkableMask = 1;
                    return NavMesh.SamplePosition(sampledPosition, out hit, 2.0f, walkableMask);
                case EEmptySpaceType.Left:
                    sampledPosition = mcTransform.position - (Quaternion.AngleAxis(90f, Vector3.up) * (aiPawnController.transform.position - mcTransform.position)).normalized * 2.0f;
                    walkableMask = 1;
                    return NavMesh.SamplePosition(sampledPosition, out hit, 2.0f, walkableMask);
                default:
                    break;
            }
        }
        else if (conditionType == EConditionType.EmptySpaceAroundNPC)
        {
            Transform pawnTransform = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(UnitySingleton<GameManager>.Instance.gameState).transform;
            Transform npcTransform = aiPawnController.transform;

            Vector3 direction = Vector3.zero;
            switch (emptySpaceType)
            {
                case EEmptySpaceType.Behind:
                    // Behind means the direction pointing away from the MC, not away from the
                    // NPC's facing.
                    direction = -(pawnTransform.position - npcTransform.position).normalized;
                    // The path starts 0.4 units back from the NPC so a wall touching the NPC is
                    // still caught by the test.
                    return !Helper.IsPathBlocked(npcTransform.position - direction * 0.4f, npcTransform.position + direction * emptyDistance, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false);
                case EEmptySpaceType.Front:
                    direction = (pawnTransform.position - npcTransform.position).normalized;
                    return !Helper.IsPathBlocked(npcTransform.position - direction * 0.4f, npcTransform.position + direction * emptyDistance, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false);
                case EEmptySpaceType.Right:
                    // Right passes a negative distance to the round path and Left a positive one,
                    // so the sign picks the side of the arc around the MC. Both the arc and a
                    // straight 90 degree side path must be clear.
                    return !Helper.IsRoundPathBlocked(npcTransform.position, -emptyDistance, pawnTransform.position, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false) &&
                           !Helper.IsPathBlocked(npcTransform.position, npcTransform.position + (Quaternion.AngleAxis(90f, Vector3.up) * (pawnTransform.position - aiPawnController.transform.position)).normalized * emptyDistance, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false);
                case EEmptySpaceType.Left:
                    // Left rotates by -90 degrees to get the opposite side from the Right branch.
                    return !Helper.IsRoundPathBlocked(npcTransform.position, emptyDistance, pawnTransform.position, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false) &&
                           !Helper.IsPathBlocked(npcTransform.position, npcTransform.position + (Quaternion.AngleAxis(-90f, Vector3.up) * (pawnTransform.position - aiPawnController.transform.position)).normalized * emptyDistance, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false);
                default:
                    break;
            }
        }
        else if (conditionType == EConditionType.NoEmptySpaceAroundNPC)
        {
            Transform pawnTransform = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(UnitySingleton<GameManager>.Instance.gameState).transform;
            Transform npcTransform = aiPawnController.transform;

            Vector3 direction = Vector3.zero;
            switch (emptySpaceType)
            {
                case EEmptySpaceType.Behind:
                    direction = - (pawnTransform.position - npcTransform.position).normalized;
                    return Helper.IsPathBlocked(npcTransform.position - direction * 0.4f, npcTransform.position + direction * emptyDistance, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false);
                case EEmptySpaceType.Front:
                    direction = (pawnTransform.position - npcTransform.position).normalized;
                    return Helper.IsPathBlocked(npcTransform.position - direction * 0.4f, npcTransform.position + direction * emptyDistance, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false);
                case EEmptySpaceType.Right:
                    return Helper.IsRoundPathBlocked(npcTransform.position, -emptyDistance, pawnTransform.position, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false) ||
                           Helper.IsPathBlocked(npcTransform.position, npcTransform.position + (Quaternion.AngleAxis(90f, Vector3.up) * (pawnTransform.position - aiPawnController.transform.position)).normalized * emptyDistance, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false);
                case EEmptySpaceType.Left:
                    return Helper.IsRoundPathBlocked(npcTransform.position, emptyDistance, pawnTransform.position, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false) ||
                           Helper.IsPathBlocked(npcTransform.position, npcTransform.position + (Quaternion.AngleAxis(-90f, Vector3.up) * (pawnTransform.position - aiPawnController.transform.position)).normalized * emptyDistance, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false);
                default:
                    break;
            }
        }
        else if (conditionType == EConditionType.StraightLineBetweenMCAndNPC)
        {
            Transform npcTransform = aiPawnController.transform;

            Vector3 mcToNpc = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - npcTransform.position;
            // Nudges a zero vector along x to avoid dividing by a zero magnitude below when the MC
            // and NPC share a position.
            if (mcToNpc.IsZero())
            {
                mcToNpc.x++;
            }
            float distFromNPCToPlayer = mcToNpc.magnitude;
            Vector3 mcToNpcNormalized = mcToNpc / distFromNPCToPlayer;
            // Stops the line 2 units short of the MC, so the MC's own body at the end of the path
            // is not tested. If the two are closer than 2 units, the end point falls behind the
            // NPC.
            Vector3 dstPos = npcTransform.position + mcToNpcNormalized * (distFromNPCToPlayer - 2f);
            if (!Helper.IsPathBlocked(npcTransform.position, dstPos, aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false))
            {
                return true;
            }
            return false;
        }
        else if (conditionType == EConditionType.MCOnGround)
        {
            // emptyDistance holds a number of seconds here, not a distance.
            return (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).pawnController.onGroundFor >= emptyDistance);
        }
        else if (conditionType == EConditionType.MCStun)
        {
            return (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).pawnStateController.currentState.IsStun());
        }
        else if (conditionType == EConditionType.NoIncomingBulletOnLeft)
        {
            ImminentHit rearHit = ImminentHit.GetEmptyImminentHit(), leftHit = ImminentHit.GetEmptyImminentHit(), rightHit = ImminentHit.GetEmptyImminentHit();
            UnitySingleton<ActiveProjectilesManager>.Instance.GetImminentHitsOnBoss(aiPawnController.aiPawn, ref rearHit, ref leftHit, ref rightHit);

            // Only the left slot matters; incoming shots in the rear or right slots are ignored.
            return leftHit.projectile == null;
        }
        else if (conditionType == EConditionType.NoIncomingBulletOnRight)
        {
            ImminentHit rearHit = ImminentHit.GetEmptyImminentHit(), leftHit = ImminentHit.GetEmptyImminentHit(), rightHit = ImminentHit.GetEmptyImminentHit();
            UnitySingleton<ActiveProjectilesManager>.Instance.GetImminentHitsOnBoss(aiPawnController.aiPawn, ref rearHit, ref leftHit, ref rightHit);

            return rightHit.projectile == null;
        }
        else if (conditionType == EConditionType.DistanceFromMC)
        {
            Transform npcTransform = aiPawnController.transform;

            float sqrDistanceToMC = (UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform.position - npcTransform.position).sqrMagnitude;
            // Both sides are squared to avoid a square root; with emptyDistance 5, a distance of 4
            // gives 16 <= 25, which passes CloserThan.
            float sqrWantedDistance = emptyDistance.Square();

            // The two tests overlap at exactly the wanted distance, so that distance satisfies
            // both CloserThan and FurtherThan.
            if ((sqrDistanceToMC <= sqrWantedDistance && distanceFromMCType == EDistanceFromMCType.CloserThan) ||
                (sqrDistanceToMC >= sqrWantedDistance && distanceFromMCType == EDistanceFromMCType.FurtherThan))
            {
                return true;
            }
            return false;
        }
        else if (conditionType == EConditionType.CloseObstacle)
        {
            AIPawn aiPawn = aiPawnController.aiPawn;
            // Unlike the other side checks, these directions come from the NPC's own facing, not
            // from where the MC is.
            Vector3 dir = emptySpaceType == EEmptySpaceType.Front ? aiPawn.transform.forward : 
                emptySpaceType == EEmptySpaceType.Behind ? -aiPawn.transform.forward :
                emptySpaceType == EEmptySpaceType.Right ? aiPawn.transform.right : -aiPawn.transform.right;
            float dist = aiPawnController.GetCloseObstacleRadius();

            // The probe is never shorter than one frame of agent movement plus 1.01 units. At
            // speed 6 and 0.02 s per frame that is 1.13, which overrides any radius under it.
            float speedLimit = aiPawnController.navMeshAgent.speed * Time.deltaTime + 1.01f;
            if (speedLimit>dist)
            {
                dist = speedLimit;
            }

            return Helper.IsPathBlocked(aiPawn.transform.position, aiPawn.transform.position + dir * dist, aiPawn.pawnStateController.currentState.ShouldAvoidEnvironmentCollision(), aiPawnController.CanFly(), true, aiPawnController.CanWalkOnBreakableGPELayer(), false);
        }
        else if (conditionType == EConditionType.MCBehindNPC)
        {
            Transform pawnTransform = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform;

            float dot = Vector3.Dot(pawnTransform.position - aiPawnController.transform.position, aiPawnController.transform.forward);
            // The MC's position is projected on the NPC's forward axis; it must be more than
            // emptyDistance units behind. With emptyDistance 0 any point behind counts.
            if (dot < -emptyDistance)
            {
                return true;
            }
            return false;
        }
        else if (conditionType == EConditionType.DontRepeatTooMuch)
        {
            // Drops play times older than emptyDistance seconds, so the list holds only plays
            // inside the sliding window. Times are added in order, so the oldest is always at
            // index 0.
            while (playTimes.Count > 0 && playTimes[0] < Time.time - emptyDistance)
            {
                playTimes.RemoveAt(0);
            }

            // With intParam 0 this is always false, because Count can never be below zero.
            return playTimes.Count < intParam;
        }
        else if (conditionType == EConditionType.MCBetweenNPCAndArenaEdge)
        { 
            Transform pawnTransform = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena).transform;
            // The probe reaches 2.5 close-combat radii from the NPC toward the MC, past the MC.
            Vector3 dir = (pawnTransform.position - aiPawnController.transform.position).normalized * (float)Tweakables.instance.ccmSettings.closeCombatRadius * 2.5f;
            Vector3 hit = Vector3.zero;
            bool fluid = aiPawnController.pawnStateController.currentState.ShouldAvoidEnvironmentCollision();
            bool canFly = aiPawnController.CanFly();
            bool canWalkBreakableGPE = aiPawnController.CanWalkOnBreakableGPELayer();
            if (Helper.IsPathBlocked(aiPawnController.transform.position, aiPawnController.transform.position + dir, out hit, fluid, canFly, true, canWalkBreakableGPE, true))
            {
                // The first obstacle hit sets the limit: 95% of its squared distance. The two side
                // probes count as passing only when clear or when they hit farther than that.
                float sqrCsHitLimitDist = (aiPawnController.transform.position - hit).sqrMagnitude * .95f;

                // Rotates 10 degrees one way; the next rotation by -20 gives 10 degrees the other
                // way from the first direction. All three rays must pass for the MC to count as
                // against an edge that the NPC could drive them into.
                dir = Quaternion.AngleAxis(10, Vector3.up) * dir;                
                if (!Helper.IsPathBlocked(aiPawnController.transform.position, aiPawnController.transform.position + dir, out hit, fluid, canFly, true, canWalkBreakableGPE, true) || (aiPawnController.transform.position - hit).sqrMagnitude > sqrCsHitLimitDist)
                {
                    dir = Quaternion.AngleAxis(-20, Vector3.up) * dir;
                    if (!Helper.IsPathBlocked(aiPawnController.transform.position, aiPawnController.transform.position + dir, out hit, fluid, canFly, true, canWalkBreakableGPE, true) || (aiPawnController.transform.position - hit).sqrMagnitude > sqrCsHitLimitDist)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        else if (conditionType == EConditionType.BulletsHitsInPattern)
        {
            // The hit counters are kept on the controller for the pattern now playing; at or above
            // intParam passes, so intParam 0 always passes.
            if (aiPawnController.currentPatternBulletHitsAmount >= intParam)
            {
                return true;
            }
            return false;
        }
        else if (conditionType == EConditionType.SwordHitsInPattern)
        {
            if (aiPawnController.currentPatternSwordHitsAmount >= intParam)
            {
                return true;
            }
            return false;
        }
        else if (conditionType == EConditionType.ShieldVFXImpactsInPattern)
        {
            if (aiPawnController.currentPatternShieldHitsAmount >= intParam)
            {
                return true;
            }
            return false;
        }
        else if (conditionType == EConditionType.ProjectileComesBack)
        {
            // emptyDistance holds seconds here.
            return ((aiPawnController.GetNonDestructibleProjectileRemainingTime() <= emptyDistance));
        }
        else if (conditionType == EConditionType.CCMMode)
        {
            return UnitySingleton<GameManager>.Instance.closeCombatModeOn;
        }
        else if (conditionType == EConditionType.ArenaMode)
        {
            return !UnitySingleton<GameManager>.Instance.closeCombatModeOn;
        }
        else if (conditionType == EConditionType.PlayerStill)
        {
            return (aiPawnController.GetPPNotMovingFor() >= emptyDistance);
        }
        else if (conditionType == EConditionType.PlayerAlignementStill)
        {
            return (aiPawnController.GetPPNotMovingAlignementFor() >= emptyDistance);
        }
        else if (conditionType == EConditionType.PlayerDistanceStill)
        {
            return (aiPawnController.GetPPNotMovingDistanceFor() >= emptyDistance);
        }
        else if (conditionType == EConditionType.PlayerInTrap)
        {
            return (UnitySingleton<MazeWallManager>.Instance.CanOpenTrap(false));
        }
        else if (conditionType == EConditionType.WiseNoPillar)
        {
            // True when no pillar remains, despite the variable name. The cast throws if the
            // controller is not the Wise controller.
            bool canUsePillar = !(((NPCWisePawnController)aiPawnController).HasRemainingPillar());
            return canUsePillar;
        }
        else if (conditionType == EConditionType.MinionsAmount)
        {
            AIPawn aip = aiPawnController.aiPawn;
            // Only controllers named Maze or Scale report a minion count; Scale's count is read
            // from the arena boss pawn rather than from this controller. Any other name yields -1
            // and the condition fails with a warning.
            int amountOfMinions = (aip.pawnName.Equals("Maze")) ? ((NPCMazePawnController)aip.aiPawnController).minionsManager.GetLivingOrAboutToLiveMinionsAmount() : 
                (aip.pawnName.Equals("Scale")) ? ((NPCScalePawnController)UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena).aiPawnController).minionsManager.GetLivingOrAboutToLiveMinionsAmount() : -1;

            if (amountOfMinions>-1)
            {
                switch (quantityType)
                {
                    case EQuantityType.ExactlyEqualsTo:
                        return (amountOfMinions == intParam);
                    case EQuantityType.LessOrEqualThan:
                        return (amountOfMinions <= intParam);
                    case EQuantityType.LessThan:
                        return (amountOfMinions < intParam);
                    case EQuantityType.MoreThan:
                        return (amountOfMinions > intParam);
                    case EQuantityType.MoreOrEqualThan:
                        return (amountOfMinions >= intParam);
                }
            }
            else
            {
                Debug.LogWarning("Condition MinionsAmount can only be used with Maze.");
            }
            return false;
        }
        else if (conditionType == EConditionType.AnyBulletIncoming)
        {
            ImminentHit rearHit = ImminentHit.GetEmptyImminentHit(), leftHit = ImminentHit.GetEmptyImminentHit(), rightHit = ImminentHit.GetEmptyImminentHit();
            UnitySingleton<ActiveProjectilesManager>.Instance.GetImminentHitsOnBoss(aiPawnController.aiPawn, ref rearHit, ref leftHit, ref rightHit);

            return rightHit.projectile != null || leftHit.projectile != null || rearHit.projectile != null;
        }
        else if (conditionType == EConditionType.NotChargedBullet)
        {
            ImminentHit rearHit = ImminentHit.GetEmptyImminentHit(), leftHit = ImminentHit.GetEmptyImminentHit(), rightHit = ImminentHit.GetEmptyImminentHit();
            UnitySingleton<ActiveProjectilesManager>.Instance.GetImminentHitsOnBoss(aiPawnController.aiPawn, ref rearHit, ref leftHit, ref rightHit);

            // A hit counts as uncharged below the Medium impulse level. Any one side having such a
            // hit passes, even if another side has a charged one.
            return ((rightHit.projectile != null && rightHit.GetHitImpulse() < EImpulse.Medium) || (leftHit.projectile != null && leftHit.GetHitImpulse() < EImpulse.Medium) || (rearHit.projectile != null && rearHit.GetHitImpulse() < EImpulse.Medium));
        }
        else if (conditionType == EConditionType.ChargedBulletIncoming)
        {
            ImminentHit rearHit = ImminentHit.GetEmptyImminentHit(), leftHit = ImminentHit.GetEmptyImminentHit(), rightHit = ImminentHit.GetEmptyImminentHit();
            UnitySingleton<ActiveProjectilesManager>.Instance.GetImminentHitsOnBoss(aiPawnController.aiPawn, ref rearHit, ref leftHit, ref rightHit);

            // Medium impulse or stronger counts as charged; the split point is the same as in the
            // NotChargedBullet check.
            return ((rightHit.projectile != null && rightHit.GetHitImpulse() >= EImpulse.Medium) || (leftHit.projectile != null && leftHit.GetHitImpulse() >= EImpulse.Medium) || (rearHit.projectile != null && rearHit.GetHitImpulse() >= EImpulse.Medium));
        }
        else if (conditionType == EConditionType.AnySlashIncoming)
        {
            return aiPawnController.incomingSlash;
        }
        else if (conditionType == EConditionType.NotChargedSlashIncoming)
        {
            // Both flags are read from the controller; a charged slash makes this false even
            // though incomingSlash is set.
            return aiPawnController.incomingSlash && !aiPawnController.incomingChargedSlash;
        }
        else if (conditionType == EConditionType.ChargedSlashIncoming)
        {
            return aiPawnController.incomingChargedSlash;
        }
        else if (conditionType == EConditionType.McNotChargingSlash)
        {
            return !UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().pawnStateController.currentState.IsSwordCharging();
        } 
        else if (conditionType == EConditionType.McNotChargingBullet)
        {
            return !UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().pawnStateController.currentState.IsGunCharging();
        }
        else if (conditionType == EConditionType.MCOutOfSight)
        {
            RaycastHit raycast;
            // Any frame with a clear physics line to the MC resets the timer, so it measures
            // unbroken time out of sight.
            if (!Helper.IsPathPhysicallyBlocked(aiPawnController.transform.position, UnitySingleton<PawnManager>.Instance.GetCurrentPlayerGameObject().transform.position, out raycast))
            {
                lastSightOnMCDate = Time.time;
            }

            // With the initial -1 timestamp and no sighting yet, the elapsed time is Time.time +
            // 1, so the check can pass on the first evaluation.
            if (Time.time - lastSightOnMCDate > emptyDistance)
            {
                return true;
            }
            return false;
        }
        else if (conditionType == EConditionType.MCDistanceFromWaypoint || conditionType == EConditionType.NPCDistanceFromWaypoint)
        {
            GameObject waypoint = UnitySingleton<WaypointsManager>.Instance.GetWaypoint(this.stringParam);
            if (waypoint!=null)
            {
                Vector3 pawnPos = (conditionType == EConditionType.MCDistanceFromWaypoint) ? UnitySingleton<PawnManager>.Instance.GetCurrentPlayerGameObject().transform.position : aiPawnController.transform.position;

                float sqrDistance = (pawnPos - waypoint.transform.position).sqrMagnitude;
                float sqrWantedDistance = emptyDistance.Square();

                // Waypoint checks reuse the distance type and treat the boundary the same way as
                // DistanceFromMC.
                switch (this.distanceFromMCType)
                {
                    case EDistanceFromMCType.CloserThan:
                        return sqrDistance <= sqrWantedDistance;
                    case EDistanceFromMCType.FurtherThan:
                        return sqrDistance >= sqrWantedDistance;
                }

            }
            else
            {
                Debug.LogWarning("Waypoint " + this.stringParam + " could not be found...");
            }

            return false;
        }
        else if (conditionType == EConditionType.Cooldown)
        {
            // The first check only records the time and fails, so a Cooldown pattern waits
            // emptyDistance seconds after its first evaluation as well as after each play.
            if (lastSightOnMCDate<0f)
            {
                lastSightOnMCDate = Time.time;
                return false;
            }
            else if (Time.time - lastSightOnMCDate >= emptyDistance)
            {
                return true;
            }
            return false;
        }
        else if (conditionType == EConditionType.AllowCounterAtkDefense)
        {
            // Passes on the first slash of a counter attack, or whenever the NPC is not playing a
            // hit animation.
            return ( UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().playerPawnController.slashOrdinalCount == 1 || !aiPawnController.pawnStateController.currentState.IsPlayingHitAnimation());
        }
        else if (conditionType == EConditionType.MothershipLeftHandAlive)
        {
            // The name is checked before the cast, since the cast throws for any other controller
            // type.
            if (aiPawnController.aiPawn.pawnName.Equals("Mothership"))
            {
                return ((NPCMothershipPawnController)aiPawnController).IsLeftHandAlive();
            }
            else
            {
                Debug.LogError("Error: condition MothershipLeftHandAlive can only be used with Mothership.");
                return false;
            }

        }
        else if (conditionType == EConditionType.MothershipRightHandAlive)
        {
            if (aiPawnController.aiPawn.pawnName.Equals("Mothership"))
            {
                return ((NPCMothershipPawnController)aiPawnController).IsRightHandAlive();
            }
            else
            {
                Debug.LogError("Error: condition MothershipLeftHandAlive can only be used with Mothership.");
                return false;
            }

        }
        else if (this.conditionType == EConditionType.AlternatePossibility)
        {
            return this.remainingPossibilitiesBeforeThisOne <= 0;
        }
        else if (conditionType == EConditionType.MothershipLeftHandDead)
        {
            if (aiPawnController.aiPawn.pawnName.Equals("Mothership"))
            {
                return ! ((NPCMothershipPawnController)aiPawnController).IsLeftHandAlive();
            }
            else
            {
                Debug.LogError("Error: condition MothershipLeftHandAlive can only be used with Mothership.");
                return false;
            }
        }
        else if (conditionType == EConditionType.MothershipRightHandDead)
        {
            if (aiPawnController.aiPawn.pawnName.Equals("Mothership"))
            {
                return !((NPCMothershipPawnController)aiPawnController).IsRightHandAlive();
            }
            else
            {
                Debug.LogError("Error: condition MothershipLeftHandAlive can only be used with Mothership.");
                return false;
            }
        }
        else if (conditionType == EConditionType.MCChargingBoost)
        {
            return UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn().pawnStateController.currentState.IsBoostCharging();
        }
        else if (conditionType == EConditionType.MCNotKO)
        {
            PlayerPawn mc = UnitySingleton<PawnManager>.Instance.GetCurrentPlayerPawn();
            // A pawn at 0 hp or one that is regenerating counts as knocked out.
            return mc.damageable.hp > 0f && !mc.damageable.IsRegenerating();
        }
        else if (conditionType == EConditionType.EnemyBulletsAmount)
        {
            ActiveProjectilesManager aiprojectileManager = UnitySingleton<ActiveProjectilesManager>.Instance;
            // Enemy shots are found as all active projectiles minus the player's; the count is
            // compared to intParam using quantityType.
            int amountOfBullets = aiprojectileManager.activeProjectiles.Count - aiprojectileManager.activeMCProjectiles.Count;

            if (amountOfBullets>-1)
            {
                switch (quantityType)
                {
                    case EQuantityType.ExactlyEqualsTo:
                        return (amountOfBullets == intParam);
                    case EQuantityType.LessOrEqualThan:
                        return (amountOfBullets <= intParam);
                    case EQuantityType.LessThan:
                        return (amountOfBullets < intParam);
                    case EQuantityType.MoreThan:
                        return (amountOfBullets > intParam);
                    case EQuantityType.MoreOrEqualThan:
                        return (amountOfBullets >= intParam);
                }
            }
            return false;
        }
        else if (conditionType == EConditionType.MCPoisoned)
        {
            // Poison is read from whether the toxic effect is playing, not from a status on the
            // pawn.
            return UnitySingleton<FXManager>.Instance.IsPlayingToxicFX();
        }


        // Reached for conditions with no branch above, such as MCDistanceFromWaypoint only through
        // its own branch; types without a branch are treated as satisfied.
        return true;
    }
}
