// Stand-in for the NGUI library, which can't be had here: the four types that the scripts use,
// and UICamera.Click, which does what NGUI's camera does when a widget is clicked.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class TweenAlpha : MonoBehaviour
{
	const float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float elapsed;

	void Update()
	{
		if (elapsed >= duration) return;
		elapsed += Time.deltaTime;
		if (elapsed >= duration) EventDelegate.Execute(onFinished);
	}
}

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;

	EventDelegate(Callback callback) { this.callback = callback; }

	public static void Add(List<EventDelegate> list, Callback callback) => list.Add(new EventDelegate(callback));

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

public static class UICamera
{
	/// <summary>
	/// A click on a widget: hover in, a frame with Fire1 pressed, OnClick, hover out. A disabled
	/// button takes no click: false, and nothing happens.
	/// </summary>
	public static bool Click(GameObject widget)
	{
		UIButton button = widget.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return false;
		Host.Frame(true, widget);
		return true;
	}
}
