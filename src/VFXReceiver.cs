/*
 * Drives whichever of three effect components are on this object, found once in Awake. Switching
 * on starts each one present, while switching off and reset cancel or stop each one. Missing
 * components are skipped, so any mix of them works.
 */
using UnityEngine;

public class VFXReceiver : Receiver {

	TimelineFXController timelineFXController;
	TimelineFXCombiner timelineFXCombiner;
	VFXTimeline vfxTimeline;

	protected override void Awake()
	{
		timelineFXController = GetComponent<TimelineFXController>();
		timelineFXCombiner = GetComponent<TimelineFXCombiner>();
		vfxTimeline = GetComponent<VFXTimeline>();
		
		// The components are looked up before base.Awake subscribes the reset handler, so they are
		// set by the time it can run.
		base.Awake();
	}

	protected override void OnSwitchOn()
	{
		if( timelineFXController != null )
		{
			timelineFXController.StartFX();
		}
		if( timelineFXCombiner != null )
		{
			timelineFXCombiner.StartFX();
		}
		if( vfxTimeline != null )
		{
			vfxTimeline.Play(false);
		}
		base.OnSwitchOn();

	}

	protected override void OnSwitchOff()
	{
		if( timelineFXController != null )
		{
			timelineFXController.CancelFX();
		}
		if( timelineFXCombiner != null )
		{
			timelineFXCombiner.StopFX();
		}
		if( vfxTimeline != null )
		{
			vfxTimeline.Stop();
		}
		base.OnSwitchOff();
	}

	protected override void OnReset()
	{
		if( timelineFXController != null )
		{
			timelineFXController.CancelFX();
		}
		if( timelineFXCombiner != null )
		{
			timelineFXCombiner.StopFX();
		}
		if( vfxTimeline != null )
		{
			vfxTimeline.Stop();
		}
		base.OnReset();
	}


}
