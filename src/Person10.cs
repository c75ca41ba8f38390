/*
 * Character on PersonControl's input handling with a flat 5 gold whatever the background, the
 * common gift, price 1200 and level SR.
 */
using UnityEngine;

public class Person10 : PersonControl, GoodsClass
{
    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }

    public override int GetGoldNum()
    {
        // No background check here, unlike most characters.
        int goldNum = 5;
        return goldNum;
    }

    public override void GiftHappen()
    {
        GetGameLogic.CommonGift();
    }

    public int GetPrice() {
        return 1200;
    }

    public string GetName() {
        return "person10";
    }

    public string GetLevel() {
        return "SR";
    }
}
