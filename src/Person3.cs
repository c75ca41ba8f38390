/*
 * Character on PersonControl's input handling. Gold is 2, or 3 on "background1", with the common
 * gift, price 0 and level R.
 */
using UnityEngine;

public class Person3 : PersonControl, GoodsClass {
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
        if(GetGameLogic.userInfo.GetCurrentBg == "background1")
        {
            // Example: 2 becomes 3 only on "background1".
            goldNum++;
        }
        return goldNum;
    }

    public override void GiftHappen()
    {
        GetGameLogic.CommonGift();
    }

    public int GetPrice() {
        return 0;
    }

    public string GetName() {
        return "person3";
    }

    public string GetLevel()
    {
        return "R";
    }
}
