using System;
using UnityEngine;
using CinemaDirector;

namespace CinemaDirector
{
	/// <summary>
	/// VFXTimeline Action
	/// </summary>
	[CutsceneItem("Duels", "VFXTimeline Action", CutsceneItemGenre.GlobalItem)]
	public class VFXTimelineAction : CinemaGlobalAction
	{
		public VFXTimeline vfxTimeline;
		private float From = 0;
		private float To = 1;

		public enum TriggerCondition
		{
			None,
			GrabQTESuccessOnly,
			GrabQTEFailOnly,
			NeedOneSuccess,
			NeedTwoSuccess,
			NeedOneFail,
			NeedTwoFail
		}
		public TriggerCondition triggerCondition = TriggerCondition.None;
		private bool gotGrabSuccess = false;
		private int successCount = 0;

		public Animator cameraAnimator = null;
		public string waitForCameraAnimState = string.Empty;
		public string stopOnCameraAnimState = string.Empty;
		private bool waitForPlay = false;
		private bool waitForStop = false;

		private void OnEnable()
		{
			if (!Application.isPlaying)
				return;
			// Subscribing and unsubscribing use the same test, so triggerCondition must not change
			// while the action is enabled.
			if (triggerCondition != TriggerCondition.None)
			{
				GameEventManager.OnGrabQTESuccess += OnGrabQTESuccess;
				InitSuccessTracking();
			}
		}

		void InitSuccessTracking()
		{
			gotGrabSuccess = false;
			successCount = 0;
		}

		private void OnDisable()
		{
			if (!Application.isPlaying)
				return;
			if (triggerCondition != TriggerCondition.None)
			{
				GameEventManager.OnGrabQTESuccess -= OnGrabQTESuccess;
			}
			StopAllCoroutines();
		}

		void OnGrabQTESuccess()
		{
			gotGrabSuccess = true;
			successCount++;
			HandleTriggerCancel();
		}

		void HandleTriggerCancel()
		{
			if (vfxTimeline == null)
				return;
			// A success arriving mid-play re-checks the condition. GrabQTEFailOnly stops at once,
			// and NeedTwoSuccess stops after the first success because the count is only 1.
			if (vfxTimeline.isPlaying && !CanBeTrigger())
				vfxTimeline.Stop();
		}

		/// <summary>
		/// Init duration for the VFXTimeline.
		/// </summary>		
		void InitDuration()
		{
			if (vfxTimeline == null) { return; }

			// The cutscene item's length follows the timeline's duration and is re-read on every
			// trigger and seek.
			this.Duration = vfxTimeline.duration;
			this.From = 0;
			this.To = vfxTimeline.duration;
		}

		public bool CanBeTrigger()
		{
			bool result = true;
			switch (triggerCondition)
			{
				case TriggerCondition.GrabQTESuccessOnly:
					if (!gotGrabSuccess)
						result = false;
					break;
				case TriggerCondition.GrabQTEFailOnly:
					if (gotGrabSuccess)
						result = false;
					break;
				case TriggerCondition.NeedOneSuccess:
					if (successCount < 1)
						result = false;
					break;
				case TriggerCondition.NeedTwoSuccess:
					if (successCount < 2)
						result = false;
					break;
				// No fail event is tracked. The fail conditions pass when too few successes
				// arrived since the last check, e.g. NeedTwoFail allows zero or one.
				case TriggerCondition.NeedOneFail:
					if (successCount > 0)
						result = false;
					break;
				case TriggerCondition.NeedTwoFail:
					if (successCount > 1)
						result = false;
					break;
			}
			// Evaluating consumes the tally. Every call resets the counts, so a second call right
			// after sees no successes.
			InitSuccessTracking();
			return result;
		}

