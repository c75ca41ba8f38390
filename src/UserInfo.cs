/*
 * Keeps the player's gold, current background and current character in fields that are mirrored to
 * PlayerPrefs. Awake first fills the name tables with "person1" to "person13" and with
 * "background1" and "background2". It then loads or seeds each saved value, and these init methods
 * rely on the names being in place. Characters read GetCurrentBg to pick their gold bonus, and
 * every setter writes straight through to PlayerPrefs.
 */
using UnityEngine;

public class UserInfo : MonoBehaviour {
    private int totalGold = 0;
    private string currentBG = "background1";
    private string currentPerson = "person1";
    private string[] persons = new string[13];
    private string[] backgrounds = new string[2];

    public int GetGold {
        get {
            return totalGold;
        }
        set {
            totalGold = value;
            // Unlike TotalGoldAdd, this setter does not refresh the gold display.
            PlayerPrefs.SetInt("gold", totalGold);
        }
    }

    public string GetCurrentBg {
        get {
            return currentBG;
        }
    }

    public string GetCurrentPerson {
        get {
            return currentPerson;
        }
    }

    /// <summary>
    /// This returns the array itself, so a caller that writes to it changes these names.
    /// </summary>
    public string[] GetPersons {
        get {
            return persons;
        }
    }

    public string[] GetBackGrounds {
        get {
            return backgrounds;
        }
    }

    // Use this for initialization
    void Awake() {
        for (int i = 0; i < persons.Length; i++) {
            persons[i] = "person" + (i + 1).ToString();
        }

        for (int i = 0; i < backgrounds.Length; i++) {
            backgrounds[i] = "background" + (i + 1).ToString();
        }

        // These run after the tables are filled because BGInit and PersonInit use backgrounds[0]
        // and persons[0] to persons[2] as PlayerPrefs keys.
        BGInit();
        GoldInit();
        PersonInit();
    }

    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// 金币PlayerPrefs初始化。
    /// </summary>
    void GoldInit() {
        // On first launch the key is seeded with 0 so later reads find it.
        if (!PlayerPrefs.HasKey("gold")) {
            totalGold = 0;
            PlayerPrefs.SetInt("gold", totalGold);
        } else {
            totalGold = PlayerPrefs.GetInt("gold");
        }
    }

    /// <summary>
    /// 背景PlayerPrefs初始化。
    /// </summary>
    void BGInit() {
        if (!PlayerPrefs.HasKey("currentBg")) {
            currentBG = "background1";
            PlayerPrefs.SetString("currentBg", currentBG);
        } else {
            currentBG = PlayerPrefs.GetString("currentBg");
        }

        // The first background's own key is seeded with 0 only when it is missing, leaving any
        // saved value alone.
        if (!PlayerPrefs.HasKey(backgrounds[0])) {
            PlayerPrefs.SetInt(backgrounds[0], 0);
        }
    }

    /// <summary>
    /// 人物PlayerPrefs初始化
    /// </summary>
    void PersonInit() {
        if (!PlayerPrefs.HasKey("currentPerson")) {
            currentPerson = "person1";
            PlayerPrefs.SetString("currentPerson", currentPerson);
        } else {
            currentPerson = PlayerPrefs.GetString("currentPerson");
        }

        // The key of persons[0] acts as the marker: only when it is absent are the first three
        // character keys set to 0, so later changes to them survive restarts.
        if (!PlayerPrefs.HasKey(persons[0])) {
            for (int i = 0; i < 3; i++) {
                PlayerPrefs.SetInt(persons[i], 0);
            }
        }
    }

    /// <summary>
    /// 总金币更新
    /// </summary>
    public void TotalGoldAdd(int newGold) {
        // There is no range check, so a negative amount lowers the total. The display refresh
        // expects a GameLogic component on the same GameObject.
        totalGold += newGold;
        PlayerPrefs.SetInt("gold", totalGold);
        GetComponent<GameLogic>().uiManager.upUI.GoldUpdate(totalGold);
    }

    /// <summary>
    /// 当前背景更新
    /// </summary>
    public void CurrentBgUpdate(string thisBg) {
        // The name is stored as given, without checking it against backgrounds; characters compare
        // it exactly when they compute gold.
        currentBG = thisBg;
        PlayerPrefs.SetString("currentBg", thisBg);
    }

    /// <summary>
    /// 当前人物更新
    /// </summary>
    public void CurrentPersonUpdate(string thisPerson) {
        currentPerson = thisPerson;
        PlayerPrefs.SetString("currentPerson", thisPerson);
    }
}
