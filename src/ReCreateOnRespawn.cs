/*
 * While enabled, creates a new copy of the stored prefab at the stored Transform's current
 * position and rotation each time the player-killed event fires. setData must supply both before
 * the first event.
 */
using UnityEngine;

public class ReCreateOnRespawn : MonoBehaviour
{


    private GameObject prefab;
    private Transform objectPosition;

    public void setData(GameObject prefab, Transform position)
    {
        this.prefab = prefab;
        this.objectPosition = position;
    }

    void OnEnable()
    {
        GamePlayEventsManager.onPlayerKilled += onPlayerKilled;
    }

    void OnDisable()
    {
        GamePlayEventsManager.onPlayerKilled -= onPlayerKilled;
    }

    private void onPlayerKilled()
    {
        Instantiate(prefab, objectPosition.position, objectPosition.rotation);
    }
}
