/*
 * Shows a popup whose background is tinted from four Inspector colours according to the scene
 * theme. Clicking it sets popUpVisible on the linked ShowPopUpAction to false and destroys the
 * popup. setShowPopupScript must be called before any click, because OnMouseDown uses that
 * reference.
 */
using UnityEngine;
using UnityEngine.UI;


public class Popup : MonoBehaviour {

	public Image background;
	public Text text;

	[Header("Colors")]
	public Color orange;
	public Color blue;
	public Color red;
	public Color green;

	private ISceneManager sceneManager;
	private ShowPopUpAction popUpActionTrigger;


	void Start () {
		GameObject sceneManagerObject = GameObject.Find ("SCENE_MANAGER");
		sceneManager = (ISceneManager)sceneManagerObject.GetComponent (typeof(ISceneManager));
		updateColor ();
	}

	void OnMouseDown() {
		popUpActionTrigger.popUpVisible = false;
		Destroy(gameObject);
	}

	public void ShowPopUp(bool visible) {
        // Only toggles the object's active state. Unlike a click, it neither destroys the popup
        // nor touches the trigger's flag.
        gameObject.SetActive(visible);
	}

    public void setShowPopupScript(ShowPopUpAction popUpActionTrigger) {
        this.popUpActionTrigger = popUpActionTrigger;
    }

	private void updateColor() {
		background.GetComponent<Image> ().color = getColorFromTheme ();
	}

	private Color getColorFromTheme () {
		switch (sceneManager.getThemeColor ()) {
			case Enums.BackgroundTheme.Orange: return orange;
			case Enums.BackgroundTheme.Blue: return blue;
			case Enums.BackgroundTheme.Red: return red;
			case Enums.BackgroundTheme.Green: return green;
		}

		// Orange is the fallback for any theme outside the four cases.
		return orange;
	}
}
