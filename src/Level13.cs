/*
 * Sends a zigzagging dagger down the level. Start schedules a one-shot first descent one second
 * in. That descent starts the side groups swinging and schedules the repeated descents. The w
 * field sets the zigzag half-width for both paths.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Level13 : MonoBehaviour
{
    private Vector3[] waypoints;
    private List<Tween> tweens;
    private GameObject BasicHeart;
    private GameObject wrapper;
    bool firstTime;
    private float w;
    // Start is called before the first frame update
    void Start()
    {
        w=4;
        GameObject.Find("Main").GetComponent<Main>().totalHearts = 12;
        Invoke("SendDaggersFirst", 1f);

        GameObject Dagger= transform.Find("Dagger Wrap 1/Dagger").gameObject;
        Animator ani=Dagger.GetComponent<Animator>();
        ani.speed=7;

    }

    private void SendDaggersFirst()
    {
        transform.Find("Group 2").DOLocalMoveX(14, 5f).SetLoops(-1, LoopType.Yoyo);
        transform.Find("Group 3").DOLocalMoveX(-14, 5f).SetLoops(-1, LoopType.Yoyo);

        waypoints = new[] {new Vector3(0, 14, -10),  new Vector3(w, 4, -10), new Vector3(-w, -6, -10), new Vector3(w, -16, -10), new Vector3(-w, -26, -10), new Vector3(w, -36, -10), new Vector3(-w, -46, -10),  new Vector3(w, -56, -10)};
        var wrapper = transform.Find("Dagger Wrap 1").gameObject;
        float tweenTime=8f;

        // This is one unlooped 8-second pass. x alternates ±4 while y drops 10 per point from 14
        // to -56, smoothed by CatmullRom.
        wrapper.transform.DOLocalPath(waypoints, tweenTime, PathType.CatmullRom, PathMode.Full3D, 10).SetOptions(false).SetEase(Ease.Linear);
         
         

         // The first pass ends 9 seconds in, and repeats start at 9.5 seconds and then every 10
         // seconds. Each repeat lasts 9.6 seconds, which leaves a 0.4-second pause.
         InvokeRepeating("SendDaggersRepeat", 8.5f, 10f);

    }

    private void SendDaggersRepeat()
    {
        Debug.Log("SendDaggersRepeat");
        waypoints = new[] {new Vector3(w, 44, -10),new Vector3(-w, 34, -10), new Vector3(w, 24, -10), new Vector3(-w, 14, -10), new Vector3(w, 4, -10), new Vector3(-w, -6, -10), new Vector3(w, -16, -10), new Vector3(-w, -26, -10), new Vector3(w, -36, -10), new Vector3(-w, -46, -10),  new Vector3(w, -56, -10)};
        var wrapper = transform.Find("Dagger Wrap 1").gameObject;
        // Snaps the wrapper to the first waypoint's coordinates so each repeat starts from the
        // top.
        wrapper.transform.position = new Vector3(w, 44, -10);

        float tweenTime=9.6f;

        wrapper.transform.DOLocalPath(waypoints, tweenTime, PathType.CatmullRom, PathMode.Full3D, 10).SetOptions(false).SetEase(Ease.Linear);
    }

    private void Update()
    {


    }
}
