/*
 * Creates the Event scene's objects on the base that MainScene.BuildBase returns and hands each of
 * them to a field of one EventController. It builds the backdrop first. Then come eight character
 * sprites, each with a slide-in tween and a fade-out tween, and two of them are reset as the king
 * and the god. After that come the text label and its typewriter, the buttons, three effect
 * sheets, the black fade and the share window. Most pieces are built inactive or disabled, and the
 * callbacks wired here (TextFinish, the effect ends, SkipButton, EventEnd) move the story on from
 * there.
 */
using UnityEngine;

/// <summary>
/// Builds the "Event" scene (the story between floors), whose scene file is not part of the scripts: what
/// EventController reads, with its typewriter and tween wiring. Application.LoadLevel("Event") runs Build();
/// GlobalParam.storyMissonID names the story.
/// </summary>
public class EventScene {
	public static void Build() {
		SoundController sound = MainScene.BuildBase();
		GameObject root = MainScene.root;
		EventController ev = MainScene.Obj("EventController", root, 0f, 0f).AddComponent<EventController>();
		ev.soundControoler = sound;
		ev.charaAtlas = MainScene.atlas;

		// 背景(フロア50ごとの色)
		ev.backTexture = Sheet("Background", "bg_0", 1f);
		ev.bgColor = new Color[] { Color.white, new Color(1f, 0.85f, 0.7f), new Color(0.75f, 0.7f, 1f) };

		// キャラ: 0-4 パーティ、5 相手、6 王様、7 神。TweenPositionは画面右から入る、TweenAlphaは消える
		ev.chara = new UISprite[8];
		for (int i = 0; i < ev.chara.Length; i++) {
			// Party slots 0 to 4 sit at x −0.4, −0.2, 0, 0.2 and 0.4 with y −0.1. Slots 5 and 7
			// sit at (0, 0.45), and the king (6) sits at (0, 0.3).
			Vector3 pos = i < 5 ? new Vector3(-0.4f + 0.2f * i, -0.1f, 0f) : new Vector3(0f, i == 6 ? 0.3f : 0.45f, 0f);
			UISprite chara = MainScene.Sprite("Chara" + i, root, pos.x, pos.y, "");
			TweenPosition move = MainScene.Tween<TweenPosition>(chara.gameObject, 0.4f);
			move.worldSpace = true;
			// The tween is in world space to match pos, so it starts one unit to the right of the
			// resting place and ends on it.
			move.from = pos + new Vector3(1f, 0f, 0f);
			move.to = pos;
			TweenAlpha fade = MainScene.Tween<TweenAlpha>(chara.gameObject, 1.5f);
			fade.from = 1f;
			fade.to = 0f;
			chara.gameObject.AddComponent<Animation>();
			ev.chara[i] = chara;
		}
		ev.kingSprite = ev.chara[6].gameObject;
		ev.kingSprite.GetComponent<UISprite>().spriteName = "king";
		ev.kingSprite.SetActive(false);
		// 神は現れる(PlayForward)と消える(PlayReverse)
		ev.godSprite = ev.chara[7];
		ev.godSprite.spriteName = "god";
		ev.godSprite.alpha = 0f;
		// This reverses the shared fade to 0→1 so that PlayForward shows the god. Alpha starts at
		// 0, so it stays invisible until then.
		ev.godSprite.GetComponent<TweenAlpha>().from = 0f;
		ev.godSprite.GetComponent<TweenAlpha>().to = 1f;
		ev.godSprite.gameObject.SetActive(false);

		// テキスト(1秒後にタイプ開始)
		ev.text = MainScene.Label("Text", root, 0f, -0.65f, "");
		TypewriterEffect typing = ev.text.gameObject.AddComponent<TypewriterEffect>();
		// The typewriter is built disabled. TextFinish is added to onFinished so the controller
		// hears when a line has been fully typed.
		typing.enabled = false;
		EventDelegate.Add(typing.onFinished, ev.TextFinish);
		ev.pointer = MainScene.Sprite("Pointer", root, 0.45f, -0.9f, "pointer").gameObject;
		ev.pointer.SetActive(false);
		// This button has no click callback, and it stays hidden until the controller activates
		// it.
		ev.jugeButton = MainScene.Button("JudgeButton", root, 0f, -0.35f, null).gameObject;
		ev.jugeButton.SetActive(false);
		ev.SkipButtonObj = MainScene.Button("SkipButton", root, 0.42f, 0.92f, ev.SkipButton).gameObject;
		ev.SkipButtonObj.AddComponent<Animation>();

		// エフェクト: 表示すると再生し、端に着くたびにコールバック
		ev.flashEff = Effect("FlashEffect", "white", 0f, 1f, 0.3f, ev.EndFlashEffect);
		// スローは往復で同じ行の待ち(4,5秒)より長く、待ちの終わり(WaitEnd)が先に進める
		ev.flashSlowEff = Effect("FlashSlowEffect", "white", 0f, 1f, 2.6f, ev.EndFlashSlowEffect);
		ev.blackEff = Effect("BlackEffect", "black", 1f, 0f, 1f, ev.EndBlackFadeEffect);
		// 暗転(PlayForwardで明るく、PlayReverseで暗く)
		TweenAlpha black = MainScene.Tween<TweenAlpha>(Sheet("BlackFade", "black", 1f).gameObject, 0.5f);
		black.from = 1f;
		black.to = 0f;
		ev.blackFade = black.gameObject;
		ev.backOutSheet = MainScene.Obj("BackOutSheet", root, 0f, 0f);
		ev.backOutSheet.SetActive(false);

		// 150階の物語の後のシェア
		ev.socialWindow = MainScene.Obj("SocialWindow", root, 0f, 0f);
		// The share buttons call the LeaderBoardController added here. EventEnd closes the event
		// from the same window.
		LeaderBoardController board = ev.socialWindow.AddComponent<LeaderBoardController>();
		MainScene.Button("PostLine", ev.socialWindow, -0.25f, 0f, board.PostLine);
		MainScene.Button("PostTwitter", ev.socialWindow, 0.25f, 0f, board.PostTwitter);
		MainScene.Button("EventEnd", ev.socialWindow, 0f, -0.3f, ev.EventEnd);
		ev.socialWindow.SetActive(false);
	}

	/// <summary>画面いっぱいの一枚</summary>
	static UISprite Sheet(string name, string spriteName, float alpha) {
		UISprite sheet = MainScene.Sprite(name, MainScene.root, 0f, 0f, spriteName);
		// The size is taken from Screen when Build runs, so a later change of resolution does not
		// resize the sheet.
		sheet.width = Screen.width;
		sheet.height = Screen.height;
		sheet.alpha = alpha;
		return sheet;
	}

	/// <summary>表示されると from から to へ再生される効果。端に着くたびに onEnd</summary>
	static GameObject Effect(string name, string spriteName, float from, float to, float duration, EventDelegate.Callback onEnd) {
		TweenAlpha tween = MainScene.Tween<TweenAlpha>(Sheet(name, spriteName, from).gameObject, duration);
		tween.from = from;
		tween.to = to;
		// The tween is enabled here, but the object is then deactivated, so it plays only once the
		// controller activates the effect.
		tween.enabled = true;
		EventDelegate.Add(tween.onFinished, onEnd);
		tween.gameObject.SetActive(false);
		return tween.gameObject;
	}
}
