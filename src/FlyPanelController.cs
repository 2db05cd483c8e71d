/*
 * Spawns a fly panel from Resources through the static show helpers and drives DOTween sequences
 * on it, each ending by hiding and destroying the panel. For coins, the amount picks one of three
 * level panels; showAnim scatters that panel's children from the start point with staggered jumps,
 * then flyAnim sends them to the end point, reporting each arrival through the coin callback. The
 * endPoint field links the two steps, so flyAnim relies on showAnim having run first. The
 * audioSource field holds the looping collect sound started by the first arrival, which the final
 * fade and OnDestroy both stop.
 */
using DG.Tweening;
using UnityEngine;
using UI;
using System.Collections.Generic;
using UnityEngine.UI;

public class FlyPanelController : MonoBehaviour
{
    /// <summary>
    /// Timings in seconds, static and shared by every instance, so changing one affects all later
    /// animations.
    /// </summary>
    public static float JUMP_DURATION = 0.5f;
    public static float STAY_DURATION = 2f;
    public static float FADEOUT_DURATION = 0.5f;
    /// <summary>
    /// Stagger between successive coin starts in flyAnim; animTime is derived from it.
    /// </summary>
    public static float FLY_DELAY = 0.02f;
    public static float FLY_DURATION = 0.6f;
    static int count = 0;

    /// <summary>
    /// Coin panels for amounts chosen by getFlyLevelByNumber; each child of the chosen panel is one
    /// flying item.
    /// </summary>
    public GameObject panelLevel1;
    public GameObject panelLevel2;
    public GameObject panelLevel3;
    /// <summary>
    /// Image used by the single-sprite animations; each of them sets its sprite and native size
    /// when its sequence starts.
    /// </summary>
    public Image oneSprite;

    /// <summary>
    /// Looping collect sound started when the first coin arrives; stopLoopAudio and the volume
    /// fades act on it.
    /// </summary>
    AudioSource audioSource;

    /// <summary>
    /// Stops the loop when the panel is destroyed, so one destroyed mid-flight still has its
    /// collect sound stopped.
    /// </summary>
    void OnDestroy()
    {
        stopLoopAudio();
    }

    private void stopLoopAudio()
    {
        if (audioSource != null)
        {
            AudioManager.Stop(audioSource);
        }
    }

    /// <summary>
    /// Target of the coin flight, stored by showAnim and read by flyAnim, which sets its z to 0.
    /// </summary>
    private Vector3 endPoint;

    public enum FlyLevel
    {
        Level_1,
        Level_2,
        Level_3
    }

    public delegate void FlyPanelCallback();

    /// <summary>
    /// Place of a coin among the arrivals: First for the first child, Last for the final one,
    /// Normal for the rest.
    /// </summary>
    public enum CoinType
    {
        First,
        Normal,
        Last,
    }

    /// <summary>
    /// animTime is the same for every call within one flight: the gap between the first and last
    /// coin's start.
    /// </summary>
    public delegate void FlyPanelCoinCallback(CoinType coinType, float animTime);

    /// <summary>
    /// Moves the panel to startPoint first, so each child's world position is its layout around
    /// that point; each child is then snapped to startPoint and jumps to that position shifted by
    /// secondPoint - startPoint. Jumps start 0.02 s apart, so with 10 children the last starts at
    /// 0.18 s and ends at 0.68 s, and the sequence ends at 0.78 s after its 0.1 s tail, then hands
    /// over to flyAnim.
    /// </summary>
    public void showAnim(Vector3 startPoint, Vector3 secondPoint, Vector3 endPoint, FlyLevel level,
        FlyPanelCoinCallback coinCallback = null)
    {
        this.endPoint = endPoint;
        Sequence mainSequence = DOTween.Sequence();
        int flyIndex = 0;
        float flyMultDelay = 0.02f;
        GameObject panel = getLevelPanel(level);
        panel.transform.position = startPoint;
        List<Vector3> itemPosList = new List<Vector3>();
        Vector3 diffVector = secondPoint - startPoint;

        // Every direct child must be a RectTransform, because the loop casts each one.
        foreach (RectTransform item in panel.GetComponent<RectTransform>().transform)
        {
            var orginalPos = item.position;
            item.gameObject.SetActive(true);
            item.transform.position = new Vector3(startPoint.x, startPoint.y, 0);
            // Jump power 1 with 2 bounces; false turns off snapping to whole values.
            Tween tween = item.DOJump(orginalPos + diffVector, 1, 2, JUMP_DURATION, false);
            mainSequence.Insert(flyIndex * flyMultDelay, tween);
            flyIndex++;
        }

        // OnStart belongs to the whole sequence, so the drop sound plays as the first jump begins,
        // not after the 0.1 s pause; OnComplete then starts the flight.
        mainSequence.AppendInterval(0.1f).OnStart(() =>
        {
            AudioManager.PlayOneShot(eAudioId.coin_drop);
        }).OnComplete(() => { flyAnim(level, coinCallback); });
    }


