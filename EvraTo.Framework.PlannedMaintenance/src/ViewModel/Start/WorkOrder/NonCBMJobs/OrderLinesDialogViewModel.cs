using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.NonCBMJobs;

/// <summary>
///     Class OrderLinesDialogViewModel.
/// </summary>
/// <seealso cref="BaseNavigationViewModel" />
public class OrderLinesDialogViewModel : BaseNavigationViewModel
{
    #region Variables

    private string _vesselId;

    private string _vesselName;

    private string _workOrderId;

    private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> _allParts;

    private string _accountingCompanyId;

    private string _orderNumber;

    private string _componentId;

    private PurchaseOrderStatus? _status;

    private PurchaseOrderType _orderType;

    private VesselServiceRequestViewModel _serviceDetails;

    private bool _isServiceType;

    private bool _isConsumable;

    private bool _isAllFilterSelected;

    private bool _isReceivedFilterSelected;

    private bool _isNotReceivedFilterSelected;

    private bool _isBeforePurchaseOrderStage = true;

    private bool _isStagePL;

    private GoodReceiptDetailResponseViewModel _selectedPart;

    private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> _partList;

    private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> _serviceComponentList;

    private OrderLineCollectionViewModel _parts;

    private string _currency;

    private int _orderLineItemCount;

    private int _serviceOrderLineItemCount;

    private decimal? _total;

    private bool _isButtonVisible;

    private bool? _orderCertificateRequired;

    private bool _orderCertificateReceived;

    private bool _isOrderCertificateReceiveEnable;

    private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;

    private bool _isDrawingPositionVisible;

    private bool _isPlatesheetNoVisible;

    #endregion

    #region Properties - Service Details

    /// <summary>
    ///     Gets or sets the service details.
    /// </summary>
    /// <value>The service details.</value>
    public VesselServiceRequestViewModel ServiceDetails
    {
        get => _serviceDetails;
        set => Set(() => ServiceDetails, ref _serviceDetails, value);
    }

    /// <summary>
    ///     Gets or sets the boolean value for checking serive page.
    /// </summary>
    public bool IsServiceType
    {
        get => _isServiceType;
        set => Set(() => IsServiceType, ref _isServiceType, value);
    }

    /// <summary>
    ///     Gets or sets the boolean value for checking consumable page.
    /// </summary>
    public bool IsConsumable
    {
        get => _isConsumable;
        set => Set(() => IsConsumable, ref _isConsumable, value);
    }
    
    /// <summary>
    ///     Gets or sets a value indicating whether this instance is all filter selected.
    /// </summary>
    /// <value><c>true</c> if this instance is all filter selected; otherwise, <c>false</c>.</value>
    public bool IsAllFilterSelected
    {
        get => _isAllFilterSelected;
        set
        {
            if (Set(() => IsAllFilterSelected, ref _isAllFilterSelected, value))
            {
                FilterPartList();
            }
        }
    }

    /// <summary>
    ///     Gets or sets a value indicating whether this instance is received filter selected.
    /// </summary>
    /// <value><c>true</c> if this instance is received filter selected; otherwise, <c>false</c>.</value>
    public bool IsReceivedFilterSelected
    {
        get => _isReceivedFilterSelected;
        set
        {
            if (Set(() => IsReceivedFilterSelected, ref _isReceivedFilterSelected, value))
            {
                FilterPartList();
            }
        }
    }

    /// <summary>
    ///     Gets or sets a value indicating whether this instance is not received filter selected.
    /// </summary>
    /// <value><c>true</c> if this instance is not received filter selected; otherwise, <c>false</c>.</value>
    public bool IsNotReceivedFilterSelected
    {
        get => _isNotReceivedFilterSelected;
        set
        {
            if (Set(() => IsNotReceivedFilterSelected, ref _isNotReceivedFilterSelected, value))
            {
                FilterPartList();
            }
        }
    }

    /// <summary>
    ///     Gets or sets if the spare is Before PL Stage or after
    /// </summary>
    public bool IsStagePL
    {
        get => _isStagePL;
        set => Set(() => IsStagePL, ref _isStagePL, value);
    }

