using UnityEngine;

/// <summary>
/// Shows a defeated enemy's sprite at triple its atlas size and plays its scale tween from the
/// start. One second later it deactivates the object rather than destroying it.
/// </summary>
public class DeadEnemy : MonoBehaviour {
	public UIAtlas atlas;

	public GameObject linkSprite;

	private int EnemyID;
	void ChoiceSprite (int _EnemyID) {
		EnemyID = _EnemyID;
		string monstar = "monster_" + EnemyID.ToString();
		// The sprite named "monster_" plus the ID must exist in atlas.
		int height = atlas.GetSprite (monstar).height;
		int width = atlas.GetSprite (monstar).width;
		gameObject.GetComponent<UISprite>().spriteName = monstar;
		gameObject.GetComponent<UISprite>().height = height * 3;
		gameObject.GetComponent<UISprite>().width = width * 3;
		Invoke ("HideEnemy", 1f);
		//enemyインスタンス
		gameObject.GetComponent<TweenScale>().enabled = true;
		gameObject.GetComponent<TweenScale>().ResetToBeginning ();
		gameObject.GetComponent<TweenScale>().PlayForward ();
	}

	void HideEnemy() {
		gameObject.SetActive (false);
	}
}
