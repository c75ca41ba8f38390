// Plain stand-in of the Unity engine's coroutine waits and of WWW, a real HTTP GET or form POST
// through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Coroutine waits answer KeepWaiting each frame: WaitForSeconds counts its seconds down by the
    /// frame's delta, custom waits ask keepWaiting, and WWW holds until its HttpClient task
    /// completes, with error set from a failed status or a thrown exception.
    /// </summary>
    public class YieldInstruction
    {
        internal virtual bool KeepWaiting(float deltaTime) { return false; }
    }

    /// <summary>
    /// Waits in scaled time.
    /// </summary>
    public class WaitForSeconds : YieldInstruction
    {
        float left;

        public WaitForSeconds(float seconds) { left = seconds; }

        internal override bool KeepWaiting(float deltaTime) { return (left -= deltaTime) > 0f; }
    }

    public abstract class CustomYieldInstruction : YieldInstruction
    {
        public abstract bool keepWaiting { get; }

        internal override bool KeepWaiting(float deltaTime) { return keepWaiting; }
    }

    public class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting { get { return !predicate(); } }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>
    /// A GET, or a form POST for a WWWForm; error is null on success, else the message.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task request;

        public WWW(string url) { request = Send(() => client.GetAsync(url)); }

        public WWW(string url, WWWForm form) { request = Send(() => client.PostAsync(url, new FormUrlEncodedContent(form.fields))); }

        public string error { get; private set; }
        public string text { get; private set; }
        public bool isDone { get { return request.IsCompleted; } }

        public override bool keepWaiting { get { return !isDone; } }

        async Task Send(Func<Task<HttpResponseMessage>> send)
        {
            try
            {
                using (HttpResponseMessage response = await send())
                {
                    text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
