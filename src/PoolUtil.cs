using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses despawned instances of a prefab before instantiating new ones.
/// </summary>
public static class PoolUtil
{
    private static readonly Dictionary<string, List<Transform>> pools = new Dictionary<string, List<Transform>>();

    public static T Spawn<T>(string prefabName, Vector3 position)
    {
        List<Transform> pool;
        if (!pools.TryGetValue(prefabName, out pool))
        {
            pool = pools[prefabName] = new List<Transform>();
        }

        // Instances destroyed with their scene equal null and are dropped.
        pool.RemoveAll(item => item == null);
        Transform instance = pool.Find(item => !item.gameObject.activeSelf);

        if (instance == null)
        {
            instance = Object.Instantiate(Resources.Load<GameObject>(prefabName)).transform;
            pool.Add(instance);
        }

        instance.position = position;
        instance.gameObject.SetActive(true);
        return instance.GetComponent<T>();
    }

    public static void Despawn(Transform instance)
    {
        instance.gameObject.SetActive(false);
    }
}
