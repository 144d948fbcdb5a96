/*
 * Defines the nine-field KorlatozasokKorabbiRec record, whose Erkezesido may be null, and a
 * wrapper whose nested Korl bundles one Fesz.FeszMunkavallaloRec with KorlatozasokRec and
 * KorlatozasokKorabbiRec lists.
 */
using System;
using System.Collections.Generic;

namespace Elojegyzes.Models;

public record KorlatozasokKorabbiRec(decimal ID_KORLATOZAS, decimal FI_KORL_TIPUS, decimal FI_VIZSGALAT, string JELLEG, string szoveg, string TipusNev, string JellegNev, bool Jel, DateTime? Erkezesido);
public class KorlatozasClass
{
    public Korl korl { get; set; }
    public class Korl
    {
        public Fesz.FeszMunkavallaloRec dolgozo{ get; set; }
        public List<KorlatozasokRec> korlatozas { get; set; }
        public List<KorlatozasokKorabbiRec> korabbi { get; set; }
    }
}
