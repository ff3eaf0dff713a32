// The small working replacement of the video portal's server, on loopback. It answers by the request's Host:
// another host is a proxied request for an outside site (the address service when it carries "mac", else a
// page from data/web/HOST/PATH); its own host serves the lists, members, favourites and the version.
// In served text {root} stands for the root, this server's own address.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class PortalServer
{
    const string EmptyList = "<?xml version=\"1.0\" encoding=\"utf-8\"?><items></items>";

    // The one entry that Program.cs and the tests call; favourites are kept in stateDir.
    public static WebApplication Build(string[] args, string dataDir, string stateDir)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        var app = builder.Build();
        Directory.CreateDirectory(stateDir);
        app.Run(context => Answer(context, app.Urls.First().TrimEnd('/') + "/", dataDir, stateDir));
        return app;
    }

    static async Task Answer(HttpContext context, string root, string dataDir, string stateDir)
    {
        var request = context.Request;
        var query = request.Query;
        var path = request.Path.Value.TrimStart('/');
        string reply;
        if (!string.Equals(request.Host.Value, new Uri(root).Authority, StringComparison.OrdinalIgnoreCase))
            reply = query.ContainsKey("mac")
                ? Convert.ToBase64String(Encoding.UTF8.GetBytes(root))
                : Read(Path.Combine(dataDir, "web", request.Host.Host, path), root);
        else if (path == "main/vip.php")
            reply = query["tip"] == "favori"
                ? Read(Path.Combine(stateDir, query["url"].ToString().Split('/').Last()), root) ?? EmptyList
                : Read(Path.Combine(dataDir, "vip.json"), root);
        else if (path == "check/check.php")
            reply = File.ReadLines(Path.Combine(dataDir, "members.txt")).Any(line => line.Trim() == query["mail"] + " " + query["parola"])
                ? "okmember" : "nomember";
        else if (path == "main/favekle.php")
            reply = ChangeFavourites(Path.Combine(stateDir, query["xmlname"]), items => items.Add(new XElement("channel",
                new XElement("title", query["isim"].ToString()),
                new XElement("logo_30x30", WithScheme(query["resim"])),
                new XElement("stream_url", WithScheme(query["stream"])),
                new XElement("description", query["aciklama"].ToString()),
                query["koruma"] == "true" ? new XElement("protected", "True") : null)));
        else if (path == "main/favsil.php")
            reply = ChangeFavourites(Path.Combine(stateDir, query["xmlname"]), items => items.Elements("channel")
                .Where(c => ((string)c.Element("stream_url"))?.Replace("http://", "") == query["stream"]).Remove());
        else if (path.StartsWith("data/"))
            reply = Read(Path.Combine(stateDir, path.Substring(5)), root);
        else if (path == "android/version")
            reply = Read(Path.Combine(dataDir, "version.txt"), root)?.Trim();
        else if (path == "main/ara.php")
            reply = EmptyList.Replace("<items></items>", new XElement("items", Directory.GetFiles(dataDir, "*.xml")
                .SelectMany(file => XDocument.Parse(Read(file, root)).Root.Elements("channel"))
                .Where(c => ((string)c.Element("title")).Contains(query["q"].ToString(), StringComparison.OrdinalIgnoreCase))).ToString());
        else
            reply = Read(Path.Combine(dataDir, path), root);

        if (reply == null)
            context.Response.StatusCode = StatusCodes.Status404NotFound;
        else
            await context.Response.WriteAsync(reply);
    }

    static string Read(string file, string root) => File.Exists(file) ? File.ReadAllText(file).Replace("{root}", root) : null;

    // listele strips "http://" from the addresses that it sends.
    static string WithScheme(string address) => address.Contains("://") ? address : "http://" + address;

    static string ChangeFavourites(string file, Action<XElement> change)
    {
        var items = XElement.Parse(File.Exists(file) ? File.ReadAllText(file) : EmptyList);
        change(items);
        File.WriteAllText(file, EmptyList.Replace("<items></items>", items.ToString()));
        return "ok";
    }
}
