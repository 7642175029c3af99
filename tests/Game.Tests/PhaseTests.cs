/*
 * Checks which phase-change cutscene id a boss controller picks each time it moves to its next
 * phase. Each boss is built by hand on an inactive GameObject, with a BossFightPhases asset that
 * holds one phase per stance. MoveToNextPhase is then called in turn, and phaseChangeSequenceId is
 * read after each call.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PhaseTests : World
    {
        /// <summary>
        /// Builds a Law controller whose phases follow the given stances in order. Each container
        /// gets both a normal and a close-mode LawPhase, so neither one is null.
        /// </summary>
        static NPCLawPawnController LawWithStances(params int[] stances)
        {
            var phases = ScriptableObject.CreateInstance<BossFightPhases>();
            phases.phases = new List<BossFightPhase>();
            foreach (int stance in stances)
            {
                var container = ScriptableObject.CreateInstance<BossPhaseLawContainer>();
                container.stance = stance;
                container._normalBossPhase = new LawPhase();
                container._closeModeBossPhase = new LawPhase();
                phases.phases.Add(new BossFightPhase(container));
            }
            var go = new GameObject("Law");
            // The object is deactivated before its components are added, so they are set up
            // without being activated.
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
            // The stances 1, 2, 3, 2 give four moves. The first move leaves no earlier stance and
            // plays Law1To1. Then 1 to 2 plays Law1To2, 2 to 3 plays Law2To3 and 3 to 2 plays
            // Law3To2.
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

        [Fact]
        public void AvengerEnteringItsFirstStancePlaysItsOwnCutscene()
        {
            var go = new GameObject("Avenger");
            go.SetActive(false);
            var avenger = go.AddComponent<NPCAvengerPawnController>();
            avenger.pawn = go.AddComponent<AIPawn>();
            var container = ScriptableObject.CreateInstance<BossPhaseAvengerContainer>();
            container.stance = 1;
            container._normalBossPhase = new AvengerPhase();
            container._closeModeBossPhase = new AvengerPhase();
            var phases = ScriptableObject.CreateInstance<BossFightPhases>();
            phases.phases = new List<BossFightPhase> { new BossFightPhase(container) };
            // No pattern data of Avenger's is here for the setter's clean-up, so its phases are handed in as they are.
            typeof(AIPawnController).GetField("_bfp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(avenger, phases);
            // With a single stance-1 phase, the first move picks Avenger1To1.
            Assert.True(avenger.MoveToNextPhase());
            Assert.Equal(PhaseChangeSequenceId.Avenger1To1, avenger.phaseChangeSequenceId);
        }
    }
}
