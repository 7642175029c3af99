/*
 * Plays one piece of an effect, chosen by type, in two ways: Update advances a private timer while
 * isPlaying is set, and Simulate sets the state for a given time, which allows scrubbing, also in
 * the editor. RuntimeInit puts the element into its hidden start state, Play shows it, and Stop
 * resets the timer and position and hides it again. Each branch handles one kind of target:
 * particle systems, renderers with cloned materials, Animator clips, VFXMeshFrame,
 * VFXMaterialAnimator, or SendMessage receivers named VFXElement_RuntimeInit, _Play, _Simulate and
 * _Stop. Optional flags pin the world position or zero the world rotation while it plays.
 */
using System.Collections;
using UnityEngine;

public class VFXElement : MonoBehaviour {

	/// <summary>
	/// Selects which branch RuntimeInit, Play, Simulate, Update and Stop run.
	/// </summary>
	public enum Type {
		ParticleSystem = 0,
		Mesh = 1,
		MeshFrame = 2,
		Animator = 3,
		TrailMaterial = 4,
		GameObjectActivate = 5,
		MaterialAnimator = 6,
	};


	/// <summary>
	/// Simulate and Update read colorGradient, scrollDir and scrollSpeed from here. InitMaterial
	/// fills refMaterial once and replaces material with a fresh clone.
	/// </summary>
	[System.Serializable]
	public class VFXMaterialAnim {
		public enum Type {
			Scroll = 0,
			SpriteSheet = 1,
		};
		public Type type;
		public float scrollSpeed;
		public Vector2 scrollDir;
		public float spriteSheetFps;
		public int spriteSheetTilesX;
		public int spriteSheetTilesY;
		public Gradient colorGradient;
		public Material refMaterial;
		public Material material;
	};

	public Type type;
	/// <summary>
	/// Set by Play and Simulate, cleared by RuntimeInit and Stop. While it is false, Update only
	/// hides a Mesh renderer and returns.
	/// </summary>
	[HideInInspector]
	public bool isPlaying;

	public bool keepWorldPositionWhilePlaying;
	public bool worldRotationIsZero;
	/// <summary>
	/// Captured in Awake, in Play, or in Simulate while not playing. KeepWorldPosition pins
	/// transform.position to storedWorldPos, and Stop restores storedLocalPos.
	/// </summary>
	[HideInInspector]
	public Vector3 storedWorldPos;
	[HideInInspector]
	public Vector3 storedLocalPos;

	public float startTime;
	public bool loop;
	[HideInInspector]
	public int playInLoop;
	/// <summary>
	/// Seconds of Mesh visibility and of the material animation. Simulate and Update hide the Mesh
	/// renderer once time passes this value.
	/// </summary>
	[HideInInspector]
	public float duration;

	// params for Mesh and TrailMaterial:
	[HideInInspector]
	public bool useMaterialAnim;
	[HideInInspector]
	public VFXMaterialAnim materialAnim;

	[HideInInspector]
	public VFXMaterialAnimator materialAnimator;

	// params for MeshFrame:
	[HideInInspector]
	public VFXMeshFrame vfxMeshFrame;

	// params for Animator:
	[HideInInspector]
	public Animator animator;
	[HideInInspector]
	public float animatorSpeed = 1f;
	[HideInInspector]
	public AnimationClip animClip;

	// params for TrailMaterial:
	[HideInInspector]
	public float trailStartTime;
	[HideInInspector]
	public float trailEndTime;
	[HideInInspector]
	public float trailFadeOut;
	/// <summary>
	/// Written to the trail material's horizontal texture scale. The running phase moves offset x
	/// from -trailLength to 0.
	/// </summary>
	[HideInInspector]
	public float trailLength = 1f;
	
	[HideInInspector]
	public ParticleSystem _particleSystem;
	[HideInInspector]
	public Renderer _renderer;
	[HideInInspector]
	public Material _trailMaterial;

