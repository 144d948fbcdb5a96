/*
 * Pairs a ValasztottGyNeve string with a GyLista of Puphax_PrescriptionDrugDto rows; both start
 * null until assigned.
 */
using System.Collections.Generic;

namespace Elojegyzes.Models
{
    public class HelyetthetoGyogysz
    {
        public string ValasztottGyNeve { get; set; }
        public List<Puphax_PrescriptionDrugDto> GyLista { get; set; }
    }
}
