namespace Elojegyzes.Models.Beteg
{
    /// <summary>
    /// Declares the length of a character column on a linq2db mapping class, e.g. [Size(15)].
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class SizeAttribute : Attribute
    {
        public SizeAttribute(int size) => Size = size;

        public int Size { get; }
    }
}