	// Editor only used to preview
	[HideInInspector]
	public Material _editorTempMaterial;
	/// <summary>
	/// Holds the renderer's shared material while the temp copy is in use, so Simulate at time 0
	/// and ReleaseCacheComponentsEditor can put it back.
	/// </summary>
	[HideInInspector]
	public Material _editorOriginalMaterial;
		
	/// <summary>
	/// Seconds since Play, advanced only in Update. Stop and RuntimeInit reset it.
	/// </summary>
	private float timer;
	private float materialTimer;

	/// <summary>
	/// Storing the positions here gives Stop a local position to restore even if Play never ran.
	/// </summary>
	void Awake() {
		if ( keepWorldPositionWhilePlaying ) {
			StorePositions();
		}
	}

	#region Init

	/// <summary>
	/// Editor setup before previewing with Simulate; in play mode it returns at once. For
	/// TrailMaterial it copies the shared material once, and only when no copy exists, so preview
	/// writes to texture scale and offset land on the copy and not on the asset.
	/// ReleaseCacheComponentsEditor undoes this.
	/// </summary>
	public void GetCacheComponentsEditor() {
		if ( Application.isPlaying ) {
			return;
		} 
		if ( type == Type.ParticleSystem ) {
			_particleSystem = GetComponent<ParticleSystem>();
		} else if ( type == Type.Mesh ) {
			_renderer = GetComponent<Renderer>();
		} else if ( type == Type.TrailMaterial ) {
			_renderer = GetComponent<Renderer>();
			if ( _editorTempMaterial == null && _renderer != null ) {
				_editorOriginalMaterial = _renderer.sharedMaterial;
				if ( _editorOriginalMaterial != null ) {
					_editorTempMaterial = Instantiate(_editorOriginalMaterial) as Material;
					_trailMaterial = _editorTempMaterial;
				}
			}
		} else if ( type == Type.MaterialAnimator ) {
			materialAnimator = GetComponent<VFXMaterialAnimator>();
		}
	}

	/// <summary>
	/// The original shared material goes back on the renderer before the copy is destroyed, so the
	/// renderer never points at a destroyed material.
	/// </summary>
	public void ReleaseCacheComponentsEditor() {
		if ( type == Type.TrailMaterial ) {
			if ( _editorTempMaterial != null ) {
				_renderer.sharedMaterial = _editorOriginalMaterial;
				DestroyImmediate(_editorTempMaterial);
				_editorTempMaterial = null;
				_trailMaterial = null;
				_editorOriginalMaterial = null;
			}
		}
	}