    /// <summary>
    ///     Gets or sets the selected part.
    /// </summary>
    /// <value>The selected part.</value>
    public GoodReceiptDetailResponseViewModel SelectedPart
    {
        get => _selectedPart;
        set
        {
            if (Set(() => SelectedPart, ref _selectedPart, value))
            {
                // Every change of selection is broadcast. A null part, or a part without an
                // Entity, sends an empty detail view model. The message carries the navigation
                // context ID, or an empty string when there is no context.
                Messenger.Default.Send(new SelectionMessage<OrderLineDetailViewModel>(
                SelectedPart is not null && SelectedPart.Entity is not null
                    ? new OrderLineDetailViewModel(
                        new OrderLineDetail
                        {
                            VesselInventoryId = SelectedPart.VivId,
                            ComponentId = SelectedPart.Entity.ComponentId,
                            MakerReference = SelectedPart.MakerRefNo,
                            OrderLineId = SelectedPart.OrderLineId
                        }, NavigationContext)
                    : new OrderLineDetailViewModel(NavigationContext),
                NavigationContext != null
                    ? NavigationContext.ID
                    : ""));                 
            }
        }
    }

    #endregion

    /// <summary>
    ///     Gets or sets if the spare is Before or after PO Stage. False value is After Po Stage
    /// </summary>
    public bool IsBeforePurchaseOrderStage
    {
        get => _isBeforePurchaseOrderStage;
        set => Set(() => IsBeforePurchaseOrderStage, ref _isBeforePurchaseOrderStage, value);
    }

    public SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> PartList
    {
        get => _partList;
        set => Set(() => PartList, ref _partList, value);
    }

    /// <summary>
    ///     Gets or sets the list Service Component.
    /// </summary>
    /// <value>The list Service Component.</value>
    public SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel> ServiceComponentList
    {
        get => _serviceComponentList;
        set => Set(() => ServiceComponentList, ref _serviceComponentList, value);
    }

    /// <summary>
    ///     Gets or sets the order line parts.
    /// </summary>
    /// <value>The order line parts.</value>
    public OrderLineCollectionViewModel Parts
    {
        get => _parts;
        set => Set(() => Parts, ref _parts, value);
    }

    /// <summary>
    ///     Gets or sets the currency.
    /// </summary>
    /// <value>The currency.</value>
    public string Currency
    {
        get => _currency;
        set => Set(() => Currency, ref _currency, value);
    }

    /// <summary>
    ///     Gets the is PO stage flag; always true.
    /// </summary>
    public bool IsPurchaseOrderStage => true;

    /// <summary>
    ///     Gets the is Enquired Visible flag; always true.
    /// </summary>
    public bool IsEnquiredVisible => true;

    /// <summary>
    ///     Gets or sets the order line item count.
    /// </summary>
    /// <value>The order line item count.</value>
    public int OrderLineItemCount
    {
        get => _orderLineItemCount;
        set => Set(() => OrderLineItemCount, ref _orderLineItemCount, value);
    }

    /// <summary>
    ///     Gets or sets the service order line item count.
    /// </summary>
    /// <value>The service order line item count.</value>
    public int ServiceOrderLineItemCount
    {
        get => _serviceOrderLineItemCount;
        set => Set(() => ServiceOrderLineItemCount, ref _serviceOrderLineItemCount, value);
    }

    /// <summary>
    ///     Gets or sets the total of the Department Vendor that will be pass per dialog window.
    /// </summary>
    /// <value>The total.</value>
    public decimal? Total
    {
        get => _total;
        set => Set(() => Total, ref _total, value);
    }

    public bool IsButtonVisible
    {
        get => _isButtonVisible;
        set => Set(() => IsButtonVisible, ref _isButtonVisible, value);
    }

    /// <summary>
    ///     Gets a value indicating whether this instance is Parts grid box visible.
    /// </summary>
    /// <value><c>true</c> if this instance is parts grid box visible; otherwise, <c>false</c>.</value>
    public bool IsPartsGroupBoxVisible => (Parts != null && Parts.Any()) || (PartList != null && PartList.Any());

