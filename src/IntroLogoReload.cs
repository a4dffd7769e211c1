/*
 * Adds a centred logo under FadeScreen's overlay, scaled against a 480-pixel-wide reference
 * screen.
 */
using UnityEngine;

public class IntroLogoReload : FadeScreen {
	public Texture logoReload;
	private Rect rectDraw;
	private float scale;
	
	public override void Start () {
		base.Start ();
		scale = Screen.width / 480f;
		// On a 960-wide screen the scale is 2, so a 200×100 logo is drawn 400×200 at x =
		// (960-400)/2 = 280, centred vertically the same way.
		rectDraw = new Rect ((Screen.width - logoReload.width * scale) / 2, (Screen.height - logoReload.height * scale) / 2, logoReload.width * scale, logoReload.height * scale);
	}// end Start
	
	public override void Update () {
		base.Update ();
	}// end Update
	
	public override void OnGUI() {
		// The logo is drawn first, so the fade overlay drawn by base.OnGUI covers it.
		GUI.DrawTexture (rectDraw, logoReload);
		base.OnGUI ();
	}// end OnGUI
}
