/*
 * Serves read-only lists from two database views through the injected EF Core context, and passes
 * permission checks on to the injected AdminService. Each list method skips text filtering when
 * the search text is null or blank. Otherwise it keeps rows whose chosen column contains that
 * text. It then copies view columns into model objects, sorts newest first, and runs the query
 * asynchronously. The service keeps no state of its own beyond its two dependencies, so every call
 * queries the views again.
 */
using Elojegyzes.Data;
using Elojegyzes.Models.Lists;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using LinqToDB.EntityFrameworkCore;
using LinqToDB.Common;
using Newtonsoft.Json.Linq;
using Elojegyzes.Bll;

namespace Elojegyzes.AsyncServices
{
    public class ListsService
    {
        /// <summary>
        /// Shared by both list methods; every query runs through this context.
        /// </summary>
        private readonly EloDbContext db;
        /// <summary>
        /// Used only by GetJogok, which hands both of its arguments on unchanged.
        /// </summary>
        private readonly AdminService As;
        public ListsService(EloDbContext Db, AdminService As)
        {
            db = Db;
            this.As = As;
        }

        /// <summary>
        /// Returns AdminService's answer as it is and adds no rule of its own, so any change to the
        /// permission logic belongs in AdminService.
        /// </summary>
        public bool GetJogok(string func, bool csakEgyseg)
        {
            return As.GetJogok(func, csakEgyseg);
        }
        
        /// <summary>
        /// Keeps only view rows with Bejegyzesek above zero. A non-blank search matches on the Id
        /// as text: searching "12" keeps Id 312 and Id 1205 but not Id 21. A row with no Id becomes
        /// "" and so drops out whenever a search is given. Results are sorted by DatumFesztartaly
        /// descending, with DatumKartonozo breaking ties, and unlike GetKartonozottakEgysegAsync
        /// there is no row limit.
        /// </summary>
        public async Task<List<KartonozonMaradtFesz>> GetKartonozonMaradtFesz(KartonozonMaradtFeszProp prop)
        {

            // Filter, projection and ordering are built as one query and run when ToListAsync
            // executes it, so the search value is compared inside the query rather than in memory.
            List<KartonozonMaradtFesz> Res = await db.v_Kartonozon_Maradt_Feszs
                                                .Where(v => v.Bejegyzesek > 0
                                                    && (prop.Searching == null || prop.Searching.Trim() == ""
                                                        || ((v.Id.HasValue ? v.Id.Value.ToString() : "").Contains(prop.Searching)))
                                                       )
                                            .Select(v => new KartonozonMaradtFesz
                                            {
                                                Id = v.Id.Value,
                                                Vonalkod = v.Vonalkod,
                                                Batch = v.Batch,
                                                Material = v.Material,
                                                Description = v.Description,
                                                LastInspLenotv = v.LastInspLenotv,
                                                DatumFesztartaly = v.DatumFesztartaly,
                                                DatumKartonozo = v.DatumKartonozo                                                

                                            }).OrderByDescending(l => l.DatumFesztartaly).ThenByDescending(l => l.DatumKartonozo)
                                            .ToListAsync();

            // When nothing matches this is an empty list. Exceptions from the query are not caught
            // here, so they reach the caller.
            return Res;
        }

        /// <summary>
        /// prop.Id acts as a lower bound on DbId: with prop.Id = 1000, rows with DbId 1000 and
        /// above remain. A non-blank search is matched as a substring of
        /// ToList_parm_konzoptki_character. Rows are ordered by Datum, then Ido, then Id, all
        /// descending, and Take runs after that ordering, so the result is the newest 50 at most.
        /// </summary>
        public async Task<List<KartonozottakEgyseg>> GetKartonozottakEgysegAsync(KartonozonMaradtFeszPropMore prop)
        {
            // Any failure while building or running the query is caught below. The caller then
            // gets null instead of an exception, which is a different result from an empty list.
            try
            {
                List<KartonozottakEgyseg> Egysegs = await db.v_Kartonozottak_Egysegs.Where(v => v.DbId >= prop.Id)
                                                    .Where(v => (prop.Searching == null
                                                        || prop.Searching.Trim() == ""
                                                        || (v.ToList_parm_konzoptki_character).Contains(prop.Searching))
                                                      )
                                                    .Select(v => new KartonozottakEgyseg
                                                    {
                                                        Id = v.DbId,
                                                        UsrName = v.UsrName,
                                                        PalletA = v.PalletA,
                                                        PalletB = v.PalletB,
                                                        PalletCoCs = v.PalletCoCs,
                                                        PackagingConCs = v.PackagingConCs,
                                                        FrnaCsakLej = v.FrnaCsakLej,
                                                        LsiFirtAdat = v.LsiFirtAdat,
                                                        LsiLsLentAdat = v.LsiLsLentAdat,
                                                        LsiAnyagminoVal = v.LsiAnyagminoVal,
                                                        Vonalkod = v.Vonalkod,
                                                        Batch = v.Batch,
                                                        Anyag = v.Anyag,
                                                        Anyagszoveg = v.Anyagszoveg,
                                                        Bejegyzes = v.Bejegyzes,
                                                        Kozpontositott = v.Kozpontositott,
                                                        Lezarva = v.Lezarva,
                                                        BToNetto = v.BToNetto,
                                                        Mennyiseg = v.Mennyiseg,
                                                        Me = v.Me,
                                                        Tetolista = v.Tetolista,
                                                        What1 = v.What1,
                                                        What2 = v.What2,
                                                        Rte_menny_merete = v.Rte_menny_merete,
                                                        Rte_menny_egyseg = v.Rte_menny_egyseg,
                                                        As77_egyed1 = v.As77_egyed1,
                                                        As77_egyed2 = v.As77_egyed2,
                                                        As77_egyed3 = v.As77_egyed3,
                                                        As77_egyed4 = v.As77_egyed4,
                                                        DoTranszportMode = v.DoTranszportMode,
                                                        DoTranszportNo = v.DoTranszportNo,
                                                        TranszportModeSzoveg = v.TranszportModeSzoveg,
                                                        Uuid = v.Uuid,
                                                        Eventtext = v.Eventtext,
                                                        Eventtimestamp = v.Eventtimestamp,
                                                        Eventtype = v.Eventtype,
                                                        Token = v.Token,
                                                        Error = v.Error,
                                                        Z_Id = v.Z_Id,
                                                        Szin = v.Szin,
                                                        Datum = v.Datum,
                                                        Ido = v.Ido,
                                                        Hmu_termelesi_ido = v.Hmu_termelesi_ido,
                                                        Cyf_prueflos_id = v.Cyf_prueflos_id,
                                                        Hmu_akt_nyomt = v.Hmu_akt_nyomt,
                                                        Hmu_min_fesztartaly_batch = v.Hmu_min_fesztartaly_batch,
                                                        Hmu_max_fesztartaly_batch = v.Hmu_max_fesztartaly_batch,
                                                        Flag_uzem = v.Flag_uzem,
                                                        Ellenoiz = v.Ellenoiz,
                                                        Lejaratikod = v.Lejaratikod

                                                    })
                                                .OrderByDescending(l => l.Datum).ThenByDescending(l => l.Ido).ThenByDescending(l => l.Id)
                                                .Take(50)
                                                .ToListAsync();

                // Holds between zero and 50 items.
                return Egysegs;

            }
            catch(Exception ex)
            {
                // Null here means the query failed and the exception is dropped, so callers must
                // check for null before using the result.
                return null;
            }
        }        
    }
}
