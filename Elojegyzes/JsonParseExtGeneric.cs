using Newtonsoft.Json;

namespace Elojegyzes.Data.Extensions;

/// <summary>
/// Builds the entries of a change-log list: each entry is one JSON object naming the unit (Nip),
/// the logged record (Key), the kind of link (Tag), the linked id (Id), the action and the record's
/// after-image. The callers collect the entries and hand the list to AdminService.DbLog.
/// </summary>
public static class JsonParseExtGeneric<T>
{
    public static string AddItemToList(object nip, string key, string tag, string id, string action, T item)
    {
        return JsonConvert.SerializeObject(new
        {
            Nip = nip,
            Key = key,
            Tag = tag,
            Id = id,
            Action = action,
            Time = DateTime.Now,
            After = item
        });
    }
}
