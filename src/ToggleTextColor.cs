/*
 * Recolours the attached Text whenever the serialized Toggle changes, using selectedColor when on
 * and normalColor when off; the colour is set only on changes, not at startup.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class ToggleTextColor : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Toggle toggle;
    private Text text;
    [SerializeField]
    private UnityEngine.Color normalColor;
    [SerializeField]
    private UnityEngine.Color selectedColor;


    void Awake()
    {
        text = GetComponent<Text>();

        toggle.onValueChanged.AddListener((b) => {
            text.color = b ? selectedColor : normalColor;
        });
    }
}
