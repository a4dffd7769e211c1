/*
 * Fades a full-screen 1×1 texture of fadeColor through a state machine. The screen stays opaque
 * for one second (0), fades out (1), stays clear for showTime seconds (2), fades back in (3), then
 * finishes (4) and loads levelToLoad when it is not empty. Invoke drives the timed steps, Update
 * drives the fades, and OnGUI redraws the recoloured pixel every frame.
 */
using UnityEngine;

public class FadeScreen : MonoBehaviour {
	
	public Color fadeColor;
	public float fadeTime;
	public float showTime;
	public string levelToLoad;
	
	private int state;
	private float elapsedTime;
	private Texture2D pixel;
	float alpha;

	public virtual void Start () {
		alpha = 1;
		pixel = new Texture2D (1, 1);
		CreatePixel ();
		state = 0;
		Invoke ("SetState1", 1);
	}// end Start
	
	void SetState1() {
		state = 1;
	}// end SetState1
	
	void SetState3() {
		state = 3;
	}// end SetState3
	
	void CreatePixel() {
		// The texture is rewritten after every alpha change, because OnGUI only draws whatever
		// colour the pixel currently holds.
		pixel.SetPixel (0, 0, new Color (fadeColor.r, fadeColor.g, fadeColor.b, alpha));
		pixel.Apply ();		
	}// end Create Pixel
	
	public virtual void Update () {
		if (state == 1) {
			// Lerp by Time.deltaTime * fadeTime approaches 0 exponentially and never reaches it,
			// hence the 0.01 cutoff. With fadeTime 2 and 0.02 s frames, alpha drops 4% per frame
			// (1, 0.96, 0.9216) and passes 0.01 after about 113 frames.
			alpha = Mathf.Lerp (alpha, 0, Time.deltaTime * fadeTime);
			CreatePixel ();
			if (alpha <= 0.01f) {
				alpha = 0;
				CreatePixel ();
				state = 2;
				Invoke ("SetState3", showTime);
			}
		} else if (state == 3) {
			alpha = Mathf.Lerp (alpha, 1, Time.deltaTime * fadeTime);
			CreatePixel ();
			if (alpha >= 0.99f) {
				alpha = 1;
				CreatePixel ();
				state = 4;
				if (levelToLoad != string.Empty) {
					Application.LoadLevel (levelToLoad);
				}
			}
		}
	}// end Update
	
	public virtual void OnGUI() {
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), pixel, ScaleMode.StretchToFill);
	}// end OnGUI
}
