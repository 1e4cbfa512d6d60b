/*
 * Declares what other game code can query or do to the player: death, state checks, ammo and
 * energy pickups, speed, direction and animator access.
 */
using UnityEngine;

public interface IPlayer 
{
    void killPlayer(string deadAnim, bool bullet);
    bool isAlive();
    Transform getTransform();
    bool isInvisible();
    bool isImmortal();
    void setImmortal(bool immortal);
    void goldCollected();
    int getBulletsCount();
    int getMaxBulletsCount();
    void pickAmmo();
	float getActualSpeed();
	bool isLookingRight();
	Animator getAnimator();
    bool isMatrixActivated();
	int getEnergyCollectedCount();
	void pickEnergy();
}
