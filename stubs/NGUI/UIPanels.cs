// Stand-in for the NGUI UI kit's UIPanel, UIProgressBar, UIInput and UIScrollView: a panel keeps its alpha, a bar its
// value clamped to [0,1], an input field its typed text; a scroll view moves by a drag. Nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect {
	float mAlpha = 1f;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIProgressBar : MonoBehaviour {
	float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIInput : MonoBehaviour {
	public string value = "";
}

public class UIScrollView : MonoBehaviour {
	/// <summary>
	/// ワールド座標の移動量だけスクロールする
	/// </summary>
	public void MoveAbsolute(Vector3 absolute) {
		transform.position += absolute;
	}
}
