/*
 * Spawns a random number of copies of one prefab at spawnPoint after a delay. spawnObjects chooses
 * the count, returns it immediately and starts the coroutine that waits and then calls doSpawn.
 * Each copy takes either the spawn point's rotation or a random Z rotation. With popEffect, each
 * copy also gets a random velocity that tosses it upward and sideways.
 */
using UnityEngine;
using System.Collections;

public class SpawnObjects : MonoBehaviour {

    public GameObject spawnObjectPrefab;
	public bool popEffect = true;
    public float delay;
    public Transform spawnPoint;
    public int minSpawnCount;
    public int maxSpawnCount = 3;
    public bool randomRotation;

    private int spawnCount;

	// Use this for initialization
    void Start()
    {
    }


    void doSpawn()
    {
        for (int i = 0; i < spawnCount; i++)
        {
            // A random rotation turns only around Z, so the sprite stays flat in the 2D scene.
            Quaternion newRotation = (randomRotation ? Quaternion.Euler(0, 0, Random.Range(0f, 360f)) : spawnPoint.rotation);
            GameObject obj = Instantiate(spawnObjectPrefab, spawnPoint.position, newRotation);

            if (popEffect)
            {
                float xVelocity = Random.Range(-2.3f, 2.3f);
                float yVelocity = Random.Range(2.5f, 5.0f);
                obj.GetComponent<Rigidbody2D>().velocity = new Vector2(xVelocity, yVelocity);
            }
        }
    }
    
    
    public int spawnObjects()
    {
        // maxSpawnCount + 1 is needed because the integer Random.Range excludes its upper bound,
        // so 0 and 3 give a count from 0 to 3.
        spawnCount = Random.Range(minSpawnCount, maxSpawnCount + 1);
        StartCoroutine("delayForSpawn");

        return spawnCount;
    }

    IEnumerator delayForSpawn()
    {
        yield return new WaitForSeconds(delay);
        
        doSpawn();
    }
}
