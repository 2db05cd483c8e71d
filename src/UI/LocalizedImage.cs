/*
 * Keeps an Image's sprite in step with the current language by switching between a base sprite and
 * its "_en" variant, loaded from Resources/LocalizedImages. It updates once in Awake and again on
 * every CHANGE_LANGUAGE message. It unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI {
    public class LocalizedImage : MonoBehaviour {
        public static readonly string PATH = "LocalizedImages";

        public void Awake() {
            if(gameObject != null) {
                UpdateImage();
            }
            Message.AddListener(MsgType.CHANGE_LANGUAGE, OnChangeLanguage);
        }

        private void OnDestroy() {
            Message.RemoveListener(MsgType.CHANGE_LANGUAGE, OnChangeLanguage);
        }

        private void OnChangeLanguage(object obj) {
            Refresh();
        }

        private void Refresh() {
            UpdateImage();
        }

        private void UpdateImage() {
            Image image = gameObject.GetComponent<Image>();
            if(image != null) {
                string spriteName = image.sprite.name;
                // In English, a sprite named "btn_play" is replaced by
                // LocalizedImages/btn_play_en. A name already ending in "_en" is left alone.
                if(LocalizationManager.ENGLISH.Equals(LocalizationManager.GetCurrentLanguage())) {
                    if(!spriteName.EndsWith("_en")) {
                        Sprite sprite = Resources.Load<Sprite>(PATH + "/" + image.sprite.name + "_en");
                        // The Image type is saved and reapplied so that slicing or tiling survives
                        // the sprite swap.
                        Image.Type type = image.type;
                        if(null != sprite) {
                            image.sprite = sprite;
                            image.type = type;
                        } else {
                            Debug.LogError("Leak resource! 1 name = " + spriteName);
                        }
                    }
                } else if(spriteName.EndsWith("_en")) {
                    // For other languages, "btn_play_en" loads LocalizedImages/btn_play.
                    Sprite sprite = Resources.Load<Sprite>(PATH + "/" + spriteName.Substring(0, spriteName.Length - "_en".Length));
                    Image.Type type = image.type;
                    if(null != sprite) {
                        image.sprite = sprite;
                        image.type = type;
                    } else {
                        Debug.LogError("Leak resource! 2 name = " + spriteName);
                    }
                }
            }
        }
    }
}
