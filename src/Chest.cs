/*
 * Turns player weapon hits into a two-stage chest. Early hits shake it until it opens; later hits
 * spawn objects through SpawnObjects, whose count is taken from the gold budget, until the budget
 * runs out and the glow objects are switched off. Hits count only while the player is alive.
 */
using System.Collections.Generic;
using UnityEngine;

public class Chest : MonoBehaviour
{
    public List<GameObject> glowObjects;
    public int goldLeft = 15;
    public int attackToUnclock = 2;

    private Animator animator;
    private SpawnObjects spawnController;
    private PlayerMovement player;
    private bool chestClosed = true;

    void Awake()
    {
        this.animator = this.GetComponent<Animator>();
        this.player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
        this.spawnController = this.GetComponent<SpawnObjects>();
    }

    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (this.player != null
           && this.player.isAlive
           && other.transform.tag == "PlayerWeapon")
        {
            if (this.chestClosed)
            {
                // The counter drops before the check, so the default of 2 gives one shaking hit
                // and opens the chest on the second hit.
                this.attackToUnclock--;

                if (this.attackToUnclock > 0)
                {
                    this.animator.SetTrigger("doShake");
                    this.playHitSound();
                }
                else
                {
                    this.animator.SetTrigger("doOpen");
                    this.chestClosed = false;
                    this.playHitSound();
                }
            }
            else
            {
                if (this.goldLeft > 0)
                {
                    // spawnObjects returns how many objects it spawned. goldLeft can go below
                    // zero, for example 2 left minus 3 spawned gives -1, which still ends the
                    // glow.
                    int goldCount = this.spawnController.spawnObjects();

                    this.goldLeft -= goldCount;
                    this.animator.SetTrigger("doShake");

                    this.playHitSound();
                }

                if (this.goldLeft <= 0)
                {
                    this.stopGlowing();
                }
            }
        }
    }

    private void playHitSound()
    {
        SoundManager.getInstance().PlayRandomSound(SoundManager.getInstance().axeHitSounds);
    }

    private void stopGlowing()
    {
        for (int i = 0; i < this.glowObjects.Count; i++)
        {
            this.glowObjects[i].SetActive(false);
        }
    }
}
