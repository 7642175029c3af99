using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class IGSBossSetupSettings : ScriptableObject
{
    public string bossName;
    public GameObject bossPrefab;
    public RuntimeAnimatorController bossAnimator;
    public RuntimeAnimatorController mcAnimator;
    public RuntimeAnimatorController camAnimator;

    // grab
    public List<GrabSequenceId> grabEnums;
    public List<IGSGrabAnimSetup> grabAnimSettings;
    public List<IngameSequenceProperties> grabPropertiesList;

    // melee
    public List<MeleeSequenceId> meleeEnums;
    public List<IngameSequenceProperties> meleePropertiesList;

    // phase change
    public List<PhaseChangeSequenceId> phaseChangeEnums;
    public List<IngameSequenceProperties> phaseChangePropertiesList;

    // game over
    public List<GameOverSequenceId> gameOverEnums;
    public List<IngameSequenceProperties> gameOverPropertiesList;

    public void Refresh()
    {
        int grabEnumsCount = 0;
        // grabs
        if (Helper.GetEnumsForTypeAndBoss(bossName, ref grabEnums))
            grabEnumsCount = grabEnums.Count;

        if (grabAnimSettings == null)
            grabAnimSettings = new List<IGSGrabAnimSetup>();

        if (grabPropertiesList == null)
            grabPropertiesList = new List<IngameSequenceProperties>();

        Resize(grabAnimSettings, grabEnumsCount);
        Resize(grabPropertiesList, grabEnumsCount);

        if (meleePropertiesList == null)
            meleePropertiesList = new List<IngameSequenceProperties>();
        if (phaseChangePropertiesList == null)
            phaseChangePropertiesList = new List<IngameSequenceProperties>();
        if (gameOverPropertiesList == null)
            gameOverPropertiesList = new List<IngameSequenceProperties>();

        RefreshSequence(bossName, ref meleeEnums, meleePropertiesList);
        RefreshSequence(bossName, ref phaseChangeEnums, phaseChangePropertiesList);
        RefreshSequence(bossName, ref gameOverEnums, gameOverPropertiesList);
    }

    void RefreshSequence<TEnum>(string _bossName, ref List<TEnum> enums, List<IngameSequenceProperties> propsList) where TEnum : struct, IConvertible
    {
        int enumsCount = 0;
        if (Helper.GetEnumsForTypeAndBoss(bossName, ref enums))
            enumsCount = enums.Count;
        Resize(propsList, enumsCount);
    }

    public void Resize<T>(List<T> list, int sz, T c = default( T))
    {
        int cur = list.Count;
        if (sz < cur)
            list.RemoveRange(sz, cur - sz);
        else if (sz > cur)
            list.AddRange(Enumerable.Repeat(c, sz - cur));
    }

    public IGSGrabAnimSetup GetGrabAnimSetup(GrabSequenceId grabId)
    {
        for (int i = 0; i < grabEnums.Count; ++i)
        {
            if (grabEnums[i] == grabId && grabAnimSettings.Count > i)
            {
                return grabAnimSettings[i];
            }
        }
        return null;
    }

    public void ReplaceGrabAnimSetup(GrabSequenceId grabId, IGSGrabAnimSetup grabAnimSetup)
    {
        for (int i = 0; i < grabEnums.Count; ++i)
        {
            if (grabEnums[i] == grabId && grabAnimSettings.Count > i)
            {
                grabAnimSettings[i] = grabAnimSetup;
                return;
            }
        }
    }

    public IngameSequenceProperties GetIGSProperties<TEnum>(TEnum enumId, 
                                                            List<TEnum> enumList, 
                                                            List<IngameSequenceProperties> igsPropsList) where TEnum : struct, IConvertible
    {
        for (int i = 0; i < enumList.Count; ++i)
        {
            if (enumList[i].Equals(enumId) && igsPropsList.Count > i)
            {
                return igsPropsList[i];
            }
        }
        return null;
    }

    public void ReplaceIGSProperties<TEnum>(TEnum enumId,
                                                            List<TEnum> enumList,
                                                            List<IngameSequenceProperties> igsPropsList,
                                                            IngameSequenceProperties newProps)
    {
        for (int i = 0; i < enumList.Count; ++i)
        {
            if (enumList[i].Equals(enumId) && igsPropsList.Count > i)
            {
                igsPropsList[i] = newProps;
                return;
            }
        }
        igsPropsList.Add(newProps); // if not found just add
    }
}
