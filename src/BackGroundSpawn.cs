using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the bathrooms (2.16 wide) and the people (1.08 apart) of the current background and
/// character as children of the background.
/// </summary>
public class BackGroundSpawn : MonoBehaviour
{
    private List<GameObject> spawned = new List<GameObject>();
    private float bathroomX;
    private float personX;

    /// <summary>
    /// Clears the room and sets up the first bathroom with a thrower at 0 and a catcher at 1.08.
    /// </summary>
    public void InitRoom()
    {
        foreach (GameObject item in spawned)
        {
            Destroy(item);
        }
        spawned.Clear();
        transform.position = new Vector3(0f, transform.position.y, transform.position.z);
        bathroomX = -2.16f;
        personX = -1.08f;
        AddBathrooms();
        GameLogic.Instance.GetPeopleThrow = AddPersons().GetComponent<Animator>();
        GameLogic.Instance.GetPeopleCatch = AddPersons().GetComponent<Animator>();
    }

    public void AddBathrooms()
    {
        bathroomX += 2.16f;
        Spawn("bathroom/" + GameLogic.Instance.userInfo.GetCurrentBg, bathroomX);
    }

    public GameObject AddPersons()
    {
        personX += 1.08f;
        return Spawn("person/" + GameLogic.Instance.userInfo.GetCurrentPerson, personX);
    }

    private GameObject Spawn(string path, float x)
    {
        GameObject go = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>(path), transform);
        go.transform.localPosition = new Vector3(x, 0f, 0f);
        spawned.Add(go);
        return go;
    }
}
