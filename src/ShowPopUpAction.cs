/*
 * Shows a popup when the player enters this trigger. It instantiates the prefab at the given
 * transform, sizes its background, and sets its text and font for the language read in Start. It
 * then passes itself to the popup. The popUpVisible flag blocks new entries while a popup is up.
 * After duration seconds the hideDelay coroutine clears that flag, destroys the popup, and removes
 * this trigger once the allowed number of shows is used up.
 */
using UnityEngine;
using System.Collections;

public class ShowPopUpAction : MonoBehaviour {

    public GameObject popUpPrefab;
    public Transform position;
    public int howManyTimesCanBeShown = 1;
    public bool stopOnShow = false;
    [TextArea]
    public string textToShow;
    [TextArea]
    public string textToShowSK;
    [TextArea]
    public string textToShowPL;
    public float duration = 4;
    [Range(100, 1000)]
    public int sizeX = 300;
    [Range(100, 1000)]
    public int sizeY = 200;

    private GameObject popupGameObject;
    private Popup popup;
    public bool popUpVisible = false;
    private int timesShown = 0;
    private PlayerMovement player;
    private Enums.Language language;
    private Font font;
    
    void Start () {
        language = GameDataManager.getInstance().getActualLanguage();
        font = GameDataManager.getInstance().getActualFont();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Player")
        {
            if (!popUpVisible)
            {
                // Counted before the limit check. With a limit of 1, the first entry makes it 1
                // and shows the popup, while a later entry makes it 2 and destroys this trigger
                // instead.
                timesShown++;
                if (timesShown <= howManyTimesCanBeShown)
                {
                    popUpVisible = true;

                    if(stopOnShow){
                        player.ResetControls();
                    }
                
                    popupGameObject=Instantiate(popUpPrefab, position.position, position.rotation);
                    popup = popupGameObject.GetComponent<Popup>();
                    popup.background.rectTransform.sizeDelta = new Vector2(sizeX, sizeY);
                    // A language other than these three leaves the prefab's own text in place.
                    switch(language){
                        case Enums.Language.ENG : popup.text.text = textToShow; break;
                        case Enums.Language.SK : popup.text.text = textToShowSK; break;
                        case Enums.Language.PL : popup.text.text = textToShowPL; break;
                    }
                    popup.text.font = font;
                    popup.setShowPopupScript(this);

                    // With duration 0 nothing here hides the popup, and popUpVisible stays true
                    // until the popup is clicked, so entries until then are ignored.
                    if (duration != 0)
                    {
                        StartCoroutine("hideDelay");
                    }
                }else{
                    Destroy(this.gameObject);
                }
            }
        }
    }

    IEnumerator hideDelay()
    {
        yield return new WaitForSeconds(duration);
    
        popUpVisible = false;
        Destroy(popupGameObject);

        // Keeps this trigger alive while shows remain: with a limit of 3, it survives after the
        // first and second shows and is destroyed after the third.
        if(timesShown >= howManyTimesCanBeShown){
            Destroy(this.gameObject);
        }
    }
}
