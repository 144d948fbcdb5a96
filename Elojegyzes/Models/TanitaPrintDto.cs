/*
 * Extends the TANITA entity with person, address and test type fields plus bmr_kcal, so one object
 * carries inherited and added data together.
 */
using Elojegyzes.Data.Entities;
using System;

namespace Elojegyzes.Models
{
    public class TanitaPrintDto : TANITA
    {
        public decimal idBeteg { get; set; }
        public string betegNev { get; set; }
        public string betegNeme { get; set; }
        public string taj { get; set; }
        public DateTime szuldat { get; set; }
        public string irsz { get; set; }
        public string telepules { get; set; }
        public string cim { get; set; }
        public string testTipusNev { get; set; }
        public decimal bmr_kcal { get; set; }
    }
}
