/*
 * Shows one UI page at a time and swaps each tab button between its open and closed sprite; Start
 * assumes page 0 is the open one.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabManager : MonoBehaviour
{
    public Sprite[] openButtons;
    public Sprite[] closeButtons;
    public Button[] UIButtons;
    public GameObject[] UIs;

    private GameObject openUI;
    private int openID;
    // Start is called before the first frame update
    void Start()
    {
        openUI = UIs[0];
        openID = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChooseTab(int chosen)
    {
        // Hiding before showing keeps the page visible when the open tab is chosen again, and
        // setting the chosen button's sprite last lets it end up open.
        openUI.SetActive(false);
        UIs[chosen].SetActive(true);
        openUI = UIs[chosen];

        UIButtons[openID].GetComponent<Image>().sprite = closeButtons[openID];
        UIButtons[chosen].GetComponent<Image>().sprite = openButtons[chosen];
        openID = chosen;
    }
}