    /// <summary>
    /// Bounces oneSprite twice in place at point, then holds 0.2 s; firstFlyReach runs as the
    /// sequence starts and lastFlyReach runs just before DestroySelf, 0.7 s later with default
    /// timings.
    /// </summary>
    public void showOneSprite(Sprite sprite, Vector3 point, FlyPanelCallback firstFlyReach = null,
        FlyPanelCallback lastFlyReach = null)
    {
        Sequence mainSequence = DOTween.Sequence();
        oneSprite.transform.position = point;
        mainSequence.Append(oneSprite.transform.DOJump(point, 1, 2, JUMP_DURATION, false)).AppendInterval(0.2f)
            .OnStart(() =>
            {
                oneSprite.enabled = true;
                oneSprite.sprite = sprite;
                oneSprite.SetNativeSize();
                if (firstFlyReach != null)
                {
                    firstFlyReach();
                }
            })
            .OnComplete(() =>
            {
                if (lastFlyReach != null)
                {
                    lastFlyReach();
                }

                DestroySelf();
            });
    }

    /// <summary>
    /// Timeline with default timings: one bounce until 0.5 s, a 2 s hold, then from 2.5 s to 3.0 s
    /// the sprite fades out while moving vertically to endPoint.y; endPoint.x is not used.
    /// </summary>
    public void showOneSpriteJumpAndFadeOut(Sprite sprite, Vector3 point, Vector3 endPoint,
        FlyPanelCallback onStart = null, FlyPanelCallback onFinish = null)
    {
        Sequence mainSequence = DOTween.Sequence();
        oneSprite.transform.position = point;
        mainSequence.Append(oneSprite.transform.DOJump(point, 1, 1, JUMP_DURATION, false))
            .AppendInterval(STAY_DURATION)
            .Append(oneSprite.DOFade(0, FADEOUT_DURATION))
            .Insert(JUMP_DURATION + STAY_DURATION, oneSprite.transform.DOMoveY(endPoint.y, FADEOUT_DURATION))
            .OnStart(() =>
            {
                oneSprite.enabled = true;
                oneSprite.sprite = sprite;
                oneSprite.SetNativeSize();
                if (onStart != null)
                {
                    onStart();
                }
            })
            .OnComplete(() =>
            {
                if (onFinish != null)
                {
                    onFinish();
                }

                DestroySelf();
            });
    }

    /// <summary>
    /// Moves oneSprite from point to endPoint in 1 s with InExpo easing, which starts slowly and
    /// speeds up at the end; onFinish runs before DestroySelf.
    /// </summary>
    public void flyOneSprite(Sprite sprite, Vector3 point, Vector3 endPoint, FlyPanelCallback onStart = null,
        FlyPanelCallback onFinish = null)
    {
        Sequence mainSequence = DOTween.Sequence();
        oneSprite.transform.position = point;
        mainSequence.Append(oneSprite.transform.DOMove(endPoint, 1).SetEase(Ease.InExpo))
            .OnStart(() =>
            {
                oneSprite.enabled = true;
                oneSprite.sprite = sprite;
                oneSprite.SetNativeSize();
                if (onStart != null)
                {
                    onStart();
                }
            })
            .OnComplete(() =>
            {
                if (onFinish != null)
                {
                    onFinish();
                }

                DestroySelf();
            });
    }

