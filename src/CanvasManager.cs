using UnityEngine;

/// <summary>
/// A Unity component whose Start and Update hooks are empty.
/// </summary>
public class CanvasManager : MonoBehaviour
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
