// Stand-in for the iTween plug-in: RotateTo turns a transform to the given angles over "time" seconds (one by
// default, at once for zero).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from, to;
	float time, elapsed;

	public static void RotateTo(GameObject target, Hashtable args) {
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.eulerAngles;
		tween.to = (Vector3)args["rotation"];
		tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.elapsed = 0;
		if (tween.time <= 0)
			target.transform.eulerAngles = tween.to;
	}// end RotateTo

	void Update() {
		if (elapsed < time) {
			elapsed += Time.deltaTime;
			transform.eulerAngles = Vector3.Lerp(from, to, elapsed / time);
		}
	}// end Update
}
