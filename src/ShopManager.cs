/*
 * Runs the shop. At start it instantiates a panel from the Resources shop folder for each
 * character and background in the user's lists that has no PlayerPrefs key of its name, and every
 * frame it stacks both lists. A buy button calls BuyItem, which opens the confirm panel and
 * remembers the item. ConfirmBusiness then charges the price, removes the panel from its list and
 * hands it to userManager, while CancelBusiness forgets the item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShopManager : MonoBehaviour
{
    public List<RectTransform> personPanels;
    public RectTransform personContent;
    public List<RectTransform> bgPanels;
    public RectTransform bgContent;
    public UserManager userManager;
    public GameObject noticePanel;
    public GameObject confirmPanel;

    GameLogic gamelogic;
    GameObject thisItem;
    /// <summary>
    /// Each person panel is spaced by the height of the panel above it: 125 when that panel is
    /// extended, 65 when it is short; background panels always use 125.
    /// </summary>
    private int lengthExtend = 125;
    private int lengthShort = 65;
    private int length = 125;

    // Start is called before the first frame update
    void Start()
    {
        gamelogic = GameLogic.Instance;

        // Both inits read gamelogic, so it is assigned first.
        BGPanelInit();
        PersonPanelInit();
    }

    // Update is called once per frame
    void Update()
    {
        BGUpdate();
        PersonUpdate();
    }
    public void BuyItem(GameObject item)
    { 
        int price = item.GetComponent<GoodsClass>().GetPrice();

        confirmPanel.SetActive(true);
        thisItem = item;
    }
    public void ConfirmBusiness()
    {
        confirmPanel.SetActive(false);
        noticePanel.SetActive(true);
        noticePanel.transform.GetChild(0).Find("Text").GetComponent<Text>().text="购买成功！";
        // Buying takes the price off the gold.
        gamelogic.userInfo.TotalGoldAdd(-thisItem.GetComponent<GoodsClass>().GetPrice());
        // Instantiated clones keep their resource name with (Clone) appended, so the prefix still
        // tells characters from backgrounds; each character bought counts one toward the
        // collectpersons achievement.
        if (thisItem.name.StartsWith("person"))
        {
            personPanels.Remove(thisItem.GetComponent<RectTransform>());
            gamelogic.achiManager.UpdateAchi("collectpersons");
        }
        else
        {
            bgPanels.Remove(thisItem.GetComponent<RectTransform>());
        }
        // AddPanel receives the object before Destroy, and Destroy takes effect only at the end of
        // the frame.
        userManager.AddPanel(thisItem);
        Destroy(thisItem);
    }
    public void NoEnoughConfirm()
    {
        noticePanel.SetActive(false);
    }
    public void CancelBusiness()
    {
        confirmPanel.SetActive(false);
        thisItem = null;
    }

    private void PersonUpdate()
    {
        
        if (personPanels.Count > 0)
        {
            personPanels[0].anchoredPosition3D = Vector3.zero;
            for (int i = 1; i < personPanels.Count; i++)
            {
                int thisLength = personPanels[i - 1].GetComponent<PersonPanelClass>().IsExtend ? lengthExtend : lengthShort;
                personPanels[i].anchoredPosition3D = personPanels[i - 1].anchoredPosition3D + Vector3.down * thisLength;
            }
            // For example, short, extended and short panels sit at y 0, -65 and -190, so the
            // content height is 190 + 5 + 65 = 260.
            float destY = -personPanels[personPanels.Count-1].anchoredPosition3D.y + 5 + (personPanels[personPanels.Count - 1].GetComponent<PersonPanelClass>().IsExtend ? lengthExtend : lengthShort);
            personContent.sizeDelta = new Vector2(personContent.sizeDelta.x, destY);
        }
    }
    private void BGUpdate()
    {
        if (bgPanels.Count > 0)
        {
            bgPanels[0].anchoredPosition3D = Vector3.zero;
            for (int i = 1; i < bgPanels.Count; i++)
            {
                bgPanels[i].anchoredPosition3D = bgPanels[i - 1].anchoredPosition3D + Vector3.down * length;
            }
            float destY = -bgPanels[bgPanels.Count - 1].anchoredPosition3D.y + 5 + length;
            bgContent.sizeDelta = new Vector2(bgContent.sizeDelta.x, destY);
        }
    }

    private void PersonPanelInit()
    {
        foreach (string element in gamelogic.userInfo.GetPersons)
        {
            if (!PlayerPrefs.HasKey(element))
            {
                GameObject go = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("shop/" + element), personContent);
                // go is declared inside the loop, so each listener captures its own panel, and
                // both buttons buy that panel.
                go.GetComponent<PersonPanelClass>().funcButton1.onClick.AddListener(() => { BuyItem(go); });
                go.GetComponent<PersonPanelClass>().funcButton2.onClick.AddListener(() => { BuyItem(go); });
                personPanels.Add(go.GetComponent<RectTransform>());
            }
        }
    }
    private void BGPanelInit()
    {
        foreach (string element in gamelogic.userInfo.GetBackGrounds)
        {
            if (!PlayerPrefs.HasKey(element))
            {
                GameObject go = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("shop/" + element), bgContent);
                go.GetComponent<BGPanelClass>().funcButton.onClick.AddListener(() => { BuyItem(go); });
                bgPanels.Add(go.GetComponent<RectTransform>());
            }
        }
    }
}
