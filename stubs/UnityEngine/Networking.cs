// Stand-in for the engine's web requests, and for the game's analytics server behind them: nothing
// leaves this machine. A post is logged and answered, status 200, with the fields it was given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<string> fields = new List<string>();

        public void AddField(string fieldName, string value) => fields.Add(fieldName + "=" + value);

        public override string ToString() => string.Join("&", fields);
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequest : System.IDisposable
    {
        string url;
        WWWForm form;

        public bool isNetworkError => false;
        public bool isHttpError => false;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest { url = uri, form = formData };

        // Done at once: a coroutine yielding it resumes next frame.
        public UnityWebRequest SendWebRequest()
        {
            Debug.Log("POST " + url + " " + form);
            downloadHandler.text = "received " + form;
            return this;
        }

        // Nothing native to release here.
        public void Dispose() { }
    }
}
