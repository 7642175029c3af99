/*
 * Marks a ring on the ground that charges and then burns, hitting the player pawn while it stands
 * between startRadius and endRadius. Init copies the timings and radii from a BurningGroundInfo
 * and precomputes their squares. Trigger shifts the object by startPositionOffset along its own
 * axes, hands drawing to the VFX component if one exists, and restarts the timer. Update runs the
 * charge phase for chargeDuration, then the burn phase for burnDuration, then deactivates.
 */
using UnityEngine;

public class BurningGround : SpecialShoot {

    public float startTime;
    public float chargeDuration;
    public float burnDuration;
    public float startRadius;
    public float endRadius;

    public Vector3 startPositionOffset;

	private float _timer;
	private float _totalTime;

    private float _sqrStartRadius;
    private float _sqrEndRadius;

    private PlayerPawn _playerPawn;
    private VFXBurningGround _vfx;

    public override void Awake()
    {
        base.Awake();

        // The player pawn is looked up once here and reused by every CheckForPlayer call.
        _playerPawn = UnitySingleton<PawnManager>.Instance.GetPlayerPawn(GameState.Arena);

        _vfx = Helper.FindComponent(this, typeof(VFXBurningGround), false) as VFXBurningGround;
    }

    public override void Init(SpecialShootInfo data, GameplayObjectOwner owner)
    {
        base.Init(data, owner);

        BurningGroundInfo info = (BurningGroundInfo)data;

        chargeDuration = info.chargeDuration;
        burnDuration = info.burnDuration;
        startRadius = info.startRadius;
        endRadius = info.endRadius;
        startPositionOffset = info.startPositionOffset;
        // Squared radii let CheckForPlayer compare squared distances without a square root.
        _sqrStartRadius = startRadius * startRadius;
        _sqrEndRadius = endRadius * endRadius;
    }

    public override void Trigger()
    {
        // The offset is expressed in the object's local right, up and forward axes.
        transform.position = transform.position + transform.right * startPositionOffset.x + transform.up * startPositionOffset.y + transform.forward * startPositionOffset.z;

        if (_vfx != null)
        {
            // When a VFX component exists, the gizmo ring is turned off so only the VFX draws.
            drawGizmos = false;
            _vfx.Draw(this);
        }

        _timer = 0;
		// Example: chargeDuration 1.5 and burnDuration 3 give 4.5 seconds before deactivation.
		_totalTime = chargeDuration + burnDuration;
        base.Trigger();
    }

    void Update() {
        if (_timer < _totalTime)
        {

            Color color;

            if (_timer < chargeDuration)
            {
                // During charging, the alpha pulses between 65 and 135 (100 plus or minus 35).
                color = new Color32(0, 0, 255, (byte)(100f + Mathf.Sin(Time.time * 2.5f) * 35f));
            }
            else
            {
                // Damage applies only in the burn phase and only while the arena state is
                // active.
                if (UnitySingleton<GameManager>.Instance.gameState == GameState.Arena)
                {
                    CheckForPlayer();
                }

                color = Color.blue;
            }

            if (drawGizmos)
            {
                VFXGizmos.DrawRing(transform.position, startRadius, endRadius, transform.forward, color);
            }
        }
        else
        {
            Desactivate();
        }

        // The timer advances after the checks, so the frame that pushes it past _totalTime
        // deactivates on the following frame.
        _timer += Time.deltaTime;
    }

    private void CheckForPlayer() {
        // This uses the full 3D distance, including height, with inclusive bounds. Example: radii
        // 2 and 5 give squared bounds 4 and 25, so a player 3 units away (9) is hit on every burn
        // frame.
        Vector3 dist = _playerPawn.transform.position - transform.position;
        float sqrMagnitude = dist.sqrMagnitude;

	    if (sqrMagnitude >= _sqrStartRadius && sqrMagnitude <= _sqrEndRadius)
	    {
	        hitResolver.ProcessGameObject(_playerPawn.gameObject);
		}
	}

    public override void Desactivate()
    {
        base.Desactivate();
		
		gameObject.SetActive(false);
	}

    public override void PoolableReset()
    {
		// The pooled object is re-enabled after Desactivate turned it off.
		base.PoolableReset();

        gameObject.SetActive(true);
	}
	
	public override void OnGameReset()
    {
        if (gameObject.activeSelf)
        {
			Desactivate();
        }
    }
}
