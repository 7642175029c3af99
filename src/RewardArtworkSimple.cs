/*
 * Loads a reward artwork sprite from Resources, using a path built from difficulty, boss ID and
 * rank, and can unload it again. ArtworkInfos carries those three values; when none were given,
 * Default supplies them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArtworkInfos
{
    #region Param Infos
    public string _bossId;
    public GameDifficulty _difficulty;
    public GameRanking.Rank _rank;
    #endregion

    public static ArtworkInfos Default()
    {
        return new ArtworkInfos() { _bossId = "LAW", _difficulty = GameDifficulty.Medium, _rank = GameRanking.Rank.NONE };
    }
}

public class RewardArtworkSimple : MonoBehaviour {
    private const string folderPath = "Textures/Artworks/";

    #region Ids
    [SerializeField]
    private Image _img;
    private ArtworkInfos _infos;
    #endregion

    #region Properties
    private ArtworkInfos Infos
    {
        get { return _infos; }
        set { _infos = value; }
    }
    #endregion

    #region Artwork load / unload
    public void LoadArtwork(ArtworkInfos infos)
    {
        Infos = infos;
        LoadArtwork();
    }

    private void LoadArtwork()
    {
        if (_infos == null)
            Infos = ArtworkInfos.Default();

        var sprite = Resources.Load<Sprite>(SpritePath());
        _img.sprite = sprite;
    }

    private string SpritePath()
    {
        // For example, Hard, "LAW" and rank B give "Textures/Artworks/HRPM_LAW_SA", while Medium,
        // "LAW" and rank S give "Textures/Artworks/RPM_LAW".
        string basePath = folderPath + (_infos._difficulty == GameDifficulty.Hard ? "HRPM_" : "RPM_") + _infos._bossId + GetRankSuffix();
        return basePath;
    }

    private string GetRankSuffix()
    {
        // Each rank below S adds one more letter to the suffix. NONE gets the longest one, and S
        // or an unlisted value gets none.
        switch (_infos._rank)
        {
            case GameRanking.Rank.S:
                return string.Empty;
            case GameRanking.Rank.A:
                return "_S";
            case GameRanking.Rank.B:
                return "_SA";
            case GameRanking.Rank.C:
                return "_SAB";
            case GameRanking.Rank.D:
                return "_SABC";
            case GameRanking.Rank.NONE:
                return "_SABCD";
            default:
                return string.Empty;
        }
    }

    public void UnloadSprite()
    {
        // The sprite is taken off the Image before UnloadAsset, so the Image no longer refers to
        // the unloaded asset.
        Sprite artwork = _img.sprite;
        _img.sprite = null;
        Resources.UnloadAsset(artwork);
    }
    #endregion
}
