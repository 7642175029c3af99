/*
 * Converts an AI move between a string-keyed dictionary and typed fields plus a list of
 * AIMoveClipInfos, in both directions. The dictionary constructor fills optional scalar keys with
 * defaults, then builds one clip info per entry of a required anims list. Serialize writes the
 * same keys back and hands each clip to its own Serialize.
 */
using System.Collections.Generic;

public class AIMove
{
    public static readonly string ACTION_NAME_KEY = "action_name";

    public static readonly string IS_SPECIAL_PATTERN_KEY = "special_pattern";

    public static readonly string SUBSTATEMACHINE_NAME_KEY = "substatemachine";

    public static readonly string ANIMS_LIST_KEY = "anims";

    public static readonly string INFO_DICT_KEY = "info";

    public static readonly string STANCE_KEY = "stance";

    public static readonly string CATEGORY_KEY = "cat";

    public string actionName;

    public int category;

    public int stance;

    public string substateMachineName;

    public List<AIMoveClipInfos> clipsInfos;

    /// <summary>
    /// Starts with an empty clip list; the string fields stay null and the numbers stay 0.
    /// </summary>
    public AIMove()
    {
        this.clipsInfos = new List<AIMoveClipInfos>();
    }

    public AIMove(Dictionary<string, object> moveDict)
    {
        // A missing action name or substate machine name becomes an empty string, and a missing
        // stance or category becomes 0.
        this.actionName = ((!moveDict.ContainsKey(AIMove.ACTION_NAME_KEY)) ? string.Empty : ((string)moveDict[AIMove.ACTION_NAME_KEY]));
        this.stance = ((!moveDict.ContainsKey(AIMove.STANCE_KEY)) ? 0 : Helper.GetInt(moveDict[AIMove.STANCE_KEY]));
        this.category = ((!moveDict.ContainsKey(AIMove.CATEGORY_KEY)) ? 0 : Helper.GetInt(moveDict[AIMove.CATEGORY_KEY]));
        this.substateMachineName = ((!moveDict.ContainsKey(AIMove.SUBSTATEMACHINE_NAME_KEY)) ? string.Empty : ((string)moveDict[AIMove.SUBSTATEMACHINE_NAME_KEY]));
        this.clipsInfos = new List<AIMoveClipInfos>();
        // Unlike the other keys, anims is required: a missing key throws KeyNotFoundException, and
        // a value that is not a List<object> fails the cast.
        List<object> list = (List<object>)moveDict[AIMove.ANIMS_LIST_KEY];
        foreach (object current in list)
        {
            Dictionary<string, object> dictionary = (Dictionary<string, object>)current;
            // When an entry nests its data under info, the entry's anim id is added to that nested
            // dictionary in place. Add throws ArgumentException if info already holds that key.
            if (dictionary.ContainsKey(AIMove.INFO_DICT_KEY))
            {
                Dictionary<string, object> dictionary2 = (Dictionary<string, object>)dictionary[AIMove.INFO_DICT_KEY];
                string value = (string)dictionary[AIMoveClipInfos.ANIM_ID_KEY];
                dictionary2.Add(AIMoveClipInfos.ANIM_ID_KEY, value);
                this.clipsInfos.Add(new AIMoveClipInfos(dictionary2, null));
            }
            else
            {
                this.clipsInfos.Add(new AIMoveClipInfos(dictionary, null));
            }
        }
    }

    /// <summary>
    /// Every field is written, empty strings and zeros included, so the output always carries all
    /// five keys.
    /// </summary>
    public Dictionary<string, object> Serialize()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add(AIMove.ACTION_NAME_KEY, this.actionName);
        dictionary.Add(AIMove.STANCE_KEY, this.stance);
        dictionary.Add(AIMove.CATEGORY_KEY, this.category);
        dictionary.Add(AIMove.SUBSTATEMACHINE_NAME_KEY, this.substateMachineName);
        List<object> list = new List<object>();
        foreach (AIMoveClipInfos current in this.clipsInfos)
        {
            list.Add(current.Serialize(null));
        }
        dictionary.Add(AIMove.ANIMS_LIST_KEY, list);
        return dictionary;
    }
}
