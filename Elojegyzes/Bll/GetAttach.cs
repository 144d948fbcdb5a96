/*
 * Positional record carrying an attachment's Id, Fi_email, Attach_file name and nullable bytes.
 */
namespace Elojegyzes.Bll;

public record GetAttach(int Id, int Fi_email, string Attach_file, byte[]? Szoveg);
