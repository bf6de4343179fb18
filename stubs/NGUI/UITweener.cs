// Stand-in for the NGUI UI kit's UITweener: moves a factor between 0 and 1 over duration with Time.deltaTime while
// enabled (Once, Loop or PingPong), samples the tweened value, and runs onFinished at either end of a Once tween.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float mDuration = 0f;
	float mAmountPerDelta = 1000f;
	float mFactor = 0f;

	/// <summary>
	/// 1秒あたりの進み。再生中にdurationを変えても反映される。負なら逆再生
	/// </summary>
	float amountPerDelta {
		get {
			if (mDuration != duration) {
				mDuration = duration;
				mAmountPerDelta = Math.Abs(duration > 0f ? 1f / duration : 1000f) * (mAmountPerDelta < 0f ? -1f : 1f);
			}
			return mAmountPerDelta;
		}
	}

	protected void Start() { Update(); }

	protected void Update() {
		mFactor += amountPerDelta * Time.deltaTime;
		if (style == Style.Loop) {
			if (mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) {
				mFactor = 1f - (mFactor - (float)Math.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			} else if (mFactor < 0f) {
				mFactor = -mFactor;
				mFactor -= (float)Math.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f)) {
			//端で止めて終了通知
			mFactor = Mathf.Clamp01(mFactor);
			OnUpdate(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		} else {
			OnUpdate(Mathf.Clamp01(mFactor), false);
		}
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	//今の位置から続けて再生する
	void Play(bool forward) {
		mAmountPerDelta = Math.Abs(amountPerDelta) * (forward ? 1f : -1f);
		enabled = true;
		Update();
	}

	/// <summary>
	/// 再生方向の始まりに戻してすぐに反映する
	/// </summary>
	public void ResetToBeginning() {
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	public virtual void SetStartToCurrentValue() { }

	public virtual void SetEndToCurrentValue() { }

	protected abstract void OnUpdate(float factor, bool isFinished);
}
