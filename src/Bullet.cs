/*
 * Moves a bullet horizontally at a fixed speed once setHeading gives it a direction. It plays the
 * pistol sound on Start and destroys itself on its first collision of any kind.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bullet : MonoBehaviour
{
    public AudioClip pistolSound;

    private float bulletSpeed = 15;
    private bool canMove;
    private bool moveRight;

    void Start()
    {
        SoundManager.getInstance().PlaySound(pistolSound);
    }

    void Update()
    {
        // Until setHeading runs, the bullet stays where it was spawned.
        if (!this.canMove)
        {
            return;
        }

        float direction = this.moveRight ? 1 : -1;
        // Moves 15 units per second along its own x axis, with the sign given by direction.
        this.transform.Translate(Vector3.right * Time.deltaTime * this.bulletSpeed * direction);
    }

    public void setHeading(bool moveRight)
    {
        this.moveRight = moveRight;
        this.canMove = true;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        Debug.Log("bullet collision");
        this.TotallyDestroy();
    }

    void TotallyDestroy()
    {
        Destroy(gameObject);
    }
}
