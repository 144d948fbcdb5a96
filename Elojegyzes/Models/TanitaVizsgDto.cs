/*
 * Holds two decimal ids and three DateTime? fields that stay null until assigned.
 */
using System;

namespace Elojegyzes.Models
{
    public class TanitaVizsgDto
    {
        public decimal idBeteg { get; set; }
        public decimal idTanita { get; set; }
        public DateTime? rogzitve { get; set; }
        public DateTime? kezd { get; set; }
        public DateTime? vege { get; set; }
    }
}