    /// <summary>
    ///     Gets or sets the order certificate required flag.
    /// </summary>
    /// <value>The order certificate required flag.</value>
    public bool? OrderCertificateRequired
    {
        get => _orderCertificateRequired;
        set => Set(() => OrderCertificateRequired, ref _orderCertificateRequired, value);
    }

    /// <summary>
    ///     Gets or sets the order certificate received flag.
    /// </summary>
    /// <value>The order certificate received flag.</value>
    public bool OrderCertificateReceived
    {
        get => _orderCertificateReceived;
        set => Set(() => OrderCertificateReceived, ref _orderCertificateReceived, value);
    }

    /// <summary>
    ///     Gets or sets whether the Order Certificate Received checkbox will be enable or not.
    /// </summary>
    /// <value>The value whether the Check box will enable or not.</value>
    public bool IsOrderCertificateReceiveEnable
    {
        get => _isOrderCertificateReceiveEnable;
        set => Set(() => IsOrderCertificateReceiveEnable, ref _isOrderCertificateReceiveEnable, value);
    }

    /// <summary>
    ///     Gets if status is received by vessel.
    /// </summary>
    /// <value>The received by vessel flag.</value>
    public bool IsReceivedByVesselStatus => _status == PurchaseOrderStatus.ReceivedByVessel;

    /// <summary>
    ///     Gets or sets the list of the Additional Column
    /// </summary>
    /// <value>The additional Column list</value>
    public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
    {
        get => _additionalColumns;
        set => Set(() => AdditionalColumns, ref _additionalColumns, value);
    }

    /// <summary>
    ///     Gets or sets if the Drawing Position is visible
    /// </summary>
    /// <value>The display</value>
    public bool IsDrawingPositionVisible
    {
        get => _isDrawingPositionVisible;
        set => Set(() => IsDrawingPositionVisible, ref _isDrawingPositionVisible, value);
    }

    /// <summary>
    ///     Gets or sets if the Plate/Sheet No. is visible
    /// </summary>
    /// <value>The display</value>
    public bool IsPlatesheetNoVisible
    {
        get => _isPlatesheetNoVisible;
        set => Set(() => IsPlatesheetNoVisible, ref _isPlatesheetNoVisible, value);
    }

    #region Commands

    private RelayCommand<string> _navigateSparesCommand;

    /// <summary>
    /// Created lazily and kept until Cleanup clears the field. The command parameter is the vessel
    /// inventory id passed to spare-part editing.
    /// </summary>
    public RelayCommand<string> NavigateSparesCommand => _navigateSparesCommand ?? (_navigateSparesCommand = new RelayCommand<string>(NavigateSpares, CanNavigateSpares));

    private RelayCommand _additionalColumnCheckUnchecked;

