/*
 * Tracks three achievements, one UI panel each, with their progress counts kept in PlayerPrefs
 * under the names in achiName. Start loads or creates the counts and hides the panels already
 * claimed. Game code calls UpdateAchi to raise counts and flag success. UpdateAll refreshes the
 * claim buttons and progress labels. ConfirmAchi and then ConfirmReward pay the reward and retire
 * the panel, and Update restacks the remaining panels every frame so a removal closes the gap.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchiManager : MonoBehaviour
{
    /// <summary>
    /// Must start with one panel per achiName entry, in the same order, because InitAchi indexes
    /// both lists by position; claimed panels are later removed from it.
    /// </summary>
    public List<RectTransform> panels;
    public RectTransform content;
    public GameObject noticePanel;

    RectTransform thisPanel;
    GameLogic gamelogic;
    private int length = 55;
    string[] achiName = { "collectpersons", "playgametimes", "oncepasscount" };

    // Start is called before the first frame update
    void Start()
    {
        gamelogic = GameLogic.Instance;

        InitAchi();
    }

    // Update is called once per frame
    void Update()
    {
        if (panels.Count > 0)
        {
            panels[0].anchoredPosition3D = Vector3.zero;
            for (int i = 1; i < panels.Count; i++)
            {
                panels[i].anchoredPosition3D = panels[i - 1].anchoredPosition3D + Vector3.down * length;
            }
            // The content height covers the last panel plus a 5-unit margin: with three panels at
            // y 0, -55 and -110 it becomes 110 + 5 + 55 = 170.
            float destY = -panels[panels.Count - 1].anchoredPosition3D.y + 5 + length;
            content.sizeDelta = new Vector2(content.sizeDelta.x, destY);
        }
    }
    private void InitAchi()
    {
        // The first key stands for all three: if it is missing, every count starts at 0 and no
        // labels are written here.
        if (!PlayerPrefs.HasKey(achiName[0]))
        {
            foreach (string element in achiName)
            {
                PlayerPrefs.SetInt(element, 0);
            }
        }
        else
        {
            // Walks from index 2 down so that removing a claimed panel does not shift the indices
            // still to visit; -1 is the claimed marker that ConfirmReward writes.
            for (int i = 2; i > -1; i--)
            {
                if (PlayerPrefs.GetInt(achiName[i]) == -1)
                {
                    panels[i].gameObject.SetActive(false);
                    panels.Remove(panels[i]);
                }
                else
                {
                    panels[i].GetComponent<AchiPanelClass>().record.text = "(" + PlayerPrefs.GetInt(achiName[i]).ToString() + "/" + panels[i].GetComponent<AchiPanelClass>().fixedNum.ToString() + ")";
                }
            }
        }
    }
    /// <summary>
    /// Adds one per call; success is flagged only on an exact match with fixedNum. A claimed
    /// achievement has no panel, so GetAchi returns null and it is left alone.
    /// </summary>
    public void UpdateAchi(string thisName)
    {
        if (GetAchi(thisName) != null && !GetAchi(thisName).isSuccess)
        {
            PlayerPrefs.SetInt(thisName, PlayerPrefs.GetInt(thisName) + 1);
            if (PlayerPrefs.GetInt(thisName) == GetAchi(thisName).fixedNum)
            {
                gamelogic.uiManager.hintImage.SetActive(true);
                GetAchi(thisName).isSuccess = true;
            }
        }
    }
    /// <summary>
    /// Keeps the highest value seen; success needs a value of at least fixedNum, as CheckSuccess
    /// does for the claim button.
    /// </summary>
    public void UpdateAchi(string thisName, int value)
    {
        if (GetAchi(thisName) != null && !GetAchi(thisName).isSuccess && value > PlayerPrefs.GetInt(thisName))
        {
            PlayerPrefs.SetInt(thisName, value);
            if (value >= GetAchi(thisName).fixedNum)
            {
                gamelogic.uiManager.hintImage.SetActive(true);
                GetAchi(thisName).isSuccess = true;
            }
        }
    }
    /// <summary>
    /// Linear search that returns the first panel whose thisName matches, or null if none does.
    /// </summary>
    private AchiPanelClass GetAchi(string thisName)
    {
        foreach (var item in panels)
        {
            if (item.GetComponent<AchiPanelClass>().thisName == thisName)
            {
                return item.GetComponent<AchiPanelClass>();
            }
        }
        return null;
    }
    public void UpdateAll()
    {
        foreach (var item in panels)
        {
            // CheckSuccess enables the claim button once the stored count reaches fixedNum, and
            // the label is then redrawn as (count/fixedNum), e.g. (3/5).
            item.GetComponent<AchiPanelClass>().CheckSuccess();
            item.GetComponent<AchiPanelClass>().record.text = "(" + PlayerPrefs.GetInt(item.GetComponent<AchiPanelClass>().thisName).ToString() + "/" + item.GetComponent<AchiPanelClass>().fixedNum.ToString() + ")";
        }
    }
    public void ConfirmAchi(RectTransform panel)
    {
        noticePanel.SetActive(true);
        noticePanel.transform.GetChild(0).Find("Text").GetComponent<Text>().text = "获得" + panel.GetComponent<AchiPanelClass>().reward.ToString() + "金币！";

        // ConfirmReward acts on this stored panel, so ConfirmAchi must be called first.
        thisPanel = panel;
    }
    public void ConfirmReward()
    {
        thisPanel.gameObject.SetActive(false);
        // Writing -1 makes InitAchi hide this panel on later launches, and removing it from panels
        // keeps it out of the layout and out of UpdateAchi. The reward is read after removal,
        // which works because the object is only deactivated.
        PlayerPrefs.SetInt(thisPanel.GetComponent<AchiPanelClass>().thisName, -1);
        panels.Remove(thisPanel);
        gamelogic.userInfo.TotalGoldAdd(thisPanel.GetComponent<AchiPanelClass>().reward);
        noticePanel.SetActive(false);
    }
}
