/*
 * Tweens an object's world position and local scale toward targets over a set time, each on its
 * own, using scaled Time.deltaTime. InitMoveTo and InitScaleTo share one component per object
 * through getMoveTo, so a new call restarts that tween from the object's current value and
 * replaces any running one of the same kind.
 */
using UnityEngine;

/// <summary>
/// Moves or scales an object to a target in scaled time.
/// </summary>
public class com_moveto : MonoBehaviour {

	private Vector3 srcPostion, ttoPostion;
	private float moveSum, moveCount;
	private bool ismove;

	private Vector3 srcScale, ttoScale;
	private float scaleSum, scaleCount;
	private bool isscale;

	public static void InitMoveTo(GameObject obj, Vector3 pos, float time)
	{
		com_moveto com = getMoveTo(obj);
		com.srcPostion = obj.transform.position;
		com.ttoPostion = pos;
		com.moveSum = time;
		com.moveCount = 0;
		com.ismove = true;
	}

	public static void InitScaleTo(GameObject obj, Vector3 scale, float time)
	{
		com_moveto com = getMoveTo(obj);
		com.srcScale = obj.transform.localScale;
		com.ttoScale = scale;
		com.scaleSum = time;
		com.scaleCount = 0;
		com.isscale = true;
	}

	private static com_moveto getMoveTo(GameObject obj)
	{
		com_moveto com = obj.GetComponent<com_moveto>();
		if(!com)
		{
			com = obj.AddComponent<com_moveto>();
		}
		return com;
	}

	// Update is called once per frame
	void Update () {
		if(ismove)
		{
			moveCount += Time.deltaTime;
			// Once the count reaches the time, the target is set exactly; a time of 0 finishes on
			// the first Update without dividing by zero.
			ismove = moveCount < moveSum;
			transform.position = ismove ? Vector3.Lerp(srcPostion, ttoPostion, moveCount/moveSum) : ttoPostion;
		}
		if(isscale)
		{
			scaleCount += Time.deltaTime;
			isscale = scaleCount < scaleSum;
			transform.localScale = isscale ? Vector3.Lerp(srcScale, ttoScale, scaleCount/scaleSum) : ttoScale;
		}
	}
}
