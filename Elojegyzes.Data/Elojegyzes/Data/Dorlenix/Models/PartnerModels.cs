/*
 * Describes the partner record as plain classes mapped to XML through System.Xml.Serialization
 * attributes. Partner is the root element in its namespace, and its nullable properties hold
 * nested blocks for person or company data, department, addresses, contact entries, identifiers
 * and e-invoice settings. XmlSerializer leaves out an element whose property is null, so an unset
 * block or field is absent from the output, while properties initialised to a string are always
 * written. Tipus and the presence of Szemely or Ceg are independent properties, and no code here
 * ties them together.
 */
using System.Xml.Serialization;

namespace Elojegyzes.Data.Dorlenix.Models
{
    [XmlRoot("partner", Namespace = "https://dorlenix.hu/types")]
    public class Partner
    {
        [XmlElement("id")]
        public string? Id { get; set; }

        [XmlElement("tipus")]
        public string Tipus { get; set; } = "M"; // M=magánszemély, C=cég

        [XmlElement("nev")]
        public string Nev { get; set; } = string.Empty;

        [XmlElement("szemely")]
        public Szemely? Szemely { get; set; }

        [XmlElement("ceg")]
        public Ceg? Ceg { get; set; }

        [XmlElement("reszleg")]
        public Reszleg? Reszleg { get; set; }

        [XmlElement("orszag")]
        public string? Orszag { get; set; }

        [XmlElement("nyelv")]
        public string? Nyelv { get; set; }

        [XmlElement("bankszamla")]
        public string? Bankszamla { get; set; }

        [XmlElement("megjegyzes")]
        public string? Megjegyzes { get; set; }

        [XmlElement("cimek")]
        public Cimek? Cimek { get; set; }

        [XmlElement("elerhetosegek")]
        public Elerhetosegek? Elerhetosegek { get; set; }

        [XmlElement("azonositok")]
        public Azonositok? Azonositok { get; set; }

        [XmlElement("eszamla")]
        public Eszamla? Eszamla { get; set; }

        [XmlElement("ervenyes")]
        public string? Ervenyes { get; set; }
    }

    public class Szemely
    {
        [XmlElement("elonev")]
        public string? Elonev { get; set; }

        [XmlElement("vezeteknev")]
        public string? Vezeteknev { get; set; }

        [XmlElement("keresztnev")]
        public string? Keresztnev { get; set; }

        [XmlElement("neme")]
        public string? Neme { get; set; }

        [XmlElement("csaladiallapot")]
        public string? Csaladiallapot { get; set; }

        [XmlElement("szulnev")]
        public string? Szulnev { get; set; }

        [XmlElement("szulhely")]
        public string? Szulhely { get; set; }

        /// <summary>
        /// Omitted when null; otherwise written in XmlSerializer's xs:dateTime form, which includes
        /// a time part.
        /// </summary>
        [XmlElement("szulido")]
        public DateTime? Szulido { get; set; }

        [XmlElement("anyjaneve")]
        public string? Anyjaneve { get; set; }
    }

    public class Ceg
    {
        [XmlElement("adoszam")]
        public Adoszam? Adoszam { get; set; }

        [XmlElement("csasz")]
        public string? Csasz { get; set; }

        /// <summary>
        /// Written as the XML Schema boolean text true or false, and left out when null.
        /// </summary>
        [XmlElement("kisadozo")]
        public bool? Kisadozo { get; set; }

        [XmlElement("kshstat")]
        public string? Kshstat { get; set; }

        [XmlElement("hivnev")]
        public string? Hivnev { get; set; }

        [XmlElement("kepviselo")]
        public Kepviselo? Kepviselo { get; set; }
    }

    /// <summary>
    /// Serializes as one element whose type code is an attribute and whose number is the text, e.g.
    /// Tipus "B" and Ertek "123" give &lt;adoszam tipus="B"&gt;123&lt;/adoszam&gt;.
    /// </summary>
    public class Adoszam
    {
        [XmlAttribute("tipus")]
        public string Tipus { get; set; } = "B";

        [XmlText]
        public string Ertek { get; set; } = string.Empty;
    }

    public class Kepviselo
    {
        [XmlElement("nev")]
        public string? Nev { get; set; }

        [XmlElement("cim")]
        public string? Cim { get; set; }

        [XmlElement("szemigszam")]
        public string? Szemigszam { get; set; }

        [XmlElement("szulnev")]
        public string? Szulnev { get; set; }

