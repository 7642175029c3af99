/*
 * Checks the order in which Law's boss phases report their phase-change cutscene ids. A Law
 * controller is built in memory with one phase per stance, and each MoveToNextPhase call is
 * expected to name the stance being left and the stance being entered.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PhaseTests : World
    {
        /// <summary>
        /// Builds one BossFightPhase per stance, in the given order, and wires them into a Law
        /// controller that has a pawn named "Law".
        /// </summary>
        static NPCLawPawnController LawWithStances(params int[] stances)
        {
            var phases = ScriptableObject.CreateInstance<BossFightPhases>();
            phases.phases = new List<BossFightPhase>();
            foreach (int stance in stances)
            {
                var container = ScriptableObject.CreateInstance<BossPhaseLawContainer>();
                container.stance = stance;
                // Both the normal and the close-mode phase are filled in so that a phase has
                // something to run whichever mode it is entered in.
                container._normalBossPhase = new LawPhase();
                container._closeModeBossPhase = new LawPhase();
                phases.phases.Add(new BossFightPhase(container));
            }
            var go = new GameObject("Law");
            // Unity defers Awake for components added to an inactive object, so the controller's
            // start-up never runs before its fields are set.
            go.SetActive(false);
            var law = go.AddComponent<NPCLawPawnController>();
            law.pawn = go.AddComponent<AIPawn>();
            law.pawn.pawnName = "Law";
            law.bossFightPhases = phases;
            return law;
        }

        [Fact]
        public void LawEnteringStanceTwoPlaysTheCutsceneOfTheStanceItLeaves()
        {
            // With stances 1, 2, 3, 2 the four calls give Law1To1, Law1To2, Law2To3 and Law3To2.
            // The first call pairs stance 1 with itself, and every later id pairs the previous
            // phase's stance with the new one.
            NPCLawPawnController law = LawWithStances(1, 2, 3, 2);
            Assert.True(law.MoveToNextPhase());
            Assert.Equal(PhaseChangeSequenceId.Law1To1, law.phaseChangeSequenceId);
            Assert.True(law.MoveToNextPhase());
            Assert.Equal(PhaseChangeSequenceId.Law1To2, law.phaseChangeSequenceId);
            Assert.True(law.MoveToNextPhase());
            Assert.Equal(PhaseChangeSequenceId.Law2To3, law.phaseChangeSequenceId);
            Assert.True(law.MoveToNextPhase());
            Assert.Equal(PhaseChangeSequenceId.Law3To2, law.phaseChangeSequenceId);
        }
    }
}
