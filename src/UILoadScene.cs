/*
 * A loading screen that forwards GlobalGameManager's progress and loading state to UnityEvents
 * bound in the inspector. It survives scene loads and removes itself once the level is ready.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Concrete serializable subclasses let the generic UnityEvents appear in the inspector.
/// </summary>
[Serializable]
public class UnityFloatEvent : UnityEngine.Events.UnityEvent<float> {}

[Serializable]
public class UnityStringEvent : UnityEngine.Events.UnityEvent<string> {}

public class UILoadScene : MonoBehaviour
{
    public UnityFloatEvent LoadingProgress;
    public UnityStringEvent NewState;

    private static event Action<string> StartLoading;
    private static event Action<string> FinishLoading;

    private void Awake()
    {
        UnitySingleton<GlobalGameManager>.Instance.LoadingStateChanged += OnLoadingStateChanged;

        // Sends the current state once so listeners start with the right value.
        NewState.Invoke(UnitySingleton<GlobalGameManager>.Instance.LoadingState.ToString());
    }

    private void OnDestroy()
    {
        UnitySingleton<GlobalGameManager>.Instance.LoadingStateChanged -= OnLoadingStateChanged;
    }
    
    private void Start()
    {
        // Kept across scene loads so the loading UI stays up during the load.
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        LoadingProgress.Invoke(UnitySingleton<GlobalGameManager>.Instance.LoadingPercent());
    }

    private void OnLoadingStateChanged(LoadingState previousState, LoadingState nextState)
    {
        if (nextState == LoadingState.LevelReady)
        {
            // Destroy takes effect later in the frame, so the final state is still sent below.
            Destroy(gameObject);
        }
        NewState.Invoke(nextState.ToString());
    }
}
