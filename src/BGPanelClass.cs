using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the buy button that ShopManager wires for background entries.
/// </summary>
public class BGPanelClass : MonoBehaviour
{
    public Button funcButton;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
