/*
 * Makes a coin fly to a fixed collector point once the player or horse player touches it, then
 * reports the pickup and removes itself. Touches are ignored for the first 0.25 seconds after
 * Start. On pickup it plays a sound, makes any Rigidbody2D kinematic and disables its box
 * colliders, then Update moves it at 25 units per second until it is within 0.01 units of the
 * point, where it fires the gold event and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldPickup : MonoBehaviour
{
    private Transform goldCollecterPoint;
    private float speed = 25f;
    private bool movingToCollecter;
    private float distanceChecker = 0.01f;

    bool pickable;

    public AudioClip coinPickupSound;
    // Start is called before the first frame update
    void Start()
    {
        goldCollecterPoint = GameObject.Find("GoldCollecterPoint").transform;
        Invoke("setPickable", 0.25f);
    }

    // Update is called once per frame
    void Update()
    {
        if (movingToCollecter)
        {
            transform.position = Vector3.MoveTowards(transform.position, goldCollecterPoint.transform.position, Time.deltaTime * speed);
        }
        // The distance check runs even when the coin is not moving, so a coin already within 0.01
        // units of the point is collected untouched.
        float distToGoldCollecter = Vector3.Distance(transform.position, goldCollecterPoint.transform.position);
        if (distToGoldCollecter < distanceChecker)
        {
            GamePlayEventsManager.FireGoldPickupEvent();
            Destroy(gameObject);
        }
    }

    void setPickable()
    {
        this.pickable = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!pickable)
        {
            return;
        }
        if (other.transform.tag == "Player" || other.transform.tag == "HorsePlayer")
        {
            if (!movingToCollecter)
            {
                SoundManager.getInstance().PlaySound(coinPickupSound);
                if(GetComponent<Rigidbody2D>() != null)
                {
                    // Kinematic stops gravity and collisions from working against MoveTowards
                    // during the flight.
                    GetComponent<Rigidbody2D>().isKinematic = true;
                }
                List<BoxCollider2D> colliders = new List<BoxCollider2D>(GetComponents<BoxCollider2D>());
                for (int i = 0; i < colliders.Count; i++)
                {
                    colliders[i].enabled = false;
                }
                movingToCollecter = true;
            }
        }
    }
}
