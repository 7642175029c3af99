/*
 * Calls GameManager.DebugRestartLevel. Only the name and the action are overridden, so
 * availability and key binding come from DebugCommand's defaults.
 */
using UnityEngine;

public class RestartLevel : DebugCommand
{
    /****************************************************/
    /* Constructor                                      */
    /****************************************************/

    public RestartLevel() : base(10)
    {
    }


    
    /****************************************************/
    /* Overridden Methods                               */
    /****************************************************/
    
    public override string GetDisplayName()
    {
        return string.Format("Restart Level", KeyCode.K);
    }
    
	public override void Execute()
    {
		UnitySingleton<GameManager>.Instance.DebugRestartLevel();
    }
}
