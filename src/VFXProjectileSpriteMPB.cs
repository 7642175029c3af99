/*
 * Styles a projectile sprite through a MaterialPropertyBlock on its SpriteRenderer, so per-object
 * shader values stay off the shared material. Init resolves shader property IDs and writes the
 * default global, noise and three channel settings plus the sprite texture. In play mode, OnEnable
 * also sets up an optional particle trail and point light. SetState switches light and trail on or
 * off for a projectile state, then overwrites the block with that state's settings component or
 * falls back to the defaults. The nested Global, Noise and Channel classes hold the editable
 * values and the cached property IDs.
 */
using UnityEngine;
using System.Collections;
using System;

[ExecuteInEditMode]
public class VFXProjectileSpriteMPB : MonoBehaviour 
{
    // misc
    [HideInInspector]
    public MaterialPropertyBlock _mpb;
    /// <summary>
    /// Fetched in Init from this object; Init, OnDisable and SetState all read its sprite's
    /// texture, so a sprite must be assigned.
    /// </summary>
    [HideInInspector]
    public SpriteRenderer _renderer;
    /// <summary>
    /// Lets Init return early on later calls in play mode; in edit mode Init reruns fully and
    /// builds a fresh block each time.
    /// </summary>
    private bool isInitialized = false;

    // editable props
    public Global global = new Global();
    public Noise noise = new Noise();
    public Channel channelR = new Channel(Color.red);
    public Channel channelG = new Channel(Color.yellow);
    public Channel channelB = new Channel(Color.white);
    /// <summary>
    /// A null entry here makes SetState fall back to the default values above for that state.
    /// </summary>
    public PerStateSettings perStateSettings = new PerStateSettings();

    #region Unity

    /// <summary>
    /// Init runs in both modes so inspector edits show on the sprite; the trail and light are only
    /// set up while playing.
    /// </summary>
    void OnEnable()
    {
        Init();

        if (!Application.isPlaying) return;

        if (this.global.useParticleTrail)
        {
            InitParticleTrail();
        }

        if (this.global.usePointLight)
        {
            InitPointLight();
        }
    }

    void OnDisable()
    {
        // In play mode, stops any pending delayed trail start by its name, disables the light, and
        // stops and empties the trail.
        if (Application.isPlaying)
        {
            // stop coroutine for trail play
            this.StopCoroutine("TrailPlayDelayed");

            if( this.global.light != null ) this.global.light.enabled = false;

            if (this.global.trail != null)
            { 
                this.global.trail.Stop();
                this.global.trail.Clear();
            }
        }

        if (!Application.isPlaying)
        {
            // In edit mode, the block is reduced to just the sprite texture, so the shader values
            // stop showing on the renderer.
            if (this._mpb != null)
            {
                _mpb.Clear();
                _mpb.SetTexture(global.textureNameID, this._renderer.sprite.texture);
                _renderer.SetPropertyBlock(_mpb);
            }
        }
    }

    #endregion
    #region class

    /// <summary>
    /// Turns light and reflection probes off on the renderer, then rebuilds the block from scratch.
    /// In play mode an existing block is reused.
    /// </summary>
    void Init()
    {
        if (Application.isPlaying && this.isInitialized) return;

        _renderer = this.GetComponent<SpriteRenderer>();
        _renderer.lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
        _renderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;

        if (Application.isPlaying)
        {
            if (_mpb == null)
            {
                _mpb = new MaterialPropertyBlock();
            }
        } else {
            this._mpb = new MaterialPropertyBlock();
        }

        // GetPropertyBlock fills _mpb with the renderer's current values; the Clear two steps
        // later discards them.
        _renderer.GetPropertyBlock(_mpb);

        // IDs must be resolved before SetProperties, which writes every value by ID.
        GetPropertiesID();
        this._mpb.Clear();
        SetProperties();

        // The sprite texture is written to _MainTex after every rebuild, since Clear removed any
        // earlier value.
        _mpb.SetTexture(global.textureNameID, _renderer.sprite.texture);
        _renderer.SetPropertyBlock(_mpb);

        this.isInitialized = true;
    }

