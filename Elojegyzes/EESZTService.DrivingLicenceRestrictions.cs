/*
 * Reads and rewrites the restriction codes attached to a VEN record, and parses comma-separated
 * tag strings into three-part values. KorabbiVenKorlList joins the link table to the code table to
 * list a record's current codes. VenKorlSave brings the link table in line with an incoming list
 * and saves through the shared db context. TagTriple.Parse is a pure string helper that touches no
 * database state.
 */
using Barcoder;
using Barcoder.Code128;
using Barcoder.Renderer.Svg;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.Win32;
using Newtonsoft.Json;
using QRCoder;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Text.Json;
using System.Web;
using static System.Net.Mime.MediaTypeNames;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace Elojegyzes
{
    public partial class EESZTService
    {
        /// <summary>
        /// Each link row in VEN_KORLATOZAS for the given id is matched to its VEN_KORLKOD row, and
        /// the code's id, code and name come back with selectedKorl set to false. Exceptions from
        /// the query propagate unchanged to the caller.
        /// </summary>
        public List<EesztJogsiKorlKodRec> KorabbiVenKorlList(decimal? Id_Ven)
        {
            try
            {
                // A null id yields an empty list rather than a query.
                if (Id_Ven != null)
                {
                    var query = (from k in db.VEN_KORLATOZAS
                                 join kk in db.VEN_KORLKOD on
                                 k.FI_VEN_KORLKOD equals kk.ID_VEN_KORLKOD
                                 where k.FI_VEN == Id_Ven.Value
                                 select new EesztJogsiKorlKodRec
                                 (
                                     Id_Ven_Korlkod: kk.ID_VEN_KORLKOD,
                                     Kod: kk.KOD,
                                     Megnevezes: kk.MEGNEVEZES,
                                     selectedKorl: false
                                 ))
                            .ToList();

                    return query.ToList();

                }
                else
                {
                    return new List<EesztJogsiKorlKodRec>();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Returns "" after a successful save, a fixed error message after logging any exception,
        /// and null when the list is null or empty, in which case nothing is written.
        /// </summary>
        public string? VenKorlSave(List<EesztJogsiKorlRec> s)
        {
            try
            {
                if (s != null)
                {
                    if (s.Count() > 0)
                    {

                       

                        // Grouping by Fi_Ven means only ids present in the list are synchronised;
                        // link rows of other ids are left as they are.
                        var jogReszletek = s.GroupBy(x => x.Fi_Ven);
                        foreach (var jogReszletekOne in jogReszletek)
                        {
                            var currentVenId = jogReszletekOne.Key;
                            // Distinct collapses repeated code ids, so duplicates in the input add
                            // only one row.
                            var incomingKorlIds = jogReszletekOne
                                                    .Select(x => x.Fi_Ven_Korlkod)
                                                    .Distinct()
                                                    .ToList();

                            var allRelated = db.VEN_KORLATOZAS.Where(x => x.FI_VEN == currentVenId).ToList();

                            // Stored links whose code is missing from the incoming set are
                            // removed. For example, stored {1,2} and incoming {2,3} delete the row
                            // for 1.
                            var toDelete = allRelated
                                .Where(x => !incomingKorlIds.Contains(x.FI_VEN_KORLKOD))
                                .ToList();

                            if (toDelete.Any())
                            {
                                db.VEN_KORLATOZAS.RemoveRange(toDelete);
                            }

                            // Continuing the example, the hash set {1,2} keeps 2 from being
                            // inserted again, so only 3 is added.
                            var existingKorlIds = allRelated.Select(x => x.FI_VEN_KORLKOD).ToHashSet();

                            foreach (var korlId in incomingKorlIds.Where(id => !existingKorlIds.Contains(id)))
                            {
                                db.VEN_KORLATOZAS.Add(new VEN_KORLATOZAS
                                {
                                    FI_VEN = currentVenId,
                                    FI_VEN_KORLKOD = korlId
                                });

                            }
                        }

                        // All removals and additions across every group are committed by this
                        // single SaveChanges call.
                        db.SaveChanges();

                        return "";
                    }
                }
            }
            catch (DbUpdateException exc)
            {
                // The inner exception's message is logged when present, otherwise the outer
                // message, together with the value from GetKezelo.
                fe.As.LogTableInsert("ElukerSupplyTypesList", "select", exc.InnerException == null ? exc.Message : exc.InnerException.Message, fe.As.GetKezelo());
                return "Hiba a mentés során";
            }
            catch (Exception ex)
            {
                fe.As.LogTableInsert("ElukerSupplyTypesList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return "Hiba a mentés során";
            }
            return null;
        }

        /// <summary>
        /// Holds up to three hyphen-separated parts of one comma-separated token.
        /// </summary>
        public record TagTriple(string Part1, string Part2, string Part3)
        {
            public static List<TagTriple> Parse(string? input)
            {
                var result = new List<TagTriple>();
                if (string.IsNullOrWhiteSpace(input))
                    return result;

                // Empty tokens such as the one between ",," are dropped, but whitespace is not
                // trimmed, so " x" keeps its leading space.
                var commaTokens = input.Split(',', StringSplitOptions.RemoveEmptyEntries);
                foreach (var comma in commaTokens)
                {
                    // Split always returns at least one element, so every token produces exactly
                    // one triple. Tokens with fewer than three parts are padded with "", and
                    // tokens with more are cut to the first three. For example, "a-b-c-d" gives
                    // (a, b, c), and "a--b" gives (a, "", b).
                    var parts = comma.Split('-');
                    if (parts.Length == 3)
                    {
                        result.Add(new TagTriple(parts[0], parts[1], parts[2]));
                    }
                    else if (parts.Length == 2)
                    {
                        // ha csak két rész van, hagyjuk szabadon a harmadikat üresen
                        result.Add(new TagTriple(parts[0], parts[1], ""));
                    }
                    else if (parts.Length == 1)
                    {
                        result.Add(new TagTriple(parts[0], "", ""));
                    }
                    else if (parts.Length > 3)
                    {
                        // háromnál több rész esetén csak az első hármat tartjuk meg
                        result.Add(new TagTriple(parts[0], parts[1], parts[2]));
                    }
                }

                return result;
            }
        }

    }

}
