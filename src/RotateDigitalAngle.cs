/*
 * Rotates the object in discrete ticks: every _timeToRotate/_count seconds it turns -360/_count
 * degrees about _axis. The defaults give 30° about every 0.67 s, a full turn in 8 s.
 */
using UnityEngine;

public class RotateDigitalAngle : MonoBehaviour {
    private float _lastTime;

    public int _count = 12;
    public float _timeToRotate = 8f;
    public Vector3 _axis = Vector3.forward;


    private void Awake()
    {
        _lastTime = 0f;
    }

    private void OnEnable()
    {
        _lastTime = 0f;
    }

    // Update is called once per frame
    void Update () {
        // Real time is used, so the ticks continue while timeScale is 0. Since _lastTime is reset
        // to 0 on enable, the first tick fires at once.
        if ((Time.realtimeSinceStartup - _lastTime) > (_timeToRotate / (float)_count))
        {
            transform.Rotate(_axis, -360f / (float)_count);
            _lastTime = Time.realtimeSinceStartup;
        }

	}
}
