using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.Model;
using static Elojegyzes.Data.Tarolo;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Bll
{
    /// <summary>
    /// Holder of the dental treatment list that InsFogBeavatk starts from when it gets none.
    /// </summary>
    public class Beav
    {
        /// <summary>
        /// A new, empty dental treatment list.
        /// </summary>
        public List<SetFogBeavatkRec> bfog()
        {
            return new List<SetFogBeavatkRec>();
        }
    }

    /// <summary>
    /// The slot (Id) and examination type (Id_vizs) that SetBetegElo books.
    /// </summary>
    public class SlotAndExamType
    {
        public int Id { get; set; }
        public int Id_vizs { get; set; }
    }

    public partial class ElojegyzesService
    {
        /// <summary>
        /// A new, empty list of treatment rows, the start of a list that InsBeavatk fills.
        /// </summary>
        private List<SaveBeavatkRec> getFOGBEAVATK()
        {
            return new List<SaveBeavatkRec>();
        }

        /// <summary>
        /// The dental treatments (FOG_BEAVATK) recorded on a visit, with the WHO code and name of
        /// each treatment (BEAVFOG) and its BNO code, ordered by tooth number.
        /// </summary>
        public List<GetFogBeavatkRec> GetFogBeavatk(int Id)
        {
            try
            {
                decimal hist = Id;
                return Db.Database.SqlQuery<GetFogBeavatkRec>($@"select cast(f.ID_FOG_BEAVATK as bigint) as Id_Fog, cast(f.FI_HISTORY as bigint) as Fi_History,
 f.FI_BEAVFOG as Fi_Beavfog, f.FI_FOGTERKAT as Fi_Fogterkat, cast(coalesce(f.FI_BNO, 0) as bigint) as Fi_BNO, cast(coalesce(f.MENNY, 0) as int) as Menny,
 f.FELSZIN as Felszin, f.FOGSZAM as Fogszam, f.MEGJ as Megj, coalesce(f.PERC, 0) as Perc, f.marado as Marado,
 b.KOD as WHO, n.BNOKOD as BNO, b.NEV as WHO_Nev
 from FOG_BEAVATK f
 left join BEAVFOG b on b.ID_BEAVFOG = f.FI_BEAVFOG
 left join _BNO n on n.ID_BNO = f.FI_BNO
 where f.FI_HISTORY = {hist}
 order by f.FOGSZAM, f.ID_FOG_BEAVATK").ToList();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFogBeavatk", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return new List<GetFogBeavatkRec>();
        }

        /// <summary>
        /// The treatment code (BEAVFOG row) of one recorded dental treatment (FOG_BEAVATK id), with
        /// its time limits, quantity limit and the codes it excludes or needs; null when there is
        /// no such treatment.
        /// </summary>
        public BeavFogRec GetFogBeavSingle(int Id)
        {
            try
            {
                decimal id = Id;
                return Db.Database.SqlQuery<BeavFogRec>($@"select b.* from BEAVFOG b
 join FOG_BEAVATK f on f.FI_BEAVFOG = b.ID_BEAVFOG
 where f.ID_FOG_BEAVATK = {id}").FirstOrDefault();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFogBeavSingle", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// The personal data of a patient for the visit overview; null when there is no such
        /// patient. Ev is the patient's age in whole years today.
        /// </summary>
        public BetegRec GetBetegAdat(int Id)
        {
            try
            {
                var b = (from t in Db.BETEG
                         where t.ID_BETEG == Id
                         select new
                         {
                             t.TAJ,
                             t.BETEGNEV,
                             Allamp = Db._ORSZAG.Where(o => o.ID_ORSZAG == t.FI_ORSZAG).Select(o => o.ORSZAGNEV).FirstOrDefault(),
                             t.SZULDAT,
                             t.TELEFON1,
                             EMAIL = t.EMAIL2,
                             t.ANYJANEV,
                             t.LEANYNEV,
                             Irsz = Db._IRSZ.Where(i => i.ID_IRSZ == t.FI_IRSZ).Select(i => i.IRSZ).FirstOrDefault(),
                             t.VAROS,
                             t.CIM,
                             t.ID_BETEG,
                             t.BETEGNEME
                         }).FirstOrDefault();
                if (b == null)
                {
                    return null;
                }
                DateTime ma = DateTime.Today;
                int ev = ma.Year - b.SZULDAT.Year;
                if (b.SZULDAT.Date > ma.AddYears(-ev))
                {
                    ev--;
                }
                return new BetegRec(b.TAJ, b.BETEGNEV, b.Allamp, b.SZULDAT, b.TELEFON1, b.EMAIL, b.ANYJANEV, b.LEANYNEV, b.Irsz, b.VAROS, b.CIM,
                    (long)b.ID_BETEG, ev, b.BETEGNEME);
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetBetegAdat", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            return null;
        }
    }
}

namespace Elojegyzes.Bll
{
    /// <summary>
    /// The doctor (O) or unit (E) whose opening hours RendidoOrvosAktivalas activates.
    /// </summary>
    public class OpeningHoursOwner
    {
        public decimal id { get; set; }
    }
}
