/*
 * Invokes the sibling Button's click when the configured key, Escape by default, is released, but
 * only while the button is interactable.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[ExecuteInEditMode]
public class ClickEventBinding : MonoBehaviour
{
    [SerializeField] KeyCode keyCode = KeyCode.Escape;
    [SerializeField] private Button keyButton;
    private void Awake()
    {
        // Overrides any button assigned in the inspector.
        keyButton = GetComponent<Button>();
    }

    private void Update()
    {
        if (Input.GetKeyUp(keyCode))
        {
            if (keyButton && keyButton.interactable)
            {
                keyButton.onClick.Invoke();
            }
        }
    }
}
