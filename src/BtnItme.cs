/*
 * Drives one tappable spot of the quickspot board. Init binds it to an index and a GameItem,
 * counter-rotates its overlay images and hides them, and a tap reports the index to the scene's
 * QuickspotGameController. The controller can then call ShowClickEffect to lock the button and
 * fill the click ring, or ShowGuide and StopGuide to fade a hint ring in and out. When a guide has
 * a positive duration, Update counts it down and then asks the controller to stop that guide and
 * calls SetHint(true). Dispose returns the item to an unbound, inactive state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BtnItme : MonoBehaviour, System.IDisposable
{
    public Button btn;
    public Animator anim;
    public Image guide;
    public Image click;
    public Image hand;
    public ParticleSystem particle;
    /// <summary>
    /// Stays -1 while unbound, and Dispose sets it back to -1.
    /// </summary>
    public int index = -1;
    /// <summary>
    /// Set only when a guide's fill-in finishes with a positive duration, and Update then counts
    /// guideDuration down in seconds.
    /// </summary>
    bool isCheckCloseGuide = false;
    float guideDuration;

    Games.Quickspot.GameItem item;
    public void PlayAnim(string stateName)
    {
        anim.enabled = true;
        // Layer -1 plays the state on the first layer that holds it, and time 0 restarts it even
        // if it is already playing.
        anim.Play(stateName, -1, 0);
    }

    
    void OnClick()
    {
        // A tap cancels any pending timed close, so Update will not stop the guide afterwards.
        isCheckCloseGuide = false;
        SingleSceneMonoSingleton<Games.Quickspot.QuickspotGameController>.Instance.OnClick(index,this);
    }

    public void Init(int _index, Games.Quickspot.GameItem gameItem)
    {
        this.item = gameItem;
        index = _index;
        // Each Init adds one more OnClick listener, so Dispose must run before the item is
        // initialised again.
        btn.onClick.AddListener(OnClick);
        btn.interactable = true;
        guide.gameObject.SetActive(false);
        hand.gameObject.SetActive(false);
        click.gameObject.SetActive(false);
        anim.enabled = false;
        gameObject.SetActive(true);
        // Negating the button's z rotation keeps the overlays upright. For example, a button
        // turned 30° gets overlays at -30°.
        Vector3 counterRotation= new Vector3(0,0,-transform.localEulerAngles.z);
        guide.transform.localEulerAngles = counterRotation;
        hand.transform.localEulerAngles =counterRotation;
        click.transform.localEulerAngles = counterRotation;
    }
    public void ShowClickEffect(bool isFlyEff,Vector2 pos)
    {
        guide.gameObject.SetActive(false);
        hand.gameObject.SetActive(false);
        click.gameObject.SetActive(true);
        btn.interactable = false;
        anim.enabled = false;
       if(isFlyEff)
        {
            particle.Play();
        }

        click.fillAmount = 0;
        click.DOFillAmount(1, 0.5f).OnComplete(() =>
        {
        });
    }

    public void ShowGuide(bool isHand,float duration)
    {
        guide.fillAmount = 0;
        guide.gameObject.SetActive(true);
        guide.DOFillAmount(1, 0.5f).OnComplete(() =>
        {
            hand.gameObject.SetActive(isHand);
            PlayAnim("guide");
            // A duration of 0 or less leaves the guide showing until StopGuide is called.
            this.isCheckCloseGuide = duration > 0;
            this.guideDuration = duration;
        });
    }
    public void StopGuide()
    {
        guide.DOFillAmount(0, 0.5f).OnComplete(() =>
        {
            guide.gameObject.SetActive(false);
            hand.gameObject.SetActive(false);
            anim.enabled = false;
        });
    }


    void Update()
    {
        if(isCheckCloseGuide)
        {
            guideDuration -= Time.deltaTime;
            if(guideDuration<0)
            {
                isCheckCloseGuide = false;
                guideDuration = 0;
                SingleSceneMonoSingleton<Games.Quickspot.QuickspotGameController>.Instance.StopGuide(index);
                SingleSceneMonoSingleton<Games.Quickspot.QuickspotGameController>.Instance.SetHint(true);
            }
        }
    }

    public void Dispose()
    {
        index = -1;
        isCheckCloseGuide = false;
        anim.enabled = false;
        gameObject.SetActive(false);
        guide.gameObject.SetActive(false);
        hand.gameObject.SetActive(false);
        click.gameObject.SetActive(false);
        btn.onClick.RemoveAllListeners();
    }

}
