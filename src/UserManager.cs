using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The owned list: one entry per character and background with a PlayerPrefs key; an entry's
/// button makes it current and rebuilds the room with it.
/// </summary>
public class UserManager : MonoBehaviour
{
    public RectTransform personContent;
    public RectTransform bgContent;

    GameLogic gamelogic;
    private int length = 65;

    void Start()
    {
        gamelogic = GameLogic.Instance;

        foreach (string element in gamelogic.userInfo.GetPersons)
        {
            if (PlayerPrefs.HasKey(element))
            {
                AddEntry(element, personContent);
            }
        }
        foreach (string element in gamelogic.userInfo.GetBackGrounds)
        {
            if (PlayerPrefs.HasKey(element))
            {
                AddEntry(element, bgContent);
            }
        }
    }

    /// <summary>
    /// Stores a bought item as owned and lists it.
    /// </summary>
    public void AddPanel(GameObject item)
    {
        string itemName = item.GetComponent<GoodsClass>().GetName();
        PlayerPrefs.SetInt(itemName, 0);
        AddEntry(itemName, itemName.StartsWith("person") ? personContent : bgContent);
    }

    private void AddEntry(string itemName, RectTransform content)
    {
        GameObject go = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("user/" + itemName), content);
        go.GetComponent<RectTransform>().anchoredPosition3D = Vector3.down * length * (content.childCount - 1);
        go.GetComponent<Button>().onClick.AddListener(() => { ChooseItem(itemName); });
    }

    private void ChooseItem(string itemName)
    {
        if (itemName.StartsWith("person"))
        {
            gamelogic.uiManager.loading.GetLoading().SetActive(false);
            gamelogic.userInfo.CurrentPersonUpdate(itemName);
        }
        else
        {
            gamelogic.userInfo.CurrentBgUpdate(itemName);
        }
        gamelogic.backGround.GetComponent<BackGroundSpawn>().InitRoom();
    }
}
