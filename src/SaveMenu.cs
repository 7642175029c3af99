/*
 * MonoBehaviour with fields for a global save record, slot records keyed by name, and a UI Text
 * target for logs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;

public class SaveMenu : MonoBehaviour 
{
	private TestGlobalData _globalData;
	private Dictionary<string, TestSlotData> _slots;
	public Text _textLogs;


}
