/*
 * Links an in-game sequence actor to the arena pawn it represents and forwards position and hits
 * to that pawn. Start chooses the player or boss pawn according to isPlayer. When the parent's
 * IGSActorHandler is not a cutscene handler, Start also takes the opposing actor's controller,
 * which Hit uses for effects. Otherwise it finds child cloth instead, which only then enables the
 * cutscene-start cloth reset. SyncTransform copies this actor's transform onto the pawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IGSPawnController : MonoBehaviour {

	public bool isPlayer;

    private Cloth cloth;

	private IGSPawnController enemyIGSPawnController { get; set; }

	public Pawn linkedPawn { get; set; }

	void Start ()
    {
        // A pawn is linked only in an in-game scene in the Arena state. Elsewhere linkedPawn stays
        // null, and SyncTransform and Hit skip the pawn.
        if (Helper.IsInGameScene(transform) && Helper.GetGameState(this.gameObject) == GameState.Arena)
        {
            if(isPlayer)
            {
                linkedPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);
            }
            else
            {
                linkedPawn = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
            }

            if (linkedPawn == null)
            {
                Debug.LogWarning(this + " can't find linkedPawn");
            }
        }

        // transform.parent must exist here. Because cloth is looked up only in the else branch,
        // actors with a non-cutscene handler never subscribe to OnCutsceneStart.
        IGSActorHandler igsActorHandler = transform.parent.GetComponent<IGSActorHandler>();

        if (igsActorHandler && !igsActorHandler.isCutsceneHandler)
        {
            if (isPlayer)
            {
                enemyIGSPawnController = igsActorHandler.bossIGSPawnController as IGSPawnController;
            }
            else
            {
                enemyIGSPawnController = igsActorHandler.mcIGSPawnController as IGSPawnController;
            }
        }
        else
        {
            cloth = GetComponentInChildren<Cloth>();
            if (cloth != null)
            {
                ClothHandler clothHandler = cloth.GetComponent<ClothHandler>();
                if (clothHandler)
                {
                    clothHandler.SetWorldSpaceAcceleration(false);
                }
            }
        }
    }


    void OnEnable()
    {
        if(cloth != null)
            GameEventManager.OnCutsceneStart += OnCutsceneStart;
    }

	void OnCutsceneStart()
	{
        if (cloth != null && gameObject.activeInHierarchy)
        {
			StartCoroutine(ClearCloth(cloth));
        }
    }

	void OnDisable()
    {
        if (cloth != null)
            GameEventManager.OnCutsceneStart -= OnCutsceneStart;
    }
    IEnumerator ClearCloth(Cloth cloth)
    {
        // Keeps the cloth disabled across end-of-frame waits, then re-enables it and clears its
        // pending transform motion so that movement from before the cut is not fed into the
        // simulation.
        yield return new WaitForEndOfFrame();
        cloth.enabled = false;
        yield return new WaitForEndOfFrame();
        cloth.enabled = false;
        yield return new WaitForEndOfFrame();
        cloth.enabled = true;
        cloth.ClearTransformMotion();
    }

    public void SyncTransform(GameSequenceType sequenceType)
    {
        if (linkedPawn != null)
        {
            // The pawn whose name matches CharacterName.Mothership is never moved from here.
            if (string.Equals(linkedPawn.pawnName, CharacterName.Mothership.ToString()))
            {
                return;
            }

			// During a phase change, an inactive player actor sends the pawn's own transform back,
			// which leaves the pawn in place. In every other case this actor's transform is
			// copied.
			if (sequenceType == GameSequenceType.PhaseChange && isPlayer && !gameObject.activeSelf)
			{
				linkedPawn.pawnController.SetTransformFromIGS(linkedPawn.transform.position, linkedPawn.transform.rotation);
			}
			else
			{
                linkedPawn.pawnController.SetTransformFromIGS(transform.position, transform.rotation);
            }

        }   
    }

    public void Hit(HitProperties hitProps, bool hideVFX = false)
    {
        if (linkedPawn)
        {
            linkedPawn.pawnController.OnGameSequenceHit(hitProps);
        }

        // Bullet hits trigger ReceiveHitBullet and every other hit type triggers ReceiveHitSlash,
        // started on the opposing actor's object.
        if (!hideVFX)
            GameEventManager.StartVFX(hitProps.type == HitProperties.EHitType.Bullet ? VFXTrigger.VFXTriggerEvent.ReceiveHitBullet : VFXTrigger.VFXTriggerEvent.ReceiveHitSlash, enemyIGSPawnController.gameObject);
    }

    // Shuts down the NPC animation in the middle of the cutscene (as they used to continue walking)
    public void StopAnimState()
    {
        // Expects a Pawn on this same object. "default" is the state name passed to the Animator
        // on the pawn's model.
        Pawn pawn = GetComponent<Pawn>();

        if(pawn)
        {
            Animator animator = pawn.model.GetComponent<Animator>();

            if (animator)
            {
                animator.Play("default");
            }
        }
    }
}