    /// <summary>
    /// Sends each child of the level panel to endPoint over FLY_DURATION, starting FLY_DELAY apart,
    /// and hides each one as it arrives. With 5 children, animTime is 4 × 0.02 = 0.08 s and the
    /// last move ends at 0.08 + 0.6 = 0.68 s, after which the appended volume fade runs.
    /// </summary>
    private void flyAnim(FlyLevel level, FlyPanelCoinCallback coinCallback = null)
    {
        Vector3 toPoint = new Vector3(endPoint.x, endPoint.y, 0);
        Sequence mainSequence = DOTween.Sequence();
        int flyIndex = 0;
        GameObject panel = getLevelPanel(level);
        int itemCount = panel.transform.childCount;
        float animTime = (itemCount - 1) * FLY_DELAY;
        foreach (Transform child in panel.transform)
        {
            Tweener tweener = null;
            // With a single child, index 0 is also the last index, but this branch wins, so only
            // CoinType.First is reported.
            if (flyIndex == 0)
            {
                tweener = child.DOMove(toPoint, FLY_DURATION).OnComplete(() =>
                {
                    // Exceptions are logged instead of leaving the tween callback; if coinCallback
                    // throws here, the collect loop is not started.
                    try
                    {
                        child.gameObject.SetActive(false);
                        if (coinCallback != null)
                        {
                            coinCallback(CoinType.First, animTime);
                        }

                        // The collect loop starts on the first arrival and keeps playing through
                        // the remaining ones.
                        audioSource = AudioManager.PlayLoop(eAudioId.coin_collect);
                    }
                    catch (System.Exception e)
                    {
                        LogUtil.LogError("FlyPanelAnim: " + (e == null ? "error" : e + ""));
                    }
                });
            }
            else if (flyIndex == itemCount - 1)
            {
                tweener = child.DOMove(toPoint, FLY_DURATION).OnComplete(() =>
                {
                    try
                    {
                        child.gameObject.SetActive(false);
                        if (coinCallback != null)
                        {
                            coinCallback(CoinType.Last, animTime);
                        }
                    }
                    catch (System.Exception e)
                    {
                        LogUtil.LogError("FlyPanelAnim: " + (e == null ? "error" : e + ""));
                    }
                });
            }
            else
            {
                tweener = child.DOMove(toPoint, FLY_DURATION).OnComplete(() =>
                {
                    try
                    {
                        child.gameObject.SetActive(false);
                        if (coinCallback != null)
                        {
                            coinCallback(CoinType.Normal, animTime);
                        }
                    }
                    catch (System.Exception e)
                    {
                        LogUtil.LogError("FlyPanelAnim: " + (e == null ? "error" : e + ""));
                    }
                });
            }

            // OutFlash easing is applied to each move before it is placed at its stagger offset.
            mainSequence.Insert(flyIndex * FLY_DELAY, tweener.SetEase(Ease.OutFlash));
            flyIndex++;
        }

        // Appended after the last move: ramps the loop volume from 0.8 to 0 over 0.2 s, then stops
        // the loop; with sound effects muted there is no loop to ramp.
        mainSequence.Append(DOTween.To(
            x =>
            {
                if (audioSource != null)
                {
                    audioSource.volume = x;
                }
            }, 0.8f, 0, 0.2f).OnComplete(() =>
        {
            try
            {
                stopLoopAudio();
            }
            catch (System.Exception e)
            {
                LogUtil.LogError("FlyPanelAnim: " + (e == null ? "error" : e + ""));
            }
        }))
            .OnStart(() => { })
            .OnComplete(() =>
            {
                // Runs when the sequence ends: a loop that already exists is faded over 0.2 s
                // and stopped before DestroySelf; with none, DestroySelf runs at once.
                if (audioSource != null)
                {
                    DOTween.To(
                        x =>
                        {
                            audioSource.volume = x;
                        }, 0.8f, 0, 0.2f).OnComplete(() =>
                    {
                        AudioManager.Stop(audioSource);
                        DestroySelf();
                    });
                }
                else
                {
                    DestroySelf();
                }
            });
    }

    /// <summary>
    /// Hides the panel at once and destroys the object 2 s later.
    /// </summary>
    void DestroySelf()
    {
        gameObject.SetActive(false);
        Destroy(gameObject, 2);
    }

    /// <summary>
    /// Instantiates the FlyPanel prefab, renders its Canvas with the UI camera and runs the coin
    /// animation at the level that matches number.
    /// </summary>
    public static void showFlyAnim(Vector3 startPoint, Vector3 secondPoint, Vector3 endPoint, int number,
        FlyPanelCoinCallback coinCallback = null)
    {
        GameObject prefab = (GameObject)Instantiate(Resources.Load("Prefabs/FlyPanel"));
        prefab.GetComponent<Canvas>().worldCamera = UIManager.Instance.GetUICamera();
        prefab.transform.position = Vector3.zero;
        FlyPanelController controller = prefab.GetComponent<FlyPanelController>();
        controller.showAnim(startPoint, secondPoint, endPoint, getFlyLevelByNumber(number), coinCallback);
    }

