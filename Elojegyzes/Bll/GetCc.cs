/*
 * Positional record tying a CC address and display name to a Fi_email value.
 */
namespace Elojegyzes.Bll;

public record GetCc(int Id, int Fi_email,string CcEmail, string CcNev);
