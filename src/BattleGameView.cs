/*
 * Runs the battle mini-game: a cursor sweeps back and forth between the left and right bars until
 * the player presses the button. The outcome is already held in the passed-in info, and it decides
 * which side the cursor lands on. OnEnter takes the opponent or record from the context, starts
 * the looping tween and notifies BattleManager. The button kills the tween and snaps the cursor;
 * half a second later SendResult reports the outcome, opens a win or fail dialog and pops this
 * view.
 */
using DG.Tweening;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class BattleGameView : BaseView {

    public Text nameLeft;
    public Text nameRight;
    public Button btnPause;

    public RectTransform leftImg;
    public RectTransform rightImg;
    public RectTransform cursor;
    public BattleUserInfo netInfo;
    private HistoryUserInfo recordInfo;

    private Sequence seq;
    Vector3 originPos;

    protected override void OnInit() {
        base.OnInit ();
        // Stored once so that every PlayCursorAnim restarts the sweep from the same world
        // position.
        this.originPos = cursor.position;
        btnPause.onClick.AddListener (delegate {
            btnPause.interactable = false;
            // Kill(false) stops the loop without jumping to its end, so the cursor stays put until
            // the snap below.
            seq.Kill (false);
            bool win = false;
            if (netInfo != null) {
                win = netInfo.result == 1;
            }
            // The context sets only one of the two, so at most one of these checks applies.
            if (recordInfo != null) {
                win = recordInfo.backResult == 1;
            }
            // A loss lands the cursor at a random x over the left bar, between minus its width and
            // 0; a win lands it over the right bar, between 0 and its width, for example anywhere
            // from 0 to 200 for a 200 wide bar.
            if (!win) {
                cursor.DOLocalMoveX (Random.Range (-leftImg.rect.width, 0), 0, false);
            } else {
                cursor.DOLocalMoveX (Random.Range (rightImg.rect.width, 0), 0, false);
            }
            // The result is delayed 0.5 seconds so the landed cursor is visible before the dialog
            // opens.
            Loom.QueueOnMainThread (SendResult, 0.5f);
        });
    }

    public override void OnEnter(BaseContext context) {
        base.OnEnter (context);
        BattleGameContext bgc = context as BattleGameContext;
        netInfo = bgc.netInfo;
        recordInfo = bgc.recordInfo;
        SetActive (true);
        // Re-enabled on each entry because the click handler disables it to block a second press.
        btnPause.interactable = true;
        nameLeft.text = MonoBehaviourSingleton<BattleManager>.GetSingleton().UserData.lastNetInfo.id;
        if (netInfo != null) {
            nameRight.text = netInfo.name;
        } 
        if (recordInfo != null) {
            nameRight.text = recordInfo.name;
        }
        this.PlayCursorAnim ();
        MonoBehaviourSingleton<BattleManager>.GetSingleton().SendOpenBattleGame();
    }

    private void PlayCursorAnim() {
        cursor.position = this.originPos;
        seq = DOTween.Sequence ();
        seq.Append(cursor.DOLocalMoveX(rightImg.rect.width, 0.05f, false));
        seq.Append(cursor.DOLocalMoveX(-leftImg.rect.width, 0.1f, false));
        seq.Append(cursor.DOLocalMoveX(0, 0.05f, false));
        // A loop count of -1 repeats forever; only the Kill in the pause handler stops it.
        seq.SetLoops(-1);
        seq.Play ();
    }

    public void SendResult() {
        bool win = false;
        int credit = 0;
        if(netInfo != null){
            win = netInfo.result == 1;
            credit = netInfo.credit;
            MonoBehaviourSingleton<BattleManager>.GetSingleton().RequestBattlePlayer (netInfo);
        }
        if (recordInfo != null) {
            win = recordInfo.backResult == 1;
            credit = recordInfo.backCredit;
            MonoBehaviourSingleton<BattleManager>.GetSingleton().RequestRevengePlayer (recordInfo);
        }

        if (win) {
            DialogContext.PushDialog ("", "+" + MonkeyTools.GetMoneyString(credit), null, null, UIType.BattleWinView);
        } else {
            DialogContext.PushDialog ("", LocalizationManager.GetText(88030, "+0.00元"), null, null, UIType.BattleFailedView);
        }
        // Reports the battle status again, now with 1 or 0 in place of the -1 sent on push.
        MonoBehaviourSingleton<BattleManager>.GetSingleton().SendBattleStatus(recordInfo != null, win ? 1 : 0);
        this.UIPopSelf();
    }

    public override void OnExit(BaseContext context) {
        base.OnExit (context);
        SetActive (false);
    }
}
