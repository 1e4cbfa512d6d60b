/*
 * Gives a one-time reward when the player or horse player walks into it: controls are reset, the
 * player's SpawnObjects spawns its objects, and one second later the villager's animator gets the
 * "start" trigger. Start also picks a random held tool sprite.
 */
using UnityEngine;

public class Villager : MonoBehaviour
{
    public Sprite[] tools;
    public SpriteRenderer tool;
    bool coinsGiven;
    Animator animator;
    readonly static int anim_start = Animator.StringToHash("start");
    SpawnObjects playerMoneybagSpawn;
    PlayerMovement playerMovement;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponentInChildren<Animator>();
        // Both references come from the object tagged "Player", even when the horse player
        // triggers the reward.
        playerMovement = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
        playerMoneybagSpawn = GameObject.FindGameObjectWithTag("Player").GetComponent<SpawnObjects>();
        // The int overload of Random.Range excludes its maximum, so any index from 0 to
        // tools.Length - 1 can be chosen.
        int randomTool = Random.Range(0, tools.Length);
        tool.sprite = tools[randomTool];
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (coinsGiven)
        {
            return;
        }
        if(other.transform.tag == "Player" || other.transform.tag == "HorsePlayer")
        {
            coinsGiven = true;
            playerMovement.ResetControls();
            playerMoneybagSpawn.spawnObjects();
            Invoke("MakeVillagerHappy", 1f);
        }
    }

    void MakeVillagerHappy()
    {
        animator.SetTrigger(anim_start);
    }
}
