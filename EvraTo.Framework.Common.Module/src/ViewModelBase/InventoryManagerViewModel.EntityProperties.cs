/*
 * Exposes four order counts of an InventoryManager as bindable ints and holds three landing-page
 * tiles built from them. The constructors that take a navigation context end in OnInitialised. It
 * reads OrderInProcessCount, OrderedCount and OrderDeliveryOnTheWayCount once and wraps each in a
 * LandingPageDetails whose command is ActionMethod. ActionMethod forwards the clicked tile to
 * ActionCommandMethod, and Cleanup releases the tiles before the base cleanup.
 * RequestedInformationCount has no tile.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VesselDashboard;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InventoryManagerViewModel : BaseEntityWrapper<InventoryManager>
    {

        #region Constructors
        /// <summary>
        /// Chains to the overload below, so OnInitialised runs once.
        /// </summary>
        public InventoryManagerViewModel(InventoryManager entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public InventoryManagerViewModel(InventoryManager entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after base(...), so the count getters read the wrapped entity. With a null
            // entity, each tile starts at 0.
            OnInitialised();
        }

        public InventoryManagerViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new InventoryManager and passes true as the third base argument, then builds
        /// the tiles from that entity's counts.
        /// </summary>
        public InventoryManagerViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InventoryManager(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// No entity is set and OnInitialised is not run, so BeingProcessed, Ordered and
        /// DeliveryOnTheWay stay null here.
        /// </summary>
        public InventoryManagerViewModel() { }
        #endregion

        #region Property

        /// <summary>
        /// Reads 0 without an entity, so an empty wrapper shows zero instead of failing.
        /// </summary>
        public int OrderInProcessCount
        {
            get { return Entity == null ? 0 : Entity.OrderInProcessCount; }
            set
            {
                if (Entity != null)
                {
                    // Setting a count updates the entity only, because each tile's ValueData was
                    // copied in OnInitialised. Raising OrderInProcessCount from 3 to 5 leaves
                    // BeingProcessed showing 3.
                    if (!object.Equals(Entity.OrderInProcessCount, value))
                    {
                        Entity.OrderInProcessCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderInProcessCount);
                }
            }
        }

        public int OrderedCount
        {
            get { return Entity == null ? 0 : Entity.OrderedCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderedCount, value))
                    {
                        Entity.OrderedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderedCount);
                }
            }
        }

        public int OrderDeliveryOnTheWayCount
        {
            get { return Entity == null ? 0 : Entity.OrderDeliveryOnTheWayCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderDeliveryOnTheWayCount, value))
                    {
                        Entity.OrderDeliveryOnTheWayCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDeliveryOnTheWayCount);
                }
            }
        }
        public int RequestedInformationCount
        {
            get { return Entity == null ? 0 : Entity.RequestedInformationCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedInformationCount, value))
                    {
                        Entity.RequestedInformationCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedInformationCount);
                }
            }
        }

        #endregion

        /// <summary>
        /// Set in OnInitialised and nulled by Cleanup. These are plain auto-properties, so
        /// replacing a tile raises no property-changed.
        /// </summary>
        public LandingPageDetails BeingProcessed { get; set; }
        public LandingPageDetails Ordered { get; set; }
        public LandingPageDetails DeliveryOnTheWay { get; set; }
    }
}
