/*
 * Character on PersonControl's input handling. Gold is 13, or 22 on "background7gengyishi", with
 * the common gift, price 2200 and level SSR.
 */
using UnityEngine;

public class Person12 : PersonControl, GoodsClass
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
        int goldNum = 13;
        // An exact, case-sensitive comparison against the background name stored by UserInfo.
        if(GetGameLogic.userInfo.GetCurrentBg == "background7gengyishi"){
            goldNum += 9;
        }
        return goldNum;
    }

    public override void GiftHappen()
    {
        GetGameLogic.CommonGift();
    }

    public int GetPrice() {
        return 2200;
    }

    public string GetName() {
        return "person12";
    }

    public string GetLevel() {
        return "SSR";
    }
}
