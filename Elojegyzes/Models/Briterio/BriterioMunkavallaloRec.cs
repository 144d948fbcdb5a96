using Elojegyzes.Models.Fesz;

namespace Elojegyzes.Models.Briterio
{
    /// <summary>
    /// A worker as the BRITERIO (medical-aid) pages show him: the FESZ worker record
    /// (FE_MUNKAVALLALO), so the patient card (_BetegInfo) and the aid form (GYSEAdagolasClass.Dolgozo)
    /// take it as it is.
    /// </summary>
    public class BriterioMunkavallaloRec : FeszMunkavallaloRec
    {
        public BriterioMunkavallaloRec() { }

        /// <summary>A copy of the worker record's values.</summary>
        public BriterioMunkavallaloRec(FeszMunkavallaloRec m)
        {
            if (m == null) return;
            foreach (var p in typeof(FeszMunkavallaloRec).GetProperties())
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                    p.SetValue(this, p.GetValue(m));
        }
    }
}
