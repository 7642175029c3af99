/*
 * Impulse handling for a pawn. ResolveImpulse ignores the incoming direction and strength and
 * returns a light repulsion only when the pawn is an enemy that is currently parrying.
 * ApplyRepulsion passes a repulsion to a sibling ImpulseReceiver as a float.
 */
using UnityEngine;

public class ImpulseReactable : MonoBehaviour, IImpulseReactable {

    private Pawn pawn
    {
        get;
        set;
    }

    private void Start()
    {
        pawn = GetComponent<Pawn>();
    }

    public EImpulse ResolveImpulse(Vector3 impulseDir, EImpulse impulse, ref HitResolution hitResolution )
    {
        EImpulse repulsion = EImpulse.None;

        if (pawn.IsEnemy() && pawn.pawnStateController.currentState.IsParrying())
        {
            repulsion = EImpulse.Light;
        }

        return repulsion;
    }

    public void ApplyRepulsion(Vector3 impulseDir, EImpulse impulse)
    {
        ImpulseReceiver impulseReceiver = GetComponent<ImpulseReceiver>();
        // Without an ImpulseReceiver on this object, the repulsion is dropped.
        if ( impulseReceiver )
        {
            impulseReceiver.AddImpulse( impulseDir, Helper.GetImpulseFloat(impulse) );
        }
    }
}
