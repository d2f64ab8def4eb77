using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ImpactSpawner : MonoBehaviour
{
	public int numberOfSpawns = 0;
	public GameObject impactPrefab;
	public float ringSpawnInterval;

	// Start is called before the first frame update
	void Start()
    {
	    StartCoroutine(SpawnImpactRings());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Spawns numberOfSpawns rings at ringSpawnInterval, then destroys itself; with 0 it destroys
    /// immediately.
    /// </summary>
    IEnumerator SpawnImpactRings()
    {
		while(numberOfSpawns > 0)
		{
			Instantiate(impactPrefab, transform);
			yield return new WaitForSeconds(ringSpawnInterval);
			numberOfSpawns--;
		}

		Destroy(gameObject);
	}
}
