/*
 * Describes one way to carry out a pattern: a stance requirement, start conditions, an ordered
 * list of moves and grab details. The owning pattern asks IsValid before choosing it, forwards
 * play notifications and timer resets to its conditions and moves, and stores it as the JSON
 * string that Serialize produces.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class AIBehaviorPatternPossibility
{
    public List<AIAttackPatternStartCondition> startConditions;

    public bool isGrab;
    public GrabSequenceId grabSequenceId;
    public List<AIBehaviorPatternPossibilityMove> moves;

    public int stance;

    public AIBehaviorPatternPossibility()
    {
        moves = new List<AIBehaviorPatternPossibilityMove>();
        startConditions = new List<AIAttackPatternStartCondition>();
    }
    /// <summary>
    /// Parses the MiniJSON form; missing sc, umoves or moves keys leave empty lists, and a missing
    /// stance means 0. Each start condition is initialised right after it is added.
    /// </summary>
    public AIBehaviorPatternPossibility(string serializedAttackPattern)
    {
        Dictionary<string, object> dataDictionary = (Dictionary<string, object>)MiniJSON.Json.Deserialize(serializedAttackPattern);

        startConditions = new List<AIAttackPatternStartCondition>();
        if (dataDictionary.ContainsKey("sc"))
        {
            List<object> dataList = (List<object>)dataDictionary["sc"];
            foreach (string data in dataList)
            {
                AIAttackPatternStartCondition condition = new AIAttackPatternStartCondition(data);
                startConditions.Add(condition);
                condition.Init();
            }
        }
        if (dataDictionary.ContainsKey("grab"))
        {
            isGrab = Helper.GetBool(dataDictionary["grab"]);
        }
        if (dataDictionary.ContainsKey("grabId"))
        {
            grabSequenceId = (GrabSequenceId)Helper.GetInt(dataDictionary["grabId"]);
        }

        moves = new List<AIBehaviorPatternPossibilityMove>();
        // The umoves form holds each move as a parsed object and takes precedence, while the moves
        // form holds each move as its own JSON string. Serialize writes only umoves.
        if (dataDictionary.ContainsKey("umoves"))
        {
            List<object> movesList = (List<object>)dataDictionary["umoves"];
            foreach (Dictionary<string, object> data in movesList)
            {
                moves.Add(new AIBehaviorPatternPossibilityMove(data));
            }
        }
        else if (dataDictionary.ContainsKey("moves"))
        {
            List<object> movesList = (List<object>)dataDictionary["moves"];
            foreach (string data in movesList)
            {
                moves.Add(new AIBehaviorPatternPossibilityMove(data));
            }
        }

        if (dataDictionary.ContainsKey("stance"))
        {
            stance = Helper.GetInt(dataDictionary["stance"]);
        }
        else
        {
            stance = 0;
        }
    }

    /// <summary>
    /// Start conditions, grab data and stance are written in every case, so a reload restores each
    /// field the constructor reads.
    /// </summary>
    public string Serialize()
    {
        Dictionary<string, object> dataDictionary = new Dictionary<string, object>();

        List<string> startConditionsDataList = new List<string>();
        foreach (AIAttackPatternStartCondition startCondition in startConditions)
        {
            startConditionsDataList.Add(startCondition.Serialize());
        }
        dataDictionary.Add("sc", startConditionsDataList);

        dataDictionary.Add("grab", isGrab);
        dataDictionary.Add("grabId", (int)grabSequenceId);

        List<object> movesDataList = new List<object>();
        foreach (AIBehaviorPatternPossibilityMove move in moves)
        {
            movesDataList.Add(move.Serialize());
        }
        dataDictionary.Add("umoves", movesDataList);

        dataDictionary.Add("stance", stance);
        return MiniJSON.Json.Serialize(dataDictionary);
    }

    public void ResetTimers()
    {
        for (int i = 0; i < startConditions.Count; i++)
        {
            startConditions[i].ResetTimers();
        }
        for (int i = 0; i < moves.Count; i++)
        {
            moves[i].ResetTimers();
        }
    }

    /// <summary>
    /// OnPlayed reaches only the chosen possibility, while OnPatternPlayed is sent to every
    /// possibility of the pattern.
    /// </summary>
    public void OnPlayed()
    {
        for (int i = 0; i < startConditions.Count; i++)
        {
            startConditions[i].OnPlayed();
        }
    }

    public void OnPatternPlayed()
    {
        for (int i = 0; i < startConditions.Count; i++)
        {
            startConditions[i].OnPatternPlayed();
        }
    }

    /// <summary>
    /// Stance 0 accepts any controller stance; otherwise the stances must match exactly and every
    /// start condition must pass, stopping at the first failure. A matching stance with no
    /// conditions is valid.
    /// </summary>
    public bool IsValid(AIPawnController aiPawnController)
    {
        if (stance != 0 && aiPawnController.currentStance != stance)
        {
            return false;
        }
        for (int i = 0; i < startConditions.Count; i++)
        {
            if (!startConditions[i].IsValid(aiPawnController))
            {
                return false;
            }
        }
        return true;
    }
}
