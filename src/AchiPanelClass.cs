using UnityEngine;
using UnityEngine.UI;

public class AchiPanelClass : MonoBehaviour
{
    public Text record;
    public int fixedNum;
    public string thisName;
    public Button confirm;
    public Sprite press;
    public int reward;
    public bool isSuccess;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Only ever enables the button; nothing here turns it back off.
    /// </summary>
    public void CheckSuccess()
    {
        if (PlayerPrefs.GetInt(thisName) >= fixedNum)
        {
            confirm.GetComponent<Image>().sprite = press;
            confirm.interactable = true;
        }
    }
}
