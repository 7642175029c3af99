/*
 * Starts several TimelineFXController instances at offsets given in seconds from StartFX. It
 * checks for completion once the last listed entry has started, and stops when none of the
 * controllers is active.
 */
using UnityEngine;

public class TimelineFXCombiner : MonoBehaviour
{
	public FXtoCombine[] fxsToCombine;

	#region Enums & Classes
	[System.Serializable]
	public class FXtoCombine
	{
		public TimelineFXController fx;
		public float startAtSec;
		[HideInInspector]
		public bool hasStarted;
	}
	#endregion

	float timer;
	bool isRunning;

	#region Runtime Variables
	bool lastFXStarted;
	#endregion

	public void StartFX()
	{
		timer = 0;

		isRunning = true;

		lastFXStarted = false;

		// Cancelling every controller first restarts the whole sequence, even if it is already
		// running.
		foreach(var f in fxsToCombine)
		{
			f.fx.CancelFX();
			f.hasStarted = false;
		}
	}

	public void StopFX()
	{
		isRunning = false;

		foreach (var f in fxsToCombine)
		{
			if (f.hasStarted)
			{
				f.fx.CancelFX();
			}

			f.hasStarted = false;
		}
	}

	void Update()
	{
		if (isRunning)
		{
			// Uses scaled time, so a time scale of 0 holds back any starts that have not happened
			// yet.
			timer += Time.deltaTime;

			for(int i=0; i < fxsToCombine.Length; i++)
			{
				FXtoCombine fxtoCombine = fxsToCombine[i];

				if (timer >= fxtoCombine.startAtSec && !fxtoCombine.hasStarted)
				{
					fxtoCombine.fx.StartFX();
					fxtoCombine.hasStarted = true;

					// Only the last array entry enables the completion check, and controllers that
					// have not started report inactive. The last entry should therefore have the
					// latest startAtSec.
					if(i == fxsToCombine.Length - 1)
					{
						lastFXStarted = true;
					}
				}
			}

			if (lastFXStarted)
			{
				bool allFxsEnded = true;

				for (int i = 0; i < fxsToCombine.Length; i++)
				{
					if (fxsToCombine[i].fx.isActive)
					{
						allFxsEnded = false;
					}
				}

				if (allFxsEnded)
				{
					isRunning = false;

					for (int i = 0; i < fxsToCombine.Length; i++)
					{
						fxsToCombine[i].hasStarted = false;
					}
				}
			}
		}
	}
}
