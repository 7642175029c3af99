/*
 * Plays a named boss behavior pattern one move after another and finishes when the last move ends.
 * OnEnter resets the index, prepares the pattern and starts the first playable move. OnUpdate
 * first waits until the state controller reports the move as started, then waits for it to stop
 * and advances. StartMove and GoToNextMove call each other, so moves for which GetMove returns
 * null are skipped in a chain within one call. OnExit stops the special pattern whether the action
 * finished or was left early.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("Generic")]
    public class PMIdlePattern : PMBossAction
    {
        protected string patternName;

        private AIBehaviorPattern pattern;
        private string currentMoveName;
        private bool hasStarted;
        private int currentMoveIndex;

        public override void OnEnter()
        {
            base.OnEnter();

            currentMoveIndex = 0;

            // The indexer throws if patternName is not a key of the controller's dictionary.
            pattern = pawnController.behaviorPatternsDict[patternName];
            pattern.SetupForPlay(pawnController);

            // True means the pattern ran out before any move could start, so the action ends in
            // the same frame.
            if (StartMove())
            {
                this.Finish();
            }
        }

        protected virtual void PlayMove(string moveName)
        {

        }

        public override void OnUpdate()
        {
            base.OnUpdate();

            // Make sure the move has started (or the move will be considered as having already ended).
            if (hasStarted == false)
            {
                CheckIfHasStarted();
            }
            else
            {
                if (CheckForMoveEnd())
                {
                    this.Finish();
                }
            }
        }

        public override void OnExit()
        {
            pawnController.StopSpecialPattern();
            base.OnExit();
        }

        /// <summary>
        /// This can cascade itself through GoToNextMove
        /// </summary>
        private bool StartMove()
        {
            AIBehaviorPatternPossibilityMove move = pattern.GetMove(currentMoveIndex, pawnController);
            if (move == null)
            {
                return GoToNextMove();
            }
            else
            {
                currentMoveName = move.moveName;
                if (currentMoveIndex == 0)
                {
                    // The pattern-level OnPlayed fires only when index 0 yields a move; the
                    // per-move OnPlayed fires for every started move.
                    pattern.OnPlayed();
                }
                move.OnPlayed();

                hasStarted = false;
                ((NPCVoicePawnController)pawnController).PlaySpecialPattern(currentMoveName);

                return false;
            }
        }

        private void CheckIfHasStarted()
        {
            if (pawnController.pawnStateController.currentState.IsDoingMove(currentMoveName, true))
            {
                hasStarted = true;
            }
        }

        private bool CheckForMoveEnd()
        {
            if (pawnController.pawnStateController.currentState.IsDoingMove(currentMoveName, false) == false)
            {
                return GoToNextMove();
            }
            return false;
        }

        private bool GoToNextMove()
        {
            // End of the pattern.
            if (pattern.IsLastMove(currentMoveIndex, pawnController))
            {
                return true;
            }

            ++currentMoveIndex;
            return StartMove();
        }
    }
}
