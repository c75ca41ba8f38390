using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the buy button that ShopManager wires for background entries, and the background's shop
/// data: price, name key and rarity label.
/// </summary>
public class BGPanelClass : MonoBehaviour, GoodsClass
{
    public Button funcButton;
    public int price;
    public string goodsName;
    public string level;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public int GetPrice() {
        return price;
    }

    public string GetName() {
        return goodsName;
    }

    public string GetLevel() {
        return level;
    }
}
