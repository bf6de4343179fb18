using UnityEngine;

/// <summary>
/// Animates a coin that pops out, spins and then vanishes with a sound. Start sets a random facing,
/// a one-turn spin and an upward push. GetGolgType sizes the coin by type and schedules CoinDestroy
/// 0.55 s later.
/// </summary>
public class GoldCoin : MonoBehaviour {
	private int goldType;
	private int goldNum;
	public SoundController soundController;
	
	// Use this for initialization
	void Start () {
		// Uses the integer overload, so the angle is a whole number from -180 to 179.
		float randY = Random.Range(-180,180);

		Quaternion rot = Quaternion.Euler(0,randY,0);
		
		this.gameObject.transform.rotation = rot;
		
		GetComponent<TweenRotation> ().SetStartToCurrentValue ();
		
		// The end angle is one full turn below the start, so the tween spins exactly once.
		GetComponent<TweenRotation> ().to = new Vector3 (0 ,GetComponent<TweenRotation> ().from.y - 360f, 0);
		
		this.gameObject.transform.position = new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y, 0);
		
		float randX = Random.Range(-0.55f,0.55f);
		
		// Upward speed is always 1; only the sideways drift varies.
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (randX, 1);
	}
	private void GetGolgType(int _goldType) {
		goldType = _goldType;
		switch (goldType) {
		case 1:
			// Scales relative to the current scale, so a second call compounds. Type 3 ends at 0.3
			// of the prefab size with goldNum 10.
			this.gameObject.transform.localScale *= 0.1f;
			goldNum = 1;
			break;
		case 2:
			this.gameObject.transform.localScale *= 0.2f;
			goldNum = 5;
			break;
		case 3:
			this.gameObject.transform.localScale *= 0.3f;
			goldNum = 10;
			break;
		case 4:
			this.gameObject.transform.localScale *= 0.4f;
			goldNum = 25;
			break;
		case 5:
			this.gameObject.transform.localScale *= 0.5f;
			goldNum = 50;
			break;
		case 6:
			this.gameObject.transform.localScale *= 0.6f;
			goldNum = 100;
			break;
		case 7:
			this.gameObject.transform.localScale *= 0.7f;
			goldNum = 250;
			break;
		case 8:
			this.gameObject.transform.localScale *= 0.8f;
			goldNum = 500;
			break;
		case 9:
			this.gameObject.transform.localScale *= 0.9f;
			goldNum = 1000;
			break;
		case 10:
			this.gameObject.transform.localScale *= 1.0f;
			goldNum = 2500;
			break;
		case 11:
			this.gameObject.transform.localScale *= 1.1f;
			goldNum = 5000;
			break;
		// Any type outside 1–11, including 0 or negatives, gets the largest size and value.
		default:
			this.gameObject.transform.localScale *= 1.2f;
			goldNum = 10000;
			break;
		}
		Invoke ("CoinDestroy", 0.55f);
	}

	private void CoinDestroy(){
		// soundController must be assigned before this timer fires.
		soundController.SoundPlay(11);
		Destroy (this.gameObject);
	}
}
