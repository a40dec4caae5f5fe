/*
 * Holds the editable order lines of one goods receipt and keeps them in step with a shared port
 * and delivery date. The rows are either loaded from the purchasing data service by RefreshItems,
 * using the vessel, company, order and save flag given to the first constructor, or built from a
 * supplied list of rows. Changing SelectedPort or DeliveryDate pushes the value onto every row
 * that is both selected and enabled for receipt. Ticking or unticking a row goes through OnSelect,
 * which fills in or clears that row's receipt fields. After such changes OrderLineValueChanged is
 * raised, and after a refresh OnRefreshComplete is raised. Certificate selections arrive through
 * the messenger and are matched to rows by VivId.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using System.Diagnostics.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.General;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using System.Linq;
using EvraTo.Framework.Common.Model;
using System;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class GoodReceiptDetailResponseEditableCollectionViewModel : BaseEditableCollection<GoodReceiptDetailResponseViewModel>
    {
        /// <summary>
        /// Callbacks that the owner assigns. Both are invoked only if set, and Cleanup resets both
        /// to null.
        /// </summary>
        public Action OrderLineValueChanged;
        public Action OnRefreshComplete;

        string _vesselId;
        /// <summary>
        /// Only the first constructor sets the company id and the order number. With the list
        /// constructor they stay null, and so does the request that RefreshItems would build from
        /// them.
        /// </summary>
        string _coyId;
        string _orderNumber;
        bool _isForSave;
        bool _isService;
        PortLookupWrapper _selectedPort;
        DateTime? _deliveryDate;
        DateTime? _lastReceivedDate;
        string _lastReceivedPort;
        bool? _orderCertificateRequired;
        string _orderNotes;


        /// <summary>
        /// Gets or sets the selected port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public PortLookupWrapper SelectedPort
        {
            get
            {
                return _selectedPort;
            }
            set
            {
                // Selected rows are updated only when Set reports a real change, so assigning the
                // same port again has no effect.
                if (Set(() => SelectedPort, ref _selectedPort, value))
                {
                    UpdateReceivedDate();
                }
            }
        }

        public DateTime? DeliveryDate
        {
            get
            {
                return _deliveryDate;
            }
            set
            {
                if (Set(() => DeliveryDate, ref _deliveryDate, value))
                {
                    // Passing true makes OnTopSelect overwrite the received date of each selected
                    // row and leave the ports alone.
                    UpdateReceivedDate(true);
                }
            }
        }

        public DateTime? LastReceivedDate
        {
            get { return _lastReceivedDate; }
            set { Set(() => LastReceivedDate, ref _lastReceivedDate, value); }
        }

        public string LastReceivedPort
        {
            get { return _lastReceivedPort; }
            set { Set(() => LastReceivedPort, ref _lastReceivedPort, value); }
        }

        public bool? OrderCertificateRequired
        {
            get { return _orderCertificateRequired; }
            set { Set(() => OrderCertificateRequired, ref _orderCertificateRequired, value); }
        }

        public string OrderNotes
        {
            get { return _orderNotes; }
            set { Set(() => OrderNotes, ref _orderNotes, value); }
        }


        public GoodReceiptDetailResponseEditableCollectionViewModel(INavigationContext context, string vesselId, string coyId, string orderNumber,  bool isForSave, bool isService) : base(context)
        {
            // The token has to be the same string that Cleanup passes when it unregisters, or this
            // instance would keep receiving certificate messages.
            Messenger.Default.Register<GoodReceiptDetailResponseViewModelWrapper>(this, "OnCertificatesRecievedChanged", OnCertificatesRecievedChanged);
            this._vesselId = vesselId;
            this._coyId = coyId;
            _orderNumber = orderNumber;
            _isForSave = isForSave;
            _isService = isService;
        }

        public GoodReceiptDetailResponseEditableCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Builds one sample row, and only in the designer. _isService is still false at this
            // point.
            if (IsInDesignMode)
            {
                var availableGoodsLine = new GoodReceiptDetailResponseViewModel(new GoodReceiptDetailResponse
                {
                    CertificateReceived = true,
                    CertificateRequired = false,
                    ComponentName = "Main Engine",
                    ComponentClassCode = "ABCD",
                    ComponentMaker  = "Ford",
                    ComponentModel = "Mast",
                    DrawingPosition = "0055",
                    IncorrectItem = false,
                    IsCritical = false,
                    MakerRefNo = "23556",
                    OrderLineId = "15",
                    OrderLineNumber = 1,
                    PartName = "Piston with Piston Rings",
                    PlateSheetNo = "P90103-0008",
                    PoorQuality = true,
                    QuantityOrdered = 6,
                    ReceivedDate = DateTime.Now,
                    ReceivedPort = "Indonesia Bulk Terminal",
                    ReceivedQty = 6,
                    Status  = PurchaseOrderStatus.ReadyForShipment,
                    Unit = "pcs",
                    VivId = "GL00000045",
                    Priority = PurchaseOrderPriority.Normal,
                    PackingQuality = 4,
                    DamagedQuantity = 2,
                    WarrantyDate = DateTime.Now.AddYears(1)
                },_isService, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                availableGoodsLine.OrderStatusColor = KPI.None;

                Add(availableGoodsLine);

            }
        }

        public GoodReceiptDetailResponseEditableCollectionViewModel(INavigationContext context, List<GoodReceiptDetailResponseViewModel> parts, string vesselId, bool isService) : base(context)
        {

            Messenger.Default.Register<GoodReceiptDetailResponseViewModelWrapper>(this, "OnCertificatesRecievedChanged", OnCertificatesRecievedChanged);

            this._vesselId = vesselId;
            _isService = isService;
            // With a null list the collection stays empty. Every row is rebuilt from its Entity
            // and gets OnSelect as its selection callback. A row can take a receipt only if some
            // quantity was ordered and its status is neither Shipping nor Delivered.
            if (parts != null)
            {
                this.AddRange(parts.Where(a => a.QuantityOrdered != 0).Select(x => new GoodReceiptDetailResponseViewModel(x.Entity, base.NavigationContext, _vesselId,
                                                                        OnSelect, false, _isService)
                {
                    IsGoodsReceiptEnable = (x.Status != PurchaseOrderStatus.Shipping && x.Status != PurchaseOrderStatus.Delivered && x.QuantityOrdered != 0),
                    OrderStatusColor = GetOrderColor(x.Status),
                    HasDeleteButton=true,
                    HasPreloadedAttachments=true
                }).OrderByDescending(y => y.IsGoodsReceiptEnable).ThenBy(a => a.OrderLineNumber));

                // Rows with zero ordered quantity go after the first batch. None of them can be
                // enabled, because the enable test needs a non-zero ordered quantity.
                this.AddRange(parts.Where(a => a.QuantityOrdered == 0).Select(x => new GoodReceiptDetailResponseViewModel(x.Entity, base.NavigationContext, 
                    _vesselId, OnSelect, false, _isService)
                {
                    IsGoodsReceiptEnable = (x.Status != PurchaseOrderStatus.Shipping && x.Status != PurchaseOrderStatus.Delivered && x.QuantityOrdered != 0),
                    OrderStatusColor = GetOrderColor(x.Status),
                    HasDeleteButton = true,
                    HasPreloadedAttachments = true
                }).OrderByDescending(z=>z.QuantityOrdered).OrderByDescending(y => y.IsGoodsReceiptEnable).ThenBy(a => a.OrderLineNumber));
                // Runs on every row only once both batches have been added.
                this.ToList().ForEach(x =>  x.SetStartMarkDirty());
            }
            OnRefreshComplete?.Invoke();
        }

        private void OnCertificatesRecievedChanged(GoodReceiptDetailResponseViewModelWrapper part)
        {
            // Only the first row with a matching VivId is updated. A null message, or a VivId that
            // no row has, is ignored.
            if(part != null && this.Items != null && this.Items.Any(p => p.VivId == part.VivId))
            {
                var item = this.Items.FirstOrDefault(p => p.VivId == part.VivId);
                item.IsCertificateSelected = part.IsCertificateSelected;
            }
        }

        private void UpdateReceivedDate(bool isDateUpdated = false)
        {
            // Rows that are unselected or disabled are skipped, so Shipping, Delivered and
            // zero-quantity lines keep their own port and date.
            if(this.Items != null && this.Items.Any(x=> x.IsSelect && x.IsGoodsReceiptEnable))
            {
                this.Items.Where(x => x.IsSelect && x.IsGoodsReceiptEnable).ToList().ForEach(y=>OnTopSelect(y, isDateUpdated));
            }
        }

        private void OnTopSelect(GoodReceiptDetailResponseViewModel selectedPart, bool isDateUpdated=false)
        {
            if (selectedPart != null)
            {
                // A port change fills the port only on rows that have none yet, so a port the user
                // already chose on a row is kept.
                if (selectedPart.PortLookupControl != null && SelectedPort != null && selectedPart.PortLookupControl.SelectedItem == null && !isDateUpdated)
                {
                    selectedPart.PortLookupControl.SelectedItem = SelectedPort;
                    selectedPart.ReceivedPort = SelectedPort.DisplayPortNameWithCountryCode;
                }
                // A date change does overwrite each row's date. A cleared DeliveryDate (null) is
                // not copied onto the rows.
                if (_deliveryDate.HasValue && isDateUpdated)
                {
                    selectedPart.ReceivedDate = _deliveryDate;
                }
            }
            // Invoked even when selectedPart is null.
            OrderLineValueChanged?.Invoke();
        }

        /// <summary>
        /// Acts as the callback that each row from the list constructor gets. Rows created in
        /// RefreshItems are not given it here.
        /// </summary>
        private void OnSelect(GoodReceiptDetailResponseViewModel selectedPart, bool isSelect)
        {
            if (selectedPart != null)
            {
                if (isSelect)
                {
                    // Proposes the quantity still outstanding. For example, 6 ordered with 2
                    // received before gives 4, and with none received before (null) gives 6.
                    selectedPart.ReceivedQty = selectedPart.QuantityOrdered - (selectedPart.PreviouslyReceivedQuantity ?? 0) ;
                    if (selectedPart.PortLookupControl != null && SelectedPort != null &&
                        selectedPart.PortLookupControl.SelectedItem == null)
                    {
                        selectedPart.PortLookupControl.SelectedItem = SelectedPort;
                        selectedPart.ReceivedPort = SelectedPort.DisplayPortNameWithCountryCode;
                    }
                    if (_deliveryDate.HasValue)
                    {
                        selectedPart.ReceivedDate = _deliveryDate;
                    }
                }
                else
                {
                    // Unticking a row resets all of its receipt inputs, so stale values are not
                    // kept for an unselected line.
                    selectedPart.ReceivedQty = null;
                    if (selectedPart.PortLookupControl != null)
                    {
                        selectedPart.PortLookupControl.SelectedItem = null;
                    }
                    selectedPart.ReceivedDate = null;
                    selectedPart.IsCertificateSelected = false;
                    selectedPart.PackingQuality = null;
                    selectedPart.DamagedQuantity = null;
                    selectedPart.RemarkForDamagedQuantity = null;
                    selectedPart.PackingQuality = null;
                }
            }
            OrderLineValueChanged?.Invoke();
        }

        private KPI GetOrderColor(PurchaseOrderStatus? status)
        {
            // A null status falls to the default branch and gives Neutral. Shipping maps to None,
            // not to a colour.
            switch(status)
            {
                case PurchaseOrderStatus.ReadyForShipment:
                    return KPI.Yellow;
                case PurchaseOrderStatus.Shipping:
                    return KPI.None;
                case PurchaseOrderStatus.Delivered:
                    return KPI.Blue;
                default:
                    return KPI.Neutral;
            }
        }

        public async Task UploadAttachments()
        {
            if (this.Items != null && this.Items.Any())
            {
                // Uploads run one after another in collection order. If one upload throws, the
                // rows after it are not uploaded.
                foreach (var item in this.Items)
                {
                    await item.UploadAttachments();
                }
            }
        }

        private void RemoveDangerousGoodsQuantity(List<GoodReceiptDetailResponse> orderlines)
        {
            // For every line that already has a previously received quantity greater than zero,
            // the damaged quantity, the poor-quality flag and the damage remark are cleared. Lines
            // with no earlier receipt keep them. A null list is accepted.
            if(orderlines != null && orderlines.Any(ol => ol.PreviouslyReceivedQuantity.HasValue && ol.PreviouslyReceivedQuantity.Value > 0))
            {
                orderlines.Where(ol => ol.PreviouslyReceivedQuantity.HasValue && ol.PreviouslyReceivedQuantity.Value > 0).ToList().ForEach(ol =>
                {
                    ol.DamagedQuantity = null;
                    ol.PoorQuality = false;
                    ol.RemarkForDamagedQuantity = null;
                });
            }
        }
        
        public async override Task RefreshItems(CancellationToken token)
        {

            // Both stay null if the call is cancelled, and then no rows are added.
            List<GoodReceiptDetailResponse> data = null;
            GoodReceiptHeaderDetail goodReceiptHeaderDetail = null;
            GoodReceiptDetailRequest request = new GoodReceiptDetailRequest()
            {
                CoyId = _coyId,
                IsForSave = _isForSave,
                OrderNo = _orderNumber,
                VesselId = _vesselId
            };

            try
            {
                if (request != null)
                {
                    goodReceiptHeaderDetail = await this.VMService.DataService.PurchasingDataserviceAPI.GetGoodReceipt(request, token);
                    // A null header leaves data null, and then nothing is added.
                    data = goodReceiptHeaderDetail?.GoodReceiptDetail;
                    
            }
            }
            catch (OperationCanceledException)
            {
                // Do nothing - we've been cancelled
            }
            // Runs before the rows are built, so the cleared damage fields are what the new rows
            // receive.
            RemoveDangerousGoodsQuantity(data);
            if (data != null && goodReceiptHeaderDetail != null)
            { 
                data.ForEach(x => 
                {
                    // A warranty date is kept only for ReadyForShipment, Shipping and Delivered
                    // lines. Lines with any other status, or with a null status, lose it.
                    x.WarrantyDate = (x.Status == PurchaseOrderStatus.ReadyForShipment || x.Status == PurchaseOrderStatus.Shipping
                                        || x.Status == PurchaseOrderStatus.Delivered) ? x.WarrantyDate : null;
                });
                // Appends to whatever rows are already in the collection. Each row gets the vessel
                // id after it is constructed.
                AddRange(data.Select(x => new GoodReceiptDetailResponseViewModel(x, base.NavigationContext, isRefreshItems: false) { VesselId = _vesselId }));
                // The header values are set through their property setters, so bindings see the
                // new values.
                LastReceivedPort = goodReceiptHeaderDetail.LastReceivedPort;
                LastReceivedDate = goodReceiptHeaderDetail.LastReceivedDate;
                OrderCertificateRequired = goodReceiptHeaderDetail.OrderCertificateRequired;
                OrderNotes = goodReceiptHeaderDetail.OrderNotes;
            }
             // Raised on every path, including after a cancellation that added nothing.
             OnRefreshComplete?.Invoke();
        }

        protected override bool ValidateItem(GoodReceiptDetailResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // A null item always fails validation. Otherwise the row's own Validate decides.
            if(item != null)
                return item.Validate();
            return false;
        }

        public override void Cleanup()
        {
            // Unregistering here pairs with the registration made in the constructors.
            Messenger.Default.Unregister<GoodReceiptDetailResponseViewModelWrapper>(this, "OnCertificatesRecievedChanged", OnCertificatesRecievedChanged);
            if (OnRefreshComplete!= null)
            {
                OnRefreshComplete = null;
            }

            if (OrderLineValueChanged != null)
            {
                OrderLineValueChanged = null;
            }

            if (_selectedPort != null)
            {
                // The port wrapper is cleaned up and dropped here. Its field is set directly, so
                // the SelectedPort setter is not called and no rows are changed.
                _selectedPort.Cleanup();
                _selectedPort = null;
            }
            // Called last, after this class has released its own subscriptions and its port.
            base.Cleanup();
        }
    }
}
