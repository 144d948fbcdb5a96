/*
 * Maps a Proforma document and its vevo, tetel, zaradek and egyeb parts onto XML elements for
 * XmlSerializer, and turns these objects, or a Partner, into indented XML text declared as UTF-8
 * and back. DorlenixXmlSerializer keeps one serializer per root type plus a shared namespace
 * table. Each public method routes through one generic Serialize or Deserialize helper, so both
 * types get the same writer settings and the same default namespace. Properties with initializers
 * hold the value used when an element is absent on reading or never set before writing.
 */
namespace Elojegyzes.Data.Dorlenix.Models;

using System.Xml.Serialization;

#region Proforma

/// <summary>
/// The namespace set here applies to the root, and child elements that name no namespace of their
/// own are written in it as well.
/// </summary>
[XmlRoot("proforma", Namespace = "https://dorlenix.hu/types")]
public class Proforma
{
	[XmlElement("azon")]                public string Azon { get; set; } = string.Empty;
	[XmlElement("eredeti_szamlaszam")]  public string? EredetiSzamlaszam { get; set; }

	/// <summary>
	/// When not set, serializing writes S, N, B and HUF for these four elements, and reading a
	/// document that omits them leaves the same values in place.
	/// </summary>
	[XmlElement("jelleg")]              public string Jelleg { get; set; } = "S";
	/// <summary>
	/// Non-nullable dates are always written, and an unset one goes out as DateTime.MinValue. The
	/// nullable dates below are left out entirely when null.
	/// </summary>
	[XmlElement("szladatum")]           public DateTime Szladatum { get; set; }
	[XmlElement("teljdatum")]           public DateTime Teljdatum { get; set; }
	[XmlElement("fizhatar")]            public DateTime Fizhatar { get; set; }
	[XmlElement("konyvnap")]            public DateTime? Konyvnap { get; set; }
	[XmlElement("elsznaptol")]          public DateTime? Elsznaptol { get; set; }
	[XmlElement("elsznapig")]           public DateTime? Elsznapig { get; set; }
	[XmlElement("teljtip")]             public string Teljtip { get; set; } = "N";
	[XmlElement("afaelsz")]             public string Afaelsz { get; set; } = "B";
	[XmlElement("deviza")]              public string Deviza { get; set; } = "HUF";
	[XmlElement("fizmodnev")]           public string? Fizmodnev { get; set; }
	[XmlElement("bankszamlaszam")]      public string? Bankszamlaszam { get; set; }
	[XmlElement("megjegyzes")]          public string? Megjegyzes { get; set; }

	[XmlElement("vevo")]                public ProformaVevo Vevo { get; set; } = new();

	/// <summary>
	/// Items sit under one tetelek wrapper and keep their order. The runtime type of each item
	/// picks its element name, tetel or illtetel, and on reading the element name picks the class
	/// to build. An object of any other type cannot be serialized here, and a missing wrapper
	/// leaves the list empty.
	/// </summary>
	[XmlArray("tetelek")]
	[XmlArrayItem("tetel",    typeof(ProformaTetel))]
	[XmlArrayItem("illtetel", typeof(ProformaIllusztracio))]
	public List<object> Tetelek { get; set; } = [];

	/// <summary>
	/// With XmlElement instead of XmlArray, each entry is a repeated zaradek element placed
	/// directly under the root with no wrapper, and a null list writes none.
	/// </summary>
	[XmlElement("zaradek")]             public List<ProformaZaradek>? Zaradek { get; set; }
	[XmlElement("egyeb")]               public ProformaEgyeb? Egyeb { get; set; }
}

public class ProformaVevo
{
	[XmlElement("id")]              public string? Id { get; set; }
	[XmlElement("nev")]             public string Nev { get; set; } = string.Empty;
	[XmlElement("reszlegnev")]      public string? Reszlegnev { get; set; }
	[XmlElement("adoszam")]         public Adoszam? Adoszam { get; set; }
	[XmlElement("cstagadoszam")]    public string? Cstagadoszam { get; set; }
	[XmlElement("csasz")]           public string? Csasz { get; set; }
	[XmlElement("cim")]             public PartnerCim? Cim { get; set; }
}

public class ProformaTetel
{
	[XmlElement("tettip")]      public string? Tettip { get; set; }
	[XmlElement("szoveg")]      public string Szoveg { get; set; } = string.Empty;
	[XmlElement("osszeg")]      public decimal Osszeg { get; set; }
	[XmlElement("afakod")]      public string? Afakod { get; set; }
	[XmlElement("afaosszeg")]   public decimal Afaosszeg { get; set; }
	[XmlElement("mennyiseg")]   public decimal? Mennyiseg { get; set; }
	[XmlElement("meegysnev")]   public string? Meegysnev { get; set; }
	[XmlElement("egysegar")]    public decimal? Egysegar { get; set; }
	[XmlElement("kontir")]      public string? Kontir { get; set; }
	[XmlElement("formatum")]    public string? Formatum { get; set; }
	[XmlElement("szolgjid")]    public string? Szolgjid { get; set; }
	[XmlElement("szolgj_kulso_azon")] public string? Szolgj_kulso_azon { get; set; }
	[XmlElement("hivszla")]     public string? Hivszla { get; set; }
	[XmlElement("beker")]       public decimal? Beker { get; set; }
}

