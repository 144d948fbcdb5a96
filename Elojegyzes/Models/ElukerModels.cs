/*
 * Models for an Eluker exchange. ElukerClass holds the values a screen collects. ElukerJsonClass
 * is the flat, all-string body sent to the API. IgenylistaResponse and IgenylistaItem receive the
 * list reply, with snake_case JSON keys mapped onto C# properties. ElukerPrintClass bundles one
 * received item with two patient strings. The types only hold data and none converts into another,
 * so moving values from ElukerClass into the body is left to callers. Nullable annotations are
 * uneven, so several non-nullable members start out null.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Elojegyzes.Models
{
    /// <summary>
    /// Eluker ellátástípus rekord.
    /// </summary>
    public record ElukerSupplTypesRec(decimal? ID_ELUKER_SUPPLYTYPES, string CODE, string NAME, string KOD, string NEV, string CAN_TERRITORIAL_CARE);



    /// <summary>
    /// Carries form state: the supply-type lookup list and handler list, plus the fields for a
    /// single patient, visit and selection. Every scalar is nullable, so an unfilled field stays
    /// null rather than taking a default.
    /// </summary>
    public class ElukerClass
    {
        public List<ElukerSupplTypesRec>? ELUKER_SUPPLYTYPES { get; set; }
        /// <summary>
        /// This is declared non-nullable but has no initializer, so it is null until assigned;
        /// check it before enumerating.
        /// </summary>
        public List<EgysKarbKezeloRec> Kezelok { get; set; }

        public string? TAJ { get; set; }
        public string? PecsetSzamNelkul { get; set; }
        /// <summary>
        /// These are typed, nullable DateTime values, while care_from and care_to in
        /// ElukerJsonClass are strings, so copying one to the other needs an explicit text
        /// conversion.
        /// </summary>
        public DateTime? ErkIdo { get; set; }
        public DateTime? TavozasIdo { get; set; }

        /// <summary>
        /// The _Oda and _Vissza members come in pairs and are kept as free text rather than bools.
        /// </summary>
        public string? Terit_Oda { get; set; }
        public string? Terit_Vissza { get; set; }

        public string? Kozforg_Oda { get; set; }
        public string? Kozforg_Vissza { get; set; }

        public string? Kisero_Oda { get; set; }
        public string? Kisero_Vissza { get; set; }

        public string? Esetanotosito { get; set; }

        public string? SelectedSupplyTypeCode { get; set; }
        /// <summary>
        /// This is a string like the record's CAN_TERRITORIAL_CARE, so a value can be copied across
        /// without conversion.
        /// </summary>
        public string? CanTerritorialCare { get; set; }
        public string? DoctorCode { get; set; }
    }

    /// <summary>
    /// 1-es szintű JSON objektum az Eluker API POST body-banak
    /// </summary>
    [System.Text.Json.Serialization.JsonSerializable(typeof(ElukerJsonClass))]
    public class ElukerJsonClass
    {
        /// <summary>
        /// No JsonPropertyName attributes are present, so with default serializer options the JSON
        /// keys are exactly these identifiers, and renaming a property changes the body sent.
        /// </summary>
        public string username { get; set; }
        public string password { get; set; }
        public string medorg_code { get; set; }
        public string taj { get; set; }
        public string supply_type { get; set; }
        public string is_territorial_care { get; set; }
        public string public_transport_fort { get; set; }
        public string public_transport_back { get; set; }
        public string not_public_transport_fort { get; set; }
        public string not_public_transport_back { get; set; }
        public string escort_fort { get; set; }
        public string escort_back { get; set; }
        public string travelcost_fort { get; set; }
        public string travelcost_back { get; set; }
        public string doctor_code { get; set; }
        public string doctor_code_type { get; set; }
        /// <summary>
        /// Dates are strings here, so their text format is decided entirely by the code that fills
        /// them.
        /// </summary>
        public string care_from { get; set; }
        public string care_to { get; set; }
        public string care_identifier { get; set; }
        /// <summary>
        /// This is the only member with an initializer, so a new instance already carries this
        /// value and sends it unless it is overwritten.
        /// </summary>
        public string auth_type { get; set; } = "OJOTE";
    }

    // IGÉNYLISTA VÁLASZ

    public class IgenylistaResponse
    {
        /// <summary>
        /// The attributes bind the API's snake_case keys to PascalCase properties, so matching does
        /// not depend on the serializer's naming policy.
        /// </summary>
        [JsonPropertyName("message")]
        public string? Message { get; set; }

        /// <summary>
        /// Status, ErrorCode and RecordCount are non-nullable ints. A missing key leaves them at 0,
        /// and a JSON null for them makes System.Text.Json throw during deserialization.
        /// </summary>
        [JsonPropertyName("status")]
        public int Status { get; set; }

        [JsonPropertyName("error_code")]
        public int ErrorCode { get; set; }

        [JsonPropertyName("error_txt")]
        public string? ErrorText { get; set; }

        [JsonPropertyName("record_cnt")]
        public int RecordCount { get; set; }

        /// <summary>
        /// This is non-nullable without an initializer, so a reply with no data key leaves it null.
        /// RecordCount is read separately and nothing ties it to Data.Count.
        /// </summary>
        [JsonPropertyName("data")]
        public List<IgenylistaItem> Data { get; set; }

    }

    /// <summary>
    /// Every member except Id is a nullable string, dates included, so absent or null keys
    /// deserialize as null.
    /// </summary>
    public class IgenylistaItem
    {
        /// <summary>
        /// Because this is an int, a quoted or fractional id in the JSON makes default
        /// deserialization fail rather than yield null.
        /// </summary>
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("created_at")]
        public string? CreatedAt { get; set; }

        [JsonPropertyName("serial_number")]
        public string? SerialNumber { get; set; }

        [JsonPropertyName("doctor_code")]
        public string? DoctorCode { get; set; }

        [JsonPropertyName("doctor_code_type")]
        public string? DoctorCodeType { get; set; }

        [JsonPropertyName("taj")]
        public string? Taj { get; set; }

        [JsonPropertyName("supply_type_code")]
        public string? SupplyTypeCode { get; set; }

        [JsonPropertyName("supply_type_name")]
        public string? SupplyTypeName { get; set; }

        /// <summary>
        /// Travel and escort values arrive as strings, matching the string fields of the outgoing
        /// body.
        /// </summary>
        [JsonPropertyName("travelcost_fort")]
        public string? TravelcostFort { get; set; }

        [JsonPropertyName("travelcost_back")]
        public string? TravelcostBack { get; set; }

        [JsonPropertyName("public_transport_fort")]
        public string? PublicTransportFort { get; set; }

        [JsonPropertyName("public_transport_back")]
        public string? PublicTransportBack { get; set; }

        [JsonPropertyName("escort_fort")]
        public string? EscortFort { get; set; }

        [JsonPropertyName("escort_back")]
        public string? EscortBack { get; set; }

        [JsonPropertyName("care_identifier")]
        public string? CareIdentifier { get; set; }

        [JsonPropertyName("care_from")]
        public string? CareFrom { get; set; }

        [JsonPropertyName("care_to")]
        public string? CareTo { get; set; }

        [JsonPropertyName("medorg_code")]
        public string? MedorgCode { get; set; }

        [JsonPropertyName("tek_status")]
        public string? TekStatus { get; set; }

        [JsonPropertyName("int_kod")]
        public string? IntKod { get; set; }

        [JsonPropertyName("int_nev")]
        public string? IntNev { get; set; }

        [JsonPropertyName("is_territorial_care")]
        public string? IsTerritorialCare { get; set; }

        [JsonPropertyName("medorg_name")]
        public string? MedorgName { get; set; }

        [JsonPropertyName("medorg_zip")]
        public string? MedorgZip { get; set; }

        [JsonPropertyName("medorg_city")]
        public string? MedorgCity { get; set; }

        [JsonPropertyName("medorg_address")]
        public string? MedorgAddress { get; set; }
    }

    /// <summary>
    /// BetegTaj is stored separately from ElukerElem.Taj, and nothing here keeps the two equal.
    /// </summary>
    public class ElukerPrintClass
    {
        public string BetegNev { get; set; }
        public string BetegTaj { get; set; }
        public IgenylistaItem ElukerElem { get; set; }
    }
}
