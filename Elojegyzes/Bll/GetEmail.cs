/*
 * Positional record for one email's addresses, subject, body, Kuldes and nullable SendDatum.
 */
namespace Elojegyzes.Bll;

public record GetEmail(int Id, string Email,string EmailNev,string FromEmali, string Subject, string Body, string AlapEmail, string AlapName, string DevEmail, string DevName, DateTime? SendDatum, string Kuldes);