public class ProformaIllusztracio
{
	[XmlElement("szoveg")]      public string? Szoveg { get; set; }
	[XmlElement("osszeg")]      public decimal? Osszeg { get; set; }
	[XmlElement("afakod")]      public string? Afakod { get; set; }
	[XmlElement("afaosszeg")]   public decimal? Afaosszeg { get; set; }
	[XmlElement("mennyiseg")]   public decimal? Mennyiseg { get; set; }
	[XmlElement("meegysnev")]   public string? Meegysnev { get; set; }
	[XmlElement("formatum")]    public string? Formatum { get; set; }
}

public class ProformaZaradek
{
	[XmlElement("szoveg")]  public string Szoveg { get; set; } = string.Empty;
}

public class ProformaEgyeb
{
	[XmlElement("modul")]       public string? Modul { get; set; }
	/// <summary>
	/// Like Zaradek, each entry becomes a repeated adat element inside egyeb with no wrapper.
	/// </summary>
	[XmlElement("adat")]        public List<EgyebAdat>? Adat { get; set; }
	[XmlElement("szamlatomb")]  public string? Szamlatomb { get; set; }
	[XmlElement("fizmodkod")]   public string? Fizmodkod { get; set; }
	[XmlElement("munkaszam")]   public string? Munkaszam { get; set; }
	[XmlElement("bankszlakod")]  public string? Bankszlakod { get; set; }
	[XmlElement("konyvnaptip")]  public string? Konyvnaptip { get; set; }
	[XmlElement("utasitas")]    public string? Utasitas { get; set; }
}

public class EgyebAdat
{
	[XmlElement("kod")]   public string Kod { get; set; } = string.Empty;
	[XmlElement("ertek")] public string Ertek { get; set; } = string.Empty;
}

#endregion

#region XML Serializer

public static class DorlenixXmlSerializer
{
	/// <summary>
	/// Built once per root type and reused by every call, rather than constructed per request.
	/// </summary>
	private static readonly XmlSerializer PartnerSerializer =
		new(typeof(Partner));

	private static readonly XmlSerializer ProformaSerializer =
		new(typeof(Proforma));

	private static readonly XmlSerializerNamespaces Namespaces;

	static DorlenixXmlSerializer()
	{
		Namespaces = new XmlSerializerNamespaces();
		// Mapping the empty prefix to this namespace makes it the default xmlns on the root.
		// Passing an explicit table also stops the serializer adding its usual xsi and xsd
		// declarations. The same table is used for Partner output.
		Namespaces.Add(string.Empty, "https://dorlenix.hu/types");
	}

	public static string SerializePartner(Partner partner)
	{
		return Serialize(partner, PartnerSerializer);
	}

	public static string SerializeProforma(Proforma proforma)
	{
		return Serialize(proforma, ProformaSerializer);
	}

	public static Partner? DeserializePartner(string xml)
	{
		return Deserialize<Partner>(xml, PartnerSerializer);
	}

	public static Proforma? DeserializeProforma(string xml)
	{
		return Deserialize<Proforma>(xml, ProformaSerializer);
	}

	private static string Serialize<T>(T obj, XmlSerializer serializer)
	{
		// StringWriter reports UTF-16, and an XmlWriter over a TextWriter takes the declared
		// encoding from that writer rather than from settings. This subclass therefore makes the
		// declaration read utf-8 even though the result is a .NET string.
		using var writer = new Utf8StringWriter();
		var settings = new System.Xml.XmlWriterSettings
		{
			Indent      = true,
			IndentChars = "  ",
			OmitXmlDeclaration = false,
			Encoding    = System.Text.Encoding.UTF8,
		};
		using var xmlWriter = System.Xml.XmlWriter.Create(writer, settings);
		serializer.Serialize(xmlWriter, obj, Namespaces);
		return writer.ToString();
	}

	private sealed class Utf8StringWriter : StringWriter
	{
		public override System.Text.Encoding Encoding => System.Text.Encoding.UTF8;
	}

	/// <summary>
	/// Malformed XML, or a root element that does not match the serializer's type, makes
	/// Deserialize throw InvalidOperationException instead of returning null.
	/// </summary>
	private static T? Deserialize<T>(string xml, XmlSerializer serializer)
	{
		using var reader = new StringReader(xml);
		return (T?)serializer.Deserialize(reader);
	}
}

#endregion
