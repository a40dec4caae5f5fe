// Stand-in for LLBLGen Pro's EntityField2: a named, typed entity field with its current value.
using System;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    [Serializable]
    public class EntityField2 : IEntityField2
    {
        public EntityField2(string name, Type dataType, string containingObjectName)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A field needs a name.", nameof(name));
            }

            Name = name;
            DataType = dataType;
            ContainingObjectName = containingObjectName;
        }

        public string Name { get; }

        public string ContainingObjectName { get; }

        public Type DataType { get; }

        public object CurrentValue { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(ContainingObjectName) ? Name : ContainingObjectName + "." + Name;
        }
    }
}
