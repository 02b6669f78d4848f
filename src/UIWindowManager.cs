/*
 * A lazily created singleton that builds one window per UIType and caches it. GetWindow returns
 * the cached window, or instantiates the type's prefab under a new panel named after the type plus
 * "Panel". It then links window and panel both ways and stores the window. An entry whose window
 * was destroyed reads as null in Unity, so it is removed and rebuilt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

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
		if (this.allWindowDic.ContainsKey(uiType) && this.allWindowDic[uiType] != null)
		{
			return this.allWindowDic[uiType];
		}
		this.allWindowDic.Remove(uiType);
		GameObject windowObject = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.GetInstance().GetWindowPrefab(uiType));
		windowObject.name = uiType.ToString();
		UIBaseWindow window = windowObject.GetComponent<UIBaseWindow>();
		GameObject panelObject = UnityEngine.Object.Instantiate<GameObject>(ResourceManager.GetInstance().GetUIWindowPanelPrefab());
		panelObject.name = uiType.ToString() + "Panel";
		window.transform.SetParent(panelObject.transform, false);
		panelObject.GetComponent<UIWindowPanel>().Init(window);
		window.InitUI(uiType, panelObject.GetComponent<UIWindowPanel>());
		this.allWindowDic.Add(uiType, window);
		return this.allWindowDic[uiType];
	}
}
