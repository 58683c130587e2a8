using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references to order labels; it has no logic yet.
/// </summary>
public class OrderControl : MonoBehaviour
{
    public Text orderLevelTv;
    public Text getMoneyBtnTv;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
