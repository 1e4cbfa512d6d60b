/*
 * Acts as a one-way platform: its child BoxCollider2D starts disabled and is enabled only while
 * the player's y is above this object's y, so it is solid only when the player is above it.
 */
using UnityEngine;

public class TopDown : MonoBehaviour
{
    BoxCollider2D myCollider;
    GameObject player;

    private bool colliderEnabled = true;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        myCollider = GetComponentInChildren<BoxCollider2D>();
        myCollider.enabled = false;
        colliderEnabled = false;
    }

    void enableCollider(bool enabled)
    {
        // Skips redundant writes, so the collider changes only when the player crosses sides.
        if(this.colliderEnabled == enabled)
        {
            return;
        }
        myCollider.enabled = enabled;
        this.colliderEnabled = enabled;
    }
    // Update is called once per frame
    void Update()
    {
        if(player.transform.position.y > transform.position.y)
        {
            enableCollider(true);
        }
        else
        {
            enableCollider(false);
        }
    }
}
