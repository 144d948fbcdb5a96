/*
 * Builds a Proforma through a fluent chain that starts from Create. Create fills the header codes,
 * currency and today's dates, and sets the Vevo object that the Vevo methods later write into. The
 * item methods append priced items and illustration text to one Tetelek list in call order, while
 * closing texts and the Egyeb block are created on first use. Build returns the held instance and
 * BuildXml passes it to DorlenixXmlSerializer.SerializeProforma.
 */
namespace Elojegyzes.Data.Dorlenix.Models
{
    public class ProformaBuilder
    {
        private readonly Proforma _proforma = new();

        public static ProformaBuilder Create(string azonosito, string vevoNev, string? vevoId = null)
        {
            return new ProformaBuilder
            {
                _proforma = {
                    Azon     = azonosito,
                    Jelleg   = "S",
                    Teljtip  = "N",
                    Afaelsz  = "B",
                    Deviza   = "HUF",
                    Szladatum = DateTime.Today,
                    Teljdatum = DateTime.Today,
                    Fizhatar  = DateTime.Today.AddDays(8),
                    Vevo = new ProformaVevo { Id = vevoId, Nev = vevoNev }
                }
            };
        }

        public ProformaBuilder WithDatumok(DateTime szlaDatum, DateTime teljDatum, DateTime fizHatar)
        {
            _proforma.Szladatum = szlaDatum;
            _proforma.Teljdatum = teljDatum;
            _proforma.Fizhatar = fizHatar;
            return this;
        }

        public ProformaBuilder WithFizmod(string fizmodNev, string? bankszamlaszam = null)
        {
            _proforma.Fizmodnev = fizmodNev;
            _proforma.Bankszamlaszam = bankszamlaszam;
            return this;
        }

        public ProformaBuilder WithVevoCim(Action<PartnerCim> configure)
        {
            _proforma.Vevo.Cim = new PartnerCim();
            configure(_proforma.Vevo.Cim);
            return this;
        }

        public ProformaBuilder WithVevoAdoszam(string adoszam, string tipus = "B")
        {
            _proforma.Vevo.Adoszam = new Adoszam { Tipus = tipus, Ertek = adoszam };
            return this;
        }

        public ProformaBuilder AddTetel(
            string szoveg,
            decimal nettoOsszeg,
            string afaKod,
            decimal afaSzazalek,
            decimal mennyiseg = 1m,
            string mennyisegiEgyseg = "db")
        {
            // Tax is rounded to whole units with decimal Math.Round's default banker's rounding:
            // net 1000 at 5 gives 50, net 10 at 5 gives 0.5 and rounds to 0, and net 30 at 5 gives
            // 1.5 and rounds to 2.
            var afaOsszeg = Math.Round(nettoOsszeg * (afaSzazalek / 100m), 0);
            // The net amount is the line total, and the unit price is derived from it without
            // rounding, e.g. 1000 over 3 gives 333.33…. A quantity of zero or below skips the
            // division and uses the total as the unit price.
            var egysegAr = mennyiseg > 0 ? nettoOsszeg / mennyiseg : nettoOsszeg;

            _proforma.Tetelek.Add(new ProformaTetel
            {
                Tettip = "S",
                Szoveg = szoveg,
                Osszeg = nettoOsszeg,
                Afakod = afaKod,
                Afaosszeg = afaOsszeg,
                Mennyiseg = mennyiseg,
                Meegysnev = mennyisegiEgyseg,
                Egysegar = egysegAr
            });
            return this;
        }

        public ProformaBuilder AddTetel(Action<ProformaTetel> configure)
        {
            // This overload computes nothing: tax, unit price and Tettip are all left to the
            // callback.
            var tetel = new ProformaTetel();
            configure(tetel);
            _proforma.Tetelek.Add(tetel);
            return this;
        }

        public ProformaBuilder AddIllusztracio(string szoveg)
        {
            _proforma.Tetelek.Add(new ProformaIllusztracio { Szoveg = szoveg });
            return this;
        }

        public ProformaBuilder AddZaradek(string szoveg)
        {
            _proforma.Zaradek ??= [];
            _proforma.Zaradek.Add(new ProformaZaradek { Szoveg = szoveg });
            return this;
        }

        public ProformaBuilder WithMunkaszam(string munkaszam)
        {
            _proforma.Egyeb ??= new ProformaEgyeb();
            _proforma.Egyeb.Munkaszam = munkaszam;
            return this;
        }

        public ProformaBuilder WithEgyeb(Action<ProformaEgyeb> configure)
        {
            // An existing Egyeb is reused rather than replaced, so WithMunkaszam and WithEgyeb can
            // be called in either order without losing each other's values.
            _proforma.Egyeb ??= new ProformaEgyeb();
            configure(_proforma.Egyeb);
            return this;
        }

        public Proforma Build() => _proforma;

        public string BuildXml() => DorlenixXmlSerializer.SerializeProforma(_proforma);
    }
}
