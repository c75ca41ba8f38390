/*
 * Character on PersonControl's input handling. Gold is 1, or 3 on "background1", with the common
 * gift, price 500 and level R.
 */
using UnityEngine;

public class Person5 : PersonControl, GoodsClass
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
        int goldNum = 1;
        if(GetGameLogic.userInfo.GetCurrentBg == "background1"){
            // Example: 1 + 2 = 3 on the matching background.
            goldNum+= 2;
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
        return "person5";
    }

    public string GetLevel()
    {
        return "R";
    }
}
