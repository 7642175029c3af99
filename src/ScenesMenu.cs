using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

using System;

using System.Linq;
using UnityEngine.UI;

public class ScenesMenu : MonoBehaviour
{
    public RectTransform buttonsParent;
    public GameObject buttonPrefab;

    public Button[] sceneButtons;

    public EventSystem eventSystem;

    readonly string[] slashSeparator = new string[] { "/" };

    #region MonoBehaviour
    /// <summary>
    /// Called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        GenerateMenu(CleanScenesList(BuildVersion.GetInstance().scenesList));

        if (sceneButtons.Length > 0)
        {
            for (int i = 0; i < sceneButtons.Length; i++)
            {
                string capturedPath = sceneButtons[i].GetComponentInChildren<Text>().text;

                sceneButtons[i].onClick.RemoveAllListeners();
                sceneButtons[i].onClick.AddListener(() => { HandleSceneButtonClick(capturedPath); });
            }
        }
    }

    void OnEnable()
    {
        UnitySingleton<GlobalGameManager>.Instance.SelectGameSlot(null);
        StartCoroutine(DelaySelection());
    }

    private IEnumerator DelaySelection()
    {
        yield return new WaitForSeconds(0.5f);
        eventSystem.SetSelectedGameObject(sceneButtons[0].gameObject);
    }
    #endregion

    private string[] CleanScenesList(List<string> scenesList)
    {
        scenesList.RemoveAll(scene => { return scene.Contains("ScenesMenu") || scene.Contains("LoadingScene") || scene.Contains("EndScreen") || scene.Contains("Diorama"); });
        return scenesList.ToArray();
    }

    public void GenerateMenu(string[] scenesPaths)
    {
        ClearMenu();

        if (scenesPaths.Length > 0)
        {
            sceneButtons = new Button[scenesPaths.Length];
            for (int i = 0; i < scenesPaths.Length; i++)
            {
                sceneButtons[i] = Instantiate(buttonPrefab).GetComponent<Button>();
                sceneButtons[i].transform.SetParent(buttonsParent);
                sceneButtons[i].transform.localScale = Vector3.one;
                sceneButtons[i].transform.localPosition = Vector3.one;
                sceneButtons[i].transform.localRotation = Quaternion.identity;

                var splitScenePath = scenesPaths[i].Split(slashSeparator, StringSplitOptions.None);
                var sceneName = splitScenePath.Last().Remove(splitScenePath.Last().Length - 6, 6);

                sceneButtons[i].GetComponentInChildren<Text>().text = sceneName;
            }
        }
    }

    private void ClearMenu()
    {
        for (int i = 0; i < sceneButtons.Length; i++)
            Destroy(sceneButtons[i].gameObject);

        sceneButtons = new Button[] { };
    }

    public void HandleSceneButtonClick(string scene)
    {
        UnitySingleton<GlobalGameManager>.Instance.LoadTestLevel(scene);
    }

    public void ExitGame()
    {
        #if UNITY_EDITOR
            UnityEditor.EditorApplication.isPlaying = false;
        #else
             Application.Quit();
        #endif
    }
}
