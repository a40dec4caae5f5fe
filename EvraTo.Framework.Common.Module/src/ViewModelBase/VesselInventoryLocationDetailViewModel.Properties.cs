/*
 * Wraps one VesselInventoryLocationDetail for binding. Its identifiers, name, deleted flag and
 * mapped-spare count read through to the entity, while sub-locations, fetched spares and selection
 * are held in fields of this model. Entity-backed setters write only when an entity exists, pass
 * each real change to AddConditionalIsDirty, and raise PropertyChanged on every assignment.
 * CanGetMappedSpares enables loading only when TotalMappedSpares is above zero, and
 * GetMappedSpares starts GetMappedSparesDetail only while MappedSpares is still null. A real
 * change of IsSelected calls the _onSelectedChanged callback when one is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one storage location. Sub-locations become child view models of the same type. Spare
    /// parts mapped to the location are fetched from the vessel service only when requested.
    /// </summary>
    public partial class VesselInventoryLocationDetailViewModel : BaseEntityWrapper<VesselInventoryLocationDetail>
    {

        #region Section - Fields

        #endregion - Fields

        #region Section - Properties

        #region Section - VesselInventoryLocationDetail

        /// <summary>
        /// As in every entity-backed property here, the setter is a no-op without an entity and
        /// raises no PropertyChanged in that case.
        /// </summary>
        public string PltId
        {
            get { return Entity?.PltId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PltId, value))
                    {
                        Entity.PltId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PltId);
                }
            }
        }

        public string Name
        {
            get { return Entity?.Name; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string PigId
        {
            get { return Entity?.PigId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PigId, value))
                    {
                        Entity.PigId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PigId);
                }
            }
        }

        public string PigParentId
        {
            get { return Entity?.PigParentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PigParentId, value))
                    {
                        Entity.PigParentId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PigParentId);
                }
            }
        }

        /// <summary>
        /// This is the count reported on the entity. It decides whether loading is enabled and need
        /// not match the number of items in MappedSpares.
        /// </summary>
        public int TotalMappedSpares
        {
            // Reads 0 with no Entity, which keeps GetMappedSparesCommand disabled.
            get { return Entity != null ? Entity.TotalMappedSpares : 0; }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints and compares their values, so writing 3 over 3 is not
                    // a change and AddConditionalIsDirty is skipped.
                    if (!Equals(Entity.TotalMappedSpares, value))
                    {
                        Entity.TotalMappedSpares = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalMappedSpares);
                }
            }
        }

        public bool IsDeleted
        {
            // Reads false with no entity, the same as a location that is not deleted.
            get { return Entity != null && Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        #endregion - VesselInventoryLocationDetail

        #endregion - Properties

        #region Section - Constructors

        public VesselInventoryLocationDetailViewModel(VesselInventoryLocationDetail entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Does nothing after the base constructor has taken the caller's entity.
        /// </summary>
        public VesselInventoryLocationDetailViewModel(VesselInventoryLocationDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        public VesselInventoryLocationDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Gives the base a new, empty VesselInventoryLocationDetail instead of null.
        /// </summary>
        public VesselInventoryLocationDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselInventoryLocationDetail(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Supplies no entity. While Entity is null, entity-backed getters return null, false or 0,
        /// and setters do nothing.
        /// </summary>
        public VesselInventoryLocationDetailViewModel()
        {
        }

        #endregion - Constructors

        #region Section - Local Properties

        /// <summary>
        /// Set compares by reference here, so assigning the same collection instance again raises
        /// no PropertyChanged.
        /// </summary>
        public SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel> SubGroupLocationDetails
        {
            get { return _subGroupLocationDetails; }
            set { Set(() => SubGroupLocationDetails, ref _subGroupLocationDetails, value); }
        }

        /// <summary>
        /// Also serves as the loaded marker for GetMappedSpares: null means no load has finished
        /// yet.
        /// </summary>
        public SpecialisedObservableCollection<LocationPartDetail> MappedSpares
        {
            get { return _mappedSpares; }
            set { Set(() => MappedSpares, ref _mappedSpares, value); }
        }

        /// <summary>
        /// Kept in this model only and never written to the entity.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // The shared selection callback runs only on a real change of IsSelected.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (_onSelectedChanged != null)
                    {
                        // Called after the field has been updated, so the callback can read the
                        // new IsSelected.
                        _onSelectedChanged();
                    }
                }
            }
        }

        #endregion - Local Properties
        #region Section - Constructors

        #endregion - Constructors

        #region Private Methods

        private void GetMappedSpares()
        {
            // After the first load finishes, MappedSpares holds a collection even when nothing
            // came back, so later runs do nothing. A second call made before the first load
            // finishes starts another load.
            if (this._mappedSpares == null)
            {
                // The returned task is kept only in a local and not awaited, so this method
                // returns before any spares arrive.
                var task = this.GetMappedSparesDetail();
            }
        }

        private bool CanGetMappedSpares()
        {
            // Enabled only when the entity reports at least one mapped spare. For example, 0 keeps
            // the command disabled and 3 enables it.
            return this.TotalMappedSpares > 0;
        }

        #endregion - Private Methods
        #region Section - Cleanup

        #endregion - Cleanup
    }
}
