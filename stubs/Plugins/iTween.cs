using System.Collections;
using UnityEngine;

// Stand-in for the iTween tween library: MoveTo and RotateTo add this component to the object, which
// moves or turns it linearly in scaled time until it arrives; a new MoveTo replaces a running one.
public class iTween : MonoBehaviour
{
	Vector3 moveFrom, moveTo, turnFrom, turnTo;
	float moveTime, moveElapsed, turnTime, turnElapsed;
	bool moving, turning;

	static iTween On(GameObject target) => target.GetComponent<iTween>() ?? target.AddComponent<iTween>();

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = On(target);
		tween.moveFrom = target.transform.position;
		tween.moveTo = position;
		tween.moveTime = time;
		tween.moveElapsed = 0;
		tween.moving = true;
	}

	// Keys x, y, z (a missing one keeps the current value) and speed in units a second.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 from = target.transform.position;
		Vector3 to = new Vector3(Value(args, "x", from.x), Value(args, "y", from.y), Value(args, "z", from.z));
		MoveTo(target, to, Vector3.Distance(from, to) / Value(args, "speed", 1));
	}

	// Keys rotation (Euler angles, turned through without wrapping) and speed in degrees a second.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		iTween tween = On(target);
		tween.turnFrom = target.transform.eulerAngles;
		tween.turnTo = (Vector3)args["rotation"];
		Vector3 d = tween.turnTo - tween.turnFrom;
		tween.turnTime = System.Math.Max(System.Math.Max(System.Math.Abs(d.x), System.Math.Abs(d.y)), System.Math.Abs(d.z)) / Value(args, "speed", 1);
		tween.turnElapsed = 0;
		tween.turning = true;
	}

	static float Value(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;

	public void Update()
	{
		if (moving)
		{
			moveElapsed += Time.deltaTime;
			transform.position = Vector3.Lerp(moveFrom, moveTo, moveTime > 0 ? moveElapsed / moveTime : 1);
			moving = moveElapsed < moveTime;
		}
		if (turning)
		{
			turnElapsed += Time.deltaTime;
			transform.rotation = Quaternion.Euler(Vector3.Lerp(turnFrom, turnTo, turnTime > 0 ? turnElapsed / turnTime : 1));
			turning = turnElapsed < turnTime;
		}
	}
}
