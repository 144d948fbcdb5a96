// Stand-in for the Dorlenix SOAP service: the operations DorlenixService calls, each answering in
// the shape of its reply type (field order as the client's data contracts declare them:
// statusz, hibauzenet, hibakod, then the payload). statusz 0 = success; otherwise hibakod and
// hibauzenet say what was wrong (DorlenixError from Store).
using System.Xml.Linq;

namespace Dorlenix.StandIn;

public class Service(Store store)
{
    public object Handle(SoapRequest r)
    {
        if (r.Operation == "getversion")
            return Store.Version;
        try
        {
            return r.Operation switch
            {
                "partner_create" => Head().Add("partnerid", store.CreatePartner(r.Str("partnerxml"), r.Str("azonosito")).Id),
                "partner_get" => Partners(store.PartnerByAzonosito(r.Str("azonosito"))),
                "partner_get_by_id" => Partners(store.PartnerById(r.Int("id"))),
                "partner_get_by_adoszam" => Partners(store.PartnersByAdoszam(r.Str("adoszamtip"), r.Str("adoszam"), r.Str("orszag"))),
                "partner_get_by_nev" => Partners(store.PartnersByNev(r.Str("nev"))),
                "partner_set_eszamla" => Done(() => store.SetEszamla(r.Int("partnerid"), r.Str("email"))),
                "navinfo_get" => NavInfo(store.NavInfo(r.Str("adoszam"))),
                "proforma_create" => Head().Add("proformaid", store.CreateProforma(r.Str("proforma_xml")).Id),
                "proforma_get_statusz" => Head().Add("proforma_statusz", store.ProformaByAzon(r.Str("azon")).Statusz),
                "proforma_pdf" => Head().Add("pdfdata", store.ProformaPdf(r.Str("azon"))),
                "proforma_sztorno" => Done(() => store.StornoProforma(r.Str("azon"))),
                "proforma_szamlaz" => Head().Add("szamla", SzamlaInfo(store.InvoiceProforma(r.Str("proforma_azon")))),
                "proforma_nyitott" => Head().Add("lista", store.OpenProformas(r.Int("partnerid"), r.Date("datumtol")).Select(p => Item("wstr_proforma_info", ProformaInfo(p))).ToList()),
                "szamla_pdf" => Head().Add("pdfdata", store.InvoicePdf(r.Str("szamlaszam"), r.Bool("set_nyomtatva") == true, false)),
                "eszamla_pdf" => Head().Add("pdfdata", store.InvoicePdf(r.Str("szamlaszam"), false, true)),
                "szamla_sztorno" => Head().Add("szamla", SzamlaInfo(store.StornoInvoice(r.Str("szamlaszam")))),
                "torzs_afa" => Head().Add("result", store.Torzs.Afa.Select(a => Item("wstr_afa", new Members()
                    .Add("id", a.Id).Add("szazalek", a.Szazalek).Add("kategoria", a.Kategoria).Add("jelleg", a.Jelleg).Add("zaradek", a.Zaradek))).ToList()),
                "torzs_fizmod" => Head().Add("result", store.Torzs.Fizmod.Select(f => Item("wstr_fizmod", new Members()
                    .Add("id", f.Id).Add("nev", f.Nev).Add("idegennev", f.Idegennev).Add("hataridotipus", f.Hataridotipus).Add("hatarido", f.Hatarido))).ToList()),
                "torzs_szolgaltatas_jegyzek" => Head().Add("result", store.Torzs.SzolgaltatasJegyzek.Select(s => Item("wstr_szolgaltatas_jegyzek", new Members()
                    .Add("id", s.Id).Add("kulso_azonosito", s.KulsoAzonosito).Add("kategoria", s.Kategoria).Add("tetelszoveg", s.Tetelszoveg)
                    .Add("idegennyelvu_szoveg", s.IdegennyelvuSzoveg).Add("afa", s.Afa).Add("egysegaras", s.Egysegaras).Add("egysegar", s.Egysegar)
                    .Add("mee", s.Mee).Add("szjkod", s.Szjkod).Add("atharitott", s.Atharitott).Add("kontir", s.Kontir).Add("megjegyzes", s.Megjegyzes))).ToList()),
                "torzs_bankszamla" => Head().Add("result", store.Torzs.Bankszamla.Select(b => Item("wstr_bankszamla", new Members()
                    .Add("id", b.Id).Add("kod", b.Kod).Add("nev", b.Nev).Add("szamlaszam", b.Szamlaszam).Add("deviza", b.Deviza).Add("egysegkod", b.Egysegkod))).ToList()),
                "penzugy_munkaszam_attekinto" => Attekinto(store.ByMunkaszam(r.Str("munkaszam"))),
                _ => throw new SoapClientException("Ismeretlen művelet: " + r.Operation)
            };
        }
        catch (DorlenixError e)
        {
            // Every reply type starts with statusz, hibauzenet, hibakod; its payload members follow
            // as nil (the client requires every member).
            var reply = new Members().Add("statusz", (short)1).Add("hibauzenet", e.Message).Add("hibakod", e.Kod);
            foreach (string member in Payload(r.Operation))
                reply.Add(member, null);
            return reply;
        }
    }

