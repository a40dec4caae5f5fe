/*
 * Wraps a PendingOrderDetailResponse for binding. Its six edit properties read through to the
 * entity, write only on a real change, mark the wrapper dirty and raise notification, and they do
 * nothing when no entity is wrapped. VesselId and ComponentId live on the wrapper and are set by
 * the caller. NavigateOrderDetailsCommand uses them to open the vessel order details, and it runs
 * only when CoyId and VesselId are both non-blank.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PendingOrderDetailResponseViewModel : BaseEntityWrapper<PendingOrderDetailResponse>
    {
        #region public properties

        #region edit command properties

        //EditCommand properties
        public string OrderNumber
        {
            // With no entity each getter returns its type's default, null for strings and nullable
            // values.
            get { return (Entity != null ? (Entity.OrderNumber) : (default(string))); }
            set
            {
                if ((Entity != null))
                {
                    // Only a real change writes the entity and marks the row dirty, but the
                    // notification is raised on every set while an entity exists.
                    if ((object.Equals(Entity.OrderNumber, value) == false))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public string CoyId
        {
            get { return (Entity != null ? (Entity.CoyId) : (default(string))); }
            set
            {
                if ((Entity != null))
                {
                    if ((object.Equals(Entity.CoyId, value) == false))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public PurchaseOrderStatus OrderStatusShortCode
        {
            // This enum is not nullable, so with no entity it reads as the enum's default value
            // rather than null.
            get { return (Entity != null ? (Entity.OrderStatusShortCode) : (default(PurchaseOrderStatus))); }
            set
            {
                if ((Entity != null))
                {
                    if ((object.Equals(Entity.OrderStatusShortCode, value) == false))
                    {
                        Entity.OrderStatusShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderStatusShortCode);
                }
            }
        }

        /// <summary>
        /// The name matches the entity's member as spelled. Null over null counts as unchanged and
        /// leaves the row clean.
        /// </summary>
        public int? OrderQuanity
        {
            get { return (Entity != null ? (Entity.OrderQuanity) : (default(Nullable<int>))); }
            set
            {
                if ((Entity != null))
                {
                    if ((object.Equals(Entity.OrderQuanity, value) == false))
                    {
                        Entity.OrderQuanity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderQuanity);
                }
            }
        }

        public DateTime? ExpectedDelieveryDate
        {
            get { return (Entity != null ? (Entity.ExpectedDelieveryDate) : (default(Nullable<System.DateTime>))); }
            set
            {
                if ((Entity != null))
                {
                    // DateTime? values compare by their full value including time of day, so the
                    // same date with a different time marks the row dirty.
                    if ((object.Equals(Entity.ExpectedDelieveryDate, value) == false))
                    {
                        Entity.ExpectedDelieveryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpectedDelieveryDate);
                }
            }
        }

        public PurchaseOrderPriority OrderPriority
        {
            get { return (Entity != null ? (Entity.OrderPriority) : (default(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority))); }
            set
            {
                if ((Entity != null))
                {
                    if ((object.Equals(Entity.OrderPriority, value) == false))
                    {
                        Entity.OrderPriority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderPriority);
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Not stored on the entity, so assigning them never marks the row dirty.
        /// </summary>
        string _vesselId;
        string _componentId;

        #region commands

        private GalaSoft.MvvmLight.Command.RelayCommand _navigateOrderDetailsCommand;

        /// <summary>
        /// Created on first read and reused after that.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateOrderDetailsCommand => _navigateOrderDetailsCommand ?? (_navigateOrderDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateOrderDetail));
        #endregion


        private void NavigateOrderDetail()
        {
            // Whitespace-only values count as missing. OrderNumber and ComponentId are not checked
            // and may be passed as null.
            if (!string.IsNullOrWhiteSpace(CoyId) && !string.IsNullOrWhiteSpace(VesselId))
            {
                // Passes this row's ID with the order number and company, in the same call shape
                // the certificate order line wrapper uses.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, ID, ComponentId, null);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        /// <summary>
        /// Uses the base's two-argument overload, so the dirty-marking settings come from that
        /// overload rather than being passed explicitly.
        /// </summary>
        public PendingOrderDetailResponseViewModel(PendingOrderDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
        /// <summary>
        /// Passes false and true for the other base arguments, as
        /// PendingCertificateOrderLineViewModel does for an existing entity.
        /// </summary>
        public PendingOrderDetailResponseViewModel(PendingOrderDetailResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
