using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The top bar: gold always, the settings buttons in the menu, the point digits in a run.
/// </summary>
public class UpUIManager : MonoBehaviour
{
    public PointControl point;
    public Text gold;
    public GameObject settings;

    public void SettingModeOpen()
    {
        settings.SetActive(true);
        point.gameObject.SetActive(false);
    }

    public void GameModeOpen()
    {
        settings.SetActive(false);
        point.gameObject.SetActive(true);
        point.ResetPoint();
    }

    public void GoldUpdate(int goldNum)
    {
        gold.text = goldNum.ToString();
    }

    public void PointUpdate(int pointNum)
    {
        point.UpdatePoints(pointNum);
    }
}
