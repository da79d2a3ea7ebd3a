/*
 * Gives the level 26 hearts and sets six daggers swinging along local x with endless yoyo loops.
 * The first two swing over 3 seconds toward x = -20 and 20. The other four swing over 5 seconds,
 * alternating between 20 and -20. The two speeds put the pairs out of step over time.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level7 : MonoBehaviour
{
	Vector3[] waypoints;
	private List<Tween> tweens;
	private GameObject BasicHeart;

	private GameObject wrapper;

	void Start()
	{
		GameObject.Find("Main").GetComponent<Main>().totalHearts = 26;
		Transform dagger = transform.Find("Dagger");
		// DOLocalMoveX moves toward an absolute local x, so the swing width depends on each
		// dagger's starting local position.
		dagger.DOLocalMoveX(-20, 3).SetLoops(-1, LoopType.Yoyo);
		dagger = transform.Find("Dagger (1)");
		dagger.DOLocalMoveX(20, 3).SetLoops(-1, LoopType.Yoyo);
		dagger = transform.Find("Dagger (2)");
		dagger.DOLocalMoveX(20, 5).SetLoops(-1, LoopType.Yoyo);
		dagger = transform.Find("Dagger (3)");
		dagger.DOLocalMoveX(-20, 5).SetLoops(-1, LoopType.Yoyo);
		dagger = transform.Find("Dagger (4)");
		dagger.DOLocalMoveX(20, 5).SetLoops(-1, LoopType.Yoyo);
		dagger = transform.Find("Dagger (5)");
		dagger.DOLocalMoveX(-20, 5).SetLoops(-1, LoopType.Yoyo);

	}

	private void ShowLevel()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}
}
