using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.QueryParameters;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    /// <summary>
    /// Order Lines Tab View model
    /// </summary>
    public class ViewOrderLinesTabViewModel : TabItemViewModel<ViewOrderParamters>
    {
        #region Private Variable
        private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> _allParts;

        private ViewOrderParamters _parameter;

        #region Containment Keys

        private string _parentId;

        private string _accountingCompanyId;
        private string _orderNumber;
        private string _componentId;
        private string _vesselId;
        private string _systemAreaId;
        private PurchaseOrderStage? _stage;
        private PurchaseOrderStatus? _status;
        private PurchaseOrderType _orderType;
        private VesselServiceRequestViewModel _serviceDetails;
        private List<MenuItem> _contextMenu;
        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the service details.
        /// </summary>
        /// <value>
        /// The service details.
        /// </value>
        public VesselServiceRequestViewModel ServiceDetails
        {
            get { return _serviceDetails; }
            set { Set(() => ServiceDetails, ref _serviceDetails, value); }
        }

        /// <summary>
        /// The _is Service Type
        /// </summary>
        private bool _isServiceType;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is service type.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is service type; otherwise, <c>false</c>.
        /// </value>
        public bool IsServiceType
        {
            get { return _isServiceType; }
            set
            {
                Set(() => IsServiceType, ref _isServiceType, value);
            }
        }

        /// <summary>
        /// The _is Consumable Service Type
        /// </summary>
        private bool _isConsumable;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is consumable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is consumable; otherwise, <c>false</c>.
        /// </value>
        public bool IsConsumable
        {
            get { return _isConsumable; }
            set
            {
                Set(() => IsConsumable, ref _isConsumable, value);
            }
        }

        /// <summary>
        /// The _is Save Cancel Visible
        /// </summary>
        private bool _isSaveCancelVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is save cancel visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is save cancel visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsSaveCancelVisible
        {
            get { return _isSaveCancelVisible; }
            set
            {
                Set(() => IsSaveCancelVisible, ref _isSaveCancelVisible, value);
            }
        }

        /// <summary>
        /// The _is all filter selected
        /// </summary>
        private bool _isAllFilterSelected;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is all filter selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is all filter selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsAllFilterSelected
        {
            get
            {
                return _isAllFilterSelected;
            }

            set
            {
                if (Set(() => IsAllFilterSelected, ref _isAllFilterSelected, value))
                {
                    this.FilterPartList();
                }
            }
        }

        /// <summary>
        /// The _is received filter selected
        /// </summary>
        private bool _isReceivedFilterSelected;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is received filter selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is received filter selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsReceivedFilterSelected
        {
            get
            {
                return _isReceivedFilterSelected;
            }

            set
            {
                if (Set(() => IsReceivedFilterSelected, ref _isReceivedFilterSelected, value))
                {
                    this.FilterPartList();
                }
            }
        }

        /// <summary>
        /// The _is not received filter selected
        /// </summary>
        private bool _isNotReceivedFilterSelected;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is not received filter selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is not received filter selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsNotReceivedFilterSelected
        {
            get
            {
                return _isNotReceivedFilterSelected;
            }

            set
            {
                if (Set(() => IsNotReceivedFilterSelected, ref _isNotReceivedFilterSelected, value))
                {
                    this.FilterPartList();
                }
            }
        }

        /// <summary>
        /// The _is certificate all received selected
        /// </summary>
        private bool _certificateReceivedSelectAll;

        /// <summary>
        /// Gets or sets a value indicating whether [certificate received select all].
        /// </summary>
        /// <value>
        /// <c>true</c> if [certificate received select all]; otherwise, <c>false</c>.
        /// </value>
        public bool CertificateReceivedSelectAll
        {
            get
            {
                return _certificateReceivedSelectAll;
            }

            set
            {
                if (Set(() => CertificateReceivedSelectAll, ref _certificateReceivedSelectAll, value))
                {
                    this.SetApplicableCertificateReceived(this.CertificateReceivedSelectAll);
                }
            }
        }

        /// <summary>
        /// The _is stagepl
        /// </summary>
        private bool _isStagePL;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is stage pl.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is stage pl; otherwise, <c>false</c>.
        /// </value>
        public bool IsStagePL
        {
            get { return _isStagePL; }
            set
            {
                Set(() => IsStagePL, ref _isStagePL, value);
            }
        }

        /// <summary>
        /// The _selected part
        /// </summary>
        private GoodReceiptDetailResponseViewModel _selectedPart;

        /// <summary>
        /// Gets or sets the selected part.
        /// </summary>
        /// <value>
        /// The selected part.
        /// </value>
        public GoodReceiptDetailResponseViewModel SelectedPart
        {
            get
            {
                return _selectedPart;
            }

            set
            {
                // Each time the selection changes, a message goes out under this navigation
                // context's ID. With no part, or a part with no entity, an empty detail is sent so
                // that listeners clear what they show.
                if (Set(() => SelectedPart, ref _selectedPart, value))
                {
                    Messenger.Default.Send(
                        new SelectionMessage<OrderLineDetailViewModel>(
                            SelectedPart != null && SelectedPart.Entity != null
                                ? new OrderLineDetailViewModel(
                                    new OrderLineDetail
                                    {
                                        VesselInventoryId = this.SelectedPart.VivId,
                                        ComponentId = this.SelectedPart.Entity.ComponentId,
                                        MakerReference = SelectedPart.MakerRefNo,
                                        OrderLineId = SelectedPart.OrderLineId
                                    },
                                    this.NavigationContext,
                                    false)
                                : new OrderLineDetailViewModel(this.NavigationContext),
                            this.NavigationContext != null ? this.NavigationContext.ID : "",
                            null));
                }
            }
        }

        /// <summary>
        /// The is pre purchase stage
        /// </summary>
        private bool _isBeforePurchaseOrderStage;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is pre purchase stage.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is pre purchase stage; otherwise, <c>false</c>.
        /// </value>
        public bool IsBeforePurchaseOrderStage
        {
            get { return _isBeforePurchaseOrderStage; }
            set { Set(() => IsBeforePurchaseOrderStage, ref _isBeforePurchaseOrderStage, value); }
        }

        /// <summary>
        /// The _part list
        /// </summary>
        private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> _partList;

        /// <summary>
        /// Gets or sets the part list.
        /// </summary>
        /// <value>
        /// The part list.
        /// </value>
        public SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        /// <summary>
        /// The _service component list
        /// </summary>
        private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> _serviceComponentList;

        /// <summary>
        /// Gets or sets the service component list.
        /// </summary>
        /// <value>
        /// The service component list.
        /// </value>
        public SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> ServiceComponentList
        {
            get { return _serviceComponentList; }
            set { Set(() => ServiceComponentList, ref _serviceComponentList, value); }
        }

        /// <summary>
        /// Gets the context menu.
        /// </summary>
        /// <value>
        /// The context menu.
        /// </value>
        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }
        }

        /// <summary>
        /// The _details view
        /// </summary>
        private OrderedPartDetailsViewModel _detailsView;

        /// <summary>
        /// Gets or sets the details view.
        /// </summary>
        /// <value>
        /// The details view.
        /// </value>
        public OrderedPartDetailsViewModel DetailsView
        {
            get { return _detailsView; }
            set { Set(() => DetailsView, ref _detailsView, value); }
        }

        /// <summary>
        /// The _parts
        /// </summary>
        private OrderLineCollectionViewModel _parts;

        /// <summary>
        /// Gets or sets the parts.
        /// </summary>
        /// <value>
        /// The parts.
        /// </value>
        public OrderLineCollectionViewModel Parts
        {
            get { return _parts; }
            set { Set(() => Parts, ref _parts, value); }
        }

        /// <summary>
        /// The _currency
        /// </summary>
        private string _currency;

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>
        /// The currency.
        /// </value>
        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }

        #region Disable controls

        /// <summary>
        /// Gets a value indicating whether this instance is purchase order stage.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is purchase order stage; otherwise, <c>false</c>.
        /// </value>
        public bool IsPurchaseOrderStage
        {
            get { return _stage.HasValue && _stage.Value == PurchaseOrderStage.Purchase; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is enquired visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is enquired visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnquiredVisible
        {
            get
            {
                // _status is read without a HasValue check. This is reached only when _stage has a
                // value, which is set together with _status in Refresh.
                return _stage.HasValue && _stage.Value != PurchaseOrderStage.Purchase
                       && !(this._status.Value == PurchaseOrderStatus.PendingForLastUpdate);
            }
        }

        /// <summary>
        /// The _is REQ editable
        /// </summary>
        private bool _isREQEditable;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is reqeditable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is reqeditable; otherwise, <c>false</c>.
        /// </value>
        public bool IsREQEditable
        {
            get { return _isREQEditable; }
            set
            {
                Set(() => IsREQEditable, ref _isREQEditable, value);
            }
        }

        #endregion

        /// <summary>
        /// The _order lineitem count
        /// </summary>
        private int _orderLineItemCount;

        /// <summary>
        /// Gets or sets the order lineitem count.
        /// </summary>
        /// <value>
        /// The order lineitem count.
        /// </value>
        public int OrderLineItemCount
        {
            get { return _orderLineItemCount; }
            set { Set(() => OrderLineItemCount, ref _orderLineItemCount, value); }
        }

        /// <summary>
        /// The _service order lineitem count
        /// </summary>
        private int _serviceOrderLineItemCount;

        /// <summary>
        /// Gets or sets the service order lineitem count.
        /// </summary>
        /// <value>
        /// The service order lineitem count.
        /// </value>
        public int ServiceOrderLineItemCount
        {
            get { return _serviceOrderLineItemCount; }
            set { Set(() => ServiceOrderLineItemCount, ref _serviceOrderLineItemCount, value); }
        }

        /// <summary>
        /// The _total
        /// </summary>
        private decimal? _total;

        /// <summary>
        /// Gets or sets the total.
        /// </summary>
        /// <value>
        /// The total.
        /// </value>
        public decimal? Total
        {
            get { return this._total; }
            set { Set(() => Total, ref _total, value); }
        }

        /// <summary>
        /// The _is button visible
        /// </summary>
        private bool _isButtonVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is button visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is button visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsButtonVisible
        {
            get { return _isButtonVisible; }
            set
            {
                Set(() => IsButtonVisible, ref _isButtonVisible, value);
            }
        }

        /// <summary>
        /// Gets the is parts group box visible.
        /// </summary>
        /// <value>
        /// The is parts group box visible.
        /// </value>
        public bool IsPartsGroupBoxVisible
        {
            get { return (Parts != null && Parts.Any()) || ((PartList != null) && PartList.Any()); }
        }

        /// <summary>
        /// The _order certificate required.
        /// </summary>
        private bool? _orderCertificateRequired;

        /// <summary>
        /// Gets or sets the order certificate required.
        /// </summary>
        /// <value>
        /// The order certificate required.
        /// </value>
        public bool? OrderCertificateRequired
        {
            get { return _orderCertificateRequired; }
            set { Set(() => OrderCertificateRequired, ref _orderCertificateRequired, value); }
        }

        /// <summary>
        /// The _order certificate received
        /// </summary>
        private bool _orderCertificateReceived;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is order certificate received.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is order certificate received; otherwise, <c>false</c>.
        /// </value>
        public bool OrderCertificateReceived
        {
            get { return _orderCertificateReceived; }

            set
            {
                if (Set(() => OrderCertificateReceived, ref _orderCertificateReceived, value))
                {
                    this.RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// The _is order certificate receive enable.
        /// </summary>
        private bool _isOrderCertificateReceiveEnable;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is order certificate receive enable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is order certificate receive enable; otherwise, <c>false</c>.
        /// </value>
        public bool IsOrderCertificateReceiveEnable
        {
            get { return this._isOrderCertificateReceiveEnable; }
            set
            {
                Set(() => IsOrderCertificateReceiveEnable, ref _isOrderCertificateReceiveEnable, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is received by vessel status.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is received by vessel status; otherwise, <c>false</c>.
        /// </value>
        public bool IsReceivedByVesselStatus
        {
            get { return this._parameter != null && this._parameter.OrderStatus == PurchaseOrderStatus.ReceivedByVessel; }
        }

        /// <summary>
        /// The _additional columns
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;

        /// <summary>
        /// Gets or sets the additional columns.
        /// </summary>
        /// <value>
        /// The additional columns.
        /// </value>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get { return this._additionalColumns; }
            set { this.Set(() => this.AdditionalColumns, ref this._additionalColumns, value); }
        }

        /// <summary>
        /// The _is drawing position visible
        /// </summary>
        private bool _isDrawingPositionVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is drawing position visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is drawing position visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsDrawingPositionVisible
        {
            get { return this._isDrawingPositionVisible; }
            set { this.Set(() => this.IsDrawingPositionVisible, ref this._isDrawingPositionVisible, value); }
        }

        /// <summary>
        /// The _is platesheet no visible
        /// </summary>
        private bool _isPlatesheetNoVisible;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is platesheet no visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is platesheet no visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsPlatesheetNoVisible
        {
            get { return this._isPlatesheetNoVisible; }
            set { this.Set(() => this.IsPlatesheetNoVisible, ref this._isPlatesheetNoVisible, value); }
        }

        /// <summary>
        /// Gets the market place item mapped text.
        /// </summary>
        /// <value>
        /// The market place item mapped text.
        /// </value>
        public string MarketPlaceItemMappedText
        {
            get
            {
                return this._marketPlaceItemMappedText;
            }
        }

        /// <summary>
        /// The _remove order lines command
        /// </summary>
        private RelayCommand _removeOrderLinesCommand;

        /// <summary>
        /// Gets the remove order lines.
        /// </summary>
        /// <value>
        /// The remove order lines.
        /// </value>
        public RelayCommand RemoveOrderLinesCommand
        {
            get { return _removeOrderLinesCommand ?? (_removeOrderLinesCommand = new RelayCommand(RemoveSelectedItems, CanRemoveSelectedItems)); }
        }

        /// <summary>
        /// The _save order line
        /// </summary>
        private RelayCommand _saveOrderLine;

        /// <summary>
        /// Gets the save order line.
        /// </summary>
        /// <value>
        /// The save order line.
        /// </value>
        public RelayCommand SaveOrderLine
        {
            get { return _saveOrderLine ?? (_saveOrderLine = new RelayCommand(Save, CanSave)); }
        }

        /// <summary>
        /// The _is initial load
        /// </summary>
        private bool _isInitialLoad = true;
        /// <summary>
        /// The _cancel command
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>
        /// The cancel command.
        /// </value>
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        /// <summary>
        /// The _navigate spares command
        /// </summary>
        private RelayCommand<string> _navigateSparesCommand;

        /// <summary>
        /// The _additional column check unchecked
        /// </summary>
        private RelayCommand _additionalColumnCheckUnchecked;

        /// <summary>
        /// Gets the navigate spares command.
        /// </summary>
        /// <value>
        /// The navigate spares command.
        /// </value>
        public RelayCommand<string> NavigateSparesCommand
        {
            get { return _navigateSparesCommand ?? (_navigateSparesCommand = new RelayCommand<string>(NavigateSpares, CanNavigateSpares)); }
        }

        /// <summary>
        /// Additional columns
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get { return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewOrderLinesTabViewModel"/> class.
        /// </summary>
        /// <param name="navigtionContext">The navigtion context.</param>
        /// <param name="canChangeTabOnDirty">if set to <c>true</c> [can change tab on dirty].</param>
        /// <param name="parentId">The parent identifier.</param>
        /// <param name="accountingCompanyId">The accounting company identifier.</param>
        /// <param name="orderNumber">The order number.</param>
        /// <param name="componentId"></param>
        /// <param name="vesselId">The vessel identifier.</param>
        /// <param name="systemAreaId">The system area identifier.</param>
        /// <param name="orderType">Type of the order.</param>
        /// <param name="serviceDetails">The service details.</param>
        public ViewOrderLinesTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string parentId, string accountingCompanyId, string orderNumber, string componentId, string vesselId, string systemAreaId, PurchaseOrderType orderType, VesselServiceRequest serviceDetails)
            : base(navigtionContext, "ORDER LINES", canChangeTabOnDirty, false)
        {
            this.InitialiseAdditionalColumns();
            this.ServiceDetails = new VesselServiceRequestViewModel(serviceDetails, navigtionContext);
            this._parentId = parentId;
            this._contextMenu = null;
            this._accountingCompanyId = accountingCompanyId;
            this._orderNumber = orderNumber;
            this._componentId = componentId;
            this._vesselId = vesselId;
            this._systemAreaId = systemAreaId;
            this._orderType = orderType;
            this.IsServiceType = this._orderType == PurchaseOrderType.Service;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewOrderLinesTabViewModel"/> class.
        /// </summary>
        public ViewOrderLinesTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "ORDER LINES", false)
        {
            this.InitialiseAdditionalColumns();
            // At design time, sample data fills the panes. At runtime, this constructor leaves
            // everything empty.
            if (this.IsInDesignMode)
            {
                IsServiceType = true;
                this.GetDummyData();
                this.ServiceDetails = new VesselServiceRequestViewModel(
                    new VesselServiceRequest { ServiceName = "Cleaning Engine", ServiceDescription = "Cleaning Engine Desc" },
                    EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                this.OrderCertificateRequired = true;
                this.OrderCertificateReceived = true;
            }
        }

        #endregion

        private bool CanNavigateSpares(string vesselInventoryId)
        {
            // Navigation needs the order's vessel, because the spares screen is opened for that
            // vessel. The inventory id itself is not checked.
            return this.Parameter != null && !string.IsNullOrWhiteSpace(this.Parameter.VesselId);
        }

        private void NavigateSpares(string vesselInventoryId)
        {
            UserMenuItem selectedVessel = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Vessel,
                Identifier = this.Parameter.VesselId,
                DisplayText = this.Parameter.VesselName
            };
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(
                this.NavigationContext,
                selectedVessel,
                vesselInventoryId,
                null,
                null,
                true);
        }

        /// <summary>
        /// Determines whether this instance can remove selected items.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can remove selected items; otherwise, <c>false</c>.
        /// </returns>
        private bool CanRemoveSelectedItems()
        {
            // Removing is allowed only while the order is pending its last update and at least one
            // part or service line is selected and not already removed.
            return this._status.HasValue
                && this._status.Value == PurchaseOrderStatus.PendingForLastUpdate
                && this.Parts != null
                && (this.Parts.Any(x => x.IsSelected && !x.IsDeleted) || (this.Parts.ServiceList != null && this.Parts.ServiceList.Any(x => x.IsSelected && !x.IsDeleted)));
        }

        /// <summary>
        /// Removes the selected items.
        /// </summary>
        private void RemoveSelectedItems()
        {
            DialogParameters removeOrderLinesDialog = new DialogParameters
            {
                Content = "Are you sure you want to remove order lines?",
                CancelButtonContent = "No",
                Header = "Confirm",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    // Lines are only flagged as deleted here. Nothing is sent to the server until
                    // Save, and the counts shown exclude the flagged lines.
                    if (value == true && this.Parts != null)
                    {
                        if (this.Parts.Any(x => x.IsSelected))
                        {
                            List<string> selectedOrderLineIds =
                                this.Parts.Where(x => x.IsSelected).Select(x => x.OrderLineId).ToList();

                            foreach (string orderLineId in selectedOrderLineIds)
                            {
                                // The ids come from this same collection just above, so
                                // FirstOrDefault finds a match. If two lines share an OrderLineId,
                                // only the first one with that id is updated.
                                this.Parts.Where(x => x.OrderLineId == orderLineId).FirstOrDefault().IsDeleted = true;
                                this.Parts.Where(x => x.OrderLineId == orderLineId).FirstOrDefault().IsSelected = false;
                            }
                            this.OrderLineItemCount = this.Parts.Count(x => !x.IsDeleted);
                        }
                        if (this.Parts.ServiceList != null && this.Parts.ServiceList.Any(x => x.IsSelected))
                        {
                            List<string> selectedOrderLineIds =
                                this.Parts.ServiceList.Where(x => x.IsSelected)
                                    .Select(x => x.OrderLineId)
                                    .ToList();

                            foreach (string orderLineId in selectedOrderLineIds)
                            {
                                // Service lines keep their selection after being flagged.
                                // SaveDeletedOrderLines picks up service lines by IsSelected, not
                                // by IsDeleted.
                                this.Parts.ServiceList.Where(x => x.OrderLineId == orderLineId)
                                    .FirstOrDefault()
                                    .IsDeleted = true;
                            }
                            this.ServiceOrderLineItemCount = this.Parts.ServiceList.Count(x => !x.IsDeleted);
                        }
                        this.RaiseCommandChanges();
                    }
                }
            };

            this.VMService.DialogService.Confirm(removeOrderLinesDialog);
        }

        #region Development Data

        /// <summary>
        /// Gets the dummy data.
        /// </summary>
        private void GetDummyData()
        {
            this.IsStagePL = true;
            this._stage = PurchaseOrderStage.Requisition;
            this._status = PurchaseOrderStatus.PendingForLastUpdate;
            this._orderType = PurchaseOrderType.Normal;
            this.IsBeforePurchaseOrderStage = false;
            this.OrderLineItemCount = 3;
            this.ServiceOrderLineItemCount = 3;

            this.Parts = new OrderLineCollectionViewModel();
            this.ServiceComponentList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>();

            this.ServiceComponentList.Add(
                new GoodReceiptDetailResponseViewModel(
                    new GoodReceiptDetailResponse
                    {
                        ComponentName = "Main Engine",
                        ComponentClassCode = "Class code1",
                        ComponentMaker = "Maker 1",
                        ComponentPosition = "Postion 1",
                        ComponentId = "test",
                        ComponentModel = "Model 1",
                        ReceivedDate = new DateTime(2018, 12, 23),
                        ReceivedPort = "Blugeria",
                        Status = PurchaseOrderStatus.ReceivedByVessel,
                        WarrantyDate = DateTime.Now.AddYears(1)
                    },
                    this.NavigationContext,
                    false));

            this.ServiceComponentList.Add(
                new GoodReceiptDetailResponseViewModel(
                    new GoodReceiptDetailResponse
                    {
                        ComponentName = "Main Engine",
                        ComponentClassCode = "Class code2",
                        ComponentMaker = "Maker 2",
                        ComponentPosition = "Postion 2",
                        ComponentId = "test",
                        ComponentModel = "Model 2",
                        ReceivedDate = new DateTime(2019, 9, 3),
                        ReceivedPort = "Blugeria",
                        Status = PurchaseOrderStatus.ReceivedByVessel,
                        WarrantyDate = DateTime.Now.AddYears(1)
                    },
                    this.NavigationContext,
                    false));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Reading the property creates the remove command if it is missing. The other commands
            // are refreshed only once they exist.
            if (this.RemoveOrderLinesCommand != null)
            {
                this.RemoveOrderLinesCommand.RaiseCanExecuteChanged();
            }

            if (this._saveOrderLine != null)
            {
                this._saveOrderLine.RaiseCanExecuteChanged();
            }

            if (this._cancelCommand != null)
            {
                this._cancelCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the OrderLineItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OrderLineItem_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can save; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSave()
        {
            // && binds tighter than ||, so the first term is "order certificate can be set and is
            // ticked". Only eligible, ticked and dirty receipt rows enable Save. Cancel, by
            // contrast, accepts any dirty receipt row.
            return this.IsOrderCertificateReceiveEnable && this.OrderCertificateReceived || (this.Parts != null && this.Parts.Any(x => x.IsDirty))
                   || (this.Parts != null && this.Parts.ServiceList != null && this.Parts.ServiceList.Any(x => x.IsDirty))
                   ||
                   (this.PartList != null && this.PartList.Any(x => x.IsGoodsReceiptEnable && x.IsCertificateSelected && x.IsDirty));
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void Save()
        {
            // Once the order is past the purchase stage, Save only records certificate receipts.
            // Before that stage it writes edited or removed order lines.
            if (!this.IsBeforePurchaseOrderStage)
            {
                // The task is started without being awaited. Exceptions other than cancellation do
                // not reach this caller.
                Task saveTask = this.UpdateCertificateReceivedOrderLineDetail();
            }
            else
            {
                Task saveTask = this.SaveOrderLineDetail();
            }
        }

        /// <summary>
        /// Updates the certificate received order line detail.
        /// </summary>
        /// <returns></returns>
        private async Task UpdateCertificateReceivedOrderLineDetail()
        {
            CertificateReceivedRequest certificateUpdateRequest = new CertificateReceivedRequest();
            certificateUpdateRequest.PendingCertificateOrderLines = new List<PendingCertificateOrderLine>();
            // Only eligible rows that the user ticked are sent. A row that was unticked sends
            // nothing, so a certificate is never reset to false from this tab.
            if (this.PartList != null && this.PartList.Any(x => x.IsGoodsReceiptEnable && x.IsCertificateSelected))
            {
                certificateUpdateRequest.PendingCertificateOrderLines.AddRange(
                    this.PartList.Where(x => x.IsGoodsReceiptEnable && x.IsCertificateSelected)
                        .Select(
                            x => new PendingCertificateOrderLine
                            {
                                CertificateReceived = x.IsCertificateSelected,
                                CoyId = this._accountingCompanyId,
                                OrderLineId = x.OrderLineId,
                                OrderNo = this._orderNumber
                            }));
            }

            // Service component lines are added only when the order-level certificate is being
            // confirmed. Each one sends its own tick state and is tagged as a service line.
            if (this.IsOrderCertificateReceiveEnable && this.OrderCertificateReceived)
            {
                certificateUpdateRequest.OrderCertificateReceived = this.OrderCertificateReceived;
                certificateUpdateRequest.OrderType = PurchaseOrderType.Service;
                if (this.ServiceComponentList != null && this.ServiceComponentList.Any())
                {
                    certificateUpdateRequest.PendingCertificateOrderLines.AddRange(
                        this.ServiceComponentList.Select(
                            x => new PendingCertificateOrderLine
                            {
                                CertificateReceived = x.IsCertificateSelected,
                                CoyId = this._accountingCompanyId,
                                OrderLineId = x.OrderLineId,
                                OrderNo = this._orderNumber,
                                PurchaseOrderType = PurchaseOrderType.Service
                            }));
                }
            }

            // Any earlier request that is still running is cancelled before this one starts, so
            // only the latest response updates the screen.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            UpdateResponse<CertificateReceivedRequest> response = null;

            this.AddIsBusy();

            try
            {
                var request = new ReceiveCertificateForOrderLineRequest()
                {
                    Item = certificateUpdateRequest,
                    RefetchAfterSave = true,
                };

                response = await this.VMService.DataService.PurchasingDataserviceAPI.ReceiveCertificateForOrderLine(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null response means the call was cancelled or returned nothing. In that case the
            // dirty state stays and no message is sent.
            if (response != null)
            {
                this.ClearIsDirty();
                if (this.NavigationContext != null)
                {
                    this.NavigationContext.ClearIsDirty();
                }

                // The order number is broadcast under this token so other screens listening for it
                // can reload the order.
                Messenger.Default.Send(this._orderNumber, "Create Requisition");
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Order line(s) updated successfully.");
            }
        }

        /// <summary>
        /// Saves the deleted order lines.
        /// </summary>
        /// <returns></returns>
        private async Task SaveDeletedOrderLines()
        {
            // Deleted part lines are gathered first. On service orders, service lines that are
            // still selected are also marked deleted here and added to the batch.
            List<OrderLineDetail> orderLinesForDelete = this.Parts.Where(y => y.IsDeleted).Select(x => x.Entity).ToList();
            if (this._orderType == PurchaseOrderType.Service)
            {
                if (this.Parts.ServiceList != null && this.Parts.ServiceList.Any(x => x.IsSelected))
                {
                    this.Parts.ServiceList.Where(x => x.IsSelected).ToList().ForEach(x => x.IsDeleted = true);
                    orderLinesForDelete.AddRange(this.Parts.ServiceList.Where(x => x.IsSelected).Select(y => y.Entity).ToList());
                }
            }

            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            UpdateResponse<List<OrderLineDetail>> response = null;

            this.AddIsBusy();

            try
            {
                var request = new RemoveOrderLineItemsRequest()
                {
                    Items = orderLinesForDelete,
                    RefetchAfterSave = false,
                };

                response =
                    await this.VMService.DataService.PurchasingDataserviceAPI.RemoveOrderLineItems(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Order line(s) removed successfully.");
            }

            // Refresh runs even when the remove call failed or was cancelled. The grid then drops
            // the local deleted flags and shows the server state again.
            this.Refresh(this._parameter);
        }

        /// <summary>
        /// Saves the order line detail.
        /// </summary>
        private async Task SaveOrderLineDetail()
        {
            // Edited lines and deleted lines are never sent in the same save. If any line that is
            // not deleted is dirty, only the updates go out, and deletions wait for a later save
            // that finds no dirty lines.
            if (this.Parts.Any(y => !y.IsDeleted && y.IsDirty))
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                UpdateResponse<List<OrderLineDetail>> response = null;

                this.AddIsBusy();

                try
                {
                    var request = new UpdateOrderLinesDetailRequest()
                    {
                        Items = this.Parts.Where(y => !y.IsDeleted && y.IsDirty).Select(x => x.Entity).ToList(),
                        RefetchAfterSave = false,
                    };

                    response = await this.VMService.DataService.PurchasingDataserviceAPI.UpdateOrderLinesDetail(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (response != null)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Information, "Order line(s) updated successfully.");
                }

                this.Refresh(this._parameter);
            }
            else
            {
                Task deleteTask = this.SaveDeletedOrderLines();
            }
        }

        /// <summary>
        /// Determines whether this instance can cancel.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can cancel; otherwise, <c>false</c>.
        /// </returns>
        private bool CanCancel()
        {
            return this.IsOrderCertificateReceiveEnable && this.OrderCertificateReceived || (this.Parts != null && this.Parts.Any(x => x.IsDirty))
                   || (this.Parts != null && this.Parts.ServiceList != null && this.Parts.ServiceList.Any(x => x.IsDirty))
                   || (this.PartList != null && this.PartList.Any(x => x.IsDirty));
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        private void Cancel()
        {
            this.ClearIsDirty();
            if (this.NavigationContext != null)
            {
                this.NavigationContext.ClearIsDirty();
            }
            this.Refresh(this._parameter);
        }


        /// <summary>
        /// Resets the detail.
        /// </summary>
        private void ResetDetail()
        {
            this.ClearIsDirty();
            if (this.NavigationContext != null)
            {
                this.NavigationContext.ClearIsDirty();
            }

            this.ClearIsBusy();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Initialises the context menu.
        /// </summary>
        /// <returns></returns>
        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> contextItems = new List<MenuItem>();

            // The context menu is built lazily and cached. Stage and status are taken from the
            // moment it is first read, and a later refresh does not rebuild it.
            if (this._status.HasValue && this._status.Value == PurchaseOrderStatus.PendingForLastUpdate && this.IsBeforePurchaseOrderStage)
            {
                contextItems.Add(
                    new MenuItem
                    {
                        Label = "Remove",
                        Command = this.RemoveOrderLinesCommand,
                        Icon = new ResourceIcon("RemoveGeometry")
                    });
            }

            // DetailsView must exist before the menu is first read. Refresh creates it, and a null
            // first item is still added to the list.
            contextItems.Add(this.DetailsView.ShowDetailsMenu.ToList().FirstOrDefault());

            return contextItems;
        }

        /// <summary>
        /// Shows the detail section.
        /// </summary>
        private void ShowDetailSection()
        {
            // The details pane is only ever opened here, never closed. OnSelectedItemsChanged
            // handles hiding it.
            if (!this.DetailsView.IsVisible && this.Parts.Any(x => x.IsSelected && !x.IsDeleted))
            {
                this.DetailsView.IsVisible = true;
            }
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Shows the detail.
        /// </summary>
        private void ShowDetail()
        {
            if (this.Parts != null && this.Parts.Any())
            {
                // RefreshCompleted fires on every reload, so this handler is attached to rows
                // again each time. Rows from earlier loads are assumed to have been replaced.
                this.OrderLineItemCount = this.Parts.ItemsCount;
                this.Parts.ToList().ForEach(x => x.PropertyChanged += this.OrderLineItem_PropertyChanged);

                if (this.Parts != null && this.Parts.Any())
                {
                    this.Currency = this.Parts.FirstOrDefault().VesselCurrency;
                }

                // Rows without an entity are left out of the total. The currency is taken from the
                // first row, on the assumption that all rows share it.
                this.Total = this.Parts.Where(x => x.Entity != null).Sum(y => y.SubTotal);

                this.OnSelectedItemsChanged();
                this.RaisePropertyChanged(() => this.IsPartsGroupBoxVisible);
            }

            if (this.Parts != null && this.Parts.ServiceList != null && this.Parts.ServiceList.Any())
            {
                this.ServiceOrderLineItemCount = this.Parts.ServiceList.ItemsCount;
                this.RaisePropertyChanged(() => this.ServiceOrderLineItemCount);
            }
        }

        /// <summary>
        /// Sets the applicable certificate received.
        /// </summary>
        /// <param name="isAllCertificate">if set to <c>true</c> [is all certificate].</param>
        private void SetApplicableCertificateReceived(bool isAllCertificate)
        {
            // Select-all changes only eligible rows. Ineligible rows keep their tick state.
            if (this.PartList != null && this.PartList.Any(x => x.IsGoodsReceiptEnable))
            {
                this.PartList.Where(x => x.IsGoodsReceiptEnable).ToList().ForEach(x => x.IsCertificateSelected = isAllCertificate);
            }
        }

        /// <summary>
        /// Filters the part list.
        /// </summary>
        private void FilterPartList()
        {
            if (this.PartList == null)
            {
                this.PartList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>(this.NavigationContext);
            }

            // With no loaded parts, PartList keeps whatever it holds and only the count is
            // refreshed. When none of the three filters is set, the list is not changed.
            if (this._allParts != null && this._allParts.Any())
            {
                if (this.IsAllFilterSelected)
                {
                    this.PartList.Clear();
                    this.PartList.AddRange(this._allParts);
                }
                else if (this.IsReceivedFilterSelected)
                {
                    this.PartList.Clear();
                    // "Received" means only ReceivedByVessel. Partially received rows fall under
                    // "not received".
                    this.PartList.AddRange(this._allParts.Where(x => x.Status == PurchaseOrderStatus.ReceivedByVessel).ToList());
                }
                else if (this.IsNotReceivedFilterSelected)
                {
                    this.PartList.Clear();
                    this.PartList.AddRange(this._allParts.Where(x => x.Status != PurchaseOrderStatus.ReceivedByVessel).ToList());
                }
            }

            this.OrderLineItemCount = this.PartList != null ? this.PartList.ItemsCount : 0;
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Certificate Received Changed
        /// </summary>
        private void CerificateReceivedChanged()
        {
            // The backing field is written directly so that the setter's fan-out to every row does
            // not run while a single row is being ticked. Select-all becomes true only when at
            // least one row is eligible and all eligible rows are ticked. For example, 3 eligible
            // rows with 3 ticked gives true, and 0 eligible rows gives false.
            this._certificateReceivedSelectAll = this.PartList.Count(x => x.IsGoodsReceiptEnable) != 0
                                                 && this.PartList.Count(x => x.IsGoodsReceiptEnable) == this.PartList.Count(
                                                     x => x.IsGoodsReceiptEnable && x.IsCertificateSelected);
            this.RaisePropertyChanged(() => this.CertificateReceivedSelectAll);
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the part lists.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetPartLists(CancellationToken token)
        {
            List<GoodReceiptDetailResponse> data = null;
            GoodReceiptHeaderDetail goodReceiptHeaderDetail = null;
            GoodReceiptDetailRequest request = new GoodReceiptDetailRequest()
            {
                CoyId = this._accountingCompanyId,
                IsForSave = false,
                OrderNo = this._orderNumber,
                VesselId = this._vesselId
            };

            this.AddIsBusy();

            try
            {
                if (request != null)
                {
                    goodReceiptHeaderDetail = await this.VMService.DataService.PurchasingDataserviceAPI.GetGoodReceipt(request, token);
                    data = goodReceiptHeaderDetail != null ? goodReceiptHeaderDetail.GoodReceiptDetail : null;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (goodReceiptHeaderDetail != null && this._parameter != null)
            {
                this.OrderCertificateRequired = goodReceiptHeaderDetail.OrderCertificateRequired;
                // The order certificate counts as received when the server says so, or when the
                // whole order is already received by vessel. The server flag is nullable, so only
                // true counts.
                this.OrderCertificateReceived = goodReceiptHeaderDetail.OrderCertificateReceived == true
                                                || this._parameter.OrderStatus == PurchaseOrderStatus.ReceivedByVessel;
                // The order-level tick box is enabled only while a certificate is required and not
                // yet received. A null requirement counts as not required.
                this.IsOrderCertificateReceiveEnable = this.OrderCertificateRequired.GetValueOrDefault()
                                                       && !this.OrderCertificateReceived;
            }

            if (data != null && data.Any())
            {
                // The warranty date is kept only for partially received, received or cancelled
                // lines. Every other status has it cleared before the view models are built, so
                // those rows show no warranty.
                data.ForEach(
                    x =>
                        x.WarrantyDate =
                            x.Status == PurchaseOrderStatus.PartiallyPartReceived
                            || x.Status == PurchaseOrderStatus.ReceivedByVessel
                            || x.Status == PurchaseOrderStatus.Cancelled ? x.WarrantyDate : null);
                // Only lines partially received, with the certificate flag present and false, and
                // a nonzero ordered quantity can have their certificate marked here. A fully
                // received line, a line with a null certificate flag or a line with zero quantity
                // stays read-only.
                this._allParts = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>(
                    this.NavigationContext,
                    data.Select(
                        x =>
                            new GoodReceiptDetailResponseViewModel(x, false, this.NavigationContext)
                            {
                                IsGoodsReceiptEnable = x.Status == PurchaseOrderStatus.PartiallyPartReceived
                                                       && x.CertificateReceived.HasValue
                                                       && !x.CertificateReceived.Value && x.QuantityOrdered != 0,
                                OrderStatusColor = this.GetOrderColor(x.Status),
                                VesselId = this._vesselId
                            }).ToList());

                if (this.PartList == null)
                {
                    this.PartList =
                        new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>(
                            this.NavigationContext);
                }

                this.PartList.Clear();
                if (this._allParts != null && this._allParts.Any())
                {
                    // Each eligible tick change recomputes select-all. Cleanup detaches these
                    // handlers from _allParts.
                    this._allParts.ToList().ForEach(x => x.SelectionChanged += this.CerificateReceivedChanged);

                    this.PartList.AddRange(this._allParts);
                }

                if (this._orderType == PurchaseOrderType.Service)
                {
                    this.ServiceComponentList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>(
                        this.NavigationContext,
                        data.Where(x => x.Unit == "serv").Select(
                            x =>
                                new GoodReceiptDetailResponseViewModel(x, true, this.NavigationContext)
                                {
                                    IsGoodsReceiptEnable = x.Status == PurchaseOrderStatus.PartiallyPartReceived
                                                           && x.CertificateReceived.HasValue
                                                           && !x.CertificateReceived.Value && x.QuantityOrdered != 0,
                                    OrderStatusColor = this.GetOrderColor(x.Status),
                                    IsComponentSelectable = x.ComponentId != this._componentId,
                                    VesselId = this._vesselId
                                }).ToList());
                }

                this.OrderLineItemCount = this.PartList != null ? this.PartList.ItemsCount : 0;

                // On non-service orders, the first part is selected automatically, which sends its
                // detail message. The details pane opens only on the first load that has a
                // selection.
                if (this._orderType != PurchaseOrderType.Service)
                {
                    this.SelectedPart = this.PartList.FirstOrDefault();
                }

                if (this.DetailsView != null && this.SelectedPart != null && _isInitialLoad)
                {
                    this.DetailsView.IsVisible = true;
                    _isInitialLoad = false;
                }
            }

            // This is computed the same way as in CerificateReceivedChanged, but it also guards a
            // null PartList. It writes the field so that the property setter does not run
            // SetApplicableCertificateReceived and overwrite the rows' ticks.
            this._certificateReceivedSelectAll = this.PartList != null
                                          && this.PartList.Count(x => x.IsGoodsReceiptEnable) != 0
                                          && this.PartList.Count(x => x.IsGoodsReceiptEnable) == this.PartList.Count(
                                              x => x.IsGoodsReceiptEnable && x.IsCertificateSelected);
            this.RaisePropertyChanged(() => this.CertificateReceivedSelectAll);

            this.RaiseCommandChanges();
            this.RaisePropertyChanged(() => this.IsPartsGroupBoxVisible);
        }

        /// <summary>
        /// Called when [selected items changed].
        /// </summary>
        private void OnSelectedItemsChanged()
        {
            if (this.DetailsView != null)
            {
                // Details are shown only for exactly one selected line. Zero or several selected
                // lines hide and disable the pane.
                if (this.Parts.SelectedItemCount == 1)
                {
                    this.DetailsView.IsVisible = true;
                    this.DetailsView.IsEnabled = true;
                }
                else
                {
                    this.DetailsView.IsVisible = false;
                    this.DetailsView.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Gets the color of the order.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <returns></returns>
        private KPI GetOrderColor(PurchaseOrderStatus? status)
        {
            // Partially received shows gold, received by vessel red and cancelled grey. Any other
            // status, including null, shows green.
            switch (status)
            {
                case PurchaseOrderStatus.PartiallyPartReceived:
                    return KPI.Gold;

                case PurchaseOrderStatus.ReceivedByVessel:
                    return KPI.Red;

                case PurchaseOrderStatus.Cancelled:
                    return KPI.Grey;
                default:
                    return KPI.Green;
            }
        }

        /// <summary>
        /// Sets the selected columns number.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (this.AdditionalColumns != null)
            {
                this.AdditionalColumns.SelectedItemCount = this.AdditionalColumns.Where(x => x.IsSelected).Count();
                foreach (var additionalColumnItem in this.AdditionalColumns.ToList())
                {
                    // The identifiers match the ones created in InitialiseAdditionalColumns. Any
                    // other identifier only counts toward the selected total.
                    switch (additionalColumnItem.Entity.Identifier)
                    {
                        case "Plate/Sheet No.":
                            this.IsPlatesheetNoVisible = additionalColumnItem.IsSelected;
                            break;
                        case "Drawing Position":
                            this.IsDrawingPositionVisible = additionalColumnItem.IsSelected;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Initialises the additional columns.
        /// </summary>
        private void InitialiseAdditionalColumns()
        {
            // This runs from both constructors. The guard keeps the column choices from being
            // rebuilt if it is ever called again.
            if (this._additionalColumns == null)
            {
                List<Lookup> dataSource = new List<Lookup>()
                {
                    new Lookup
                    {
                        Description = "Plate/Sheet No.",
                        Identifier = "Plate/Sheet No."
                    },
                    new Lookup
                    {
                        Description = "Drawing Position",
                        Identifier = "Drawing Position"
                    }
                };

                this.AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(this.NavigationContext, dataSource.Select(c => new MultiSelectDropdownItemViewModel<Lookup>() { Entity = c }));
            }
        }

        private string _marketPlaceItemMappedText;

        #endregion
        ///<inheritdoc/>
        public override void Refresh(ViewOrderParamters parameter)
        {
            // Dirty and busy state are cleared before anything reloads, so leftover edits cannot
            // enable Save or Cancel on the new data.
            this.ResetDetail();
            // The field is set directly rather than through IsAllFilterSelected, so FilterPartList
            // does not run against the old _allParts. The filter is reapplied when the new parts
            // arrive.
            this._isAllFilterSelected = true;
            this.RaisePropertyChanged(() => this.IsAllFilterSelected);
            

            this._parameter = parameter;
            if (this._parameter != null)
            {
                this._stage = this._parameter.OrderStage;
                // RequestedQuote, Requisition and SelectSupplier always use the editable
                // order-line grid. Later stages use it too, unless the order is partially received
                // or received by vessel. In that case the goods-receipt list is loaded instead.
                // With no stage, the previous value of IsBeforePurchaseOrderStage is kept.
                if (this._stage.HasValue)
                {
                    // For 'Pending for Quote', 'Pending for PR' or 'Pending for Select Supplier' 
                    if (this._stage.Value == PurchaseOrderStage.RequestedQuote || this._stage.Value == PurchaseOrderStage.Requisition || this._stage.Value == PurchaseOrderStage.SelectSupplier)
                        this.IsBeforePurchaseOrderStage = true;
                    else
                    {
                        if (this._parameter.OrderStatus == PurchaseOrderStatus.PartiallyPartReceived || this._parameter.OrderStatus == PurchaseOrderStatus.ReceivedByVessel)
                        {
                            this.IsBeforePurchaseOrderStage = false;
                        }
                        else
                        {
                            this.IsBeforePurchaseOrderStage = true;
                        }
                    }
                }
                if (this._parameter.MarketPlaceTexts != null && this._parameter.MarketPlaceTexts.Any())
                {
                    // The inventory market place text is the entry whose key matches the Inventory
                    // enum value. If there is no such entry, the previous text is kept.
                    var x = this._parameter.MarketPlaceTexts.FirstOrDefault(c => c.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.Inventory));
                    if (x != null)
                    {
                        this._marketPlaceItemMappedText = x.VlkDescription;
                        RaisePropertyChanged(() => this.MarketPlaceItemMappedText);
                    }
                }
                // OrderStatus is assumed to be set whenever a parameter is given. The next lines
                // read _status.Value without a HasValue check.
                this._status = this._parameter.OrderStatus;
                this.IsStagePL = this._status.Value == PurchaseOrderStatus.PendingForLastUpdate;
                this.IsButtonVisible = this._status.Value == PurchaseOrderStatus.PendingForLastUpdate;
                // Save and Cancel are shown while the order waits for its last update and also
                // while it is partially received. In the partially received case, certificates can
                // still be marked.
                this.IsSaveCancelVisible = this._status.Value == PurchaseOrderStatus.PendingForLastUpdate
                                           || this._status.Value == PurchaseOrderStatus.PartiallyPartReceived;
                this.IsConsumable = this._parameter.OrderType == PurchaseOrderType.Invoice;
               
                this.RaisePropertyChanged(() => this.IsPurchaseOrderStage);
                this.RaisePropertyChanged(() => this.IsEnquiredVisible);
            }

            // The collection and its handlers are created once per instance. Later refreshes reuse
            // it, so the handlers are not attached twice.
            if (this.Parts == null)
            {
                this.Parts = new OrderLineCollectionViewModel(this.NavigationContext);
                this.Parts.SelectedItemsChanged += this.OnSelectedItemsChanged;
                this.Parts.SelectedItemChanged += this.ShowDetailSection;
                this.Parts.RefreshCompleted += this.ShowDetail;
            }

            if (this.DetailsView == null)
            {
                // The details view captures the vessel, company and order identifiers given at
                // construction. It is built only once.
                this.DetailsView = new OrderedPartDetailsViewModel(this.NavigationContext, false, this._vesselId, this._accountingCompanyId, this._orderNumber);
            }

            //Refresh data
            if (this.IsBeforePurchaseOrderStage)
            {
                this.CleanupSpareParts();
                this.Parts.Status = this._status;
                this.Parts.VesselId = this._vesselId;
                this.Parts.OrderType = this._parameter.OrderType;
                this.Parts.ComponentId = this._componentId;
                this.Parts.SystemAreaId = this._systemAreaId;
                this.Parts.AccountingCompanyId = this._parameter.AccountingCompanyId;
                this.Parts.OrderNumber = this._parameter.OrderNumber;
                this.Parts.Refresh();
            }
            else
            {
                // CleanupParts removes the Parts event handlers, but Parts itself is not reset to
                // null. A later refresh that goes back to the before-purchase path reuses it with
                // no handlers attached.
                this.CleanupParts();
                // The load is started without being awaited. Results arrive later, and Refresh
                // returns before PartList is filled.
                Task partListTask = this.GetPartLists(this.GetCurrentCancellationToken());
            }

            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanups the parts.
        /// </summary>
        private void CleanupParts()
        {
            if (this.Parts != null)
            {
                this.Parts.SelectedItemsChanged -= this.OnSelectedItemsChanged;
                this.Parts.SelectedItemChanged -= this.ShowDetailSection;
                this.Parts.RefreshCompleted -= this.ShowDetail;
                this.Parts.Cleanup();
            }
        }

        /// <summary>
        /// Cleanups the spare parts.
        /// </summary>
        private void CleanupSpareParts()
        {
            if (this.PartList != null)
            {
                this.PartList.Cleanup();
            }
        }

        /// <summary>
        /// Cleanup Method
        /// </summary>
        public override void Cleanup()
        {
            if (this.ServiceComponentList != null)
            {
                this.ServiceComponentList.Cleanup();
                this.ServiceComponentList = null;
            }

            if (this.DetailsView != null)
            {
                this.DetailsView.Cleanup();
                this.DetailsView = null;
            }

            if (this.Parts != null)
            {
                this.CleanupParts();
                this.Parts = null;
            }

            if (this.PartList != null)
            {
                this.CleanupSpareParts();
                this.PartList = null;
            }

            if (this._allParts != null)
            {
                this._allParts.ToList().ForEach(x => x.SelectionChanged -= this.CerificateReceivedChanged);
                this._allParts.Cleanup();
                this._allParts = null;
            }

            // Clearing SelectedPart goes through its setter, so an empty detail message is still
            // sent during cleanup.
            if (this.SelectedPart != null)
            {
                this.SelectedPart.Cleanup();
                this.SelectedPart = null;
            }

            if (this._removeOrderLinesCommand != null)
            {
                this._removeOrderLinesCommand = null;
            }

            if (this._saveOrderLine != null)
            {
                this._saveOrderLine = null;
            }

            if (this._cancelCommand != null)
            {
                this._cancelCommand = null;
            }

            if (this._contextMenu != null)
            {
                this._contextMenu.Clear();
                this._contextMenu = null;
            }

            // Stage and status are cleared so that any later read of the visibility properties
            // sees no order.
            if (this._stage.HasValue)
            {
                this._stage = null;
            }

            if (this._status.HasValue)
            {
                this._status = null;
            }

            if (this._additionalColumns != null)
            {
                this._additionalColumns.Cleanup();
                this._additionalColumns = null;
            }

            this._additionalColumnCheckUnchecked = null;
            this._removeOrderLinesCommand = null;
            this._saveOrderLine = null;
            this._cancelCommand = null;
            this._navigateSparesCommand = null;
            base.Cleanup();
        }
    }
}
