/*
 * Swaps a RawImage between two textures on press and release and plays a click sound on press.
 * useClickedTextureAsNormal makes the pressed texture permanent, so later releases keep it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageToButton : MonoBehaviour {

    public Texture normalTexture;
    public Texture onClickTexture;
    public AudioClip clickSound;

    private RawImage img;

    public void onButtonPressed()
    {
        playClickSound();
        img = GetComponent<RawImage>();
        img.texture = onClickTexture;
    }

    public void onButtonUnPressed()
    {
        img = GetComponent<RawImage>();
        img.texture = normalTexture;
    }

    private void playClickSound()
    {
        GetComponent<AudioSource>().PlayOneShot(clickSound);
    }

    public void useClickedTextureAsNormal()
    {
        img = GetComponent<RawImage>();
        img.texture = onClickTexture;
        normalTexture = onClickTexture;
    }

}
