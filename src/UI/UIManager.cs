/*
 * Loads screen prefabs from Resources, keeps one live instance per UIType under the CanvasRoot
 * object, and sets up each instance's canvas, layer and sorting order. Prefabs can be preloaded
 * into a cache asynchronously. GetSingleUI uses that cache, falls back to a synchronous load, then
 * instantiates and parents the prefab. With refreshLayer it also moves the view to the front and
 * re-sorts every canvas. The constructor finds CanvasRoot and the MainCamera-tagged camera and
 * destroys CanvasRoot's existing children, so it must first run while those scene objects exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UI
{
    /// <summary>
    /// 管理所有ui的打开、关闭
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        private Transform _canvas;
        private Camera _uiCamera;

        /// <summary>
        /// Loaded prefabs by UIType; an entry can be null when the loaded asset is not a T.
        /// </summary>
        private Dictionary<UIType, Object> _Assets = new Dictionary<UIType, Object>();
        /// <summary>
        /// Live instance per UIType; an entry whose object was destroyed compares equal to null and
        /// is rebuilt by GetSingleUI.
        /// </summary>
        public Dictionary<UIType, GameObject> _UIDict = new Dictionary<UIType, GameObject>();

        private static readonly string LAYER_FORWARD_UI = "ForwardUI";
        private static readonly int LAYER_FORWARD_UI_INDEX = LayerMask.NameToLayer(LAYER_FORWARD_UI);

        private UIManager()
        {
            _canvas = GameObject.Find("CanvasRoot").transform;

            //找到UI camera
            _uiCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();

            foreach (Transform child in _canvas)
            {
                Object.Destroy(child.gameObject);
            }
        }

        public IEnumerator PreLoadObject<T>(UIType uiType) where T : Object
        {
            // Coroutine form: skips cached types and stores the result once the load finishes,
            // even when it is null.
            if (!_Assets.ContainsKey(uiType))
            {
                var operation = Resources.LoadAsync(uiType.Path);
                yield return operation;
                _Assets[uiType] = operation.asset as T;
            }

            yield return null;
        }

        public void PreloadObject<T>(UIType uiType, System.Action complete = null) where T : Object
        {
            // Callback form: for an already cached type nothing is loaded and complete is not
            // invoked.
            if (!_Assets.ContainsKey(uiType))
            {
                var operation = Resources.LoadAsync(uiType.Path);
                operation.completed += (obj) =>
                {
                    _Assets[uiType] = operation.asset as T;
                    complete?.Invoke();
                };
            }
        }

        public GameObject GetSingleUI(UIType uiType, bool refreshLayer = false)
        {
            GameObject ui = null;
            if (!_UIDict.ContainsKey(uiType) || _UIDict[uiType] == null)
            {
                //加载UI预设
                Object asset = _Assets.TryGet(uiType);
                // The Unity object test treats both a missing entry and a null or destroyed cached
                // asset as absent, triggering a synchronous Resources.Load.
                if (!asset)
                {
                    asset = Resources.Load<GameObject>(uiType.Path);
                    if (asset == null)
                    {
                        Debug.LogError("Load ui asset object failure:" + uiType.Path);
                    }
                    else
                    {
                        _Assets.AddOrReplace(uiType, asset);
                    }
                }

                //先实例化prefab
                var go = Object.Instantiate(asset) as GameObject;

                //再指定parent transform以避免layout等UI element的频繁刷新。
                go.transform.SetParent(_canvas, false);
                go.name = uiType.Name;
                _UIDict.AddOrReplace(uiType, go);

                ui = go;
            }
            else
            {
                ui = _UIDict[uiType];
                // Button sounds are added only when an existing instance is reused, not on the
                // call that creates it. Buttons carrying ButtonAudioIgnore are skipped.
                InitButtonAudio(ui);
            }

            // This is how Push brings a view forward: ForwardUI on the whole hierarchy, canvas
            // moved to the last sibling, then a cutout event for this type.
            if (refreshLayer)
            {
                InitLayer(uiType, ui);
                InitCanvas(uiType, ui);

                Singleton<HUIEventManager>.Instance.DispatchUIEvent(enUIEventID.UI_UPDATE_CUTOUT,
                    new stUIEventParams() { cutoutConfig_param1 = uiType.cutoutConfig });
            }

            return ui;
        }

        private void setTransformLayer(GameObject go, int layer)
        {
            go.layer = layer;
            var transfoms = go.transform.GetComponentsInChildren<Transform>(true);
            foreach (var t in transfoms)
            {
                t.gameObject.layer = layer;
            }
        }

        private void RefreshActiveOrdering()
        {
            //重置所有界面的层级
            int count = _canvas.childCount;
            for (int i = 0; i < count; i++)
            {
                var canvas = _canvas.GetChild(i).GetComponent<Canvas>();
                // Sorting order follows sibling position in steps of 100, e.g. index 2 gets 300,
                // and each BaseAutoLayer below is given that value. Every CanvasRoot child needs a
                // Canvas here.
                int sortingOrder = (canvas.transform.GetSiblingIndex() + 1) * 100;
                canvas.sortingOrder = sortingOrder;
                var layers = canvas.GetComponentsInChildren<BaseAutoLayer>(true);
                foreach (var layer in layers)
                {
                    layer.RefreshLayer(sortingOrder);
                }
            }
        }

        private void SetCanvasSortingLayer(Canvas canvas, int layerValue)
        {
            //ForwardUI是层最上面非dialog界面的最上层
            canvas.sortingOrder = layerValue;
            var layers = canvas.GetComponentsInChildren<BaseAutoLayer>(true);
            foreach (var layer in layers)
            {
                layer.RefreshLayer(layerValue);
            }
        }

        private void InitCanvas(UIType uiType, GameObject obj)
        {
            // Last sibling means the highest order after RefreshActiveOrdering. The childCount*100
            // set below equals that final (index+1)*100 for the last child, e.g. 5 children give
            // 500 both ways.
            obj.transform.SetAsLastSibling();
            int layer = _canvas.transform.childCount * 100;
            var canvas = obj.GetOrAddComponent<Canvas>();
            // Overlay maps to ScreenSpaceOverlay; every other CameraType renders in camera space
            // with the UI camera.
            canvas.renderMode = uiType.canvansConfig.cameraType == CameraType.Overlay
                ? RenderMode.ScreenSpaceOverlay
                : RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = GetUICamera();
            canvas.sortingLayerName = LAYER_FORWARD_UI;
            canvas.sortingOrder = layer;
            canvas.overrideSorting = true;

            var canvasScaler = obj.GetOrAddComponent<CanvasScaler>();
            canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            // Scales against a 1080x1920 reference, taking match mode and weight from the type's
            // CanvansConfig.
            canvasScaler.referenceResolution = new Vector2(1080, 1920);
            canvasScaler.screenMatchMode = uiType.canvansConfig.screenMatchMode;
            canvasScaler.matchWidthOrHeight = uiType.canvansConfig.matchWidthOrHeight;
            obj.GetOrAddComponent<GraphicRaycaster>();

            RefreshActiveOrdering();
        }

        /// <summary>
        /// Removes the entry even if its object is already destroyed. The cached prefab in _Assets
        /// stays, so the next GetSingleUI instantiates without loading.
        /// </summary>
        public void DestroySingleUI(UIType uiType)
        {
            if (!_UIDict.ContainsKey(uiType))
            {
                return;
            }

            if (_UIDict[uiType] == null)
            {
                _UIDict.Remove(uiType);
                return;
            }

            Object.Destroy(_UIDict[uiType]);
            _UIDict.Remove(uiType);
        }

        private void InitButtonAudio(GameObject rootObj)
        {
            //增加音效
            var buttons = rootObj.transform.GetComponentsInChildren<Button>(true);
            foreach (var button in buttons)
            {
                if (button.GetComponent<ButtonAudioIgnore>() != null)
                    continue;

                button.transform.GetOrAddComponent<ButtonAudio>();
            }
        }

        private void InitLayer(UIType uIType, GameObject go)
        {
            int layer = LayerMask.NameToLayer("ForwardUI");
            var bc = go.GetOrAddComponent<Canvas>();
            bc.overrideSorting = true;
            bc.sortingLayerName = "ForwardUI";

            //更新点击事件
            go.GetOrAddComponent<GraphicRaycaster>();
            setTransformLayer(go, layer);
        }

        private void InitTransformLayer(GameObject go, int layer)
        {
            go.layer = layer;
            var transfoms = go.transform.GetComponentsInChildren<Transform>(true);
            foreach (var t in transfoms)
            {
                t.gameObject.layer = layer;
            }
        }

        private List<Canvas> GetActiveView()
        {
            var cavs = _canvas.GetComponentsInChildren<Canvas>();
            var list = new List<Canvas>();
            list.AddRange(cavs);
            return list;
        }

        /// <summary>
        /// 获取最上层菜单的Layer（ActiveMenuUI的最大Order值）
        /// </summary>
        /// <returns>Layer的值</returns>
        private int GetLastLayerIndex()
        {
            //最上面一级是alwayshigh已经是最上方,和他比较即可
            var canvas = GetActiveView().FindLast((s) => s.gameObject.activeSelf);
            if (canvas)
            {
                int sortOrder = canvas.transform.GetOrAddComponent<Canvas>().sortingOrder;
                if (sortOrder <= 0) sortOrder = 100;

                return sortOrder;
            }

            return 0;
        }

        /// <summary>
        /// 设置ui相机的clear模式
        /// </summary>
        /// <param name="cameraClearFlags"></param>
        public void SetUICameraClearFlags(CameraClearFlags cameraClearFlags)
        {
            // Does nothing when no UI camera was found.
            if (_uiCamera)
            {
                _uiCamera.clearFlags = cameraClearFlags;
            }
        }

        /// <summary>
        /// 获取UICamera
        /// </summary>
        /// <returns></returns>
        public Camera GetUICamera()
        {
            return _uiCamera;
        }
    }
}