	/// <summary>
	/// Puts the element into its stopped, hidden state before any Play. Most branches fetch their
	/// component if it is missing and return early when it is absent, which leaves the GameObject
	/// as it was.
	/// </summary>
	public void RuntimeInit() {
		timer = 0f;
		isPlaying = false;
		if ( type == Type.ParticleSystem ) {
			if ( !_particleSystem ) {
				_particleSystem = GetComponent<ParticleSystem>();
			}
			if ( !_particleSystem ) {
				return;
			}
			// Emission is switched off as well as stopped, since Play and Simulate switch it back
			// on explicitly.
			ParticleSystem.EmissionModule emission = _particleSystem.emission;
			emission.enabled = false;
			_particleSystem.Stop();
			_particleSystem.Clear();
			gameObject.SetActive( false );
		} else if ( type == Type.Mesh ) {
			if ( !_renderer ) {
				_renderer = GetComponent<Renderer>();
			}
			if ( !_renderer ) {
				return;
			}
			InitMaterial();
			_renderer.enabled = false;
		} else if ( type == Type.MeshFrame ) {
			if ( !vfxMeshFrame ) {
				vfxMeshFrame = gameObject.GetComponent<VFXMeshFrame>();
			}
			if ( !vfxMeshFrame ) {
				return;
			}
			vfxMeshFrame.Stop();
		} else if ( type == Type.Animator ) {
			if ( !animator ) {
				animator = gameObject.GetComponent<Animator>();
			}
			if ( !animClip ) {
				return;
			}
			gameObject.SetActive( false );
		} else if ( type == Type.TrailMaterial ) {
			if ( !_renderer ) {
				_renderer = GetComponent<Renderer>();
			}
			if ( !_renderer ) {
				return;
			}
			// Renderer.material gives this renderer its own material instance, so the texture
			// scale and offset changes affect only this trail.
			_trailMaterial = _renderer.material;
			if ( !_trailMaterial ) {
				return;
			}
			Vector2 textureScale = _trailMaterial.mainTextureScale;
			textureScale.x = trailLength;
			_trailMaterial.mainTextureScale = textureScale;
			gameObject.SetActive( false );
		} else if ( type == Type.GameObjectActivate ) {
			// Receivers get the message before the GameObject is deactivated.
			gameObject.SendMessage( "VFXElement_RuntimeInit", SendMessageOptions.DontRequireReceiver );
			gameObject.SetActive( false );
		} else if ( type == Type.MaterialAnimator ) {
			if ( !materialAnimator ) {
				materialAnimator = GetComponent<VFXMaterialAnimator>();
			}
			materialAnimator.time = 0;	
		}
	}

	#endregion

	/// <summary>
	/// A second call while playing is ignored, so materialTimer and the stored positions are not
	/// reset mid-effect.
	/// </summary>
	public void Play() {
		if ( isPlaying ) {
			return;
		}
		isPlaying = true;
		materialTimer = 0f;
		if ( keepWorldPositionWhilePlaying ) {
			StorePositions();
		}
		if ( worldRotationIsZero ) {
			InitWorldRotation();
		}
		if ( type == Type.ParticleSystem ) {
			if ( !_particleSystem ) {
				return;
			}
			gameObject.SetActive( true );
			// Cancels a DelayedDeactivate left by an earlier soft Stop, which would otherwise
			// switch the object off during this play.
			StopAllCoroutines();
			EnableParticleSystemEmission(_particleSystem, true);
			_particleSystem.Play();
		} else if ( type == Type.Mesh ) {
			if ( !_renderer ) {
				return;
			}
			// Rebuilds the clone from refMaterial so material changes from the previous run do not
			// carry over.
			InitMaterial();
			_renderer.enabled = true;
		} else if ( type == Type.Animator ) {
			if ( !animClip ) {
				return;
			}
			gameObject.SetActive( true );
			animator.speed = animatorSpeed;
			// Restarts the clip on layer 0 from normalised time 0.
			animator.Play( animClip.name, 0, 0 );
		} else if ( type == Type.TrailMaterial ) {
			if ( !_trailMaterial ) {
				return;
			}
			if ( !_renderer ) {
				return;
			}
			gameObject.SetActive( true );
		} else if ( type == Type.GameObjectActivate ) {
			gameObject.SetActive( true );
			gameObject.SendMessage( "VFXElement_Play", SendMessageOptions.DontRequireReceiver );
		} 
	}

