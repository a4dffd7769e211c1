// Stand-in for the EZ GUI plug-in's sprites and button (SpriteText, PackedSprite, UIButton): nothing is drawn.
// A scene's button calls a script's method; host/'s `tap` command does that, and `look` prints a SpriteText's text.
using UnityEngine;

public class SpriteText : MonoBehaviour {
	public string Text { get; set; }
}

public class PackedSprite : MonoBehaviour {
}

public class UIButton : MonoBehaviour {
}
