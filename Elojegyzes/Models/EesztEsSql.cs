/*
 * Declares plain data carriers whose members are only stored and read back. Several come in pairs
 * with matching member names and order, one holding identifiers as strings and the other as
 * decimals.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Models
{
    /// <summary>
    /// Every member except Close is a nullable string. EesztProcessClass mirrors these nine members
    /// in the same order, using decimal? for the identifiers.
    /// </summary>
    public record EesztProcessRecH(string?
        Il_kezelo,
        string? Modul,
        string? Fuggveny,
        string? Il_history,
        string? ExtraParam,
        string? Il_vizsker,
        string? Il_egyseg,
        bool Close,
        string? Il_beteg);

    public class EesztProcessClass
    {
        /// <summary>
        /// The parameters shadow the properties, so each assignment needs the this. prefix.
        /// </summary>
        public EesztProcessClass(
            decimal? Il_kezelo,
            string? Modul,
            string? Fuggveny,
            decimal? Il_history,
            string? ExtraParam,
            decimal? Il_vizsker,
            decimal? Il_egyseg,
            bool Close,
            decimal? Il_beteg)
        {
            this.Il_kezelo = Il_kezelo;
            this.Modul = Modul;
            this.Fuggveny = Fuggveny;
            this.Il_history = Il_history;
            this.ExtraParam = ExtraParam;
            this.Il_vizsker = Il_vizsker;
            this.Il_egyseg = Il_egyseg;
            this.Close = Close;
            this.Il_beteg = Il_beteg;
        }
        public decimal? Il_kezelo { get; set; }
        public string? Modul { get; set; }
        public string? Fuggveny { get; set; }
        public decimal? Il_history { get; set; }
        public string? ExtraParam { get; set; }
        public decimal? Il_vizsker { get; set; }
        public decimal? Il_egyseg { get; set; }
        /// <summary>
        /// Close is the only non-nullable member.
        /// </summary>
        public bool Close { get; set; }
        public decimal? Il_beteg { get; set; }

    }
    
    public record SosIndoklasRec(decimal Id, string Kod, string Megnev, string Aktiv);
    /// <summary>
    /// kezelo is a decimal here but a string in EesztEszigStartH, and the other three members
    /// match.
    /// </summary>
    public record EesztEszigStart(decimal kezelo, string user, string Nonce, string Uid);
    public record EesztEszigStartH(string kezelo, string user, string Nonce, string Uid)
    {
    }

    public record EesztEszigSelect(string? EESZT_RESP, DateTime? EESZT_RESP_DATUM, string? SAML_OK);

}
