/*
 * Wraps one nullable DateTime so a date may be absent.
 */
namespace Elojegyzes.Models;
public class DtClass
{
    public DateTime? Dt {get;set;}
}
