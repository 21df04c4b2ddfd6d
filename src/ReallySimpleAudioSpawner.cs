/*
 * Uses the SpawnPool on the same GameObject to spawn an AudioSource prefab every spawnInterval
 * seconds with a random pitch. When musicPrefab is set, it also runs a one-off sequence that
 * spawns the music three times.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class ReallySimpleAudioSpawner : MonoBehaviour {

	public AudioSource prefab;
	public AudioSource musicPrefab;
	public float spawnInterval = 2f;

	private SpawnPool pool;

	void Start(){
		// Needs a SpawnPool on this GameObject, because both coroutines spawn from it.
		pool = GetComponent<SpawnPool>();

		StartCoroutine(Spawner());
		if (musicPrefab != null) StartCoroutine(MusicSpawner());
	}

	IEnumerator MusicSpawner(){

		AudioSource music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2);
		pool.Despawn(music.transform);

		yield return new WaitForSeconds(1);
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2);
		// Stopped rather than despawned, so this instance stays among the pool's spawned objects.
		music.Stop();

		yield return new WaitForSeconds(1);
		music = pool.Spawn(musicPrefab);
		yield return new WaitForSeconds(2);
		// Demonstration that the AudioSource can be re-used.
		music.Stop();
	}

	IEnumerator Spawner() {
		while(true){
			AudioSource audioSrc = pool.Spawn(prefab, transform.position, transform.rotation);
			// Adding variance to the pitch of audio will improve the audio quality of this example.
			audioSrc.pitch = Random.Range(0.7f, 1.4f);
			yield return new WaitForSeconds(spawnInterval);
		}
	}
}
