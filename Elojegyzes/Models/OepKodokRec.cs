/*
 * Immutable positional record of twenty-nine values; record equality compares every member, and
 * Id_History and Fi_Egyseg are the only numbers declared non-nullable.
 */
namespace Elojegyzes.Models;

public record OepKodokRec
(
    decimal Id_History,
    decimal Fi_Egyseg,
    decimal? BekorvKod,
    decimal? BekKod,
    string Bizalmas,
    string Fi_Fiziokeres,
    string Fi_Ctkeres,
    string Fi_Keresokep,
    string Fi_Elljelleg,
    string Fi_Jartovsors,
    string Fi_Jarterkat,
    string Fi_elatipp,
    string Fi_Rontgenkeres,
    string Naploszam,
    DateTime? VisszrendIdo,
    decimal? Receptszam,
    decimal? Seszkszam,
    decimal? Furdoszam,
    decimal? Fi_Kezelo,
    DateTime? Moddatum,
    string Fi_Utikoltseg,
    string Fi_Labkeres,
    string Fi_Balesetjelz,
    decimal? Fi_Alkohol,
    string Napzar,
    string Fi_EsemStatus,
    string Fi_Kod,
    decimal? Fi_Kezelo2,
    int? EloDB
);
