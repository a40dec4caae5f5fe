/*
 * Binds one ODS equipment entry to the UI through BaseEntityWrapper and exposes its equipment
 * count and mass. Each setter writes to the entity only when the value differs. It then marks the
 * entity dirty through AddConditionalIsDirty and raises change notification. The two constructors
 * that take an entity treat it as existing. The two that take only a context build a fresh entity
 * flagged as new. The shorter overload of each pair turns dirty marking on.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one equipment entry that holds ODS; with no entity loaded, both the count and the mass
    /// read as 0 and any writes are dropped.
    /// </summary>
    public class VesselEquipmentContainingODSDetailViewModel : BaseEntityWrapper<VesselEquipmentContainingODSDetail>
    {
        public int EquipmentCount
        {
            get
            {
                return Entity != null ? Entity.EquipmentCount : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value, so writing back the count already held skips
                    // both the store and the dirty mark.
                    if (!Equals(Entity.EquipmentCount, value))
                    {
                        Entity.EquipmentCount = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when nothing changed, so bound controls re-read the
                    // stored count after every write.
                    RaisePropertyChanged(() => EquipmentCount);
                }
            }
        }
        /// <summary>
        /// Non-nullable, so an entry that has never been filled in cannot be told apart from one
        /// holding zero mass.
        /// </summary>
        public decimal Mass
        {
            get
            {
                return Entity != null ? Entity.Mass : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale. If 2.5 replaces 2.50, the two compare equal,
                    // so the entity keeps 2.50 and is not marked dirty.
                    if (!Equals(Entity.Mass, value))
                    {
                        Entity.Mass = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Mass);
                }
            }
        }

        public VesselEquipmentContainingODSDetailViewModel(VesselEquipmentContainingODSDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes isNew as false, so the given entity is treated as already existing.
        /// </summary>
        public VesselEquipmentContainingODSDetailViewModel(VesselEquipmentContainingODSDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public VesselEquipmentContainingODSDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public VesselEquipmentContainingODSDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselEquipmentContainingODSDetail(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
