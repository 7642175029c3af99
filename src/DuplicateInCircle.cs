using UnityEngine;

/// <summary>
/// Duplicate given gameObject in a circle. Usefull for monster positioning around a spot.
/// </summary>
[ExecuteInEditMode]
public class DuplicateInCircle : MonoBehaviour {

    public bool executeDuplication = false;

    /// <summary>
    /// Component to duplicate.
    /// </summary>
    public GameObject objectToDuplicate;
    /// <summary>
    /// Number of objects to spawn around the circle.
    /// </summary>
    public int duplicatesAmount = 40;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        //This code is for duplication in both edit and play mode
        if (executeDuplication)
        {
            // Reset first, so a single tick of the checkbox duplicates only once.
            executeDuplication = false;
            // Starts at 1 because the original stands at angle 0. Example: 40 gives 39 copies
            // spaced 9 degrees apart.
            for (int i = 1; i < duplicatesAmount; i++)
            {
                GameObject duplicate = Instantiate(objectToDuplicate);
                // Rotates about the world Y axis through the origin, not around the object's own
                // position.
                duplicate.transform.position = Quaternion.AngleAxis(i * 360f / duplicatesAmount, Vector3.up) * objectToDuplicate.transform.position;
                Vector3 newRotation = duplicate.transform.rotation.eulerAngles;
                // Each copy also turns by its angle, so all copies keep the same facing relative
                // to the circle.
                newRotation.y += i * 360f / duplicatesAmount;
                duplicate.transform.rotation = Quaternion.Euler(newRotation);
            }
        }
    }
}
