/*
 * Draws the energy HUD: four slot images, a glow, a progress bar with its backing image, and a
 * counter text. Start finds each element by its scene object name and then draws the empty state.
 * After that, other code calls updateControls with whether the matrix is active and how much
 * energy has been collected. In matrix mode the slots and glow are hidden and the bar is shown.
 * Otherwise the bar is hidden, the slots fill one by one, and the glow appears once more than
 * three are held.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyGUIController : MonoBehaviour {
    private Image CONTROLS_MATRIX_1;
    private Image CONTROLS_MATRIX_2;
    private Image CONTROLS_MATRIX_3;
    private Image CONTROLS_MATRIX_4;
    private Image CONTROLS_MATRIX_GLOW;
    private Image CONTROLS_MATRIX_progress;
    private Image CONTROLS_MATRIX_whole;
    private Text energyCountText;

    private bool matrixActivated;
    private int energyCollected;

    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, and calling GetComponent on
    /// null throws. Every lookup after a failed one is skipped, which can leave
    /// CONTROLS_MATRIX_whole null.
    /// </summary>
    void Start () {
        CONTROLS_MATRIX_1 = GameObject.Find("CONTROLS_MATRIX_1").GetComponent<Image>();
        CONTROLS_MATRIX_2 = GameObject.Find("CONTROLS_MATRIX_2").GetComponent<Image>();
        CONTROLS_MATRIX_3 = GameObject.Find("CONTROLS_MATRIX_3").GetComponent<Image>();
        CONTROLS_MATRIX_4 = GameObject.Find("CONTROLS_MATRIX_4").GetComponent<Image>();
        CONTROLS_MATRIX_GLOW = GameObject.Find("CONTROLS_MATRIX_GLOW").GetComponent<Image>();
        CONTROLS_MATRIX_progress = GameObject.Find("CONTROLS_MATRIX_progress").GetComponent<Image>();
        CONTROLS_MATRIX_whole = GameObject.Find("CONTROLS_MATRIX_whole").GetComponent<Image>();
        energyCountText = GameObject.Find("ENERGY_COUNTER").GetComponent<Text>();

        // Draws the non-matrix state with no energy: all slots, glow and bar are hidden and the
        // counter reads "x 0".
        updateControls(false, 0);
    }

    public void updateControls(bool matrixActivated, int energyCollected) {
        // Until Start has assigned this image, calls do nothing: the counter text is not changed
        // and the passed values are not stored.
        if (CONTROLS_MATRIX_whole == null)
            return;

        // For example, a count of 4 shows "x 4".
        energyCountText.text = "x " + energyCollected;

        this.matrixActivated = matrixActivated;
        this.energyCollected = energyCollected;

        // Alpha given to slots that are not yet filled, so they show faintly instead of vanishing.
        float transparency = 0.15f;

        if (matrixActivated) {
            // Hide indicators, make progress bar appear and set glow transparent
            CONTROLS_MATRIX_whole.color = new Color(1, 1, 1, 0.3f);
            // In matrix mode the backing image is dimmed to 0.3 alpha and the progress bar is
            // fully opaque.
            CONTROLS_MATRIX_progress.color = new Color(1, 1, 1, 1f);
            CONTROLS_MATRIX_GLOW.color = new Color(1, 1, 1, 0f);
        
            // Hide energy indicators
            CONTROLS_MATRIX_1.color = new Color(1, 1, 1, 0);
            CONTROLS_MATRIX_2.color = new Color(1, 1, 1, 0);
            CONTROLS_MATRIX_3.color = new Color(1, 1, 1, 0);
            CONTROLS_MATRIX_4.color = new Color(1, 1, 1, 0);
        }
        else {
            // Hide progress bar
            CONTROLS_MATRIX_whole.color = new Color(1, 1, 1, 0);
            CONTROLS_MATRIX_progress.color = new Color(1, 1, 1, 0);

            // Each count from 1 to 3 fills that many slots at full alpha and leaves the rest at
            // 0.15. For example, 2 gives slots 1 and 2 alpha 1 and slots 3 and 4 alpha 0.15. A
            // negative count matches no case and is not above 3, so the slot and glow colors stay
            // as they were.
            switch (energyCollected) {
                case 0:
                    CONTROLS_MATRIX_1.color = new Color(1, 1, 1, 0);
                    CONTROLS_MATRIX_2.color = new Color(1, 1, 1, 0);
                    CONTROLS_MATRIX_3.color = new Color(1, 1, 1, 0);
                    CONTROLS_MATRIX_4.color = new Color(1, 1, 1, 0);
                    CONTROLS_MATRIX_GLOW.color = new Color(1, 1, 1, 0);
                    break;
                case 1:
                    CONTROLS_MATRIX_1.color = new Color(1, 1, 1, 1);
                    CONTROLS_MATRIX_2.color = new Color(1, 1, 1, transparency);
                    CONTROLS_MATRIX_3.color = new Color(1, 1, 1, transparency);
                    CONTROLS_MATRIX_4.color = new Color(1, 1, 1, transparency);
                    CONTROLS_MATRIX_GLOW.color = new Color(1, 1, 1, 0);
                    break;
                case 2:
                    CONTROLS_MATRIX_1.color = new Color(1, 1, 1, 1);
                    CONTROLS_MATRIX_2.color = new Color(1, 1, 1, 1);
                    CONTROLS_MATRIX_3.color = new Color(1, 1, 1, transparency);
                    CONTROLS_MATRIX_4.color = new Color(1, 1, 1, transparency);
                    CONTROLS_MATRIX_GLOW.color = new Color(1, 1, 1, 0);
                    break;
                case 3:
                    CONTROLS_MATRIX_1.color = new Color(1, 1, 1, 1);
                    CONTROLS_MATRIX_2.color = new Color(1, 1, 1, 1);
                    CONTROLS_MATRIX_3.color = new Color(1, 1, 1, 1);
                    CONTROLS_MATRIX_4.color = new Color(1, 1, 1, transparency);
                    CONTROLS_MATRIX_GLOW.color = new Color(1, 1, 1, 0);
                    break;
            }

            // Any count above 3 shows all four slots and turns the glow on, so 4 and 10 look the
            // same apart from the counter text.
            if (energyCollected > 3) {
                CONTROLS_MATRIX_1.color = new Color(1, 1, 1, 1);
                CONTROLS_MATRIX_2.color = new Color(1, 1, 1, 1);
                CONTROLS_MATRIX_3.color = new Color(1, 1, 1, 1);
                CONTROLS_MATRIX_4.color = new Color(1, 1, 1, 1);
                CONTROLS_MATRIX_GLOW.color = new Color(1, 1, 1, 1);
            }
        }
    }
}
