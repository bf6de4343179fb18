using UnityEngine;

/// <summary>
/// Unity component for the leaderboard, sign-in, store page and social posting buttons. Shown code
/// only reads the leaderboard IDs and post strings; the label fields and tmpTime are not read here.
/// </summary>
public class LeaderBoardController : MonoBehaviour {
	public string decideLabel;
	public string cancelLabel;
	public string closeLabel;
	public string leaderboardID;
	public string leaderboardID2;
	private string tmpTime;
	private string postTextJp = " 魔王目指して進撃開始！【進撃の勇者】　獲得したダイヤの数： ";
	private string postTextEn = "An easy-to-play and authentic dungeon quest RPG [Tap Dungeon RPG]  Number of diamond you have acquired:";
	private string postHushJP = " #進撃の勇者 ";
	private string postHushEN = " #TapDungeonRPG ";
	private string postURL = "https://www.dungeon-game.example/ja/";
	private string postURLEn = "https://www.dungeon-game.example/en/";
	private string androidMoreGameURL = "https://play.google.com/store/apps/developer?id=Example+Developer";



	void Start () {
	
	}
	/*ランキングを表示*/
	public void ShowRanking(){
		// Before sign-in, tapping the ranking button signs in and does not open the leaderboard; a
		// second tap is needed to open it. A sign-in that failed or was cancelled is tried again.
		if(GlobalParam.singInFlg && SA_Singleton<GooglePlayConnection>.instance.IsConnected){
			// A ClearSPDungeonID of 100 or more opens the list of all leaderboards, because a
			// second board is posted from then on. Below that, only the main board is shown.
			if(PlayerPrefs.GetInt("ClearSPDungeonID") >= 100){
				SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
			}else{
				SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(leaderboardID);
			}
		}else{
			/*サインイン処理*/
			GoogleSignIn();
		}
	}
	
	public void ScorePost(int bestScore){
		if(GlobalParam.singInFlg && SA_Singleton<GooglePlayConnection>.instance.IsConnected){
			if(PlayerPrefs.GetInt("ClearSPDungeonID") >= 100){
				// The second board takes the ClearSPDungeonID value itself as its score, and only
				// once it reaches 100.
				SA_Singleton<GooglePlayManager>.Instance.submitScoreById(leaderboardID2, PlayerPrefs.GetInt("ClearSPDungeonID"));
			}
			// The best score always goes to the main board, whether or not the second board was
			// also posted.
			SA_Singleton<GooglePlayManager>.Instance.submitScoreById(leaderboardID, bestScore);
		}
	}
	
	private void GoogleSignIn(){
		SA_Singleton<GooglePlayConnection>.instance.connect();
		// The "Sinin" key is written only once and is never reset here; it records that sign-in
		// has been started at least once.
		if(!PlayerPrefs.HasKey("Sinin")){
			PlayerPrefs.SetInt("Sinin",1);
			PlayerPrefs.Save();
		}
		// The flag is set right after connect() is requested, without waiting for the connection
		// result, so ShowRanking and ScorePost also ask whether the connection stands.
		GlobalParam.singInFlg = true;
	}
	
	public void MoreGame(){
		Application.OpenURL(androidMoreGameURL);
	}
	
	
	public void PostLine(){
		string tmpMessage = string.Empty;
		// Language 0 is Japanese; every other value gets the English text and URL.
		if(GlobalParam.langage == 0){
			/*Lineへ遷移*/
			tmpMessage = postTextJp + PlayerPrefs.GetInt("TotalDaiya").ToString() +"個"+ postHushJP;
			SocialConector.PostMessage(SocialConector.ServiceType.LINE,tmpMessage,postURL);
		}else{
			// The Japanese text adds the counter word "個" after the number; the English text puts
			// the number straight after the colon.
			tmpMessage = postTextEn + PlayerPrefs.GetInt("TotalDaiya") + postHushEN;
			SocialConector.PostMessage(SocialConector.ServiceType.LINE,tmpMessage,postURLEn);
		}
	}
	
	public void PostTwitter(){
		
		string tmpMessage = string.Empty;
		if(GlobalParam.langage == 0){
			tmpMessage = postTextJp + PlayerPrefs.GetInt("TotalDaiya").ToString() +"個"+ postHushJP;
			SocialConector.PostMessage(SocialConector.ServiceType.TWITTER,tmpMessage,postURL);
		}else{
			tmpMessage = postTextEn + PlayerPrefs.GetInt("TotalDaiya") + postHushEN;
			SocialConector.PostMessage(SocialConector.ServiceType.TWITTER,tmpMessage,postURLEn);
		}
	}
}
