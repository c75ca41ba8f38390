/*
 * Keeps the gift state that GameLogic queries and counts down. A per-throw roll marks a pending
 * gift, and GiftAppear picks one of three sprites and floats it above the catcher. GetGift then
 * turns the pending gift into a slow (6), auto (5) or double (5) counter that GameLogic decrements
 * on each use. Update shows the remaining count of the first non-zero counter only while the game
 * state is Game.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GiftManager : MonoBehaviour
{
    public Sprite[] gifts;
    public Transform gift;
    public Text lastRound;
    /// <summary>
    /// Remaining uses of each gift effect; 0 means the effect is inactive.
    /// </summary>
    [HideInInspector]
    public int isSlow;
    [HideInInspector]
    public int isAuto;
    [HideInInspector]
    public int isDouble;
    private bool isGift;
    private GameLogic gamelogic;
    /// <summary>
    /// Chance in percent, compared against a roll between 0 and 100.
    /// </summary>
    private float giftProb = 4f;

    public bool IsGift {
        get {
            return isGift;
        }
        set{
            isGift = value;
        }
    }

    private void Start() {
        gamelogic = GameLogic.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        // InGiftEffect checks slow, then auto, then double, so only one count is shown even when
        // several effects are active.
        if(InGiftEffect()!=0 && gamelogic.State == GameLogic.GameStates.Game){
            lastRound.gameObject.SetActive(true);
            lastRound.text = InGiftEffect().ToString();
        }else{
            lastRound.gameObject.SetActive(false);
        }
    }

    
    public bool GiftSoap(int point){
        // A gift soap comes with a chance of giftProb percent a throw, and is then the pending gift.
        isGift = Random.Range(0f, 100f) < giftProb;
        return isGift;
    }

    public int GiftAppear(Transform peopleCatch){
        // The integer Range gives 0, 1 or 2, which both indexes the sprite array and selects the
        // effect in GetGift.
        int giftID = Random.Range(0,3);
        
        gift.GetComponent<SpriteRenderer>().sprite = gifts[giftID];
        gift.gameObject.SetActive(true);
        gift.position = peopleCatch.position + Vector3.up*0.2f;
        
        gift.DOLocalMove(gift.localPosition + Vector3.up*0.5f,0.5f).OnComplete(()=>{
            gift.gameObject.SetActive(false);
        });

        return giftID;
    }

    /// <summary>
    /// Does nothing unless a gift is pending, then clears it, so each roll grants at most one
    /// effect.
    /// </summary>
    public void GetGift(int giftID){
        if(isGift){
            switch (giftID)
            {
                case 0:
                    isSlow = 6;
                    break;
                case 1:
                    isAuto = 5;
                    break;
                case 2:
                    isDouble = 5;
                    break;
                default:
                    break;
            }

            // The slow effect starts immediately: SetVelocitySlow applies the speed cut while the
            // counter is 6 and lowers it to 5.
            if(isSlow>0){
                gamelogic.SetVelocitySlow();
            }
            isGift = false;
        }
    }

    public void ResetGift(){
        isSlow = 0;
        isAuto = 0;
        isDouble = 0;
        isGift = false;
    }

    private int InGiftEffect(){
        if(isSlow!=0){
            return isSlow;
        }
        if(isAuto!=0){
            return isAuto;
        }
        if(isDouble!=0){
            return isDouble;
        }
        return 0;
    }
}
