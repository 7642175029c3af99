using System.Collections.Generic;

/// <summary>
/// Lists shared by the projectiles of one group; a projectile leaves its list when it is put
/// back in the pool, so an empty list is free again.
/// </summary>
public static class GroupProjectilesListsManager
{
    static readonly List<List<Projectile>> lists = new List<List<Projectile>>();

    public static List<Projectile> GetAvailableGroupProjectilesList(int count)
    {
        for (int i = 0; i < lists.Count; i++)
        {
            if (lists[i].Count == 0)
            {
                if (lists[i].Capacity < count)
                    lists[i].Capacity = count;
                return lists[i];
            }
        }
        List<Projectile> list = new List<Projectile>(count);
        lists.Add(list);
        return list;
    }
}