    /// <summary>The members after statusz, hibauzenet, hibakod in each operation's reply type.</summary>
    static string[] Payload(string operation) => operation switch
    {
        "partner_create" => ["partnerid"],
        "partner_get" or "partner_get_by_id" or "partner_get_by_adoszam" or "partner_get_by_nev"
            or "torzs_afa" or "torzs_fizmod" or "torzs_szolgaltatas_jegyzek" or "torzs_bankszamla" => ["result"],
        "navinfo_get" => ["nev", "adoszam", "ervenyes", "rovidnev", "csoportos_adoszam", "gazdasagi_tipus", "cim"],
        "proforma_create" => ["proformaid"],
        "proforma_get_statusz" => ["proforma_statusz"],
        "proforma_pdf" or "szamla_pdf" or "eszamla_pdf" => ["pdfdata"],
        "proforma_szamlaz" or "szamla_sztorno" => ["szamla"],
        "proforma_nyitott" => ["lista"],
        "penzugy_munkaszam_attekinto" => ["szamla", "proforma"],
        _ => []
    };

    static Members Head() => new Members().Add("statusz", (short)0).Add("hibauzenet", null).Add("hibakod", null);

    static Members Done(Action action)
    {
        action();
        return Head();
    }

    static XElement Item(string name, Members members) => Soap.Struct(name, members);

    static Members Partners(IEnumerable<PartnerRec> partners) =>
        Head().Add("result", partners.Select(p => Item("wstr_partner_get", new Members()
            .Add("id", p.Id).Add("nev", p.Nev).Add("tipus", p.Tipus).Add("azonosito", p.Azonosito).Add("orszag", p.Orszag)
            .Add("adoszamtip", p.AdoszamTip).Add("adoszam", p.Adoszam).Add("email", p.Email).Add("ervenyes", p.Ervenyes)
            .Add("pxml", p.Pxml))).ToList());

    static Members NavInfo(NavInfoRec n) => Head()
        .Add("nev", n.Nev).Add("adoszam", n.Adoszam).Add("ervenyes", n.Ervenyes).Add("rovidnev", n.Rovidnev)
        .Add("csoportos_adoszam", null).Add("gazdasagi_tipus", n.GazdasagiTipus)
        .Add("cim", n.Cimek.Select(c => Item("wstr_navcim", new Members()
            .Add("szekhely", c.Szekhely).Add("orszagkod", c.Orszagkod).Add("regio", null).Add("irsz", c.Irsz).Add("hely", c.Hely)
            .Add("kozter_neve", c.KozterNeve).Add("kozter_jellege", c.KozterJellege).Add("hazszam", c.Hazszam).Add("epulet", c.Epulet)
            .Add("lepcsohaz", c.Lepcsohaz).Add("emelet", c.Emelet).Add("ajto", c.Ajto).Add("hrsz", c.Hrsz))).ToList());

    static Members SzamlaInfo(SzamlaRec s) => new Members()
        .Add("szamlaszam", s.Szamlaszam).Add("egyebazon", s.Egyebazon).Add("sztorno", s.Sztorno ? "I" : "N").Add("jelleg", s.Proforma.Jelleg)
        .Add("partner_id", s.Proforma.PartnerId).Add("partner_nev", s.Proforma.PartnerNev)
        .Add("devnetosszeg", s.Elojel * s.Proforma.Netto).Add("devosszeg", s.Elojel * s.Proforma.Brutto).Add("deviza", s.Proforma.Deviza)
        .Add("egyenleg", s.Egyenleg).Add("jovairhato", s.Jovairhato)
        .Add("kiallitas", s.Kiallitas).Add("teljesites", s.Proforma.Teljdatum).Add("fizetes_hatarido", s.Proforma.Fizhatar)
        .Add("eszamla", s.Eszamla);

    static Members ProformaInfo(ProformaRec p) => new Members()
        .Add("azon", p.Azon).Add("statusz", p.Statusz).Add("jelleg", p.Jelleg).Add("partner_id", p.PartnerId).Add("partner_nev", p.PartnerNev)
        .Add("devosszeg", p.Brutto).Add("deviza", p.Deviza).Add("kiallitas", p.Szladatum).Add("teljesites", p.Teljdatum)
        .Add("fizetes_hatarido", p.Fizhatar);

    static Members Attekinto((List<SzamlaRec> szamlak, List<ProformaRec> proformak) a) => Head()
        .Add("szamla", a.szamlak.Select(s => Item("wstr_szamla_info", SzamlaInfo(s))).ToList())
        .Add("proforma", a.proformak.Select(p => Item("wstr_proforma_info", ProformaInfo(p))).ToList());
}
