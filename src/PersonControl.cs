/*
 * Base behaviour for the characters: it reads mouse presses and releases, turns each gesture into
 * a catch state, and copies that state into the Animator's "catchID" parameter. Start must run
 * first, because it fixes the screen bands and fetches GameLogic.Instance and the Animator that
 * Update uses. A release after a valid press picks state 3 for a long rightward swipe or 4 for a
 * long upward swipe. Otherwise it picks a band from 0 to 2 by the release height. A catch
 * animation that is half played resets the state to -1.
 */
using UnityEngine;

public class PersonControl : MonoBehaviour
{
    private float upLine;
    private float downLine;

    private Animator anim;
    private float top;
    private float bottom;
    private Vector3 posStart;
    private Vector3 posEnd;
    private bool isMove;
    /// <summary>
    /// -1 means no catch is pending, and IsError treats it as neither right nor wrong.
    /// </summary>
    private int personState = -1;
    private bool isControl;
    private GameLogic gamelogic;

    public int GetPersonState
    {
        get { return personState; }
        set { personState = value; }
    }

    public bool IsControl
    {
        get { return isControl; }
        set { isControl = value; }
    }

    public GameLogic GetGameLogic
    {
        get { return gamelogic; }
    }

    // Use this for initialization
    public void Start()
    {
        // Example with a 1000-pixel-high screen: top is 890, bottom 205, upLine about 661.7 and
        // downLine about 433.3. This gives three equal bands of about 228 pixels.
        top = Screen.height * 0.89f;
        bottom = Screen.height * 0.205f;
        upLine = (top - bottom) * 2.0f / 3.0f + bottom;
        downLine = (top - bottom) / 3.0f + bottom;
        gamelogic = GameLogic.Instance;
        anim = this.gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    public void Update()
    {
        // Nothing here runs unless this character is controlled and isAuto is 0, so the catch
        // reset below also waits.
        if (isControl && gamelogic.giftManager.isAuto == 0)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A press only arms a gesture when it hits no 2D collider and starts below top;
                // the start point is recorded either way.
                Collider2D[] cols = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                if (cols.Length == 0)
                {
                    if (IsLegal(Input.mousePosition.y))
                    {
                        isMove = true;
                    }
                }
                posStart = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0) && isMove)
            {
                //抓起
                posEnd = Input.mousePosition;
                Vector3 distance = posEnd - posStart;
                //       所抓到的食物ID
                if (distance.x > Screen.width / 4f && Mathf.Abs(distance.y) < Screen.height / 8f)
                {
                    SetPeopleState(3);
                }
                else if (distance.y > Screen.height / 5f && Mathf.Abs(distance.x) < Screen.height / 5f)
                {
                    //distance.x过长会导致滑动距离过长但输入弧度过大，导致误判定为抢一次，最后时效果下降
                    //人物抢夺第四个食物
                    SetPeopleState(4);
                }
                else
                {
                    // This uses the release height, so a short drag is judged where it ends;
                    // outside all bands it sets -1.
                    int personState = HeightJudge(Input.mousePosition.y);
                    SetPeopleState(personState);
                }
                isMove = false;
            }

            // Once a catch-tagged state on layer 0 is at least half played, the state returns to
            // -1 so the next gesture starts fresh.
            if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime>=0.5f){
                if (anim.GetCurrentAnimatorStateInfo(0).IsTag("catch"))
                {
                    SetPeopleState(-1);
                }
            }
        }

    }

    /// <summary>
    /// 判断期望谁的区域。
    /// </summary>
    int HeightJudge(float height)
    {
        // Each band includes its upper edge: a height exactly on upLine counts as 1, and one
        // exactly on bottom still counts as 2.
        if (height <= top && height > upLine)
        {
            return 0;
        }
        else if (height <= upLine && height > downLine)
        {
            return 1;
        }
        else if (height <= downLine && height >= bottom)
        {
            return 2;
        }
        return -1;
    }

    public bool IsRight(int soapID)
    {
        if (personState == soapID)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// With state -1 this is false for any id, while IsRight(-1) would be true.
    /// </summary>
    public bool IsError(int soapID)
    {
        if (personState != soapID && personState !=-1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 改变人物状态
    /// </summary>
    public void SetPeopleState(int peopleState)
    {
        // The animator parameter and the field are written together, so the two never disagree.
        anim.SetInteger("catchID", peopleState);
        personState = peopleState;
    }

    /// <summary>
    /// 基础的获得的金币数
    /// </summary>
    public virtual int GetGoldNum()
    {
        return 0;
    }

    /// <summary>
    /// 人物赠送礼物。
    /// </summary>
    public virtual void GiftHappen()
    {} 

    /// <summary>
    /// 边界判定
    /// </summary>
    private bool IsLegal(float y)
    {
        // Only the upper limit is checked. A press below bottom still arms a gesture, and
        // HeightJudge then returns -1 unless a swipe matches.
        return y < top;
    }
}
