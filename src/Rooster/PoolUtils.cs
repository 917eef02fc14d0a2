/*
 * Recycles scene objects by prefab name: Spawn takes a free instance from the list kept under that
 * name or clones the prefab, and Despawn deactivates an instance and files it under its own name.
 * A clone is renamed to the prefab's name, so the name links each instance back to its list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rooster
{
    /// <summary>
    /// Spawn hands out a despawned instance of the prefab if there is one, else a new copy.
    /// </summary>
    public class PoolUtils : SingletonGame<PoolUtils>
    {
        public Transform[] prefabs;
        private Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>>();

        public static T Spawn<T>(string prefabName, Vector3 position, Quaternion rotation)
        {
            // First throws when no prefab has that name.
            return Spawn<T>(Instance.prefabs.First(p => p.name == prefabName), position, rotation);
        }

        public static T Spawn<T>(Transform prefab, Vector3 position, Quaternion rotation)
        {
            List<Transform> free;
            Transform item;
            if (Instance.despawned.TryGetValue(prefab.name, out free) && free.Count > 0)
            {
                item = free[0];
                // Takes the oldest free instance first, since Despawn appends at the end.
                free.RemoveAt(0);
            }
            else
            {
                item = Instantiate(prefab);
                item.name = prefab.name;
            }
            // Only the position is set here; any other state the instance had when despawned
            // stays.
            item.position = position;
            item.gameObject.SetActive(true);
            return item.GetComponent<T>();
        }

        public static void Despawn(Transform item)
        {
            List<Transform> free;
            if (!Instance.despawned.TryGetValue(item.name, out free))
            {
                free = new List<Transform>();
                Instance.despawned[item.name] = free;
            }
            item.gameObject.SetActive(false);
            free.Add(item);
        }
    }
}