	/// <summary>
	/// Sets the element to its state at time seconds after Play, without reading timer. It also
	/// marks the element as playing, so later Update calls keep advancing timer.
	/// </summary>
	public void Simulate(float time) {
		// The first Simulate on a stopped element records the current position, and later calls
		// pin the world position to it.
		if ( keepWorldPositionWhilePlaying ) {
			if ( isPlaying ) {
				KeepWorldPosition();
			} else {
				StorePositions();
			}
		}
		if ( worldRotationIsZero ) {
			InitWorldRotation();
		}
		isPlaying = true;
		if ( type == Type.ParticleSystem ) {
			if ( !_particleSystem ) {
				return;
			}
			gameObject.SetActive( true );
			EnableParticleSystemEmission(_particleSystem, true);
			if ( isPlaying ){
				_particleSystem.Simulate( time );
			} else {
				_particleSystem.Simulate( 0f );
			}
		} else if ( type == Type.Mesh ) {
			if ( !_renderer ) {
				return;
			}
			// The clone is destroyed and recreated on every call, so a scrubbed frame does not
			// depend on the one before it.
			InitMaterial();
			_renderer.enabled = true;
			if ( time > duration ) {
				_renderer.enabled = false;
			} else {
				_renderer.enabled = true;
			}
			// Animate material
			if ( useMaterialAnim ) {
				// This equals time / duration clamped to [0,1]. With startTime 2, duration 4 and
				// time 1 it is InverseLerp(2, 6, 3) = 0.25.
				float lerpVal = Mathf.InverseLerp(	startTime, 
													( startTime + duration ),
													( time + startTime ) );
				materialAnim.material.SetColor("_TintColor", materialAnim.colorGradient.Evaluate(lerpVal));
				materialAnim.material.mainTextureOffset = materialAnim.scrollDir * ( materialAnim.scrollSpeed * time );
			}
		} else if ( type == Type.MeshFrame ) {
			if ( !vfxMeshFrame ) {
				vfxMeshFrame = gameObject.GetComponent<VFXMeshFrame>();
			}
			if ( isPlaying ){
				vfxMeshFrame.Simulate( time );
			} else {
				vfxMeshFrame.Simulate( 0f );
			}
		} else if ( type == Type.Animator ) {
			if ( !animator ) {
				animator = gameObject.GetComponent<Animator>();
			}
			if ( !animClip ) {
				return;
			}
			gameObject.SetActive( true );
			animClip.SampleAnimation( animator.gameObject, time * animatorSpeed );
		} else if ( type == Type.TrailMaterial ) {
			if ( !_trailMaterial || !_renderer ) {
				return;
			}
			// The copy made by GetCacheComponentsEditor is shown for any time after 0. At 0 or
			// below the renderer gets the original material back.
			if ( time > 0f ) {
				_renderer.sharedMaterial = _editorTempMaterial;
			} else {
				_renderer.sharedMaterial = _editorOriginalMaterial;
			}
			gameObject.SetActive( true );	
			Vector2 textureScale = _trailMaterial.mainTextureScale;
			textureScale.x = trailLength;
			_trailMaterial.mainTextureScale = textureScale;
			float scaleX = _trailMaterial.mainTextureScale.x;
			Vector2 textureOffset = _trailMaterial.mainTextureOffset;
			// This local shadows the field and holds the trail window length. Example: with
			// trailStartTime 0.5, trailEndTime 1.5, trailLength 2 and time 1, lerp is 0.5 and
			// offset x is -1. With trailFadeOut 0.5 and time 2, lerp is 1.5, fade is 1, offset x
			// is 1 and the renderer is hidden.
			float duration = ( trailEndTime - trailStartTime );
			float frame = time - trailStartTime;
			float lerp = (frame / duration);
			// Before start
			if ( lerp < 0f ) {
				_renderer.enabled = false;
			// Running
			} else if ( lerp <= 1 ) {
				_renderer.enabled = true;
				textureOffset.x = Mathf.Lerp( -scaleX, 0f, lerp );
				_trailMaterial.mainTextureOffset = textureOffset;
			// Fade out	
			} else {
				float fade = ( lerp - 1 ) * ( 1f / trailFadeOut );
				textureOffset.x = Mathf.Lerp( 0f, 1f, fade );
				_trailMaterial.mainTextureOffset = textureOffset;
				if ( fade >= 1 ) {
					_renderer.enabled = false;
				}
			}
		}
		if ( type == Type.MaterialAnimator ) {
			if ( !materialAnimator ) {
				return;
			}
			// Converts seconds into the animator's normalised time. With duration 2 and time 0.5
			// it sets 0.25.
			materialAnimator.time = time * (1f / materialAnimator.duration);	
		}
	}

