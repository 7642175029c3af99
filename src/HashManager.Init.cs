using System.Collections.Generic;

public partial class HashManager : UnitySingleton<HashManager> {

    /// <summary>
    /// Fills every public field with the animator hash of its own name, and hashDict with each
    /// hash's name.
    /// </summary>
    public override void Init() {
        base.Init();
        hashDict = new Dictionary<int, string>();
        foreach (System.Reflection.FieldInfo field in GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)) {
            int hash = UnityEngine.Animator.StringToHash(field.Name);
            field.SetValue(this, hash);
            hashDict[hash] = field.Name;
        }
    }

    public string GetNameForHash(int hash) {
        string name;
        return hashDict.TryGetValue(hash, out name) ? name : hash.ToString();
    }
}
