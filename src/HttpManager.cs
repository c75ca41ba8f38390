/*
 * Sends score data to a server through coroutines using Unity's WWW, and logs either the error or
 * the response body; Start issues a test GET.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HttpManager : MonoBehaviour
{
    // The score server's base address; the scene sets it.
    public string baseUrl = "http://203.0.113.10:18080";

    // Start is called before the first frame update
    void Start()
    {
        TestGet();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void TestPost(int point)
    {
        WWWForm _wForm = new WWWForm();

        // The form is posted to the totalPoint path under baseUrl.
        _wForm.AddField("totalPoint", point.ToString());
        _wForm.AddField("totalPoint1", "222");
        StartCoroutine(SendPost(baseUrl + "/totalPoint", _wForm)); 
    }
    IEnumerator SendPost(string _url, WWWForm _wForm)
    {
        WWW postData = new WWW(_url, _wForm);
        // Yielding the WWW suspends the coroutine until the request finishes; error is null on
        // success.
        yield return postData;
        if (postData.error != null)
        {
            Debug.Log(postData.error);
        }
        else
        {
            Debug.Log(postData.text);
        }
    }
    public void TestGet()
    {
        // This runs from Start, so a request goes out on the object's first frame.
        StartCoroutine(SendGet(baseUrl + "/totalPoint/?totalPoint=2"));   
    }
    IEnumerator SendGet(string _url)
    {
        WWW getData = new WWW(_url);
        yield return getData;
        if (getData.error != null)
        {
            Debug.Log(getData.error);
        }
        else
        {
            Debug.Log(getData.text);
        }
    }
}
