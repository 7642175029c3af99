/*
 * Builds an in-memory text table from a JSON localization file and serves lookups by text id and
 * language. Top-level JSON keys are text ids, each mapping to an object of language to text. The
 * list of languages comes from the keys of the first entry only, and the first of them becomes the
 * current language. Changing the current language raises LanguageChanged. Lookups fall back to
 * returning the id itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using UnityEngine;

public class LocalizationManager : UnitySingleton<LocalizationManager> {

    #region Fields

    public TextAsset _fileData;

    public LocalizationData _locData;

    /// <summary>
    /// Keyed by text id, then by language; empty or non-string texts are never stored, so such
    /// entries resolve to the id.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> _textsData = new Dictionary<string, Dictionary<string, string>>();

    private string _currentLanguage;

    private List<string> _languages = new List<string>();

    #endregion Fields

    #region Events

    /// <summary>
    /// Raised with the new language only when CurrentLanaguage actually changes to a known
    /// language.
    /// </summary>
    public event Action<string> LanguageChanged;

    #endregion Events

    #region Properties

    public List<string> Languages {
        get {
            // Returns a copy, so callers cannot alter the internal language list.
            return new List<string>(_languages);
        }
    }

    public string CurrentLanaguage {
        get {
            return _currentLanguage;
        }

        set {
            // Unknown languages and the already-current language are ignored silently, and no
            // event fires.
            if(_languages.Contains(value) && _currentLanguage != value) {
                _currentLanguage = value;

                if(LanguageChanged != null) {
                    LanguageChanged.Invoke(value);
                }
            }
        }
    }

    #endregion Properties

    #region Methods

    public override void Init() {
        if(_fileData == null) {
            _fileData = Resources.Load("Localization/Localization") as TextAsset;
        }

        string json = _fileData.text;
		//remove form feed to avoid
		//JSON parser parses to Dictionary<string, object>[] instead of Dictionary<string, object>
		json = json.Replace('\f', ' ');

        var data = Json.Deserialize(json) as Dictionary<string, object>;

        if(data != null) {
            if(data.Count > 0) {
                // Only the first entry's keys define the available languages, so a language
                // missing there is never listed even if other entries contain it.
                Dictionary<string, object> temp = data.First().Value as Dictionary<string, object>;

                foreach(var keyPair in temp) {

                    if(!Tweakables.instance.buildParameters.includeChineseLoc && keyPair.Key.Equals("ZH_HANS")){
                        continue;
                    }

                    _languages.Add(keyPair.Key);
                }
            }

            foreach(var key in data) {
                if(!Tweakables.instance.buildParameters.includeChineseLoc && key.Key.Equals("ZH_HANS")){
                    continue;
                }

                var tempDic = new Dictionary<string, string>();

                // Inner languages are not filtered here; a skipped language still cannot be
                // returned, because GetText requires it to be in _languages.
                foreach (var keyPair in key.Value as Dictionary<string, object>)
                {
                    if (!string.IsNullOrEmpty(keyPair.Value as string))
                    {
                        tempDic.Add(keyPair.Key, keyPair.Value as string);
                    }
                }

                _textsData.Add(key.Key, tempDic);
            }
        }

        // Needs at least one language; if the file yields none, indexing the empty list throws.
        _currentLanguage = _languages[0];

        base.Init();
    }

    public string GetText(string id) {
        return GetText(id, _currentLanguage);
    }

    public string GetText(string id, string language) {
        // Example: GetText("menu_start", "FR") returns the stored French text, but returns
        // "menu_start" itself if FR is not listed or that entry lacks FR.
        if(_languages.Contains(language) && _textsData.ContainsKey(id) && _textsData[id].ContainsKey(language)) {
            return _textsData[id][language];
        }

        return id;
    }

    #endregion Methods

    public override bool IsDontDestroyOnLoad()
    {
        return true;
    }
}
