/*
 * Moves two objects by the same relative offset in endless back-and-forth loops, one through the
 * DOMove shortcut and one through the getter and setter of DOTween.To.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;
    // Start is called before the first frame update
    void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        //使用Tweener移动
        cubeA.DOMove(new Vector3(-2f, 2f, 0f), 1f).SetRelative().SetLoops(-1, LoopType.Yoyo);

        //使用TweenCore移动
        DOTween.To(()=>cubeB.position,x=>cubeB.position=x,new Vector3(-2f,2f,0f),1f).SetRelative().SetLoops(-1,LoopType.Yoyo);
    }

    
}
