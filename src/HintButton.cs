/*
 * Hint button: a tap spends the free hint if one is available; otherwise it shows a rewarded video
 * and grants the hint when the video callback fires. CheckStatus shows hintText while a free hint
 * exists and adIcon otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintButton : MonoBehaviour {

    private const float UnInputHintEffectTime = 15;

    public GameObject adIcon;
    public GameObject coinIcon;
    public Button btn;
    public Text hintText;

    public Animator animator;
    private bool isPlayEffect;

    // Use this for initialization
    void Start() {
        btn.onClick.AddListener(OnBtnEvent);
        CheckStatus();
    }

    void OnEnable() {
        CheckStatus();
    }

    // Update is called once per frame
    void Update() {
    }

    void OnCoinChanged(HUIEvent uiEvent) {
        CheckStatus();
    }

    void OnBtnEvent() {
        if(GameData.HasFreeHint) {
            // The flag is cleared before DoHint, so a following tap takes the video path instead
            // of reusing the free hint.
            GameData.HasFreeHint = false;
            Singleton<GameMgr>.Instance.DoHint("FreeHint");
            CheckStatus();
        } else {
            CheckStatus();
            if (AdTool.inst.IsRewardAvaiable()) {
                // The ad tag carries the current level, so level 12 gives "GameHint_12". If no
                // rewarded video is available, the tap only refreshes the icons.
                var tag = "GameHint_" + Singleton<GameMgr>.Instance.CurrentLevel;
                AdTool.inst.ShowVideo(tag, ()=> {
                    Singleton<GameMgr>.Instance.DoHint("reward_video");
                });
            } 
        }
    }

    public void CheckStatus() {
        hintText.gameObject.SetActive(GameData.HasFreeHint);
        adIcon.SetActive(!GameData.HasFreeHint);
    }

    public void PlayEffect() {
        Debug.Log("play hint effect");
    }

    public void ShakeAnimEnd() {
        isPlayEffect = false;
    }
}
