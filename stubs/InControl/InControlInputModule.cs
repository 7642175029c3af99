// Stand-in for InControl: the UI input module that drives menus with player actions.
using UnityEngine;
using UnityEngine.EventSystems;

namespace InControl
{
    public class InControlInputModule : PointerInputModule
    {
        public PlayerAction SubmitAction, CancelAction;
        public PlayerTwoAxisAction MoveAction;
        public bool allowMouseInput = true;
        public float analogMoveThreshold = 0.5f;
        public bool IsModuleActive { get; private set; } = true;
        MoveDirection lastMove = MoveDirection.None;

        public override void ActivateModule() => IsModuleActive = true;
        public override void DeactivateModule() => IsModuleActive = false;

        /// <summary>Sends move (once per new direction), submit and cancel to the selected object.</summary>
        public override void Process()
        {
            GameObject selected = eventSystem != null ? eventSystem.currentSelectedGameObject : null;
            if (selected == null) return;
            if (MoveAction != null)
            {
                AxisEventData axis = GetAxisEventData(MoveAction.X, MoveAction.Y, analogMoveThreshold);
                if (axis.moveDir != MoveDirection.None && axis.moveDir != lastMove) ExecuteEvents.Execute(selected, axis, ExecuteEvents.moveHandler);
                lastMove = axis.moveDir;
            }
            if (SubmitAction != null && SubmitAction.WasPressed) ExecuteEvents.Execute(selected, GetBaseEventData(), ExecuteEvents.submitHandler);
            if (CancelAction != null && CancelAction.WasPressed) ExecuteEvents.Execute(selected, GetBaseEventData(), ExecuteEvents.cancelHandler);
        }
    }
}
