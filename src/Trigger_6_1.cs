/*
 * Plays a one-time scripted scene the first time the player enters this 2D trigger. Three figures
 * appear, ten alternating lines are shown in a white and a black speech bubble in the cached
 * language, and the player then receives energy pickup and matrix activation events. After that
 * the figures animate away and are destroyed. The whole sequence is scheduled at entry with Invoke
 * at cumulative delays, so each step method runs on its own timer and relies only on fields cached
 * in Start. HideControls is called with false at entry and with true when the first figure leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trigger_6_1 : MonoBehaviour {

    public GameObject vila1;
    public GameObject vila2;
    public GameObject vila3;

    public GameObject blackDialog;
    public GameObject whiteDialog;
    public Text whiteDialogText;
    public Text blackDialogText;
    public Image energyIcon;
    public Text energyCount;

    /// <summary>
    /// Lines shown in the white bubble, while the JANOSIK_SAY_* lines go to the black bubble. The
    /// _SK and _PL sets below mirror these one for one.
    /// </summary>
    private readonly string VILA_SAY_1 = "Hey stop human! This is not a place for you!";
    private readonly string VILA_SAY_2 = "Who are you?";
    private readonly string VILA_SAY_3 = "Tell me one reason why we should not kill you, human!";
    private readonly string VILA_SAY_4 = "Oh, I like that.. you are generous. We can help you in your mission.";
    private readonly string VILA_SAY_5 = "We can put magic power into your items..";
    private readonly string VILA_SAY_6 = "OK, lets put magic power into your axe, belt and shirt.";

    private readonly string JANOSIK_SAY_1 = "Oh, I am sorry. I got lost.";
    private readonly string JANOSIK_SAY_2 = "My name is Juraj Janosik. I am highwayman.";
    private readonly string JANOSIK_SAY_3 = "Please, dont! I help poor people .. I give them all I loot from rich people.";
    private readonly string JANOSIK_SAY_4 = "Thank you forest fairies...";




    private readonly string VILA_SAY_1_SK = "Hej, zastav človek! Toto nieje miesto pre teba!";
    private readonly string VILA_SAY_2_SK = "Kto si?";
    private readonly string VILA_SAY_3_SK = "Povedz nám jeden dôvod, prečo by sme ťa nemali zabiť!";
    private readonly string VILA_SAY_4_SK = "Aha, to sa mi páči ..si dobrosrdečný. Môžeme ti pomôcť v tvojej úlohe.";
    private readonly string VILA_SAY_5_SK = "Vieme ti vložiť čarovnú silu do tvojích predmetov...";
    private readonly string VILA_SAY_6_SK = "V poriadku, vložíme čarovnú silu do tvojej valašky, košele a opasku.";

    private readonly string JANOSIK_SAY_1_SK = "Prepačte! Stratil som sa v tomto lese. ";
    private readonly string JANOSIK_SAY_2_SK = "Volám sa Juraj Jánošík. Som zbojník.";
    private readonly string JANOSIK_SAY_3_SK = "Prosím, nie! Pomáham chudobným ľuďom ..dávam im to, čo vyzbíjam od bohatých.";
    private readonly string JANOSIK_SAY_4_SK = "Ďakujem Vám lesné víly.";



    private readonly string VILA_SAY_1_PL = "Hej, stój człowiecze! To nie jest miejsce dla ciebie!";
    private readonly string VILA_SAY_2_PL = "Kim jesteś?";
    private readonly string VILA_SAY_3_PL = "Powiedz nam jeden powód, dlaczego nie mamy cię zabić!";
    private readonly string VILA_SAY_4_PL = "Och, to mi się podoba masz dobre serce. Możemy Ci pomóc w twojej roli.";
    private readonly string VILA_SAY_5_PL = "Umiemy ci włożyć magiczną siłę do twoich przedmiotów...";
    private readonly string VILA_SAY_6_PL = "W porządku, wkładamy magiczną siłę do twojej siekierki, koszuli i paska.";

    private readonly string JANOSIK_SAY_1_PL = "Ups! zgubiłem się w tym lesie.";
    private readonly string JANOSIK_SAY_2_PL = "Nazywam się Juraj Jánošík. Jestem zbójnikiem.";
    private readonly string JANOSIK_SAY_3_PL = "Proszę, nie! Pomagam biednym ludziom. Daję im to, co zabieram bogatym.";
    private readonly string JANOSIK_SAY_4_PL = "Dziękuję wam  leśne wróżki.";


    /// <summary>
    /// Set on the first qualifying entry so that entering the trigger again never restarts the
    /// sequence.
    /// </summary>
    private bool activated;
    private PlayerMovement playerMovement;
    private Enums.Language language;
    private Font font;



    // Use this for initialization
    void Start()
    {
        language = GameDataManager.getInstance().getActualLanguage();
        font = GameDataManager.getInstance().getActualFont();

        // Both bubbles start hidden, and PlayDialog1 shows the first one.
        blackDialog.SetActive(false);
        whiteDialog.SetActive(false);
        // Cached once. The scene needs an object tagged "Player" with a PlayerMovement, which the
        // entry step, EndDialog, resetAttack and Leave1 all use.
        playerMovement = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();

        whiteDialogText.font = font;
        blackDialogText.font = font;
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "Player" && !activated)
        {
            // Timeline with these numbers: the figures appear at 0.25, 0.70 and 1.05 s.
            // PlayDialog1 runs at 2.05 s and each later dialog 4 s after the previous one, so
            // PlayDialog10 runs at 38.05 s. EndDialog runs at 42.05 s, Leave1 to Leave3 at 42.15,
            // 42.50 and 42.85 s, and DestroyVily at 45.85 s.
            float dialogDelay = 4f;
            float actualDelay = 0.25f;
            activated = true;

            playerMovement.ResetControls();
            // Paired with HideControls(true) in Leave1, about 42 s later.
            playerMovement.HideControls(false);

            // Invoke looks methods up by their name string, so renaming any step method silently
            // stops it from running.
            Invoke("activateVila1", actualDelay);

            actualDelay += 0.45f;
            Invoke("activateVila2", actualDelay);

            actualDelay += 0.35f;
            Invoke("activateVila3", actualDelay);

            actualDelay += 1;
            Invoke("PlayDialog1", actualDelay);

            actualDelay += dialogDelay;
            Invoke("PlayDialog2", actualDelay);

            actualDelay += dialogDelay;
            Invoke("PlayDialog3", actualDelay);

            actualDelay += dialogDelay;
            Invoke("PlayDialog4", actualDelay);

            actualDelay += dialogDelay;
            Invoke("PlayDialog5", actualDelay);

            actualDelay += dialogDelay;
            Invoke("PlayDialog6", actualDelay);

            actualDelay += dialogDelay;
            Invoke("PlayDialog7", actualDelay);

            actualDelay += dialogDelay;
            Invoke("PlayDialog8", actualDelay);

            actualDelay += dialogDelay;
            Invoke("PlayDialog9", actualDelay);

            actualDelay += dialogDelay;
            Invoke("PlayDialog10", actualDelay);

            actualDelay += dialogDelay;
            Invoke("EndDialog", actualDelay);

            actualDelay += 0.1f;
            Invoke("Leave1", actualDelay);

            actualDelay += 0.35f;
            Invoke("Leave2", actualDelay);

            actualDelay += 0.35f;
            Invoke("Leave3", actualDelay);

            actualDelay += 3f;
            Invoke("DestroyVily", actualDelay);
        }
    }


    /// <summary>
    /// Each activation enables one figure and plays the energy sound with 0.5 as the second
    /// argument; the Leave methods pass 1 instead.
    /// </summary>
    private void activateVila1()
    {
        vila1.SetActive(true);

        SoundManager sm = SoundManager.getInstance();
        sm.PlaySound(sm.energySound, 0.5f);
    }

    private void activateVila2()
    {
        vila2.SetActive(true);

        SoundManager sm = SoundManager.getInstance();
        sm.PlaySound(sm.energySound, 0.5f);
    }

    private void activateVila3()
    {
        vila3.SetActive(true);

        SoundManager sm = SoundManager.getInstance();
        sm.PlaySound(sm.energySound, 0.5f);
    }

    /// <summary>
    /// Each PlayDialog writes the line for the cached language into one bubble's text; a language
    /// other than ENG, SK or PL leaves the previous text in place.
    /// </summary>
    private void PlayDialog1()
    {
        switch (language)
        {
            case Enums.Language.ENG:
                whiteDialogText.text = VILA_SAY_1;
                break;
            case Enums.Language.SK:
                whiteDialogText.text = VILA_SAY_1_SK;
                break;
            case Enums.Language.PL:
                whiteDialogText.text = VILA_SAY_1_PL;
                break;
        }
        // Only the white bubble needs showing here, because the black one is still hidden from
        // Start.
        whiteDialog.SetActive(true);

    }

    private void PlayDialog2()
    {
        switch (language)
        {
            case Enums.Language.ENG:
                blackDialogText.text = JANOSIK_SAY_1;
                break;
            case Enums.Language.SK:
                blackDialogText.text = JANOSIK_SAY_1_SK;
                break;
            case Enums.Language.PL:
                blackDialogText.text = JANOSIK_SAY_1_PL;
                break;
        }

        // From here through PlayDialog7, each step sets both bubbles explicitly so only the
        // speaking side shows, whatever the previous step left active.
        whiteDialog.SetActive(false);
        blackDialog.SetActive(true);
    }

    private void PlayDialog3()
    {
        switch (language)
        {
            case Enums.Language.ENG:
                whiteDialogText.text = VILA_SAY_2;
                break;
            case Enums.Language.SK:
                whiteDialogText.text = VILA_SAY_2_SK;
                break;
            case Enums.Language.PL:
                whiteDialogText.text = VILA_SAY_2_PL;
                break;
        }
        whiteDialog.SetActive(true);
        blackDialog.SetActive(false);
    }

    private void PlayDialog4()
    {
        switch (language)
        {
            case Enums.Language.ENG:
                blackDialogText.text = JANOSIK_SAY_2;
                break;
            case Enums.Language.SK:
                blackDialogText.text = JANOSIK_SAY_2_SK;
                break;
            case Enums.Language.PL:
                blackDialogText.text = JANOSIK_SAY_2_PL;
                break;
        }
        blackDialog.SetActive(true);
        whiteDialog.SetActive(false);
    }

    private void PlayDialog5()
    {
        switch (language)
        {
            case Enums.Language.ENG:
                whiteDialogText.text = VILA_SAY_3;
                break;
            case Enums.Language.SK:
                whiteDialogText.text = VILA_SAY_3_SK;
                break;
            case Enums.Language.PL:
                whiteDialogText.text = VILA_SAY_3_PL;
                break;
        }
        whiteDialog.SetActive(true);
        blackDialog.SetActive(false);

    }

    private void PlayDialog6()
    {
        switch (language)
        {
            case Enums.Language.ENG:
                blackDialogText.text = JANOSIK_SAY_3;
                break;
            case Enums.Language.SK:
                blackDialogText.text = JANOSIK_SAY_3_SK;
                break;
            case Enums.Language.PL:
                blackDialogText.text = JANOSIK_SAY_3_PL;
                break;
        }
        whiteDialog.SetActive(false);
        blackDialog.SetActive(true);
    }

    private void PlayDialog7()
    {
        switch (language)
        {
            case Enums.Language.ENG:
                whiteDialogText.text = VILA_SAY_4;
                break;
            case Enums.Language.SK:
                whiteDialogText.text = VILA_SAY_4_SK;
                break;
            case Enums.Language.PL:
                whiteDialogText.text = VILA_SAY_4_PL;
                break;
        }
        whiteDialog.SetActive(true);
        blackDialog.SetActive(false);

    }

    /// <summary>
    /// Changes only the text. The white bubble is still showing from PlayDialog7, so VILA_SAY_5 and
    /// VILA_SAY_6 follow each other in it.
    /// </summary>
    private void PlayDialog8()
    {
        switch (language)
        {
            case Enums.Language.ENG:
                whiteDialogText.text = VILA_SAY_5;
                break;
            case Enums.Language.SK:
                whiteDialogText.text = VILA_SAY_5_SK;
                break;
            case Enums.Language.PL:
                whiteDialogText.text = VILA_SAY_5_PL;
                break;
        }
    }

    /// <summary>
    /// Also changes text only and relies on the white bubble still being active since PlayDialog7.
    /// </summary>
    private void PlayDialog9()
    {
        switch (language)
        {
            case Enums.Language.ENG:
                whiteDialogText.text = VILA_SAY_6;
                break;
            case Enums.Language.SK:
                whiteDialogText.text = VILA_SAY_6_SK;
                break;
            case Enums.Language.PL:
                whiteDialogText.text = VILA_SAY_6_PL;
                break;
        }

    }

    private void PlayDialog10()
    {
        switch (language)
        {
            case Enums.Language.ENG:
                blackDialogText.text = JANOSIK_SAY_4;
                break;
            case Enums.Language.SK:
                blackDialogText.text = JANOSIK_SAY_4_SK;
                break;
            case Enums.Language.PL:
                blackDialogText.text = JANOSIK_SAY_4_PL;
                break;
        }
        // The white bubble has stayed active since PlayDialog7, so it is switched off here.
        whiteDialog.SetActive(false);
        blackDialog.SetActive(true);

    }

    /// <summary>
    /// Hides both bubbles and enables the energy counter UI. It then fires the energy pickup event
    /// four times and the matrix activation event once, and holds attack pressed for 0.25 s.
    /// </summary>
    private void EndDialog()
    {
        blackDialog.SetActive(false);
        whiteDialog.SetActive(false);

        energyCount.enabled = true;
        energyIcon.enabled = true;

        GamePlayEventsManager.FireEnergyPickupEvent();
        GamePlayEventsManager.FireEnergyPickupEvent();
        GamePlayEventsManager.FireEnergyPickupEvent();
        GamePlayEventsManager.FireEnergyPickupEvent();

        GamePlayEventsManager.FireMatrixActivationEvent();
        // The attack flag stays set until resetAttack clears it; that depends on this Invoke
        // running.
        playerMovement.setAttackPressed(true);
        Invoke("resetAttack", 0.25f);
    }

    /// <summary>
    /// Releases the attack press set by EndDialog 0.25 s earlier.
    /// </summary>
    private void resetAttack()
    {
        playerMovement.setAttackPressed(false);


    }


    /// <summary>
    /// Fires the "start" trigger on the first Animator in the figure or its children and plays the
    /// energy sound. Only this leave step calls HideControls(true).
    /// </summary>
    private void Leave1()
    {
        vila1.GetComponentInChildren<Animator>().SetTrigger("start");

        SoundManager sm = SoundManager.getInstance();
        sm.PlaySound(sm.energySound, 1);

        playerMovement.HideControls(true);
    }

    /// <summary>
    /// Same as Leave1 but for the second figure, and it leaves the controls alone.
    /// </summary>
    private void Leave2()
    {
        vila2.GetComponentInChildren<Animator>().SetTrigger("start");

        SoundManager sm = SoundManager.getInstance();
        sm.PlaySound(sm.energySound, 1);


    }

    /// <summary>
    /// Last leave step; DestroyVily follows 3 s later.
    /// </summary>
    private void Leave3()
    {
        vila3.GetComponentInChildren<Animator>().SetTrigger("start");

        SoundManager sm = SoundManager.getInstance();
        sm.PlaySound(sm.energySound, 1);

    }

    /// <summary>
    /// Runs 3 s after Leave3, so the leave animations play before the figure objects are destroyed;
    /// this trigger component itself stays in the scene.
    /// </summary>
    private void DestroyVily()
    {
        Destroy(vila1);
        Destroy(vila2);
        Destroy(vila3);
    }
}
