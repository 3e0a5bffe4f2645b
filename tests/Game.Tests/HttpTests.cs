// Jobs 24 and 25: HttpRequest against a server on 127.0.0.1 that the test starts and stops, the coroutine run
// on a Common (the game's caller of HttpRequest) by Player.Tick; the MD5 signing helper. Job 26: Common's test
// buttons from the start, through http_proxy to the game server's stand-in.
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public class HttpTests
{
    // a server on a free port of 127.0.0.1 that answers each request with (status, body) and records what it got
    sealed class Server : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Url;
        public readonly List<string> Got = new List<string>();

        public Server(int status, string body)
        {
            // Port 0 makes the system pick a free port, which is read and released so HttpListener
            // can bind that number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // Serves requests on a pool thread until Dispose closes the listener; GetContext then
            // throws one of the two caught exceptions, and the loop returns.
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext c;
                    try { c = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
                    using (StreamReader r = new StreamReader(c.Request.InputStream))
                        lock (Got) Got.Add(c.Request.HttpMethod + " " + c.Request.RawUrl + " " + r.ReadToEnd());
                    c.Response.StatusCode = status;
                    byte[] b = System.Text.Encoding.UTF8.GetBytes(body);
                    c.Response.OutputStream.Write(b, 0, b.Length);
                    c.Response.Close();
                }
            });
        }

        public void Dispose() { listener.Close(); }
    }

    // starts the request on a Common as the game does, runs frames until the callback (at most 10 s); returns
    // what the callback got
    static string Run(Func<MonoBehaviour, HttpCallback, System.Collections.IEnumerator> request)
    {
        GameObject go = new GameObject("Common");
        try
        {
            Common common = go.AddComponent<Common>();
            bool called = false;
            string got = "not called";
            // The coroutine only advances inside Player.Tick, so the request does nothing until
            // the loop below runs frames.
            common.StartCoroutine(request(common, text => { called = true; got = text; }));
            // Runs at most 1000 frames of 1/30 s, each followed by a 10 ms real sleep for the
            // network side, which gives the limit of about 10 s.
            for (int i = 0; i < 1000 && !called; i++)
            {
                Player.Tick(1f / 30f);
                Thread.Sleep(10);
            }
            Assert.True(called, "no callback");
            return got;
        }
        finally
        {
            // This is in finally so the object is destroyed even when no callback came.
            UnityEngine.Object.Destroy(go);
        }
    }

    [Fact]
    public void PostSendsTheFormFieldsAndTheCallbackGetsTheAnswer()
    {
        using Server server = new Server(200, "1");
        // The space in "m 1" arrives as '+', and the fields keep their order, as form encoding
        // gives.
        string got = Run((mono, cb) => HttpRequest.PostRequest(mono, cb, server.Url + "BuyItem.aspx", "MAC", "m 1", "BuyID", "3"));
        Assert.Equal("1", got);
        Assert.Equal(new[] { "POST /BuyItem.aspx MAC=m+1&BuyID=3" }, server.Got);
    }

    [Fact]
    public void GetAddsTheParametersToTheUrlAndAnErrorAnswerGivesNull()
    {
        using Server server = new Server(200, "items");
        // The second argument is pasted onto the URL before the value, giving the query "?MAC=m1".
        Assert.Equal("items", Run((mono, cb) => HttpRequest.GetRequest(mono, cb, server.Url + "GetItemInfo.aspx", "?MAC=", "m1")));
        Assert.Equal(new[] { "GET /GetItemInfo.aspx?MAC=m1 " }, server.Got);

        using Server failing = new Server(500, "oops");
        // A 500 answer still reaches the server exactly once, yet the callback receives null.
        Assert.Null(Run((mono, cb) => HttpRequest.GetRequest(mono, cb, failing.Url)));
        Assert.Single(failing.Got);
    }

    [Fact]
    public void CommonsButtonsPostThroughTheProxySettingToTheServerStandIn()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string dll = Path.Combine(AppContext.BaseDirectory, "GameServer.dll");
        using Process server = Process.Start(new ProcessStartInfo("dotnet", dll + " " + port) { RedirectStandardOutput = true });
        string output;
        try
        {
            while (!server.StandardOutput.ReadLine().Contains("Now listening")) { }
            using GameRun game = new GameRun();
            game.Settings["http_proxy"] = "http://127.0.0.1:" + port;
            // Presses three buttons by their labels, then one that does not exist, which the game
            // answers with an error line.
            output = game.Play("wait 1", "gui 测试购买按钮", "wait 1", "gui 测试按钮", "wait 1", "gui 测试购买按钮", "wait 1",
                "gui 没有的按钮", "quit");
        }
        finally { server.Kill(); }
        // Only lines that are exactly 0 or 1 are answers: the first purchase gets 0, the add-user
        // post gets 1, and the repeated purchase then gets 1.
        Assert.Equal(new[] { "0", "1", "1" }, output.Split('\n').Where(l => l == "0" || l == "1"));
        Assert.Contains("> gui 没有的按钮\nerror: no button 没有的按钮\n> quit", output);
        // Each post's MAC field is the device id that TalkingDataGA reports in-process.
        string mac = "MAC=" + TalkingDataGA.GetDeviceId();
        string[] posts = server.StandardOutput.ReadToEnd().Split('\n').Where(l => l.StartsWith("POST")).ToArray();
        Assert.Equal(new[] { "POST /BuyItem.aspx " + mac + "&BuyID=3 -> 0", "POST /AddNewUser.aspx " + mac + " -> 1",
            "POST /BuyItem.aspx " + mac + "&BuyID=3 -> 1" }, posts);
    }

    [Fact]
    public void Md5IsTheLowercaseHexDigestOfTheTextWithTheKey()
    {
        // md5("abcMD5_KEY_PLACEHOLDER"), as `md5sum` gives it
        Assert.Equal("99893d6839f986ba3b77d0edc8b4dab2", MD5.BuildMD5String("abc"));
        // The check ignores the case of the hex digits, and a changed text fails.
        Assert.True(MD5.CheckMD5("abc", "99893D6839F986BA3B77D0EDC8B4DAB2"));
        Assert.False(MD5.CheckMD5("abd", "99893d6839f986ba3b77d0edc8b4dab2"));
    }
}
