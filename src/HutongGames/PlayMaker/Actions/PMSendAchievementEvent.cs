/*
 * PlayMaker state action that raises the chosen achievement event through GameEventManager each
 * time its state is entered.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    public class PMSendAchievementEvent : FsmStateAction
    {
        /// <summary>
        /// Set per action instance; OnEnter sends this value without checking it.
        /// </summary>
        public AchievementEvent.EAchievementEvent achievementEvent;

        public override void OnEnter()
        {
            GameEventManager.AchievementEvent( achievementEvent );
        }
    }
}
