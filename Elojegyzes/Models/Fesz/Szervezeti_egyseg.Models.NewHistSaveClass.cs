/*
 * Input model whose data annotations mark most fields as required before the values are used
 * elsewhere.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Models.Fesz
{
    public class NewHistSaveClass
    {
        public int egyseg { get; set; }
        [Required]
        public string vizsgalat { get; set; }
        [Required]
        public string munkakor { get; set; }
        public int kezelo { get; set; }
        public int? nover { get; set; }
        public DateTime datum { get; set; }
        /// <summary>
        /// RequiredAttribute fails only on null, or on empty or whitespace strings by default. On
        /// these non-nullable int properties it therefore always passes, even when the value is 0.
        /// Only vizsgalat and munkakor are really checked.
        /// </summary>
        [Required]
        public int beteg { get; set; }
        [Required]
        public int dolgozo { get; set; }
        [Required]
        public int beosztas { get; set; }
        [Required]
        public int munkaado { get; set; }
        [Required]
        public int uzem { get; set; }
        [Required]
        public int szolg { get; set; }
        public int idkart { get; set; }
    }

}