		/// <summary>
		/// Triggers the VFXTimeline when the action starts.
		/// </summary>
		public override void Trigger()
		{
			if (vfxTimeline == null) { return; }

			// reinit Duration variable
			InitDuration();

			// Outside play mode only reset the timer
			if (!Application.isPlaying)
			{
				// SetTime drives the timer while scrubbing, so here the action only rewinds.
				vfxTimeline.timer = 0;
				return;
			}

			// Start the VFXTimeline
			if (CanBeTrigger())
			{
				// An empty state name plays at once. Otherwise LateUpdate starts the effect when
				// the camera animator's layer 0 enters that state, so cameraAnimator must be set
				// whenever either state name is filled.
				if (waitForCameraAnimState == string.Empty)
					vfxTimeline.Play(false);
				else
				{
					waitForPlay = true;
				}
				if (stopOnCameraAnimState != string.Empty)
				{
					waitForStop = true;
				}
			}
		}

		private void LateUpdate()
		{
			if (waitForPlay)
			{
				if (cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName(waitForCameraAnimState))
				{
					vfxTimeline.Play(true);
					waitForPlay = false;
				}
			}
			if (waitForStop)
			{
				if (cameraAnimator.GetCurrentAnimatorStateInfo(0).IsName(stopOnCameraAnimState))
				{
					vfxTimeline.Stop();
					waitForStop = false;
				}
			}
		}

		/// <summary>
		/// Reverses the state of the action. Outside play mode stops the VFXTimeline and resets it to start.
		/// </summary>
		public override void ReverseTrigger()
		{
			if (vfxTimeline == null) { return; }

			// Reset VFXTimeline
			if (!Application.isPlaying)
			{
				vfxTimeline.Stop();
				vfxTimeline.timer = 0;
				InitDuration();
			}
		}

		/// <summary>
		/// Advances the Timeline to the given time stamp. 
		/// </summary>
		/// <param name="time">Time.</param>
		/// <param name="deltaTime">Delta time.</param>
		public override void SetTime(float time, float deltaTime)
		{
			if (vfxTimeline == null) { return; }

			// Make sure we're not in play mode
			if (Application.isPlaying) return;

			// Init Duration
			InitDuration();

			// Only Update Within Bounds.
			if (time >= 0 && time <= this.Duration)
			{
				UpdateTime(time, deltaTime);
			}
		}

		/// <summary>
		/// Update the VFXTimeline for given amount of time
		/// </summary>
		/// <param name="time">Time.</param>
		/// <param name="deltaTime">Delta time.</param>
		public override void UpdateTime(float time, float deltaTime)
		{
			// From is 0 and To is the timeline duration, so the timer equals time: duration 2 and
			// time 0.5 give transition 0.25 and timer 0.5.
			float transition = time / this.Duration;
			UpdateVFX(From, To, transition);
		}

		/// <summary>
		/// Lerps values of the VFXTimeline
		/// </summary>
		/// <param name="from">From.</param>
		/// <param name="to">To.</param>
		/// <param name="transition">Transition.</param>
		private void UpdateVFX(float from, float to, float transition)
		{
			if (vfxTimeline == null) { return; }

			vfxTimeline.timer = Mathf.Lerp(from, to, transition);
			vfxTimeline.EditorUpdate();
		}

		/// <summary>
		/// Called when a sequence would end. 
		/// </summary>

		public override void End()
		{
			if (vfxTimeline == null) { return; }

			// Keep playing in play mode if requested, otherwise stop and reset
			if (Application.isPlaying && vfxTimeline.keepPlayingAtEnd) return;
			vfxTimeline.Stop();
			vfxTimeline.timer = 0;
		}

		/// <summary>
		/// Called end if the Sequence is playing it in reverse. 
		/// </summary>
		public override void ReverseEnd()
		{
			if (vfxTimeline == null) { return; }

			// Move the VFX to its end
			vfxTimeline.timer = vfxTimeline.duration;
		}

		/// <summary>
		/// The stop function, otherwise known as the cancel function. Used to halt effects. 
		/// </summary>
		public override void Stop()
		{
			if (vfxTimeline == null) { return; }

			// In play mode, stop a VFXTimeline that would keep playing at end
			if (Application.isPlaying && vfxTimeline.keepPlayingAtEnd) vfxTimeline.Stop();
			// The timer rewinds whether or not the effect was stopped above.
			vfxTimeline.timer = 0;
		}
	}
}
