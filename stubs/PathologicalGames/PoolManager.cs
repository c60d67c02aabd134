// Stand-in for PathologicalGames' PoolManager: named pools that reuse despawned copies of a
// prefab. A SpawnPool registers itself under its poolName on Awake.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
        static PoolManager() { Engine.ResetHooks.Add(Pools.Clear); }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly List<Transform> despawned = new List<Transform>();

        public Transform group { get { return transform; } }

        void Awake() { PoolManager.Pools[poolName] = this; }

        void OnDestroy() { if (PoolManager.Pools.TryGetValue(poolName, out var p) && p == this) PoolManager.Pools.Remove(poolName); }

        /// <summary>Reuses a despawned copy of the prefab, or makes one under the group, and activates it.</summary>
        public Transform Spawn(Transform prefab)
        {
            despawned.RemoveAll(t => t == null);
            var inst = despawned.FirstOrDefault(t => prefabOf[t] == prefab);
            if (inst != null)
            {
                despawned.Remove(inst);
                inst.parent = group;
            }
            else
            {
                inst = Instantiate(prefab);
                inst.SetParent(group, false);
                prefabOf[inst] = prefab;
            }
            // No OnSpawned message reaches the instance in this stub, unlike PoolManager, whose
            // SpawnPool calls OnSpawned on a spawned instance's scripts.
            inst.gameObject.SetActive(true);
            return inst;
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            var inst = Spawn(prefab);
            inst.position = pos;
            inst.rotation = rot;
            return inst;
        }

        /// <summary>Particles go back to the pool once they have played.</summary>
        public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
        {
            var inst = Spawn(prefab.transform, pos, rot);
            // The copy is despawned after the prefab's duration alone, whereas PoolManager waits
            // until the particle system is no longer alive.
            StartCoroutine(DespawnWhenPlayed(inst, prefab.duration));
            return inst.GetComponent<ParticleSystem>();
        }

        System.Collections.IEnumerator DespawnWhenPlayed(Transform inst, float duration)
        {
            yield return new WaitForSeconds(duration);
            if (IsSpawned(inst)) Despawn(inst);
        }

        public bool IsSpawned(Transform instance) { return prefabOf.ContainsKey(instance) && !despawned.Contains(instance); }

        public void Despawn(Transform instance)
        {
            if (!IsSpawned(instance)) { Debug.LogWarning(poolName + ": " + instance + " was not spawned by this pool"); return; }
            instance.gameObject.SetActive(false);
            despawned.Add(instance);
        }

        public void DespawnAll()
        {
            foreach (var inst in prefabOf.Keys.Where(IsSpawned).ToList()) Despawn(inst);
        }
    }
}
