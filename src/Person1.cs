/*
 * Character built on PersonControl's swipe and tap handling. It reports 6 gold, rising with the
 * current background, uses the common gift, and has price 0 and level SR.
 */
using UnityEngine;

public class Person1 : PersonControl, GoodsClass {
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
        int goldNum = 6;
        // Example: on "background1" the result is 6 + 3 = 9, otherwise 6.
        if (GetGameLogic.userInfo.GetCurrentBg == "background1")
        {
            goldNum += 3;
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
        return "person1";
    }

    public string GetLevel() {
        return "SR";
    }
}
