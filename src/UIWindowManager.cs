using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lazily created singleton that builds each window once and hands back the same instance
/// afterwards.
/// </summary>
public class UIWindowManager
{
	private static UIWindowManager instance;

	private Dictionary<UIType, UIBaseWindow> allWindowDic;

	public static UIWindowManager GetInstance()
	{
		if (instance == null)
		{
			instance = new UIWindowManager();
			instance.allWindowDic = new Dictionary<UIType, UIBaseWindow>();
		}
		return instance;
	}

	public UIBaseWindow GetWindow(UIType uiType)
	{
		// A destroyed Unity object compares equal to null, so a stale entry is removed and the
		// window is rebuilt.
		if (this.allWindowDic.ContainsKey(uiType) && this.allWindowDic[uiType] != null)
		{
			return this.allWindowDic[uiType];
		}
		this.allWindowDic.Remove(uiType);
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.GetInstance().GetWindowPrefab(uiType));
		gameObject.name = uiType.ToString();
		UIBaseWindow component = gameObject.GetComponent<UIBaseWindow>();
		GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.GetInstance().GetUIWindowPanelPrefab());
		gameObject2.name = uiType.ToString() + "Panel";
		// worldPositionStays false keeps the window's local layout inside its panel.
		component.transform.SetParent(gameObject2.transform, false);
		// The panel receives the window before InitUI receives the panel, so both references exist
		// once setup ends.
		gameObject2.GetComponent<UIWindowPanel>().Init(component);
		component.InitUI(uiType, gameObject2.GetComponent<UIWindowPanel>());
		this.allWindowDic.Add(uiType, component);
		return this.allWindowDic[uiType];
	}
}
