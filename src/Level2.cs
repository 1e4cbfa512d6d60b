/*
 * When the level starts, hides the attack button, the energy indicator and the energy text. The
 * other button references are left untouched, and Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level2 : MonoBehaviour {
    public Image moveRightButton;
    public Image moveLeftButton;
    public Image attackButton;
    public Image fireButton;
    public Image energyIndicator;
    public Text energyText;


    void Start () {
        attackButton.enabled = false;
        energyIndicator.enabled = false;
        energyText.enabled = false;
    }
	
	void Update () {
        
    }
}
