// Stand-in for the NGUI UI kit's UIButton and EventDelegate: a click (the "OnClick" message) runs the button's onClick
// delegates while the button is enabled; the colours and normal sprite go to the widget on the same object.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	Color mDefaultColor;
	bool mInitDone;
	string mNormalSprite;

	/// <summary>
	/// 通常時の色。設定するとすぐにウィジェットの色になる
	/// </summary>
	public Color defaultColor {
		get { Init(); return mDefaultColor; }
		set {
			Init();
			mDefaultColor = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
		}
	}

	public bool isEnabled { get { return enabled; } }

	/// <summary>
	/// 通常時のスプライト名。同じオブジェクトのUISpriteに反映する
	/// </summary>
	public string normalSprite {
		get { return mNormalSprite; }
		set {
			mNormalSprite = value;
			UISprite s = GetComponent<UISprite>();
			if (s != null) s.spriteName = value;
		}
	}

	void Init() {
		if (mInitDone) return;
		mInitDone = true;
		UIWidget w = GetComponent<UIWidget>();
		mDefaultColor = w != null ? w.color : Color.white;
	}

	//無効になったら通常色に戻す
	void OnDisable() {
		if (mInitDone) defaultColor = mDefaultColor;
	}

	void OnClick() {
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class EventDelegate {
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public bool Execute() {
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		for (int i = 0; i < list.Count; i++) {
			if (list[i] != null) list[i].Execute();
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) {
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}
}
