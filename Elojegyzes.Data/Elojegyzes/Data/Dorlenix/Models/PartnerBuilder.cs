/*
 * Assembles a Partner step by step through a fluent chain. One of the two static factories seeds
 * the type code, name and country. The With methods then fill or replace sub-objects, or append
 * contact entries, on the single Partner the builder holds, and each returns the same builder.
 * Build hands out that held instance itself and BuildXml passes it to
 * DorlenixXmlSerializer.SerializePartner, so calls made afterwards still change a Partner already
 * returned.
 */
namespace Elojegyzes.Data.Dorlenix.Models
{
    public class PartnerBuilder
    {
        /// <summary>
        /// Readonly fixes only the reference. The factories fill this instance through nested
        /// object initializers, which set its properties rather than assigning the field.
        /// </summary>
        private readonly Partner _partner = new();

        public static PartnerBuilder CreateMaganszemely(string nev)
        {
            return new PartnerBuilder
            {
                _partner = { Tipus = "M", Nev = nev, Orszag = "HU" }
            };
        }

        public static PartnerBuilder CreateCeg(string nev, string adoszam)
        {
            // Company partners start with an empty-string country and an Adoszam whose type
            // attribute is "B"; WithOrszag can replace the country afterwards.
            return new PartnerBuilder
            {
                _partner = {
                    Tipus = "C",
                    Nev = nev,
                    Orszag = "",
                    Ceg = new Ceg
                    {
                        Adoszam = new Adoszam { Tipus = "B", Ertek = adoszam }
                    }
                }
            };
        }

        public PartnerBuilder WithOrszag(string orszagKod)
        {
            _partner.Orszag = orszagKod;
            return this;
        }

        public PartnerBuilder WithSzemely(Action<Szemely> configure)
        {
            // Each call discards any earlier Szemely, so values from a previous WithSzemely are
            // lost; the callback only ever sees the fresh object.
            _partner.Szemely = new Szemely();
            configure(_partner.Szemely);
            return this;
        }

        public PartnerBuilder WithSzamlazasiCim(Action<PartnerCim> configure)
        {
            // The Cimek container is created only once, so setting the billing address keeps a
            // mailing address already set, and the other way round.
            _partner.Cimek ??= new Cimek();
            _partner.Cimek.SzamlazasiCim = new PartnerCim();
            configure(_partner.Cimek.SzamlazasiCim);
            return this;
        }

        public PartnerBuilder WithLevelezesiCim(Action<PartnerCim> configure)
        {
            _partner.Cimek ??= new Cimek();
            _partner.Cimek.LevelezesiCim = new PartnerCim();
            configure(_partner.Cimek.LevelezesiCim);
            return this;
        }

        public PartnerBuilder WithEmail(string email, bool dmEngedellyel = true)
        {
            _partner.Elerhetosegek ??= new Elerhetosegek();
            // This appends and never replaces: calling twice with the same address yields two
            // entries. Dm is set only here, so phone and generic entries leave it null.
            _partner.Elerhetosegek.Elerhetoseg.Add(new Elerhetoseg
            {
                Tipus = "E",
                Ertek = email,
                Dm = dmEngedellyel ? "I" : "N"
            });
            return this;
        }

        public PartnerBuilder WithTelefon(string telefon, bool mobil = true)
        {
            _partner.Elerhetosegek ??= new Elerhetosegek();
            _partner.Elerhetosegek.Elerhetoseg.Add(new Elerhetoseg
            {
                Tipus = mobil ? "M" : "T",
                Ertek = telefon
            });
            return this;
        }

        public PartnerBuilder WithElerhetoseg(string tipus, string ertek)
        {
            _partner.Elerhetosegek ??= new Elerhetosegek();
            _partner.Elerhetosegek.Elerhetoseg.Add(new Elerhetoseg { Tipus = tipus, Ertek = ertek });
            return this;
        }

        public PartnerBuilder WithBankszamla(string bankszamla)
        {
            _partner.Bankszamla = bankszamla;
            return this;
        }

        public PartnerBuilder WithEszamla(string email, string tipus = "PDF")
        {
            _partner.Eszamla = new Eszamla { Tipus = tipus, Email = email, Ertek = "I" };
            return this;
        }

        public PartnerBuilder WithMegjegyzes(string megjegyzes)
        {
            _partner.Megjegyzes = megjegyzes;
            return this;
        }

        public Partner Build() => _partner;

        public string BuildXml() => DorlenixXmlSerializer.SerializePartner(_partner);
    }
}
