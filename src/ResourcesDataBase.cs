/*
 * Prefab singleton mapping prefabs to string paths. GetPrefabPath scans resources in order and
 * returns the path of the first matching entry, or an empty string when none matches.
 */
using UnityEngine;

[System.Serializable]
public class Resource
{
    public GameObject prefab;

    public string path;

    public Resource(GameObject prefab, string path)
    {
        this.prefab = prefab;
        this.path = path;
    }
}

public class ResourcesDataBase : UnityPrefabSingleton<ResourcesDataBase>
{
    public Resource[] resources;

    public string GetPrefabPath(GameObject prefab)
    {
        for (int i = 0; i < resources.Length; i++)
        {
            if(resources[i].prefab == prefab)
            {
                return resources[i].path;
            }
        }

        return string.Empty;
    }

    void OnDrawGizmos()
    {
        
    }

}
