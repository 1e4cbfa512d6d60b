/*
 * Toggles stairs between usable and inactive each time doAction is called: the PolygonCollider2D
 * on startsParts is enabled or disabled and every child sprite is tinted black with alpha 1 or
 * 0.5. The inspector value of stairsActive sets the starting state.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stairs : MonoBehaviour, IAction
{
    public GameObject startsParts;
    PlayerMovement player;

    public bool stairsActive;

    List<SpriteRenderer> allSteps;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Janosik").GetComponent<PlayerMovement>();
        allSteps = new List<SpriteRenderer>( startsParts.GetComponentsInChildren<SpriteRenderer>() );
        enableStairsParts(stairsActive);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void enableStairsParts(bool enableStairs)
    {
        startsParts.GetComponent<PolygonCollider2D>().enabled = enableStairs;
        float alpha = enableStairs ? 1f : 0.5f;
        for (int i = 0; i < allSteps.Count; i++)
        {
            allSteps[i].color = new Color(0f, 0f, 0f, alpha);
        }
        stairsActive = enableStairs;
    }

    public void doAction()
    {
        enableStairsParts(!stairsActive);
    }
}
