/*
 * Record with one nullable, settable controller name that starts null.
 */
namespace Elojegyzes.Bll
{
    public record ActionControllerNameClass
    {
        public string? DestControllerName { get; set; }

    }

}
