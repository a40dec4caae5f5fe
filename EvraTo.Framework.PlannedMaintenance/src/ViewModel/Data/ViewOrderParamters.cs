using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Represents a view model class for ViewOrder parameters.
    /// </summary>
    public class ViewOrderParamters : BaseViewModel
    {
        /// <summary>
        /// Each backing field below is exposed through a property that uses Set, so change
        /// notification is raised only when a new value differs from the current one.
        /// </summary>
        private string _supplierId;
        private string _receivedPort;
        private PurchaseOrderStage _orderStage;
        private string _vesselId;
        private string _orderId;
        private string _parentId;
        private string _accountingCompanyId;
        private string _orderNumber;
        private string _title;
        private string _vesselName;
        private DateTime? _dateRequested;
        private string _accountId;
        private string _accountCodeDescription;
        private bool _isLongTermStorage;
        /// <summary>
        /// This list is owned by this object: Cleanup empties it and drops the reference. Any
        /// caller that shares the same list instance also sees it emptied.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _systemAreaHierarchyList;
        /// <summary>
        /// Status and priority are nullable, so null means no value was chosen. Stage and type are
        /// non-nullable and default to their enum's zero value when never set.
        /// </summary>
        private PurchaseOrderStatus? _orderStatus;
        private PurchaseOrderPriority? _orderPriority;
        #region Properties

        /// <summary>
        /// Gets or sets the SupplierId.
        /// </summary>
        /// <value>
        /// The SupplierId.
        /// </value>
        public string SupplierId
        {
            get { return _supplierId; }
            set { Set(() => SupplierId, ref _supplierId, value); }
        }

        /// <summary>
        /// Gets or sets the received port.
        /// </summary>
        /// <value>The received port.</value>
        public string ReceivedPort
        {
            get { return _receivedPort; }
            set { Set(() => ReceivedPort, ref _receivedPort, value); }
        }

        /// <summary>
        /// Gets or sets the stage of the purchase order.
        /// </summary>
        public PurchaseOrderStage OrderStage
        {
            get { return _orderStage; }
            set { Set(() => OrderStage, ref _orderStage, value); }
        }

        /// <summary>
        /// Gets or sets the ID of the vessel.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// Gets or sets the order ID.
        /// </summary>
        /// <value>The order ID.</value>
        public string OrderId
        {
            get { return _orderId; }
            set { Set(() => OrderId, ref _orderId, value); }
        }

        /// <summary>
        /// Gets or sets the parent ID.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set { Set(() => ParentId, ref _parentId, value); }
        }

        /// <summary>
        /// Gets or sets the accounting company ID.
        /// </summary>
        /// <value>The accounting company ID.</value>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        /// <summary>
        /// Gets or sets the order number.
        /// </summary>
        /// <value>The order number.</value>
        public string OrderNumber
        {
            get { return _orderNumber; }
            set { Set(() => OrderNumber, ref _orderNumber, value); }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        /// <summary>
        /// Gets or sets the name of the vessel.
        /// </summary>
        /// <value>The name of the vessel.</value>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// Gets or sets the date requested.
        /// </summary>
        /// <value>
        /// The date requested.
        /// </value>
        public DateTime? DateRequested
        {
            get { return _dateRequested; }
            set { Set(() => DateRequested, ref _dateRequested, value); }
        }

        /// <summary>
        /// Gets or sets the account ID.
        /// </summary>
        /// <value>The account ID.</value>
        public string AccountId
        {
            get { return _accountId; }
            set { Set(() => AccountId, ref _accountId, value); }
        }

        /// <summary>
        /// Gets or sets the account code description.
        /// </summary>
        /// <value>The account code description.</value>
        public string AccountCodeDescription
        {
            get { return _accountCodeDescription; }
            set { Set(() => AccountCodeDescription, ref _accountCodeDescription, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the long-term storage is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if long-term storage is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsLongTermStorage
        {
            get { return _isLongTermStorage; }
            set { Set(() => IsLongTermStorage, ref _isLongTermStorage, value); }
        }

        /// <summary>
        /// Gets or sets the list of system area hierarchy.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }
        /// <summary>
        /// Gets or sets the order status.
        /// </summary>
        public PurchaseOrderStatus? OrderStatus
        {
            get
            {
                return _orderStatus;
            }

            set
            {
                Set(() => OrderStatus, ref _orderStatus, value);
            }
        }
        /// <summary>
        /// Gets or sets the order priority.
        /// </summary>
        public PurchaseOrderPriority? OrderPriority
        {
            get
            {
                return _orderPriority;
            }

            set
            {
                Set(() => OrderPriority, ref _orderPriority, value);
            }
        }

        /// <summary>
        /// This field is declared next to its property but behaves the same as the fields above.
        /// </summary>
        private PurchaseOrderType _orderType;
        /// <summary>
        /// Gets or sets the order type.
        /// </summary>
        public PurchaseOrderType OrderType
        {
            get
            {
                return _orderType;
            }

            set
            {
                Set(() => OrderType, ref _orderType, value);
            }
        }

        /// <summary>
        /// Gets or sets the MarketPlaceTexts.
        /// </summary>
        /// <value>The MarketPlaceTexts.</value>
        public List<MarketPlaceTextResponse> MarketPlaceTexts { get; set; }

        #endregion

        /// <summary>
        /// Releases the resources used by the ViewOrderParamters class.
        /// </summary>
        public override void Cleanup()
        {
            if (_systemAreaHierarchyList != null)
            {
                // The list is cleared before the reference is dropped, so its contents are
                // released even where another holder still references the same instance.
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }

            // The base cleanup runs last, after this class's own state has been released.
            base.Cleanup();
        }
    }
}
