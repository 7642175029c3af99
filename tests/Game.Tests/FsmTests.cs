using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FsmTests : World
    {
        [Fact]
        public void NextFixedUpdateActionSendsItsEventOnlyAfterAFixedStep()
        {
            Time.fixedDeltaTime = 0.1f;
            var fsm = new GameObject("Logic").AddComponent<PlayMakerFSM>();
            fsm.Fsm.AddState("Wait", new PMNextFixedUpdate { sendEvent = new FsmEvent("Go") }).On("Go", "Done");
            fsm.Fsm.AddState("Done");

            Engine.Run(3);
            Assert.Equal("Wait", fsm.Fsm.ActiveStateName);

            Assert.True(Engine.RunUntil(() => fsm.Fsm.ActiveStateName == "Done", 10));
            Assert.True(Time.fixedTime >= 0.1f);
        }
    }
}
