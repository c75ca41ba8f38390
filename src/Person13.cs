/*
 * Character on PersonControl's input handling. Gold is 12, or 20 on "background1", and its gift
 * sets the gift manager's isAuto to 3. Price 2200, level SSR.
 */
using UnityEngine;

public class Person13 : PersonControl, GoodsClass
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
        int goldNum = 12;

        if(GetGameLogic.userInfo.GetCurrentBg == "background1") {
            goldNum += 8;
        }

        return goldNum;
    }

    public override void GiftHappen()
    {
        // While isAuto is nonzero, PersonControl.Update skips all gesture handling and the catch
        // reset.
        GetGameLogic.giftManager.isAuto = 3;
    }

    public int GetPrice() {
        return 2200;
    }

    public string GetName() {
        return "person13";
    }

    public string GetLevel() {
        return "SSR";
    }
}
