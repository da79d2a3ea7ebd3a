/*
 * Gives the level 12 hearts and starts ten dagger wrappers shuttling forever between their scene
 * positions and fixed world targets. Wrappers 1 to 5 head to x = 14 and wrappers 6 to 10 head to x
 * = -14. Both columns use the same five heights, 5 units apart from -4.3 to 15.7. Every tween
 * lasts 4 seconds, is linear, and runs with infinite yoyo loops, so each pair at the same height
 * stays in step.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level15 : MonoBehaviour
{
	Vector3[] waypoints;
	private List<Tween> tweens;
	private GameObject BasicHeart;

	private GameObject wrapper;
	private bool firstTime = false;

	private float w;

	void Start()
	{
		GameObject.Find("Main").GetComponent<Main>().totalHearts = 12;
 
		// Each transform.Find name must match a child in the scene. If one is missing, .gameObject
		// throws and the rest of Start does not run.
		GameObject dagger2 = transform.Find("Dagger Wrap 1").gameObject;
		float tweenTime = 4;
		// The target is an absolute world position, so the travel distance depends on where the
		// wrapper starts in the scene.
		dagger2.transform.DOMove(new Vector3(14, -4.3f, -10), tweenTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

		dagger2 = transform.Find("Dagger Wrap 2").gameObject;
		dagger2.transform.DOMove(new Vector3(14, 0.7f, -10), tweenTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

		dagger2 = transform.Find("Dagger Wrap 3").gameObject;
		dagger2.transform.DOMove(new Vector3(14, 5.7f, -10), tweenTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

		dagger2 = transform.Find("Dagger Wrap 4").gameObject;
		dagger2.transform.DOMove(new Vector3(14, 10.7f, -10), tweenTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

		dagger2 = transform.Find("Dagger Wrap 5").gameObject;
		dagger2.transform.DOMove(new Vector3(14, 15.7f, -10), tweenTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

		dagger2 = transform.Find("Dagger Wrap 6").gameObject;
		// The left column uses the same heights as wrappers 1 to 5, mirrored to x = -14.
		dagger2.transform.DOMove(new Vector3(-14, -4.3f, -10), tweenTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
		dagger2 = transform.Find("Dagger Wrap 7").gameObject;
		dagger2.transform.DOMove(new Vector3(-14, 0.7f, -10), tweenTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
		dagger2 = transform.Find("Dagger Wrap 8").gameObject;
		dagger2.transform.DOMove(new Vector3(-14, 5.7f, -10), tweenTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
		dagger2 = transform.Find("Dagger Wrap 9").gameObject;
		dagger2.transform.DOMove(new Vector3(-14, 10.7f, -10), tweenTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
		dagger2 = transform.Find("Dagger Wrap 10").gameObject;
		dagger2.transform.DOMove(new Vector3(-14, 15.7f, -10), tweenTime).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
	}
}
