/*
 * Plays a DOTween sequence: the target rises and turns together for 1s, then squashes in Y for 1s,
 * while a relative X move inserted at time 0 spans the 2s built so far, and the whole sequence
 * loops 4 times back and forth.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        Sequence mySequence = DOTween.Sequence();
        mySequence
            .Append(target.DOMoveY(2, 1))
            .Join(target.DORotate(new Vector3(0, 135, 0), 1))
            .Append(target.DOScaleY(0.2f, 1))
            .Insert(0, target.DOMoveX(4, mySequence.Duration()).SetRelative())
            .SetLoops(4, LoopType.Yoyo);
    }
}