	void Update() {
		// Our attempt to reset ghost render.
		if ( !isPlaying ) {
			if ( type == Type.Mesh ) {
				_renderer.enabled = false;	
			}
			return;
		} else {
			if ( type == Type.Mesh ) {
				_renderer.enabled = true;	
			}
		}
		// From here on, Update applies the same per-type steps as Simulate, but driven by the
		// accumulated timer.
		timer += Time.deltaTime;
		if ( keepWorldPositionWhilePlaying ) {
			KeepWorldPosition();
		}
		if ( worldRotationIsZero ) {
			InitWorldRotation();
		}
		if ( type == Type.Mesh ) {
			if ( timer > duration ) {
				_renderer.enabled = false;	
			} else {
				_renderer.enabled = true;	
			}
		}
		if ( type == Type.MeshFrame ) {
			if ( !vfxMeshFrame ) {
				vfxMeshFrame = gameObject.GetComponent<VFXMeshFrame>();
			}
			if ( !vfxMeshFrame ) {
				return;
			}
			vfxMeshFrame.Simulate( timer );
		}
		if ( useMaterialAnim ) {
			// Unlike timer, materialTimer is normalised to [0,1] by duration, and Play, not Stop,
			// resets it.
			materialTimer +=  Time.deltaTime * ( 1f / duration );
			materialAnim.material.SetColor("_TintColor", materialAnim.colorGradient.Evaluate(materialTimer));
			materialAnim.material.mainTextureOffset = materialAnim.scrollDir * ( materialAnim.scrollSpeed * materialTimer );
		}
		if ( type == Type.Animator ) {
			if ( !animClip ) {
				return;
			}
		}
		if ( type == Type.TrailMaterial ) {
			// Same trail window logic as in Simulate, but without rewriting the texture scale each
			// frame.
			float scaleX = _trailMaterial.mainTextureScale.x;
			Vector2 textureOffset = _trailMaterial.mainTextureOffset;
			float duration = ( trailEndTime - trailStartTime );
			float frame = timer - trailStartTime;
			float lerp = frame / duration;
			// Before start
			if ( lerp < 0f ) {
				_renderer.enabled = false;
			// Running
			} else if ( lerp <= 1 ) {
				_renderer.enabled = true;
				textureOffset.x = Mathf.Lerp( -scaleX, 0f, lerp );
				_trailMaterial.mainTextureOffset = textureOffset;
			// Fade out	
			} else {
				float fade = ( lerp - 1 ) * ( 1f / trailFadeOut );
				textureOffset.x = Mathf.Lerp( 0f, 1f, fade );
				_trailMaterial.mainTextureOffset = textureOffset;
				if ( fade >= 1 ) {
					_renderer.enabled = false;
				}
			}
		}
		if ( type == Type.GameObjectActivate ) {
			// Passes the elapsed seconds to every component on this GameObject that defines
			// VFXElement_Simulate(float).
			gameObject.SendMessage( "VFXElement_Simulate", timer, SendMessageOptions.DontRequireReceiver );
		}
		if ( type == Type.MaterialAnimator ) {
			if ( !materialAnimator ) {
				return;
			}
			materialAnimator.time = timer * (1f / materialAnimator.duration);
		}
	}

