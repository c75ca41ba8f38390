using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the loading art, the menu, the game's top bar and the end panel, and answers the start,
/// end panel and pause buttons.
/// </summary>
public class UIManager : MonoBehaviour
{
    public LoadingManager loading;
    public GameObject startButtons;
    public GameObject downUI;
    public GameObject endPanel;
    public GameObject hintImage;
    public UpUIManager upUI;
    public Button PauseButton;

    private bool isAllowStart;
    private Vector3 endPanelPosition;

    public bool IsAllowStart
    {
        get { return isAllowStart; }
    }

    public void ResetStartBool()
    {
        isAllowStart = false;
    }

    /// <summary>
    /// Shows the current character's loading art; the menu appears when it has played once.
    /// </summary>
    public void ReadyGame()
    {
        loading.GetLoading().SetActive(true);
        startButtons.SetActive(false);
        downUI.SetActive(false);
        endPanel.SetActive(false);
        endPanelPosition = endPanel.transform.position;
    }

    /// <summary>
    /// Start button: the run itself starts on the next tap.
    /// </summary>
    public void StartGame()
    {
        startButtons.SetActive(false);
        downUI.SetActive(false);
        loading.GetLoading().SetActive(false);
        upUI.GameModeOpen();
        GameLogic.Instance.State = GameLogic.GameStates.Start;
        isAllowStart = true;
    }

    /// <summary>
    /// End panel's button: a new room and the menu.
    /// </summary>
    public void BackToMenu()
    {
        endPanel.SetActive(false);
        endPanel.transform.position = endPanelPosition;
        GameLogic.Instance.backGround.GetComponent<BackGroundSpawn>().InitRoom();
        startButtons.SetActive(true);
        downUI.SetActive(true);
        upUI.SettingModeOpen();
    }

    public void PauseGame()
    {
        Time.timeScale = Time.timeScale == 0f ? 1f : 0f;
    }
}
