/*
 * Button that opens the final goal reward dialog through BubbleShooterKit.GameExternalInterface on
 * click; the click listener is added once in Awake, and enabling or disabling only logs.
 */
using ThirdInnerSdk;
using UnityEngine;
using UnityEngine.UI;

public class FinalGoalButton : MonoBehaviour
{
    public Button btn;

    void Awake()
    {
        btn.onClick.AddListener (OnClick);
    }

    void OnEnable()
    {
        Debug.Log("FinalGoalButton::OnEnable()");
        
    }

    void OnDisable()
    {
        Debug.Log("FinalGoalButton::OnDisable()");
        
    }

    void OnClick()
    {
        BubbleShooterKit.GameExternalInterface.ShowFinalGoalRewardDailog();  
    }
}
