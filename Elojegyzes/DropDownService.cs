/*
 * Builds SelectListItem lists for dropdowns from tables in EloDbContext, plus two async lookups.
 * Each method runs one query, or a small fixed sequence of queries, that filters rows, turns each
 * row into a Value/Text pair and materializes the result. Some lists are chained: the Value of a
 * row from GetCegekSelect is the ID_MUNKAADO that GetTelepekSelect filters on, and the same holds
 * for telephely into GetUzemekSelect and uzem into GetMkKorSelect. Every method catches its own
 * exceptions, passes the message and As.GetKezelo() to As.LogTableInsert, and returns null.
 */
using Elojegyzes.Models;
using Microsoft.AspNetCore.Mvc.Rendering;
using Elojegyzes.Data.Entities;
using Barcoder;
using Elojegyzes.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace Elojegyzes
{
    /// <summary>
    /// Callers must check for null before binding a list: null means the query threw and was
    /// logged, while an empty list means the query ran and matched no rows.
    /// </summary>
    public class DropDownService
    {
        /// <summary>
        /// All methods share this single context and run their queries through it; nothing in this
        /// class saves changes or disposes it.
        /// </summary>
        private readonly EloDbContext db;
        /// <summary>
        /// Public, so callers can reach it directly; here it backs Cc, the As.N captions for the
        /// fixed first entries, and the logging in every catch block.
        /// </summary>
        public readonly AdminService As;
        private readonly IHttpContextAccessor httpContextAccessor;
        private readonly IConfiguration config;
        public string? AltMessage { get; set; }
        public string? PopupMessage { get; set; }
        /// <summary>
        /// Nyelv and D start as empty dictionaries, so they can be read without a null check until
        /// something replaces them.
        /// </summary>
        public Dictionary<string, string> Nyelv { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> D { get; set; } = new Dictionary<string, string>();

        public List<SelectListItem>? Language { get; set; }

        // Ezzel inicializálja a DI (Dependency Injection) a konstruktorban
        public DropDownService(EloDbContext db, AdminService As, IHttpContextAccessor httpContextAccessor, IConfiguration config)
        {
            this.db = db;
            this.As = As;
            this.httpContextAccessor = httpContextAccessor;
            this.config = config;
        }

        /// <summary>
        /// Passes ertek to As.N unchanged and returns As.N's result; this method does no work of
        /// its own.
        /// </summary>
        public string Cc(string ertek)
        {
            return As.N(ertek);
        }

        /// <summary>
        /// Lists EGYSEG rows whose AKTIVEGYSEG is "I", ordered by BELSOKOD. Value is ID_EGYSEG as
        /// text, and Text is BELSOKOD, a space, then EGYSEGNEV; for example, code "12" and name "X"
        /// give "12 X".
        /// </summary>
        public List<SelectListItem>? GetEgysSelect()
        {
            try
            {
                var qy = db.EGYSEG.AsNoTracking()
                    .Where(e => e.AKTIVEGYSEG == "I")
                    .OrderBy(e => e.BELSOKOD);
                // Both Select calls are added to the query before ToList, so rows are fetched only
                // once, when ToList runs.
                var q = qy.Select(e => new { Id_Egyseg = e.ID_EGYSEG, Nev = e.EGYSEGNEV, BelsoKod = e.BELSOKOD })
                    .Select(s => new SelectListItem
                    {
                        Value = s.Id_Egyseg.ToString(),
                        Text = s.BelsoKod + " " + s.Nev,
                    }).ToList();
                // Copies the query result into a new list; the returned list holds the same items
                // in the same order.
                List<SelectListItem> Lista = new List<SelectListItem>();
                Lista.AddRange(q);

                return Lista;
            }
            catch (Exception ex)
            {
                // When an inner exception exists, its message is logged instead of the outer one.
                // Execution then falls through to the null return.
                this.As.LogTableInsert("GetEgysSelect", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Same as GetEgysSelect, with one extra condition: RENDSZERTIPUS must equal EgysRendszTip
        /// exactly. A type code that matches no rows gives an empty list, not null.
        /// </summary>
        public List<SelectListItem>? GetEgysElvSelect(string EgysRendszTip)
        {
            try
            {
                var qy = db.EGYSEG.AsNoTracking()
                    .Where(e => e.RENDSZERTIPUS == EgysRendszTip)
                    .Where(e => e.AKTIVEGYSEG == "I")
                    .OrderBy(e => e.BELSOKOD);
                var q = qy.Select(e => new { Id_Egyseg = e.ID_EGYSEG, Nev = e.EGYSEGNEV, BelsoKod = e.BELSOKOD })
                    .Select(s => new SelectListItem
                    {
                        Value = s.Id_Egyseg.ToString(),
                        Text = s.BelsoKod + " " + s.Nev,
                    }).ToList();
                List<SelectListItem> Lista = new List<SelectListItem>();
                Lista.AddRange(q);

                return Lista;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("GetEgysElvSelect", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        public List<SelectListItem>? GetCegekSelect()
        {
            try
            {
                // The inner join keeps only FE_MUNKAADO rows that have at least one FE_MUNKAKOR
                // row pointing to them through FI_MUNKAADO. A munkaado with three munkakor rows
                // therefore comes out of the join three times.
                var qy = from m in db.FE_MUNKAADO.AsNoTracking()
                         join f in db.FE_MUNKAKOR.AsNoTracking() on m.ID_MUNKAADO equals f.FI_MUNKAADO
                         orderby m.MUNKAADO_NEVE
                         select new { m, f };
                // Distinct on the Id/Nev pair removes the repeats that the join creates, so in
                // that example the munkaado appears once.
                var q = qy.Select(s => new { Id = s.m.ID_MUNKAADO, Nev = s.m.MUNKAADO_NEVE }).Distinct()
                  .Select(s => new SelectListItem
                  {
                      Value = s.Id.ToString(),
                      Text = s.Nev,
                  }).ToList();
                List<SelectListItem> Lista = new List<SelectListItem>();
                Lista.AddRange(q);

                return Lista;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("GetEgysSelect", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Lists the FE_TELEPHELY rows whose FI_MUNKAADO equals Id_Ceg, which is the Value picked
        /// from GetCegekSelect. No ordering is applied, so the order is whatever the database
        /// returns.
        /// </summary>
        public List<SelectListItem>? GetTelepekSelect(decimal Id_Ceg)
        {
            try
            {
                var qy = db.FE_TELEPHELY.AsNoTracking()
                    .Where(m => m.FI_MUNKAADO == Id_Ceg)
                    ;
                var q = qy.Select(m => new { Id = m.ID_TELEPHELY, Nev = m.NEV })
                  .Select(s => new SelectListItem
                  {
                      Value = s.Id.ToString(),
                      Text = s.Nev,
                  }).ToList();
                List<SelectListItem> Lista = new List<SelectListItem>();
                Lista.AddRange(q);
                return Lista;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("GetEgysSelect", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// The next step in the chain: Id_Telep is a Value from GetTelepekSelect, and FE_UZEM rows
        /// are matched on FI_TELEPHELY. The list is unordered.
        /// </summary>
        public List<SelectListItem>? GetUzemekSelect(decimal Id_Telep)
        {
            try
            {
                var qy = db.FE_UZEM.AsNoTracking()
                    .Where(m => m.FI_TELEPHELY == Id_Telep)
                    ;
                var q = qy.Select(m => new { Id = m.ID_UZEM, Nev = m.NEV })
                 .Select(s => new SelectListItem
                 {
                     Value = s.Id.ToString(),
                     Text = s.Nev,
                 }).ToList();
                List<SelectListItem> Lista = new List<SelectListItem>();
                Lista.AddRange(q);
                return Lista;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("GetEgysSelect", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// The last step in the chain: FE_MUNKAKOR rows whose FI_UZEM equals Id_Uzem, the Value
        /// picked from GetUzemekSelect. The list is unordered.
        /// </summary>
        public List<SelectListItem>? GetMkKorSelect(decimal Id_Uzem)
        {
            try
            {
                var qy = db.FE_MUNKAKOR.AsNoTracking()
                    .Where(m => m.FI_UZEM == Id_Uzem)
                    ;
                var q = qy.Select(m => new { Id = m.ID_MUNKAKOR, Nev = m.NEV })
                 .Select(s => new SelectListItem
                 {
                     Value = s.Id.ToString(),
                     Text = s.Nev,
                 }).ToList();
                List<SelectListItem> Lista = new List<SelectListItem>();
                Lista.AddRange(q);
                return Lista;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("GetEgysSelect", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Lists _ORSZAG rows whose archiv is "N", in database order. The OrszagRec Id_orszag field
        /// is used directly as the Value.
        /// </summary>
        public List<SelectListItem>? OrszagList()
        {
            try
            {
                List<SelectListItem> List = new List<SelectListItem>();
                List<OrszagRec> q = db._ORSZAG.AsNoTracking()
                    .Where(o => o.archiv == "N")
                    .Select(o => new OrszagRec(o.ID_ORSZAG, o.ORSZAGNEV, o.RKOD, o.archiv, o.ORSZAGNEV_EN)).ToList();

                for (int i = 0; i < q.Count; i++)
                {
                    List.Add(new SelectListItem { Value = q[i].Id_orszag, Text = q[i].Orszagnev });
                }
                // The fixed "HUN" entry is inserted at index 0 after the loop, so it is always
                // first no matter how the query rows are ordered. Nothing removes a matching row
                // from the query, so a "HUN" row in the table would make the Value appear twice.
                List.Insert(0, new SelectListItem { Value = "HUN", Text = this.As.N("Magyaroszág") });
                return List;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("GetEgysSelect", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Lists _BEAV rows whose BEAVERV is "I", ordered by BEAVNEV. Text is BEAVKOD, " - ", then
        /// BEAVNEV.
        /// </summary>
        public List<SelectListItem>? WhoList()
        {
            try
            {
                List<SelectListItem> List = new List<SelectListItem>();
                List<GetNumberStringRec> q = db._BEAV.AsNoTracking()
                    .Where(o => o.BEAVERV == "I")
                    .OrderBy(o => o.BEAVNEV)
                    .Select(o => new GetNumberStringRec(o.ID_BEAV, o.BEAVKOD + " - " + o.BEAVNEV)).ToList();

                for (int i = 0; i < q.Count; i++)
                {
                    // The explicit int cast drops any fractional part, so 12.0 becomes "12". A
                    // null Ertek1, or a value outside the int range, throws here. That exception
                    // is caught below, and the whole list comes back as null.
                    List.Add(new SelectListItem { Value = ((int)q[i].Ertek1!).ToString(), Text = q[i].Ertek2 });
                }
                // Puts an entry with an empty Value at the top, so the first option selects
                // nothing. Its caption comes from As.N("").
                List.Insert(0, new SelectListItem { Value = "", Text = this.As.N("") });
                return List;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("WhoList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Lists TEST0 rows that have AKTIV "I" and belong to the given FI_EGYSEG, ordered by
        /// MEGNEVEZES, with TESTID as the Value. The same int cast and blank first entry as in
        /// WhoList apply.
        /// </summary>
        public List<SelectListItem>? Test0List(decimal egyseg)
        {
            try
            {
                List<SelectListItem> List = new List<SelectListItem>();
                List<GetNumberStringRec> q = db.TEST0.AsNoTracking()
                    .Where(o => o.AKTIV == "I" && o.FI_EGYSEG == egyseg)
                    .OrderBy(o => o.MEGNEVEZES)
                    .Select(o => new GetNumberStringRec(o.TESTID, o.MEGNEVEZES)).ToList();

                for (int i = 0; i < q.Count; i++)
                {
                    List.Add(new SelectListItem { Value = ((int)q[i].Ertek1!).ToString(), Text = q[i].Ertek2 });
                }
                List.Insert(0, new SelectListItem { Value = "", Text = this.As.N("") });
                return List;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("Test0List", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Lists EGYSEG rows that are active and have RENDSZERTIPUS "L". Unlike GetEgysSelect, this
        /// list is ordered by EGYSEGNEV rather than BELSOKOD, uses " - " as the separator, and
        /// starts with a blank entry.
        /// </summary>
        public List<SelectListItem>? LabEgysegList()
        {
            try
            {
                List<SelectListItem> List = new List<SelectListItem>();
                List<GetNumberStringRec> q = db.EGYSEG.AsNoTracking()
                    .Where(o => o.AKTIVEGYSEG == "I" && o.RENDSZERTIPUS=="L")
                    .OrderBy(o => o.EGYSEGNEV)
                    .Select(o => new GetNumberStringRec(o.ID_EGYSEG, o.BELSOKOD + " - " + o.EGYSEGNEV)).ToList();

                for (int i = 0; i < q.Count; i++)
                {
                    List.Add(new SelectListItem { Value = ((int)q[i].Ertek1!).ToString(), Text = q[i].Ertek2 });
                }
                List.Insert(0, new SelectListItem { Value = "", Text = this.As.N("") });
                return List;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("WhoList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Lists _IRSZ rows whose ARCHIV is "N", unordered. Value is ID_IRSZ cast to int, and Text
        /// is "IRSZ - HELY".
        /// </summary>
        public List<SelectListItem>? IrszList()
        {

            try
            {
                List<SelectListItem> List = new List<SelectListItem>();
                // ID_IRSZ is cast to decimal in the projection so that it fits the IrszRec
                // constructor.
                List<IrszRec> q = db._IRSZ.AsNoTracking()
                    .Where(i => i.ARCHIV == "N")
                    .Select(i => new IrszRec((decimal)i.ID_IRSZ, i.IRSZ, i.HELY)).ToList();

                for (int i = 0; i < q.Count; i++)
                {
                    List.Add(new SelectListItem { Value = ((int)q[i].ID_IRSZ).ToString().Replace(",", "."), Text = q[i].IRSZ + " - " + q[i].Hely });
                }
                return List;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("GetEgysSelect", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Unlike IrszList, the Value here is the IRSZ text rather than the id. Both IRSZ and HELY
        /// are trimmed in the query, so padding never reaches Value or Text. If two rows share an
        /// IRSZ with different HELY values, the list has two entries with the same Value.
        /// </summary>
        public List<SelectListItem>? IrszOnlyNameList()   //Az EESZT esetén csak az IRSZ=Hely kell, nem a kód
        {  
            try
            {
                List<SelectListItem> List = new List<SelectListItem>();
                List<IrszRec> q = db._IRSZ.AsNoTracking()
                    .Where(i => i.ARCHIV == "N")
                    .Select(i => new IrszRec((decimal)i.ID_IRSZ, i.IRSZ.Trim(), i.HELY.Trim())).ToList();

                for (int i = 0; i < q.Count; i++)
                {
                    List.Add(new SelectListItem { Value = q[i].IRSZ, Text = q[i].IRSZ + " - " + q[i].Hely });
                }
                return List;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("GetEgysSelect", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }
        /// <summary>
        /// Lists BEKORV rows that have ARCHIV "N" and non-empty BELEPOKOD and KEZELONEV, ordered by
        /// KEZELONEV. Value is ID_BEKORV cast to int.
        /// </summary>
        public List<SelectListItem>? BekuldoOrvList()
        {
            try
            {
                List<BekorvRec> q = db.BEKORV.AsNoTracking()
                    .Where(t => t.ARCHIV == "N" && t.BELEPOKOD != "" && t.KEZELONEV != "")
                    .OrderBy(t => t.KEZELONEV)
                    .Select(t => new BekorvRec(t.ID_BEKORV, t.BELEPOKOD, t.KEZELONEV, t.ARCHIV)).ToList();

                List<SelectListItem> Lista = new List<SelectListItem>();
                for (int i = 0; i < q.Count; i++)
                {
                    // Text is built as "Kod - Nev" from the BekorvRec fields, which were filled
                    // from BELEPOKOD and KEZELONEV.
                    Lista.Add(new SelectListItem { Value = ((int)q[i].Id_bekorv).ToString(), Text = q[i].Kod + " - " + q[i].Nev });
                }
                return Lista;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("BekuldoOrvList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Lists _BEKULDO rows whose ARCHIV is "N", unordered. A null BEKULDONEV becomes "" before
        /// the record is built, so such a row's Text is just the code followed by " - ".
        /// </summary>
        public List<SelectListItem>? BekuldoMunkahelyList()
        {
            try
            {
                List<BekuldoRec> q = db._BEKULDO.AsNoTracking()
                    .Where(t => t.ARCHIV == "N")
                    .Select(t => new BekuldoRec(t.ID_BEKULDO, t.BEKULDONEV == null ? "" : t.BEKULDONEV, t.BEKULDOKOD)).ToList();

                List<SelectListItem> Lista = new List<SelectListItem>();
                for (int i = 0; i < q.Count; i++)
                {
                    Lista.Add(new SelectListItem { Value = ((int)q[i].Id_bekuldo).ToString(), Text = q[i].BekuldoKod + " - " + q[i].BekuldoNev });
                }
                return Lista;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("BekuldoMunkahelyList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Lists the active EGYSEG rows that are linked to egyseg through EGYSEG_EGYUTT. A link is
        /// matched on FI_EGYSEG equal to egyseg, and the partner is found through FI_EGYSEG_EGYUTT.
        /// No ordering is applied.
        /// </summary>
        public List<SelectListItem>? EgysegEggyuttList(decimal egyseg)
        {
            try
            {
                var q = db.EGYSEG.AsNoTracking()
                    .Join(
                        db.EGYSEG_EGYUTT,
                        e => e.ID_EGYSEG,
                        ee => ee.FI_EGYSEG_EGYUTT,
                        (e, ee) => new { e, ee })
                    .Where(x => x.e.AKTIVEGYSEG == "I" && x.ee.FI_EGYSEG == egyseg)
                    .Select(x => new
                    {
                        ID_EGYSEG = x.e.ID_EGYSEG,
                        BELSOKOD = x.e.BELSOKOD,
                        EGYSEGNEV = x.e.EGYSEGNEV
                    })
                    .ToList();

                var list = new List<SelectListItem>();

                // Fallback when no active partner is found: the list then holds only the egyseg
                // unit itself. This lookup does not check AKTIVEGYSEG. If no row with that id
                // exists, the list is empty, not null. For example, unit 5 with no links gives a
                // single entry with Value "5".
                if (q.Count == 0)
                {
                    var first = db.EGYSEG
                        .Where(ee => ee.ID_EGYSEG == egyseg)
                        .Select(ee => new { ee.ID_EGYSEG, ee.BELSOKOD, ee.EGYSEGNEV })
                        .FirstOrDefault();

                    if (first != null)
                    {
                        list.Add(new SelectListItem
                        {
                            Value = ((int)first.ID_EGYSEG).ToString(),
                            Text = first.BELSOKOD + " - " + first.EGYSEGNEV
                        });
                    }
                }
                else
                {
                    // Partner rows are added in query order. Value is ID_EGYSEG cast to int, and
                    // Text is "BELSOKOD - EGYSEGNEV".
                    for (int i = 0; i < q.Count; i++)
                    {
                        list.Add(new SelectListItem
                        {
                            Value = ((int)q[i].ID_EGYSEG).ToString(),
                            Text = q[i].BELSOKOD + " - " + q[i].EGYSEGNEV
                        });
                    }
                }

                return list;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("EgysegEggyuttList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }

            return null;
        }

        /// <summary>
        /// Lists the EESZT_EHR_SZOTAR rows whose GROUPNAME equals GroupName, unordered. The row id
        /// is the Value and DISPLAY is the Text, so the stored selection is the id and not CODE.
        /// </summary>
        public List<SelectListItem>? EESZT_EHR_SzotarDD(string GroupName)
        {
            try
            {
                var qq = db.EESZT_EHR_SZOTAR.AsNoTracking()
                    .Where(t => t.GROUPNAME == GroupName)
                    .Select(t => new { Id = t.ID_EESZT_EHR_SZOTAR, Code = t.CODE, Display = t.DISPLAY }).ToList();
                List<SelectListItem> Lista = new List<SelectListItem>();
                for (int i = 0; i < qq.Count; i++)
                {
                    Lista.Add(new SelectListItem { Value = qq[i].Id.ToString(), Text = qq[i].Display });
                }
                return Lista;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("EESZT_EHR_SzotarDD", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Lists every _BNO row with no filter or ordering. Value is BNOKOD itself, so the saved
        /// selection is the code. BNOIdSelectDD builds the same Text but uses ID_BNO as the Value.
        /// </summary>
        public List<SelectListItem>? BNOSelectDD()
        {
            try
            {
                var qq = db._BNO.AsNoTracking()
                    .Select(t => new { Code = t.BNOKOD, Name = t.BNONEV }).ToList();
                List<SelectListItem> Lista = new List<SelectListItem>();
                for (int i = 0; i < qq.Count; i++)
                {
                    Lista.Add(new SelectListItem { Value = qq[i].Code, Text = qq[i].Code + " - " + qq[i].Name });
                }
                return Lista;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("BNOSelectDD", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Reads KEZELO, not BEKORV as BekuldoOrvList does. It keeps rows where both AKTIVKEZELO
        /// and BEKULDO_ORVOS are "I", ordered by KEZELONEV, with ID_KEZELO as the Value. The whole
        /// projection is part of the query.
        /// </summary>
        public List<SelectListItem>? BekOrvSelectDD()
        {
            try
            {
                var qq = db.KEZELO.AsNoTracking()
                    .Where(t => t.AKTIVKEZELO == "I" && t.BEKULDO_ORVOS == "I")
                    .OrderBy(t => t.KEZELONEV);
                var list = qq.Select(t => new SelectListItem { Value = t.ID_KEZELO.ToString(), Text = t.BELEPOKOD + " - " + t.KEZELONEV }).ToList();
                return list;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("BekOrvSelectDD", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;

        }

        /// <summary>
        /// Uses the same _BEKULDO filter as BekuldoMunkahelyList but projects straight to
        /// SelectListItem inside the query. The ?? "" turns a null BEKULDONEV into an empty string
        /// in the Text.
        /// </summary>
        public List<SelectListItem>? BekuldoMkhelySelectDD()
        {
            try
            {
                var qq = db._BEKULDO.AsNoTracking()
                    .Where(t => t.ARCHIV == "N");
                var list = qq.Select(t => new SelectListItem { Value = t.ID_BEKULDO.ToString(), Text = t.BEKULDOKOD + " - " + (t.BEKULDONEV ?? "") }).ToList();
                return list;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("BekuldoMkhelySelectDD", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;

        }

        /// <summary>
        /// Lists the KEZELO rows linked to Id_Egyseg through EGYSKEZEL (IF_KEZELO to ID_KEZELO)
        /// that have AKTIVKEZELO "I" and KEZELOTIP "O", ordered by name. A kezelo linked to the
        /// same unit by two EGYSKEZEL rows appears twice.
        /// </summary>
        public List<SelectListItem>? KonzKeroOrvSelectDD(decimal Id_Egyseg)
        {
            try
            {
                var list = db.KEZELO.AsNoTracking()
                    .Join(
                        db.EGYSKEZEL,
                        k => k.ID_KEZELO,
                        ek => ek.IF_KEZELO,
                        (k, ek) => new { k, ek })
                    .Where(x => x.ek.IF_EGYSEG == Id_Egyseg &&
                                x.k.AKTIVKEZELO == "I" &&
                                x.k.KEZELOTIP == "O")
                    .OrderBy(x => x.k.KEZELONEV)
                    .Select(x => new SelectListItem
                    {
                        Value = x.k.ID_KEZELO.ToString(),
                        Text = x.k.BELEPOKOD + " - " + x.k.KEZELONEV
                    }).ToList();
                return list;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("KonzKeroOrvSelectDD", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        public List<SelectListItem>? KonzKeroEgysSelectDD(decimal Id_Egyseg)   //Csak azok az egységek, amelyekre épp bejelentkezett
        {                                                                    //a felhasználó.
            try
            {
                // Finds the EGYSEG rows named by IF_EGYSEGPAR in the EGYSPAR rows whose IF_EGYSEG
                // is Id_Egyseg. No AKTIVEGYSEG filter is applied here.
                var qqq1 = db.EGYSPAR.AsNoTracking()
                     .Join(
                        db.EGYSEG.AsNoTracking(),
                        ep => ep.IF_EGYSEGPAR,
                        eg => eg.ID_EGYSEG,
                        (ep, eg) => new { ep, eg })
                    .Where(x => x.ep.IF_EGYSEG == Id_Egyseg);
                var qqq1_ = qqq1.Select(x => new SelectListItem
                {
                    Value = x.eg.ID_EGYSEG.ToString(),
                    Text = x.eg.BELSOKOD + " - " + x.eg.EGYSEGNEV
                });

                // Adds the Id_Egyseg unit itself, so the list holds at least that unit whenever it
                // exists, even if it has no EGYSPAR rows.
                var qqq2 = db.EGYSEG.AsNoTracking().Where(eg => eg.ID_EGYSEG == Id_Egyseg);
                var qqq2_ = qqq2.Select(eg => new SelectListItem { Value = eg.ID_EGYSEG.ToString(), Text = eg.BELSOKOD + " - " + eg.EGYSEGNEV });
                
                // Union removes entries whose Value and Text are identical, so a unit that is both
                // paired and equal to Id_Egyseg appears once. The result has no defined order.
                var qqq = qqq1_.Union(qqq2_);
                var list = qqq.ToList();
                return list;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("KonzKeroEgysSelectDD", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Lists EGYSEG rows that have RENDSZERTIPUS "J", AKTIVEGYSEG "I" and LEHET_KONZI "I",
        /// ordered by EGYSEGNEV. Text is "BELSOKOD - EGYSEGNEV".
        /// </summary>
        public List<SelectListItem>? KonzVegzoEgysSelectDD(decimal Id_Egyseg)
        {
            try
            {
                var qqq = db.EGYSEG.AsNoTracking()
                    .Where(eg => eg.RENDSZERTIPUS == "J" && eg.AKTIVEGYSEG == "I" && eg.LEHET_KONZI == "I")
                    .OrderBy(eg => eg.EGYSEGNEV);
                var list = qqq.Select(eg => new SelectListItem
                {
                    Value = eg.ID_EGYSEG.ToString(),
                    Text = eg.BELSOKOD + " - " + eg.EGYSEGNEV
                }).ToList();
                return list;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("KonzVegzoEgysSelectDD", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Same rows and Text as BNOSelectDD, but the Value is ID_BNO rather than BNOKOD. Views
        /// bound to one of these lists must not be given the other.
        /// </summary>
        public List<SelectListItem>? BNOIdSelectDD()
        {
            try
            {
                var qq = db._BNO.AsNoTracking()
                    .Select(t => new { Id = t.ID_BNO, Code = t.BNOKOD, Name = t.BNONEV }).ToList();
                List<SelectListItem> Lista = new List<SelectListItem>();
                for (int i = 0; i < qq.Count; i++)
                {
                    Lista.Add(new SelectListItem { Value = qq[i].Id.ToString(), Text = qq[i].Code + " - " + qq[i].Name });
                }
                return Lista;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("BNOSelectDD", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Works in two steps: it reads JELENTOKOD from the EGYSEG with this id and RENDSZERTIPUS
        /// "L", then returns the first _BEKULDO whose BEKULDOKOD equals that value. The method
        /// returns null both when nothing matches and when an error was logged, so callers cannot
        /// tell these cases apart.
        /// </summary>
        public async Task<BekuldoRec?> GetJelentokod(decimal id)
        {
            try
            {
                // The two queries are awaited one after the other. They use the same DbContext,
                // which does not allow overlapping operations, and the second query needs kod from
                // the first.
                var kod = await db.EGYSEG
                .Where(e => e.ID_EGYSEG == id && e.RENDSZERTIPUS == "L")
                       .Select(e => e.JELENTOKOD)
                       .FirstOrDefaultAsync();

                var n = await db._BEKULDO
                    .Where(b => b.BEKULDOKOD == kod)
                    .Select(b => new BekuldoRec(b.ID_BEKULDO, b.BEKULDONEV, b.BEKULDOKOD))
                    .FirstOrDefaultAsync();
                return n;
            }
            catch (Exception ex)
            {
                this.As.LogTableInsert("GetJelentokod", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// Returns every _MINTATIP row, with no filter or ordering, as a list with ID_MINTATIP as
        /// the Value. Because the call is awaited inside the try block, errors are caught, logged
        /// and turned into null.
        /// </summary>
        public async Task<List<SelectListItem>?> GetMintaTipusok()
        {
            try
            {
                return await db._MINTATIP
                    .Select(b => new SelectListItem
                    {
                        Value = b.ID_MINTATIP.ToString(),
                        Text = b.MINTATIP
                    })
                    .ToListAsync();

            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetMintaTipusok", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
            }
            return null;
        }

    }   //class DropDownService
}
