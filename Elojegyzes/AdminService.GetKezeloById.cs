using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// Core data of a staff member for the staff maintenance page. Null when no staff member
        /// has this id, or when the query failed (logged). AdminServiceAsync.GetKezeloById reads the
        /// same query.
        /// </summary>
        public KezeloKarbCRec? GetKezeloById(decimal Id_Kezelo)
        {
            try
            {
                return KezeloKarbById(Id_Kezelo).FirstOrDefault();
            }
            catch (DbUpdateException exc)
            {
                LogTableInsert("GetKezeloById", "select", exc.InnerException == null ? exc.Message : exc.InnerException.Message, GetKezelo());
            }
            catch (Exception exc)
            {
                LogTableInsert("GetKezeloById", "select", exc.InnerException == null ? exc.Message : exc.InnerException.Message, GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// The KEZELO row of the id as the staff maintenance record (both GetKezeloById forms).
        /// orvos_azon_tip is read as stored (it was given as "", so the next KezeloSave wiped it).
        /// </summary>
        internal IQueryable<KezeloKarbCRec> KezeloKarbById(decimal Id_Kezelo) =>
            db.KEZELO
                .Where(k => k.ID_KEZELO == Id_Kezelo)
                .Select(s => new KezeloKarbCRec(s.ID_KEZELO, s.BELEPOKOD, s.KEZELONEV, s.PWD, s.AKTIVKEZELO,
                    s.KEZELOTIP, s.KEZELOBEOSZT, s.KEZELOBEOSZT_EN, s.MODDATUM, s.AVBJOG, s.AVBKOD, s.AVBJELSZO,
                    s.AVBJOGCIM, s.PWD_KELL, s.ANTSZ, s.BEKULDO_ORVOS, s.EMAIL, s.SZAKTERULET, s.sm_user,
                    s.sm_pwd, s.sap_kod, s.SZLATIP, s.SSO_ID, s.SSO_ADMIN, s.AGAZAT, s.ELOJEGYZES_SMS,
                    s.ELOJEGYZES_EMAIL, s.OJOTE_USER, s.OJOTE_PASSW, s.orvos_azon_tip, s.ELOJEGYZES, s.NOTIFICATION));
    }
}
