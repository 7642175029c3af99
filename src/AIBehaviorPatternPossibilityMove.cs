/*
 * Describes one AI move option that can chain to a fallback move, so a single entry can resolve to
 * different moves at run time. The dictionary constructor and Serialize read and write the same
 * short keys, recursing through the linked move. GetMove walks that chain: a Simple move returns
 * itself, a conditional move returns itself only when its conditions hold, and a probability move
 * rolls against moveProbability. ResetTimers and OnPlayed forward to this move's own conditions
 * only, not to the linked move.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AIBehaviorPatternPossibilityMove
{
	public enum EMoveType
	{
		Simple,
		Conditionnal,
		Probability
	}

	public static string CHARACTER_SPECIFIC_MOTHERSHIP_ONLY_LEFT_HAND = "olh";

	public static string CHARACTER_SPECIFIC_MOTHERSHIP_ONLY_RIGHT_HAND = "orh";

	public static string CHARACTER_SPECIFIC_MOTHERSHIP_BOTH_HANDS = "bh";

	public static string CHARACTER_SPECIFIC_MOTHERSHIP_EXTENDED_COLLIDERS = "exc";

	public static string CHARACTER_SPECIFIC_MOTHERSHIP_MANUAL_HEAD = "mh";

	public EMoveType moveType;

	public string moveName;

	public bool isGrab;

	public GrabSequenceId grabSequenceId;

	public float preparationSpeedMod = 1f;

	public float recoverSpeedMod = 1f;

	/// <summary>
	/// Read only for the Probability type and compared against a roll in the range 0 to 1, so 1 or
	/// more always keeps this move.
	/// </summary>
	public float moveProbability = 1f;

	public Dictionary<string, object> characterSpecificSettings;

	public AIBehaviorPatternPossibilityMove linkedMove;

	public List<AIAttackPatternStartCondition> moveConditions;

	/// <summary>
	/// Builds a Simple move with no linked move and empty settings and conditions.
	/// </summary>
	public AIBehaviorPatternPossibilityMove(string _moveName)
	{
		this.moveType = AIBehaviorPatternPossibilityMove.EMoveType.Simple;
		this.linkedMove = null;
		this.moveName = _moveName;
		this.characterSpecificSettings = new Dictionary<string, object>();
		this.moveConditions = new List<AIAttackPatternStartCondition>();
	}

	/// <summary>
	/// The "mt" and "mn" keys are required; a missing one makes the Dictionary indexer throw.
	/// Optional keys that are absent leave the field defaults, such as speed mods of 1 and isGrab
	/// false.
	/// </summary>
	public AIBehaviorPatternPossibilityMove(Dictionary<string, object> moveDict)
	{
		this.moveType = (EMoveType)Helper.GetInt(moveDict["mt"]);
		this.moveName = (string)moveDict["mn"];
		if (moveDict.ContainsKey("grab"))
		{
			this.isGrab = Helper.GetBool(moveDict["grab"]);
		}
		if (moveDict.ContainsKey("grabId"))
		{
			this.grabSequenceId = (GrabSequenceId)Helper.GetInt(moveDict["grabId"]);
		}
		if (moveDict.ContainsKey("recS"))
		{
			this.recoverSpeedMod = Helper.GetFloat(moveDict["recS"]);
		}
		if (moveDict.ContainsKey("prepS"))
		{
			this.preparationSpeedMod = Helper.GetFloat(moveDict["prepS"]);
		}
		if (moveDict.ContainsKey("css"))
		{
			this.characterSpecificSettings = (Dictionary<string, object>)moveDict["css"];
		}
		else
		{
			this.characterSpecificSettings = new Dictionary<string, object>();
		}
		this.moveConditions = new List<AIAttackPatternStartCondition>();
		// The linked move and type-specific data are parsed only for non-Simple moves; "lm" is
		// parsed recursively with this same constructor.
		if (this.moveType != AIBehaviorPatternPossibilityMove.EMoveType.Simple)
		{
			if (moveDict.ContainsKey("lm"))
			{
				this.linkedMove = new AIBehaviorPatternPossibilityMove((Dictionary<string, object>)moveDict["lm"]);
			}
			if (this.moveType == AIBehaviorPatternPossibilityMove.EMoveType.Probability)
			{
				// "mp" is required for the Probability type.
				this.moveProbability = Helper.GetFloat(moveDict["mp"]);
			}
			else if (this.moveType == AIBehaviorPatternPossibilityMove.EMoveType.Conditionnal && moveDict.ContainsKey("sc"))
			{
				List<object> list = (List<object>)moveDict["sc"];
				for (int i = 0; i < list.Count; i++)
				{
					object obj = list[i];
					// Each condition arrives as a string and is initialised before it is stored.
					AIAttackPatternStartCondition item = new AIAttackPatternStartCondition((string)obj);
					item.Init();
					this.moveConditions.Add(item);
				}
			}
		}
	}

	/// <summary>
	/// Grab and speed fields are always written; "css" is left out when empty, which the
	/// constructor reads back as an empty dictionary.
	/// </summary>
	public Dictionary<string, object> Serialize()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add("mt", (int)this.moveType);
		dictionary.Add("mn", this.moveName);
		dictionary.Add("grab", this.isGrab);
		dictionary.Add("grabId", (int)this.grabSequenceId);
		dictionary.Add("recS", this.recoverSpeedMod);
		dictionary.Add("prepS", this.preparationSpeedMod);
		if (this.characterSpecificSettings.Count > 0)
		{
			dictionary.Add("css", this.characterSpecificSettings);
		}
		if (this.moveType != AIBehaviorPatternPossibilityMove.EMoveType.Simple)
		{
			if (this.linkedMove != null)
			{
				dictionary.Add("lm", this.linkedMove.Serialize());
			}
			if (this.moveType == AIBehaviorPatternPossibilityMove.EMoveType.Probability)
			{
				dictionary.Add("mp", this.moveProbability);
			}
			else if (this.moveType == AIBehaviorPatternPossibilityMove.EMoveType.Conditionnal)
			{
				// Conditions are written back as strings, the same form the constructor parses.
				List<string> list = new List<string>();
				foreach (AIAttackPatternStartCondition aiattackPatternStartCondition in this.moveConditions)
				{
					list.Add(aiattackPatternStartCondition.Serialize());
				}
				dictionary.Add("sc", list);
			}
		}
		return dictionary;
	}

	public void ResetTimers()
	{
		for (int i = 0; i < this.moveConditions.Count; i++)
		{
			this.moveConditions[i].ResetTimers();
		}
	}

	public void OnPlayed()
	{
		for (int i = 0; i < this.moveConditions.Count; i++)
		{
			this.moveConditions[i].OnPlayed();
		}
	}

	public AIBehaviorPatternPossibilityMove GetMove(AIPawnController aiPawnController)
	{
		switch (this.moveType)
		{
		case AIBehaviorPatternPossibilityMove.EMoveType.Simple:
			return this;
		case AIBehaviorPatternPossibilityMove.EMoveType.Conditionnal:
			// Every condition must pass; the first failing one hands off to the linked move, or
			// yields null without one. An empty list returns this move.
			for (int i = 0; i < this.moveConditions.Count; i++)
			{
				if (!this.moveConditions[i].IsValid(aiPawnController))
				{
					return (this.linkedMove == null) ? null : this.linkedMove.GetMove(aiPawnController);
				}
			}
			return this;
		case AIBehaviorPatternPossibilityMove.EMoveType.Probability:
			// With moveProbability 0.3, a roll of 0.7 moves on to the linked move and a roll of
			// 0.2 keeps this one. Without a linked move, this move is returned whatever the roll.
			if ((double)global::UnityEngine.Random.Range(0f, 1f) <= (double)this.moveProbability || this.linkedMove == null)
			{
				return this;
			}
			return (this.linkedMove == null) ? null : this.linkedMove.GetMove(aiPawnController);
		default:
			return this;
		}
	}

	/// <summary>
	/// A missing key reads as false.
	/// </summary>
	public bool GetCharacterSpecificSetting(string settingKey)
	{
		return this.characterSpecificSettings.ContainsKey(settingKey) && Helper.GetBool(this.characterSpecificSettings[settingKey]);
	}
}
