/*
 * Turns a set of scene objects on or off, and applies this component's skybox, ambient and
 * reflection settings, depending on whether the level stored in the selected game slot is one of
 * the configured level IDs. Once the global game manager reports ready, it checks the current slot
 * and then checks again on each slot selection, unsubscribing when destroyed.
 */
using UnityEngine;

public class SelectSlotHandler : MonoBehaviour
{
    [SerializeField] string[] _slotLevelIDs;

    [SerializeField] GameObject[] _toActivates;

    [SerializeField] Material _skybox;

    [Range(0, 8)]
    [SerializeField] float _ambiantIntensity = 1;

    [SerializeField][Range(0, 1)] float _reflectionIntensity = 1;
    [SerializeField][Range(1, 5)]int _reflectionBounces = 1;

    private void Awake()
    {
        UnitySingleton<GlobalGameManager>.Instance.GlobalGameManagerReady(OnGlobalGameManagerReady);
    }

    void OnGlobalGameManagerReady()
    {
        UnitySingleton<GlobalGameManager>.Instance.OnSlotSelected += CheckCurrentId;
        CheckCurrentId(UnitySingleton<GlobalGameManager>.Instance.GlobalGameData._currentGameSlot);
    }

    void OnDestroy()
    {
        if(UnitySingleton<GlobalGameManager>.IsAvailable()) UnitySingleton<GlobalGameManager>.Instance.OnSlotSelected -= CheckCurrentId;
    }

    void CheckCurrentId(int id)
    {
        var slotData = UnitySingleton<GlobalGameManager>.Instance.GetGameSlot(id);

        string idLevel = slotData._gameData._currentLevel;
        // A null or empty current level counts as "LAW", so a fresh slot matches whenever "LAW" is
        // in _slotLevelIDs.
        if (string.IsNullOrEmpty(idLevel)) idLevel = "LAW";

        bool isValid = System.Array.Exists(_slotLevelIDs, val => val == idLevel);

        // Render settings are applied only on a match; on no match they are left as they are,
        // while the objects below are still turned off.
        if (isValid)
        {
            RenderSettings.skybox = _skybox;
            RenderSettings.ambientIntensity = _ambiantIntensity;
            RenderSettings.reflectionIntensity = _reflectionIntensity;
            RenderSettings.reflectionBounces = _reflectionBounces;
        }

        foreach(var o in _toActivates)
        {
            o.SetActive(isValid);
        }
    }
}
