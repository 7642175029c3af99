/*
 * Spawns a set of lasers after a charge delay, moves the area forward along a speed curve over its
 * lifetime, and keeps each laser's target wandering at random inside a circle of half the radius.
 * Init reads the settings and the LaserInfo list from a LaserAoEInfo and finds the attach bone
 * under the owner. Trigger places and scales the object, starts WaitChargeDelay and records the
 * boss pawn's current animator state. During the delay, collider, renderer and children are hidden
 * and the rigidbody is held still; afterwards the lasers are fired and their positions seeded. The
 * area deactivates when its lifetime runs out or the boss leaves the recorded animator state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Rigidbody))]
public class LaserAoE : SpecialShoot {
	public AnimationCurve velocityOverLifeTime = new AnimationCurve();

	public float radius;
	public float delay;
	public float maxLifeTime;
    public float maxSpeed;
    public float laserInsideSpeed = 2f;
    
    private Transform attachedBoneTransform;
	private Vector3 boneOffset;
	private Vector3 boneEulerRotation;
	private Shootable[] shootables;
	/// <summary>
	/// Laser i's current offset is randomPositions[i], and its goal offset is read from
	/// targetPositions in reverse index order.
	/// </summary>
	private List<Laser> lasers = new List<Laser> ();
    private Vector3[] randomPositions;
    private Vector3[] targetPositions;

    private AnimatorStateInfo _laserAoEStateInfo;
    private Pawn _pawnOwner;

	public float remainingDelay{
		get;
		protected set;
	}

	public float remainingLifeTime{
		get;
		protected set;
	}
	
	/// <summary>
	/// Non-null while the charge delay is running; Update and FixedUpdate branch on it.
	/// </summary>
	private Coroutine _delayCoroutine;
	private LaserInfo[] shootableInfos;

    public override void Init(SpecialShootInfo data, GameplayObjectOwner owner) {
        base.Init(data, owner);

		LaserAoEInfo laserAoEInfo = (LaserAoEInfo)data;
		radius = laserAoEInfo.radius;
		delay = laserAoEInfo.delay;
		maxLifeTime = laserAoEInfo.maxLifeTime;
		maxSpeed = laserAoEInfo.maxSpeed;
        velocityOverLifeTime = laserAoEInfo.velocityOverLifeTime;
        laserInsideSpeed = laserAoEInfo.laserInsideSpeed;
			
		// Every scriptable entry is cast to LaserInfo.
		shootableInfos = System.Array.ConvertAll (laserAoEInfo.scriptables, (item) => (LaserInfo)item);

		attachedBoneTransform = owner.transform.FindChild(laserAoEInfo.attachedBonePath);
		boneOffset = laserAoEInfo.boneOffset;
		boneEulerRotation = laserAoEInfo.eulerRotation;
	}
	
	void Update() {
		if(_delayCoroutine == null) {

			// Lifetime only counts down once the delay has finished.
			remainingLifeTime -= Time.deltaTime;
			
			// The boss leaving layer 0's recorded state ends the attack early. The rest of this
			// Update still runs after Desactivate.
			if(remainingLifeTime < 0 || (_pawnOwner && _laserAoEStateInfo.fullPathHash != _pawnOwner.pawnStateController.currentState.GetAnimatorState(0).fullPathHash)) {
				Desactivate();
			}

            // The generator is reseeded each frame from real time times 100.
            Random.InitState((int)(Time.realtimeSinceStartup * 100f));
            for(int i = 0; i < lasers.Count; i++)
            {
                // A new target is drawn when the laser is within one step of it. Example:
                // laserInsideSpeed 2 at deltaTime 0.02 gives a step of 0.04 and a squared
                // threshold of 0.0016.
                if((targetPositions[targetPositions.Length - 1 -i] - randomPositions[i]).sqrMagnitude < laserInsideSpeed * Time.deltaTime * (laserInsideSpeed * Time.deltaTime))
                {
                    Vector2 random = Random.insideUnitCircle * radius * 0.5f;
                    targetPositions[targetPositions.Length - 1 - i] =  new Vector3(random.x, 0f, random.y); 
                }
                // Each frame the offset moves exactly one step toward its target, and the laser
                // aims at that offset from the area centre.
                randomPositions[i] = randomPositions[i] + (targetPositions[targetPositions.Length - 1 - i] - randomPositions[i]).normalized * laserInsideSpeed * Time.deltaTime;
                lasers[i].SetTarget(randomPositions[i] + transform.position);
			}
		}else if (_pawnOwner){
			if(_laserAoEStateInfo.fullPathHash != _pawnOwner.pawnStateController.currentState.GetAnimatorState(0).fullPathHash)
			{
				Desactivate();
			}
        }
    }

    void FixedUpdate() {
		if(_delayCoroutine == null) {
			// The curve is sampled at the elapsed fraction of the lifetime. Example: maxLifeTime 4
			// with 1 second remaining samples 0.75.
			GetComponent<Rigidbody> ().velocity = transform.forward * velocityOverLifeTime.Evaluate (1f - remainingLifeTime / maxLifeTime) * maxSpeed;
	    } else {
			GetComponent<Rigidbody> ().velocity = Vector3.zero;
		}
    }

    public override void Trigger() {
        
        base.Trigger();

		remainingLifeTime = maxLifeTime;
		remainingDelay = delay;

		// The radius scales the object on x and z only.
		transform.localScale = new Vector3 (radius, 1f, radius);

		if (attachedBoneTransform != null) {
			// The bone offset uses the bone's own axes, and boneEulerRotation is added on top of
			// the current rotation.
			transform.position = attachedBoneTransform.position + attachedBoneTransform.right * boneOffset.x + attachedBoneTransform.up * boneOffset.y + attachedBoneTransform.forward * boneOffset.z; 
			transform.Rotate (boneEulerRotation);
		}

        lasers.Clear();

        GameEventManager.NPCLookAt(gameObject, true);

        _delayCoroutine = StartCoroutine (WaitChargeDelay());

        // The boss's layer-0 animator state is recorded here; when it changes, Update deactivates
        // the area.
        _pawnOwner = UnitySingleton<PawnManager>.Instance.GetBossPawn(GameState.Arena);
        _laserAoEStateInfo = _pawnOwner.pawnStateController.currentState.GetAnimatorState(0);
    }
	
	public IEnumerator WaitChargeDelay() {

		// The area stays invisible and without collision for the whole delay.
		if (GetComponent<Collider> () != null) {
			GetComponent<Collider> ().enabled = false;
		}
		if (GetComponent<Renderer> () != null) {
			GetComponent<Renderer> ().enabled = false;
		}
		foreach (Transform child in transform) {
			child.gameObject.SetActive (false);
		}
			
		yield return Yielders.WaitForSeconds(delay);
		
		if (GetComponent<Collider> () != null) {
			GetComponent<Collider> ().enabled = true;
		}
		if (GetComponent<Renderer> () != null) {
			GetComponent<Renderer> ().enabled = true;
		}
		foreach (Transform child in transform) {
			child.gameObject.SetActive (true);
		}

		// One laser is fired per LaserInfo, in order, so laser indices match the order of the
		// data.
		foreach (LaserInfo data in shootableInfos) {
			lasers.Add(FireLaser (data));
		}

        Random.InitState((int)(Time.realtimeSinceStartup * 100f));
        
        // The offset arrays are sized to the laser count, which is what Update's loop relies on.
        randomPositions = new Vector3[lasers.Count];

        for (int i = 0; i < randomPositions.Length; i++)
        {
            Vector2 random = Random.insideUnitCircle * radius * 0.5f;
            randomPositions[i] = new Vector3(random.x, 0f, random.y);
            lasers[i].SetTarget(randomPositions[i] + transform.position);
        }

        targetPositions = new Vector3[lasers.Count];

        for (int i = 0; i < randomPositions.Length; i++)
        {
            Vector2 random = Random.insideUnitCircle * radius * 0.5f;
            targetPositions[i] = new Vector3(random.x, 0f, random.y);
        }


        // Clearing the handle tells Update and FixedUpdate that the delay is over.
        _delayCoroutine = null;
	}
	
    public override void PoolableReset()
    {
		base.PoolableReset();

        gameObject.SetActive(true);
	}

	public override void Desactivate() {
		base.Desactivate ();
		
		// Stopping the coroutine here prevents lasers from being fired after the area has been
		// deactivated.
		if(_delayCoroutine != null) {
			StopCoroutine(_delayCoroutine);
			_delayCoroutine = null;
		}
		
		GameEventManager.NPCLookAt(gameObject, false);
		
		gameObject.SetActive(false);
	}
	
	public Laser FireLaser(LaserInfo data) {
		if (data == null) {
			Debug.LogWarning ("Can't find ShootPatternEventInfo component on GameObject argument. Cancelling firing Projectile...");
			return null;
		}

		// Each laser is a new instance of the prefab, while its properties come from PoolManager
		// by type.
		GameObject laserObj = Instantiate(data.prefab) as GameObject;
		
		Laser laser = laserObj.GetComponent<Laser> ();
		laser.gameObject.SetActive(false);
		laser.properties.Clear();
		
		if (data.properties != null) {
			foreach (ShootablePropertyInfo info in data.properties) {

				LaserProperty shootableProperty = UnitySingleton<PoolManager>.Instance.GetNewBehaviour(SPETypes.GetType(info.type)) as LaserProperty;
				shootableProperty.Init(info, laser, info.type);
				laser.properties.Add (shootableProperty);
			}
		}
		
		laser.SetOwner (UnitySingleton<PawnManager>.Instance.GetBossPawn (GameState.Arena),false);

		// The attach point is looked up under the boss's "Modele" child; without it, the laser
		// takes this object's pose.
		Transform parent = laser.owner.transform.Find("Modele/" + data.boneName);
		
		if(parent != null) {
			laser.transform.position = parent.position + parent.right * data.boneOffset.x + parent.up * data.boneOffset.y + parent.forward * data.boneOffset.z; 
			
			if(data.flattened) {
				// A flattened laser keeps only yaw: the bone's heading plus the data's y rotation.
				laser.transform.eulerAngles = new Vector3(0f, parent.eulerAngles.y + data.eulerRotation.y, 0f);
			}else {
				laser.transform.forward = parent.forward;
			}
			
			// Parenting makes the laser follow the bone as it moves.
			laser.transform.parent = parent;
		}else {
			laser.transform.position = transform.position;
			laser.transform.rotation = transform.rotation;
		}
		
		laser.width = data.width;
		laser.maxLength = data.length;
		laser.maxLifeTime = data.lifeTime;
		// Width, length and lifetime are set before Trigger so the laser starts with them.
		laser.Trigger();
		
		return laser;
	}
	
	public override void OnGameReset() {
        if (gameObject.activeSelf)
        {
            Desactivate();
        }
    }
}
