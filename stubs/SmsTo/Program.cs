// Stand-in for the SMS.to messaging API, for running this client on this machine.
// It checks what FenvaVoMessageService posts, prints each accepted message and answers it; it sends no SMS.
using System.Text.Json.Nodes;

// Maps five POST routes under /sms/ to one handler that answers 401 without a Token header, 422
// when text or recipients are missing, then prints one line per recipient and returns a
// route-specific success JSON.
var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();

foreach (var route in new[] { "sms", "flash", "campaigns", "personalised", "schedule" })
{
    app.MapPost("/sms/" + route, (HttpRequest request) => Accept(route, request));
}

app.Run();

static String Text(JsonNode node, String name)
{
    return node?[name] is JsonValue value && value.TryGetValue(out String text) && text != "" ? text : null;
}

static IResult Fail(int status, String message)
{
    return Results.Json(new { success = false, message }, statusCode: status);
}

static async Task<IResult> Accept(String route, HttpRequest request)
{
    var auth = request.Headers.Authorization.ToString();
    if (!auth.StartsWith("Token ") || auth.Substring(6).Trim() == "")
    {
        return Fail(401, "Authorization: Token <api key> is required");
    }

    var body = await JsonNode.ParseAsync(request.Body);
    var nested = route == "personalised" || route == "schedule";
    var messages = nested ? (body?["messages"] as JsonArray ?? new JsonArray()).ToArray() : new[] { body };
    var prefix = nested ? "messages." : "";
    var scheduledFor = Text(body, "scheduled_for");

    if (messages.Length == 0)
    {
        return Fail(422, "messages is required");
    }
    var sends = new List<(String To, String Text)>();
    foreach (var source in messages)
    {
        var text = Text(source, "message");
        var to = route == "campaigns"
            ? (source?["to"] as JsonArray ?? new JsonArray()).Select(number => number?.ToString()).ToArray()
            : new[] { Text(source, "to") };
        if (text == null)
        {
            return Fail(422, prefix + "message is required");
        }
        if (to.Length == 0 || to.Any(String.IsNullOrEmpty))
        {
            return Fail(422, prefix + "to is required");
        }
        sends.AddRange(to.Select(number => (number, text)));
    }
    if (route == "schedule" && scheduledFor == null)
    {
        return Fail(422, "scheduled_for is required");
    }

    var id = Guid.NewGuid().ToString();
    var when = route == "schedule" ? $" at {scheduledFor} {Text(body, "timezone")}".TrimEnd() : "";
    foreach (var send in sends)
    {
        Console.WriteLine($"{route} {id} from {Text(body, "sender_id")} to {send.To}{when}: {send.Text}");
    }

    return route switch
    {
        "sms" or "flash" => Results.Json(new { success = true, message = "Message queued", message_id = id }),
        "campaigns" => Results.Json(new { success = true, message = $"{sends.Count} messages queued", campaign_id = id }),
        _ => Results.Json(new { success = true, message = route == "schedule" ? "Message scheduled" : "Message queued" }),
    };
}
