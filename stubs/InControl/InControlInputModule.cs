// Stand-in for InControl: the UI input module that drives menus with player actions.
using UnityEngine;

namespace InControl
{
    public class InControlInputModule : MonoBehaviour
    {
        public PlayerAction SubmitAction, CancelAction;
        public PlayerTwoAxisAction MoveAction;
        public bool allowMouseInput = true;
        public float analogMoveThreshold = 0.5f;
        public bool IsModuleActive { get; private set; } = true;

        public virtual void ActivateModule() => IsModuleActive = true;
        public virtual void DeactivateModule() => IsModuleActive = false;
        protected void ClearSelection() { }
    }
}
