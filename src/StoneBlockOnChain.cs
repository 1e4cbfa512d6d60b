/*
 * Drives a crushing block along waypoints where index 0 is the top: moving toward it uses
 * moveSpeedUp and plays the chain sound once per ascent, and any other point is approached with
 * moveSpeedDown. Arriving at the last point wraps to 0, shakes the camera, plays the hit sound and
 * disarms KillOnContact, while any other arrival arms it. After each arrival a coroutine pauses
 * movement for pauseInTop or pauseInBottom.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoneBlockOnChain : MonoBehaviour
{
    public float delayFromStart;
    public bool moving = true;
    public bool stopOnReach;

    public GameObject fallingPart;

    public float moveSpeedDown;
    public float moveSpeedUp;
    float moveSpeed;
    public float pauseInTop;
    public float pauseInBottom;
    float delay;
    /// <summary>
    /// True while moveDelay's wait runs; Update skips all movement meanwhile.
    /// </summary>
    bool shouldWaitForDelay;

    public Transform currentPoint;
    public Transform[] points;

    private float maxPlayerDistanceToShake = 10f;

    public int pointSelection;

    public AudioClip hitSound;
    public AudioClip chainUpSound;
    bool chainSoundPlayed;

    public KillOnContact killOnContact;

    GameObject camera;
    CameraShake shaking;
    GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        camera = GameObject.FindGameObjectWithTag("MainCamera");
        shaking = camera.GetComponent<CameraShake>();
        if (shaking == null)
        {
            shaking = camera.AddComponent<CameraShake>();
        }
        currentPoint = points[pointSelection];

        // A positive start delay overrides the inspector moving flag until startMove runs.
        if(delayFromStart > 0f)
        {
            moving = false;
            Invoke("startMove", delayFromStart);
        }
    }

    void startMove()
    {
        moving = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(!moving || shouldWaitForDelay)
        {
            return;
        }
        // Speed and pause are chosen from the target before moving, so reaching point 0 later
        // waits pauseInTop and reaching any other point waits pauseInBottom.
        if(pointSelection == 0)
        {
            moveSpeed = moveSpeedUp;
            delay = pauseInTop;
            if (!chainSoundPlayed)
            {
                SoundManager.getInstance().PlaySoundInVolume(chainUpSound, getSoundPower());
                chainSoundPlayed = true;
            }
        }
        else
        {
            moveSpeed = moveSpeedDown;
            delay = pauseInBottom;
        }
        fallingPart.transform.position = Vector3.MoveTowards(fallingPart.transform.position, currentPoint.position, Time.deltaTime * moveSpeed);
        // Exact equality works because MoveTowards returns the target itself once the remaining
        // distance fits in one step.
        if(fallingPart.transform.position == currentPoint.position)
        {
            onPositionReached();
        }
        // Refreshes the target after onPositionReached may have advanced the index.
        currentPoint = points[pointSelection];
    }
    
    public void setMoving(bool moving)
    {
        this.moving = moving;
    }

    public void toggleMoving()
    {
        this.moving = !this.moving;
    }


    void shakeCamera()
    {
        float shakePower = getShakePower();
        SoundManager.getInstance().PlaySoundInVolume(hitSound, getSoundPower());
        if (shakePower > 0f)
        {
            shaking.startShaking(shakePower, 0.2f);
        }
    }

    public void onPositionReached()
    {
        pointSelection++;
        if (pointSelection >= points.Length)
        {
            pointSelection = 0;
            shakeCamera();
            killOnContact.killPlayer = false;
            killOnContact.killEnemy = false;
            chainSoundPlayed = false;
        }
        else
        {
            killOnContact.killPlayer = true;
            killOnContact.killEnemy = true;
        }
        // stopOnReach halts after every arrival; setMoving or toggleMoving must restart it.
        if (stopOnReach)
        {
            moving = false;
        }

        StartCoroutine("moveDelay", delay);
    }

    IEnumerator moveDelay(float delay)
    {
        shouldWaitForDelay = true;
        yield return new WaitForSeconds(delay);
        shouldWaitForDelay = false;
    }

    float getShakePower()
    {
        float distToPlayer = Vector3.Distance(player.transform.position, transform.position);
        // With the limit of 10: a player 7 units away gives (10 - 7 + 7) / 10 = 1.0, 2 units gives
        // 1.5, and 17 or more gives 0 or less, which skips the shake.
        float diff = maxPlayerDistanceToShake - distToPlayer + 7f;
        float shakePower = diff / maxPlayerDistanceToShake;
        return shakePower;
    }

    float getSoundPower()
    {
        // Dividing by 0.8 raises the 7-unit example to volume 1.25.
        return getShakePower() / 0.8f;
    }
}
