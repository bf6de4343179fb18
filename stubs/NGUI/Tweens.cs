// Stand-in for the NGUI UI kit's TweenPosition, TweenScale, TweenRotation, TweenAlpha and TweenColor: each puts the
// value between from and to at the tweener's factor on the object's transform or widget.
using UnityEngine;

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace = false;

	Vector3 value {
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public override void SetStartToCurrentValue() { from = value; }

	public override void SetEndToCurrentValue() { to = value; }
}

/// <summary>
/// NGUI's TweenScale copies the current scale in SetStartToCurrentValue and SetEndToCurrentValue.
/// In this stub it has neither, so UITweener's empty ones run.
/// </summary>
public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }
}

public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }

	public override void SetStartToCurrentValue() { from = transform.localRotation.eulerAngles; }
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished) {
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor, bool isFinished) {
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, factor);
	}
}
