/*
 * Mutable row object whose single constructor takes a value for each of its 39 properties in
 * declaration order. It does no validation or derivation, so it only carries data between whatever
 * fills it and whatever reads it.
 */
using System;

namespace Elojegyzes.Models.Fesz
{
    public class OltasokClass
    {
        /// <summary>
        /// There is no parameterless constructor, so every creation must supply all 39 arguments
        /// positionally. Adding or reordering a column means changing this signature and every call
        /// site, and two adjacent arguments of the same type can be swapped without a compile
        /// error.
        /// </summary>
        public OltasokClass(decimal ID_OLTASOK_, decimal FI_BETEG_, decimal? FI_ELLEN_, decimal? FI_HATOANYAG_, decimal? FI_KEZELO_, decimal? FI_BEADO_, decimal? FI_GYOGYSZ_, DateTime? DATUM_, string? MUNKAKORHOZ_, string? OLTOANYAG_, string? HATOANYAG_, decimal? SOR_, string? GYSZAM_, DateTime? KOV_DATUM_, DateTime? ELOJEGYZ_DATUM_, string? LEIRAS_, string? UTI_CEL_, DateTime? UTAZAS_IDEJE_, decimal? UTAZAS_HOSSZA_, DateTime? MODDATUM_, decimal? fe_vizsgalat_, string? TALCA_, string? AMPULLA_SZAMA_, string? AMPULLA_RESZ_, string? BEADAS_, string? REAKCIO_, string? COVID_, string? LEZART_, decimal? FI_KART_, decimal? ID_OLTASOK_II_, string? KOCKAZAT_, string? REAKCIO_VOLT_, string? BEADAS_MODJA_, string? UTO_GONDOZAS_, string? ARCHIV_, DateTime? TOROL_DATUM_, decimal? FI_TORLO_, string? HELYSZIN_, decimal? DB_)
        {
            // Each argument goes unchanged into the property whose name lacks the trailing
            // underscore. Nulls pass straight through, and no defaults are filled in.
            ID_OLTASOK = ID_OLTASOK_;
            FI_BETEG = FI_BETEG_;
            FI_ELLEN = FI_ELLEN_;
            FI_HATOANYAG = FI_HATOANYAG_;
            FI_KEZELO = FI_KEZELO_;
            FI_BEADO = FI_BEADO_;
            FI_GYOGYSZ = FI_GYOGYSZ_;
            DATUM = DATUM_;
            MUNKAKORHOZ = MUNKAKORHOZ_;
            OLTOANYAG = OLTOANYAG_;
            HATOANYAG = HATOANYAG_;
            SOR = SOR_;
            GYSZAM = GYSZAM_;
            KOV_DATUM = KOV_DATUM_;
            ELOJEGYZ_DATUM = ELOJEGYZ_DATUM_;
            LEIRAS = LEIRAS_;
            UTI_CEL = UTI_CEL_;
            UTAZAS_IDEJE = UTAZAS_IDEJE_;
            UTAZAS_HOSSZA = UTAZAS_HOSSZA_;
            MODDATUM = MODDATUM_;
            fe_vizsgalat = fe_vizsgalat_;
            TALCA = TALCA_;
            AMPULLA_SZAMA = AMPULLA_SZAMA_;
            AMPULLA_RESZ = AMPULLA_RESZ_;
            BEADAS = BEADAS_;
            REAKCIO = REAKCIO_;
            COVID = COVID_;
            LEZART = LEZART_;
            FI_KART = FI_KART_;
            ID_OLTASOK_II = ID_OLTASOK_II_;
            KOCKAZAT = KOCKAZAT_;
            REAKCIO_VOLT = REAKCIO_VOLT_;
            BEADAS_MODJA = BEADAS_MODJA_;
            UTO_GONDOZAS = UTO_GONDOZAS_;
            ARCHIV = ARCHIV_;
            TOROL_DATUM = TOROL_DATUM_;
            FI_TORLO = FI_TORLO_;
            HELYSZIN = HELYSZIN_;
            DB = DB_;
        }

        /// <summary>
        /// Only ID_OLTASOK and FI_BETEG are non-nullable; every other property may be null. All
        /// properties keep public setters, so values given to the constructor can be overwritten
        /// afterwards.
        /// </summary>
        public decimal ID_OLTASOK { get; set; }
        public decimal FI_BETEG { get; set; }
        public decimal? FI_ELLEN { get; set; }
        public decimal? FI_HATOANYAG { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public decimal? FI_BEADO { get; set; }
        public decimal? FI_GYOGYSZ { get; set; }
        /// <summary>
        /// DATUM, KOV_DATUM and ELOJEGYZ_DATUM are independent nullable dates, and no ordering
        /// between them is enforced here.
        /// </summary>
        public DateTime? DATUM { get; set; }
        public string? MUNKAKORHOZ { get; set; }
        public string? OLTOANYAG { get; set; }
        public string? HATOANYAG { get; set; }
        public decimal? SOR { get; set; }
        public string? GYSZAM { get; set; }
        public DateTime? KOV_DATUM { get; set; }
        public DateTime? ELOJEGYZ_DATUM { get; set; }
        public string? LEIRAS { get; set; }
        public string? UTI_CEL { get; set; }
        /// <summary>
        /// The travel date and length are separate nullable values. Nothing here ties them together
        /// or computes an end date from them.
        /// </summary>
        public DateTime? UTAZAS_IDEJE { get; set; }
        public decimal? UTAZAS_HOSSZA { get; set; }
        public DateTime? MODDATUM { get; set; }
        /// <summary>
        /// This name is lowercase, unlike its neighbours, and its constructor parameter is
        /// fe_vizsgalat_. Code matching names case-sensitively must use this exact spelling.
        /// </summary>
        public decimal? fe_vizsgalat { get; set; }
        public string? TALCA { get; set; }
        public string? AMPULLA_SZAMA { get; set; }
        public string? AMPULLA_RESZ { get; set; }
        public string? BEADAS { get; set; }
        public string? REAKCIO { get; set; }
        public string? COVID { get; set; }
        public string? LEZART { get; set; }
        public decimal? FI_KART { get; set; }
        public decimal? ID_OLTASOK_II { get; set; }
        public string? KOCKAZAT { get; set; }
        public string? REAKCIO_VOLT { get; set; }
        public string? BEADAS_MODJA { get; set; }
        public string? UTO_GONDOZAS { get; set; }
        public string? ARCHIV { get; set; }
        /// <summary>
        /// TOROL_DATUM and FI_TORLO are set independently, so either can be present without the
        /// other.
        /// </summary>
        public DateTime? TOROL_DATUM { get; set; }
        public decimal? FI_TORLO { get; set; }
        public string? HELYSZIN { get; set; }
        public decimal? DB { get; set; }
    }

}
