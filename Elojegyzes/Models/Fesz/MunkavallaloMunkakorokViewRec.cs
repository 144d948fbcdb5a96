/*
 * Mutable flat row combining names, ids and two pairs of validity dates with a day value and a
 * bool flag, all set from outside. It carries no logic, so nothing here checks whether the paired
 * start and end dates are consistent or present.
 */
using System;

namespace Elojegyzes.Models.Fesz
{
    public partial class MunkavallaloMunkakorokViewRec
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
     public DateTime? BeosztasIdoszakKezd { get; set; }
     public string? FeuOsztaly { get; set; }
     /// <summary>
     /// Nap is non-nullable, so an unset row shows DateTime.MinValue instead of null.
     /// </summary>
     public DateTime Nap { get; set; }
     public decimal? Id_munkaado { get; set; }
     public decimal? Id_telep { get; set; }
     /// <summary>
     /// This flag defaults to false when it is not set.
     /// </summary>
     public bool Jel { get; set; }
     public string? TelepKod { get; set; }
     /// <summary>
     /// UzemKod is a nullable decimal while TelepKod is a string, so the two codes need different
     /// comparisons.
     /// </summary>
     public decimal? UzemKod { get; set; }

    }

}
