// Stand-in for LLBLGen Pro's EntityBase2: the base of the generated entity classes; tracks whether an entity is new or changed.
using System;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    [Serializable]
    public abstract class EntityBase2 : IEntity2
    {
        protected EntityBase2()
        {
            IsNew = true;
        }

        public bool IsNew { get; set; }

        public bool IsDirty { get; set; }
    }
}
