/*
 * Immutable record of a decimal ID_KEZELO and four string fields, value-compared.
 */
namespace Elojegyzes.Bll
{
	public record KezeloKarbEesztRec(decimal ID_KEZELO, string EESZT_USER, string EESZT_PASS, string EESZT_PASS_MENT, string EESZT_TOKEN_ID);

}
