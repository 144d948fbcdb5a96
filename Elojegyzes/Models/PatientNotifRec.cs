/*
 * Immutable positional record of a message, holding its addresses, subject, body and status, with
 * nullable decimals and DateTimes for values that may be absent.
 */
using System;

namespace Elojegyzes.Models
{
    public record PatientNotifRec(decimal Id, string Protocol, string TemplateCode, string Sender, string ReplyTo, string SendTo, string SendCc, string SendBcc, string Subject, string Body, string Status, decimal? Priority, DateTime? CreatedAt, DateTime? SendAt, decimal? SendCount, decimal? UserAccountId, decimal? PatientId, string ERROR_MESSAGE, string Taj, string BetegNev, string BelepoKod, string KezeloNev);
}
