/*
 * Form model for one setup entry, checked through data annotations; only Id is required.
 */
namespace Elojegyzes.Bll
{
    using System.ComponentModel.DataAnnotations;

    public class SetupModel
    {
        /// <summary>
        /// By default Required also rejects empty or whitespace-only strings, showing this message.
        /// </summary>
        [Required(ErrorMessage = "A kulcs megadása kötelező.")]
        [Display(Name = "Kulcs (ID)")]
        public string Id { get; set; }

        [Display(Name = "Leírás")]
        public string? Megnev { get; set; }

        [Display(Name = "Szöveges érték")]
        public string? CErtek { get; set; }

        [Display(Name = "Numerikus érték")]
        public decimal? NErtek { get; set; }
    }
}
