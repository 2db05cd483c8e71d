/*
 * Button that toggles either the sound-effect or the music mute flag on AudioManager, chosen by
 * type. It shows openGo while sound is on and closeGo while muted. Init reruns on Start, OnEnable
 * and each click, so the icons follow the stored state even if it changed while the object was
 * inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioToggle : MonoBehaviour {
    public enum Type {
        SoundEffect,
        Music
    }

    public Type type;
    public bool value;
    public Button btn;
    public GameObject openGo;
    public GameObject closeGo;

    /// <summary>
    /// Reset runs in the editor when the component is added or reset, filling btn from the same
    /// GameObject.
    /// </summary>
    private void Reset() {
        btn = GetComponent<Button>();
    }

    void Start() {
        btn.onClick.AddListener(OnEvent);
        Init();
    }

    void OnEvent() {
        IsMuted = !IsMuted;
        Init();
    }

    void OnEnable() {
        Init();
    }

    public void Init() {
        openGo.SetActive(!IsMuted);
        closeGo.SetActive(IsMuted);
    }

    public bool IsMuted {
        get {
            switch (type) {
                case Type.SoundEffect:
                    return AudioManager.IsMuted;
                case Type.Music:
                    return AudioManager.IsMusicMuted;
                // An unlisted type reads as muted, and its setter does nothing.
                default:
                    return true;
            }
        }
        set {
            switch (type) {
                case Type.SoundEffect:
                    AudioManager.IsMuted = value;
                    break;
                case Type.Music:
                    AudioManager.IsMusicMuted = value;
                    break;
            }
        }
    }
}
