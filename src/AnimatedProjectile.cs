using System.Collections;
using UnityEngine;

/// <summary>
/// A projectile whose path is an animation: Trigger plays the clip GetAnimNameToPlay names, and
/// the projectile ends when the clip is over.
/// </summary>
public class AnimatedProjectile : Projectile
{
    protected Animation _animation;
    protected string _animName;
    protected float _animLength;

    public override void Awake()
    {
        base.Awake();
        _animation = GetComponentInChildren<Animation>();
    }

    public override void Trigger()
    {
        base.Trigger();
        _animName = GetAnimNameToPlay();
        _animLength = _animation[_animName].length;
        _animation.Play(_animName);
        StartCoroutine(WaitAnimationEnd());
    }

    protected virtual string GetAnimNameToPlay()
    {
        return _animation.clip.name;
    }

    IEnumerator WaitAnimationEnd()
    {
        yield return Yielders.WaitForSeconds(_animLength);
        OnAnimationComplete();
    }

    protected virtual void OnAnimationComplete()
    {
        EndOfLife();
    }
}
