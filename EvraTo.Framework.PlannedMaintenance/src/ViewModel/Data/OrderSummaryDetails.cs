/*
 * Presents one OrderPreview as a scrollable list item, exposing its fields as bindable properties.
 * Most properties pass through to Entity: reads fall back to a default when there is no entity,
 * and writes go to the entity and raise change notification. Reason, IsLongTermStorage and Actions
 * are held only in this object. The account code description is fetched from the purchasing data
 * service when it is read and no fetch has completed or is running, with _accountDescriptionState
 * keeping requests from overlapping and allowing a retry after an error.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class OrderSummaryDetails : BaseScrollItem<OrderPreview>
    {
        private string _reason;
        private bool _isLongTermStorage;
        /// <summary>
        /// Tracks the account description fetch; UpdateAccountDescription starts a new one only
        /// when this is neither InProgress nor Complete.
        /// </summary>
        private DataState _accountDescriptionState;
        private PurchaseOrderStatus[] _orderStatusValidForRollback;
        private PurchaseOrderStatus _orderStatus;
        private string _accountCodeDescription;
        private SpecialisedObservableCollection<MenuItem> _actions;

        public OrderSummaryDetails(OrderPreview entity, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
        }

        /// <summary>
        /// Pattern shared by the pass-through setters: with no entity nothing happens; otherwise
        /// the entity is written only when the value differs, and change notification is raised in
        /// either case.
        /// </summary>
        public bool IsTracked
        {
            get => Entity != null ? Entity.IsTracked : false;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTracked, value))
                        Entity.IsTracked = value;
                    RaisePropertyChanged(() => IsTracked);
                }
            }
        }

        public string Reason
        {
            get => _reason;
            set => Set(() => Reason, ref _reason, value);
        }

        public bool IsLongTermStorage
        {
            get => _isLongTermStorage;
            set => Set(() => IsLongTermStorage, ref _isLongTermStorage, value);
        }

        public string AccountingCompanyId
        {
            get => Entity != null ? Entity.AccountingCompanyId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                        Entity.AccountingCompanyId = value;
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }



        public string OrderNumber
        {
            get => Entity != null ? Entity.OrderNumber : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                        Entity.OrderNumber = value;
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        /// <summary>
        /// Falls back to an empty string, where most other pass-through getters fall back to null.
        /// </summary>
        public string OrderId => Entity != null ? Entity.OrderId : "";

        public string Title
        {
            get => Entity != null ? Entity.OrderTitle : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderTitle, value))
                        Entity.OrderTitle = value;
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        public string VesselID => Entity != null ? Entity.VesselId : "";

        public string VesselName
        {
            get => Entity != null ? Entity.VesselName : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                        Entity.VesselName = value;
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string AccountReference
        {
            get => Entity != null ? Entity.AccountId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountId, value))
                        Entity.AccountId = value;
                    RaisePropertyChanged(() => AccountReference);
                }
            }
        }

        public DateTime? DateUpdated => Entity == null ? null : Entity.OrderDate;

        public DateTime? RequisitionDate
        {
            get => Entity == null ? null : Entity.RequisitionDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequisitionDate, value))
                        Entity.RequisitionDate = value;
                    RaisePropertyChanged(() => RequisitionDate);
                }
            }
        }

        /// <summary>
        /// Prefers the order date and falls back to the requisition date when the order date is
        /// null.
        /// </summary>
        public DateTime? HeaderDate => Entity.OrderDate ?? Entity.RequisitionDate;

        public PurchaseOrderStatus OrderStatus
        {
            // With no entity the status reads as Completed.
            get => (Entity != null) ? Entity.OrderStatus : PurchaseOrderStatus.Completed;
            set => Set(() => OrderStatus, ref _orderStatus, value);
        }
        public PurchaseOrderStage OrderStage => (Entity != null) ? Entity.OrderStage : PurchaseOrderStage.InProcess;

        public PurchaseOrderType? OrderType
        {
            // The entity type is wrapped as nullable; in the setter a null value is stored as the
            // enum's default.
            get => (Entity != null) ? new PurchaseOrderType?(Entity.OrderType) : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderType, value))
                        Entity.OrderType = value.GetValueOrDefault();
                    RaisePropertyChanged(() => OrderType);
                }
            }
        }

        /// <summary>
        /// Never null: a missing entity or missing priority reads as Normal.
        /// </summary>
        public PurchaseOrderPriority? OrderPriority => new PurchaseOrderPriority?(Entity != null && Entity.OrderPriority.HasValue ? Entity.OrderPriority.Value : PurchaseOrderPriority.Normal);

        public string Warehouse => (Entity != null) ? Entity.WarehouseName : "";

        public string Supplier => (Entity != null) ? Entity.SupplierName : "";

        public string AccountCodeDescription
        {
            get
            {
                // The fetch is started without awaiting and the current cached value is returned
                // at once, so the first read gives null; when the fetch finishes, the private
                // setter raises change notification and bindings read the new text.
                var task = UpdateAccountDescription();
                return _accountCodeDescription;
            }
            private set
            {
                Set(() => AccountCodeDescription, ref _accountCodeDescription, value);
            }
        }

        public SpecialisedObservableCollection<MenuItem> Actions
        {
            // Created on first read, so the getter never returns null.
            get => _actions ??= new SpecialisedObservableCollection<MenuItem>();
            set => Set(() => Actions, ref _actions, value);
        }

        /// <summary>
        /// InProcess and Requisition orders show the order date; any other stage, or no entity,
        /// shows RequisitionDate.
        /// </summary>
        public DateTime? DisplayDate =>
            Entity != null && (Entity.OrderStage == PurchaseOrderStage.InProcess || Entity.OrderStage == PurchaseOrderStage.Requisition) ? Entity.OrderDate : RequisitionDate;

        #region Private Methods
        private async Task UpdateAccountDescription()
        {
            // InProgress blocks a second fetch while one is running, and Complete stops any
            // further fetch; any other state, including Error, starts one.
            if (Entity != null && (_accountDescriptionState != DataState.Complete && _accountDescriptionState != DataState.InProgress))
            {
                _accountDescriptionState = DataState.InProgress;
                // The token source is local and disposed when the method returns.
                using var cancellationTokenSource = new CancellationTokenSource();
                var token = cancellationTokenSource.Token;
                try
                {
                    // The entity is read once so both request fields come from the same object.
                    var order = Entity;
                    AccountCodeDescription = await VMService.DataService.PurchasingDataserviceAPI.GetOrderAccountCodeDescription(new GetOrderAccountCodeDescriptionRequest()
                    {
                        AcocuntingCompanyId = order.AccountingCompanyId,
                        OrderNumber = order.OrderNumber
                    }, token);
                    _accountDescriptionState = DataState.Complete;
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is recorded as Error and swallowed, unlike other exceptions,
                    // which are rethrown below.
                    _accountDescriptionState = DataState.Error;
                }
                catch (Exception)
                {
                    // A failed call is marked Error too, so a later read tries again.
                    _accountDescriptionState = DataState.Error;
                    throw;
                }
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// The actions menu is cleaned up before the reference is dropped, then the base class
        /// cleans up last.
        /// </summary>
        public override void Cleanup()
        {
            if (_orderStatusValidForRollback != null)
            {
                _orderStatusValidForRollback = null;
            }

            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
