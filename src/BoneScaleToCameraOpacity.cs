/*
 * Turns an animated bone's local X scale into screen opacity each LateUpdate. It goes through
 * CameraFade when that singleton exists, and otherwise onto a CanvasGroup's alpha. Only cutscene
 * actor handlers keep the object active.
 */
using UnityEngine;

public class BoneScaleToCameraOpacity : MonoBehaviour
{
    public Transform boneAttached;
    public CanvasGroup canvasGroup;

    private bool useCameraFade { get { return UnitySingleton<CameraFade>.IsAvailable(); } }

    void Awake()
    {
        IGSActorHandler actorHandler = GetComponentInParent<IGSActorHandler>();
        if (actorHandler)
        {
            if (actorHandler.isCutsceneHandler == false)
            {
                gameObject.SetActive(false);
            }
            else if (canvasGroup)
            {
                // Moves the canvas group under the actor handler; passing false keeps its local
                // position, rotation and scale values.
                canvasGroup.transform.SetParent(actorHandler.transform, false);
            }
        }
    }

    void LateUpdate()
    {
        if (useCameraFade && boneAttached)
        {
            CameraFade.Instance.TempColor(boneAttached.localScale.x);
        }
        else if (canvasGroup && boneAttached)
        {
            canvasGroup.alpha = boneAttached.localScale.x;
        }
    }
}
