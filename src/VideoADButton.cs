/*
 * Button that shows a rewarded video and, on reward, adds coins equal to videoADCount times
 * videoADMultiple, tagged with videoFrom's name. Check runs on enable, on start and after each
 * reward, and refreshes the multiple and count labels.
 */
using UnityEngine;
using UnityEngine.UI;

//看视频的事件
[System.Serializable]
public class OnVideoCountChangeEvent : UnityEngine.Events.UnityEvent { }

//视频按钮
public class VideoADButton:MonoBehaviour
{
    public static float DEFAULT_DELAY_TIME = 0.5f;

    public Text txtVideoCount;//视频次数

    public Text txtMultiple;//视频倍数

    public Button videoButton;
    
    public int videoADCount;

    public int videoADMultiple = 1; //倍数

    public VideoClickFrom videoFrom;

    void Start()
    {
        Check();
        videoButton.onClick.AddListener(OnWatchVideoClick);
    }

    void OnEnable()
    {
        Check();
    }

    //初始化
    private void Init()
    {
        if (videoADCount == 0)
        {
            // A count left at 0 becomes 25, so only a negative count hides the count label below.
            videoADCount = 25;
        }

        if (txtMultiple)
        {
            txtMultiple.text = "x" + videoADMultiple;
        }

        if (txtVideoCount)
        {
            txtVideoCount.text = "" + videoADCount;
            txtVideoCount.gameObject.SetActive(videoADCount > 0);
        }
    }

    public void OnWatchVideoClick()
    {
        if (AdTool.inst.IsRewardAvaiable(true))
        {
            AdTool.inst.ShowVideo(videoFrom.ToString(), OnRewardVideo, null, null, null, true);
        }
    }

    private void OnRewardVideo()
    {
        //播放视频奖励道具
        GameData.Instance.AddCoin(videoADCount * videoADMultiple, videoFrom.ToString(), true, DEFAULT_DELAY_TIME);
        Check();
    }

    public void Check()
    {
        Init();
    }
}
