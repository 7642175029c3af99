using UnityEngine;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;

[CustomPropertyDrawer(typeof(ShootPatternInfoAttribute))]
public class ShootPatternInfoDrawer : PropertyDrawer
{
	public override void OnGUI (Rect position, SerializedProperty property, GUIContent label) 
	{
		ShootPatternInfo spi = property.objectReferenceValue as ShootPatternInfo;
		ShootPatternInfoAttribute spia = (attribute as ShootPatternInfoAttribute);

		var height = EditorGUIUtility.singleLineHeight;
		var width = position.width;
		var pad = (position.height - height) / 2;
		var startX = position.x;
		var startY = position.y + pad;

		List<string> keys = spia.collection != null ? new List<string>(spia.collection.Keys) : new List<string>();
		List<string> displayOptions = new List<string>();
		displayOptions.Add("<None>");
		displayOptions.AddRange(keys);
		spia.displayOptions = displayOptions.ToArray();

		int idx = 0;
		if(spi != null) idx = keys.IndexOf(spi.name) + 1;

		EditorGUI.BeginChangeCheck();
		EditorGUI.BeginProperty(position, label, property);
		
		var selIdx = EditorGUI.Popup(new Rect(startX, startY, width - 20, height), "Pattern", idx, spia.displayOptions);

		// If the selection changed, assign the selected pattern.
		if (EditorGUI.EndChangeCheck())
		{			
			property.objectReferenceValue = selIdx > 0 ? spia.collection[spia.displayOptions[selIdx]] as Object : null;
		}
		EditorGUI.EndProperty();
	}
}
#endif
