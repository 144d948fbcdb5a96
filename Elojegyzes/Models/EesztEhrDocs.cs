/*
 * Immutable positional record holding one document row: hospital, department, stay, diagnosis,
 * doctor, document identity and content fields.
 */
namespace Elojegyzes.Models;
/// <summary>
/// Every field, the timestamps included, is a plain string, so parsing falls to callers; record
/// equality compares all twenty-six values.
/// </summary>
public record class EesztEhrDocs(string HOSPITALCODE, string HOSPITALDESCR, string DEPTCODE, string DEPTDESCR, string ADMTS, string DISCHTS, string DIAGNOSE, string DOCTOR_FIRSTNAME, string DOCTOR_LASTNAME, string DOCTOR_STAMPNO, string VERSION, string EESZT_ID, string EESZT_VERSION, string DOCUMENTID, string DOCUMENTTYPE_KOD, string DOCUMENTTYPE, string LOCATIONCODE, string TIME_STAMP, string EKATID, string MIMETYPE, string CASETYPE, string CASEID, string WHO, string DOCUMENT_ERKEZETT, string DOCUMENT, string DOCUMENT_PATH)
{
}