    /// <summary>
    /// Runs the same coin animation in the FlyLevelsPanel prefab placed under parentPanel; no
    /// Canvas camera is assigned here.
    /// </summary>
    public static void showFlyAnimInTargetPanel(Transform parentPanel, Vector3 startPoint, Vector3 secondPoint,
        Vector3 endPoint, int number, FlyPanelCoinCallback coinCallback = null)
    {
        GameObject prefab = (GameObject)Instantiate(Resources.Load("Prefabs/FlyLevelsPanel"));
        // Assigning parent keeps the world transform, so position is then set to world zero and
        // local scale to one.
        prefab.transform.parent = parentPanel;
        prefab.transform.position = Vector3.zero;
        prefab.transform.localScale = Vector3.one;
        FlyPanelController controller = prefab.GetComponent<FlyPanelController>();
        controller.showAnim(startPoint, secondPoint, endPoint, getFlyLevelByNumber(number), coinCallback);
    }

    /// <summary>
    /// Single-sprite jump-and-fade in a new FlyPanel rendered by the UI camera.
    /// </summary>
    public static void showOneSpriteJumpAndFadeOutAnim(Sprite sprite, Vector3 point, Vector3 endPoint,
        FlyPanelCallback onStart = null, FlyPanelCallback onFinish = null)
    {
        GameObject prefab = (GameObject)Instantiate(Resources.Load("Prefabs/FlyPanel"));
        prefab.GetComponent<Canvas>().worldCamera = UIManager.Instance.GetUICamera();
        prefab.transform.position = Vector3.zero;
        FlyPanelController controller = prefab.GetComponent<FlyPanelController>();
        controller.showOneSpriteJumpAndFadeOut(sprite, point, endPoint, onStart, onFinish);
    }

    /// <summary>
    /// Straight single-sprite flight in a new FlyPanel rendered by the UI camera.
    /// </summary>
    public static void showFlySprite(Sprite sprite, Vector3 fromPoint, Vector3 endPoint, FlyPanelCallback onStart = null,
        FlyPanelCallback onFinish = null)
    {
        GameObject prefab = (GameObject)Instantiate(Resources.Load("Prefabs/FlyPanel"));
        prefab.GetComponent<Canvas>().worldCamera = UIManager.Instance.GetUICamera();
        prefab.transform.position = Vector3.zero;
        FlyPanelController controller = prefab.GetComponent<FlyPanelController>();
        controller.flyOneSprite(sprite, fromPoint, endPoint, onStart, onFinish);
    }

    /// <summary>
    /// Any value other than Level_1 or Level_2 selects panelLevel3.
    /// </summary>
    public GameObject getLevelPanel(FlyLevel level)
    {
        GameObject panel = null;
        if (level == FlyLevel.Level_1)
        {
            panel = panelLevel1;
        }
        else if (level == FlyLevel.Level_2)
        {
            panel = panelLevel2;
        }
        else
        {
            panel = panelLevel3;
        }

        return panel;
    }

    /// <summary>
    /// Counts direct children only, giving the same result as transform.childCount.
    /// </summary>
    int getFlyObjectCount(FlyLevel level)
    {
        GameObject panel = getLevelPanel(level);
        int count = 0;
        foreach (Transform item in panel.transform)
        {
            count++;
        }

        return count;
    }

    /// <summary>
    /// Same child count as getFlyObjectCount.
    /// </summary>
    int get(FlyLevel level)
    {
        GameObject panel = getLevelPanel(level);
        int count = 0;
        foreach (Transform item in panel.transform)
        {
            count++;
        }

        return count;
    }

    /// <summary>
    /// Thresholds are inclusive upper bounds: 100 or less, including zero and negatives, gives
    /// Level_1; 101 to 1000 gives Level_2; above 1000 gives Level_3. For example, 250 gives
    /// Level_2.
    /// </summary>
    public static FlyLevel getFlyLevelByNumber(int number)
    {
        if (number <= 100)
        {
            return FlyLevel.Level_1;
        }
        else if (number > 100 && number <= 1000)
        {
            return FlyLevel.Level_2;
        }
        else
        {
            return FlyLevel.Level_3;
        }
    }
}
