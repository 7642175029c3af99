/*
 * Holds an alternate set of projectile sprite shader values for one state.
 * VFXProjectileSpriteMPB.SetState writes them over its block when this component is assigned to
 * that state.
 */
using UnityEngine;

public class VFXProjectileSpriteStateMPB : MonoBehaviour {


	[Tooltip("State is just a reminder, not used in code")]
    public VFXProjectile.State state = VFXProjectile.State.Transform;

    public VFXProjectileSpriteMPB.Global global = new VFXProjectileSpriteMPB.Global();
    public VFXProjectileSpriteMPB.Noise noise = new VFXProjectileSpriteMPB.Noise();
    public VFXProjectileSpriteMPB.Channel channelR = new VFXProjectileSpriteMPB.Channel(Color.red);
    public VFXProjectileSpriteMPB.Channel channelG = new VFXProjectileSpriteMPB.Channel(Color.yellow);
    public VFXProjectileSpriteMPB.Channel channelB = new VFXProjectileSpriteMPB.Channel(Color.white);

    #region ContextMenu

    /// <summary>
    /// Editor context menu action that fills these fields from a VFXProjectileSpriteMPB on the same
    /// object and does nothing if none is found. The copies are shallow, so the copied Global
    /// refers to the same trail and light.
    /// </summary>
    [ContextMenu("Copy From Default MPB")]
    public void CopyFromDefault()
    {
        VFXProjectileSpriteMPB refMPB = this.GetComponent<VFXProjectileSpriteMPB>();

        if (refMPB == null) return;

        global = refMPB.global.ShallowCopy();
        noise = refMPB.noise.ShallowCopy();
        channelR = refMPB.channelR.ShallowCopy();
        channelG = refMPB.channelG.ShallowCopy();
        channelB = refMPB.channelB.ShallowCopy();
    }


    #endregion

}