        [XmlElement("szulhely")]
        public string? Szulhely { get; set; }

        [XmlElement("szulido")]
        public DateTime? Szulido { get; set; }

        [XmlElement("anyja_neve")]
        public string? AnyjanNeve { get; set; }
    }

    public class Reszleg
    {
        [XmlElement("reszlegkod")]
        public string? Reszlegkod { get; set; }

        [XmlElement("reszlegnev")]
        public string? Reszlegnev { get; set; }

        /// <summary>
        /// Initialised to an empty string rather than null, so an empty ceg_id element is emitted
        /// even when it is never set.
        /// </summary>
        [XmlElement("ceg_id")]
        public string CegId { get; set; } = string.Empty;
    }

    public class Cimek
    {
        [XmlElement("szamlazasi_cim")]
        public PartnerCim? SzamlazasiCim { get; set; }

        [XmlElement("levelezesi_cim")]
        public PartnerCim? LevelezesiCim { get; set; }

        /// <summary>
        /// XmlElement on a list writes each item as its own repeated egyeb_cim element directly
        /// inside cimek, with no wrapper element.
        /// </summary>
        [XmlElement("egyeb_cim")]
        public List<PartnerCim>? EgyebCim { get; set; }
    }

    public class PartnerCim
    {
        [XmlElement("cimnev")]
        public string? Cimnev { get; set; }

        [XmlElement("osszetettcim")]
        public string? Osszetettcim { get; set; }

        [XmlElement("kozterulet_neve")]
        public string? KozteruletNeve { get; set; }

        [XmlElement("kozterulet_jellege")]
        public string? KozteruletJellege { get; set; }

        [XmlElement("hazszam")]
        public string? Hazszam { get; set; }

        [XmlElement("epulet")]
        public string? Epulet { get; set; }

        [XmlElement("lepcsohaz")]
        public string? Lepcsohaz { get; set; }

        [XmlElement("emelet")]
        public string? Emelet { get; set; }

        [XmlElement("ajto")]
        public string? Ajto { get; set; }

        [XmlElement("hrsz")]
        public string? Hrsz { get; set; }

        [XmlElement("postafiok")]
        public string? Postafiok { get; set; }

        /// <summary>
        /// These three defaults mean every PartnerCim written out carries an orszag of HU and,
        /// unless set, empty iranyitoszam and telepules elements; assigning null drops them.
        /// </summary>
        [XmlElement("orszag")]
        public string? Orszag { get; set; } = "HU";

        [XmlElement("iranyitoszam")]
        public string? Iranyitoszam { get; set; } = string.Empty;

        [XmlElement("telepules")]
        public string? Telepules { get; set; } = string.Empty;
    }

    public class Elerhetosegek
    {
        /// <summary>
        /// Initialised to an empty list so builders can Add without a null check. Items appear as
        /// repeated elerhetoseg children, and an empty list writes only the empty elerhetosegek
        /// container.
        /// </summary>
        [XmlElement("elerhetoseg")]
        public List<Elerhetoseg> Elerhetoseg { get; set; } = new();
    }

    public class Elerhetoseg
    {
        [XmlElement("tipus")]
        public string Tipus { get; set; } = string.Empty;

        [XmlElement("ertek")]
        public string Ertek { get; set; } = string.Empty;

        [XmlElement("megjegyzes")]
        public string? Megjegyzes { get; set; }

        [XmlElement("dm")]
        public string? Dm { get; set; }
    }

    public class Azonositok
    {
        /// <summary>
        /// When null, no azon element is written; when set, one azon element is written per item.
        /// </summary>
        [XmlElement("azon")]
        public List<PartnerAzon>? Azon { get; set; }
    }

    public class PartnerAzon
    {
        [XmlElement("id")]
        public string Id { get; set; } = string.Empty;
        
        [XmlElement("ertek")]
        public string Ertek { get; set; } = string.Empty;
    }

    /// <summary>
    /// Tipus, Email and Azonosito become attributes of eszamla and Ertek becomes its text. Ertek
    /// stays "N" unless set, and PartnerBuilder.WithEszamla sets it to "I".
    /// </summary>
    public class Eszamla
    {
        [XmlAttribute("tipus")]
        public string? Tipus { get; set; }

        [XmlAttribute("email")]
        public string? Email { get; set; }

        [XmlAttribute("azonosito")]
        public string? Azonosito { get; set; }

        [XmlText]
        public string Ertek { get; set; } = "N";
    }
}
