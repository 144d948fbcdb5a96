namespace Elojegyzes.Models.Reservation
{
    // Types of ReservationService (online booking). The list types are filled by
    // ExecuteStoredProcedure, which maps result columns to writable properties by name (ignoring
    // case) and needs a public parameterless constructor, so they are classes with setters.

    /// <summary>One bookable unit (row of sp_NET_SubunitInitList).</summary>
    public class SubUnitClass
    {
        public decimal Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>One bookable doctor (row of sp_NET_DoctorInitList).</summary>
    public class RevervableDoctorsClass
    {
        public decimal Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>One free slot of a doctor (row of sp_NET_DoctorTimes): its start.</summary>
    public class OpenTimesClass
    {
        public DateTime Kezd { get; set; }
    }

    /// <summary>A doctor's free slots on one day, split at the afternoon start (GetDoctorOpenTimes).</summary>
    public class DoctorScheduleDay
    {
        public DateTime Date { get; set; }
        public List<OpenTimesClass> Morning { get; set; } = new List<OpenTimesClass>();
        public List<OpenTimesClass> Afternoon { get; set; } = new List<OpenTimesClass>();
    }

    /// <summary>One document of a patient (row of sp_PWA_GetPatientDocuments).</summary>
    public class PatientDocumentClass
    {
        public decimal Id { get; set; }
        public string Name { get; set; }
        public DateTime? Date { get; set; }
    }

    /// <summary>
    /// The subject of the booking popup (Rendido/_Reservation): the patient (Id, Betegnev), the
    /// activity and the unit, as the popup's page got them.
    /// </summary>
    public record ReservationRec(int Id, string Betegnev, string Activity, int Egyseg);

    /// <summary>
    /// A booking as the patient submits it (SaveReservation). VizsgDate is a date text parsed with
    /// the current culture, VizsgTime "H:mm", VizsgPerc the length in minutes.
    /// </summary>
    public class ReservationSaveModel
    {
        public decimal EgyegId { get; set; }
        public decimal SzolgId { get; set; }
        public string SzolgNev { get; set; }
        public decimal DokiId { get; set; }
        public string VizsgDate { get; set; }
        public string VizsgTime { get; set; }
        public int VizsgPerc { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string Gender { get; set; }
        public string Taj { get; set; }
        public string Comment { get; set; }
    }
}
