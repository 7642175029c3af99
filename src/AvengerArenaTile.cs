/*
 * A floor tile that is raised or dropped through its child animators and its collider.
 * WarnAndDeactivate shows a warning child and Update drops the tile once warningDuration has
 * passed. UpdateTilesForPattern decides, from two bit masks set per tile, whether a pattern start
 * or end raises the tile or warns it first.
 */
using UnityEngine;
using UnityEngine.AI;

public class AvengerArenaTile : MonoBehaviour
{
    public enum EAvengerTileRing
    {
        Center = 0,
        Inner = 1,
        Middle = 2,
        Outer = 3
    }

    [System.Flags]
    public enum EAvengerTilesPattern
    {
        None = 0,
        Pattern1 = 1,
        Pattern2 = 2,
        Pattern3 = 4,
        Pattern4 = 8,
    }

    public const float warningDuration = 3f;

    public EAvengerTileRing ring;
    [BitMask(typeof(EAvengerTilesPattern))]
    public EAvengerTilesPattern activatedOnPatterns;
    [BitMask(typeof(EAvengerTilesPattern))]
    public EAvengerTilesPattern deactivatedOnPatterns;

    private Animator[] tilesAnimator;
    private Collider tileCollider;
    private GameObject aboutToFallWarning;

    /// <summary>
    /// Time.time at which the warned tile drops; -1 means no warning is pending.
    /// </summary>
    private float warningEndDate = -1f;

    private void Awake()
    {
        tilesAnimator = GetComponentsInChildren<Animator>();
        tileCollider = GetComponentInChildren<Collider>();

        // the warning mesh is the child that has no animator & has no collider
        for(int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            // The warning object is the first child that is neither the collider's object nor an
            // animator's object; without such a child, the SetActive below throws.
            if(child == tileCollider.gameObject)
            {
                continue;
            }
            bool hasAnimator = false;
            for(int j = 0; j < tilesAnimator.Length; j++)
            {
                if(child == tilesAnimator[j].gameObject)
                {
                    hasAnimator = true;
                    break;
                }
            }
            if(hasAnimator)
            {
                continue;
            }
            aboutToFallWarning = child;
            break;
        }

        aboutToFallWarning.SetActive(false);
    }

    void Update()
    {
        // The warning has run its course, so the tile drops.
        if(warningEndDate > 0f && Time.time >= warningEndDate)
        {
            aboutToFallWarning.SetActive(false);
            Activate(false);
            warningEndDate = -1f;
        }
    }

    public void Activate(bool activate, bool immediately = false)
    {
        // Any direct activation cancels a pending warning, so a tile raised during its warning
        // does not drop later.
        aboutToFallWarning.SetActive(false);
        warningEndDate = -1f;
        for(int i = 0; i < tilesAnimator.Length; i++)
        {
            tilesAnimator[i].SetBool(UnitySingleton<HashManager>.Instance.PAvengerTileActive, activate);
            if(immediately)
            {
                tilesAnimator[i].SetTrigger(UnitySingleton<HashManager>.Instance.TAvengerTileReset);
            }
        }
        tileCollider.enabled = activate;
    }

    public void WarnAndDeactivate()
    {
        warningEndDate = Time.time + warningDuration;
        aboutToFallWarning.SetActive(true);
    }

    public void UpdateTilesForPattern(bool start, EAvengerTilesPattern pattern)
    {
        // Pattern3 also covers Pattern1 tiles and Pattern4 covers Pattern2 tiles. For example,
        // with activatedOnPatterns set to Pattern1, Pattern3 becomes 4 | 1 = 5, and 5 & 1 is not
        // None, so the tile rises when Pattern3 starts.
        if(pattern == AvengerArenaTile.EAvengerTilesPattern.Pattern3)
        {
            pattern = pattern | AvengerArenaTile.EAvengerTilesPattern.Pattern1;
        }
        else if(pattern == AvengerArenaTile.EAvengerTilesPattern.Pattern4)
        {
            pattern = pattern | AvengerArenaTile.EAvengerTilesPattern.Pattern2;
        }

        // The activated mask is checked first, so a tile in both masks follows it. Activated tiles
        // rise on start and are warned on end; deactivated tiles are warned on start and rise on
        // end. A tile in neither mask is left as it is.
        if((pattern & activatedOnPatterns) != AvengerArenaTile.EAvengerTilesPattern.None)
        {
            if(start)
            {
                Activate(true);
            }
            else
            {
                WarnAndDeactivate();
            }
        }
        else if((pattern & deactivatedOnPatterns) != AvengerArenaTile.EAvengerTilesPattern.None)
        {
            if(!start)
            {
                Activate(true);
            }
            else
            {
                WarnAndDeactivate();
            }
        }
    }
}
