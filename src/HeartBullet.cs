using UnityEngine;

public class HeartBullet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnCollisionEnter(Collision col)
    {
        Debug.Log(col.collider.name);
        // Targets are matched by collider name and daggers by tag.
        if(col.collider.name == "HeartShape")
        {
            col.collider.gameObject.GetComponent<Heart>().DoHit();
        } else 
        
        if(col.collider.CompareTag("Dagger"))
        {
            col.collider.gameObject.GetComponent<Dagger>().DoHit();
        }
        
        
        // Every collision destroys the bullet's parent, so one contact uses up a bullet.
        Destroy(transform.parent.gameObject);
    }
    
}
