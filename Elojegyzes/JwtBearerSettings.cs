/// <summary>
/// Plain settable holder for issuer, audience and signing-key strings, with no defaults or
/// validation.
/// </summary>
public class JwtBearerSettings
{
    public string Issuer { get; set; }
    public string Audience { get; set; }
    public string SigningKey { get; set; }
}
