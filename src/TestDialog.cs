/*
 * Debug display: each frame it writes the player's canMove flag and left-arrow states into the
 * Text on this object, both found in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestDialog : MonoBehaviour {

    Text testText;
    PlayerMovement player;

	void Start () {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
        testText = GetComponent<Text>();
    }
	
	void Update () {
        bool canMove = player.canMove;
        bool left = player.leftArrowPressed;

        testText.text = "canMove: " + canMove + "\nleft: " + left + "\ntest: " + player.leftArrowPressedTest;
	}
}
