// Stand-in for the NGUI UI kit's UIRect and UIWidget: a widget keeps its colour, size, depth and pivot; nothing is drawn.
using UnityEngine;

/// <summary>
/// NGUIのUIRect。UIWidgetとUIPanelのアルファ
/// </summary>
public abstract class UIRect : MonoBehaviour {
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect {
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth = 0;
	Pivot mPivot = Pivot.Center;

	public override float alpha { get { return color.a; } set { color.a = value; } }

	/// <summary>
	/// ピボットを変えても画面上の位置は変わらない（左下の角を固定してlocalPositionをずらす）
	/// </summary>
	public Pivot pivot {
		get { return mPivot; }
		set {
			int before = (int)mPivot, after = (int)value;
			Vector3 s = transform.localScale;
			transform.localPosition += new Vector3((after % 3 - before % 3) * 0.5f * width * s.x, (before / 3 - after / 3) * 0.5f * height * s.y, 0f);
			mPivot = value;
		}
	}
}
