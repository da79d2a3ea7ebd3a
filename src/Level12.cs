/*
 * Sets the heart count to 9 and loops four daggers in Group 1 along short straight paths, in two
 * mirrored pairs. The waypoints field and the tweenTime local are overwritten before each tween,
 * so each assignment must come right before the tween that uses it.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level12 : MonoBehaviour
{
    private Vector3[] waypoints;
    private List<Tween> tweens;
    private GameObject BasicHeart;
    private GameObject wrapper;
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("Main").GetComponent<Main>().totalHearts = 9;

         // Wraps 1 and 2 mirror each other in x. Each runs from its own start through (∓3, 0),
         // then (∓15, 12), and closes back to the start every 6 seconds.
         waypoints = new[] {new Vector3(-3, 0, -10), new Vector3(-15, 12, -10)};
        var wrapper = transform.Find("Group 1/Dagger Wrap 1").gameObject;
         
        float tweenTime=6f;
         wrapper.transform.DOLocalPath(waypoints, tweenTime, PathType.Linear, PathMode.TopDown2D).SetOptions(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
         
         wrapper = transform.Find("Group 1/Dagger Wrap 2").gameObject;


         waypoints = new[] {new Vector3(3, 0, -10), new Vector3(15, 12, -10)};
         wrapper.transform.DOLocalPath(waypoints, tweenTime, PathType.Linear, PathMode.TopDown2D).SetOptions(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);


         // Wraps 3 and 4 are the faster pair at 4 seconds each, reaching out to x = ∓20.
         tweenTime=4f;
         wrapper = transform.Find("Group 1/Dagger Wrap 3").gameObject;
         waypoints = new[] {new Vector3(-3, -5, -10), new Vector3(-20, 12, -10)};
         wrapper.transform.DOLocalPath(waypoints, tweenTime, PathType.Linear, PathMode.TopDown2D).SetOptions(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);


         wrapper = transform.Find("Group 1/Dagger Wrap 4").gameObject;
         waypoints = new[] {new Vector3(3, -5, -10), new Vector3(20, 12, -10)};
         wrapper.transform.DOLocalPath(waypoints, tweenTime, PathType.Linear, PathMode.TopDown2D).SetOptions(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);



    }

    private void ShowLevel()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
