/*
 * Lazily creates one ad canvas from the NativeAd prefab in Resources and hands out its child ad
 * UIs by NativeAdType. Create instantiates and initialises the root when it is first needed, or
 * again if the old instance was destroyed. Init, guarded by isInit, sets up the canvas and maps
 * each child's type to its UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UGUINativeAdRoot : MonoBehaviour
{
    // 挂在专门的广告UI预设体上
    // 广告Prefab是通过此脚本在创建view的时候创建的

    private static UGUINativeAdRoot inst;
    

    private Dictionary<NativeAdType, UGUINativeAdUI> adDic;
    private CanvasScaler canvasScaler;

    private bool isInit;
    
    private void Init()
    {
        if (isInit)
        {
            return;
        }
        
        isInit = true;
        
        adDic = new Dictionary<NativeAdType, UGUINativeAdUI>();
        canvasScaler = GetComponent<CanvasScaler>();

        //设置相机和更新排序
        var canvas = GetComponent<Canvas>();
        canvas.worldCamera = UI.UIManager.Instance.GetUICamera();
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.sortingLayerName = "ForwardUI";
        // overrideSorting makes this canvas use its own layer and order instead of its parent's.
        canvas.sortingOrder = 30000;
        canvas.overrideSorting = true;

        //adUI容器
        for (int i = 0; i < transform.childCount; i++)
        {
            var adUI = transform.GetChild(i).GetComponent<UGUINativeAdUI>();
            if (adUI.nativeAdType == NativeAdType.None)
            {
                Debug.LogError(" native ad type failed " + adUI);
            }

            // Dictionary.Add throws if two children share a type; a child left at None is still
            // added after the error log.
            adDic.Add(adUI.nativeAdType, adUI);
        }
    }

    public static UGUINativeAdUI Create(UI.BaseView baseView, Transform parent,
        NativeAdType nativeAdType)
    {
        if (nativeAdType == NativeAdType.None)
        {
            return null;
        }

        // Unity's bool conversion treats a destroyed instance as missing, so it is rebuilt.
        if (!inst)
        {
            inst = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/NativeAd")).GetComponent<UGUINativeAdRoot>();
            inst.Init();
        }
        
        return inst.adDic.TryGet(nativeAdType);
    }
}
