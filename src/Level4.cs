/*
 * Builds a 12-heart level. Hearts loop around a shared rectangular path, and the rest of the level
 * appears only after an intro. Start hides the Wrapper child, sets two daggers swinging, and
 * spawns the hearts. It staggers their path tweens with the SetupHeart coroutine. After the intro
 * time, SlowDownTweens slows every collected tween and ShowLevel reveals the wrapper. The tweens
 * list is shared: SetupHeart fills it and SlowDownTweens reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level4 : MonoBehaviour
{
	Vector3[] waypoints;
	private List<Tween> tweens;
	private GameObject BasicHeart;

	private GameObject wrapper;

	void Start()
	{
		Debug.Log("start");
		GameObject.Find("Main").GetComponent<Main>().totalHearts = 12;
		BasicHeart = Resources.Load("Prefabs/BasicHeart") as GameObject;

		wrapper = transform.Find("Wrapper").gameObject;
		// The wrapper stays hidden until ShowLevel runs, tweenTime seconds from now.
		wrapper.SetActive(false);
		//daggers
		Transform dagger = transform.Find("Wrapper/Dagger (1)");
		dagger.DOLocalMoveX(20, 3).SetLoops(-1, LoopType.Yoyo);
		dagger = transform.Find("Wrapper/Dagger (2)");
		dagger.DOLocalMoveX(-20, 3).SetLoops(-1, LoopType.Yoyo);

		//end of daggers
		tweens = new List<Tween>();
		// The container is parented first, so setting its world position to (0, 10, 0) also
		// depends on where the wrapper sits.
		GameObject containerObject = new GameObject();
		containerObject.transform.SetParent(wrapper.transform);
		containerObject.transform.position = new Vector3(0, 10, 0);

		// The hearts follow a closed rectangle. From the origin the path goes to x = 30, rises 5,
		// crosses to x = -30, drops back, and then returns to the start.
		waypoints = new Vector3[5];
		waypoints[0] = new Vector3(0, 0, -10);
		waypoints[1] = new Vector3(30, 0, -10);
		waypoints[2] = new Vector3(30, 5, -10);
		waypoints[3] = new Vector3(-30, 5, -10);
		waypoints[4] = new Vector3(-30, 0, -10);

		int count = 12;
		float tweenTime = 1.5f;

		for (int i = 0; i < count; i++)
		{
			// The hearts start 1.5 / 12 = 0.125 s apart. Heart 11 waits 1.375 s, which spaces the
			// 12 hearts evenly around one lap.
			float delay = tweenTime / count * i;
			GameObject heart = Instantiate(BasicHeart, containerObject.transform);
			heart.transform.localScale = new Vector3(2f, 2f, 2f);
			StartCoroutine(SetupHeart(heart, delay, tweenTime));
		}

		// The longest heart delay (1.375 s) is shorter than this 1.5 s wait, so every tween is
		// already in the list when the slowdown runs. At timeScale 0.1 a lap then takes 15 s.
		StartCoroutine(SlowDownTweens(tweenTime, 0.1f));
		Invoke("ShowLevel", tweenTime);
	}

	private void ShowLevel()
	{
		wrapper.SetActive(true);
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// The coroutine waits for the heart's delay and then starts its endless path tween. It stores
	/// the tween so SlowDownTweens can reach it.
	/// </summary>
	IEnumerator SetupHeart(GameObject heart, float time, float tweenTime)
	{
		yield return new WaitForSeconds(time);

		// SetOptions(true) closes the path, so each loop ends back at the first waypoint with no
		// jump.
		Tween tween = heart.transform.DOLocalPath(waypoints, tweenTime, PathType.Linear, PathMode.Full3D, 0).SetOptions(true, AxisConstraint.None, AxisConstraint.None).SetEase(Ease.Linear).SetLoops(-1);
		tweens.Add(tween);
	}

	/// <summary>
	/// Sets timeScale on each stored tween, which slows only these tweens and not others.
	/// </summary>
	IEnumerator SlowDownTweens(float time, float timeScale)
	{
		yield return new WaitForSeconds(time);

		foreach (var tween in tweens)
		{
			tween.timeScale = timeScale;
		}
	}
}
