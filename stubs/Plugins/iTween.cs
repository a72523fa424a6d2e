// Stand-in for the iTween plug-in: MoveTo and ScaleTo move or scale an object to a target over some seconds,
// as a small behaviour that the frames advance.
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool scale;
	Vector3 from, to;
	float duration, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time) { Add(target, false, position, time); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Add(target, true, scale, time); }

	static void Add(GameObject target, bool scale, Vector3 to, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.scale = scale;
		tween.from = scale ? target.transform.localScale : target.transform.position;
		tween.to = to;
		tween.duration = time;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		Vector3 now = from + (to - from) * t;
		if (scale) transform.localScale = now; else transform.position = now;
		if (t >= 1) Destroy(this);
	}
}
