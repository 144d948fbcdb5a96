/*
 * Mutable flat row close to MunkavallaloMunkakorokViewRec in the same folder. It drops the flag,
 * the two codes and the start date of the assignment period, and adds an idoszak_e/idoszak_v date
 * pair. It has no logic of its own, and all values are assigned by callers.
 */
using System;

namespace Elojegyzes.Models.Fesz
{
    public class MunkavallaloMunkakorokViewRecOne
    {
        public string? MUNKAKOR_NEV { get; set; }
        public string? MunkaadoNev { get; set; }
        public string? TelephelyNev { get; set; }
        public string? UzemNev { get; set; }
        public DateTime? MunkakorErvenyes { get; set; }
        public DateTime? MunkakorErvenyesVege { get; set; }
        public string? BeosztasArchiv { get; set; }
        public decimal ID_MUNKAKOR { get; set; }
        public decimal? ID_UZEM { get; set; }
        public decimal? ID_BEOSZTAS { get; set; }
        public DateTime? BeosztasIdoszakVege { get; set; }
        public string? FeuOsztaly { get; set; }
        /// <summary>
        /// Nap is non-nullable and stays DateTime.MinValue unless it is assigned.
        /// </summary>
        public DateTime Nap { get; set; }
        /// <summary>
        /// Both ends of this pair may be null independently, and their order is not checked.
        /// </summary>
        public DateTime? idoszak_e { get; set; }
        public DateTime? idoszak_v { get; set; }
        public decimal? Id_munkaado { get; set; }
        public decimal? Id_telep { get; set; }
    }

}
