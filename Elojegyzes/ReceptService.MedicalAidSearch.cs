/*
 * Covers three jobs: a filtered, paged search over the locally stored PUPHA_GYOGYSZ drug table, a
 * version string taken from the latest PUPHAX_KIHIRDETES validity date, and saving a prescription
 * row with its BNO diagnosis. The search builds a list of predicate expressions from the criteria
 * DTO and chains them with Where, so they combine as AND. It then loads every match, records the
 * total on the DTO and cuts one page using PageNumber and PageSize, which SetPaginationValues
 * sets. SaveRecept first makes sure the event has a DIAGNOZIS row for its BNO code, then adds a
 * GYFEL_OEP row and returns "*" plus its ID, or an error message.
 */
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static System.Net.Mime.MediaTypeNames;
using Elojegyzes.Data;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;


namespace Elojegyzes
{
    public  partial  class ReceptService
    {

        public ICollection<Puphax_PrescriptionDrugDto> SearchGYSEByCriteriaLocal(PrescriptionDrugCriteriaDto gyseCriteriaDto)
        {
            // The non-empty OEP_ISO filter applies even when the criteria DTO is null, so a null
            // DTO returns a page of every such row.
            var puphaDrugs = db.Set<PUPHA_GYOGYSZ>()
    .AsNoTracking()
    .Where(q => !string.IsNullOrEmpty(q.OEP_ISO)); // Basic non-null filter as a template

            // Each predicate becomes its own Where, so every supplied criterion must hold at once.
            var criteria = new List<Expression<Func<PUPHA_GYOGYSZ, bool>>>();

            List<PUPHA_GYOGYSZ> All;

            if (gyseCriteriaDto != null)
            {

                // Whenever a DTO is given, only rows whose ERV is "I" are kept.
                criteria.Add(w => w.ERV == "I");

                if (!string.IsNullOrWhiteSpace(gyseCriteriaDto.DrugFraction))
                {
                    criteria.Add(w => w.OEP_NEV.StartsWith(gyseCriteriaDto.DrugFraction) || w.OEP_TTT.Contains(gyseCriteriaDto.DrugFraction));
                }

                if (!string.IsNullOrEmpty(gyseCriteriaDto.ATCFraction))
                {
                    criteria.Add(w => w.HATOANYAG.StartsWith(gyseCriteriaDto.ATCFraction) || w.OEP_ATC.Contains(gyseCriteriaDto.ATCFraction));
                }

                if (!string.IsNullOrEmpty(gyseCriteriaDto.DrugForm))
                {
                    criteria.Add(w => w.GYFORMA.Contains(gyseCriteriaDto.DrugForm));
                }

                // Orderable is read without a null check, so the DTO must supply a collection; an
                // empty one adds no filter.
                if (gyseCriteriaDto.Orderable.Any())
                {
                    criteria.Add(w => gyseCriteriaDto.Orderable.Contains(w.RENDELHET));
                }

                if (!string.IsNullOrEmpty(gyseCriteriaDto.Distributor))
                {
                    criteria.Add(w => w.FORGALMAZ.Contains(gyseCriteriaDto.Distributor));
                }

                // A null PublicMedicine adds no filter; true requires OEP_JC2 to be "I", and false
                // requires it to differ from "I".
                if (gyseCriteriaDto.PublicMedicine != null)
                {
                    if (gyseCriteriaDto.PublicMedicine == true)
                    {
                        criteria.Add(w => w.OEP_JC2 == "I");
                    }
                }
                if (gyseCriteriaDto.PublicMedicine != null)
                {
                    if (gyseCriteriaDto.PublicMedicine == false)
                    {
                        criteria.Add(w => w.OEP_JC2 != "I");
                    }
                }

                if (gyseCriteriaDto.Accident != null)
                {
                    if (gyseCriteriaDto.Accident == true)
                    {
                        criteria.Add(w => w.OEP_JC3 == "I");
                    }
                }
                if (gyseCriteriaDto.Accident != null)
                {
                    if (gyseCriteriaDto.Accident == false)
                    {
                        criteria.Add(w => w.OEP_JC3 != "I");
                    }
                }

                if (gyseCriteriaDto.EgyendId != null)
                {
                    criteria.Add(w => w.EGYENID == (decimal)(gyseCriteriaDto.EgyendId.Value));
                }

                // FixId is applied only when Kategoria matches one of the three FixKategoria
                // values below, and each value picks a different fix-ID column; any other category
                // ignores FixId.
                if (gyseCriteriaDto.FixId != null && gyseCriteriaDto.Kategoria == (int)FixKategoria.NormativaFix)
                {
                    criteria.Add(w => w.NORM_FIXID == (decimal)(gyseCriteriaDto.FixId.Value));
                }
                if (gyseCriteriaDto.FixId != null && gyseCriteriaDto.Kategoria == (int)FixKategoria.EuEmeltFix)
                {
                    criteria.Add(w => w.EUEM_FIXID == (decimal)(gyseCriteriaDto.FixId.Value));
                }
                if (gyseCriteriaDto.FixId != null && gyseCriteriaDto.Kategoria == (int)FixKategoria.EuKiemeltFix)
                {
                    criteria.Add(w => w.EUKIEM_FIXID == (decimal)(gyseCriteriaDto.FixId.Value));
                }
                if (gyseCriteriaDto.IsAvailable != null)
                {
                    if (gyseCriteriaDto.IsAvailable == true)
                    {
                        criteria.Add(w => (decimal?)w.FORGALOMBAN == (decimal?)(1));
                    }
                }
                if (gyseCriteriaDto.IsAvailable != null)
                {
                    if (gyseCriteriaDto.IsAvailable == false)
                    {
                        criteria.Add(w => (decimal?)w.FORGALOMBAN == (decimal?)(0));
                    }
                }
                // Pretence is matched against exact strings, and an unrecognised value adds no
                // filter. "Nem_támogatott" requires none of the five OEP_JC flags to be "I", while
                // "Normatív" requires a NORM_FIXID above zero.
                if (gyseCriteriaDto.Pretence != null)
                {
                    if (gyseCriteriaDto.Pretence == "Eü_emelt")
                    {
                        criteria.Add(w => (string)w.OEP_JC5 == "I");
                    }
                    if (gyseCriteriaDto.Pretence == "Eü_kiemelt")
                    {
                        criteria.Add(w => (string)w.OEP_JC4 == "I");
                    }
                    if (gyseCriteriaDto.Pretence == "Nem_támogatott")
                    {
                        criteria.Add(w => (string)w.OEP_JC1 != "I" && (string)w.OEP_JC2 != "I" && (string)w.OEP_JC3 != "I" && (string)w.OEP_JC4 != "I" && (string)w.OEP_JC5 != "I");
                    }
                    if (gyseCriteriaDto.Pretence == "Normatív")
                    {
                        criteria.Add(w => (decimal?)w.NORM_FIXID > (decimal?)(0));
                    }
                }

                // The fold starts from the base query and wraps one Where per predicate, in the
                // order they were added.
                puphaDrugs = criteria.Aggregate(puphaDrugs
                      , (current, criteria) => current.Where(criteria));
            }

            var puphaDrugsMax = puphaDrugs.AsQueryable().Count();

            // All matches are loaded into memory before paging, so the Skip/Take and the
            // ToDestGYSE mapping run in memory rather than in the database.
            All = puphaDrugs.ToList();

            if (gyseCriteriaDto != null)
            {
                gyseCriteriaDto.TotalItemCount = All.Count();
            }
            // PageNumber and PageSize are set here. For example, PageNumber 3 with PageSize 20
            // skips 40 rows and returns up to 20.
            SetPaginationValues(gyseCriteriaDto);

            return All.AsQueryable().Skip((PageNumber - 1) * PageSize).Take(PageSize)
                  .Select(s => ToDestGYSE(s)).ToList();
        }

