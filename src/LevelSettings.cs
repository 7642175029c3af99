/*
 * Unity component whose only content is one public LevelSettingsScriptableObject reference.
 */
using UnityEngine;

public class LevelSettings : MonoBehaviour
{
    public LevelSettingsScriptableObject levelSettings;
}
