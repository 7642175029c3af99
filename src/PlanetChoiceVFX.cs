/*
 * Visual feedback for a planet choice. Every frame the planet spins, and the planet and ring
 * materials receive _ChoiceMin and _ChoiceMax derived from choice in [-1, 1]. Appear and Disappear
 * run a coroutine that fades one opacity value shared by both materials and the alpha of both
 * background sprites. Each call cancels any fade in progress. Opacity is forced to zero at Start
 * and on disable.
 */
using UnityEngine;
using System.Collections;

public class PlanetChoiceVFX : MonoBehaviour
{
    public Transform planet;
    private Renderer planetRenderer;
    public Transform ring;
    private Renderer ringRenderer;
    public SpriteRenderer bg1;
    public SpriteRenderer bg2;

    [Range(-1f, 1f)]
    public float choice = 0f;

    void Start()
    {
        if (planet != null)
        {
            planetRenderer = planet.GetComponent<Renderer>();
        }
        if (ring != null)
        {
            ringRenderer = ring.GetComponent<Renderer>();
        }

        // Set to 0
        SetOpactity(0f);
    }

    void OnDisable()
    {
        StopAllCoroutines();

        SetOpactity(0f);
    }

    void Update()
    {
        // Test Rotation
        planet.Rotate(-Vector3.forward * Time.deltaTime * 4.0f);
        UpdateChoiceFeedback();
    }

    void UpdateChoiceFeedback()
    {
        // Planet
        if (planetRenderer != null)
        {
            SetChoiceMaterial(planetRenderer);
        }
        // Ring
        if (ringRenderer != null)
        {
            SetChoiceMaterial(ringRenderer);
        }
    }

    void SetChoiceMaterial(Renderer _renderer)
    {
        // Example: choice 0.5 gives min 0.5 and max 0.7; choice -0.5 gives min 0.5 and max 0.295.
        // Accessing .material gives each renderer its own material instance.
        if (choice >= 0f)
        {
            _renderer.material.SetFloat("_ChoiceMin", Mathf.Lerp(1f, 0f,  choice));
            _renderer.material.SetFloat("_ChoiceMax", Mathf.Lerp(1.2f, 0.2f, choice));
        }
        else
        {
            _renderer.material.SetFloat("_ChoiceMin", Mathf.Lerp(0f, 1f, Mathf.Abs(choice)));
            _renderer.material.SetFloat("_ChoiceMax", Mathf.Lerp(-0.21f, 0.8f , Mathf.Abs(choice)));
        }
    }

    // Interaction
    public void Appear()
    {
        StopAllCoroutines();

        StartCoroutine(Appear_CR(true));
    }

    public void Disappear()
    {
        StopAllCoroutines();
        
        StartCoroutine(Appear_CR(false));
    }

    IEnumerator Appear_CR(bool appear = true)
    {
        // Starts from the planet material's current _Opacity, so a reversed fade continues from
        // where it stopped; this requires planetRenderer.
        float alpha = planetRenderer.material.GetFloat("_Opacity");
        while (true)
        {
            if(appear) {
               // Opacity changes at one unit per second, so a full fade takes about one second.
               alpha += Time.deltaTime; 
            } else {
               alpha -= Time.deltaTime; 
            }
            alpha = Mathf.Clamp01(alpha);
            SetOpactity(alpha);

            // The coroutine ends once the clamped value reaches 0 or 1.
            if(alpha <= 0f || alpha >= 1f) {
                yield break;
            }

            yield return null;
        }
    }

    
    void SetOpactity(float alpha) {
        if(planetRenderer) {
            planetRenderer.material.SetFloat("_Opacity", alpha);
        }
        if(ringRenderer) {
            ringRenderer.material.SetFloat("_Opacity", alpha);
        }
        if(bg1) {
            bg1.color = new Color(bg1.color.r, bg1.color.g, bg1.color.b, alpha);
        }
        if(bg2) {
            bg2.color = new Color(bg2.color.r, bg2.color.g, bg2.color.b, alpha);
        }
    }

}
