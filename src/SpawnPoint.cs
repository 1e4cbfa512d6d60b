/*
 * Spawns soldiers at random points from a list, picking one of three prefabs with a weighted roll,
 * and keeps every spawned object so DeleteDeadBodies can destroy them all later.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public GameObject soldier;
    public GameObject soldierHarbald;
    public GameObject soldierPistol;

    public List<Transform> spawnPoints;
    private List<GameObject> bodiesToDelete;
    

	// Use this for initialization
	void Start () {
        // Created in Start, so SpawnEnemy must not run before Start.
        bodiesToDelete = new List<GameObject>();
	}
	
	/// <summary>
	/// Destroys every object this spawner created, dead or alive.
	/// </summary>
	public void DeleteDeadBodies()
    {
        for (int i =0; i < bodiesToDelete.Count; i++)
        {
            Destroy(bodiesToDelete[i]);
        }
    }

    public void SpawnEnemy()
    {
        // Every listed point is equally likely; with an empty list, the indexing throws.
        int spawnPointId = Random.Range(0, spawnPoints.Count);
        var spawnPoint = spawnPoints[spawnPointId];

        var createdEnemy = Instantiate(GetSoldierPrefab(), spawnPoint.position, spawnPoint.rotation);
        bodiesToDelete.Add(createdEnemy);
    }

    private GameObject GetSoldierPrefab()
    {
        GameObject soldierPrefabToReturn = soldier;
        // Roll of 0 to 99: 81 to 99 (19%) picks soldierPistol, 61 to 80 (20%) soldierHarbald, and
        // 0 to 60 (61%) the plain soldier.
        int randomPercent = Random.Range(0, 100);
        if(randomPercent > 80)
        {
            soldierPrefabToReturn = soldierPistol;
        }
        else if(randomPercent > 60)
        {
            soldierPrefabToReturn = soldierHarbald;
        }
        else
        {
            soldierPrefabToReturn = soldier;
        }
        return soldierPrefabToReturn;
    }
}
