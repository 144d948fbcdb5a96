/*
 * Holds data for a diagnosis code linked to a patient case (PatientCaseICDDto) and for a bare code
 * lookup entry (ICDDto); both are property bags with no behavior.
 */
using System;

namespace Elojegyzes.Models
{
    public class PatientCaseICDDto
    {
        public int PatientCaseId { get; set; }
        /// <summary>
        /// This is nullable while ICDCode is not, so a record can carry code text with no Id.
        /// </summary>
        public int? ICDId { get; set; }
        public string ICDCode { get; set; }
        public int DiagnosisTypeCodeitemId { get; set; }
        public bool IsPrimer { get; set; }
        public string? Note { get; set; }
        public int PatientId { get; set; }
        public DateTime? DateOfStart { get; set; }
        public bool IsFromHelper { get; set; }
    }

    public class ICDDto
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
    }
}
