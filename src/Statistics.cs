/*
 * Counts a run's combat events and turns the totals into letter grades. Between Record and
 * StopRecord, Statistics handles static GameEventManager events to update total time, KO and hit
 * counts, plus per-move and per-phase breakdowns. GetObjectData writes only the three totals, and
 * Min, Max, + and - combine only those three. GameRanking grades each total against per-grade
 * reference Statistics held by GlobalGameManager, where lower values are better, then sums the
 * three grades into a global one. BestOf merges two rankings field by field.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class Statistics : ISerializable
{
    [Time]
    public float _time;
    public int _KO;
    public int _hits;

    /// <summary>
    /// Keyed by move name, plus the fixed key IGS for in-game sequences. It is marked XmlIgnore and
    /// left out of GetObjectData, so it exists only in memory.
    /// </summary>
    [XmlIgnore]
    public Dictionary<string, MPStatistics> _hitStats = new Dictionary<string, MPStatistics>();
    /// <summary>
    /// Keyed by boss phase counted from 1, that is currentPhaseNumber + 1.
    /// </summary>
    [XmlIgnore]
    public Dictionary<int, KOStatistics> _koStats = new Dictionary<int, KOStatistics>();
    
    public Statistics()
    {
        _time = 0;
        _KO = 0;
        _hits = 0;
    }

    /// <summary>
    /// GetValue throws when a key is absent. The catch then zeroes all three totals, including any
    /// already read, so a partial record loads as an empty one.
    /// </summary>
    public Statistics(SerializationInfo info, StreamingContext context)
    {
        try
        {
            _time = (float) info.GetValue("Time", typeof(float));
            _KO = (int) info.GetValue("KO", typeof(int));
            _hits = (int) info.GetValue("HITS", typeof(int));
        }
        catch (Exception)
        {
            _time = 0;
            _KO = 0;
            _hits = 0;
        }
    }

	/// <summary>
	/// Copies only the three totals, and s must not be null. The copy's breakdown dictionaries
	/// start empty from their field initializers.
	/// </summary>
	public Statistics(Statistics s)
	{
		_time = s._time;
		_KO = s._KO;
		_hits = s._hits;
	}

	public override string ToString()
	{
		// Starts as null, which string concatenation treats as empty, so the first += still works.
		string toReturn = null;

		toReturn += "_time: " + _time + "\n";
        toReturn += "_KO: " + _KO + "\n";
        toReturn += "_hits: " + _hits + "\n";

        toReturn += "_hitStats: \n";
	    foreach (KeyValuePair<string, MPStatistics> keyValuePair in _hitStats)
	    {
	        toReturn += " " + keyValuePair.Key + "\n" + keyValuePair.Value.ToString() + "\n";
        }

        toReturn += "_koStats: \n";
        foreach (KeyValuePair<int, KOStatistics> keyValuePair in _koStats)
	    {
	        toReturn += " " + keyValuePair.Key + "\n" + keyValuePair.Value.ToString() + "\n";
        }
		// object's ToString gives the type name, which becomes a header line.
		return base.ToString() + "\n" + toReturn;
	}

	/// <summary>
	/// Writes only the three totals, under the keys the deserialization constructor reads back.
	/// </summary>
	public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("Time", _time, typeof(float));
        info.AddValue("KO", _KO, typeof(int));
        info.AddValue("HITS", _hits, typeof(int));
    }

    /// <summary>
    /// Clears the totals and both breakdowns in place and leaves the event subscriptions attached.
    /// </summary>
    public void Reset()
    {
        _time = 0;
        _KO = 0;
        _hits = 0;
        _hitStats.Clear();
        _koStats.Clear();
    }

    /// <summary>
    /// Each call adds another subscription, so calling Record twice without StopRecord makes every
    /// event count twice. StopRecord must be called on this same instance to detach the handlers.
    /// </summary>
    public void Record()
    {
        GameEventManager.OnGameOverNotCCM += OnGameOverNotCCM;
        GameEventManager.OnTriggerGameOver += OnGameOverCCM;
        GameEventManager.OnHit += OnHit;
        GameEventManager.OnHitIgnore += OnHitIgnore;
        GameEventManager.OnGameReset += OnGameReset;
        GameEventManager.OnPawnPlayMove += OnPawnPlayMove;
        GameEventManager.OnInGameSequenceStart += OnInGameSequenceStart;
        GameEventManager.OnPlayerCreditsChanged += OnPlayerCreditsChanged;
    }

    public void StopRecord()
    {
        GameEventManager.OnGameOverNotCCM -= OnGameOverNotCCM;
        GameEventManager.OnTriggerGameOver -= OnGameOverCCM;
        GameEventManager.OnHit -= OnHit;
        GameEventManager.OnHitIgnore -= OnHitIgnore;
        GameEventManager.OnGameReset -= OnGameReset;
        GameEventManager.OnPawnPlayMove -= OnPawnPlayMove;
        GameEventManager.OnInGameSequenceStart -= OnInGameSequenceStart;
        GameEventManager.OnPlayerCreditsChanged -= OnPlayerCreditsChanged;
    }

    private void OnGameReset()
    {
    }
    
    /// <summary>
    /// Handles OnTriggerGameOver by counting a KO under the arena boss's current phase, and records
    /// nothing when there is no boss pawn. Example: currentPhaseNumber 0 stores into key 1, and the
    /// entry is created on first use.
    /// </summary>
    private void OnGameOverCCM()
    {
        AIPawn aiPawn = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);

        if (aiPawn != null)
        {
            int phase = aiPawn.aiPawnController.currentPhaseNumber + 1;

            if (!_koStats.ContainsKey(phase))
            {
                _koStats.Add(phase, new KOStatistics());
            }

            _koStats[phase].ccmKO++;
        }
    }
    
    /// <summary>
    /// Uses the same phase lookup as OnGameOverCCM but increments arenaKO instead.
    /// </summary>
    private void OnGameOverNotCCM()
    {
        AIPawn aiPawn = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);

        if (aiPawn != null)
        {
            int phase = aiPawn.aiPawnController.currentPhaseNumber + 1;

            if (!_koStats.ContainsKey(phase))
            {
                _koStats.Add(phase, new KOStatistics());
            }

            _koStats[phase].arenaKO++;
        }
    }
    
    
    /// <summary>
    /// Only a credit drop of exactly one counts as a KO. A change from 3 to 2 counts, while 3 to 1
    /// or any increase does not.
    /// </summary>
    private void OnPlayerCreditsChanged(int oldValue, int newValue)
    {
        if (oldValue - newValue == 1)
        {
            
            _KO++;
        }
    }

    /// <summary>
    /// The as-cast gives null unless the target's owner is a PlayerPawn, so only hits on the player
    /// are tracked. The entry is created even when the hit is not parried, which leaves the move
    /// listed with zero counts.
    /// </summary>
    private void OnHitIgnore(HitResolution hitResolution)
    {

        if (hitResolution.targetPawnOwner as PlayerPawn)
        {
            if (!_hitStats.ContainsKey(hitResolution.instigatorMove))
            {
                _hitStats.Add(hitResolution.instigatorMove, new MPStatistics());
            }

            if (hitResolution.parried)
            {
                _hitStats[hitResolution.instigatorMove].parry++;
            }
        }
    }

    /// <summary>
    /// For hits on the player, a parry only increments parry. Otherwise the damage value is added
    /// to the move's total, and realHit counts the hit when it is not ignored and the damage is
    /// positive. _hits rises on every non-parried hit, including ignored or zero-damage ones.
    /// </summary>
    private void OnHit(HitResolution hitResolution)
    {
        if (hitResolution.targetPawnOwner as PlayerPawn)
        {
            if (!_hitStats.ContainsKey(hitResolution.instigatorMove))
            {
                _hitStats.Add(hitResolution.instigatorMove, new MPStatistics());
            }

            if (hitResolution.parried)
            {
                _hitStats[hitResolution.instigatorMove].parry++;
            }
            else
            {
                // Example: if GetDamageFloat returns 10 and the modifier is 0.5, damages is 5, and
                // realHit increments unless ignore is set.
                float damages = Helper.GetDamageFloat(hitResolution.effectiveDamage, true) * Helper.GetFloatDamageModifier(hitResolution);

                if (!hitResolution.ignore && damages > 0)
                {
                    _hitStats[hitResolution.instigatorMove].realHit++;
                }

                _hitStats[hitResolution.instigatorMove].damages += damages;
            }


            if (!hitResolution.parried)
            {
                _hits++;
            }
        }
    }

    /// <summary>
    /// Counts uses only for moves played by the arena boss and skips null moves. These entries
    /// share _hitStats with the hit handlers, keyed by moveName.
    /// </summary>
    private void OnPawnPlayMove(Pawn pawn, AIBehaviorPatternPossibilityMove move)
    {
        if (pawn == UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena))
        {
            if (move != null)
            {
                if (!_hitStats.ContainsKey(move.moveName))
                {
                    _hitStats.Add(move.moveName, new MPStatistics());
                }

                _hitStats[move.moveName].used++;
            }
        }
    }
    
    /// <summary>
    /// Every sequence is counted under the single key IGS, whatever its type.
    /// </summary>
    private void OnInGameSequenceStart(GameSequenceType obj)
    {
        
            if (!_hitStats.ContainsKey("IGS"))
            {
                _hitStats.Add("IGS", new MPStatistics());
            }

            _hitStats["IGS"].used++;
    }

	#region Static

    /// <summary>
    /// Compares only the three totals, and the result has empty breakdowns. A null argument yields
    /// a copy of the other, so Min(null, b) returns b's totals rather than zeros.
    /// </summary>
    public static Statistics Min(Statistics a, Statistics b)
    {
        if (a == null)
        {
            return new Statistics(b);
        }
        if (b == null)
        {
            return new Statistics(a);
        }
        
        return new Statistics
        {
            _time = Mathf.Min(a._time, b._time),
            _KO = Mathf.Min(a._KO, b._KO),
            _hits = Mathf.Min(a._hits, b._hits),
        };
    }

    /// <summary>
    /// Mirrors Min using Mathf.Max, with the same rule for a null argument.
    /// </summary>
    public static Statistics Max(Statistics a, Statistics b)
    {
        if (a == null)
        {
            return new Statistics(b);
        }
        if (b == null)
        {
            return new Statistics(a);
        }
            
        return new Statistics
        {
            _time = Mathf.Max(a._time, b._time),
            _KO = Mathf.Max(a._KO, b._KO),
            _hits = Mathf.Max(a._hits, b._hits),
        };
    }

    /// <summary>
    /// Adds the totals field by field, and neither argument may be null. The breakdown dictionaries
    /// are not combined.
    /// </summary>
    public static Statistics operator +(Statistics a, Statistics b)
    {
        return new Statistics
        {
            _time = a._time + b._time,
            _KO = a._KO + b._KO,
            _hits = a._hits + b._hits,
        };
    }

    /// <summary>
    /// The field-wise difference can be negative: 3 KO minus 5 KO gives -2.
    /// </summary>
    public static Statistics operator -(Statistics a, Statistics b)
    {
        return new Statistics
        {
            _time = a._time - b._time,
            _KO = a._KO - b._KO,
            _hits = a._hits - b._hits,
        };
    }
    #endregion
}

[Serializable]
public class GameRanking : ISerializable
{
    /// <summary>
    /// The numeric values act as scores, so a higher value is better. GenerateGlobalRank sums them
    /// and BestOf keeps the larger one, and NONE at -1 loses to every grade.
    /// </summary>
    public enum Rank
    {
        NONE = -1,
        D = 0,
        C = 4,
        B = 7,
        A = 9,
        S = 10
    }

    public Rank clearTimeRank;
    public Rank koRank;
    public Rank hitsRank;
    public Rank globalRank;
    
    public GameRanking()
    {
        
    }
    
    public GameRanking(Rank clearTime, Rank ko, Rank hits, Rank global)
    {
        clearTimeRank = clearTime;
        koRank = ko;
        hitsRank = hits;
        globalRank = global;
    }

    /// <summary>
    /// Practice grading looks up references by level and difficulty and otherwise uses a new
    /// ScoreReference. Init reads its S to C grades, so those grades must be set.
    /// </summary>
    public GameRanking(Statistics statistics, string levelID, GameDifficulty difficulty)
    {
        ScoreReference references = new ScoreReference();

        if (UnitySingleton<GlobalGameManager>.Instance._practiceScoreReferences.ContainsKey(levelID) &&
            UnitySingleton<GlobalGameManager>.Instance._practiceScoreReferences[levelID].ContainsKey(difficulty))
        {
            references = UnitySingleton<GlobalGameManager>.Instance._practiceScoreReferences[levelID][difficulty];
        }

        Init(statistics, references);
    }

    /// <summary>
    /// Story grading looks up references by ending and difficulty. When the references or their S,
    /// B or C grade are null, every rank falls back to D. Otherwise the same ladder as Init runs
    /// inline.
    /// </summary>
    public GameRanking(Statistics statistics, GameEnding ending, GameDifficulty difficulty)
    {
        ScoreReference references = new ScoreReference();

        if (UnitySingleton<GlobalGameManager>.Instance._storyScoreReferences.ContainsKey(ending) &&
            UnitySingleton<GlobalGameManager>.Instance._storyScoreReferences[ending].ContainsKey(difficulty))
        {
            references = UnitySingleton<GlobalGameManager>.Instance._storyScoreReferences[ending][difficulty];
        }
        
        if (references != null && references._sGrade != null && references._bGrade != null && references._cGrade != null)
        {
            // Calcul Clear Time Rank
            if (statistics._time <= references._sGrade._time)
            {
                clearTimeRank = Rank.S;
            }
            else if (statistics._time <= references._aGrade._time)
            {
                clearTimeRank = Rank.A;
            }
            else if (statistics._time <= references._bGrade._time)
            {
                clearTimeRank = Rank.B;
            }
            else if (statistics._time <= references._cGrade._time)
            {
                clearTimeRank = Rank.C;
            }
            else
            {
                clearTimeRank = Rank.D;
            }

            // Calcul Ko Rank
            if (statistics._KO <= references._sGrade._KO)
            {
                koRank = Rank.S;
            }
            else if (statistics._KO <= references._aGrade._KO)
            {
                koRank = Rank.A;
            }
            else if (statistics._KO <= references._bGrade._KO)
            {
                koRank = Rank.B;
            }
            else if (statistics._KO <= references._cGrade._KO)
            {
                koRank = Rank.C;
            }
            else
            {
                koRank = Rank.D;
            }

            // Calcul Hits Rank
            if (statistics._hits <= references._sGrade._hits)
            {
                hitsRank = Rank.S;
            }
            else if (statistics._hits <= references._aGrade._hits)
            {
                hitsRank = Rank.A;
            }
            else if (statistics._hits <= references._bGrade._hits)
            {
                hitsRank = Rank.B;
            }
            else if (statistics._hits <= references._cGrade._hits)
            {
                hitsRank = Rank.C;
            }
            else
            {
                hitsRank = Rank.D;
            }

            globalRank = GenerateGlobalRank();
        }
        else
        {
            clearTimeRank = Rank.D;
            koRank = Rank.D;
            hitsRank = Rank.D;
            globalRank = Rank.D;
        }
    }

    /// <summary>
    /// Any missing key sends all four ranks to D, including ranks already read.
    /// </summary>
    public GameRanking(SerializationInfo info, StreamingContext context)
    {
        try
        {
            clearTimeRank = (Rank)info.GetValue("ClearTimeRank", typeof(Rank));
            koRank = (Rank)info.GetValue("KoRank", typeof(Rank));
            hitsRank = (Rank)info.GetValue("HitsRank", typeof(Rank));
            globalRank = (Rank)info.GetValue("GlobalRank", typeof(Rank));
        }
        catch (Exception)
        {
            clearTimeRank = Rank.D;
            koRank = Rank.D;
            hitsRank = Rank.D;
            globalRank = Rank.D;
        }
    }

	public override string ToString()
	{
		return base.ToString() + " clearTimeRank: " + clearTimeRank.ToString() + " koRank: " + koRank.ToString() + " hitsRank: " + hitsRank.ToString() + " globalRank: " + globalRank.ToString();
    }

	/// <summary>
	/// Each total is checked from best grade to worst with &lt;=, so a lower value earns a better
	/// grade and the reference values are expected to rise from S to C. Example: a time of 95 with
	/// S at 90 and A at 100 gives A, and any value above C's gives D.
	/// </summary>
	void Init(Statistics statistics, ScoreReference references)
    {
        // Calcul Clear Time Rank
        if (statistics._time <= references._sGrade._time)
        {
            clearTimeRank = Rank.S;
        }
        else if (statistics._time <= references._aGrade._time)
        {
            clearTimeRank = Rank.A;
        }
        else if (statistics._time <= references._bGrade._time)
        {
            clearTimeRank = Rank.B;
        }
        else if (statistics._time <= references._cGrade._time)
        {
            clearTimeRank = Rank.C;
        }
        else
        {
            clearTimeRank = Rank.D;
        }

        // Calcul Ko Rank
        if (statistics._KO <= references._sGrade._KO)
        {
            koRank = Rank.S;
        }
        else if (statistics._KO <= references._aGrade._KO)
        {
            koRank = Rank.A;
        }
        else if (statistics._KO <= references._bGrade._KO)
        {
            koRank = Rank.B;
        }
        else if (statistics._KO <= references._cGrade._KO)
        {
            koRank = Rank.C;
        }
        else
        {
            koRank = Rank.D;
        }

        // Calcul Hits Rank
        if (statistics._hits <= references._sGrade._hits)
        {
            hitsRank = Rank.S;
        }
        else if (statistics._hits <= references._aGrade._hits)
        {
            hitsRank = Rank.A;
        }
        else if (statistics._hits <= references._bGrade._hits)
        {
            hitsRank = Rank.B;
        }
        else if (statistics._hits <= references._cGrade._hits)
        {
            hitsRank = Rank.C;
        }
        else
        {
            hitsRank = Rank.D;
        }

        globalRank = GenerateGlobalRank();
    }

    /// <summary>
    /// These keys must match the ones the deserialization constructor reads.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("ClearTimeRank", clearTimeRank, typeof(Rank));
        info.AddValue("KoRank", koRank, typeof(Rank));
        info.AddValue("HitsRank", hitsRank, typeof(Rank));
        info.AddValue("GlobalRank", globalRank, typeof(Rank));
    }

    /// <summary>
    /// Sums the three grade values, which range from 0 to 30. A sum of 30 gives S, 25 to 29 gives
    /// A, 18 to 24 gives B, 17 gives C and anything lower gives D. Examples: S, S, A sums to 29 for
    /// A; B, B, C sums to 18 for B; C, C, C sums to 12 for D.
    /// </summary>
    private Rank GenerateGlobalRank()
    {
        int sum = (int)clearTimeRank + (int)koRank + (int)hitsRank;
        
        if (sum >= (int)Rank.S*3)
        {
            return Rank.S;
        }
        if (sum >= (int)Rank.A*3 - 2)
        {
            return Rank.A;
        }
        if (sum >= 18)
        {
            return Rank.B;
        }
        if (sum >= 17)
        {
            return Rank.C;
        }

        return Rank.D;

    }

    #region Static
    /// <summary>
    /// Takes the better grade of each field separately, so the result can mix two runs. Its global
    /// rank is the larger stored global rank, not one recomputed from the merged grades. Neither
    /// argument may be null.
    /// </summary>
    public static GameRanking BestOf(GameRanking A, GameRanking B)
    {
        GameRanking best = new GameRanking((Rank)Mathf.Max((int)A.clearTimeRank, (int)B.clearTimeRank),
            (Rank)Mathf.Max((int)A.koRank, (int)B.koRank),
            (Rank)Mathf.Max((int)A.hitsRank, (int)B.hitsRank),
            (Rank)Mathf.Max((int)A.globalRank, (int)B.globalRank));
        
        return best;
    }

    #endregion
}
