using UnityEngine;

/// <summary>
/// Placeholder; both Unity callbacks do nothing.
/// </summary>
public class UIManager : MonoBehaviour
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
