/*
 * Spawns the same particle prefab from a named pool in three ways, at the prefab's own position
 * and rotation, forever. The first spawn is polled every three seconds until it stops being alive,
 * the second is despawned by the pool after two seconds, and the third is left spawned.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ParticleWaitTest : MonoBehaviour {

	public string particlesPoolName;
	public ParticleSystem particleSystemPrefab;
	public float spawnInterval = 0.25f;

	IEnumerator Start(){
		// Looked up once at start, so the pool must already exist under particlesPoolName.
		SpawnPool particlesPool = PoolManager.Pools[particlesPoolName];

		ParticleSystem prefab = particleSystemPrefab;
		Vector3 prefabXform = particleSystemPrefab.transform.position;
		Quaternion prefabRot = particleSystemPrefab.transform.rotation;

		while(true){
			yield return new WaitForSeconds(spawnInterval);
			// Emit a series of endlessly emitting animations.
			ParticleSystem emitter = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			while(emitter.IsAlive()){
				yield return new WaitForSeconds(3);
			}
			// Emit one that despawns automatically.
			ParticleSystem particleSystem = particlesPool.Spawn(prefab, prefabXform, prefabRot);
			particlesPool.Despawn(particleSystem.transform, 2f);
			yield return new WaitForSeconds(2);
			// Emit an immortal animation.
			ParticleSystem immortalSystem = particlesPool.Spawn(prefab, prefabXform, prefabRot);
		}
	}
}
