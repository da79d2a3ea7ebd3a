/*
 * Works like a looping-path intro. Twelve objects alternate between hearts and daggers, so 6 of
 * each, which matches the heart total of 6. They are staggered around a closed octagonal path
 * inside the hidden Wrapper. Start sets up the path and schedules both the slowdown and the reveal
 * at tweenTime. SetupHeart adds each delayed path tween to the shared tweens list, and
 * SlowDownTweens later cuts every listed tween to a tenth of its speed. ShowLevel moves the
 * wrapper to (-10, 0, 0) before showing it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level5 : MonoBehaviour
{
	Vector3[] waypoints;
	private List<Tween> tweens;
	private GameObject BasicHeart;

	private GameObject wrapper;

	void Start()
	{
		GameObject.Find("Main").GetComponent<Main>().totalHearts = 6;
		BasicHeart = Resources.Load("Prefabs/BasicHeart") as GameObject;
		GameObject dagger = Resources.Load("Prefabs/Dagger") as GameObject;

		wrapper = transform.Find("Wrapper").gameObject;
		wrapper.SetActive(false);

		tweens = new List<Tween>();
		GameObject containerObject = new GameObject();
		containerObject.transform.SetParent(wrapper.transform);
		containerObject.transform.position = new Vector3(0, 10, 0);

		Vector3 scaler = new Vector3(3, 3, 1);
		waypoints = new Vector3[8];
		// The eight points are the corners of an octagon of radius 5 centred on (5, 5).
		// Subtracting the first corner (1.46, 1.46) puts the path's start at the origin. The
		// scaler triples x and y but keeps z at -10. For example, point 3 becomes ((5 - 1.46)·3,
		// (10 - 1.46)·3) = (10.62, 25.62).
		waypoints[0] = Vector3.Scale(new Vector3(1.46f, 1.46f, -10) - new Vector3(1.46f, 1.46f, 0), scaler);
		waypoints[1] = Vector3.Scale(new Vector3(0, 5f, -10) - new Vector3(1.46f, 1.46f, 0), scaler);
		waypoints[2] = Vector3.Scale(new Vector3(1.46f, 8.54f, -10) - new Vector3(1.46f, 1.46f, 0), scaler);
		waypoints[3] = Vector3.Scale(new Vector3(5f, 10f, -10) - new Vector3(1.46f, 1.46f, 0), scaler);
		waypoints[4] = Vector3.Scale(new Vector3(8.54f, 8.54f, -10) - new Vector3(1.46f, 1.46f, 0), scaler);
		waypoints[5] = Vector3.Scale(new Vector3(10f, 5f, -10) - new Vector3(1.46f, 1.46f, 0), scaler);
		waypoints[6] = Vector3.Scale(new Vector3(8.54f, 1.46f, -10) - new Vector3(1.46f, 1.46f, 0), scaler);
		waypoints[7] = Vector3.Scale(new Vector3(5f, 0, -10) - new Vector3(1.46f, 1.46f, 0), scaler);

		int count = 12;
		float tweenTime = 1.5f;

		for (int i = 0; i < count; i++)
		{
			float delay = tweenTime / count * i;
			GameObject heart;
			// Even indices get hearts and odd indices get daggers, so the two alternate around the
			// loop. Daggers use a smaller scale.
			if (i % 2 == 0)
			{
				heart = Instantiate(BasicHeart, containerObject.transform);
				heart.transform.localScale = new Vector3(2f, 2f, 2f);
			}
			else
			{
				heart = Instantiate(dagger, containerObject.transform);
				heart.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

			}



			// Each object, heart or dagger, gets the same delayed path setup, 0.125 s apart.
			StartCoroutine(SetupHeart(heart, delay, tweenTime));
		}

		// The last delay of 1.375 s comes before this 1.5 s wait, so all 12 tweens are in the list
		// when they are slowed.
		StartCoroutine(SlowDownTweens(tweenTime, 0.1f));
		Invoke("ShowLevel", tweenTime);
	}

	private void ShowLevel()
	{
		// The wrapper is moved before SetActive, so it appears straight away at its new position.
		wrapper.transform.position = new Vector3(-10, 0, 0);
		wrapper.SetActive(true);
	}

	// Update is called once per frame
	void Update()
	{

	}

	IEnumerator SetupHeart(GameObject heart, float time, float tweenTime)
	{
		yield return new WaitForSeconds(time);

		Tween tween = heart.transform.DOLocalPath(waypoints, tweenTime, PathType.Linear, PathMode.Full3D, 0).SetOptions(true, AxisConstraint.None, AxisConstraint.None).SetEase(Ease.Linear).SetLoops(-1);
		tweens.Add(tween);
	}

	IEnumerator SlowDownTweens(float time, float timeScale)
	{
		yield return new WaitForSeconds(time);

		foreach (var tween in tweens)
		{
			tween.timeScale = timeScale;
		}
	}
}
