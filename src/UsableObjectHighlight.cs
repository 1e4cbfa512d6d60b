/*
 * Tints every listed sprite with the shared usable-object color from GameDataManager while
 * highlighted, and with defaultColor, opaque black unless changed, otherwise.
 */
using UnityEngine;

public class UsableObjectHighlight : MonoBehaviour
{
    public SpriteRenderer[] objectsToHighlight;

    public Color defaultColor = new Color(0f, 0f, 0f, 1f);

    public void setHighlight(bool highlightActive)
    {
        for(int i = 0; i < objectsToHighlight.Length; i++)
        {
            Color newColor = highlightActive ? GameDataManager.getInstance().usableObjectColor : defaultColor;
            objectsToHighlight[i].color = newColor;
        }
    }
}
