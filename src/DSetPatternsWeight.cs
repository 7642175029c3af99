/*
 * Empty decorator that adds nothing to the base Decorator class.
 */
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

    [TaskCategory("Deprecated")]
    public class DSetPatternsWeight : Decorator
    {
    }
