/*
 * Tests the option window toggles, the sound switch, the ranking window, the screenshot key and
 * the viewport camera, each from a freshly resumed save. Options and sound write PlayerPrefs keys
 * and relabel their buttons. The ranking tests start signed out, sign in with the first
 * ShowRanking click, then check the posted score and what the share buttons print, captured by
 * swapping Console.Out.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class OptionSoundRankingTests {
	[Fact]
	public void EachOptionToggleSavesItsKeyAndChangesItsLabel() {
		Game.Resume();
		// The window is enabled directly and one frame is run so its labels are set before they
		// are read.
		MainScene.optionWindow.SetActive(true);
		EngineHost.Frame();
		Assert.Equal("OFF", Game.Label("LightEffButtonLabel").text);

		Game.Click("LightEffButton");
		Assert.Equal(1, PlayerPrefs.GetInt("lowEffectFlg"));
		Assert.Equal("ON", Game.Label("LightEffButtonLabel").text);
		Assert.True(GlobalParam.lowEffectFlg);

		Game.Click("NewItemOnlyButton");
		Assert.Equal(1, PlayerPrefs.GetInt("NewItemOnlyFlg"));
		Assert.Equal("ON", Game.Label("NewItemOnlyButtonLabel").text);

		// Notifications are on by default (flag 0); switching them off cancels the stored one.
		Assert.Equal("ON", Game.Label("NotificationButtonLabel").text);
		Game.Click("NotificationButton");
		Assert.Equal(1, PlayerPrefs.GetInt("NotificationFlg"));
		Assert.Equal("OFF", Game.Label("NotificationButtonLabel").text);

		Game.Click("AutoFloorButton");
		// AutoFloorButton saves under HPShowFlg, not a key named after the button.
		Assert.Equal(1, PlayerPrefs.GetInt("HPShowFlg"));
		Assert.Equal("ON", Game.Label("AutoFloorButtonLabel").text);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AutoSellCyclesThroughTheRaritiesAndWraps() {
		Game.Resume(() => PlayerPrefs.SetInt("AutoSellFlg", 3));
		MainScene.optionWindow.SetActive(true);
		EngineHost.Frame();
		Assert.Equal("RAREまで", Game.Label("AutoSellButtonLabel").text);
		// From 3 (RAREまで), one click shows S.RAREまで and the next wraps to 0, no auto-selling.
		Game.Click("AutoSellButton");
		Assert.Equal("S.RAREまで", Game.Label("AutoSellButtonLabel").text);
		Game.Click("AutoSellButton");
		Assert.Equal(0, PlayerPrefs.GetInt("AutoSellFlg"));
		Assert.Equal("自動売却しない", Game.Label("AutoSellButtonLabel").text);
	}

	[Fact]
	public void SoundSwitchMutesAndUnmutes() {
		Game.Resume();
		AudioSource music = MainScene.mainCamera.GetComponent<AudioSource>();
		// Muting writes "Off", mutes the main camera's AudioSource, disables its AudioListener and
		// shows Buttons_Mute; a second click writes "On" and unmutes.
		Game.Click("SoundSwich");
		Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
		Assert.True(music.mute);
		Assert.False(MainScene.mainCamera.GetComponent<AudioListener>().enabled);
		Assert.Equal("Buttons_Mute", EngineHost.Find("SoundSwich").GetComponent<UISprite>().spriteName);
		Game.Click("SoundSwich");
		Assert.Equal("On", PlayerPrefs.GetString("Sound"));
		Assert.False(music.mute);
		Assert.Equal("Buttons_Sound", EngineHost.Find("SoundSwich").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void SavedMuteHoldsAtTheNextStart() {
		Game.Resume(() => PlayerPrefs.SetString("Sound", "Off"));
		// A saved "Off" is applied at start: audioFlg is false and the music is muted before any
		// click.
		Assert.False(GlobalParam.audioFlg);
		Assert.True(MainScene.mainCamera.GetComponent<AudioSource>().mute);
		Assert.Equal("Buttons_Mute", EngineHost.Find("SoundSwich").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void RankingSignsInFirstThenShowsTheBoardAndPostsScores() {
		Game.Resume(() => PlayerPrefs.SetInt("TotalDaiya", 42));
		CassleControoler cassle = EngineHost.Find("Cassle").GetComponent<CassleControoler>();
		cassle.OpenRankingWindow();
		Assert.Equal("42個", Game.Label("RankingMedalLabel").text);
		Assert.False(SA_Singleton<GooglePlayConnection>.instance.IsConnected);
		Assert.Empty(SA_Singleton<GooglePlayManager>.Instance.scores);

		// The first ShowRanking only signs in and sets Sinin to 1; the score of 42 is posted on
		// the next opening of the window.
		Game.Click("ShowRanking");
		Assert.True(SA_Singleton<GooglePlayConnection>.instance.IsConnected);
		Assert.Equal(1, PlayerPrefs.GetInt("Sinin"));

		// Signed in: opening the window posts the diamonds, and the button shows the board.
		cassle.OpenRankingWindow();
		Assert.Equal(42, SA_Singleton<GooglePlayManager>.Instance.scores["board-diamonds"]);
		var output = new StringWriter();
		// Console output is captured only for these four clicks and then restored to standard
		// output with AutoFlush, so later test output is not lost.
		System.Console.SetOut(output);
		Game.Click("ShowRanking");
		Game.Click("PostLine");
		Game.Click("PostTwitter");
		Game.Click("MoreGame");
		System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Contains("board-diamonds", output.ToString());
		Assert.Contains("LINE", output.ToString());
		Assert.Contains("TWITTER", output.ToString());
		Assert.Contains("42個", output.ToString());
		// The board id, both posts with 42個, and a store page opened by MoreGame must all appear
		// in the captured text.
		Assert.Contains("(open https://play.google.com/store/apps/developer", output.ToString());
	}

	[Fact]
	public void TheRankingCountsTheDiamondsEarnedAndPostsThem() {
		// 3 pending diamonds on top of 20 in total; after the miner window and its alert, the
		// ranking shows and posts 23.
		WindowTests.Play(() => { PlayerPrefs.SetInt("StanbyGetDaiyaPoint", 3); PlayerPrefs.SetInt("TotalDaiya", 20); PlayerPrefs.SetInt("TrainingTyutorealFlg5", 1); });
		Game.Click("OpenMainerWindow");
		Game.Click("CloseArratWindow");
		Game.Click("CloseMainerWindow");
		Game.Click("OpenMenu");
		Game.Click("OpenRankingWindow");
		Assert.Equal("23個", Game.Label("RankingMedalLabel").text);
		Game.Click("ShowRanking");
		Game.Click("CloseRankingWindow");
		Game.Click("OpenRankingWindow");
		Assert.Equal(23, SA_Singleton<GooglePlayManager>.Instance.scores["board-diamonds"]);
	}

	[Fact]
	public void SpaceWritesAScreenshot() {
		Game.Resume();
		// Old screenshots in dataPath are deleted first, so exactly one file must appear after the
		// Space key.
		foreach (string f in Directory.GetFiles(Application.dataPath, "*.png")) File.Delete(f);
		EngineHost.Key(KeyCode.Space);
		string[] shots = Directory.GetFiles(Application.dataPath, "*.png");
		Assert.Single(shots);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(shots[0])[..4]);
	}

	[Fact]
	public void ViewportCameraFollowsItsMarkers() {
		Game.Resume();
		EngineHost.Frame();
		Camera cam = EngineHost.Find("ViewportCamera").GetComponent<Camera>();
		// The camera rect spans 0.55 to 1.0 of the screen height; disabling the ViewportTopLeft
		// marker turns the camera off on the next frame.
		Assert.Equal(0.45f, cam.rect.height, 3);
		Assert.Equal(0.55f, cam.rect.y, 3);
		Assert.Equal(0.45f, cam.orthographicSize, 3);
		EngineHost.Find("ViewportTopLeft").SetActive(false);
		EngineHost.Frame();
		Assert.False(cam.enabled);
	}
}
