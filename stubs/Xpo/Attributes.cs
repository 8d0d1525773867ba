// Stand-in for DevExpress XPO: the mapping attributes persistent classes put on their members.
using System;

namespace DevExpress.Xpo
{
    /// <summary>Column size of a string member; -1 means unlimited.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SizeAttribute : Attribute
    {
        public SizeAttribute(int size)
        {
            Size = size;
        }

        public int Size { get; }
    }

    /// <summary>Keeps a member out of the database.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class NonPersistentAttribute : Attribute
    {
    }
}
