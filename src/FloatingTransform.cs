using UnityEngine;

/// <summary>
/// Drifts the object around its starting position in its local X/Y plane using Perlin noise.
/// </summary>
public class FloatingTransform : MonoBehaviour
{
    // Properties
    public float speed = 1.0f;
    public float scale = 1.0f;
    public bool randomisation = false;

    Vector3 referencePosition { get; set; }

    // Variables
    float randomOffset = 0.0f;
    bool initialized = false;
    
    // Public method

    public void ApplyOffset()
    {
        // Lazy start lets ApplyOffset be called from outside before Start has captured the
        // reference position.
        if (!initialized)
        {
            Initialize();
        }

        transform.position = referencePosition + GetOffsetVectorPerlin();
    }

    // Unity methods

    public void Start()
    {
        if (!initialized)
        {
            Initialize();
        }
    }
    
    // Internal methods

    void Initialize()
    {
        referencePosition = transform.position;

        if (randomisation)
        {
            // A random phase keeps several instances from moving in sync.
            randomOffset = Random.Range(0.0f, 1234.0f);
        }

        initialized = true;
    }

    // Unity methods

    // Update is called once per frame
    void Update()
    {
        ApplyOffset();
    }

    Vector3 GetOffsetVectorSinCos()
    {
        float offset = Time.time + randomOffset;

        // Get a phase shifted sin and cos vector
        float x = Mathf.Sin(offset * speed) * 1.0f;
        float y = Mathf.Cos(offset * speed + 1.0f) * 1.0f;

        Vector3 vector = new Vector3(x, y, 0.0f);

        // Transform it to world space
        return transform.TransformDirection(vector);
    }

    Vector3 GetOffsetVectorPerlin()
    {
        float offset = Time.time + randomOffset;
        
        // Creating phase shifted perlin noise
        float x = Mathf.PerlinNoise(0f, offset * speed) * 2 - 1;
        float y = Mathf.PerlinNoise(1f, offset * speed) * 2 - 1;

        // Creating vector from values
        Vector3 vector = new Vector3(x * scale , y * scale , 0.0f);
        
        // Transforming to world space
        return transform.TransformDirection(vector);
    }
}
