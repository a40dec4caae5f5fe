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
        /// The hosting screen sets this to receive tile clicks. The tiles hold ActionMethod rather
        /// than this field, so a handler assigned after construction is still reached. While it is
        /// null, a click does nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        public InventoryManagerViewModel(InventoryManager entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public InventoryManagerViewModel(InventoryManager entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public InventoryManagerViewModel(INavigationContext context) : this(context, true)
        {
        }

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

        public int OrderInProcessCount
        {
            get { return Entity == null ? 0 : Entity.OrderInProcessCount; }
            set
            {
                if (Entity != null)
                {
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
        /// Builds one tile per order count, all routed through ActionMethod. Each ValueData is
        /// copied once here, so a later change through OrderInProcessCount, OrderedCount or
        /// OrderDeliveryOnTheWayCount does not reach the tiles. With no Entity every tile shows 0.
        /// </summary>
        private void OnInitialised()
        {
            BeingProcessed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.OrderInProcessCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.BeingProcessed,
            };

            Ordered = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.OrderedCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.Ordered
            };

            DeliveryOnTheWay = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.OrderDeliveryOnTheWayCount),
                CommandData = ActionMethod,
                Type = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.PlannedMaintenanceType.DeliveryOnTheWay
            };

        }

        public LandingPageDetails BeingProcessed { get; set; }
        public LandingPageDetails Ordered { get; set; }
        public LandingPageDetails DeliveryOnTheWay { get; set; }

        /// <summary>
        /// Reads ActionCommandMethod at click time, so a handler assigned or replaced later takes
        /// effect.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Each tile is cleaned and released before base.Cleanup. The null checks let Cleanup run
        /// twice, or on an instance built by the parameterless constructor.
        /// </summary>
        public override void Cleanup()
        {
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
            base.Cleanup();
        }
    }
}
