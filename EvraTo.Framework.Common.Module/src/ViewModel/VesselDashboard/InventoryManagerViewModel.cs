/*
 * Wraps an InventoryManager entity for a dashboard view, exposing four order counts and four
 * LandingPageDetails tiles built from them. Each count setter writes through to the entity only
 * when one exists, lets a partial hook adjust the value first, marks the wrapper dirty and calls
 * the changed hook only on a real change, and then raises a change notice. The tiles are built
 * once in the constructor, after OnCreated, by copying the current counts, and the count setters
 * do not refresh them. Each tile's command goes through ActionMethod to whatever delegate
 * ActionCommandMethod holds at click time, and Cleanup releases the tiles before the base cleanup.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Contracts.Custom.VesselDashboard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    /// <summary>
    /// Description of InventoryManagerViewModel.
    /// </summary>
    public partial class InventoryManagerViewModel : BaseEntityWrapper<InventoryManager>
    {
        /// <summary>
        /// Callback invoked when a tile command fires; it may be assigned after construction
        /// because ActionMethod reads it on each call, and while it is null tile commands do
        /// nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        #region Model Wrapper methods

        public int OrderInProcessCount
        {
            get
            {
                // Reports 0 rather than failing when no entity is wrapped.
                return this.Entity != null ? this.Entity.OrderInProcessCount : 0;
            }
            set
            {
                // With no entity the assignment is dropped silently, and no change notice is
                // raised either.
                if(this.Entity != null)
                {
                    // The hook receives the value by ref and may replace it before the comparison;
                    // if it turns 5 into 3, then 3 is compared and stored.
                    OnOrderInProcessCountChanging(ref value);
                    // Equal values skip the dirty mark and the changed hook, but the notice below
                    // is still raised.
                    if(!object.Equals(this.Entity.OrderInProcessCount, value))
                    {
                        this.Entity.OrderInProcessCount = value;
                        AddConditionalIsDirty();
                        OnOrderInProcessCountChanged();
                    }
                    // Raised on every assignment while an entity exists, even when the value did
                    // not change.
                    RaisePropertyChanged(() => OrderInProcessCount);
                }
            }
        }
        public int OrderedCount
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderedCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    // Same write-through rules as OrderInProcessCount: the hook may adjust the
                    // value, and dirty marking happens only on a change.
                    OnOrderedCountChanging(ref value);
                    if(!object.Equals(this.Entity.OrderedCount, value))
                    {
                        this.Entity.OrderedCount = value;
                        AddConditionalIsDirty();
                        OnOrderedCountChanged();
                    }
                    RaisePropertyChanged(() => OrderedCount);
                }
            }
        }
        public int OrderDeliveryOnTheWayCount
        {
            get
            {
                return this.Entity != null ? this.Entity.OrderDeliveryOnTheWayCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    // Same hook, compare, dirty-mark and notify sequence as the other counts.
                    OnOrderDeliveryOnTheWayCountChanging(ref value);
                    if(!object.Equals(this.Entity.OrderDeliveryOnTheWayCount, value))
                    {
                        this.Entity.OrderDeliveryOnTheWayCount = value;
                        AddConditionalIsDirty();
                        OnOrderDeliveryOnTheWayCountChanged();
                    }
                    RaisePropertyChanged(() => OrderDeliveryOnTheWayCount);
                }
            }
        }
        public int RequestedInformationCount
        {
            get
            {
                return this.Entity != null ? this.Entity.RequestedInformationCount : 0;
            }
            set
            {
                if(this.Entity != null)
                {
                    // Same hook, compare, dirty-mark and notify sequence as the other counts.
                    OnRequestedInformationCountChanging(ref value);
                    if(!object.Equals(this.Entity.RequestedInformationCount, value))
                    {
                        this.Entity.RequestedInformationCount = value;
                        AddConditionalIsDirty();
                        OnRequestedInformationCountChanged();
                    }
                    RaisePropertyChanged(() => RequestedInformationCount);
                }
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// partial constructor for InventoryManagerViewModel.
        /// This type extends BaseEntityWrapper<InventoryManager> . 
        /// </summary>
        public InventoryManagerViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new InventoryManager(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, so the tile values read in OnInitialised see any state that
            // OnCreated sets.
            OnCreated();
            OnInitialised();
        }

        #endregion
        #region Initialise


        private void OnInitialised()
        {
            // ValueData is a one-time copy of the count; CommandData is bound to this instance's
            // ActionMethod, so every tile reports back through the same forwarder.
            BeingProcessed = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OrderInProcessCount),
                CommandData = ActionMethod,
                Type = PlannedMaintenanceType.BeingProcessed
            };

            Ordered = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OrderedCount),
                CommandData = ActionMethod,
                Type = PlannedMaintenanceType.Ordered
            };

            DeliveryOnTheWay = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(OrderDeliveryOnTheWayCount),
                CommandData = ActionMethod,
                Type = PlannedMaintenanceType.DeliveryOnTheWay
            };

            RequestAdditionalInfo = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(RequestedInformationCount),
                CommandData = ActionMethod,
                Type = PlannedMaintenanceType.RequestAdditionalInfo
            };
        }




        /// <summary>
        /// Forwards the clicked tile's details to ActionCommandMethod, which tells the tiles apart
        /// by their Type value.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                this.ActionCommandMethod(details);
            }
        }
        #endregion

        #region ICleanup Members
        /// <summary>
        /// Method to cleanup references in current viewmodel
        /// </summary>
        public override void Cleanup()
        {
            // Each tile is cleaned up and then cleared through its property, which raises a change
            // notice; the null checks make a repeated Cleanup harmless for the tiles.
            if (BeingProcessed != null)
            {
                BeingProcessed.Cleanup();
                BeingProcessed = null;
            }

            if (Ordered != null)
            {
                Ordered.Cleanup();
                Ordered = null;
            }

            if (DeliveryOnTheWay != null)
            {
                DeliveryOnTheWay.Cleanup();
                DeliveryOnTheWay = null;
            }

            if (RequestAdditionalInfo != null)
            {
                RequestAdditionalInfo.Cleanup();
                RequestAdditionalInfo = null;
            }
            // The base cleanup runs last, after the tiles that reference this instance's
            // ActionMethod have been released.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Partial hooks for the count setters; if no part of the class gives them a body, calls to
        /// them are removed and the value passes through unchanged.
        /// </summary>
        partial void OnOrderInProcessCountChanging(ref int value);
        partial void OnOrderInProcessCountChanged();
        partial void OnOrderedCountChanging(ref int value);
        partial void OnOrderedCountChanged();
        partial void OnOrderDeliveryOnTheWayCountChanging(ref int value);
        partial void OnOrderDeliveryOnTheWayCountChanged();
        partial void OnRequestedInformationCountChanging(ref int value);
        partial void OnRequestedInformationCountChanged();

        private LandingPageDetails _beingProcessed;

        /// <summary>
        /// The tile properties have no equality check, so every assignment, including the nulls set
        /// by Cleanup, raises a notice.
        /// </summary>
        public LandingPageDetails BeingProcessed
        {
            get { return _beingProcessed; }
            set
            {
                _beingProcessed = value;
                RaisePropertyChanged(() => BeingProcessed);
            }
        }

        private LandingPageDetails _ordered;

        public LandingPageDetails Ordered
        {
            get { return _ordered; }
            set
            {
                _ordered = value;
                RaisePropertyChanged(() => Ordered);
            }
        }

        private LandingPageDetails _deliveryOnTheWay;

        public LandingPageDetails DeliveryOnTheWay
        {
            get { return _deliveryOnTheWay; }
            set
            {
                _deliveryOnTheWay = value;
                RaisePropertyChanged(() => DeliveryOnTheWay);
            }
        }

        private LandingPageDetails _requestAdditionalInfo;

        public LandingPageDetails RequestAdditionalInfo
        {
            get { return _requestAdditionalInfo; }
            set
            {
                _requestAdditionalInfo = value;
                RaisePropertyChanged(() => RequestAdditionalInfo);
            }
        }

    }
}
