/*
 * Plays the configured sound whenever the sibling Button is clicked, unless the object also has a
 * ButtonAudioIgnore component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonAudio : MonoBehaviour
{
    public EventTriggerType eventTriggerType = EventTriggerType.PointerClick;
    public eAudioId audioId;

    private Button _button;

    private void Awake()
    {
        this._button = GetComponent<Button>();
    }


    void OnEnable()
    {
        _button.onClick.AddListener(this.PlayOneShot);
    }

    void OnDisable()
    {
        _button.onClick.RemoveListener(this.PlayOneShot);
    }

    void PlayOneShot()
    {
        // Looked up on every click, so adding or removing the marker at runtime takes effect at
        // once.
        var ignoreAudio = GetComponent<ButtonAudioIgnore>();
        if (ignoreAudio == null)
        {
            AudioManager.PlayOneShot(audioId);
        }
    }
}
