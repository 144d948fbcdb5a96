/*
 * Groups four related records under the nested Lezaras class and pairs that bundle with a separate
 * Korlat string.
 */
namespace Elojegyzes.Models.Fesz
{
    public class FeszLezaras
    {
        public class Lezaras
        {
            public FeszVizsgalatRec vizsg { get; set; }
            public Model.HistoryRec hist { get; set; }
            public MunkavallaloMunkakorokViewRecOne munkakor {  get; set; }
            public FeszMunkavallaloRec dolgozo {  get; set; }    

            /// <summary>
            /// The empty constructor leaves all four references null until they are assigned.
            /// </summary>
            public Lezaras()
            {
            }
        }

        public Lezaras lezaras {  get; set; }

        public string Korlat { get; set; }
    }
}
