/*
 * Carries one row of form data as plain settable properties, with no logic and only the implicit
 * default constructor, so instances are filled through object initializers or setters.
 */
using System;

namespace Elojegyzes.Models
{
    public class FormsExportDto
    {
        public int ID_FORMS { get; set; }
        public decimal? FI_EGYSEG { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public string LABEL { get; set; }
        /// <summary>
        /// The auto-property stores the array reference itself, so later changes to that array
        /// through another reference are visible through DOCUMENT too.
        /// </summary>
        public byte[] DOCUMENT { get; set; }
        public string ARCHIV { get; set; }
        public DateTime CREATEDATUM { get; set; }
        public DateTime LASTMODIFIED { get; set; }
        public string Fi_szoveg { get; set; }
        public int Fi_tipus { get; set; }
        public string MT { get; set; }
        public string ML { get; set; }
        public string MB { get; set; }
        public string MR { get; set; }
        public string PAPERW { get; set; }
        public string PAPERH { get; set; }
        public string LATHATO { get; set; }
        public string TECH { get; set; }
        /// <summary>
        /// ERVENYES, KEZD, FI_HEADER and FI_FOOTER are nullable and default to null. CREATEDATUM
        /// and LASTMODIFIED default to DateTime.MinValue, and ID_FORMS and Fi_tipus default to
        /// zero.
        /// </summary>
        public DateTime? ERVENYES { get; set; }
        public string VERZIO { get; set; }
        public string ORIONT { get; set; }
        public DateTime? KEZD { get; set; }
        public int? FI_HEADER { get; set; }
        public int? FI_FOOTER { get; set; }
    }
}
