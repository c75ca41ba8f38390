/*
 * Keeps two top-five tables, one for scores and one for gold, in PlayerPrefs under the PointTop
 * and GoldTop keys, and shows them in the topPoint and topGold texts. Each table is held in
 * ascending order with index 0 the smallest, so a new result only has to beat entry 0 to get in.
 * RankInit loads the tables and fills the texts, and RankUpdate inserts the result of one game.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankControl : MonoBehaviour
{
    public Text[] topPoint;
    private int[] pointList = new int[5];
    private string[] pointFive = { "PointTop1", "PointTop2", "PointTop3", "PointTop4", "PointTop5" };

    public Text[] topGold;
    private int[] goldList = new int[5];
    private string[] goldFive = { "GoldTop1", "GoldTop2", "GoldTop3", "GoldTop4", "GoldTop5" };

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// A new score replaces the smallest entry, and one pass of neighbour swaps carries it up to
    /// its place: [1,3,5,7,9] with 6 becomes [6,3,5,7,9], then [3,6,5,7,9], then [3,5,6,7,9]. Texts
    /// and saved values change only when the score gets in.
    /// </summary>
    public void RankUpdate(int thispoint, int thisgold)
    {
        for (int i = 0; i < 5; i++)
        {
            pointList[i] = PlayerPrefs.GetInt(pointFive[i]);
        }
        if (thispoint > pointList[0])
        {
            pointList[0] = thispoint;
            for(int i = 1; i < 5; i++)
            {
                if (pointList[i - 1] > pointList[i])
                {
                    int k = pointList[i];
                    pointList[i] = pointList[i - 1];
                    pointList[i - 1] = k;
                }
            }
            for(int i=0; i < 5; i++)
            {
                topPoint[i].text = pointList[i].ToString();
                PlayerPrefs.SetInt(pointFive[i], pointList[i]);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            goldList[i] = PlayerPrefs.GetInt(goldFive[i]);
        }
        // Gold goes through the same insertion as the scores.
        if (thisgold > goldList[0])
        {
            goldList[0] = thisgold;
            for (int i = 1; i < 5; i++)
            {
                if (goldList[i - 1] > goldList[i])
                {
                    int k = goldList[i];
                    goldList[i] = goldList[i - 1];
                    goldList[i - 1] = k;
                }
            }
            for (int i = 0; i < 5; i++)
            {
                topGold[i].text = goldList[i].ToString();
                PlayerPrefs.SetInt(goldFive[i], goldList[i]);
            }
        }
    }
    public void RankInit()
    {
        // With no saved table, the zero-filled arrays are written out and the texts are left as
        // they are. Otherwise the saved values are loaded, shown and written back unchanged.
        if (!PlayerPrefs.HasKey(pointFive[0]))
        {
            for(int i = 0; i < 5; i++)
            {
                PlayerPrefs.SetInt(pointFive[i], pointList[i]);
            }
        }
        else
        {
            for(int i = 0; i < 5; i++)
            {
                pointList[i] = PlayerPrefs.GetInt(pointFive[i]);
            }
            for(int i = 0; i < 5; i++)
            {
                topPoint[i].text = pointList[i].ToString();
                PlayerPrefs.SetInt(pointFive[i], pointList[i]);
            }
        }

        if (!PlayerPrefs.HasKey(goldFive[0]))
        {
            for (int i = 0; i < 5; i++)
            {
                PlayerPrefs.SetInt(goldFive[i], goldList[i]);
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                goldList[i] = PlayerPrefs.GetInt(goldFive[i]);
            }
            for (int i = 0; i < 5; i++)
            {
                topGold[i].text = goldList[i].ToString();
                PlayerPrefs.SetInt(goldFive[i], goldList[i]);
            }
        }
    }
}
