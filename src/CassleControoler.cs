/*
 * Shows the ranking window with the stored total diamond count and, when a "Sinin" key exists in
 * PlayerPrefs, posts that count as a score; closing is refused while GlobalParam.WindowOpenFlg is
 * set.
 */
using UnityEngine;

public class CassleControoler : MonoBehaviour
{
		
		public UILabel text;
		private bool clickFlg = false;
		private float stanbyAddTime;
		private float seanAddTime;
		private bool textWaintFlg = false;
		public GameObject pointer;
		public SoundController soundControoler;

		public GameObject rankingWindow;
		
		public LeaderBoardController leaderBoradControoler;
		
		public UILabel rankingMedalLabel;

	public void OpenRankingWindow(){
			rankingWindow.SetActive(true);
			// Language 0 gets a counter suffix after the number; any other language shows the bare
			// number.
			if(GlobalParam.langage == 0){
				rankingMedalLabel.text = PlayerPrefs.GetInt("TotalDaiya").ToString() + "個";
			}else{
				rankingMedalLabel.text = PlayerPrefs.GetInt("TotalDaiya").ToString();
			}
			int _medal = PlayerPrefs.GetInt("TotalDaiya");
		
		if(PlayerPrefs.HasKey("Sinin")){
			leaderBoradControoler.ScorePost (_medal);
		}
			
	}
	
	public void CloseRankingWindow(){
				if(!GlobalParam.WindowOpenFlg){
			rankingWindow.SetActive(false);
		}
	}

}
