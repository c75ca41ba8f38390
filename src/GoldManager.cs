using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GoldManager : MonoBehaviour
{
    public Transform goldBounce;
    public Text goldAdd;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The object hides itself when the 0.5 s spin ends. The next call stops the running tweens,
    /// so the earlier end does not hide it, then reuses it and moves it again.
    /// </summary>
    public void GoldAppear(Transform peopleCatch,int goldThis){
        transform.DOKill();
        goldBounce.DOKill();
        gameObject.SetActive(true);
        goldAdd.text = "+" + goldThis.ToString();
        transform.position = peopleCatch.position + Vector3.up*0.2f;
        transform.DOLocalMove(transform.localPosition + Vector3.up*0.5f, 0.5f);
        // FastBeyond360 lets the 720-degree target spin two full turns instead of taking the
        // shortest path.
        goldBounce.DORotate(goldBounce.rotation.eulerAngles + Vector3.up*720,0.5f,RotateMode.FastBeyond360).OnComplete(()=>{
            gameObject.SetActive(false);
        });
    }
}
