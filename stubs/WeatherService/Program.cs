// Stands in for the two outside services the weather board asks: the geo-IP lookup and
// OpenWeatherMap's daily forecast. Set as the http_proxy, it answers both hosts' paths from its
// data file (weather.json beside it, or the file the "data" setting names).
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public static class WeatherService
{
    public static void Main(string[] args)
    {
        Build(args).Run();
    }

    public static WebApplication Build(string[] args)
    {
        WebApplication app = WebApplication.Create(args);
        string dataFile = app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "weather.json");
        JsonNode data = JsonNode.Parse(File.ReadAllText(dataFile));

        // The city of the caller's address, or false where the table has no record of it.
        app.MapGet("/api/en/short", (HttpContext context) =>
        {
            JsonNode city = data["addresses"][context.Connection.RemoteIpAddress.ToString()];
            return Results.Json(new JsonObject { ["city"] = city?.DeepClone() ?? false });
        });

        // q is "CITY,COUNTRY"; the city is found by name, case aside. Day i is dated noon UTC, i
        // days from today.
        app.MapGet("/data/2.5/forecast/daily", (string q, int? cnt) =>
        {
            string name = q.Split(',')[0];
            var city = data["cities"].AsObject().FirstOrDefault(c => string.Equals(c.Key, name, StringComparison.OrdinalIgnoreCase));
            if (city.Value == null)
            {
                return Results.Json(new JsonObject { ["cod"] = "404", ["message"] = "city not found" }, statusCode: 404);
            }

            DateTimeOffset noon = new DateTimeOffset(DateTime.UtcNow.Date.AddHours(12));
            JsonArray list = new JsonArray();
            foreach (JsonNode day in city.Value.AsArray().Take(cnt ?? int.MaxValue))
            {
                JsonNode dated = day.DeepClone();
                dated["dt"] = noon.AddDays(list.Count).ToUnixTimeSeconds();
                list.Add(dated);
            }
            return Results.Json(new JsonObject { ["cod"] = "200", ["city"] = new JsonObject { ["name"] = city.Key }, ["cnt"] = list.Count, ["list"] = list });
        });

        return app;
    }
}
