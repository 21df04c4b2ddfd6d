/*
 * Repeatedly instantiates a SpawnPool prefab and tears it down every two seconds, first by its
 * pool name and then with DestroyAll, looping for as long as the component lives.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
 
public class DeleteAndCreateInSameFrame : MonoBehaviour
{
	public SpawnPool poolPrefab;
 
	void Start()
	{
		StartCoroutine(DoIt());
	}
 
	IEnumerator DoIt()
	{
		while(true)
		{
			SpawnPool pool = Instantiate(poolPrefab) as SpawnPool;
			yield return new WaitForSeconds(2);
			PoolManager.Pools.Destroy(pool.poolName);
			pool = Instantiate(poolPrefab) as SpawnPool;
			yield return new WaitForSeconds(2);
			PoolManager.Pools.DestroyAll();
		}
	}
}
