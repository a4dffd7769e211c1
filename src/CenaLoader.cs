using UnityEngine;

/// <summary>
/// Loads the named scene as soon as this object starts.
/// </summary>
public class CenaLoader : MonoBehaviour
{
	public string sceneToLoad;
	// Use this for initialization
	void Start ()
	{
		Application.LoadLevel (sceneToLoad);
	}
}
