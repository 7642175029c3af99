/*
 * Fires shoot patterns as simple projectile waves from this object's position and forward
 * direction. It steps through the sequences in order, firing each one playCount times with gapTime
 * seconds between shots. OnEnable resets the timer and counters, finds the owner, and schedules
 * the first shot after startDelay. Update then fires every shot that is due. Play and Stop only
 * toggle enabled, so re-enabling the component restarts from the first sequence.
 */
using UnityEngine;

public class ShootPatternPlayer : MonoBehaviour {

	public bool hasPlayedAllSequencesOnce{ get; private set; }

	public ShootPatternSequence[] sequences;

	private float _timer;
	private float _nextFireTime;
	private int _currentSequence;
	private int _currentSequenceCount;
	[Tooltip("Wait time after calling Play (won't be take into account after looping. It takes only effect after Play)")]
	public float startDelay;
	public bool looping = true;

	public GameplayObjectOwner owner { get; private set; }

	protected virtual void Awake(){
		hasPlayedAllSequencesOnce = false;
		float totalWaitTime = 0f;
		// A playCount of -1 counts as one play here. If the total stays at zero, the last gap is
		// forced to 1 second so that _nextFireTime keeps moving forward while looping.
		for (int i = 0; i < sequences.Length; i++) {
			totalWaitTime += (sequences[i].playCount == -1 ? 1 : sequences[i].playCount) * sequences[i].gapTime;
		}
		if(totalWaitTime <= 0){
			if(looping)
				Debug.LogWarning("Warning: a shoot pattern player has a total gap time of 0s and is supposed to be played in loop...");
			sequences[sequences.Length - 1].gapTime = 1f;
		}
	}

	protected virtual void OnEnable(){
		hasPlayedAllSequencesOnce = false;
		_timer = 0f;
		_currentSequence = 0;
		_currentSequenceCount = 0;
		owner = Helper.FindComponent(this, typeof(GameplayObjectOwner), true) as GameplayObjectOwner;
		if(owner == null){
			owner = UnitySingleton<PawnManager>.Instance.GetBossPawn(Helper.GetGameState(this.gameObject));
		}
		_nextFireTime = startDelay;
	}

	protected virtual void OnDisable(){
	}

	protected virtual void Update () {
		// This is a loop so that several shots can fire in one frame. For example, a 0.01s gap
		// with a 0.033s frame fires about three shots.
		while(_timer >= _nextFireTime){
			ShootPatternHelper.PlayShootPatternAsSimpleProjectileWave(sequences[_currentSequence].shootPattern, transform.position, transform.forward, owner, 0f);
			_currentSequenceCount++;
			_nextFireTime += sequences[_currentSequence].gapTime;
			if(sequences[_currentSequence].playCount != -1 && _currentSequenceCount >= sequences[_currentSequence].playCount){
				if(_currentSequence >= sequences.Length - 1){
					_currentSequence = 0;
					hasPlayedAllSequencesOnce = true;
					// Stop only disables the component, so break is still needed to leave the loop
					// while shots remain due.
					if(!looping) { Stop(); break; }
				}else{
					_currentSequence++;
				}
				_currentSequenceCount = 0;
			}
		}
		_timer += Time.deltaTime;
	}

	public void Play(){
		this.enabled = true;
	}
	
	public void Stop(){
		this.enabled = false;
	}
	
	public bool IsPlaying(){
		return this.enabled;
	}

}
