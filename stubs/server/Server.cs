// Small working replacement for the clinic's server: the treatments and each icon's gallery items,
// read from data.json beside it, or from the file given as --data PATH.
using System;
using System.IO;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

public class Server
{
    public static void Main(string[] args)
    {
        Start(args).WaitForShutdown();
    }

    public static WebApplication Start(string[] args)
    {
        var app = WebApplication.Create(args);
        var data = JsonNode.Parse(File.ReadAllText(app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json")));
        app.MapGet("/mobile/getMobileJsonList.php", () => Results.Text(data["treatments"].ToJsonString(), "application/json"));
        app.MapGet("/mobile/getMobileJsonGallery.php", (string lng, string icon) =>
            Results.Text((data["gallery"][lng]?[icon] ?? new JsonArray()).ToJsonString(), "application/json"));
        app.Start();
        return app;
    }
}
