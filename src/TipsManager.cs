/*
 * Shows short text tips: Add logs the text, wraps it in a numbered TipContext and passes it to the
 * single view UIManager returns for that type, logging any exception; HintNetError builds a
 * localized network-error tip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UI;

public sealed class TipsManager : MonoSingleton<TipsManager> {
	//最多同时存在的tips数量
	private const int MAX_UI_NUM = 2;

	private int sequeId = 0;
	private TipContext curTip;
	private Queue<TipContext> waitQueue = new Queue<TipContext>();

	private void Update() {
	}

	public void Clear() {
		waitQueue.Clear();
	}

	public void Add(string content, float duration = 2f) {
		Debug.LogFormat("Tip:{0}", content);
        try
        {
			// The id increments on every call, even if showing the view then throws, so ids run 0,
			// 1, 2 in call order.
			var context = new TipContext(sequeId++, content, duration);
			var viewObj = UIManager.Instance.GetSingleUI(context.ViewType).GetComponent<BaseView>();
			viewObj.SetContext(context);
			viewObj.OnEnter(context);
		} 
		catch (Exception e) {
			LogError("ERROR" + e.ToString());
		}
	}

	private void OnComplete() {
		curTip = null;
	}

	public static void HintNetError(string msg = null) {
		// Null or empty msg shows only the localized text; otherwise ":" and msg are appended.
		if (string.IsNullOrEmpty(msg)) {
			TipsManager.Instance.Add(LocalizationManager.GetText(88054, "网络异常"), 2);
		}
		else {
			TipsManager.Instance.Add(LocalizationManager.GetText(88054,"网络异常")+":"+msg, 2);
		}
	}
}
