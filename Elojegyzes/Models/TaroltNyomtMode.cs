/*
 * Two immutable positional records; TaroltNyomtByte equality compares its array by reference.
 */
namespace Elojegyzes.Models;

public record TaroltNyomtListRec(
    decimal Id,
    string Nytnev,
    DateTime Datum,
    decimal? History,
    bool Pdf,
    decimal ActHistory);
public record TaroltNyomtByte(byte[] szoveg);
