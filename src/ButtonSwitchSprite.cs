/*
 * Turns the Button's interactivity on or off and shows spriteOn or spriteOff on its Image to
 * match.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Button))]
public class ButtonSwitchSprite : MonoBehaviour
{
    public Sprite spriteOn;

    public Sprite spriteOff;

    public void SetButtonEnable(bool enable)
    {
        var btn = GetComponent<Button>();
        if (btn == null)
        {
            return;
        }

        btn.interactable = enable;
        var img = btn.gameObject.GetComponent<Image>();
        // Without an Image, only interactable changes.
        if (img == null)
        {
            return;
        }

        img.sprite = enable ? spriteOn : spriteOff;
    }
}
