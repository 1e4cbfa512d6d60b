/*
 * Makes the tagged player ride along with this object by parenting the player's transform to it
 * while they touch, and detaches the player again when they separate.
 */
using UnityEngine;

public class AttachParent : MonoBehaviour
{
    private Transform player;

    void Start()
    {
        this.player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        Debug.Log("OnCollisionEnter2D");
        if (other.transform.tag == "Player")
        {
            this.player.parent = this.transform;
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.transform.tag == "Player")
        {
            this.player.parent = null;
        }
    }
}
