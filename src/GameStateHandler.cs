/*
 * Turns the direct children of this object on or off as the game state changes, so the group is
 * live only in one chosen state, or in every other state when exclude is set. Awake subscribes to
 * the pre-change event and OnDestroy unsubscribes. Start applies the current GameManager state
 * once, unless Helper.IsGameInMainMenu reports true; in that case it logs an error and disables
 * the component. When the children are turned on, the first child with a cutscene trigger but no
 * IGSCutsceneHandler is turned on only after all its siblings.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class GameStateHandler : MonoBehaviour
{
    //----------------------------------------------------------------------------------
    // Variables
    //----------------------------------------------------------------------------------
    public GameState    activeGameState;
    /// <summary>
    /// Inverts the match: when true, the children are live in every state except activeGameState.
    /// </summary>
    public bool         exclude;

    //----------------------------------------------------------------------------------
    // Functions
    //----------------------------------------------------------------------------------
    void Awake()
    {
        // The handler is registered in Awake, so it stays registered while the component is
        // disabled and only OnDestroy removes it.
        GameEventManager.OnPreChangeGameState += OnPreChangeGameState;
    }

    void Start()
    {
        if(Helper.IsGameInMainMenu())
        {
            Debug.LogError("GameStateHandler used in MainMenu, please reprot this issue!");

            Transform currentTransform = transform;
            DebugTransform(currentTransform);

            enabled = false;
           return;
        }

        // Passing None as the previous state reuses the event handler to match the state that is
        // already current when the scene starts.
        OnPreChangeGameState(GameState.None, UnitySingleton<GameManager>.Instance.gameState);
    }

    void DebugTransform(Transform t)
    {
        if(t != null)
        {
            DebugTransform(t.parent);

        }

    }

    void OnDestroy()
    {
        GameEventManager.OnPreChangeGameState -= OnPreChangeGameState;
    }
    
    void OnPreChangeGameState(GameState previousGameState, GameState nextGameState)
    {
        // The result is an exclusive-or of the match and the exclude flag. With exclude false and
        // activeGameState Arena, the state Arena turns the children on. With exclude true, Arena
        // turns them off and any other state turns them on.
        if((nextGameState == activeGameState) != exclude)
        {
            SetAllChildrenActive(true);
        }
        else
        {
            // If no scene is loaded, only cameras are set inactive, outside exclude mode only
            SetAllChildrenActive(false, nextGameState == GameState.None && !exclude);
        }
    }

    /// <summary>
    /// When activating, a child found by the cutscene search is held back from the loop. The final
    /// block turns it on, so it wakes after every sibling. When deactivating with onlyCamera set,
    /// children without a Camera are left untouched.
    /// </summary>
    void SetAllChildrenActive(bool active, bool onlyCamera = false)
    {
        CinemaDirector.CutsceneTrigger cutsceneTrigger = null;
        Transform heldBackChild = null;
        foreach (Transform t in transform)
        {
            bool isUnauthorized = false;
            // The search stops once a held-back child is found. If a trigger's child also has an
            // IGSCutsceneHandler, that child is turned on normally and the search goes on.
            if (active && cutsceneTrigger == null)
            {
                cutsceneTrigger = Helper.FindComponent(t.gameObject, typeof(CinemaDirector.CutsceneTrigger), true) as CinemaDirector.CutsceneTrigger;
                if (cutsceneTrigger)
                {
                    IGSCutsceneHandler igsCutsceneTrigger = Helper.FindComponent(t.gameObject, typeof(IGSCutsceneHandler), true) as IGSCutsceneHandler;
                    if (igsCutsceneTrigger == null)
                    {
                        isUnauthorized = true;
                        heldBackChild = t;
                    }
                    else
                        cutsceneTrigger = null;
                }
            }
            else if (!active && onlyCamera)
            {
                isUnauthorized = (t.gameObject.GetComponent<Camera>() == null);
            }
            if(!isUnauthorized)
                t.gameObject.SetActive(active);
        }

        // cutsceneTrigger is still set only when a held-back child was found, so heldBackChild is
        // not null here.
        if(active && cutsceneTrigger)
        {
            heldBackChild.gameObject.SetActive(true);
        }
    }
}
