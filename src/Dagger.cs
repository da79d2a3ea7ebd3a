using UnityEngine;

/// <summary>
/// Touching any dagger ends the game immediately.
/// </summary>
public class Dagger : MonoBehaviour
{
    private bool isHit;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Requires a scene object named "Main" that has a Main component.
    /// </summary>
    public void DoHit()
    {
        Debug.Log("GAME OVER");
        GameObject.Find("Main").GetComponent<Main>().DoGameOver();
        
    }
}