        public string GetVersionOfPuphaxLocal()
        {
            string maxDateStr = "";


            // ERV_DATUM is a string, so Max picks the greatest value by string comparison, not by
            // date order.
            maxDateStr = db.PUPHAX_KIHIRDETES.Max(d => d.ERV_DATUM);
            if (maxDateStr==null)
            {
                // With no value found, today's date in yyyy.MM.dd form is used.
                maxDateStr= DateTime.Now.ToString("yyyy.MM.dd");
            }
            string _version = "";
            // A value containing a slash is parsed with DateTime.Parse under the current culture
            // and rewritten as yyyy.MM.dd; any other value is returned as stored.
            if (maxDateStr.IndexOf("/")>=0)
            {
                _version = DateTime.Parse(maxDateStr).ToString("yyyy.MM.dd");
            }
            else
            {
                _version = maxDateStr;
            }


            return _version;
        }





        public string SaveRecept(ReceptSaveRecord e, decimal id_kezelo)
        {
            //saveBno
           var bno = e.BnoKod;

            // Only a BNO entry with BNOERV "I" counts; if none matches, FirstOrDefault yields the
            // default ID.
            var Idbno = db._BNO.Where(b => b.BNOKOD == bno && b.BNOERV == "I").Select(b => b.ID_BNO).FirstOrDefault();



            // A diagnosis is inserted only when this event does not already have this code, so
            // repeated saves do not duplicate it.
            if (db.DIAGNOZIS.Where(d => d.DIAGKOD == Idbno && d.FI_HISTORY == e.Id_Esem ).Select(d => d.ID_DIAGNOZIS).Count() == 0)
            {
                fe.SaveBnoInsert(e.Id_Esem, Idbno, id_kezelo);
            }


            //ezzel írom be az oep-es táblát
            GYFEL_OEP recept = new GYFEL_OEP();
            // SaveReceptProp fills the new entity from the record and the handler ID.
            recept = SaveReceptProp(
                recept,
              e,
              id_kezelo
           );

            db.GYFEL_OEP.Add(recept);

            try
            {
                // The log entry is written before SaveChanges runs, so it records the entity as it
                // stands before saving.
                As.DbLog("GYFEL_OEP|" + recept.ID_GYFEL_OEP.ToString(), "INSERT", Newtonsoft.Json.JsonConvert.SerializeObject(recept), "SaveRecept");
                db.SaveChanges();

                // A leading "*" followed by the integer ID signals success; both failure paths
                // return the As.Cc message instead.
                return "*" + ((int)recept.ID_GYFEL_OEP).ToString();


            }
            catch (DbUpdateException ex)
            {
                // Both catch blocks log the innermost available message and return the same text.
                As.LogTableInsert("SaveRecept", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return As.Cc("Hiba a mentés során!");

            }

            catch (Exception ex)

            {
                As.LogTableInsert("SaveRecept", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return As.Cc("Hiba a mentés során!");
            }
        }

    }
   
}
