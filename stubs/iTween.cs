// Stand-in for iTween, the tween library, which can't be had here: nothing is animated, so a
// tween sets the object's end position or scale at once.
using UnityEngine;

public class iTween {
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		target.transform.position = position;
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		target.transform.localScale = scale;
	}
}
