/*
 * Sets 8 hearts and starts three endless dagger motions. Two wrappers yoyo toward world points at
 * x = ±2.5, y = -5 over 3.5 seconds with the default ease. A third wrapper slides only along world
 * x to 2.8 and back on a 2-second linear loop.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level16 : MonoBehaviour
{
	Vector3[] waypoints;
	private List<Tween> tweens;
	private GameObject BasicHeart;

	private GameObject wrapper;
	private bool firstTime = false;

	private float w;

	void Start()
	{
		GameObject.Find("Main").GetComponent<Main>().totalHearts = 8;
 
		GameObject dagger2 = transform.Find("Dagger Wrap 2").gameObject;
		dagger2.transform.DOMove(new Vector3(2.5f, -5, -10), 3.5f).SetLoops(-1, LoopType.Yoyo);

		dagger2 = transform.Find("Dagger Wrap 3").gameObject;
		dagger2.transform.DOMove(new Vector3(-2.5f, -5, -10), 3.5f).SetLoops(-1, LoopType.Yoyo);


		dagger2 = transform.Find("Dagger Wrap 1").gameObject;
		// DOMoveX changes only the world x value and leaves y and z where they are.
		dagger2.transform.DOMoveX(2.8f, 2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
	}
}
