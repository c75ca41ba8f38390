/*
 * Character on PersonControl's input handling. Gold is 2, or 3 on "background2", with the common
 * gift, price 500 and level R.
 */
using UnityEngine;

public class Person9 : PersonControl, GoodsClass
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
        int goldNum = 2;
        // The figures here are the same as Person7's.
        if(GetGameLogic.userInfo.GetCurrentBg == "background2"){
            goldNum++;
        }
        return goldNum;
    }

    public override void GiftHappen()
    {
        GetGameLogic.CommonGift();
    }

    public int GetPrice() {
        return 500;
    }

    public string GetName() {
        return "person9";
    }

    public string GetLevel() {
        return "R";
    }
}
