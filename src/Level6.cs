/*
 * Gives the level 25 hearts and sends two dagger wrappers around the same closed four-corner loop
 * in local space. The corners are top (0, 32), right (23.3, 8.6), bottom (0, -14.7) and left
 * (-23.3, 8.6). Each lap takes 12 seconds at linear speed and loops forever. SetLookAt(0f) turns
 * each dagger to face ahead along the path.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level6 : MonoBehaviour
{
	Vector3[] waypoints;
	private List<Tween> tweens;
	private GameObject BasicHeart;

	private GameObject wrapper;

	void Start()
	{
		GameObject.Find("Main").GetComponent<Main>().totalHearts = 25;
		waypoints = new Vector3[4];
		waypoints[0] = new Vector3(0, 10 * 3.2f, -10);
		waypoints[1] = new Vector3(10 * 2.33f, 10 * 0.86f, -10);
		waypoints[2] = new Vector3(0, -10 * 1.47f, -10);
		waypoints[3] = new Vector3(-10 * 2.33f, 10 * 0.86f, -10);

		GameObject daggerWrap = transform.Find("Dagger Wrap 1").gameObject;
		// The wrapper is switched on here in case it starts inactive in the scene.
		daggerWrap.SetActive(true);
		float tweenTime = 12;
		daggerWrap.transform.DOLocalPath(waypoints, tweenTime, PathType.Linear, PathMode.TopDown2D, 0).SetOptions(true, AxisConstraint.None, AxisConstraint.None).SetEase(Ease.Linear).SetLoops(-1).SetLookAt(0f);

		daggerWrap = transform.Find("Dagger Wrap 2").gameObject;
		waypoints = new Vector3[4];
		// The second wrapper uses the same corners in the same cyclic order but starts two corners
		// later. It therefore starts at the bottom, opposite the first wrapper, and keeps that
		// spacing as they circle.
		waypoints[0] = new Vector3(0, -10 * 1.47f, -10);
		waypoints[1] = new Vector3(-10 * 2.33f, 10 * 0.86f, -10);
		waypoints[2] = new Vector3(0, 10 * 3.2f, -10);
		waypoints[3] = new Vector3(10 * 2.33f, 10 * 0.86f, -10);
		daggerWrap.transform.DOLocalPath(waypoints, tweenTime, PathType.Linear, PathMode.TopDown2D, 0).SetOptions(true, AxisConstraint.None, AxisConstraint.None).SetEase(Ease.Linear).SetLoops(-1).SetLookAt(0f);
	}

	private void DelayedInit()
	{
	}

	private void ShowLevel()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}
}
