// Stand-in for LLBLGen Pro's EntityCollectionBase2<TEntity>: the base of the generated typed entity collections; holds its entities.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
    /// <summary>
    /// Removing an entity here does not add it to RemovedEntitiesTracker, unlike LLBLGen Pro, which
    /// adds removed entities to the tracker itself, so callers of this stub must add them.
    /// </summary>
    [Serializable]
    public abstract class EntityCollectionBase2<TEntity> : Collection<TEntity>, IEntityCollection2
        where TEntity : class, IEntity2
    {
        protected EntityCollectionBase2()
        {
        }

        protected EntityCollectionBase2(IEnumerable<TEntity> entities)
        {
            AddRange(entities);
        }

        /// <summary>The collection that callers add removed entities to, so they can be deleted later.</summary>
        public IEntityCollection2 RemovedEntitiesTracker { get; set; }

        public void AddRange(IEnumerable<TEntity> entities)
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            foreach (TEntity entity in new List<TEntity>(entities))
            {
                Add(entity);
            }
        }

        void IEntityCollection2.AddRange(IEnumerable<IEntity2> entities)
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }

            foreach (IEntity2 entity in new List<IEntity2>(entities))
            {
                TEntity typed = entity as TEntity;
                if (typed == null)
                {
                    throw new ArgumentException("The collection holds " + typeof(TEntity).Name + " entities only.", nameof(entities));
                }

                Add(typed);
            }
        }
    }
}
