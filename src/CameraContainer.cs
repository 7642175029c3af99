/// <summary>
/// Holds eleven BaseCamera references as public fields, which Unity serializes so each can be set
/// on this component; the class itself has no logic and does not read or switch between them.
/// </summary>
public class CameraContainer : UnityEngine.MonoBehaviour
{
    public BaseCamera arenaCamera;
    public BaseCamera closeCombatCamera;
    public BaseCamera gameSequenceCamera;
    public BaseCamera focusPointCamera;
    public BaseCamera thirdPersonCamera;
    public BaseCamera fixedArenaCamera;
    public BaseCamera attachedCamera;
    public BaseCamera residentEvilCamera;
    public BaseCamera combag2dCamera;
    public BaseCamera wiseTimeFreezeCamera;
    public BaseCamera scaleFuryCamera;
}
