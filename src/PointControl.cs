/*
 * Draws a six-digit score with digit sprites; each digit has a static image and an overlaid image
 * that flips away with DOTween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PointControl : MonoBehaviour
{
    public Sprite[] NumberSprites;
    public Image[] pointDigits;
    public Image[] rotateDigits;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void UpdatePoints(int totalPoints)
    {
        int mul = 1;
        // Digit i changes when the score divides by 10^i. For 120, digit 0 gets 120 and digit 1
        // gets 12, and digit 2 is skipped. The flipping image shows the value one lower, 9 and 1,
        // while the static one shows 0 and 2.
        for (int i = 0; i < 6; i++)
        {
            if (totalPoints % mul == 0)
            {
                RotateNumber(i, totalPoints / mul);
            }
            mul *= 10;
        }
    }
    private void RotateNumber(int digit, int points)
    {
        rotateDigits[digit].sprite = NumberSprites[(points - 1) % 10];
        rotateDigits[digit].transform.eulerAngles=Vector3.zero;
        pointDigits[digit].sprite = NumberSprites[points % 10];
        rotateDigits[digit].transform.DORotate(new Vector3(90f, 0f, 0f), 0.5f);
    }
    public void ResetPoint()
    {
        for (int i = 0; i < 6; i++)
        {
            pointDigits[i].sprite = NumberSprites[0];
        }
    }
}
