/*
 * Pattern-weight decorator whose pattern id is the integer value of the selected gap closer enum
 * member.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

    [TaskCategory("Deprecated")]
    public class DBernardGapCloserPatternWeight : DPatternWeight
    {
        public BernardPhase.EBernardGapCloserPattern pattern;

        public override int GetPatternId()
        {
            return (int)this.pattern;
        }
    }
