using UnityEngine;

public class LoadingManager : MonoBehaviour
{
    public GameObject person1;
    public GameObject person10;
    public GameObject person11;
    public GameObject person12;
    public GameObject person13;

    GameLogic gamelogic;

    // Start is called before the first frame update
    void Start()
    {
        gamelogic = GameLogic.Instance;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Picks the loading art for the current character; unlisted ones use person1's.
    /// </summary>
    public GameObject GetLoading()
    {
        switch (gamelogic.userInfo.GetCurrentPerson)
        {
            case "person1":
                return person1;
            case "person10":
                return person10;
            case "person11":
                return person11;
            case "person12":
                return person12;
            case "person13":
                return person13;
            default:
                return person1;
        }
    }
}
