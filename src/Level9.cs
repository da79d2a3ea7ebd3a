/*
 * Sets 17 hearts and doubles the bullet scale. It then spins the Group child around z forever, one
 * full turn every 6 seconds at a steady speed.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level9 : MonoBehaviour
{
	Vector3[] waypoints;
	private List<Tween> tweens;
	private GameObject BasicHeart;

	private GameObject wrapper;

	void Start()
	{
		GameObject.Find("Main").GetComponent<Main>().totalHearts = 17;
		GameObject.Find("Main").GetComponent<Main>().SetBulletScale(2f);
		GameObject group = transform.Find("Group").gameObject;
		// FastBeyond360 makes the tween turn a real 360 degrees instead of treating the target as
		// the same angle as the start.
		group.transform.DORotate(new Vector3(0, 0, 360), 6f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
	}

	private void ShowLevel()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}
}
