/*
 * Scrolls the material's main texture diagonally by 0.002 each physics step.
 */
using UnityEngine;

public class WalkableBG : MonoBehaviour
{
	void FixedUpdate ()
	{
		renderer.material.mainTextureOffset -= new Vector2 (0.002f, 0.002f);
	}
}
