#pragma warning disable 8981
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace Elojegyzes.Web
{
    public partial class LabMsgHandlerService
    {
        /// <summary>
        /// Puts a finished result into the patient's record: the request's event (VIZSKER.ID_HISTORY)
        /// or, when it has none, a new closed outpatient event with the next journal number of its
        /// unit; the result text (IS_LELET) goes into the event's result-awaiting section(s)
        /// (_LEIRAS with LELETVARO "I" under the unit's history template), the newest diagnosis
        /// becomes the main BNO when none is set, and the request records who finalized it.
        /// </summary>
        private void FinalizeDocument(decimal requestId)
        {
            try
            {
                var request = Db.VIZSKER.FirstOrDefault(v => v.ID_VIZSKER == requestId);
                if (request == null)
                    return;

                decimal kezeloId = ll_leletezo > 0 ? ll_leletezo : il_leletezo;
                decimal historyId = request.ID_HISTORY ?? 0;

                if (historyId <= 0)
                {
                    if (!CreateNewHistory(requestId, ref historyId, kezeloId))
                        return;

                    request.ID_HISTORY = historyId;
                    fe.As.DbLog("VIZSKER|" + requestId.ToString(), "UPDATE"
                        , JsonConvert.SerializeObject(request), "FinalizeDocument");
                    Db.SaveChanges();

                    // The new event gets the unit's next outpatient journal number.
                    var history = Db.HISTORY.FirstOrDefault(h => h.ID_HISTORY == historyId);
                    var jarobeteg = Db.JAROBETEG.FirstOrDefault(j => j.IF_JAROBETEG == historyId);
                    if (history != null && jarobeteg != null)
                    {
                        decimal naplo = GetNaploszam(history.FI_EGYSEG, history.ERKEZESIDO, "J");
                        if (naplo > 0)
                        {
                            jarobeteg.NAPLOSZAM = naplo;
                            fe.As.DbLog("JAROBETEG|" + historyId.ToString(), "UPDATE"
                                , JsonConvert.SerializeObject(jarobeteg), "FinalizeDocument");
                            Db.SaveChanges();
                        }
                    }
                }

                decimal egysegId = Db.HISTORY
                    .Where(h => h.ID_HISTORY == historyId)
                    .Select(h => h.FI_EGYSEG)
                    .FirstOrDefault();
                decimal? histMinta = Db.EGYSEG
                    .Where(e => e.ID_EGYSEG == egysegId)
                    .Select(e => e.FI_HISTMINTA)
                    .FirstOrDefault();

                if (histMinta.HasValue)
                {
                    var leirasok = Db._LEIRAS
                        .Where(l => l.FI_HISTMINTA == histMinta.Value && l.LELETVARO == "I")
                        .OrderBy(l => l.BELSOSRSZ)
                        .Select(l => new { l.ID_LEIRAS, l.MODOSITHATO, l.BELSOSRSZ })
                        .ToList();
                    foreach (var l in leirasok)
                    {
                        TransferResultToPatientRecord(requestId, historyId, l.ID_LEIRAS, l.MODOSITHATO, kezeloId, l.BELSOSRSZ);
                    }
                }

                UpdateMainDiagnosis(requestId, historyId);

                if (kezeloId > 0 && request.FI_VEGLEGESITO == null)
                {
                    request.FI_VEGLEGESITO = kezeloId;
                    fe.As.DbLog("VIZSKER|" + requestId.ToString(), "UPDATE"
                        , JsonConvert.SerializeObject(request), "FinalizeDocument");
                    Db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogError(true, "FinalizeDocument error: " + ex.Message);
            }
        }
    }
}
