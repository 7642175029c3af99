/*
 * Changes the offset of the main camera's SimpleOffsetCamera when something enters this trigger.
 * The change happens at once, or gradually at translationSpeed units per second. Only the most
 * recently entered translating trigger keeps moving the offset; an older coroutine stops as soon
 * as it sees another instance recorded.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class SimpleOffsetCameraTrigger : MonoBehaviour
{
    public Vector3 newOffsetCamera;
    public bool doTranslation;
    public float translationSpeed;
    public static SimpleOffsetCameraTrigger currentTranslationInstance;

    private SimpleOffsetCamera _simpleCamera;

    private void Start()
    {
        GetComponent<Collider>().isTrigger = true;

        _simpleCamera = Camera.main.GetComponent<SimpleOffsetCamera>();
    }

    private void OnTriggerEnter(Collider other)
    {        
        if (doTranslation)
        {
            currentTranslationInstance = this;
            StartCoroutine(MoveTowardsOffset());
        }
        else
        {
            _simpleCamera.offset = newOffsetCamera;
        }
            
    }
    
    IEnumerator MoveTowardsOffset()
    {
        // The loop ends when the offset equals newOffsetCamera exactly, which MoveTowards reaches
        // without overshooting.
        while (_simpleCamera.offset != newOffsetCamera)
        {
            if (currentTranslationInstance != this)
                yield break;
            
            _simpleCamera.offset = Vector3.MoveTowards(_simpleCamera.offset, newOffsetCamera, translationSpeed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        yield break;
    }
}
