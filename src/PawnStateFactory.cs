/*
 * Declares static state shared by every part of this partial class: a string-keyed dictionary of
 * AIMoveClipInfos, two progress flags, and constant data-folder, file-name and key strings.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class PawnStateFactory
{
    public static bool prepareDictInfoDone;
    static Dictionary<string, AIMoveClipInfos> infoDict;
    static bool preloadingInfoDict;

    public static readonly string actionsFileFolder = "Data/";
    public static readonly string actionsFileName = "actions";
    public static readonly string charactersFileName = "characters";

    public static readonly string ACTIONS_KEY = "actions";
}
