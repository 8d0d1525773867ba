// Stand-in for DevExpress XPO: XPClassInfo, which the program names only as a constructor parameter type.
namespace DevExpress.Xpo.Metadata
{
    /// <summary>Class metadata; the stand-in reads classes by reflection and never makes one.</summary>
    public abstract class XPClassInfo
    {
        internal XPClassInfo()
        {
        }
    }
}
