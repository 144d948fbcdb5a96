/*
 * Maps a PatientNotification row: protocol and template, optional sender and recipient fields,
 * subject and body, a status and priority, timing and send-count fields, links to related records,
 * an attachment path and an error message. The key is server-generated.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PatientNotification : IEntityTypeConfiguration<PatientNotification>
{
    [Key]
    public int PatientNotificationId { get; set; }

    /// <summary>
    /// Non-nullable, unlike the address fields below, so every row is expected to name a protocol
    /// and template.
    /// </summary>
    public string Protocol { get; set; }

    public string TemplateCode { get; set; }

    public string? Sender { get; set; }

    public string? ReplyTo { get; set; }

    public string? SendTo { get; set; }

    public string? SendCc { get; set; }

    public string? SendBcc { get; set; }

    public string? Subject { get; set; }

    public string? Body { get; set; }

    /// <summary>
    /// Free text rather than an enum, so readers and writers must agree on the stored values.
    /// </summary>
    public string Status { get; set; }

    public int Priority { get; set; }

    /// <summary>
    /// A required DateTime that nothing here sets; an unset entity saves DateTime.MinValue.
    /// </summary>
    public DateTime CreatedAt { get; set; }

    /// <summary>
    /// Nullable, so a row can exist without a send time.
    /// </summary>
    public DateTime? SendAt { get; set; }

    /// <summary>
    /// Starts at 0 on a new entity, as nothing here initialises it.
    /// </summary>
    public int SendCount { get; set; }

    /// <summary>
    /// The links to related records are all nullable, so any combination may be absent.
    /// </summary>
    public decimal? UserAccountId { get; set; }

    public decimal? PatientId { get; set; }

    public decimal? ReservationId { get; set; }

    public decimal? DocumentId { get; set; }

    public string? DocumentType { get; set; }

    public string? ATTACHMENT_PATH { get; set; }

    public decimal? HisplusId { get; set; }
    public string? ERROR_MESSAGE { get; set; }

    public void Configure(EntityTypeBuilder<PatientNotification> builder)
    {
        // The server numbers new rows from 1 upward; leave the key at 0 when adding.
        builder.Property(t => t.PatientNotificationId)
                .UseIdentityColumn(1, 1);
    }
}
