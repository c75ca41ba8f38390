/*
 * Switches a character shop panel between its child objects named extend and short and records
 * which one is shown in IsExtend, which ShopManager reads to space the panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class PersonPanelClass : MonoBehaviour
{
    public Button funcButton1;
    public Button funcButton2;
    bool isExtend;
    public bool IsExtend { get { return isExtend; }}
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ChangeToExtend()
    {
        transform.Find("extend").gameObject.SetActive(true);
        transform.Find("short").gameObject.SetActive(false);
        isExtend = true;
    }
    public void ChangeToShort()
    {
        transform.Find("extend").gameObject.SetActive(false);
        transform.Find("short").gameObject.SetActive(true);
        isExtend = false;
    }
}
