/*
 * Describes a runner obstacle segment: where its coins, decorations and energy go, its difficulty,
 * and where the next segment begins.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IRunnerObstacle {

	List<Transform> getCoinsPosition();
    List<Transform> getDecorationsPosition();
	Transform getEnergyPosition();
    Transform getLastVisiblePart();
    Enums.RunnerObstacleDifficulty getObstacleDifficulty();
    Transform getNextObstacleCreationPoint();
    void SafeDestroy();
}
