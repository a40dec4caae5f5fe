// Stand-in for LLBLGen Pro's IEntityCollection2: an untyped view of an entity collection, as this tree uses it.
using System.Collections;
using System.Collections.Generic;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    public interface IEntityCollection2 : IEnumerable
    {
        int Count { get; }

        IEntityCollection2 RemovedEntitiesTracker { get; set; }

        void AddRange(IEnumerable<IEntity2> entities);

        void Clear();
    }
}