    /// <summary>
    /// Caches shader property IDs on the nested settings objects. Channel R maps to the outer glow
    /// properties, G to the inner glow and B to the core.
    /// </summary>
    void GetPropertiesID()
    {        
        global.textureNameID = Shader.PropertyToID("_MainTex");
        global.colorNameID = Shader.PropertyToID("_Color");
        global.coreGlowNameId = Shader.PropertyToID("_CoreGlow");

        noise.paramsNameID = Shader.PropertyToID("_NoiseParams");

        channelR.colorNameID = Shader.PropertyToID("_OuterGlowColor");
        channelR.paramsNameID = Shader.PropertyToID("_OuterGlowParams");

        channelG.colorNameID = Shader.PropertyToID("_InnerGlowColor");
        channelG.paramsNameID = Shader.PropertyToID("_InnerGlowParams");

        channelB.colorNameID = Shader.PropertyToID("_CoreColor");
        channelB.paramsNameID = Shader.PropertyToID("_CoreParams");
    }

    /// <summary>
    /// Packs each group into one Vector4 per shader parameter: noise as (dir.x, dir.y, scale,
    /// disto), each channel as (boost, pulseSpeed, pulseMin, pulseMax). With the field
    /// initializers, noise gives (0.1, 0.2, 0.3, 0.1) and a channel gives (1, 0, 0, 1).
    /// </summary>
    void SetProperties()
    {
        _mpb.SetColor(global.colorNameID, global.color);
        _mpb.SetFloat(global.coreGlowNameId, global.coreGlow);

        _mpb.SetVector(noise.paramsNameID, new Vector4(noise.dir.x, noise.dir.y, noise.scale, noise.disto));
        
        _mpb.SetColor(channelR.colorNameID, channelR.color);
        _mpb.SetVector(channelR.paramsNameID, new Vector4(channelR.boost, channelR.pulseSpeed, channelR.pulseMin, channelR.pulseMax));

        _mpb.SetColor(channelG.colorNameID, channelG.color);
        _mpb.SetVector(channelG.paramsNameID, new Vector4(channelG.boost, channelG.pulseSpeed, channelG.pulseMin, channelG.pulseMax));

        _mpb.SetColor(channelB.colorNameID, channelB.color);
        _mpb.SetVector(channelB.paramsNameID, new Vector4(channelB.boost, channelB.pulseSpeed, channelB.pulseMin, channelB.pulseMax));
    }

