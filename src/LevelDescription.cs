/*
 * Holds one level's data as an asset: identifiers, scene name, starting state, which modes offer
 * it, presentation assets and optional resolution overrides for each console. BossResolution maps
 * a game state, or a phase number within a difficulty, to a render texture resolution. Its lookups
 * scan arrays in order and fall back to RenderTextureResolution.none when nothing matches.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class LevelDescription : ScriptableObject 
{
    /// <summary>
    /// Resolution overrides for one platform. The first matching entry wins, so a duplicated state
    /// or phase later in an array is never read.
    /// </summary>
    [Serializable]
    public class BossResolution
    {
        [Serializable]
        public class GameStateResolution
        {
            public GameState state;
            public RenderTextureResolution resolution;
        }

        [Serializable]
        public class PhaseResolution
        {
            public int phase;
            public RenderTextureResolution resolution;
        }

        public GameStateResolution[] gameStateResolutions;
        public PhaseResolution[] phaseResolutionsEasy;
        public PhaseResolution[] phaseResolutionsMedium;
        public PhaseResolution[] phaseResolutionsHard;

        /// <summary>
        /// Looks the state up linearly in gameStateResolutions. For example, with entries {Path,
        /// Arena}, asking for Arena returns the second entry's resolution.
        /// </summary>
        public RenderTextureResolution GetStateResolution(GameState state)
        {
            foreach (GameStateResolution res in gameStateResolutions)
            {
                if (res.state == state)
                    return res.resolution;
            }
            return RenderTextureResolution.none;
        }

        /// <summary>
        /// Sends the lookup to the array for the given difficulty. Any difficulty other than Easy,
        /// Medium or Hard gets none.
        /// </summary>
        public RenderTextureResolution GetPhaseResolution(GameDifficulty difficulty, int phase)
        {
            switch (difficulty)
            {
                case GameDifficulty.Easy:
                    return GetPhaseResolutionInDifficulty(phaseResolutionsEasy, phase);
                case GameDifficulty.Medium:
                    return GetPhaseResolutionInDifficulty(phaseResolutionsMedium, phase);
                case GameDifficulty.Hard:
                    return GetPhaseResolutionInDifficulty(phaseResolutionsHard, phase);
            }
            return RenderTextureResolution.none;
        }

        /// <summary>
        /// Matches on the stored phase number, not on the array position. An entry with phase 3 at
        /// index 0 answers phase 3.
        /// </summary>
        RenderTextureResolution GetPhaseResolutionInDifficulty(PhaseResolution[] phaseResolutions, int phase)
        {
            foreach (PhaseResolution res in phaseResolutions)
            {
                if (res.phase == phase)
                    return res.resolution;
            }
            return RenderTextureResolution.none;
        }
    }

    //----------------------------------------------------------------------------------
    // VARIABLES
    //----------------------------------------------------------------------------------
    // Each new level must be created with a default state for all this variable
    public string           ID;
    public string           NAME_ID;
    public string           _sceneName;
    /// <summary>
    /// New levels start in the Path state and are offered in both practice and speedrun unless the
    /// asset says otherwise.
    /// </summary>
    public GameState        startGameState = GameState.Path;
    public bool             _practiceAvailable = true;
    public bool             _speedrunAvailable = true  ;

    //Level Interface variables
    [Header("Visual Variables")]

    [FormerlySerializedAs("_vignette")]
    public Sprite           _vignettePractice;
    public Sprite           _vignetteLoadGame;
    public AkEventReference _voiceTitle;
    public AkEventReference _voiceGameOver;
    public AkEventReference _musicTitle;

    public LevelDioramaData dioramaData;
    public string           _artistId;

    public bool             useCustomFloorReticleColor;
    public Color            customFloorReticleColor = Color.yellow;
    /// <summary>
    /// Per-console resolution tables. They are picked by platform outside this class.
    /// </summary>
    public BossResolution   customResolutionsPS4;
    public BossResolution   customResolutionsXboxOne;
    

}
