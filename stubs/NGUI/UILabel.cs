// Stand-in for the NGUI UI kit's UILabel: keeps its text (with NGUI's [rrggbb]...[-] colour tags) and gradient; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget {
	public string text = "";
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
}
