/*
 * Loads one driving-licence record by its ID together with its restriction, licence type,
 * restriction type and category, and flattens them into a single JogsiNyomtRec for printing. The
 * query chains four left outer joins and turns the stored single-letter or digit codes into
 * Hungarian display text. Everything runs as one database query that is only executed when the
 * first row is requested.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// Returns null when no FE_JOGSI row has this ID; otherwise returns one flattened row even
        /// if the licence has several restrictions.
        /// </summary>
        public JogsiNyomtRec GetJogsiNyomtat(decimal id)
        {
            // Each GroupJoin followed by SelectMany over DefaultIfEmpty forms a left outer join,
            // so the licence row survives when it has no restriction, type, restriction type or
            // category row. The restriction join runs first and can yield one row per restriction;
            // the restriction-type join keys on that restriction, so a licence without
            // restrictions also gets no restriction type. The decimal? casts let the missing side
            // of an outer join come back as null instead of failing to fit a non-nullable decimal.
            // Unknown codes map to an empty string, for example ENG_TIPUS "K" gives "Alkalmas
            // korlátozásokkal", FOK "2" gives "II. fok", and any other FOK value gives "".
            var result = db.FE_JOGSI
                         .Where(j => j.ID_JOGSI == id)
                         .GroupJoin(
                             db.FE_JOGSI_KORLATOZAS,
                             jogsi => jogsi.ID_JOGSI,
                             korlatozas => korlatozas.FI_JOGSI,
                             (jogsi, korlatozasok) => new { jogsi, korlatozasok }
                         )
                         .SelectMany(
                             x => x.korlatozasok.DefaultIfEmpty(),
                             (x, korlatozas) => new { x.jogsi, korlatozas }
                         )
                         .GroupJoin(
                             db.FE_JOGSI_TIPUS,
                             x => x.jogsi.FI_JTIPUS,
                             tipus => tipus.ID_JTIPUS,
                             (x, tipusok) => new { x.jogsi, x.korlatozas, tipusok }
                         )
                         .SelectMany(
                             x => x.tipusok.DefaultIfEmpty(),
                             (x, tipus) => new { x.jogsi, x.korlatozas, tipus }
                         )
                         .GroupJoin(
                             db.FE_KORLATOZAS_TIPUS,
                             x => x.korlatozas.FI_KORL_TIPUS,
                             korlTipus => korlTipus.ID_KORL_TIPUS,
                             (x, korlTipusok) => new { x.jogsi, x.korlatozas, x.tipus, korlTipusok }
                         )
                         .SelectMany(
                             x => x.korlTipusok.DefaultIfEmpty(),
                             (x, korlTipus) => new { x.jogsi, x.korlatozas, x.tipus, korlTipus }
                         )
                         .GroupJoin(
                             db.FE_JOGSI_KATEGORIA,
                             x => x.jogsi.KATEGORIA,
                             kategoria => kategoria.ID_JOGSI_KATEGORIA,
                             (x, kategoriak) => new { x.jogsi, x.korlatozas, x.tipus, x.korlTipus, kategoriak }
                         )
                         .SelectMany(
                             x => x.kategoriak.DefaultIfEmpty(),
                             (x, kategoria) => new JogsiNyomtRec(
                                 x.jogsi.ID_JOGSI,
                                 x.jogsi.FI_JTIPUS,
                                 x.jogsi.FI_MUNKAVALLALO,
                                 x.jogsi.ENG_SZAMA,
                                    (x.jogsi.ENG_TIPUS == "A" ? "Alkalmas" :
                                     (x.jogsi.ENG_TIPUS == "N" ? "Nem alkalmas" :
                                      (x.jogsi.ENG_TIPUS == "K" ? "Alkalmas korlátozásokkal" : ""))),
                                 x.jogsi.FI_MUNKAKOR,
                                    (x.jogsi.ELVART == "I" ? "Igen" :
                                     (x.jogsi.ELVART == "N" ? "Nem" : "")),
                                 x.jogsi.ERVENYESSEGE,
                                 x.jogsi.MEGSZERZ_DATUM,
                                 (x.jogsi.FOK == "1" ? "I. fok" : (x.jogsi.FOK == "2" ? "II. fok" : "")),
                                 (x.jogsi.CSOPORT == "1" ? "I. csoport" : (x.jogsi.CSOPORT == "2" ? "II. csoport" : "")),
                                 x.jogsi.KATEGORIA,
                                 kategoria.MEGNEV,
                                 x.jogsi.OSSZEG,
                                 x.jogsi.EV,
                                 (decimal?)x.korlatozas.ID,
                                 (decimal?)x.korlatozas.FI_KORL_TIPUS,
                                 (decimal?)x.korlatozas.FI_JOGSI,
                                 (decimal?)x.tipus.ID_JTIPUS,
                                 x.tipus.NEV,
                                 x.tipus.ERVENYES,
                                 (decimal?)x.korlTipus.ID_KORL_TIPUS,
                                 x.korlTipus.KAT,
                                 x.korlTipus.KOD,
                                 x.korlTipus.NEV,
                                 x.korlTipus.ERVENYES
                             )
                         );

            // The query has no ordering, so when several restriction rows match, the one returned
            // is whichever row the database yields first.
            return result.FirstOrDefault();
        }
    }
}
