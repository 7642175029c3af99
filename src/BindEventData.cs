/*
 * Carries an InControl control type and an optional GameObject through Unity's event system.
 * BindEvents exposes the callback that ExecuteEvents uses to hand this data to
 * IBindHandler.OnBind.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using InControl;

public class BindEventData : BaseEventData
{
    public InputControlType input;

    public GameObject newBoundGameObject;

    public BindEventData(EventSystem eventSystem, InputControlType input, GameObject newBoundGameObject = null) : base(eventSystem)
    {
        // newBoundGameObject is assigned by this constructor.
        this.input = input;
        this.newBoundGameObject = newBoundGameObject;
    }
}

public static class BindEvents
{
    private static void ExecuteBind(IBindHandler handler, BaseEventData eventData)
    {
        // ValidateEventData casts the base data to BindEventData and throws if it is another type,
        // so BindHandler expects BindEventData.
        handler.OnBind(ExecuteEvents.ValidateEventData<BindEventData>(eventData));
    }

    public static ExecuteEvents.EventFunction<IBindHandler> BindHandler
    {
        get { return ExecuteBind; }
    }
}
