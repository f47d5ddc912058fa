/*
 * Runs the weather service built by WeatherService.Build inside the test process on a loopback
 * port and routes outgoing HTTP through it as the proxy. It then builds the board with
 * Room.Weather, steps the loop and checks the city line and the three forecast panels. One test
 * builds its expected values from the service's default data file. The other passes an empty table
 * through the data setting and checks what the board falls back to.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

public class WeatherTests : SceneTest
{
    // Starts the services' stand-in on a free loopback port and makes it the proxy WWW goes through.
    static async Task<WebApplication> Serve(params string[] settings)
    {
        // Port 0 lets the system pick a free port, and service.Urls gives the real address once
        // StartAsync has run. The extra settings come last, so a "--data" argument reaches the
        // configuration.
        WebApplication service = WeatherService.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "Warning" }.Concat(settings).ToArray());
        await service.StartAsync();
        // DefaultProxy is process-wide, so every HttpClient using the default proxy goes through
        // this service from here on.
        HttpClient.DefaultProxy = new WebProxy(service.Urls.First());
        return service;
    }

    [Fact]
    public async Task BoardShowsTheThreeDayForecastOfTheCallersCity()
    {
        await using WebApplication service = await Serve();
        WeatherManager weather = Room.Weather("GB");
        Loop.Step(6);

        Assert.Equal("London, GB", weather.cityText.text);
        JsonNode days = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "weather.json")))["cities"]["London"];
        // The day's icon code picks the layers: 10 rain, 02 few clouds, 13 snow; the moon is left on.
        string[] layers = { "cloudBig sun moon rainBig", "cloudSmall sun moon", "cloudBig cloudSmall moon rainSmall" };
        for (int i = 0; i < 3; i++)
        {
            WeatherPanel panel = weather.foreUI[i];
            // Panel i is compared with day i + 1 of the data, so the first entry is not shown.
            JsonNode day = days[i + 1];
            // The expected weekday is taken from noon UTC of that day, converted to local time.
            // This matches the dt the service stamps on each day.
            Assert.Equal(DateTime.UtcNow.Date.AddDays(i + 1).AddHours(12).ToLocalTime().DayOfWeek.ToString(), panel.dayText.text);
            // Math.Round rounds halves to even, so a maximum of 12.5 is expected as "12" and 13.5
            // as "14".
            Assert.Equal(Math.Round((double)day["temp"]["max"]).ToString(), panel.hiText.text);
            Assert.Equal(Math.Round((double)day["temp"]["min"]).ToString(), panel.loText.text);
            Assert.Equal((string)day["weather"][0]["description"], panel.descrText.text);
            Assert.Equal(layers[i], Room.ShownLayers(panel.weatherIcon));
        }
    }

    [Fact]
    public async Task AnUnknownAddressGivesHereAndAnUnknownCityLeavesThePanelsAsTheyWere()
    {
        string data = Path.GetTempFileName();
        // With both tables empty, the address lookup answers a city of false and the forecast
        // answers 404.
        File.WriteAllText(data, "{ \"addresses\": {}, \"cities\": {} }");
        await using WebApplication service = await Serve("--data", data);
        WeatherManager weather = Room.Weather("GB");
        StringWriter errors = new StringWriter();
        TextWriter standardError = Console.Error;
        // Standard error is captured, then restored in finally, and the temp file is deleted there
        // even if stepping throws.
        Console.SetError(errors);
        try
        {
            Loop.Step(6);
        }
        finally
        {
            Console.SetError(standardError);
            File.Delete(data);
        }

        Assert.Equal("Here, GB", weather.cityText.text);
        Assert.Contains("FormatException", errors.ToString());
        Assert.All(weather.foreUI, panel => Assert.Null(panel.dayText.text));
        // An unknown city leaves every icon layer shown, named in Room.iconLayers order and joined
        // by spaces.
        Assert.All(weather.foreUI, panel => Assert.Equal(string.Join(" ", Room.iconLayers.Select(layer => layer.Name)), Room.ShownLayers(panel.weatherIcon)));
    }
}
