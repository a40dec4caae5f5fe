/*
 * Wraps a planned-maintenance location part detail entity for binding, exposing its
 * remaining-on-board count and its location and vessel stock figures as nullable properties that
 * read and write through to the wrapped entity.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LocationPartDetailViewModel : BaseEntityWrapper<LocationPartDetail>
    {
        #region Properties
        /// <summary>
        /// Reads null when no entity is wrapped. The setter then drops the value, so nothing is
        /// stored and no change notification is raised.
        /// </summary>
        public int? RemainingOnBoard
        {
            get { return Entity == null ? null : Entity.RemainingOnBoard; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change calls AddConditionalIsDirty, so assigning the current
                    // value again, or null over null, leaves the dirty state alone.
                    if (!Equals(Entity.RemainingOnBoard, value))
                    {
                        Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised whenever an entity exists, even when the value was
                    // unchanged.
                    RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }
    

        public long? LocationStock
        {
            get { return Entity == null ? null : Entity.LocationStock; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationStock, value))
                    {
                        Entity.LocationStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationStock);
                }
            }
        }
        /// <summary>
        /// The same null-entity and change-check rules as RemainingOnBoard apply here, with a long
        /// instead of an int.
        /// </summary>
        public long? VesselStock
        {
            get { return Entity == null ? null : Entity.VesselStock; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselStock, value))
                    {
                        Entity.VesselStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselStock);
                }
            }
        }
    }
   #endregion
}
