// Stand-in for the PoolManager plug-in: a pool per name, made on first use; Spawn reuses a despawned
// instance of the same prefab or instantiates one, Despawn deactivates it for reuse. Spawned
// instances sit under the pool's own object in the scene, as in PoolManager.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool
    {
        string poolName;
        GameObject group;
        internal SpawnPool(string poolName) { this.poolName = poolName; }

        List<KeyValuePair<Transform, Transform>> spawned = new List<KeyValuePair<Transform, Transform>>();

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            spawned.RemoveAll(p => !p.Value);
            foreach (KeyValuePair<Transform, Transform> p in spawned)
            {
                if (p.Key != prefab || p.Value.gameObject.activeSelf) continue;
                p.Value.position = pos;
                p.Value.rotation = rot;
                p.Value.gameObject.SetActive(true);
                return p.Value;
            }
            if (!group) group = new GameObject(poolName);
            Transform inst = ((GameObject)Object.Instantiate(prefab.gameObject, pos, rot)).transform;
            inst.parent = group.transform;
            spawned.Add(new KeyValuePair<Transform, Transform>(prefab, inst));
            return inst;
        }

        public void Despawn(Transform instance) { instance.gameObject.SetActive(false); }
    }

    public class SpawnPoolsDict
    {
        Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (!pools.TryGetValue(poolName, out pool)) pools[poolName] = pool = new SpawnPool(poolName);
                return pool;
            }
        }
    }
}

public static class PoolManager
{
    public static readonly PathologicalGames.SpawnPoolsDict Pools = new PathologicalGames.SpawnPoolsDict();
}
