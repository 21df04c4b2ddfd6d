// Stand-in for PoolManager (PathologicalGames): SpawnPool reuses despawned instances of each prefab,
// parents them under itself, sends OnSpawned/OnDespawned, despawns after a delay, and takes back a
// spawned AudioSource once its clip has played. Pools register by name in PoolManager.Pools when they
// wake and leave it when destroyed.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        readonly List<(Transform prefab, Transform instance)> spawned = new List<(Transform, Transform)>();
        readonly List<(Transform prefab, Transform instance)> despawned = new List<(Transform, Transform)>();

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = name.Replace("(Clone)", "");
            PoolManager.Pools.Add(this);
        }

        void OnDestroy() => PoolManager.Pools.Remove(this);

        void Update()
        {
            foreach (var item in spawned.ToArray())
            {
                AudioSource audio = item.instance ? item.instance.GetComponent<AudioSource>() : null;
                if (audio != null && audio.played) Despawn(item.instance);
            }
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            var reuse = despawned.FirstOrDefault(d => d.prefab == prefab && d.instance);
            Transform instance = reuse.instance;
            if (instance != null) despawned.Remove(reuse);
            else instance = Instantiate(prefab, transform);
            spawned.Add((prefab, instance));
            instance.position = pos;
            instance.rotation = rot;
            instance.gameObject.SetActive(true);
            Message(instance, "OnSpawned");
            return instance;
        }

        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot) => Spawn(prefab.transform, pos, rot);

        public AudioSource Spawn(AudioSource prefab, Vector3 pos, Quaternion rot)
        {
            var audio = Spawn(prefab.transform, pos, rot).GetComponent<AudioSource>();
            audio.Play();
            return audio;
        }

        public AudioSource Spawn(AudioSource prefab) => Spawn(prefab, Vector3.zero, Quaternion.identity);

        /// <summary>
        /// DOTween-free note aside, PoolManager despawns a spawned particle system once its
        /// particles are done; this stub leaves it spawned until Despawn is called.
        /// </summary>
        public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot) =>
            Spawn(prefab.transform, pos, rot).GetComponent<ParticleSystem>();

        public void Despawn(Transform instance)
        {
            int index = spawned.FindIndex(s => s.instance == instance);
            if (index < 0) return;
            despawned.Add(spawned[index]);
            spawned.RemoveAt(index);
            Message(instance, "OnDespawned");
            instance.gameObject.SetActive(false);
        }

        public void Despawn(Transform instance, float seconds) => StartCoroutine(DespawnLater(instance, seconds));

        IEnumerator DespawnLater(Transform instance, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Despawn(instance);
        }

        void Message(Transform instance, string message)
        {
            foreach (MonoBehaviour mb in instance.GetComponentsInChildren<MonoBehaviour>(true)) Engine.Send(mb, message, this);
        }
    }

    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        public delegate void OnCreatedDelegate(SpawnPool pool);

        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
        readonly Dictionary<string, OnCreatedDelegate> onCreated = new Dictionary<string, OnCreatedDelegate>();

        public SpawnPool this[string key] => pools[key];

        internal void Add(SpawnPool pool)
        {
            pools[pool.poolName] = pool;
            if (onCreated.TryGetValue(pool.poolName, out OnCreatedDelegate call)) call(pool);
        }

        internal void Remove(SpawnPool pool)
        {
            if (pools.TryGetValue(pool.poolName, out SpawnPool known) && known == pool) pools.Remove(pool.poolName);
        }

        public void AddOnCreatedDelegate(string poolName, OnCreatedDelegate createdDelegate) =>
            onCreated[poolName] = onCreated.TryGetValue(poolName, out OnCreatedDelegate call) ? call + createdDelegate : createdDelegate;

        public bool Destroy(string poolName)
        {
            if (!pools.TryGetValue(poolName, out SpawnPool pool)) return false;
            pools.Remove(poolName);
            Object.Destroy(pool.gameObject);
            return true;
        }

        public void DestroyAll()
        {
            foreach (SpawnPool pool in pools.Values.ToArray()) Object.Destroy(pool.gameObject);
            pools.Clear();
        }
    }
}
