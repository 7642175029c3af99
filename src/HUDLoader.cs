using UnityEngine;
using UnityEngine.SceneManagement;

// Loads the "InGameUI" scene additively when the pause menu is not available yet
public class HUDLoader : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (!UnitySingleton<PauseMenu>.IsAvailable())
        {
            // Additive keeps the current level loaded alongside the UI scene.
            SceneManager.LoadScene("InGameUI", LoadSceneMode.Additive);
        }
    }
}
