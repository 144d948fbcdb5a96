namespace Elojegyzes.Dto;

/// <summary>
/// Kézelő/orvos rekord.
/// </summary>
/// <param name="AKTIVKEZELO">Erteke "1", ha aktiv kezelo</param>
public record KezeloKarbQRec(
    decimal ID_KEZELO,
    string? BELEPOKOD,
    string? KEZELONEV,
    string? AKTIVKEZELO,
    string? KEZELOTIP);

/// <summary>
///<para>Lekérdezzük az kommunikációt biztosító moduloknál megadott paraméterekből összeállítva összesíti az elérhető azonosítókat createApprovedReferralRequest</para>
///<para>[DIRECT_DIAG_BASED: INT15, RAD, KIHAGYT_VENY]</para>
///<para>[PROPOSAL: INT15, RAD, KIHAGYT_VENY, DIO]</para>
///<para>[UNSUPORTING_PROPOSAL: INT15, RAD, KIHAGYT_VENY, DIO, ELUTASITAS]</para>
///<para>[SIGNAL_DEMAND: INT15, RAD, DIO, JELZES]</para>
///<para>[OPQ_ORDER: EBEUTALO, EESZTBEUTALO]</para>
///<para>[INDICATION: INDIKACIO]</para>
///<para>[OPQ_OPINION: EBZARADEK, EESZTZARADEK]</para>
///<para>[CONSULTANT_CARE: INT15EGYTTLATAS]</para>
/// </summary>
/// <param name="MODUL">Példa (OBSPROPOSAL, EBZARADEK, EBSPROPOSAL, EBUNSUPPORTING, EBEUTALO ...) </param>
/// <param name="FUGGVENY">Példa ReferralProposalRequest, saveOpinion, createApprovedReferralRequest ...</param>
/// <param name="KOMM_TIPUS">A kommunikacios azonosító pl. INT15, RAD, DIO, EBELSZPROP</param>
/// <param name="AKTIV">Ha valamiért kivételt képez ez alól, akkor '0'</param>
public record EesztKommTipRec(
    decimal ID_EESZT_KOMM_TIPUS,
    string MODUL,
    string FUGGVENY,
    string KOMM_TIPUS,
    string MEGJEGYZES,
    string AKTIV);
