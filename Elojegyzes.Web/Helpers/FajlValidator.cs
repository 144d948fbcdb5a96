/*
 * Checks uploaded files by name and by bytes. The extension must be in the allowed list, matched
 * case-insensitively. TartalomErvenyes then rejects empty content and picks a check by lowercase
 * extension: a leading-byte signature, a required ZIP entry, or a plain-text byte scan. The text
 * properties join the lists for display.
 */
using System.IO.Compression;
namespace Elojegyzes.Web.Helpers;

public static class FajlValidator
{
    /// <summary>
    /// Entries keep their leading dot, since Path.GetExtension returns the extension with the dot.
    /// </summary>
    public static readonly string[] EngedelyezettKiterjesztesek =
        { ".rtf", ".xlsx", ".xls", ".docx", ".jpg", ".jpeg", ".pdf", ".txt", ".doc", ".png" };

    public static readonly string[] EngedelyezettKepKiterjesztesek =
        { ".jpg", ".jpeg", ".png" };

    public static string EngedelyezettKiterjesztesekSzoveg =>
        string.Join(", ", EngedelyezettKiterjesztesek);

    public static string EngedelyezettKepKiterjesztesekSzoveg =>
        string.Join(", ", EngedelyezettKepKiterjesztesek);

    public static bool EngedelyezettKiterjesztes(string fileName)
    {
        // The extension is taken from the last dot, so "a.tar.pdf" yields ".pdf". A name without a
        // dot yields an empty string, which is rejected.
        var extension = Path.GetExtension(fileName);
        return !string.IsNullOrEmpty(extension)
            && EngedelyezettKiterjesztesek.Contains(extension, StringComparer.OrdinalIgnoreCase);
    }

    public static bool EngedelyezettKepKiterjesztes(string fileName)
    {
        var extension = Path.GetExtension(fileName);
        return !string.IsNullOrEmpty(extension)
            && EngedelyezettKepKiterjesztesek.Contains(extension, StringComparer.OrdinalIgnoreCase);
    }

    public static bool TartalomErvenyes(string fileName, byte[] tartalom)
    {
        if (tartalom == null || tartalom.Length == 0)
            return false;

        // Lowercased so the case labels match, e.g. "Scan.JPG" becomes ".jpg".
        var extension = Path.GetExtension(fileName)?.ToLowerInvariant();

        if (string.IsNullOrEmpty(extension) || !EngedelyezettKiterjesztes(fileName))
            return false;

        switch (extension)
        {
            case ".pdf":
                return AlKezdodik(tartalom, 0x25, 0x50, 0x44, 0x46); // "%PDF"

            case ".jpg":
            case ".jpeg":
                return AlKezdodik(tartalom, 0xFF, 0xD8, 0xFF);

            case ".png":
                return AlKezdodik(tartalom,
                    0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A);

            case ".rtf":
                return AlKezdodik(tartalom, 0x7B, 0x5C, 0x72, 0x74, 0x66); // "{\rtf"

            case ".doc":
            case ".xls":
                // OLE2 Compound Document - mindketto ezzel kezdodik
                return AlKezdodik(tartalom, 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1);

            case ".docx":
                return ZipTartalmazza(tartalom, "word/document.xml");

            case ".xlsx":
                return ZipTartalmazza(tartalom, "xl/workbook.xml");

            case ".txt":
                // Egyszeru szoveges heuristika: nincs NUL- es vezerlo-byte az elso 8000 byte-ban.
                return SikTartalom(tartalom);

            // Any allowed extension without a case of its own ends here and is rejected.
            default:
                return false;
        }
    }

    private static bool AlKezdodik(byte[] tartalom, params int[] alairas)
    {
        // Content shorter than the signature fails here, before indexing past its end. Signature
        // values are ints and are cast to byte for comparison.
        if (tartalom.Length < alairas.Length) return false;
        for (var i = 0; i < alairas.Length; i++)
        {
            if (tartalom[i] != (byte)alairas[i])
                return false;
        }
        return true;
    }

    private static bool ZipTartalmazza(byte[] tartalom, string kotelezoBejegyzes)
    {
        // ZIP alairas: "PK\x03\x04" (vagy "PK\x05\x06" ures zip)
        if (!AlKezdodik(tartalom, 0x50, 0x4B, 0x03, 0x04) &&
            !AlKezdodik(tartalom, 0x50, 0x4B, 0x05, 0x06))
            return false;

        // Opening the archive reads its directory, and malformed bytes throw. Any exception counts
        // as invalid content instead of propagating.
        try
        {
            using var stream = new MemoryStream(tartalom);
            using var zip = new ZipArchive(stream, ZipArchiveMode.Read);
            // DOCX esetén a 'word/document.xml', XLSX esetén az 'xl/workbook.xml' a kotelezo entry.
            return zip.Entries.Any(e => e.FullName.Equals(kotelezoBejegyzes, StringComparison.OrdinalIgnoreCase));
        }
        catch
        {
            return false;
        }
    }

    private static bool SikTartalom(byte[] tartalom)
    {
        // A szoveges tartalom egyetlen NUL byteot sem tartalmaz az elso 8000 byte-ban.
        var vizsgalat = Math.Min(tartalom.Length, 8000);
        // Only the first 8000 bytes are scanned; a 10000-byte file has bytes 8000 onward
        // unchecked.
        for (var i = 0; i < vizsgalat; i++)
        {
            var b = tartalom[i];
            if (b == 0)
                return false;
            // Vezerlo karakterek (a tab, sortores, stb. kivetelevel) sem megengedettek.
            if (b < 9 || (b > 13 && b < 32))
                return false;
        }
        return true;
    }
}
