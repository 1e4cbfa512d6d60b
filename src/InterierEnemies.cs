/*
 * On Start, spawns one enemy at each transform in positionsForEnemies, using only the first prefab
 * in enemiesPrefabs, with each point's position and rotation.
 */
using UnityEngine;

public class InterierEnemies : MonoBehaviour {
    //spawn enemies
    public Transform[] positionsForEnemies;
    public GameObject[] enemiesPrefabs; 

    // Use this for initialization
    void Start () {
        SpawnEnemies();
    }

    private void SpawnEnemies()
    {
            for (int i = 0; i < positionsForEnemies.Length; i++)
            {

                Instantiate(enemiesPrefabs[0], positionsForEnemies[i].position, positionsForEnemies[i].rotation);
            }

    }
}
