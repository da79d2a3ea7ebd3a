using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Makes the projectile smaller and swings two daggers in opposite directions.
/// </summary>
public class Level8 : MonoBehaviour
{
	Vector3[] waypoints;
	private List<Tween> tweens;
	private GameObject BasicHeart;

	private GameObject wrapper;

	void Start()
	{
		GameObject.Find("Main").GetComponent<Main>().totalHearts = 25;
		// This scale persists on Main after this level.
		GameObject.Find("Main").GetComponent<Main>().SetBulletScale(1.517516f);
		GameObject dagger2 = transform.Find("Dagger (1)").gameObject;
		// Linear two-second legs between the start point and ±12 in local x.
		dagger2.transform.DOLocalMoveX(-12, 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

		dagger2 = transform.Find("Dagger (2)").gameObject;
		dagger2.transform.DOLocalMoveX(12, 2).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
	}

	private void ShowLevel()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}
}
