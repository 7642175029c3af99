/*
 * ScriptableObject asset that holds a list of language names and rows of texts by id. GetData
 * turns them into a lookup keyed first by trimmed id, then by language name.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationData : ScriptableObject
{
	public List<string> _languages;
	public List<TextData> _data;

	public Dictionary<string, Dictionary<string, string>> GetData()
	{
		var dataDico = new Dictionary<string, Dictionary<string, string>>();

		foreach (var textData in _data)
		{
			var idDico = new Dictionary<string, string>();
			// Texts pair with languages by index, so texts[0] goes under _languages[0]. A row with
			// more texts than there are languages throws ArgumentOutOfRangeException, and a row
			// with fewer simply has no entry for the remaining languages.
			for (var i = 0; i < textData.texts.Count; i++)
			{
				idDico.Add(_languages[i], textData.texts[i]);
			}
			// Ids are trimmed before they are added, so "menu" and "menu " collide, and Add throws
			// ArgumentException on the duplicate.
			dataDico.Add(textData.id.Trim(), idDico);
		}

		return dataDico;
	}

	[System.Serializable]
	public class TextData
	{
		public string id;
		[TextAreaAttribute]
		public List<string> texts;
	}
}
