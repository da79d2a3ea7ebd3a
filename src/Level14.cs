/*
 * Sets up a level with 8 hearts and two timed waves of dagger motion. Start sets the heart total
 * and schedules SendDaggersFirst after half a second. SendDaggersFirst sends three dagger wrappers
 * down zigzag paths, then schedules SendDaggers2 for when the two four-second paths finish.
 * SendDaggers2 sets two more daggers swinging back and forth with no end. The waypoints array is
 * rebuilt for each path, so every tween gets its own array.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level14 : MonoBehaviour
{
	Vector3[] waypoints;
	private List<Tween> tweens;
	private GameObject BasicHeart;

	private GameObject wrapper;
	private bool firstTime = false;

	private float w;

	private void Start()
	{
		w = 4;
		GameObject.Find("Main").GetComponent<Main>().totalHearts = 8;
		// Invoke looks the method up by its string name, so renaming SendDaggersFirst breaks this
		// call without a compile error.
		Invoke("SendDaggersFirst", 0.5f);
	}

	private void SendDaggersFirst()
	{
		// This local w has the same value as the field set in Start, and it is the one the paths
		// below use.
		float w = 4;

		// The centre path has 11 points that descend 5 units per step. From y = -10 the x value
		// swings between -4 and 4, and the last two points share x = 4, so the path ends with a
		// straight drop to y = -50.
		waypoints = new Vector3[11];
		waypoints[0] = new Vector3(0, 0, -10);
		waypoints[1] = new Vector3(0, -5, -10);
		waypoints[2] = new Vector3(-w, -10, -10);
		waypoints[3] = new Vector3(w, -15, -10);
		waypoints[4] = new Vector3(-w, -20, -10);
		waypoints[5] = new Vector3(w, -25, -10);
		waypoints[6] = new Vector3(-w, -30, -10);
		waypoints[7] = new Vector3(w, -35, -10);
		waypoints[8] = new Vector3(-w, -40, -10);
		waypoints[9] = new Vector3(w, -45, -10);
		waypoints[10] = new Vector3(w, -50, -10);

		GameObject dagger2 = transform.Find("Dagger Wrap 3").gameObject;
		float tweenTime = 6;
		// The path is in local space, uses Catmull-Rom smoothing with 10 samples per segment, and
		// is left open. The linear ease keeps the speed even over the 6 seconds.
		dagger2.transform.DOLocalPath(waypoints, tweenTime, PathType.CatmullRom, PathMode.Full3D, 10).SetOptions(false, AxisConstraint.None, AxisConstraint.None).SetEase(Ease.Linear);

		waypoints = new Vector3[6];
		// The left column zigzags around x = -14, stepping 10 units down per point: x goes -14,
		// -10, -18, -10, -18, -18.
		waypoints[0] = new Vector3(0 - 14, 0, -10);
		waypoints[1] = new Vector3(0 + w- 14, -10, -10);
		waypoints[2] = new Vector3(0 - w- 14, -20, -10);
		waypoints[3] = new Vector3(0 + w- 14, -30, -10);
		waypoints[4] = new Vector3(0 - w- 14, -40, -10);
		waypoints[5] = new Vector3(0 - w- 14, -50, -10);

		dagger2 = transform.Find("Dagger Wrap 2").gameObject;
		tweenTime = 4;
		dagger2.transform.DOLocalPath(waypoints, tweenTime, PathType.CatmullRom, PathMode.Full3D, 10).SetOptions(false, AxisConstraint.None, AxisConstraint.None).SetEase(Ease.Linear);

		waypoints = new Vector3[6];
		// This mirrors the left path around x = 14, with x going 14, 10, 18, 10, 18, 18.
		waypoints[0] = new Vector3(0 + 14, 0, -10);
		waypoints[1] = new Vector3(0 - w+ 14, -10, -10);
		waypoints[2] = new Vector3(0 + w+ 14, -20, -10);
		waypoints[3] = new Vector3(0 - w+ 14, -30, -10);
		waypoints[4] = new Vector3(0 + w+ 14, -40, -10);
		waypoints[5] = new Vector3(0 + w+ 14, -50, -10);

		dagger2 = transform.Find("Dagger Wrap 1").gameObject;
		tweenTime = 4;
		dagger2.transform.DOLocalPath(waypoints, tweenTime, PathType.CatmullRom, PathMode.Full3D, 10).SetOptions(false, AxisConstraint.None, AxisConstraint.None).SetEase(Ease.Linear);

		// tweenTime is 4 at this point, so the second wave starts as wrappers 1 and 2 finish,
		// while wrapper 3 still has 2 of its 6 seconds left.
		Invoke("SendDaggers2", tweenTime);
	}

	private void SendDaggers2()
	{
		GameObject dagger2 = transform.Find("Dagger Wrap 5").gameObject;
		// DOMove targets world coordinates. With -1 loops and Yoyo, the dagger travels to (8, -5)
		// over 3 seconds, comes back, and repeats for as long as the tween lives.
		dagger2.transform.DOMove(new Vector3(8, -5, -10), 3).SetLoops(-1, LoopType.Yoyo);

		dagger2 = transform.Find("Dagger Wrap 4").gameObject;
		dagger2.transform.DOMove(new Vector3(-8, -5, -10), 3).SetLoops(-1, LoopType.Yoyo);

	}
	// Update is called once per frame
	void Update()
	{

	}
}
