/*
 * Animates shader properties of a renderer through a MaterialPropertyBlock, so the values are
 * applied per renderer instead of being written into the material. Each VFXMaterialAnimatorParam
 * holds a property name, its cached ID, and a curve or gradient for its type.
 * VFXMaterialAnimator.Sample evaluates every param at a normalized time and writes the results
 * into the block. Update samples the inspector time every frame, in edit mode too, and can keep
 * the renderer switched on only while that time lies strictly inside (0,1).
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class VFXMaterialAnimatorParam
{
    public enum Type
    {
        Color,
        Float,
        TexVector
    };
    public Type type;

    public string param = "_ShaderParam";
    /// <summary>
    /// Filled by GetParamID and read by Sample, so GetParamID has to run (through
    /// VFXMaterialAnimator.Init) after param is set.
    /// </summary>
    public int paramID { get; private set; }

    public int paramIndex = -1;

    public AnimationCurve floatAnim = new AnimationCurve();

    public Gradient colorAnim = new Gradient();

    public AnimationCurve vectorAnimOffsetU = new AnimationCurve();
    public AnimationCurve vectorAnimOffsetV = new AnimationCurve();
    public AnimationCurve vectorAnimTilingU = new AnimationCurve();
    public AnimationCurve vectorAnimTilingV = new AnimationCurve();

    public void GetParamID()
    {
        paramID = Shader.PropertyToID(param);
    }

    /// <summary>
    /// Each Evaluate method returns a neutral value (clear, 0, or a zero vector) when the param's
    /// type is a different one, so only the curve that matches type is used.
    /// </summary>
    public Color EvaluateColor(float relativeTime)
    {
        if (type == Type.Color)
        {
            return colorAnim.Evaluate(relativeTime);
        }
        else
        {
            return Color.clear;
        }
    }
    public Color EvaluateColor(float duration, float time)
    {
        float relativeTime = GetRelativeTime(duration, time);
        return EvaluateColor(relativeTime);
    }

    public float EvaluateFloat(float relativeTime)
    {
        if (type == Type.Float)
        {
            return floatAnim.Evaluate(relativeTime);
        }
        else
        {
            return 0;
        }
    }

    public float EvaluateFloat(float duration, float time)
    {
        float relativeTime = GetRelativeTime(duration, time);
        return EvaluateFloat(relativeTime);
    }

    public Color EvaluateVector(float relativeTime)
    {
        if (type == Type.TexVector)
        {
            // Packs tiling into x,y and offset into z,w, the layout Unity uses for a texture's _ST
            // scale-and-offset vector; the Vector4 converts implicitly to the Color return type
            // and converts back when it is set on the block.
            Vector4 vec = new Vector4(vectorAnimTilingU.Evaluate(relativeTime),
                                        vectorAnimTilingV.Evaluate(relativeTime),
                                        vectorAnimOffsetU.Evaluate(relativeTime),
                                        vectorAnimOffsetV.Evaluate(relativeTime));
            return vec;
        }
        else
        {
            return Vector4.zero;
        }
    }

    public Color EvaluateVector(float duration, float time)
    {
        float relativeTime = GetRelativeTime(duration, time);
        return EvaluateVector(relativeTime);
    }

    /// <summary>
    /// Converts seconds to a fraction of duration: 0.5 seconds of a 2-second duration gives 0.25. A
    /// zero or negative duration yields 0 instead of dividing.
    /// </summary>
    float GetRelativeTime(float duration, float time)
    {
        float relativeTime = 0f;
        if (duration > 0)
        {
            relativeTime = time / duration;
        }
        return relativeTime;
    }
}

[ExecuteInEditMode]
public class VFXMaterialAnimator : MonoBehaviour
{
    public Renderer m_renderer;
    bool rendererExists;

    [Range(0f, 1f)]
    public float time;
    public bool enableDisableRenderer = true;
    public float duration = 1f;

    [HideInInspector]
    public MaterialPropertyBlock mpb;

    [HideInInspector]
    public List<VFXMaterialAnimatorParam> parameters;

    void OnEnable()
    {
        Init();
    }

    void Update()
    {
        Sample(time);
    }

    /// <summary>
    /// Prepares the property block and caches the property ID of every param. OnEnable calls it;
    /// IDs are cached only here, so it must run again after params are added or renamed.
    /// </summary>
    public void Init()
    {
        if (RendererExists())
        {
            mpb = new MaterialPropertyBlock();
            m_renderer.GetPropertyBlock(mpb);
            // Clearing right after the read leaves an empty block, so only this animator's values
            // are applied.
            mpb.Clear();
        }

        if (parameters == null)
        {
            parameters = new List<VFXMaterialAnimatorParam>();
        }

        if (parameters.Count < 1)
        {
            return;
        }

        for (int i = 0; i < parameters.Count; i++)
        {
            parameters[i].GetParamID();
        }
    }

    public void Sample(float _time)
    {
        if (m_renderer == null)
        {
            return;
        }

        // Runs before the enabled check, so time alone decides visibility; while the renderer is
        // off, no properties are written.
        HandleRendererEnable(_time);

        if (!m_renderer.enabled)
        {
            // Only update parameters is renderer is enabled
            return;
        }

        if (parameters == null || parameters.Count < 1)
        {
            return;
        }

        if (mpb == null)
        {
            mpb = new MaterialPropertyBlock();
        }

        for (int i = 0; i < parameters.Count; i++)
        {
            if (parameters[i] != null)
            {
                switch (parameters[i].type)
                {
                    case VFXMaterialAnimatorParam.Type.Color:
                        // _time goes straight in as the relative time, so Sample expects a value
                        // already normalized to [0,1], and duration plays no part here.
                        mpb.SetColor(parameters[i].paramID, parameters[i].EvaluateColor(_time));
                        break;
                    case VFXMaterialAnimatorParam.Type.Float:
                        mpb.SetFloat(parameters[i].paramID, parameters[i].EvaluateFloat(_time));
                        break;
                    case VFXMaterialAnimatorParam.Type.TexVector:
                        mpb.SetVector(parameters[i].paramID, parameters[i].EvaluateVector(_time));
                        break;
                    default:
                        break;
                }
            }
        }

        m_renderer.SetPropertyBlock(mpb);
    }

    void HandleRendererEnable(float _time)
    {
        if (!enableDisableRenderer)
        {
            return;
        }

        // Both ends are excluded: time 0 and time 1 hide the renderer, while 0.5 shows it.
        if (_time > 0 && _time < 1f)
        {
            if (!m_renderer.enabled)
            {
                m_renderer.enabled = true;
            }
        }
        else
        {
            if (m_renderer.enabled)
            {
                m_renderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Falls back to a Renderer on this GameObject when none is assigned, stores it in m_renderer,
    /// and returns whether a renderer is available.
    /// </summary>
    bool RendererExists()
    {
        rendererExists = false;

        if (m_renderer == null)
        {
            m_renderer = GetComponent<Renderer>();
        }
        else
        {
            rendererExists = true;
        }

        if (m_renderer != null)
        {
            rendererExists = true;
        }

        return rendererExists;
    }
}
