/*
 * Two positional records with the same nine fields, differing only in Id_kezelo: decimal in
 * KezeloAvbRec, string in KezeloAvbRecH.
 */
namespace Elojegyzes.Bll
{
	public record KezeloAvbRec(decimal Id_kezelo, string AVBJOG, string AVBKOD, string AVBJELSZO, string AVBJOGCIM, string Newpwd, string Repwd, string Pwdupd, string Firstpwd);

	public record KezeloAvbRecH(string Id_kezelo, string AVBJOG, string AVBKOD, string AVBJELSZO, string AVBJOGCIM, string Newpwd, string Repwd, string Pwdupd, string Firstpwd);
}
