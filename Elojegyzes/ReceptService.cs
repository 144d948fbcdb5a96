/*
 * Looks up prescription drug data, ICD codes, EU points, lifespan ages, the PUPHAX version and
 * patient-advice eligibility, either through this class's own ...Local methods or through POST
 * calls to a remote API. The "UseLocalPuphax" configuration value picks the route on each call.
 * Remote calls go through the two PostAsJsonAsync helpers, which block until the response arrives
 * and throw on any status other than 200. Each public lookup catches every exception, writes a log
 * row through AdminService with the current operator from GetKezelo, and returns null (or false)
 * in place of throwing. Also here: label dictionaries, paging and sorting state, a
 * reflection-based sort helper, and a field-for-field mapping from the PUPHA_GYOGYSZ entity to the
 * DTO.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;

namespace Elojegyzes
{
    public partial class ReceptService
    {
        private readonly EloDbContext db;
        /// <summary>
        /// Every catch block below uses this service twice: once to write the log row through
        /// LogTableInsert, and once to get the operator identifier from GetKezelo.
        /// </summary>
        private readonly AdminService As;
        private readonly EESZTService ee;
        private readonly IConfiguration Configuration;
        private readonly FESZService fe;
        /// <summary>
        /// Base address for every remote call. It is read once in the constructor. If the setting
        /// is missing, the Uri construction in the helpers fails, and the calling method's catch
        /// turns that into a log row and a null result.
        /// </summary>
        private readonly string _apiEndpoint;
        public string recept { get; set; }="";
        public string EESZTvonalkod { get; set; }="";
        public string EESZTvonalkodnumber { get; set; }="";
        public int FontSize { get; set; }=15;
        /// <summary>
        /// The paging and sorting state in these properties starts at these defaults and is
        /// replaced by the values from the last criteria passed to SetPaginationValues or
        /// SetPaginationValuesGYSE.
        /// </summary>
        private int TotalItemCount { get; set; } = 10;
        private int PageNumber { get; set; } = 1;
        private int PageSize { get; set; } = 1;

        /// <summary>
        /// Maps a numeric entitlement code, kept as a string, to its display label. The "" and " "
        /// keys map to an empty label, so a blank or single-space code still finds an entry and the
        /// dictionary indexer does not throw KeyNotFoundException. Any other unknown code still
        /// throws on indexer lookup.
        /// </summary>
        public Dictionary<string, string> GyfelJogcim = new Dictionary<string, string>()
        {
            { "1", "Általános" },
            { "2", "H.M." },
            { "3", "Közgyógy" },
            { "4", "Üzemi bal." },
            { "5", "EÜ rend - Kiemelt" },
            { "6", "EÜ ter.köt.- Emelt" },
            { "7", "Teljes ár" },
            { "8", "Egyedi tám." },
            { "35", "K. gy. EÜ rend - Kiemelt" },
            { "36", "K. gy. EÜ rend - Emelt" },
            { "", "" },
            { " ", "" }
        };
        /// <summary>
        /// Maps a single-letter package code to a label prefix. Most labels end in a space so they
        /// can be put in front of further text. "S" and "D" give the same text, and "M" gives two
        /// spaces only.
        /// </summary>
        private Dictionary<string, string> Gyfelcsomag = new Dictionary<string, string>()
        {
            { "S", "Scat. orig " },
            { "T", "Tub. orig " },
            { "L", "Lag. orig " },
            { "A", "Amp " },
            { "F", "FoNo " },
            { "M", "  " },
            { "O", "Tabl. orig " },
            { "P", "Tapasz " },
            { "D", "Scat. orig " }
        };

        public ReceptService(EloDbContext db,AdminService As,EESZTService ee, IConfiguration configuration, FESZService fe)
        {
            this.db = db;
            this.As = As;
            this.ee = ee;
            Configuration = configuration;
            this.fe = fe;
            // The key uses the ':' section separator of Microsoft.Extensions.Configuration, so it
            // reads EndpointUrl from inside an ApiSettings section.
            _apiEndpoint = Configuration["ApiSettings:EndpointUrl"];
        }

        public int ReceptDb { get; set; }

        /// <summary>
        /// Returns every drug that matches the criteria as one unsorted page. The criteria object
        /// passed in is changed in place, so the caller sees the overridden paging values
        /// afterwards. It returns null on any failure, so callers must handle both null and an
        /// empty collection.
        /// </summary>
        public ICollection<Puphax_PrescriptionDrugDto> GetPrescriptionDrugs(PrescriptionDrugCriteriaDto criteria)
        {
            try
            {
                // Forcing one page of int.MaxValue items, starting at page 1, makes both the local
                // and remote searches return all matches and not just a page of them.
                criteria.PageSize = int.MaxValue;
                criteria.PageNumber = 1;
                criteria.IsSortingDescending = false;
                ICollection<Puphax_PrescriptionDrugDto> gyogyszerek=null;
                // The comparison is exact and case-sensitive. Only "I" selects the local lookup.
                // Any other value, including a missing key (null), sends the request to the remote
                // API.
                if(Configuration["UseLocalPuphax"]=="I")
                {
                    // A DrugId of null or 0 means no specific drug was asked for. For example,
                    // DrugId = 0 goes to the criteria search, while DrugId = 42 goes to the lookup
                    // by id.
                    if (criteria.DrugId != null && criteria.DrugId != 0)
                    {
                        gyogyszerek = this.SearchDrugByIdCriteriaLocal(criteria);
                    }
                    else
                    {
                        gyogyszerek = this.SearchDrugByCriteriaLocal(criteria);
                    }
                }
                else
                {
                    // The remote route has no separate id branch: the whole criteria object,
                    // DrugId included, is posted to one endpoint.
                    gyogyszerek = this.PostAsJsonAsync<ICollection<Puphax_PrescriptionDrugDto>, PrescriptionDrugCriteriaDto>("PrescriptionDrug/SearchDrugByCriteria", criteria);
                }
                return gyogyszerek;
            }catch (Exception e)
            {
                // The inner exception's message is logged if there is one. Blocking .Result calls
                // wrap network failures in an AggregateException, so its inner exception carries
                // the more useful message.
                As.LogTableInsert("GetPrescriptionDrugs", "select", e.InnerException!= null?e.InnerException.Message:e.Message, As.GetKezelo());
                return null;
            }
        }
        /// <summary>
        /// Same flow as GetPrescriptionDrugs, but for GYSE items. It has the same in-place paging
        /// override and null-on-failure result, and it has no branch on DrugId.
        /// </summary>
        public ICollection<Puphax_PrescriptionDrugDto> GetPrescriptionGYSE(PrescriptionDrugCriteriaDto criteria)
        {
            try
            {
                criteria.PageSize = int.MaxValue;
                criteria.PageNumber = 1;
                criteria.IsSortingDescending = false;
                ICollection<Puphax_PrescriptionDrugDto> gyogyszerek = null;
                if (Configuration["UseLocalPuphax"] == "I")
                {
                    gyogyszerek = this.SearchGYSEByCriteriaLocal(criteria);
                }
                else
                {
                    gyogyszerek = this.PostAsJsonAsync<ICollection<Puphax_PrescriptionDrugDto>, PrescriptionDrugCriteriaDto>("PrescriptionDrug/SearchGYSEByCriteria", criteria);
                }
                return gyogyszerek;
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetPrescriptionGYSE", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return null;
            }
        }

        /// <summary>
        /// Returns the ICD entries linked to a drug TTT code, or null on failure. On the remote
        /// route the code travels in the query string, and the body-less helper overload is used.
        /// </summary>
        public ICollection<Prescription_ICDDto> SearchICDs(string drugTTT)
        {
            try
            {
                ICollection<Prescription_ICDDto> tmpList = null;
                if (Configuration["UseLocalPuphax"] == "I")
                {
                    tmpList = this.SearchICDsLocal(drugTTT);
                }
                else
                {
                    // drugTTT is joined to the URL as given. A null drugTTT gives an empty query
                    // value.
                    tmpList = this.PostAsJsonAsync<ICollection<Prescription_ICDDto>>("PrescriptionDrug/SearchICDs?drugTTT=" + drugTTT);
                }
                return tmpList;
            }
            catch (Exception e)
            {
                As.LogTableInsert("SearchICDs", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return null;
            }
        }
        /// <summary>
        /// Same local/remote switch as SearchICDs, but it asks for the ICD list used for EU-point
        /// prescribing, and returns the result without a temporary variable.
        /// </summary>
        public ICollection<Prescription_ICDDto> SearchICDsToEUScore(string drugTTT)
        {
            try
            {
                if (Configuration["UseLocalPuphax"] == "I")
                {
                    return this.SearchICDsToEUScoreLocal(drugTTT);
                }
                else
                {
                    return this.PostAsJsonAsync<ICollection<Prescription_ICDDto>>("PrescriptionDrug/SearchICDsToEUScore?drugTTT=" + drugTTT);
                }
            }
            catch (Exception e)
            {
                As.LogTableInsert("SearchICDsToEUScore", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return null;
            }
        }
        /// <summary>
        /// Returns the EU point entries for a drug TTT code, or null on failure.
        /// </summary>
        public ICollection<Puphax_EUPontokDto> SearchEUPoints(string drugTTT)
        {
            try
            {
                if (Configuration["UseLocalPuphax"] == "I")
                {
                    return this.SearchEUPointsLocal(drugTTT);
                }
                else
                {
                    return this.PostAsJsonAsync<ICollection<Puphax_EUPontokDto>>("PrescriptionDrug/SearchEUPoints?drugTTT=" + drugTTT);
                }
            }catch (Exception e)
            {
                As.LogTableInsert("SearchEUPoints", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return null;
            }
        }
        /// <summary>
        /// Returns the age-range entries for a drug TTT code, or null on failure.
        /// </summary>
        public ICollection<LifespanAgeDto> GetLifeSpanByTTT(string drugTTT)
        {
            try
            {
                if(Configuration["UseLocalPuphax"]=="I")
                {
                    return this.GetLifeSpanByTTTLocal(drugTTT);
                }
                else
                {
                    return this.PostAsJsonAsync<ICollection<LifespanAgeDto>>("PrescriptionDrug/GetLifeSpanByTTT?drugTTT=" + drugTTT);
                }
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetLifeSpanByTTT", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return null;
            }
        }
        /// <summary>
        /// Returns the PUPHAX data version as a string. On the remote route the helper deserializes
        /// the response body as a string. Returns null on failure.
        /// </summary>
        public string GetVersionOfPuphax()
        {
            try
            {
                if (Configuration["UseLocalPuphax"] == "I")
                {
                    return this.GetVersionOfPuphaxLocal();
                }
                else
                {
                    return this.PostAsJsonAsync<string>("PrescriptionDrug/GetVersionOfPuphax");
                }
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetVersionOfPuphax", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return null;
            }
        }
        /// <summary>
        /// On failure it logs and returns false, so a caller cannot tell a failed lookup from a
        /// drug that does not allow patient advice.
        /// </summary>
        public bool IsPatientAdviceCreatableByTTT(string drugTTT)
        {
            try
            {
                if (Configuration["UseLocalPuphax"] == "I")
                {
                    return this.IsPatientAdviceCreatableByTTTLocal(drugTTT);
                }
                else
                {
                    return this.PostAsJsonAsync<bool>("PrescriptionDrug/IsPatientAdviceCreatableByTTT?drugTTT=" + drugTTT);
                }
            }
            catch (Exception e)
            {
                As.LogTableInsert("IsPatientAdviceCreatableByTTT", "select", e.InnerException != null ? e.InnerException.Message : e.Message, As.GetKezelo());
                return false;
            }
        }

        // Segédfüggvény POST-os hívásokhoz
        protected TResult PostAsJsonAsync<TResult, TParam>(string url, TParam param)
        {
            // Each call builds its own handler and client. UseDefaultCredentials sends the
            // process's Windows identity, so the endpoint can use integrated authentication.
            var clientHandler = new HttpClientHandler { UseDefaultCredentials = true };
            // The url arguments are relative paths such as "PrescriptionDrug/SearchICDs", resolved
            // against the configured endpoint. The endpoint should end with '/' if it has a path,
            // or the last segment is replaced.
            var client = new HttpClient(clientHandler) { BaseAddress = new Uri(_apiEndpoint) };

            // .Result blocks the calling thread until the request finishes. Transport failures
            // come out as an AggregateException to the caller's catch.
            HttpResponseMessage response = client.PostAsJsonAsync(url, param).Result;

            // Only exactly 200 counts as success. Any other status, including other 2xx codes such
            // as 204, goes to the throw branch.
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // ReadAsAsync comes from the System.Net.Http.Formatting extensions and
                // deserializes the body into TResult with the default formatters.
                return response.Content.ReadAsAsync<TResult>().Result;
            }
            else
            {
                var resultContent = response.Content.ReadAsStringAsync().Result;
                // The raw response body becomes the exception message, so the server's error text
                // is what the caller logs.
                throw new Exception(resultContent);
            }
        }

        protected TResult PostAsJsonAsync<TResult>(string url)
        {
            var clientHandler = new HttpClientHandler { UseDefaultCredentials = true };
            var client = new HttpClient(clientHandler) { BaseAddress = new Uri(_apiEndpoint) };

            // This overload has no payload of its own. The empty string is serialized as JSON (a
            // quoted empty string) only so a POST body exists, and the real arguments travel in
            // the URL query.
            HttpResponseMessage response = client.PostAsJsonAsync(url, "").Result;

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return response.Content.ReadAsAsync<TResult>().Result;
            }
            else
            {
                var resultContent = response.Content.ReadAsStringAsync().Result;
                throw new Exception(resultContent);
            }
        }

        /// <summary>
        /// Property name to sort by, taken from the last criteria passed to a SetPagination method.
        /// </summary>
        private string SortingBy { get; set; }

        private bool IsSortingDescending { get; set; }

        /// <summary>
        /// Sorts a query by a property named at run time and runs it. For example, sortBy "oep_nev"
        /// on Puphax_PrescriptionDrugDto finds OEP_NEV because the lookup ignores case, and it
        /// builds p =&gt; p.OEP_NEV. A null or blank sortBy returns the query's rows in the
        /// provider's own order. A name that matches no public instance property throws
        /// ArgumentException.
        /// </summary>
        private List<T> ApplySorting<T>(IQueryable<T> query, string sortBy, bool descending = false)
        {
            if (string.IsNullOrWhiteSpace(sortBy))
                return query.ToList();

            // Param
            var parameter = Expression.Parameter(typeof(T), "p");

            // Find property (case-insensitive)
            var prop = typeof(T).GetProperty(sortBy, System.Reflection.BindingFlags.IgnoreCase |
                System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.Instance);

            // GetProperty returns null when nothing matches. Throwing here stops a null
            // PropertyInfo from failing later inside MakeMemberAccess with a less clear error.
            if (prop == null)
                throw new ArgumentException($"Property {sortBy} not found on {typeof(T).Name}");

            // p => p.Prop
            var lambda = Expression.Lambda(Expression.MakeMemberAccess(parameter, prop), parameter);

            // Choose OrderBy / OrderByDescending
            string method = descending ? "OrderByDescending" : "OrderBy";

            // IQueryable<T>.OrderBy(...)
            var resultExpression = Expression.Call(
                typeof(Queryable),
                method,
                new Type[] { typeof(T), prop.PropertyType },
                query.Expression,
                Expression.Quote(lambda)
            );

            // The OrderBy call is built as an expression on the query's own provider. An Entity
            // Framework query therefore sorts in the database, and ToList runs the query at once.
            return query.Provider.CreateQuery<T>(resultExpression).ToList();
        }

        /// <summary>
        /// Copies the paging and sorting fields from drug criteria into this instance's state. A
        /// null argument keeps the previous values. The values stay on the instance until the next
        /// call.
        /// </summary>
        private void SetPaginationValues(PrescriptionDrugCriteriaDto paginationCriteria)
        {
            if (paginationCriteria != null)
            {
                TotalItemCount = paginationCriteria.TotalItemCount;
                PageNumber = paginationCriteria.PageNumber;
                PageSize = paginationCriteria.PageSize;
                SortingBy = paginationCriteria.SortingBy;
                IsSortingDescending = paginationCriteria.IsSortingDescending;
            }
        }

        /// <summary>
        /// Same copy as SetPaginationValues, but from the GYSE criteria type. It is protected
        /// rather than private.
        /// </summary>
        protected void SetPaginationValuesGYSE(PrescriptionGYSECriteriaDto paginationCriteria)
        {
            if (paginationCriteria != null)
            {
                TotalItemCount = paginationCriteria.TotalItemCount;
                PageNumber = paginationCriteria.PageNumber;
                PageSize = paginationCriteria.PageSize;
                SortingBy = paginationCriteria.SortingBy;
                IsSortingDescending = paginationCriteria.IsSortingDescending;
            }
        }

        /// <summary>
        /// Maps one PUPHA_GYOGYSZ row to the DTO field by field. A null entity gives null. Nullable
        /// ids are read with GetValueOrDefault and cast to int, so a missing id becomes 0 in the
        /// DTO. This means 0 and "no value" look the same to the consumer.
        /// </summary>
        private Puphax_PrescriptionDrugDto ToDest(PUPHA_GYOGYSZ gyogysz)
        {
            Puphax_PrescriptionDrugDto model = null;
            if (gyogysz != null)
            {
                model = new Puphax_PrescriptionDrugDto
                {
                    ID_GYOGYSZ = gyogysz.ID_GYOGYSZ,
                    ID = gyogysz.ID,
                    KOZHID = (int)gyogysz.KOZHID.GetValueOrDefault(),
                    OEP_DAT = gyogysz.OEP_DAT,
                    SWITCH = gyogysz.SWITCH,
                    TIPUS = gyogysz.TIPUS,
                    OEP_TTT = gyogysz.OEP_TTT,
                    OEP_EAN = gyogysz.OEP_EAN,
                    OEP_TK = gyogysz.OEP_TK,
                    TKTORLES = gyogysz.TKTORLES,
                    TKTORLESDAT = gyogysz.TKTORLESDAT,
                    OEP_NEV = gyogysz.OEP_NEV,
                    OEP_KSZ = gyogysz.OEP_KSZ,
                    OEP_ATC = gyogysz.OEP_ATC,
                    HATOANYAG = gyogysz.HATOANYAG,
                    ADAGMOD = gyogysz.ADAGMOD,
                    ID_GYFORMA = (int)gyogysz.ID_GYFORMA.GetValueOrDefault(),
                    GYFORMA = gyogysz.GYFORMA,
                    RENDELHET = gyogysz.RENDELHET,
                    EGYENID = (int)gyogysz.EGYENID.GetValueOrDefault(),
                    POTENCIA = gyogysz.POTENCIA,
                    OHATO_MENNY = gyogysz.OHATO_MENNY,
                    HATO_MENNY = gyogysz.HATO_MENNY,
                    HATO_EGYS = gyogysz.HATO_EGYS,
                    KISZ_MENNY = gyogysz.KISZ_MENNY,
                    KISZ_EGYS = gyogysz.KISZ_EGYS,
                    DDD_MENNY = gyogysz.DDD_MENNY,
                    DDD_EGYS = gyogysz.DDD_EGYS,
                    DDD_FAKTOR = gyogysz.DDD_FAKTOR,
                    DOT = gyogysz.DOT,
                    OEP_TAR = gyogysz.OEP_TAR,
                    OEP_NKAR = gyogysz.OEP_NKAR,
                    OEP_FAN = gyogysz.OEP_FAN,
                    OEP_FAB = gyogysz.OEP_FAB,
                    OEP_AFA = gyogysz.OEP_AFA,
                    NTK = gyogysz.NTK,
                    OEP_ITM = gyogysz.OEP_ITM,
                    OEP_JC1 = gyogysz.OEP_JC1,
                    OEP_JC2 = gyogysz.OEP_JC2,
                    OEP_JC3 = gyogysz.OEP_JC3,
                    OEP_JC4 = gyogysz.OEP_JC4,
                    OEP_JC5 = gyogysz.OEP_JC5,
                    KGYKERET = gyogysz.KGYKERET,
                    EGYSEGAR = gyogysz.EGYSEGAR,
                    NORM_TIP = gyogysz.NORM_TIP,
                    NORM_SZAZ = gyogysz.NORM_SZAZ,
                    NORM_FIXID = (int)gyogysz.NORM_FIXID.GetValueOrDefault(),
                    NORM_REFNTK = gyogysz.NORM_REFNTK,
                    OEP_INN = gyogysz.OEP_INN,
                    OEP_INB = gyogysz.OEP_INB,
                    NORM_TERDIJ = gyogysz.NORM_TERDIJ,
                    NTK_TD = gyogysz.NTK_TD,
                    NORM_MIHAID = gyogysz.NORM_MIHAID,
                    NORM_MIHACEL = gyogysz.NORM_MIHACEL,
                    NORM_MIHASTAT = gyogysz.NORM_MIHASTAT,
                    EUEM_TIP = gyogysz.EUEM_TIP,
                    EUEM_SZAZ = gyogysz.EUEM_SZAZ,
                    EUEM_FIXID = (int)gyogysz.EUEM_FIXID.GetValueOrDefault(),
                    EUEM_REFNTK = gyogysz.EUEM_REFNTK,
                    OEP_EUN = gyogysz.OEP_EUN,
                    OEP_EUB = gyogysz.OEP_EUB,
                    EUEM_TERDIJ = gyogysz.EUEM_TERDIJ,
                    NTK_EETD = gyogysz.NTK_EETD,
                    EUEM_PONTOK = gyogysz.EUEM_PONTOK,
                    EUKIEM_TIP = gyogysz.EUKIEM_TIP,
                    EUKIEM_SZAZ = gyogysz.EUKIEM_SZAZ,
                    EUKIEM_FIXID = (int)gyogysz.EUKIEM_FIXID.GetValueOrDefault(),
                    EUKIEM_REFNTK = gyogysz.EUKIEM_REFNTK,
                    OEP_EU100N = gyogysz.OEP_EU100N,
                    OEP_EU100B = gyogysz.OEP_EU100B,
                    EUKIEM_TERDIJ = gyogysz.EUKIEM_TERDIJ,
                    NTK_EKTD = gyogysz.NTK_EKTD,
                    EUKIEM_PONTOK = gyogysz.EUKIEM_PONTOK,
                    FORGALOMBAN = gyogysz.FORGALOMBAN,
                    BESOROLAS = gyogysz.BESOROLAS,
                    PATIKA = gyogysz.PATIKA,
                    KIHI = gyogysz.KIHI,
                    FELME = gyogysz.FELME,
                    EGYEDI = gyogysz.EGYEDI,
                    OEP_ISO = gyogysz.OEP_ISO,
                    FORGENGT = gyogysz.FORGENGT,
                    FORGENGT_ID = (int)gyogysz.FORGENGT_ID.GetValueOrDefault(),
                    FORGALMAZ = gyogysz.FORGALMAZ,
                    FORGALMAZ_ID = (int)gyogysz.FORGALMAZ_ID.GetValueOrDefault(),
                    BRANDNEV = gyogysz.BRANDNEV,
                    BRAND_ID = (int)gyogysz.BRAND_ID.GetValueOrDefault(),
                    KERESZTJELZES = gyogysz.KERESZTJELZES,
                    REGI_NEV = gyogysz.REGI_NEV,
                    ERV = gyogysz.ERV,
                    MAGI = gyogysz.MAGI,
                    CSOPORT = gyogysz.CSOPORT,
                    ERTEK = gyogysz.ERTEK,
                    VELEMENY = gyogysz.VELEMENY,
                    JAVASLATRA = gyogysz.JAVASLATRA,
                    JIDOKORLAT = gyogysz.JIDOKORLAT,
                    KODSZAM = gyogysz.KODSZAM,
                    PERJEL = gyogysz.PERJEL,
                    FI_KEZELO = (int)gyogysz.FI_KEZELO.GetValueOrDefault(),
                    MAGI1 = gyogysz.MAGI1,
                    MAGI2 = gyogysz.MAGI2,
                    MAGI3 = gyogysz.MAGI3,
                    ADAG_MENNY = gyogysz.ADAG_MENNY,
                    ADAG_EGYS = gyogysz.ADAG_EGYS,
                    MOD_SOR = gyogysz.MOD_SOR,
                    TOLT_SOR = gyogysz.TOLT_SOR,
                    EESZT_KULDES = gyogysz.EESZT_KULDES,
                    ID_OEP = (int)gyogysz.ID_OEP.GetValueOrDefault(),
                    PARENT_ID = gyogysz.PARENT_ID,
                    ERV_KEZD = gyogysz.ERV_KEZD,
                    ERV_VEGE = gyogysz.ERV_VEGE,
                    HELYETTESITH = gyogysz.HELYETTESITH,
                    OLDALISAG = gyogysz.OLDALISAG,
                    TOBBLGAR = gyogysz.TOBBLGAR,
                    KIHIRDETES_ID = gyogysz.KIHIRDETES_ID,
                    BEJEGYZES_DT = gyogysz.BEJEGYZES_DT,
                    TORLES_DT = gyogysz.TORLES_DT,
                    MEGISMERHETOSEG = gyogysz.MEGISMERHETOSEG,
                    MUVELETI_KOD = gyogysz.MUVELETI_KOD,
                    TERMEKKOD = gyogysz.TERMEKKOD,
                    DOBAZON = gyogysz.DOBAZON,
                };

            }
            // This is null only when the input entity was null.
            return model;
        }
        /// <summary>
        /// Copies the same fields in the same way as ToDest, and also returns null for a null
        /// entity. A field added to or removed from one mapping must be changed in the other as
        /// well, or drug and GYSE results will differ.
        /// </summary>
        private Puphax_PrescriptionDrugDto ToDestGYSE(PUPHA_GYOGYSZ gyogysz)
        {
            Puphax_PrescriptionDrugDto model = null;
            if (gyogysz != null)
            {
                model = new Puphax_PrescriptionDrugDto
                {
                    ID_GYOGYSZ = gyogysz.ID_GYOGYSZ,
                    ID = gyogysz.ID,
                    KOZHID = (int)gyogysz.KOZHID.GetValueOrDefault(),
                    OEP_DAT = gyogysz.OEP_DAT,
                    SWITCH = gyogysz.SWITCH,
                    TIPUS = gyogysz.TIPUS,
                    OEP_TTT = gyogysz.OEP_TTT,
                    OEP_EAN = gyogysz.OEP_EAN,
                    OEP_TK = gyogysz.OEP_TK,
                    TKTORLES = gyogysz.TKTORLES,
                    TKTORLESDAT = gyogysz.TKTORLESDAT,
                    OEP_NEV = gyogysz.OEP_NEV,
                    OEP_KSZ = gyogysz.OEP_KSZ,
                    OEP_ATC = gyogysz.OEP_ATC,
                    HATOANYAG = gyogysz.HATOANYAG,
                    ADAGMOD = gyogysz.ADAGMOD,
                    ID_GYFORMA = (int)gyogysz.ID_GYFORMA.GetValueOrDefault(),
                    GYFORMA = gyogysz.GYFORMA,
                    RENDELHET = gyogysz.RENDELHET,
                    EGYENID = (int)gyogysz.EGYENID.GetValueOrDefault(),
                    POTENCIA = gyogysz.POTENCIA,
                    OHATO_MENNY = gyogysz.OHATO_MENNY,
                    HATO_MENNY = gyogysz.HATO_MENNY,
                    HATO_EGYS = gyogysz.HATO_EGYS,
                    KISZ_MENNY = gyogysz.KISZ_MENNY,
                    KISZ_EGYS = gyogysz.KISZ_EGYS,
                    DDD_MENNY = gyogysz.DDD_MENNY,
                    DDD_EGYS = gyogysz.DDD_EGYS,
                    DDD_FAKTOR = gyogysz.DDD_FAKTOR,
                    DOT = gyogysz.DOT,
                    OEP_TAR = gyogysz.OEP_TAR,
                    OEP_NKAR = gyogysz.OEP_NKAR,
                    OEP_FAN = gyogysz.OEP_FAN,
                    OEP_FAB = gyogysz.OEP_FAB,
                    OEP_AFA = gyogysz.OEP_AFA,
                    NTK = gyogysz.NTK,
                    OEP_ITM = gyogysz.OEP_ITM,
                    OEP_JC1 = gyogysz.OEP_JC1,
                    OEP_JC2 = gyogysz.OEP_JC2,
                    OEP_JC3 = gyogysz.OEP_JC3,
                    OEP_JC4 = gyogysz.OEP_JC4,
                    OEP_JC5 = gyogysz.OEP_JC5,
                    KGYKERET = gyogysz.KGYKERET,
                    EGYSEGAR = gyogysz.EGYSEGAR,
                    NORM_TIP = gyogysz.NORM_TIP,
                    NORM_SZAZ = gyogysz.NORM_SZAZ,
                    NORM_FIXID = (int)gyogysz.NORM_FIXID.GetValueOrDefault(),
                    NORM_REFNTK = gyogysz.NORM_REFNTK,
                    OEP_INN = gyogysz.OEP_INN,
                    OEP_INB = gyogysz.OEP_INB,
                    NORM_TERDIJ = gyogysz.NORM_TERDIJ,
                    NTK_TD = gyogysz.NTK_TD,
                    NORM_MIHAID = gyogysz.NORM_MIHAID,
                    NORM_MIHACEL = gyogysz.NORM_MIHACEL,
                    NORM_MIHASTAT = gyogysz.NORM_MIHASTAT,
                    EUEM_TIP = gyogysz.EUEM_TIP,
                    EUEM_SZAZ = gyogysz.EUEM_SZAZ,
                    EUEM_FIXID = (int)gyogysz.EUEM_FIXID.GetValueOrDefault(),
                    EUEM_REFNTK = gyogysz.EUEM_REFNTK,
                    OEP_EUN = gyogysz.OEP_EUN,
                    OEP_EUB = gyogysz.OEP_EUB,
                    EUEM_TERDIJ = gyogysz.EUEM_TERDIJ,
                    NTK_EETD = gyogysz.NTK_EETD,
                    EUEM_PONTOK = gyogysz.EUEM_PONTOK,
                    EUKIEM_TIP = gyogysz.EUKIEM_TIP,
                    EUKIEM_SZAZ = gyogysz.EUKIEM_SZAZ,
                    EUKIEM_FIXID = (int)gyogysz.EUKIEM_FIXID.GetValueOrDefault(),
                    EUKIEM_REFNTK = gyogysz.EUKIEM_REFNTK,
                    OEP_EU100N = gyogysz.OEP_EU100N,
                    OEP_EU100B = gyogysz.OEP_EU100B,
                    EUKIEM_TERDIJ = gyogysz.EUKIEM_TERDIJ,
                    NTK_EKTD = gyogysz.NTK_EKTD,
                    EUKIEM_PONTOK = gyogysz.EUKIEM_PONTOK,
                    FORGALOMBAN = gyogysz.FORGALOMBAN,
                    BESOROLAS = gyogysz.BESOROLAS,
                    PATIKA = gyogysz.PATIKA,
                    KIHI = gyogysz.KIHI,
                    FELME = gyogysz.FELME,
                    EGYEDI = gyogysz.EGYEDI,
                    OEP_ISO = gyogysz.OEP_ISO,
                    FORGENGT = gyogysz.FORGENGT,
                    FORGENGT_ID = (int)gyogysz.FORGENGT_ID.GetValueOrDefault(),
                    FORGALMAZ = gyogysz.FORGALMAZ,
                    FORGALMAZ_ID = (int)gyogysz.FORGALMAZ_ID.GetValueOrDefault(),
                    BRANDNEV = gyogysz.BRANDNEV,
                    BRAND_ID = (int)gyogysz.BRAND_ID.GetValueOrDefault(),
                    KERESZTJELZES = gyogysz.KERESZTJELZES,
                    REGI_NEV = gyogysz.REGI_NEV,
                    ERV = gyogysz.ERV,
                    MAGI = gyogysz.MAGI,
                    CSOPORT = gyogysz.CSOPORT,
                    ERTEK = gyogysz.ERTEK,
                    VELEMENY = gyogysz.VELEMENY,
                    JAVASLATRA = gyogysz.JAVASLATRA,
                    JIDOKORLAT = gyogysz.JIDOKORLAT,
                    KODSZAM = gyogysz.KODSZAM,
                    PERJEL = gyogysz.PERJEL,
                    FI_KEZELO = (int)gyogysz.FI_KEZELO.GetValueOrDefault(),
                    MAGI1 = gyogysz.MAGI1,
                    MAGI2 = gyogysz.MAGI2,
                    MAGI3 = gyogysz.MAGI3,
                    ADAG_MENNY = gyogysz.ADAG_MENNY,
                    ADAG_EGYS = gyogysz.ADAG_EGYS,
                    MOD_SOR = gyogysz.MOD_SOR,
                    TOLT_SOR = gyogysz.TOLT_SOR,
                    EESZT_KULDES = gyogysz.EESZT_KULDES,
                    ID_OEP = (int)gyogysz.ID_OEP.GetValueOrDefault(),
                    PARENT_ID = gyogysz.PARENT_ID,
                    ERV_KEZD = gyogysz.ERV_KEZD,
                    ERV_VEGE = gyogysz.ERV_VEGE,
                    HELYETTESITH = gyogysz.HELYETTESITH,
                    OLDALISAG = gyogysz.OLDALISAG,
                    TOBBLGAR = gyogysz.TOBBLGAR,
                    KIHIRDETES_ID = gyogysz.KIHIRDETES_ID,
                    BEJEGYZES_DT = gyogysz.BEJEGYZES_DT,
                    TORLES_DT = gyogysz.TORLES_DT,
                    MEGISMERHETOSEG = gyogysz.MEGISMERHETOSEG,
                    MUVELETI_KOD = gyogysz.MUVELETI_KOD,
                    TERMEKKOD = gyogysz.TERMEKKOD,
                    DOBAZON = gyogysz.DOBAZON
                };

            }
            // This is null only when the input entity was null.
            return model;
        }
    }
}
