/*
 * Reads one active referral row for a given patient from the EESZT_BEUTALO table and turns it into
 * an EesztBeutaloRec for editing. Null columns are replaced with fixed defaults, and the caller's
 * history and operator ids are stamped onto the record. Any exception is written to the log table
 * under the name "EesztBeutaloEdit" and turned into a null result.
 */
using Elojegyzes.Data.Entities;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Query.Internal;
using System;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Policy;
using System.ServiceModel;
using System.Web;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Returns null in two cases: when no row matches, and when the query throws. Callers
        /// cannot tell these apart from the return value alone. history and kezelo are not used to
        /// filter rows. They are copied into FI_HISTORY and FI_KEZELO, and kezelo is also passed to
        /// the log call.
        /// </summary>
        public EesztBeutaloRec EesztBeutaloEdit(decimal Id_Eeszt_beutalo, decimal Fi_Beteg, decimal history, decimal kezelo)
        {
            try
            {
                // A row matches only if its id, its patient and AKTIV equal to "I" all agree. A
                // row that exists but belongs to another patient or is inactive gives null.
                // Because of that filter, the later AKTIV ?? "I" always keeps the stored "I".
                // Flags default to "I" or "N", type codes default to "1", and BETEGSEGIDO defaults
                // to 1. KIALLITAS defaults to the current time. A missing ERVENYESSEG becomes the
                // current time minus 90 days, which is already in the past. The first Select
                // builds the defaulted shape, and the second passes it positionally to the
                // EesztBeutaloRec constructor. Adding or reordering a field means changing both
                // projections in the same order.
                var result = Db.EESZT_BEUTALO.Where(b => b.ID_EESZT_BEUTALO == Id_Eeszt_beutalo && b.FI_BETEG == Fi_Beteg && b.AKTIV == "I").Select(b => new
                {
                    ID_EESZT_BEUTALO = b.ID_EESZT_BEUTALO,
                    FI_HISTORY = history,
                    FI_BETEG = Fi_Beteg,
                    FI_KEZELO = kezelo,
                    BEUTALOAZONOSITO = b.BEUTALOAZONOSITO ?? "",
                    BETEGERTESITES = b.BETEGERTESITES ?? "I",
                    ORVOSERTESITES = b.ORVOSERTESITES ?? "N",
                    BEUTALOOKA = b.BEUTALOOKA ?? "1",
                    BEUTALOTIPUS = b.BEUTALOTIPUS ?? "1",
                    BEUTALOINTTIPUS = b.BEUTALOINTTIPUS ?? "1",
                    UTAZASIKTG = b.UTAZASIKTG ?? "1",
                    UTAZASIUTALVANYSZAM = b.UTAZASIUTALVANYSZAM ?? "",
                    SZOLGALTATASTIPUS = b.SZOLGALTATASTIPUS,
                    KORELOZMENY = b.KORELOZMENY ?? "",
                    BEUTALOSZOVEG = b.BEUTALOSZOVEG ?? "",
                    KONZILIUM = b.KONZILIUM ?? "",
                    BNO = b.BNO,
                    TEK = b.TEK ?? "I",
                    PAPIRALAPU = b.PAPIRALAPU ?? "N",
                    TPSORONKIVUL = b.TPSORONKIVUL ?? "N",
                    TPNAPLOSZAM = b.TPNAPLOSZAM ?? "",
                    SURGOSSEGI = b.SURGOSSEGI ?? "",
                    BETEGSEGIDO = b.BETEGSEGIDO ?? 1,
                    ELLINTKOD = b.ELLINTKOD,
                    ELLINTNEV = b.ELLINTNEV,
                    ELLEGYSKOD = b.ELLEGYSKOD,
                    ELLEGYSNEV = b.ELLEGYSNEV,
                    UTOLAGOSINTVALASZTAS = b.UTOLAGOSINTVALASZTAS ?? "I",
                    TORLESOKA = b.TORLESOKA,
                    ALLAPOT = b.ALLAPOT,
                    FOGLALASID = b.FOGLALASID ?? "",
                    KIALLITAS = b.KIALLITAS ?? DateTime.Now,
                    ERVENYESSEG = b.ERVENYESSEG ?? DateTime.Now.AddDays(-90),
                    EESZT_ID = b.EESZT_ID,
                    EESZT_VERSION = b.EESZT_VERSION,
                    EESZT_INTEGRATIONID = b.EESZT_INTEGRATIONID,
                    AKTIV = b.AKTIV ?? "I",
                    MOD_SOR = b.MOD_SOR,
                    TOLT_SOR = b.TOLT_SOR,
                    TOLT_SZOV = b.TOLT_SZOV,
                    DOKUMENTUM = b.DOKUMENTUM,
                    FI_NNK_COVID_VIZSGALATKERO = b.FI_NNK_COVID_VIZSGALATKERO
                }).Select(s => new EesztBeutaloRec(
                    s.ID_EESZT_BEUTALO,
                    s.FI_HISTORY,
                    s.FI_BETEG,
                    (decimal?)s.FI_KEZELO,
                    s.BEUTALOAZONOSITO,
                    s.BETEGERTESITES,
                    s.ORVOSERTESITES,
                    s.BEUTALOOKA,
                    s.BEUTALOTIPUS,
                    s.BEUTALOINTTIPUS,
                    s.UTAZASIKTG,
                    s.UTAZASIUTALVANYSZAM,
                    s.SZOLGALTATASTIPUS,
                    s.KORELOZMENY,
                    s.BEUTALOSZOVEG,
                    s.KONZILIUM,
                    s.BNO,
                    s.TEK,
                    s.PAPIRALAPU,
                    s.TPSORONKIVUL,
                    s.TPNAPLOSZAM,
                    s.SURGOSSEGI,
                    s.BETEGSEGIDO,
                    s.ELLINTKOD,
                    s.ELLINTNEV,
                    s.ELLEGYSKOD,
                    s.ELLEGYSNEV,
                    s.UTOLAGOSINTVALASZTAS,
                    s.TORLESOKA,
                    s.ALLAPOT,
                    s.FOGLALASID,
                    s.KIALLITAS,
                    (DateTime?)s.ERVENYESSEG,
                    s.EESZT_ID,
                    s.EESZT_VERSION,
                    s.EESZT_INTEGRATIONID,
                    s.AKTIV,
                    s.MOD_SOR,
                    s.TOLT_SOR,
                    s.TOLT_SZOV,
                    s.DOKUMENTUM,
                    s.FI_NNK_COVID_VIZSGALATKERO
                )).FirstOrDefault();

                // This is the projected record from FirstOrDefault, or null when nothing matched.
                return result;
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                // The inner exception's message is logged when there is one, otherwise the outer
                // message. The operation is tagged "select".
                As.LogTableInsert("EesztBeutaloEdit", "select", (ex.InnerException == null ? ex.Message : ex.InnerException.Message), kezelo);
                return null;
            }
            catch (Exception ex)
            {
                // Every other exception is handled the same way as the DbUpdateException branch.
                // The same message is chosen, it is logged under the same tag, and null is
                // returned.
                As.LogTableInsert("EesztBeutaloEdit", "select", (ex.InnerException == null ? ex.Message : ex.InnerException.Message), kezelo);
                return null;
            }
        }


    }
}
