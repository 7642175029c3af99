/*
 * Records one hit as it is resolved: the hit properties, the instigator and target objects with
 * their pawns and gameplay owners, and outcome flags such as parried, guarded and ignore. Reset
 * clears everything except hitProperties, so an instance can be reused for the next hit.
 */
using UnityEngine;

public class HitResolution
{
    public HitProperties hitProperties;

    public GameObject instigatorGo;
    public GameObject targetGo;
    public GameObject targetColliderGo;

    public Pawn instigatorPawnOwner;
    public Pawn targetPawnOwner;

    public GameplayObjectOwner instigatorGOO;
    public GameplayObjectOwner targetGOO;
    
    public EDamage effectiveDamage;

    public bool parried;
    public bool guarded;
    public bool invicible;
    public bool isGameSequence;

    public bool ignore;

    public string instigatorMove;

    public HitResolution()
    {
        hitProperties = new HitProperties();
    }

    /// <summary>
    /// Stores the given reference, so later changes to that HitProperties show through here.
    /// </summary>
    public HitResolution(HitProperties hitProperties_)
    {
        hitProperties = hitProperties_;
    }

    public void Reset()
    {
        instigatorGo = null;
        targetGo = null;
        targetColliderGo = null;
        
        instigatorPawnOwner = null;
        targetPawnOwner = null;
        
        instigatorGOO = null;
        targetGOO = null;

        effectiveDamage = EDamage.None;

        parried = false;
        guarded = false;
        invicible = false;
        isGameSequence = false;
        
        ignore = false;
    }

    public bool IsPawnTarget(Pawn pawn)
    {
        bool isTarget = false;

        // A pawn matches if it is the recorded pawn owner or if its own object is the target
        // object.
        if (targetPawnOwner == pawn || targetGo == pawn.gameObject)
        {
            isTarget = true;
        }

        return isTarget;
    }

    public bool IsPawnInstigator(Pawn pawn)
    {
        bool isInstigator = false;

        if (instigatorPawnOwner == pawn || instigatorGo == pawn.gameObject)
        {
            isInstigator = true;
        }

        return isInstigator;
    }
    
    public bool WillTriggerGrab()
    {
        bool ret = false;
        // A parried hit never grabs, even when a grab sequence is set.
        if (!parried && hitProperties.grabSequenceId != GrabSequenceId.None)
        {
            ret = true;
        }

        return ret;
    }

    public override string ToString()
    {
        string hitData = string.Format("instigator go: {0} pawnOwner: {1} GameplayObjectOwner: {2} target go: {3} pawnOwner: {4} GameplayObjectOwner: {5}", instigatorGo, 
        instigatorPawnOwner, instigatorGOO, targetGo, targetPawnOwner, targetGOO);

        // Produces three lines: the properties, the outcome, then the objects after >>>.
        return string.Format("{0}\n[HitResolution] effectiveDamage: {1} parried: {2} guarded: {3} invincible: {4} ignore: {5}\n >>> {6}", hitProperties.ToString(), 
        effectiveDamage.ToString(), parried, guarded, invicible, ignore, hitData);
    }
}