    /// <summary>
    /// Resets timer and isPlaying and, when the position is pinned, restores the stored local
    /// position. For particle systems, hardStop hides them at once. Otherwise emission stops and,
    /// in a running build with the object active, the object is switched off after startLifetime
    /// seconds so live particles can finish.
    /// </summary>
    public void Stop(bool hardStop)
    {
        timer = 0;
        isPlaying = false;
        if (keepWorldPositionWhilePlaying) {
            InitPosition();
        }
        if (type == Type.ParticleSystem)
        {
            if (!_particleSystem) {
                return;
            }
            if (hardStop) {
                _particleSystem.Stop();
                _particleSystem.Clear();
                gameObject.SetActive(false);
            }
            // Stop emitting, but let existing particles die out by 
            // deferring the disabling of this gameObject.
            EnableParticleSystemEmission(_particleSystem, false);
            // A hard stop has already deactivated the object, so activeInHierarchy is false and no
            // coroutine starts. Unity cannot start a coroutine on an inactive object anyway.
            if (!hardStop && !Application.isEditor && gameObject.activeInHierarchy) {
                StartCoroutine(DelayedDeactivate(_particleSystem.startLifetime));
            }
            if (!Application.isPlaying)
            {
                // Outside play mode, simulating to 0 clears the previewed particles.
                _particleSystem.Simulate(0);
            }
        }
        else if (type == Type.Mesh)
        {
            if (!_renderer) {
                return;
            }
            _renderer.enabled = false;
        }
        else if (type == Type.MeshFrame)
        {
            if (!vfxMeshFrame)
            {
                vfxMeshFrame = gameObject.GetComponent<VFXMeshFrame>();
            }
            if (!vfxMeshFrame) {
                return;
            }
            vfxMeshFrame.Stop();
        }
        else if (type == Type.Animator)
        {
            if (!animator)
            {
                animator = gameObject.GetComponent<Animator>();
            }
            if (!animClip) {
                return;
            }
            gameObject.SetActive(false);
        }
        else if (type == Type.TrailMaterial)
        {
            gameObject.SetActive(false);
            if (_renderer) {
                _renderer.enabled = false;
            }
            if (_trailMaterial)
            {
                Vector2 textureOffset = _trailMaterial.mainTextureOffset;
                textureOffset.x = 0;
                _trailMaterial.mainTextureOffset = textureOffset;
            }
        }
        else if (type == Type.GameObjectActivate)
        {
            gameObject.SendMessage("VFXElement_Stop", SendMessageOptions.DontRequireReceiver);
            gameObject.SetActive(false);
        }
        else if (type == Type.MaterialAnimator)
        {
            if (!materialAnimator) {
                return;
            }
            materialAnimator.time = 0;
        }
    }

    /// <summary>
    /// refMaterial is taken only on the first call, before the renderer points at a clone, so later
    /// calls clone the original and not a previous clone. The old clone is destroyed before the new
    /// one is assigned.
    /// </summary>
    void InitMaterial() {
		if ( !_renderer ) {
			return;
		}
		if ( !materialAnim.refMaterial ) {
			materialAnim.refMaterial = _renderer.sharedMaterial;
		}	
		if ( materialAnim.material ) {
			DestroyImmediate( materialAnim.material );
		}
		materialAnim.material = new Material( materialAnim.refMaterial );
		materialAnim.material.name = materialAnim.refMaterial.name + "_clone";
		_renderer.sharedMaterial = materialAnim.material;
	}

	void EnableParticleSystemEmission( ParticleSystem ps, bool value ) {
		if ( ps == null ) {
			return;
		}
		ParticleSystem.EmissionModule emission = ps.emission;
		emission.enabled = value;
	}

	/// <summary>
	/// Play's StopAllCoroutines cancels this wait before it finishes.
	/// </summary>
	IEnumerator DelayedDeactivate(float delay) {
		yield return Yielders.WaitForSeconds(delay);
		gameObject.SetActive (false);
	}

	void StorePositions() {
		storedWorldPos = transform.position;
		storedLocalPos = transform.localPosition;
	}
	
	/// <summary>
	/// Only the world position is pinned. Rotation is handled by InitWorldRotation, and scale is
	/// left alone.
	/// </summary>
	void KeepWorldPosition() {
		transform.position = storedWorldPos;
	}

	void InitPosition() {
		transform.localPosition = storedLocalPos;
	}
	
	void InitWorldRotation() {
		transform.rotation = Quaternion.identity;
	}
}
