/*
 * Sets the heart count to 13 and starts four endless horizontal moves inside Group 1. Each is a
 * tween from the wrapper's current local x.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level11 : MonoBehaviour
{
    private Vector3[] waypoints;
    private List<Tween> tweens;
    private GameObject BasicHeart;
    private GameObject wrapper;

    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("Main").GetComponent<Main>().totalHearts = 13;

        
        var wrapper = transform.Find("Group 1/Dagger Wrap 1").gameObject;
        // Restart loops snap back to the starting x each cycle, so wraps 1 and 2 sweep in opposite
        // directions every 4 seconds.
        wrapper.transform.DOLocalMoveX(-37, 4f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        wrapper = transform.Find("Group 1/Dagger Wrap 2").gameObject;
        wrapper.transform.DOLocalMoveX(37, 4f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        wrapper = transform.Find("Group 1/Dagger Wrap 3").gameObject;
        // Yoyo loops reverse instead, so wraps 3 and 4 swing to x = -9 and 9 and back, a 12-second
        // round trip.
        wrapper.transform.DOLocalMoveX(-9, 6f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        wrapper = transform.Find("Group 1/Dagger Wrap 4").gameObject;
        wrapper.transform.DOLocalMoveX(9, 6f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);



    }

    private void ShowLevel()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
