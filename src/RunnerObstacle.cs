/*
 * Represents an infinite runner obstacle section that fills itself with pickups in Start and
 * reports its layout points through the IRunnerObstacle getters. The prefabs come from the
 * InfiniteRunnerScene on SCENE_MANAGER. Where an energy position is set, an energy pickup appears
 * with an 80% chance; otherwise a random number of coins, up to a difficulty limit, is placed. A
 * child named Soldier is detached, so destroying the section alone leaves it, which is why
 * SafeDestroy removes both.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunnerObstacle : MonoBehaviour, IRunnerObstacle {
	public List<Transform> coinsPosition;
	public List<Transform> decorationsPosition;
	public Transform energyPosition;
	public Transform nextObstacleCreationPoint;
	public Transform lastVisiblePartPos;
	public Enums.RunnerObstacleDifficulty difficulty;

	GameObject coinPrefab;
	GameObject energyPrefab;

	Transform soldier;
	// Use this for initialization
	void Start () {
		var runnerManager = GameObject.Find ("SCENE_MANAGER").GetComponent<InfiniteRunnerScene> ();
		coinPrefab = runnerManager.coinPrefab;
		energyPrefab = runnerManager.energyPrefab;

		if (!createEnergy ()) {
			createRandomCoins ();
		}

		soldier = transform.Find ("Soldier");
		if (soldier != null) {
			soldier.parent = null;
		}
	}

	// energy or money
	bool createEnergy(){
		if (energyPosition == null) {
			return false;
		}
		// Random.Range(0, 100) yields 0 to 99, so this test passes for 80 of the 100 values.
		if ((80 > Random.Range(0, 100))) {
			Instantiate (energyPrefab, energyPosition.position, energyPosition.rotation);
			return true;
		}
		return false;
	}

	// money: create random count of coins
	void createRandomCoins(){
		int maxCoinsToCreate = 0;
		switch (difficulty) {
		case Enums.RunnerObstacleDifficulty.Empty:
		case Enums.RunnerObstacleDifficulty.Decoration:			
				maxCoinsToCreate = 0;
			break;
		case Enums.RunnerObstacleDifficulty.Easy:
				// Easy gives 1 coin, Medium 1 to 3 and Hard 1 to 5. A probability of 100 always
				// passes, since the roll is below 100.
				maxCoinsToCreate = getCoinsCountToCreate(100, 1);
			break;
		case Enums.RunnerObstacleDifficulty.Meduim:
				maxCoinsToCreate = getCoinsCountToCreate(100, 3);
			break;
		case Enums.RunnerObstacleDifficulty.Hard:
				maxCoinsToCreate = getCoinsCountToCreate(100, 5);
			break;
		default:
			break;
		}

		int coinsCount = coinsPosition.Count;
		// Coins fill the first positions in list order. With 5 coins wanted and 3 positions, only
		// 3 are made, and null entries are skipped without being replaced.
		int maxIndex = Mathf.Min (coinsCount, maxCoinsToCreate);
		for (int i = 0; i < maxIndex; i++) {
			if (coinsPosition [i] != null) {
				Instantiate (coinPrefab, coinsPosition [i].transform.position, coinsPosition [i].transform.rotation);
			}
		}
	}

	int getCoinsCountToCreate(int probability, int maxCoinsCount){
		if (probability > Random.Range (0, 100)) {
			// The upper bound is exclusive, so + 1 lets maxCoinsCount itself come.
			return Random.Range (1, maxCoinsCount + 1);
		} else {
			return 0;
		}
	}

	public List<Transform> getCoinsPosition(){
		return coinsPosition;
	}

	public Transform getEnergyPosition(){
		return energyPosition;
	}

	public Transform getNextObstacleCreationPoint(){
		return nextObstacleCreationPoint;
	}

	public Enums.RunnerObstacleDifficulty getObstacleDifficulty(){
		return difficulty;
	}

	public List<Transform> getDecorationsPosition(){
		return decorationsPosition;
	}

	public Transform getLastVisiblePart(){
		return lastVisiblePartPos;
	}

	public void SafeDestroy(){
		if (soldier != null) {
			Destroy (soldier.gameObject);
		}
		Destroy (gameObject);
	}
}
