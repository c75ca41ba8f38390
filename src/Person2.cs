/*
 * Character on PersonControl's input handling with a flat 3 gold, the common gift, price 0 and
 * level R.
 */
using UnityEngine;

public class Person2 : PersonControl, GoodsClass {
    // Use this for initialization
    void Start()
    {
        // This call lets the base class set the screen bands, the GameLogic link and the Animator
        // before Update uses them.
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }

    public override int GetGoldNum()
    {
        int goldNum = 3;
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
        return "person2";
    }

    public string GetLevel()
    {
        return "R";
    }
}
