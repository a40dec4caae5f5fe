// Stand-in for LLBLGen Pro's IEntityField2: one field of an entity, as sorts and groupings name it.
using System;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public interface IEntityField2
    {
        string Name { get; }

        string ContainingObjectName { get; }

        Type DataType { get; }

        object CurrentValue { get; set; }
    }
}
