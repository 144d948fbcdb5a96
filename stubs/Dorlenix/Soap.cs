// Stand-in for the Dorlenix SOAP service: the SOAP 1.1 envelope. A request body holds one element
// named after the operation (namespace http://tempurl.org) whose children are the parameters; a
// reply is <opResponse xmlns="http://tempurl.org"><opResult>...</opResult></opResponse>, members
// in the declared order of the reply type, null as xsi:nil, as the DataContract client reads them.
using System.Xml;
using System.Xml.Linq;

namespace Dorlenix.StandIn;

public class SoapClientException(string message) : Exception(message);

public record SoapRequest(string Operation, Dictionary<string, string> Args)
{
    public string Str(string name) => Args.TryGetValue(name, out var v) ? v : null;

    public int? Int(string name) => string.IsNullOrEmpty(Str(name)) ? null : XmlConvert.ToInt32(Str(name));

    public bool? Bool(string name) => string.IsNullOrEmpty(Str(name)) ? null : XmlConvert.ToBoolean(Str(name));

    public DateTime? Date(string name) => string.IsNullOrEmpty(Str(name)) ? null
        : XmlConvert.ToDateTime(Str(name), XmlDateTimeSerializationMode.RoundtripKind);
}

public static class Soap
{
    public static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";
    public static readonly XNamespace T = "http://tempurl.org";
    public static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

    public static SoapRequest ParseRequest(string body)
    {
        XDocument doc;
        try { doc = XDocument.Parse(body); }
        catch (XmlException ex) { throw new SoapClientException("A kérés nem XML: " + ex.Message); }
        var op = doc.Root?.Element(Env + "Body")?.Elements().FirstOrDefault()
            ?? throw new SoapClientException("A kérésben nincs SOAP 1.1 Body.");
        if (op.Name.Namespace != T)
            throw new SoapClientException("Ismeretlen névtér: " + op.Name.NamespaceName);
        var args = new Dictionary<string, string>();
        foreach (var p in op.Elements())
            args[p.Name.LocalName] = (string)p.Attribute(Xsi + "nil") == "true" ? null : p.Value;
        return new SoapRequest(op.Name.LocalName, args);
    }

    public static string Reply(string operation, object result)
    {
        var resultElement = result is Members m
            ? Struct(operation + "Result", m)
            : Field(operation + "Result", result);
        var env = new XElement(Env + "Envelope",
            new XAttribute(XNamespace.Xmlns + "soap", Env),
            new XAttribute(XNamespace.Xmlns + "xsi", Xsi),
            new XElement(Env + "Body",
                new XElement(T + (operation + "Response"), new XAttribute("xmlns", T), resultElement)));
        return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + env.ToString(SaveOptions.DisableFormatting);
    }

    public static string Fault(string message)
    {
        var env = new XElement(Env + "Envelope",
            new XAttribute(XNamespace.Xmlns + "soap", Env),
            new XElement(Env + "Body",
                new XElement(Env + "Fault",
                    new XElement("faultcode", "soap:Client"),
                    new XElement("faultstring", message))));
        return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + env.ToString(SaveOptions.DisableFormatting);
    }

    /// <summary>A data contract value: its members in order.</summary>
    public static XElement Struct(string name, Members members) =>
        new(T + name, members.Select(x => Field(x.Name, x.Value)));

    static XElement Field(string name, object value) => value switch
    {
        null => new XElement(T + name, new XAttribute(Xsi + "nil", "true")),
        Members m => Struct(name, m),
        IEnumerable<XElement> items => new XElement(T + name, items),
        string s => new XElement(T + name, s),
        bool b => new XElement(T + name, XmlConvert.ToString(b)),
        DateTime d => new XElement(T + name, XmlConvert.ToString(d, XmlDateTimeSerializationMode.Unspecified)),
        decimal d => new XElement(T + name, XmlConvert.ToString(d)),
        int i => new XElement(T + name, XmlConvert.ToString(i)),
        short s => new XElement(T + name, XmlConvert.ToString(s)),
        byte[] bytes => new XElement(T + name, Convert.ToBase64String(bytes)),
        _ => throw new InvalidOperationException("Nem írható érték: " + value.GetType())
    };
}

/// <summary>The members of a reply type in declared order (name, value).</summary>
public class Members : List<(string Name, object Value)>
{
    public Members Add(string name, object value)
    {
        base.Add((name, value));
        return this;
    }
}
