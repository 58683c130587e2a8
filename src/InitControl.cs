using UnityEngine;

/// <summary>
/// Empty placeholder component.
/// </summary>
public class InitControl : MonoBehaviour
{
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
