/*
 * Swaps a UI Image's override sprite by name, picking from a serialized sprite list, and turns a
 * grey material on or off. ExecuteInEditMode makes Awake fetch the Image in the editor too.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[ExecuteInEditMode]
[RequireComponent(typeof(Image))]
public class StatuImage : MonoBehaviour {

    public List<Sprite> Sprites;
    [SerializeField]
    private Image img;

    [SerializeField]
    private Material material;

    protected void Awake() {
        img = GetComponent<Image>();
    }

    public Sprite GetSprite(string spriteName) {
        foreach (Sprite item in Sprites) {
            if (item.name == spriteName) {
                return item;
            }
        }
        return null;
    }

    public void SetSprite(string spriteName) {
        if (!img) {
            return;
        }
        // Assigns only when the name differs or nothing is set yet; an unmatched name gives null,
        // so the Image shows its base sprite.
        if ((img.overrideSprite != null && img.overrideSprite.name != spriteName) || img.overrideSprite == null)
        {
            img.overrideSprite = GetSprite(spriteName);
        }
    }

    public void SetGray(bool value) {
        img.material = value?material:null;
    }
}
