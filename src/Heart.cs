using System;
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
public MonoPInvokeCallbackAttribute(Type type)
{
}
}
public class Heart : MonoBehaviour
{

    public bool isFull;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DoHit()
    {
        // Only the first hit on a target counts.
        if (isFull)
            return;
        isFull = true;
        GetComponent<Renderer>().material = GameObject.Find("Main").GetComponent<Main>().fullHeart;
        // With its collider off, a filled target no longer stops later bullets.
        GetComponent<BoxCollider>().enabled = false;
        Debug.Log("hit");
        GameObject.Find("Main").GetComponent<Main>().AddHit();
    }
}
