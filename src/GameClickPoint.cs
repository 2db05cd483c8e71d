/*
 * Manages a row of Toggle markers, each with a child CanvasGroup named eff. Init puts the current
 * toggles back into a pool. It then takes count toggles from the pool, or instantiates the prefab,
 * and resets each one to off and non-interactive with its effect hidden. SetIsOn and GetPos
 * address markers by index, and ShowEffect flashes each effect in turn.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameClickPoint : MonoBehaviour
{
    public CanvasGroup[] effs;
    public Toggle[] toggles;
    /// <summary>
    /// Pool of recycled toggles, and Get takes from its front before instantiating a new one.
    /// </summary>
    List<Toggle> list = new List<Toggle>();
    public GameObject prefab;
    public void Init(int count)
    {
        if (toggles != null && toggles.Length > 0)
        {
            list.AddRange(toggles);
            for (var i = 0; i < toggles.Length; i++)
            {
                toggles[i].gameObject.SetActive(false);
                // Slots are cleared so the array ends up holding only toggles handed out by Get.
                toggles[i] = null;
            }
            
            if(toggles.Length!=count)
            {
                toggles = new Toggle[count];
            }
        }
        else
        {
            toggles = new Toggle[count];
        }
        effs = new CanvasGroup[count];
        for (var i = 0; i < count; i++)
        {
            toggles[i] = Get();
            effs[i] = toggles[i].transform.Find("eff").GetComponent<CanvasGroup>();
            // Every toggle in turn moves to first sibling, so the last one taken ends up first in
            // the hierarchy.
            toggles[i].transform.SetAsFirstSibling();
            toggles[i].gameObject.SetActive(true);
            toggles[i].isOn = false;
            toggles[i].interactable = false;
            effs[i].alpha = 0;
        }
    }

    public void SetIsOn(int index, bool value)
    {
        toggles[index].isOn = value;
    }
    public Vector2 GetPos(int index)
    {
        return toggles[index].transform.position;
    }

    Toggle Get()
    {
        Toggle toggle = null;
        if(list.Count>0)
        {
            toggle = list[0];
            list.RemoveAt(0);
        }
        if (toggle == null)
        {
            toggle = Object.Instantiate(prefab, transform, false).GetComponent<Toggle>();
        }
            
        return toggle;
    }

    public void ShowEffect(TweenCallback callback,System.Action<int> OnItemStart)
    {
        var seq = DOTween.Sequence();
        for (var i = 0; i < effs.Length; i++)
        {
            var index = i;
            var eff = effs[i];
            eff.alpha = 0;
            // Each marker gets a 0.1 s fade-in, whose start calls OnItemStart with its index, then
            // a 0.08 s fade-out. For example, 5 markers take 0.9 s before callback runs.
            seq.Append(eff.DOFade(1, 0.1f).OnStart(()=> {
                OnItemStart(index);
            }));
            seq.Append(eff.DOFade(0, 0.08f));
        }
        seq.onComplete=callback;
        seq.Play();
    }
}
