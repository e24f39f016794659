// Stand-in for NGUI, the UI kit, which can't be had here: there is no screen, so its widgets
// only hold what they would draw, and the start prints it.
using UnityEngine;

public class UILabel : Component {
	public string text = "";
}

public class UISlicedSprite : Component {
	public string spriteName = "";
	public Color32 color = new Color32(255, 255, 255, 255);
}

public class UIFilledSprite : Component {
	public float fillAmount = 1;
}
