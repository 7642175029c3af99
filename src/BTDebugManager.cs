/*
 * Hands out sequential debug indices from Register, starting at 0, and forwards a success index to
 * GameEventManager.BTConditionSuccess; IsDontDestroyOnLoad returns false.
 */
using System.Collections.Generic;
using UnityEngine;

public class BTDebugManager : UnitySingleton<BTDebugManager>
{
	public static bool promptDebugButtons = true;

	int currentIndex;
	List<string> buttonTexts;

	public int Register(string buttonText)
	{
		currentIndex++;
		return currentIndex - 1;
	}

	public void CallOnSuccess(int index)
	{
		GameEventManager.BTConditionSuccess(index);
	}

	public override bool IsDontDestroyOnLoad()
	{
		return false;
	}
}
