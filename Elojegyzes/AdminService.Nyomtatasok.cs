using Microsoft.EntityFrameworkCore;

namespace Elojegyzes;

/// <summary>
/// What the printouts (PdfController) read through AdminService: a stored form's print settings and
/// a visit's work restrictions as a list.
/// </summary>
public partial class AdminService
{
    /// <summary>
    /// Stored form id (Forms) with its print type (NYOMTATVANYTIPUS, when it has one): margins, paper
    /// size and orientation as the form editor saved them; null when there is no such form.
    /// </summary>
    public FormsWithNyomtTipus GetFormsbyId(int id)
    {
        try
        {
            return (from f in db.Forms
                    join n in db.NYOMTATVANYTIPUS on f.Fi_tipus equals n.ID into ns
                    from n in ns.DefaultIfEmpty()
                    where f.ID_FORMS == id
                    select new FormsWithNyomtTipus(f.ID_FORMS, f.FI_EGYSEG, f.LABEL, n.SZOVEG, n.TIPUS, n.SZURES, f.ARCHIV, f.Fi_tipus,
                        f.MT, f.MB, f.ML, f.MR, f.PAPERW, f.PAPERH, f.LATHATO, f.TECH, f.ERVENYES, f.VERZIO, f.ORIONT, f.KEZD,
                        f.FI_HEADER, f.FI_FOOTER))
                .AsNoTracking().FirstOrDefault();
        }
        catch (Exception ex)
        {
            LogTableInsert("GetFormsbyId", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
        }
        return null;
    }

    /// <summary>
    /// The work restrictions recorded at the examinations of visit id_history (as KorlatozasokKiiras
    /// writes them), one record each: restriction type, examination, kind, text, type name and the
    /// name of the type's category.
    /// </summary>
    public List<KorlatozasokRec> KorlatozasokKiirasList(decimal id_history)
    {
        try
        {
            return (from v in db.FE_VIZSGALAT
                    join k in db.FE_KORLATOZAS on (decimal?)v.ID_VIZSGALAT equals k.FI_VIZSGALAT
                    join t in db.FE_KORLATOZAS_TIPUS on k.FI_KORL_TIPUS equals (decimal?)t.ID_KORL_TIPUS into tj
                    from t in tj.DefaultIfEmpty()
                    join c in db.FE_KORLATOZAS_TIPUS_KAT on t.KAT equals c.KAT into cj
                    from c in cj.DefaultIfEmpty()
                    where v.FI_HISTORY == id_history
                    orderby k.ID_KORLATOZAS
                    select new KorlatozasokRec(k.ID_KORLATOZAS, k.FI_KORL_TIPUS ?? 0, v.ID_VIZSGALAT, k.JELLEG, k.SZOVEG, t.NEV, c.NEV))
                .ToList();
        }
        catch (Exception ex)
        {
            LogTableInsert("KorlatozasokKiirasList", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
        }
        return new List<KorlatozasokRec>();
    }
}
