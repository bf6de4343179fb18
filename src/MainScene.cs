/*
 * Creates the Main scene's objects from code in a fixed order. BuildBase makes the UI root, atlas,
 * camera and sound controller. Build then adds the sound button, the option and ranking windows
 * and the viewport camera, and finally calls BuildWindows, BuildBattle and LinkWindows. Obj,
 * Label, Sprite and Button each make a child object at world coordinates and return the component
 * they add, and Tween and Prefab adjust existing objects. Static fields carry the shared objects
 * between these steps.
 */
using UnityEngine;

/// <summary>
/// Builds the "Main" scene, whose scene file is not part of the scripts: the objects, components, tags, references,
/// prefabs and button wiring that the Main scene's scripts read. Application.LoadLevel("Main") runs Build().
/// Positions are world units: the main camera shows x from -0.5625 to 0.5625 and y from -1 to 1; the UI root scales
/// NGUI's pixels to them.
/// </summary>
public partial class MainScene {
	/// <summary>
	/// Sprite reads this atlas, so BuildBase must run before any sprite or button is made.
	/// </summary>
	public static UIAtlas atlas;
	public static GameObject root, mainCamera, soundObj, optionWindow, rankingWindow;

	/// <summary>
	/// The option and ranking windows are made before BuildWindows, because BuildWindows adds their
	/// close buttons and reads their components.
	/// </summary>
	public static void Build() {
		SoundController sound = BuildBase();
		mainCamera.AddComponent<ScreenShot>();
		sound.soundButton = Button("SoundSwich", root, 0.5f, 0.94f, sound.SoundSwich).gameObject;
		// Overrides the empty sprite name that Button gives every button.
		sound.soundButton.GetComponent<UISprite>().spriteName = "Buttons_Sound";

		// オプション
		optionWindow = Obj("OptionWindow", root, 0f, 0f);
		OptionControoler option = optionWindow.AddComponent<OptionControoler>();
		option.lightEffButton = ButtonLabel(Button("LightEffButton", optionWindow, 0.2f, 0.4f, option.LightEffButton));
		option.HPshowButton = ButtonLabel(Button("AutoFloorButton", optionWindow, 0.2f, 0.2f, option.AutoFloorButton));
		option.newItemOnlyButton = ButtonLabel(Button("NewItemOnlyButton", optionWindow, 0.2f, 0f, option.NewItemOnlyButton));
		option.NotificationButtonLabel = ButtonLabel(Button("NotificationButton", optionWindow, 0.2f, -0.2f, option.NotificationButton));
		option.autoItemSellButton = ButtonLabel(Button("AutoSellButton", optionWindow, 0.2f, -0.4f, option.AutoSellButton));
		optionWindow.SetActive(false);

		// ランキング
		CassleControoler cassle = Obj("Cassle", root, 0f, 0f).AddComponent<CassleControoler>();
		cassle.soundControoler = sound;
		// The ranking window is made a child of the Cassle object. BuildWindows reaches the
		// CassleControoler through this parent.
		rankingWindow = cassle.rankingWindow = Obj("RankingWindow", cassle.gameObject, 0f, 0f);
		LeaderBoardController board = cassle.leaderBoradControoler = rankingWindow.AddComponent<LeaderBoardController>();
		board.leaderboardID = "board-diamonds";
		board.leaderboardID2 = "board-special-dungeon";
		cassle.rankingMedalLabel = Label("RankingMedalLabel", rankingWindow, 0f, 0.5f, "");
		Button("ShowRanking", rankingWindow, 0f, 0.3f, board.ShowRanking);
		Button("PostLine", rankingWindow, -0.25f, 0.1f, board.PostLine);
		Button("PostTwitter", rankingWindow, 0.25f, 0.1f, board.PostTwitter);
		Button("MoreGame", rankingWindow, 0f, -0.1f, board.MoreGame);
		rankingWindow.SetActive(false);

		// ビューポートカメラ(二つの目印に合わせる)
		GameObject viewport = Obj("ViewportCamera", root, 0f, 0f);
		viewport.AddComponent<Camera>();
		UIViewport port = viewport.AddComponent<UIViewport>();
		// The two markers span the full width from y 1 down to 0.1, the upper part of the screen.
		port.topLeft = Obj("ViewportTopLeft", root, -0.5625f, 1f).transform;
		port.bottomRight = Obj("ViewportBottomRight", root, 0.5625f, 0.1f).transform;

		BuildWindows();
		BuildBattle();
		LinkWindows();
	}

