/*
 * Holds one pattern's id, weight and gap-closer cost. It converts to and from a short JSON object
 * whose keys are "id", "we" and "gcc", using MiniJSON. Runtime-only fields are kept out of both
 * Unity serialization and that JSON.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PatternWeight
{
    public int patternId;
    public int patternWeight;
    /// <summary>
    /// Defaults to 1, matching the value the JSON constructor uses when "gcc" is absent.
    /// </summary>
    public int gapCloserCost = 1;

    /// <summary>
    /// Marked NonSerialized and left out of Serialize, so these fields come back as false and null
    /// after any load.
    /// </summary>
    [NonSerialized]
    public bool addedInChoice = false;
    [NonSerialized]
    public AIBehaviorPattern behaviorPattern;

    public PatternWeight(int id, int weight)
    {
        this.patternId = id;
        this.patternWeight = weight;
    }

    /// <summary>
    /// The JSON must be an object containing "id" and "we"; a missing key throws
    /// KeyNotFoundException. Older data without "gcc" gets a cost of 1.
    /// </summary>
    public PatternWeight(string serializedPW)
    {
        Dictionary<string, object> dict = (Dictionary<string, object>)MiniJSON.Json.Deserialize(serializedPW);
        patternId = Helper.GetInt(dict["id"]);
        patternWeight = Helper.GetInt(dict["we"]);
        gapCloserCost = dict.ContainsKey("gcc")?Helper.GetInt(dict["gcc"]):1;
    }
    /// <summary>
    /// Writes all three keys, so this output loads back through the string constructor with the
    /// same id, weight and cost.
    /// </summary>
    public string Serialize()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("id", patternId);
        dict.Add("we", patternWeight);
        dict.Add("gcc", gapCloserCost);
        return MiniJSON.Json.Serialize(dict);
    }

    public int GetBaseWeight()
    {
        return patternWeight;
    }

    public void SetWeight(int newWeight)
    {
        patternWeight = newWeight;
    }

    public override string ToString()
    {
        return "Pattern " + patternId + ": " + patternWeight;
    }
}

[Serializable]
public class PatternsWeightsList
{
    public List<PatternWeight> patternsWeights;
}
