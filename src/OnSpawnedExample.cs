/*
 * Logs when its GameObject is spawned from or returned to a SpawnPool, through the OnSpawned and
 * OnDespawned messages the pool sends.
 */
using UnityEngine;
using PathologicalGames;

public class OnSpawnedExample : MonoBehaviour {

	void OnSpawned(SpawnPool pool) {
		Debug.Log(string.Format("OnSpawnedExample | OnSpawned running for '{0}' in pool '{1}'.", name, pool.poolName));
	}

	void OnDespawned(SpawnPool pool) {
		Debug.Log(string.Format("OnSpawnedExample | OnDespawned unning for '{0}' in pool '{1}'.", name, pool.poolName));
	}

}
