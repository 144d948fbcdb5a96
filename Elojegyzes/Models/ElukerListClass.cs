/*
 * A flat, mutable holder for one list row, with every column exposed as a settable property.
 */
using System;

namespace Elojegyzes.Models
{
    /// <summary>
    /// The empty primary-constructor list adds no state, so values are set through the properties
    /// after construction.
    /// </summary>
    public class ElukerListClass()
    {
        /// <summary>
        /// This is a non-nullable int, so an unset row reads as zero, unlike the string ID beside
        /// it.
        /// </summary>
        public int ID_ELUKER { get; set; }
        public string ID { get; set; }
        public DateTime? CREATED_AT { get; set; }
        public string SERIAL_NUMBER { get; set; }
        public string TAJ { get; set; }
        public string SUPPLY_TYPE_CODE { get; set; }
        public string SUPPLY_TYPE_NAME { get; set; }
        /// <summary>
        /// Each FORT field has a BACK counterpart, and both are kept as strings rather than flags
        /// or amounts.
        /// </summary>
        public string PUBLIC_TRANSPORT_FORT { get; set; }
        public string PUBLIC_TRANSPORT_BACK { get; set; }
        public string ESCORT_FORT { get; set; }
        public string ESCORT_BACK { get; set; }
        public string TRAVELCOST_FORT { get; set; }
        public string TRAVELCOST_BACK { get; set; }
        public string MEDORG_CODE { get; set; }
        public string MEDORG_NAME { get; set; }
        public string MEDORG_ADDRESS { get; set; }
        public string DOCTOR_CODE { get; set; }
        public string CARE_IDENTIFIER { get; set; }
        /// <summary>
        /// Both care period bounds are nullable, so either end may be absent.
        /// </summary>
        public DateTime? CARE_FROM { get; set; }
        public DateTime? CARE_TO { get; set; }
        public string NOTE { get; set; }
        public string RESP_MESSAGE { get; set; }
        public string RESP_STATUS { get; set; }
        public string RESP_ERROR_CODE { get; set; }
        public string RESP_ERROR_TXT { get; set; }
        public string RESP_IDENTIFIER { get; set; }

    }
}
