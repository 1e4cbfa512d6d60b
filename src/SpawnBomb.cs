/*
 * Spawns a random number of bombs after a delay. spawnObjects picks the count, returns it at once
 * and starts delayForSpawn, which waits delay seconds and then runs doSpawn. Each bomb has an even
 * chance of an extra ammo object at the same point and, with popEffect, gets a random upward
 * velocity.
 */
using UnityEngine;
using System.Collections;

public class SpawnBomb : MonoBehaviour {

    public GameObject spawnObjectPrefab;
    public GameObject ammoPrefab;
    public float delay;
    public Transform spawnPoint;
    public int minSpawnCount;
    public int maxSpawnCount = 3;

	public bool popEffect = true;
    private int spawnCount;

    void doSpawn() {
        for (int i = 0; i < spawnCount; i++) {
			GameObject bomb = Instantiate (spawnObjectPrefab, spawnPoint.position, spawnPoint.rotation);
            int randomNumber = Random.Range(0, 2);
            if (randomNumber > 0)
            {
                Instantiate(ammoPrefab, spawnPoint.position, spawnPoint.rotation);
            }

            if (popEffect)
            {
                float xVelocity = Random.Range(-2.3f, 2.3f);
                float yVelocity = Random.Range(2.5f, 5.0f);
                bomb.GetComponent<Rigidbody2D>().velocity = new Vector2(xVelocity, yVelocity);
            }
        }
    }


	public int spawnObjects () {
		// The integer Random.Range excludes its maximum, so the +1 makes maxSpawnCount reachable:
		// with 1 and 3, the count is 1, 2 or 3.
		spawnCount = Random.Range (minSpawnCount, maxSpawnCount + 1);
		StartCoroutine ("delayForSpawn");

        return spawnCount;
	}

    IEnumerator delayForSpawn(){
        yield return new WaitForSeconds(delay);

        doSpawn();
    }
}
