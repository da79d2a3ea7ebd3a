using UnityEngine;

/// <summary>
/// Each level class sets up Main and its own daggers directly.
/// </summary>
public class LevelManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
