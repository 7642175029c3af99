// Stand-in for InControl: the UI input module that drives the event system's selection with player actions.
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
        MoveDirection lastMove = MoveDirection.None;

        /// <summary>Selects the event system's first selected object when nothing is selected.</summary>
        public override void ActivateModule()
        {
            base.ActivateModule();
            var es = eventSystem;
            if (es != null && es.currentSelectedGameObject == null && es.firstSelectedGameObject != null)
                es.SetSelectedGameObject(es.firstSelectedGameObject, GetBaseEventData());
        }

        public override void DeactivateModule()
        {
            base.DeactivateModule();
            ClearSelection();
        }

        /// <summary>A move each time the stick or d-pad takes a new direction past the threshold, then submit and cancel on their press.</summary>
        public override void Process()
        {
            var es = eventSystem;
            if (es == null || es.currentSelectedGameObject == null) return;
            if (MoveAction != null && es.sendNavigationEvents)
            {
                var axis = GetAxisEventData(MoveAction.X, MoveAction.Y, analogMoveThreshold);
                if (axis.moveDir != MoveDirection.None && axis.moveDir != lastMove) ExecuteEvents.Execute(es.currentSelectedGameObject, axis, ExecuteEvents.moveHandler);
                lastMove = axis.moveDir;
            }
            if (SubmitAction != null && SubmitAction.WasPressed)
                ExecuteEvents.ExecuteHierarchy(es.currentSelectedGameObject, GetBaseEventData(), ExecuteEvents.submitHandler);
            if (CancelAction != null && CancelAction.WasPressed && es.currentSelectedGameObject != null)
                ExecuteEvents.ExecuteHierarchy(es.currentSelectedGameObject, GetBaseEventData(), ExecuteEvents.cancelHandler);
        }
    }
}