    /// <summary>
    ///     Gets the Additional Column Check Unchecked command.
    /// </summary>
    /// <value>The Additional Column Check Unchecked command.</value>
    public RelayCommand AdditionalColumnCheckUnchecked => _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));

    #endregion

    #region Construction

    /// <summary>
    ///     Initializes a new instance of the <see cref="OrderLinesDialogViewModel" /> class.
    /// </summary>
    public OrderLinesDialogViewModel() : base("Order Lines", "Order Lines", null)
    {
    }

    #endregion

    #region Overrides

    /// <summary>
    ///     Initialises this view model instance with required values upon first initialisation.
    /// </summary>
    protected override void Initialise()
    {
        base.Initialise();
    }

    /// <summary>
    /// This method will be run whenenver a module is switched to.
    /// </summary>
    /// <param name="parameter">Navigation parameter</param>
    /// <returns></returns>
    public override async Task RefreshAsync(object parameter)
    {
        this.ExtractParameters(parameter);
        this.ResetDetail();
        // Writes the backing field so the IsAllFilterSelected setter does not run FilterPartList
        // before the new lines are loaded. The change is then raised by hand so the view's filter
        // state matches.
        _isAllFilterSelected = true;
        RaisePropertyChanged(() => IsAllFilterSelected);
        // Only IssuedToVendor and ReceivedByVessel switch the dialog to goods-receipt lines. Any
        // other status keeps the current value, and the field starts as true.
        if (_status == PurchaseOrderStatus.IssuedToVendor || _status == PurchaseOrderStatus.ReceivedByVessel)
            IsBeforePurchaseOrderStage = false;
        // Both flags mirror PLStage, so the buttons are visible exactly when the order is in the
        // PL stage.
        IsStagePL = _status.Value == PurchaseOrderStatus.PLStage;
        IsButtonVisible = _status.Value == PurchaseOrderStatus.PLStage;
        IsConsumable = _orderType == PurchaseOrderType.Consumable;
        RaisePropertyChanged(() => IsPurchaseOrderStage);
        RaisePropertyChanged(() => IsEnquiredVisible);
        InitialiseAdditionalColumns();
        // Service details load before the parts. Each await runs to completion before the next
        // starts, and both use the current cancellation token.
        await this.InitialiseService();
        await this.InitialiseParts();
    }

    #endregion

    #region Initialisation

    private async Task InitialiseService()
    {
        IsServiceType = _orderType == PurchaseOrderType.Service;
        if (IsServiceType)
        {
            await this.GetServiceDetails(GetCurrentCancellationToken());
        }
    }

    private async Task InitialiseParts()
    {
        // The collection and its RefreshCompleted subscription are created once and reused on
        // later refreshes. CleanupParts removes the handler, so the two must stay paired.
        if (Parts is null)
        {
            Parts = new OrderLineCollectionViewModel(NavigationContext);
            Parts.RefreshCompleted += this.ShowDetail;
        }

        // Before the purchase-order stage, lines come from Parts and its own refresh. ShowDetail
        // picks up the totals when that refresh completes. Afterwards, lines come from the
        // goods-receipt call into _allParts and PartList.
        if (IsBeforePurchaseOrderStage)
        {
            // Clean up the spare parts first.
            this.CleanupSpareParts();
            // All five values must be set before Refresh, because the collection reads them when
            // it loads.
            Parts.Status = _status;
            Parts.VesselId = _vesselId;
            Parts.OrderType = _orderType;
            Parts.AccountingCompanyId = _accountingCompanyId;
            Parts.OrderNumber = _orderNumber;
            Parts.Refresh();
        }
        else
        {
            // Clean up the parts first.
            this.CleanupParts();
            await this.GetPartLists(GetCurrentCancellationToken());
        }
    }

    /// <summary>
    /// Retrieves the service details
    /// </summary>
    /// <param name="cancelToken">Cancellation token.</param>
    /// <returns>Task.</returns>
    private async Task GetServiceDetails(CancellationToken cancelToken)
    {
        VesselServiceRequest serviceDetails = null;
        // Without both a company id and an order number, no request is made and ServiceDetails
        // keeps its previous value.
        if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
        {
            AddIsBusy();
            try
            {
                var request = new GetServiceDetailByCoyIdOrderNoRequest
                {
                    CoyId = _accountingCompanyId,
                    OrderNo = _orderNumber,
                    ComponentId = _componentId,
                };
                serviceDetails = await VMService.DataService.PurchasingDataserviceAPI.GetServiceDetailByCoyIdOrderNo(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Existing details are replaced only when the service returns something; a null result
            // leaves the old ones in place.
            if (serviceDetails is not null)
            {
                ServiceDetails = new VesselServiceRequestViewModel(serviceDetails, NavigationContext);
            }
        }
    }

    #endregion

    #region Utility

    private void ExtractParameters(object parameter)
    {
        // Parameters of any other type are ignored, and the fields keep the values from the
        // previous navigation.
        if ((parameter is PMSNavigationParameter) == true)
        {
            PMSNavigationParameter _pmsNavigationParameter = parameter as PMSNavigationParameter;

            if (_pmsNavigationParameter is not null)
            {
                _vesselId = _pmsNavigationParameter.VesselId;
                _workOrderId = _pmsNavigationParameter.WorkOrderId;
                // The order status arrives in another type and is cast to the nullable
                // purchase-order status used by all status checks here.
                _status = _pmsNavigationParameter.OrderStatus;
                _orderType = _pmsNavigationParameter.OrderType.Value;
                _orderNumber = _pmsNavigationParameter.OrderNumber;
                _accountingCompanyId = _pmsNavigationParameter.AccountingCompanyId;
            }
        }
    }

    /// <summary>
    /// Only the vessel id decides whether navigation is possible; the inventory id argument is not
    /// checked.
    /// </summary>
    private bool CanNavigateSpares(string vesselInventoryId)
    {
        return !string.IsNullOrWhiteSpace(_vesselId);
    }

    private void NavigateSpares(string vesselInventoryId)
    {
        var vessel = new UserMenuItem
        {
            UserMenuItemType = UserMenuItemType.Vessel,
            Identifier = _vesselId,
            DisplayText = _vesselName
        };

        // The vessel is passed as a menu item built from the stored id and name, and the inventory
        // id comes from the command parameter.
        VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, vessel, vesselInventoryId, null, null, true);
    }

    /// <summary>
    /// Dirty flags are cleared on both this view model and its navigation context, and any leftover
    /// busy count is cleared, so each refresh starts clean.
    /// </summary>
    private void ResetDetail()
    {
        this.ClearIsDirty();

        if (NavigationContext is not null)
        {
            NavigationContext.ClearIsDirty();
        }

        this.ClearIsBusy();
    }

    /// <summary>
    /// Handler for Parts.RefreshCompleted. The counts, currency and total are only touched when the
    /// refresh returned lines, so an empty result keeps the previous values.
    /// </summary>
    private void ShowDetail()
    {
        if (Parts is not null && Parts.Any())
        {

            OrderLineItemCount = Parts.ItemsCount;
            if (Parts is not null && Parts.Any())
            {
                // The currency is taken from the first line, which assumes all lines share one
                // vessel currency.
                Currency = Parts.FirstOrDefault().VesselCurrency;
            }

            // Only lines with an Entity count toward the total. For example, sub-totals of 10.50
            // and 4.50 plus one line without an Entity give 15.00.
            Total = Parts.Where(x => x.Entity != null).Sum(y => y.SubTotal);

            // After ItemCount is set
            RaisePropertyChanged(() => IsPartsGroupBoxVisible);
        }

        if (Parts is not null && Parts.ServiceList is not null && Parts.ServiceList.Any())
        {
            // The service line count is raised again explicitly after being set.
            ServiceOrderLineItemCount = Parts.ServiceList.ItemsCount;
            RaisePropertyChanged(() => ServiceOrderLineItemCount);
        }
    }

    /// <summary>
    /// The filters are checked in a fixed order, All before Received before NotReceived, so only
    /// the first selected one applies. With none selected, or with no loaded lines, PartList keeps
    /// its current contents; only the count is refreshed.
    /// </summary>
    private void FilterPartList()
    {

        if (PartList is null)
        {
            // Created on demand, because a filter setter can fire before any lines have been
            // loaded.
            PartList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>(NavigationContext);
        }

        if (_allParts is not null && _allParts.Any())
        {

            if (IsAllFilterSelected)
            {
                PartList.Clear();
                PartList.AddRange(_allParts);
            }
            else if (IsReceivedFilterSelected)
            {
                PartList.Clear();
                // Received means status ReceivedByVessel. Every other line, including one with no
                // status, counts as not received.
                PartList.AddRange(_allParts.Where(x => x.Status == PurchaseOrderStatus.ReceivedByVessel).ToList());
            }
            else if (IsNotReceivedFilterSelected)
            {
                PartList.Clear();
                PartList.AddRange(_allParts.Where(x => x.Status != PurchaseOrderStatus.ReceivedByVessel).ToList());
            }

        }

        // Updated even when the list was not refilled, so the count always matches what PartList
        // holds.
        OrderLineItemCount = PartList is not null ? PartList.ItemsCount : 0;

    }

    /// <summary>
    /// Retrieves the part lists.
    /// </summary>
    /// <param name="token">Cancellation token.</param>
    /// <returns>Task.</returns>
    private async Task GetPartLists(CancellationToken token)
    {
        List<GoodReceiptDetailResponse> data = null;
        GoodReceiptHeaderDetail goodReceiptDataset = null;

        GoodReceiptDetailRequest request = new GoodReceiptDetailRequest
        {
            CoyId = _accountingCompanyId,
            IsForSave = false,
            OrderNo = _orderNumber,
            VesselId = _vesselId
        };

        this.AddIsBusy();
        try
        {
            // The request is always built just above, so this check always passes.
            if (request is not null)
            {
                goodReceiptDataset = await VMService.DataService.PurchasingDataserviceAPI.GetGoodReceipt(request, token);
                data = goodReceiptDataset?.GoodReceiptDetail;
            }
        }
        catch (OperationCanceledException)
        {
            // Don't do anything except unmark business.
        }
        finally
        {
            this.RemoveIsBusy();
        }

        if (goodReceiptDataset is not null)
        {
            OrderCertificateRequired = goodReceiptDataset.OrderCertificateRequired;
            // An order received by the vessel counts as certificate-received even if the service
            // reports false or null.
            OrderCertificateReceived = goodReceiptDataset.OrderCertificateReceived == true || _status == PurchaseOrderStatus.ReceivedByVessel;
            // The checkbox is editable only when a certificate is required and not yet received.
            // For example, required true and received false enables it, while required null
            // disables it.
            IsOrderCertificateReceiveEnable = OrderCertificateRequired == true && OrderCertificateReceived == false;
        }

        if (data is not null && data.Any())
        {
            // The warranty date is kept only for IssuedToVendor, ReceivedByVessel and
            // WarrantyClaimed lines and cleared for every other status. This mutates the response
            // objects before they are wrapped.
            data.ForEach(x =>
            {
                x.WarrantyDate = x.Status == PurchaseOrderStatus.IssuedToVendor || x.Status == PurchaseOrderStatus.ReceivedByVessel ||
                                   x.Status == PurchaseOrderStatus.WarrantyClaimed ? x.WarrantyDate : null;
            });

            _allParts = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>(NavigationContext, data
                .Select(x => new GoodReceiptDetailResponseViewModel(x, false, NavigationContext)
                {
                    IsGoodsReceiptEnable = x.Status == PurchaseOrderStatus.IssuedToVendor &&
                                           x.CertificateReceived.HasValue &&
                                           !x.CertificateReceived.Value &&
                                           (x.QuantityOrdered != 0),
                    OrderStatusColor = GetOrderColor(x.Status),
                    VesselId = this._vesselId
                }).ToList());

            if (PartList is null)
            {
                PartList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>(NavigationContext);
            }
            // PartList is refilled with every line, matching the All filter set during refresh.
            PartList.Clear();

            if (_allParts is not null && _allParts.Any())
            {
                PartList.AddRange(_allParts);
            }

            if (_orderType == PurchaseOrderType.Service)
            {
                // Service components are the lines whose unit is "serv". They are wrapped a second
                // time with the service flag, and they also remain in PartList.
                ServiceComponentList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModel>(NavigationContext,
                    data.Where(x => x.Unit == "serv").Select(x => new GoodReceiptDetailResponseViewModel(x, true, NavigationContext)
                    {
                        IsGoodsReceiptEnable = x.Status == PurchaseOrderStatus.IssuedToVendor &&
                                           x.CertificateReceived.HasValue &&
                                           !x.CertificateReceived.Value &&
                                           (x.QuantityOrdered != 0),
                        OrderStatusColor = GetOrderColor(x.Status),
                        VesselId = this._vesselId
                    }).ToList());
            }

            OrderLineItemCount = PartList is not null ? PartList.ItemsCount : 0;
            // For non-service orders, the first line is selected automatically. Through the
            // SelectedPart setter this broadcasts a selection message.
            if (_orderType != PurchaseOrderType.Service)
            {
                SelectedPart = PartList.FirstOrDefault();

            }

        }

        // Regardless of what is returned above (even if nothing or null) we need to refresh the panel visibility.
        RaisePropertyChanged(() => IsPartsGroupBoxVisible);
        
    }

    /// <summary>
    /// Gets the colour that will be displayed for the order status
    /// </summary>

    private KPI GetOrderColor(PurchaseOrderStatus? status)
    {
        // Issued lines are red, received lines green, warranty claims amber, and anything else,
        // including null, black.
        return status switch
        {
            PurchaseOrderStatus.IssuedToVendor => KPI.Red,
            PurchaseOrderStatus.ReceivedByVessel => KPI.Green,
            PurchaseOrderStatus.WarrantyClaimed => KPI.Amber,
            _ => KPI.Black,
        };
    }

    /// <summary>
    /// Sets the selected Columns if selected or not
    /// </summary>
    private void SetSelectedColumnsNumber()
    {
        if (AdditionalColumns is not null)
        {
            // Each column's visibility follows its checkbox. The identifiers matched here must
            // equal those created in InitialiseAdditionalColumns, or the column never toggles.
            AdditionalColumns.SelectedItemCount = AdditionalColumns.Where(x => x.IsSelected).Count();
            foreach (var list in AdditionalColumns.ToList())
            {
                switch (list.Entity.Identifier)
                {
                    case "Plate/Sheet No.":
                        IsPlatesheetNoVisible = list.IsSelected;
                        break;
                    case "Drawing Position":
                        IsDrawingPositionVisible = list.IsSelected;
                        break;
                }
            }
        }
    }

    private void InitialiseAdditionalColumns()
    {
        // The column list is built only once, so column selections survive later refreshes until
        // Cleanup.
        if (_additionalColumns is null)
        {
            var dropdownList = new List<Lookup>
            {
                new()
                {
                    Description = "Plate/Sheet No.",
                    Identifier = "Plate/Sheet No."
                },
                new()
                {
                    Description = "Drawing Position",
                    Identifier = "Drawing Position"
                }
            };

            AdditionalColumns =
                new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(NavigationContext,
                    dropdownList.Select(c => new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        Entity = c
                    }));
        }
    }

    /// <summary>
    /// The handler is unsubscribed before cleanup so a late RefreshCompleted cannot reach
    /// ShowDetail.
    /// </summary>
    private void CleanupParts()
    {
        if (Parts is not null)
        {
            Parts.RefreshCompleted -= this.ShowDetail;
            Parts.Cleanup();
        }
    }

    private void CleanupSpareParts()
    {
        if (PartList is not null)
        {
            PartList.Cleanup();
        }
    }

    #endregion

    /// <summary>
    /// Each owned collection and child view model is cleaned up and then dropped. Setting
    /// SelectedPart to null still sends a selection message with an empty detail.
    /// </summary>
    public override void Cleanup()
    {
        if (ServiceComponentList is not null)
        {
            ServiceComponentList.Cleanup();
            ServiceComponentList = null;
        }

        if (Parts is not null)
        {
            CleanupParts();
            Parts = null;
        }

        if (PartList is not null)
        {
            CleanupSpareParts();
            PartList = null;
        }

        if (_allParts is not null)
        {
            _allParts.Cleanup();
            _allParts = null;
        }

        if (SelectedPart is not null)
        {
            SelectedPart.Cleanup();
            SelectedPart = null;
        }
        if (_status.HasValue)
        {
            _status = null;
        }

        if (_additionalColumns is not null)
        {
            _additionalColumns.Cleanup();
            _additionalColumns = null;
        }

        if (ServiceDetails is not null)
        {
            ServiceDetails.Cleanup();
            ServiceDetails = null;
        }

        // The lazy commands are dropped so the next use after cleanup creates fresh instances.
        _additionalColumnCheckUnchecked = null;
        _navigateSparesCommand = null;

        base.Cleanup();
    }
}
