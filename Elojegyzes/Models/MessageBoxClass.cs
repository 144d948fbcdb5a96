/*
 * Settable bag of strings, two optional dates and a Tipus integer, with data annotations telling
 * MVC views to treat the dates as date-only values.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Models
{
    public class MessageBoxClass
    {
        public int Tipus { get; set; }
        public string LabelString { get; set; }
        public string StringValue { get; set; }
        public string Labeltol { get; set; }
        public string LabelIg { get; set; }
        /// <summary>
        /// DataType.Date requests date-only rendering; DisplayFormat shows year/month/day with the
        /// culture's date separator, also in edit inputs.
        /// </summary>
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:yyyy/MM/dd}", ApplyFormatInEditMode = true)]
        public DateTime? TolValue { get; set; }
        /// <summary>
        /// Nullable like TolValue, so the value can stay null when no date is given.
        /// </summary>
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:yyyy/MM/dd}", ApplyFormatInEditMode = true)]
        public DateTime? IgValue { get; set; }
        public string ButtonFunction { get; set; }
        public string ButtonClose { get; set; }
        public string DDropDown { get; set; }
        public string DropDownValue { get; set; }
    }
}
