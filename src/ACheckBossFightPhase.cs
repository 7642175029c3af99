/*
 * Behavior tree action that ties the boss's AIPawnController to the scene's boss fight phases and
 * advances through them. OnAwake finds the SetBossFightPhases object, warns about empty or
 * mismatched phase data, copies the phases into the controller, and subscribes to the reset and
 * skip-phase events; OnBehaviorComplete removes those subscriptions. OnStart enters the first
 * phase when none is active, or moves on when the boss has reached zero hp, is still alive and the
 * controller allows a change. Skip-phase sets hp to zero and triggers the ground-hit animation, so
 * a later OnStart can see the zero hp.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// Checks if boss has to move to next phase.
/// </summary>
public class ACheckBossFightPhase : Action 
{
    // ------------------------
    // FIELDS
    // ------------------------
    protected AIPawnController bossController;
    private SetBossFightPhases sbfp;

    public ACheckBossFightPhase() : base()
	{
	}
		
	public override void OnAwake()
	{
		bossController = gameObject.GetComponent<AIPawnController>();
        Pawn pawn = gameObject.GetComponent<Pawn>();

        // Find the SetBossFightPhases sbfp
        if(sbfp == null)
        {
            SetBossFightPhases[] allSBFP =  (SetBossFightPhases[]) UnityEngine.Object.FindObjectsOfType(typeof(SetBossFightPhases));

            if(allSBFP.Length > 1)
            {
                for(int idx = 0; idx < allSBFP.Length; idx++)
                {
                    GameModeHandler gm = allSBFP[idx].GetComponent<GameModeHandler>();
                    // When there are several instances, the first one is taken that has no
                    // GameModeHandler or whose IsGameMode result differs from its _exclude flag.
                    // If none matches, sbfp stays null and the error below is logged.
                    if(gm == null || gm.IsGameMode() != gm._exclude)
                    {
                        sbfp = allSBFP[idx];
                        break;
                    }
                }
            }
            else if(allSBFP.Length == 1)
            {
                sbfp = allSBFP[0];
            }
        }

        // Check if every references are well set in the sbfp
        if(sbfp != null)
        {
            if(sbfp.bossFightPhases == null)
            {
                Debug.LogWarning("Warning: SetBossFightPhase has a null boss fight phase.");
            }
            else if(sbfp.bossFightPhases.GetType() == typeof(BossFightPhases))
            {
				BossFightPhases bfp = (BossFightPhases)sbfp.bossFightPhases;
				
				if(bfp.phases.Count > 0)
				{
					// Only the first phase's pawn name is compared with this pawn. A mismatch only
					// logs a warning, and the phases are still assigned below.
					if(bfp.phases[0].bossPhase.GetPawnName().Equals(pawn.pawnName))
					{
                        // Good Boss Fight Phases !
					}
					else
					{
						Debug.LogWarning("Warning: BossFight set in SetBossFightPhase is for "+bfp.phases[0].bossPhase.GetPawnName()+" instead of "+pawn.pawnName);
					}
				}
				else
				{
					Debug.LogWarning("Warning: no phase set in BossFightPhases.");
				}
            }
            else
            {
                Debug.LogWarning("Object set in SetBossFightPhase is not a BossFightPhases.");
            }
        }
        else
        {
            Debug.LogError("Error: no SetBossFight in scene.");
        }
        
        if(sbfp != null)
            bossController.bossFightPhases = sbfp.GetBossFightPhases();
        
        // These are static events, so they keep this task referenced until OnBehaviorComplete
        // unsubscribes.
        GameEventManager.OnGameReset += HandleOnGameReset;
        GameEventManager.OnSkipPhase += HandleOnSkipPhase;
	}
    
	
	
    public override void OnBehaviorComplete()
    {
        GameEventManager.OnGameReset -= HandleOnGameReset;
        GameEventManager.OnSkipPhase -= HandleOnSkipPhase;
    }
    
    private void HandleOnGameReset()
    {
        bossController.ResetPhase();
        // After the reset, reuses the sbfp found in OnAwake to reload the phases before entering a
        // phase again.
        bossController.bossFightPhases = sbfp.GetBossFightPhases();
        if(bossController.MoveToNextPhase())
        {
            UpdatePhase();
        }
    }
    
    private void HandleOnSkipPhase()
    {
        bossController.pawn.damageable.hp = 0.0f;
        bossController.SetAnimParameter(UnitySingleton<HashManager>.Instance.PHitImpulseForce, 10.0f);
        bossController.SetAnimTrigger(UnitySingleton<HashManager>.Instance.THitGround);
    }

	public override void OnStart() 
	{
		// A phase number of -1 is treated as no phase entered yet. The first phase is entered, and
		// pattern delays are reset so the boss attacks.
		if(bossController.currentPhaseNumber == -1)
		{			
            if(bossController.MoveToNextPhase())
            {
    			UpdatePhase();
				// By default boss should attack when switching to next phase so reset
				bossController.ResetPatternDelays(false, false);
            }
		}
		else if(bossController.pawn.damageable.hp <= 0.0f && bossController.pawn.isAlive && bossController.CanChangePhase())
		{
			if(bossController.MoveToNextPhase())
            {
				UpdatePhase();
            }
		}
	}
    private void UpdatePhase()
    {
        // Builds a label such as "Phase 2: " followed by the container name, indexing the phase
        // list by the current phase number.
        BossFightPhases.currentPhaseName = "Phase "+bossController.currentPhaseNumber.ToString()+": "+bossController.bossFightPhases.phases[bossController.currentPhaseNumber].bossPhaseContainer.name;
        bossController.PhaseDidChange();
    }

}
