/*
 * Character on PersonControl's input handling. Gold is 15, or 21 on "background2", and its gift
 * sets the gift manager's isDouble to 3 instead of calling the common gift. Price 2200, level SSR.
 */
using UnityEngine;

public class Person11 : PersonControl, GoodsClass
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
        int goldNum = 15;
        if(GetGameLogic.userInfo.GetCurrentBg == "background2"){
            goldNum += 6;
        }
        return goldNum;
    }

    public override void GiftHappen()
    {
        GetGameLogic.giftManager.isDouble = 3;
    }

    public int GetPrice() {
        return 2200;
    }

    public string GetName() {
        return "person11";
    }
    public string GetLevel() {
        return "SSR";
    }
}
