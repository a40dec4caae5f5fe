using System.Collections.Generic;

namespace EvraTo.DataServices.ShipSure.DAL.HelperClasses
{
    /// <summary>
    /// A typed collection of entities; entities taken out of it are kept in RemovedEntitiesTracker so a save can
    /// delete them.
    /// </summary>
    public class EntityCollection<TEntity> : List<TEntity>
    {
        public EntityCollection()
        {
        }

        public EntityCollection(IEnumerable<TEntity> entities)
            : base(entities)
        {
        }

        public EntityCollection<TEntity> RemovedEntitiesTracker { get; set; }
    }
}
