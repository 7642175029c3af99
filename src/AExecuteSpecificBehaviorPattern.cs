using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;


/// <summary>
/// Base for tasks bound to one named pattern; derived classes supply the name unless an override is
/// enabled.
/// </summary>
public class AExecuteSpecificBehaviorPattern : AExecuteBehaviorPattern
{
    // Override the name of the pattern specified in the class. 
    public bool overrideSpecificPatternName = false;
    public string overridingSpecificPatternName = string.Empty;



    public string GetSpecificPatternName()
    {
        // The override wins even when overridingSpecificPatternName is empty.
        if (overrideSpecificPatternName)
        {
            return overridingSpecificPatternName;
        }

        return GetProtectedSpecificPatternName();
    }


    // Protected fct to specify specific pattern in each derived class
    protected virtual string GetProtectedSpecificPatternName()
    {
        // Empty by default; derived classes return the key used in behaviorPatternsDict.
        return string.Empty;
    }
}
