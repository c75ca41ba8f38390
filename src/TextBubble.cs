/*
 * Pops a speech bubble sprite up beside a caught person, grows it with a bounce and hides it again
 * after a delay; only one close is pending at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TextBubble : MonoBehaviour
{
    public Sprite[] BubbleSprites;
    public Sprite[] BubbleFailSprites;

    public void BubbleAppear(Transform peopleCatch)
    {
        // Range with ints excludes the maximum, so tmp is 0, 1 or 2 and a bubble shows on one call
        // in three; the sprite pick needs at least 12 entries.
        int tmp = Random.Range(0, 3);
        if (tmp == 0)
        {
            // An earlier bubble's pending close would hide this one early.
            StopAllCoroutines();
            int bubble = Random.Range(0, 12);
            GetComponent<SpriteRenderer>().sprite = BubbleSprites[bubble];
            gameObject.SetActive(true);
            float posX = Random.Range(-0.3f, 0.1f);
            transform.position = peopleCatch.position + new Vector3(posX, 0.6f, 0f);
            int rotate = Random.Range(-30, 30);
            transform.rotation = Quaternion.Euler(0, 0, rotate);
            transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBounce);
            StartCoroutine(BubbleClose(0.4f));
        }
    }
    public void FailBubble(Transform peopleCatch,int i)
    {
        StopAllCoroutines();
        GetComponent<SpriteRenderer>().sprite = BubbleFailSprites[i];
        gameObject.SetActive(true);
        float posX = Random.Range(-0.3f, 0.1f);
        transform.position = peopleCatch.position + new Vector3(posX, 0.6f, 0f);
        int rotate = Random.Range(-30, 30);
        transform.rotation = Quaternion.Euler(0, 0, rotate);
        transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBounce);
        // Fail bubbles stay up for two seconds, against 0.4 for normal ones.
        StartCoroutine(BubbleClose(2f));
    }

    IEnumerator BubbleClose(float timeDelay)
    {
        yield return new WaitForSeconds(timeDelay);
        gameObject.SetActive(false);
        // The scale goes back to zero so the next DOScale grows the bubble from nothing.
        transform.localScale = Vector3.zero;
    }
}
