// Stand-in for Unity's WWW. file:// reads the file (a path under StreamingAssets that is not in the repo is also
// looked for under the setting GAME_SCENES); its assetBundle reads the file as a view (ViewLoader). http(s)://
// does a real request (GET, or POST with a WWWForm's fields); isDone turns true when it has answered. The host runs
// frames faster than real time, so while a request is out, asking isDone waits for it up to the frame's real time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static HttpClient client;

        readonly string url;
        string filePath;
        byte[] data;
        string failure;
        Task<byte[]> request;
        AssetBundle bundle;

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
                request = Send(url, form);
            else if (url.StartsWith("file:"))
                ReadFile(url.Substring("file:".Length).TrimStart('/'));
            else
                failure = "unsupported URL " + url;
        }

        static async Task<byte[]> Send(string url, WWWForm form)
        {
            if (client == null) client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
            HttpResponseMessage response = form == null
                ? await client.GetAsync(url)
                : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync();
        }

        void ReadFile(string path)
        {
            path = "/" + path; // file:///C:/... is not a case here: the paths are absolute Unix paths
            if (!File.Exists(path))
            {
                string scenes = Environment.GetEnvironmentVariable("GAME_SCENES");
                int i = path.IndexOf("/StreamingAssets/");
                if (!string.IsNullOrEmpty(scenes) && i >= 0)
                {
                    string other = Path.Combine(scenes, path.Substring(i + "/StreamingAssets/".Length));
                    if (File.Exists(other)) path = other;
                }
            }
            if (!File.Exists(path))
            {
                failure = "Couldn't open file " + path;
                return;
            }
            filePath = path;
            data = File.ReadAllBytes(path);
        }

        void Settle()
        {
            if (request == null || !request.IsCompleted || data != null || failure != null) return;
            if (request.IsCompletedSuccessfully) data = request.Result;
            else failure = request.Exception == null ? "request cancelled" : request.Exception.GetBaseException().Message;
        }

        public bool isDone
        {
            get
            {
                if (request == null) return true;
                TimeSpan frame = TimeSpan.FromSeconds(Time.unscaledDeltaTime);
                if (Task.WaitAny(new Task[] { request }, frame) < 0) return false;
                Settle();
                return true;
            }
        }

        public string error
        {
            get
            {
                Settle();
                return failure;
            }
        }

        public byte[] bytes
        {
            get
            {
                Settle();
                return data ?? new byte[0];
            }
        }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle != null || filePath == null) return bundle;
                try
                {
                    bundle = new AssetBundle(ViewLoader.Load(filePath));
                }
                catch (FormatException e)
                {
                    Debug.LogError(e.Message);
                }
                return bundle;
            }
        }

        public void Dispose() { }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }
}
