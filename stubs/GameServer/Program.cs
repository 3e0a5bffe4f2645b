// Stand-in for the game's server (Common.UrlBasc, http://203.0.113.17:90/), which can't be had: on 127.0.0.1, port
// from the first argument (default 8090), AddNewUser.aspx records the posted MAC (1 when new, else 0) and BuyItem.aspx
// answers 1 when the posted MAC was added before, else 0; each post is printed with its answer. The game reaches it
// through the setting http_proxy, so a request names the full URL (POST http://203.0.113.17:90/BuyItem.aspx), which
// Kestrel routes by its path.
HashSet<string> users = new HashSet<string>();
WebApplicationBuilder builder = WebApplication.CreateBuilder();
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
WebApplication app = builder.Build();
app.MapPost("/AddNewUser.aspx", async (HttpRequest r) => Answer(r.Path, await r.ReadFormAsync(), users.Add));
app.MapPost("/BuyItem.aspx", async (HttpRequest r) => Answer(r.Path, await r.ReadFormAsync(), users.Contains));
app.Run("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8090"));

string Answer(string page, IFormCollection form, Func<string, bool> yes)
{
    lock (users)
    {
        string answer = yes(form["MAC"]) ? "1" : "0";
        Console.WriteLine("POST " + page + " " + string.Join("&", form.Select(f => f.Key + "=" + f.Value)) + " -> " + answer);
        return answer;
    }
}