	/// <summary>
	/// Main と Event に共通: UI root、このシーンのアトラス、メインカメラ(BGMの音源)とサウンド
	/// </summary>
	public static SoundController BuildBase() {
		root = new GameObject("UI Root");
		// One pixel becomes 2/Screen.height world units. On a 1920-pixel-tall screen, for example,
		// 1920 pixels span 2 units, the y range -1 to 1.
		root.transform.localScale = Vector3.one * (2f / Screen.height);
		atlas = new GameObject("Atlas").AddComponent<UIAtlas>();

		// メインカメラ(BGMの音源)
		mainCamera = Obj("Camera", root, 0f, 0f);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<AudioListener>();
		mainCamera.AddComponent<AudioSource>();

		// サウンド
		soundObj = Obj("SoundController", root, 0f, 0f);
		soundObj.tag = "SoundController";
		soundObj.AddComponent<AudioSource>();
		SoundController sound = soundObj.AddComponent<SoundController>();
		sound.audioSoce = Clips("SE-", 40);
		sound.effectAudioSoce = Clips("EffectSE-", 40);
		sound.mainCamera = mainCamera;
		sound.mainCameraAudio = mainCamera.GetComponent<AudioSource>();
		return sound;
	}

	public static GameObject Obj(string name, GameObject parent, float x, float y) {
		GameObject go = new GameObject(name);
		// Parenting with worldPositionStays false and then setting position means x and y are
		// world coordinates whatever the parent's transform. z is always 0.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.position = new Vector3(x, y, 0f);
		return go;
	}

	public static UILabel Label(string name, GameObject parent, float x, float y, string text) {
		UILabel label = Obj(name, parent, x, y).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static UISprite Sprite(string name, GameObject parent, float x, float y, string spriteName) {
		UISprite sprite = Obj(name, parent, x, y).AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static UIButton Button(string name, GameObject parent, float x, float y, EventDelegate.Callback onClick) {
		UIButton button = Sprite(name, parent, x, y, "").gameObject.AddComponent<UIButton>();
		// Buttons made with a null callback get no click handler.
		if (onClick != null) EventDelegate.Add(button.onClick, onClick);
		return button;
	}

	public static UIProgressBar Bar(string name, GameObject parent, float x, float y) {
		UIProgressBar bar = Sprite(name, parent, x, y, "bar").gameObject.AddComponent<UIProgressBar>();
		return bar;
	}

	/// <summary>
	/// The tween is added disabled, so it does not run when created. Callers set from and to, and
	/// it plays once something enables it.
	/// </summary>
	public static T Tween<T>(GameObject go, float duration) where T : UITweener {
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.enabled = false;
		return tween;
	}

	/// <summary>Makes go a prefab: a template outside the running scene, which Instantiate copies.</summary>
	public static GameObject Prefab(GameObject go) {
		EngineHost.MakePrefab(go);
		return go;
	}

	/// <summary>The label on a button, as its text.</summary>
	static UILabel ButtonLabel(UIButton button) {
		// The label is placed at the button's own world position, so it sits centred on the
		// button.
		return Label(button.name + "Label", button.gameObject, button.transform.position.x, button.transform.position.y, "");
	}

	/// <summary>Placeholder sound effects: the clips are missing, and nothing is played here.</summary>
	static AudioClip[] Clips(string name, int count) {
		var clips = new AudioClip[count];
		// Names run from name + 0 to name + (count - 1), for example "SE-0" to "SE-39".
		for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = name + i };
		return clips;
	}
}