    /// <summary>
    /// Without an assigned trail, loads a prefab from Resources, instantiates it and gives its
    /// particles the R channel color. If the resource cannot be loaded, it logs a warning and
    /// returns with no trail. Otherwise the trail is parented at this object's origin with unit
    /// local scale, stopped, and started again later by TrailPlayDelayed.
    /// </summary>
    void InitParticleTrail()
    {
        GameObject trailGO = null;

        if( this.global.trail == null)
        {   
            var resourceObject = Resources.Load("VFXProjectile/VFXProjectile_Trail", typeof(UnityEngine.Object));
            if (resourceObject == null)
            {
                Debug.LogWarning("Can't find resource", gameObject);
                return;
            }
            trailGO = Instantiate(resourceObject as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            this.global.trail = trailGO.GetComponent<ParticleSystem>();
            
            this.global.trail.startColor = this.channelR.color;
        } else {
            trailGO = this.global.trail.gameObject;
        }

        if (trailGO != null)
        {
            trailGO.transform.parent = this.transform;
            trailGO.transform.localPosition = Vector3.zero;
            trailGO.transform.localScale = Vector3.one;
        }
        
        this.global.trail.Stop();

        // this.global.trail.Play() must be delayed 
        this.StopCoroutine("TrailPlayDelayed");
        // Stopping any running copy first keeps repeated calls from queuing more than one delayed
        // start.
        this.StartCoroutine("TrailPlayDelayed");
    }

    // needed because rotation takes time, see in state
    IEnumerator TrailPlayDelayed()
    {
        // Two null yields wait two frames before Play. The coroutine is started and stopped by its
        // name string, so renaming the method breaks those calls.
        yield return null;
        yield return null;
        this.global.trail.Play();
    }

    /// <summary>
    /// Creates the light only once, as a child named PointLight with per-vertex rendering. Every
    /// enable then sets its color to the R channel, its intensity to 2 and its range to twice the
    /// object's world x scale; for example, an x scale of 0.5 gives range 1.
    /// </summary>
    void InitPointLight()
    {
        if (global.light == null)
        {
            GameObject light = new GameObject("PointLight");
            light.transform.parent = this.transform;
            light.transform.localPosition = Vector3.zero;
            light.transform.localScale = Vector3.one;
            // HideInHierarchy keeps the helper object out of the Hierarchy window.
            light.hideFlags = HideFlags.HideInHierarchy;

            this.global.light = light.AddComponent<Light>();

            this.global.light.type = LightType.Point;
            this.global.light.renderMode = LightRenderMode.ForceVertex;
        }
        this.global.light.enabled = true;
        this.global.light.color = this.channelR.color;
        this.global.light.range = this.transform.lossyScale.x * 2; 
        this.global.light.intensity = 2;
        
    }

    /// <summary>
    /// Fade, Destroy and Impact turn the light off and stop and clear the trail; Transform, Damage
    /// and any other state enable the light and play the trail. A missing light or trail is
    /// skipped.
    /// </summary>
    void HandlesLightAndTrail(VFXProjectile.State state)
    {
        bool state_light_and_trail = true; 
        switch (state)
        {
            case VFXProjectile.State.Fade:
            case VFXProjectile.State.Destroy:
            case VFXProjectile.State.Impact:
                state_light_and_trail = false;
                break;
            case VFXProjectile.State.Transform:
            case VFXProjectile.State.Damage:
            default:
               break;
        }

        if( this.global.light != null) this.global.light.enabled = state_light_and_trail;

        if (this.global.trail != null)
        {
            if (state_light_and_trail)
            {
                this.global.trail.Play();
            } else {
                this.global.trail.Stop();
                this.global.trail.Clear();
            }
        }
    }

    /// <summary>
    /// Does nothing before Init has created the block. The state's component, or the defaults when
    /// that entry is null or the state is not one of the five listed, overwrites every shader
    /// value. The texture is then re-added and the block applied.
    /// </summary>
    public void SetState(VFXProjectile.State state)
    {
        if ( this._mpb == null )return;

        HandlesLightAndTrail(state);
        VFXProjectileSpriteStateMPB stateMPB = null;
        switch (state)
        {
            case VFXProjectile.State.Transform:
                stateMPB = perStateSettings.TransformMPB;
                break;
            case VFXProjectile.State.Damage:
                stateMPB = perStateSettings.DamageMPB;
                break;
            case VFXProjectile.State.Destroy:
                stateMPB = perStateSettings.DestroyMPB;
                break;
            case VFXProjectile.State.Fade:
                stateMPB = perStateSettings.FadeMPB;
                break;
            case VFXProjectile.State.Impact:
                stateMPB = perStateSettings.ImpactMPB;
                break;
            default:
            break;
        }

        if(stateMPB == null) 
        {
            SetProperties();
            _mpb.SetTexture(global.textureNameID, _renderer.sprite.texture);
            
        }else{
            SetCustomProperties(stateMPB);
            _mpb.SetTexture(global.textureNameID, _renderer.sprite.texture);
        }

        _renderer.SetPropertyBlock(_mpb);
    }


    /// <summary>
    /// Writes the same shader properties as SetProperties, but takes the values from the state
    /// component and keys them by this component's cached IDs; the ID fields inside the state
    /// component's objects are not read.
    /// </summary>
    void SetCustomProperties(VFXProjectileSpriteStateMPB stateMPB)
    {
        Global globalFromMPB = stateMPB.global;
        Noise noiseFromMPB = stateMPB.noise;
        Channel channelRFromMPB = stateMPB.channelR;
        Channel channelGFromMPB = stateMPB.channelG;
        Channel channelBFromMPB = stateMPB.channelB;

        _mpb.SetColor(global.colorNameID, globalFromMPB.color);
        _mpb.SetFloat(global.coreGlowNameId, globalFromMPB.coreGlow);

        _mpb.SetVector(noise.paramsNameID, new Vector4(noiseFromMPB.dir.x, noiseFromMPB.dir.y, noiseFromMPB.scale, noiseFromMPB.disto));
        
        _mpb.SetColor(channelR.colorNameID, channelRFromMPB.color);
        _mpb.SetVector(channelR.paramsNameID, new Vector4(channelRFromMPB.boost, channelRFromMPB.pulseSpeed, channelRFromMPB.pulseMin, channelRFromMPB.pulseMax));

        _mpb.SetColor(channelG.colorNameID, channelGFromMPB.color);
        _mpb.SetVector(channelG.paramsNameID, new Vector4(channelGFromMPB.boost, channelGFromMPB.pulseSpeed, channelGFromMPB.pulseMin, channelGFromMPB.pulseMax));

        _mpb.SetColor(channelB.colorNameID, channelBFromMPB.color);
        _mpb.SetVector(channelB.paramsNameID, new Vector4(channelBFromMPB.boost, channelBFromMPB.pulseSpeed, channelBFromMPB.pulseMin, channelBFromMPB.pulseMax));

    }

    #endregion


    /// <summary>
    /// ShallowCopy copies field values as they are, so a copy refers to the same trail and Light
    /// objects as the original.
    /// </summary>
    [System.Serializable]
    public class Global
    {
        /// <summary>
        /// Defaults to half grey at half alpha.
        /// </summary>
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        [Header("Glow Alpha (for Glow Post-FX")]
        [Range(0f, 1f)]
        public float coreGlow;

        public bool useParticleTrail;
        public ParticleSystem trail;

        public bool usePointLight;
        [HideInInspector]
        public Light light;

        [HideInInspector]
        public int textureNameID;

        [HideInInspector]
        public int colorNameID;
        [HideInInspector]
        public int coreGlowNameId;

        public Global ShallowCopy()
        {
            return (Global)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Packed by SetProperties as (dir.x, dir.y, scale, disto); paramsNameID is filled by
    /// GetPropertiesID.
    /// </summary>
    [System.Serializable]
    public class Noise
    {
        [HideInInspector]
        public int paramsNameID;

        [Range(0f, 2f)]
        public float disto = 0.1f;
        public float scale = 0.3f;

        public Vector2 dir = new Vector2(0.1f, 0.2f);

        public Noise ShallowCopy()
        {
            return (Noise)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// One color layer packed into a color and one Vector4 parameter. The constructor sets only the
    /// color; the other fields keep their initializers.
    /// </summary>
    [System.Serializable]
    public class Channel
    {
        public Color color = Color.red;
        [Range(0f, 8f)]
        public float boost = 1f;

        [Range(0f, 100f)]
        public float pulseSpeed;
        [Range(0f, 2f)]
        public float pulseMin;
        [Range(0f, 2f)]
        public float pulseMax = 1f;

        [HideInInspector]
        public int colorNameID;
        [HideInInspector]
        public int paramsNameID;

        public Channel(Color c)
        {
            this.color = c;
        }

        public Channel ShallowCopy()
        {
            return (Channel)this.MemberwiseClone();
        }
    }

    /// <summary>
    /// One optional settings component per projectile state, chosen by SetState's switch on
    /// VFXProjectile.State.
    /// </summary>
    [System.Serializable]
    public class PerStateSettings
    {
        public VFXProjectileSpriteStateMPB TransformMPB;
        public VFXProjectileSpriteStateMPB DamageMPB;
        public VFXProjectileSpriteStateMPB DestroyMPB;
        public VFXProjectileSpriteStateMPB FadeMPB;
        public VFXProjectileSpriteStateMPB ImpactMPB;
    }
}
