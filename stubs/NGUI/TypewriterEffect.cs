// Stand-in for the NGUI UI kit's TypewriterEffect (3.x): reveals its UILabel's text a few characters at a time
// (colour tags at once), Finish() shows it all; onFinished runs when the typing ends or is finished early.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour {
	static readonly Regex sTag = new Regex(@"\G\[(-|[0-9a-fA-F]{6})\]");

	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	UILabel mLabel;
	string mFullText = "";
	int mCurrentOffset = 0;
	float mNextChar = 0f;
	bool mReset = true;
	bool mActive = false;

	public bool isActive { get { return mActive; } }

	/// <summary>
	/// 表示中なら先に終わらせて（onFinishedが走る）、ラベルの文章を最初から打ち直す
	/// </summary>
	public void ResetToBeginning() {
		Finish();
		mReset = true;
		mActive = true;
		mNextChar = 0f;
		mCurrentOffset = 0;
		Update();
	}

	/// <summary>
	/// 全文をすぐに表示する。動作中のときだけonFinishedを呼ぶ
	/// </summary>
	public void Finish() {
		if (!mActive) return;
		mActive = false;
		if (!mReset) {
			mCurrentOffset = mFullText.Length;
			mLabel.text = mFullText;
		}
		EventDelegate.Execute(onFinished);
	}

	void OnEnable() {
		mReset = true;
		mActive = true;
	}

	void Update() {
		if (!mActive) return;
		if (mReset) {
			mCurrentOffset = 0;
			mReset = false;
			mLabel = GetComponent<UILabel>();
			mFullText = mLabel.text;
		}
		while (mCurrentOffset < mFullText.Length && mNextChar <= Time.time) {
			Match m;
			while ((m = sTag.Match(mFullText, mCurrentOffset)).Success) mCurrentOffset += m.Length;
			mCurrentOffset = System.Math.Min(mCurrentOffset + 1, mFullText.Length);
			float delay = 1f / System.Math.Max(1, charsPerSecond);
			mNextChar = mNextChar == 0f ? Time.time + delay : mNextChar + delay;
			mLabel.text = mFullText.Substring(0, mCurrentOffset);
		}
		if (mCurrentOffset >= mFullText.Length) {
			mActive = false;
			EventDelegate.Execute(onFinished);
		}
	}
}
