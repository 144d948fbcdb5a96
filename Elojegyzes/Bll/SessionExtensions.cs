/*
 * Extension methods that store any value in the ASP.NET Core session as a JSON string under a key
 * and read it back.
 */
using System.Text.Json;

namespace Elojegyzes.Bll;
using Microsoft.AspNetCore.Http;

public static class SessionExtensions
{
    public static void Set<T>(this ISession session,
                              string key,
                              T value) =>
        session.SetString(key,
        	Newtonsoft.Json.JsonConvert.SerializeObject(value));

    public static T? Get<T>(this ISession session,
                                string key)
    {
        var value = session.GetString(key);
        // A missing key yields default, for example null for a class.
        return value == null ? default : Newtonsoft.Json.JsonConvert.DeserializeObject<T>(value);
    }
}
