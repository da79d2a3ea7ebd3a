/*
 * Sets the level's heart count to 15 on the Main object and starts three daggers circling forever.
 * Each group's first dagger wrapper follows the same four-point diamond with the same timing, each
 * in its own group's local space.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level10 : MonoBehaviour
{
    private Vector3[] waypoints;
    private List<Tween> tweens;
    private GameObject BasicHeart;
    private GameObject wrapper;
    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("Main").GetComponent<Main>().totalHearts = 15;
    // The diamond is centred on (0, 20), and each side is about 16.6 units (11.5 across, 12 up).
    // The four sides total about 66.5 units, so over 12 seconds a lap runs at roughly 5.5 units
    // per second.
    waypoints = new[] {new Vector3(0, 32, -10), new Vector3(11.5f, 20, -10), new Vector3(0, 8, -10), new Vector3(-11.5f, 20, -10)};
        var wrapper = transform.Find("Group 1/Dagger Wrap 1").gameObject;
        float tweenTime=12f;
         wrapper.transform.DOLocalPath(waypoints, tweenTime, PathType.Linear, PathMode.TopDown2D).SetOptions(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).SetLookAt(0);
         wrapper = transform.Find("Group 2/Dagger Wrap 1").gameObject;
         wrapper.transform.DOLocalPath(waypoints, tweenTime, PathType.Linear, PathMode.TopDown2D).SetOptions(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).SetLookAt(0);
         wrapper = transform.Find("Group 3/Dagger Wrap 1").gameObject;
         wrapper.transform.DOLocalPath(waypoints, tweenTime, PathType.Linear, PathMode.TopDown2D).SetOptions(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart).SetLookAt(0);



    }

    private void ShowLevel()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
