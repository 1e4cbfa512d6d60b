/*
 * When the scene starts, gives its cutscene data to the game manager and then loads the cutscene
 * scene, so this level opens with that cutscene.
 */
using UnityEngine;

using EZ.UI.Dialogs;
using UnityEngine.UI;

public class Level1 : MonoBehaviour {
    public CutsceneData cutsceneData;

    void Start () {
        GameManager.getInstance().setCutsceneDataToShow(cutsceneData);
        GameManager.getInstance().LoadScene(Enums.SceneName.CutsceneScene, false);
    }
}
