/*
 * Wraps Unity's Debug.ClearDeveloperConsole, so the debug menu can clear the on-screen developer
 * console that development builds show for logs and errors.
 */
using UnityEngine;

public class ClearDeveloperConsole : DebugCommand
{
    /****************************************************/
    /* Constructor                                      */
    /****************************************************/

    public ClearDeveloperConsole() : base(4000)
    {
    }

    /****************************************************/
    /* Overridden Methods                               */
    /****************************************************/

    public override string GetDisplayName()
    {
		return string.Format("Clean Developer Console");
    }

	public override void Execute()
    {
		Debug.ClearDeveloperConsole();
    }
}
