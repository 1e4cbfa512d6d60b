/*
 * When the level starts, hides the energy icon and its count text. Update is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level4 : MonoBehaviour {
    public Image energyIcon;
    public Text energyCount;

    void Start () {
        energyCount.enabled = false;
        energyIcon.enabled = false;
    }
	
	void Update () {
        
    }
}
