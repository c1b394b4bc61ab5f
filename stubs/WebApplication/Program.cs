//Stand-in for the clinic's web application, which these machines lack. Listens on localhost:5000 (or --urls):
//hands out the action's DeviceManagerParameters, and prints every other POST (activity, result, error report).
var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();

app.MapPost("/api/action/{deviceActionType}/{patientId}", (HttpRequest request, string deviceActionType, string patientId, string? minimumVersion, string? techicalSupportUrl) =>
{
    string host = request.Scheme + "://" + request.Host;
    return new
    {
        ActionParameters = new { DeviceActionType = deviceActionType, PatientID = patientId },
        ActivityEndpoint = host + "/api/activity",
        ActivityTimeoutSecond = 2,
        MinimumVersion = minimumVersion ?? "1.0",
        ResultEndpoint = host + "/api/result",
        ErrorEndpoint = host + "/api/Error",
        TechicalSupportUrl = techicalSupportUrl
    };
});

app.MapPost("/{**path}", async (HttpRequest request) =>
{
    Console.WriteLine("POST " + request.Path + " " + await new StreamReader(request.Body).ReadToEndAsync());
    return Results.Ok();
});

app.Run();
