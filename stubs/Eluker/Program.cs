// Stand-in for NEAK eLÜKER, the national travel-cost (útiköltség-térítés) request service that
// EESZTService reaches over HTTP: ElukerSave posts a request (JSON ElukerJsonClass) to the setting
// ElukerURL, ElukerList posts to /api/travelcostreqs on the same host with the query
// taj, date_from, date_to (date_type ETD: the care's start day) and medorg_code.
// Every answer is the reply EESZTService reads (IgenylistaResponse): message, status (1 done, 0 refused),
// error_code, error_txt, record_cnt, data (the requests).
// The requests it receives are kept, in the order received, in $ELOJEGYZES_ELUKER_DIR/requests.json
// (default /tmp/elojegyzes-eluker-<port>), and survive a restart. A request is refused when the TAJ
// is not 9 digits with a valid check digit, the supply type or doctor code is missing, care_from is not
// "yyyy-MM-dd HH:mm", or care_to (needed for supply type 2, otherwise optional) is not such a time or
// is before care_from. With ELOJEGYZES_ELUKER_USER set, username and password (body or query) must match
// it and ELOJEGYZES_ELUKER_PASSWORD.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();

string dir = Environment.GetEnvironmentVariable("ELOJEGYZES_ELUKER_DIR")
    ?? "/tmp/elojegyzes-eluker-" + (builder.Configuration["urls"] is string u ? new Uri(u.Split(';')[0]).Port : 5083);
Directory.CreateDirectory(dir);
string store = Path.Combine(dir, "requests.json");
string user = Environment.GetEnvironmentVariable("ELOJEGYZES_ELUKER_USER");
string password = Environment.GetEnvironmentVariable("ELOJEGYZES_ELUKER_PASSWORD");
var gate = new object();
JsonArray requests = File.Exists(store) ? JsonNode.Parse(File.ReadAllText(store)).AsArray() : new JsonArray();

static bool TajOk(string taj)
{
    if (taj is not { Length: 9 } || !taj.All(char.IsAsciiDigit)) return false;
    int sum = 0;
    for (int i = 0; i < 8; i++) sum += (taj[i] - '0') * (i % 2 == 0 ? 3 : 7);
    return sum % 10 == taj[8] - '0';
}
static bool Time(string s, out DateTime t) => DateTime.TryParseExact(s, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out t);
static IResult Answer(int status, int errorCode, string errorText, IEnumerable<JsonNode> data)
{
    var list = new JsonArray(data.Select(d => d.DeepClone()).ToArray());
    return Results.Json(new JsonObject
    {
        ["message"] = status == 1 ? "OK" : "ERROR", ["status"] = status, ["error_code"] = errorCode,
        ["error_txt"] = errorText, ["record_cnt"] = list.Count, ["data"] = list
    });
}
bool SignedIn(JsonObject body, HttpRequest request) => user == null
    || ((string)body?["username"] ?? (string)request.Query["username"]) == user && ((string)body?["password"] ?? (string)request.Query["password"]) == password;

app.MapPost("/{**path}", async (HttpRequest request, string path) =>
{
    JsonObject body;
    try { body = (await JsonNode.ParseAsync(request.Body)) as JsonObject; }
    catch (JsonException) { return Answer(0, 400, "Hibás JSON.", []); }
    if (!SignedIn(body, request)) return Answer(0, 401, "Hibás felhasználónév vagy jelszó.", []);

    if (path?.TrimEnd('/') == "api/travelcostreqs")
    {
        string taj = request.Query["taj"];
        if (!DateTime.TryParseExact(request.Query["date_from"], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var from)
            || !DateTime.TryParseExact(request.Query["date_to"], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var to))
            return Answer(0, 2, "Hibás dátum.", []);
        string medorg = request.Query["medorg_code"];
        lock (gate)
            return Answer(1, 0, "", requests.Where(r => (string)r["taj"] == taj
                && (string.IsNullOrEmpty(medorg) || (string)r["medorg_code"] == medorg)
                && Time((string)r["care_from"], out var t) && t.Date >= from && t.Date <= to));
    }

    if (body == null) return Answer(0, 400, "Hiányzó kérés.", []);
    string supply = (string)body["supply_type"];
    if (!TajOk((string)body["taj"])) return Answer(0, 10, "Hibás TAJ szám.", []);
    if (string.IsNullOrEmpty(supply)) return Answer(0, 11, "Hiányzó ellátástípus.", []);
    if (string.IsNullOrEmpty((string)body["doctor_code"])) return Answer(0, 12, "Hiányzó orvos azonosító.", []);
    if (!Time((string)body["care_from"], out var careFrom)) return Answer(0, 13, "Hibás ellátás kezdete.", []);
    string careTo = (string)body["care_to"];
    if ((supply == "2" || !string.IsNullOrEmpty(careTo)) && (!Time(careTo, out var end) || end < careFrom))
        return Answer(0, 14, "Hibás ellátás vége.", []);

    lock (gate)
    {
        int id = requests.Count + 1;
        var item = new JsonObject
        {
            ["id"] = id, ["created_at"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
            ["serial_number"] = $"ELUKER-{DateTime.Now:yyyy}-{id:000000}",
            ["doctor_code"] = (string)body["doctor_code"], ["doctor_code_type"] = (string)body["doctor_code_type"],
            ["taj"] = (string)body["taj"], ["supply_type_code"] = supply, ["supply_type_name"] = null,
            ["travelcost_fort"] = (string)body["travelcost_fort"], ["travelcost_back"] = (string)body["travelcost_back"],
            ["public_transport_fort"] = (string)body["public_transport_fort"], ["public_transport_back"] = (string)body["public_transport_back"],
            ["escort_fort"] = (string)body["escort_fort"], ["escort_back"] = (string)body["escort_back"],
            ["care_identifier"] = (string)body["care_identifier"], ["care_from"] = (string)body["care_from"], ["care_to"] = careTo,
            ["medorg_code"] = (string)body["medorg_code"], ["tek_status"] = "BEKULDOTT",
            ["is_territorial_care"] = (string)body["is_territorial_care"]
        };
        requests.Add(item);
        File.WriteAllText(store, requests.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        return Answer(1, 0, "", [item]);
    }
});

app.Run();
