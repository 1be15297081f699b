// A stand-in for the game's ranking server, not the server: it takes POST /highscore on this
// machine's port given on the command line, prints each submission's fields on one line and
// answers with what it recorded. Usage: RankingServer PORT
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

HttpListener listener = new HttpListener();
listener.Prefixes.Add($"http://+:{args[0]}/");
listener.Start();
Console.WriteLine("ranking server stand-in listening on port " + args[0]);
while (true)
{
    HttpListenerContext context = listener.GetContext();
    string answer = "not found";
    context.Response.StatusCode = 404;
    if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/highscore")
    {
        var fields = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
        Console.WriteLine("submission: " + string.Join(" ", fields.AllKeys.Select(key => key + "=" + fields[key])));
        answer = $"recorded key {fields["key"]}, level {fields["level"]}, score {fields["score"]}";
        context.Response.StatusCode = 200;
    }
    byte[] body = Encoding.UTF8.GetBytes(answer);
    context.Response.OutputStream.Write(body);
    context.Response.Close();
}
