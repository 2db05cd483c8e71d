/*
 * Defines the context object that names a screen by its UIType, and the MonoBehaviour base that
 * screen views derive from. BaseView runs OnInit from Awake to wire the mask and close buttons to
 * UIPopSelf, record its prefab name, and create a native ad UI under adParent. ContextManager then
 * calls SetContext followed by OnEnter, OnPause, OnResume or OnExit. The base OnEnter and OnExit
 * show and hide the ad UI. Helper methods track instantiated copies so they can be destroyed
 * together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UI
{
    public class BaseContext
    {
        /// <summary>
        /// ViewType is fixed here; ContextManager finds views and matches pops by it.
        /// </summary>
        public BaseContext(UIType viewType)
        {
            ViewType = viewType;
        }

        public UIType ViewType { get; private set; }
    }

    /// <summary>
    /// ui基类
    /// </summary>
    [DisallowMultipleComponent]
    public abstract class BaseView : MonoBehaviour
    {
        //切换成广告会渲染在最上方
        //下面有其他ads可能会导致广告失败，广告设置导致issue
        public NativeAdType nativeAdType;
        public UGUINativeAdUI nativeAdUI;
        public Transform adParent;
        protected BaseContext currentContext;

        [HideInInspector] public CutoutSafeArea safeArea;

        public Button mMaskBtn;
        public Button mCloseBtn; //关闭
        public string source;

        private void Awake()
        {
            // OnInit runs from Awake, once per instance.
            OnInit();
        }

        public void SetContext(BaseContext context)
        {
            currentContext = context;
        }

        /// <summary>
        /// The mask and close buttons both pop this screen with resume; currentContext must be set
        /// first or UIPopSelf throws.
        /// </summary>
        protected virtual void OnInit()
        {
            //窗口点击关闭按钮
            if (mMaskBtn)
                mMaskBtn.onClick.AddListener(UIPopSelf);
            if (mCloseBtn)
                mCloseBtn.onClick.AddListener(UIPopSelf);

            // Example: an instance named ShopView(Clone) gets source ShopView.
            source = name.Replace("(Clone)", "");

            // adParent defaults to this transform when not assigned, so the ad UI is created under
            // the view itself.
            if (!adParent)
                adParent = transform;
            safeArea = GetComponentInChildren<CutoutSafeArea>();
            nativeAdUI = UGUINativeAdRoot.Create(this, adParent, nativeAdType);
        }

        public virtual void OnEnter(BaseContext context)
        {
            if (nativeAdUI != null)
                nativeAdUI.Show(this);
        }

        public virtual void OnExit(BaseContext context)
        {
            if (nativeAdUI != null)
                nativeAdUI.Hide(this);
        }

        public virtual void OnPause(BaseContext context)
        {
        }

        public virtual void OnResume(BaseContext context)
        {
        }

        #region other helper

        public void DestroySelf()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Copies made through the Instantiate helper below; ClearCaches destroys each one and
        /// empties the list.
        /// </summary>
        protected List<GameObject> mCaches = new List<GameObject>();

        protected void ClearCaches()
        {
            foreach (GameObject go in mCaches)
            {
                Destroy(go);
            }

            mCaches.Clear();
        }

        /// <summary>
        /// The copy is tracked for ClearCaches and placed at zero.
        /// </summary>
        protected GameObject Instantiate(GameObject go)
        {
            // Object.Instantiate is named explicitly because this class's own Instantiate hides
            // the inherited one.
            var copy = Object.Instantiate<GameObject>(go);
            mCaches.Add(copy);
            copy.transform.localPosition = Vector3.zero;
            return copy;
        }

        protected void SetActive(bool active)
        {
            if (gameObject.activeSelf != active)
                gameObject.SetActive(active);
        }

        protected void InitPlayerInfoUI()
        {
        }

        public virtual void UIPopSelf(UIType uIType)
        {
            // Hides the view before popping, so the exit lifecycle runs on an inactive object.
            SetActive(false);
            Singleton<ContextManager>.Instance.Pop(uIType);
        }

        public virtual void UIPopSelf(bool needResume = true)
        {
            // currentContext is the context given by SetContext; needResume false leaves the new
            // top screen without OnResume.
            Singleton<ContextManager>.Instance.Pop(currentContext.ViewType, needResume);
        }

        public virtual void UIPopSelf()
        {
            UIPopSelf(true);
        }

        #endregion
    }
}
