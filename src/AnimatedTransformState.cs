/// <summary>
/// Names the states an animated transform can be in, from InitState to Finish.
/// </summary>
public enum AnimatedTransformState
{
    InitState,
    PlayingForward,
    PlayingBackward,
    DestinationReached,
    Finish
}
