namespace Elojegyzes
{
    /// <summary>Kinds of objects named in log lines.</summary>
    public enum ObjectKind
    {
        Delete500Onl
    }

    /// <summary>Status codes stored in single-character status columns (e.g. VEN.AKTIV).</summary>
    public static class StatusEnum
    {
        public const char F_aktiv = 'I';
    }

    /// <summary>Page types that carry a page parameter (GetNNSRec.page_tipus).</summary>
    public enum pageTipus
    {
        METARS_PO
    }

    /// <summary>Drug categories whose fix id is searched (PUPHAX Kategoria 1, 2, 3).</summary>
    public enum FixKategoria
    {
        NormativaFix = 1,
        EuEmeltFix = 2,
        EuKiemeltFix = 3
    }
}
