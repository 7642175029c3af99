using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BossAITests : World
    {
        static DPatternWeight Weighted(int weight, BehaviorDesigner.Runtime.Tasks.Task child)
        {
            var d = new DPatternWeight();
            d.SetWeight(weight);
            d.children.Add(child);
            return d;
        }

        [Fact]
        public void PrioritySelectorRunsHeaviestPatternFirstAndNeverANegativeOne()
        {
            var roll = new CRandomNumber { result = new SharedFloat { Name = "roll" }, min = 50f, max = 60f };
            var set = new ASetGapCloserMinAndMaxWishedDistance { minVariable = new SharedFloat { Name = "min" }, maxVariable = new SharedFloat { Name = "max" }, minNewValue = 9f, maxNewValue = 9f };
            var heavy = Weighted(5, roll);
            var tree = new GameObject("Boss").AddComponent<BehaviorTree>();
            tree.RestartWhenComplete = true;
            tree.RootTask = new OPrioritySelectorPositiveWeightOnly { children = { Weighted(-1, set), Weighted(1, new CDelayBeforeRestart { autoStart = false, delay = 100f }), heavy } };

            Engine.Step();
            Assert.InRange(roll.result.Value, 50f, 60f);
            Assert.Equal(0f, set.minVariable.Value);

            heavy.SetWeight(-2);
            roll.result.Value = 0f;
            Engine.Step();
            Assert.Equal(0f, roll.result.Value);
            Assert.Equal(0f, set.minVariable.Value);
        }
    }
}
