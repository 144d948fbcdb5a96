using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{
    /// <summary>
    /// What the default-template page (Admin/DefaultSablon) lists: a unit's bookable examination
    /// types with their templates, and a template's section texts, diagnoses and procedures. A
    /// template is the DefaultSablon row of a unit (FI_EGYSEG) and an examination type
    /// (FI_V_TIPUS); a failed read is logged, the pop-up message set, and an empty list returned.
    /// </summary>
    public partial class DefaultSablonService
    {
        /// <summary>
        /// The examination types bookable at the unit (EGYSEG_VIZSG_TIPUS_ELOJEGYZ, not archived), by
        /// name, each with what its template holds: FIBno, FIBeav, FIRovat (null without a template).
        /// </summary>
        public List<EloVizsgSablon> GetEloVizsgSablonList(int egyseg)
        {
            try
            {
                return (from k in db.EGYSEG_VIZSG_TIPUS_ELOJEGYZ
                        join v in db.ELVEGEZHETO_VIZSGALAT_TIPUSOK on k.FI_V_TIPUS equals v.ID_V_TIPUS
                        where k.FI_EGYSEG == egyseg && v.ARCHIV == "N"
                        join s0 in db.DefaultSablon on new { E = (decimal?)k.FI_EGYSEG, T = (decimal?)k.FI_V_TIPUS } equals new { E = s0.FI_EGYSEG, T = s0.FI_V_TIPUS } into sg
                        from s in sg.DefaultIfEmpty()
                        orderby v.MEGNEV
                        select new EloVizsgSablon(v.ID_V_TIPUS, v.MEGNEV, s == null ? null : s.FIBno, s == null ? null : s.FIBeav, s == null ? null : s.FIRovat, k.FI_EGYSEG))
                        .ToList();
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nincs Adat!")); fe.As.LogTableInsert("GetEloVizsgSablonList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return new List<EloVizsgSablon>();
            }
        }

        /// <summary>
        /// The sections of the unit's visit form (_LEIRAS of the unit's FI_HISTMINTA, in their order),
        /// each with the text the template of the examination type holds for it (Id, Firovat and
        /// Szoveg null when it holds none).
        /// </summary>
        public List<EloVizsRovatTetel> GetEloVizsRovatTetel(decimal egyseg, decimal vizsg)
        {
            try
            {
                int sablon = db.DefaultSablon.Where(d => d.FI_EGYSEG == egyseg && d.FI_V_TIPUS == vizsg).Select(d => d.Id).FirstOrDefault();
                var tetelek = db.DefaultSablonRovatTetel.Where(t => t.FiSablon == sablon).ToList();
                var rovatok = (from l in db._LEIRAS
                               join e in db.EGYSEG on l.FI_HISTMINTA equals e.FI_HISTMINTA
                               where e.ID_EGYSEG == egyseg
                               orderby l.BELSOSRSZ, l.ID_LEIRAS
                               select new { l.ID_LEIRAS, l.LEIRASNEV }).ToList();
                return rovatok.Select(r =>
                {
                    var t = sablon == 0 ? null : tetelek.FirstOrDefault(x => x.FI_LEIRAS == r.ID_LEIRAS);
                    return new EloVizsRovatTetel(t?.Id, t?.FiRovat, r.ID_LEIRAS, t?.Szoveg, r.LEIRASNEV, vizsg, egyseg);
                }).ToList();
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nincs Adat!")); fe.As.LogTableInsert("GetEloVizsRovatTetel", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return new List<EloVizsRovatTetel>();
            }
        }

        /// <summary>
        /// The template's diagnoses by BNO code, in the shape of a visit's diagnoses: Id_diagnozis is
        /// the template item, Diagkod the BNO id (what BnoTetelDel takes), Fi_diagtip "3" as
        /// FESZService.SaveBnoInsert writes them into a visit.
        /// </summary>
        public List<DiagnozisRec> getBNOList(decimal egyseg, decimal vizsg)
        {
            try
            {
                return (from t in db.DefaultSablonBnotETEL
                        join s in db.DefaultSablon on t.FiSablon equals (int?)s.Id
                        join b in db._BNO on t.FI_BNO equals (decimal?)b.ID_BNO
                        where s.FI_EGYSEG == egyseg && s.FI_V_TIPUS == vizsg
                        orderby b.BNOKOD
                        select new DiagnozisRec(t.Id, null, "3", t.FI_BNO, null, null, null, b.BNONEV, null, null, false, b.BNOKOD, b.BNONEV, null, null))
                        .ToList();
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nincs Adat!")); fe.As.LogTableInsert("getBNOList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return new List<DiagnozisRec>();
            }
        }

        /// <summary>
        /// The template's procedures by OENO code, in the shape of a visit's procedures: Id_beav is
        /// the procedure (_BEAV, what BeavTetelDel takes), Id_ambbeav the template item, quantity 1
        /// and character "V" as FESZService.SaveOenoInsert writes them into a visit.
        /// </summary>
        public List<BeavatkRec> GetBeavList(decimal egyseg, decimal vizsg)
        {
            try
            {
                return (from t in db.DefaultSablonOENOTetel
                        join s in db.DefaultSablon on t.FiSablon equals (int?)s.Id
                        join b in db._BEAV on t.FI_BEAV equals (decimal?)b.ID_BEAV
                        where s.FI_EGYSEG == egyseg && s.FI_V_TIPUS == vizsg
                        orderby b.BEAVKOD
                        select new BeavatkRec(b.ID_BEAV, 0, b.BEAVKOD, 1, DateTime.MinValue, 0, b.BEAVNEV, b.NEMETPONT, t.Id, "V", null))
                        .ToList();
            }
            catch (Exception ex)
            {
                fe.As.SetPopmessage(fe.As.Cc("Nem sikerült a lekérdezés!")); fe.As.LogTableInsert("GetBeavList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, fe.As.GetKezelo());
                return new List<BeavatkRec>();
            }
        }
    }
}
