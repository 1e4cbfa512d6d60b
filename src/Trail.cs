/*
 * Toggles a TrailRenderer's sorting layer between Gold for Show and Default for Hide, with Start
 * applying visibleFromStart. Both calls do nothing if the object has no TrailRenderer.
 */
using UnityEngine;

public class Trail : MonoBehaviour {

    private TrailRenderer renderer;
    public bool visibleFromStart = true;

    // Use this for initialization
    void Start()
    {
        renderer = GetComponent<TrailRenderer>();
        if (visibleFromStart)
        {
            Show();
        }else{
            Hide();
        }
    }

    public void Show(){
        if(renderer!=null){
            renderer.sortingLayerName = "Gold";
        }
    }

    public void Hide(){
        if(renderer!=null){
            renderer.sortingLayerName = "Default";
        }
    }
}
