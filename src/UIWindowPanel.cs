using UnityEngine;
using UnityEngine.UI;

public class UIWindowPanel : MonoBehaviour
{
	public UIBaseWindow uiwindow;

	private Image bgImage;

	private void Awake()
	{
		// The Image sits on this same object, so ShowBg and HideBg toggle only the Image and the
		// window under the panel stays.
		this.bgImage = base.GetComponent<Image>();
	}

	public void Init(UIBaseWindow uiwindow)
	{
		this.uiwindow = uiwindow;
	}

	public void ShowBg()
	{
		this.bgImage.enabled = true;
	}

	public void HideBg()
	{
		this.bgImage.enabled = false;
	}

	public void OnEnter(Transform tf, bool onEnter)
	{
		base.transform.SetParent(tf, false);
		// The last sibling draws above everything else under tf.
		base.transform.SetSiblingIndex(tf.childCount - 1);
		if (onEnter)
		{
			base.gameObject.SetActive(true);
			this.uiwindow.OnWindowEnable();
		}
	}

	public void OnExit(bool onExit)
	{
		// Index 1 puts the panel just after the first child and behind every later sibling.
		base.transform.SetSiblingIndex(1);
		if (onExit)
		{
			base.gameObject.SetActive(false);
			this.uiwindow.OnWindwoDisable();
		}
	}
}
