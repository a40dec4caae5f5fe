/*
 * A wizard step in which the user records the receipt of ordered parts: a delivery date, a
 * receiving port, which rows are received and their quantities, damage and certificate details.
 * The port comes either from a vessel position list that is reloaded for the chosen date or from a
 * free port lookup, and IsPositionList decides which one is used. Row events and collection events
 * feed RaiseCommandChanged, which keeps the two header "select all" boxes in step with the rows
 * and re-evaluates CanGoNext. GoNext copies the rows into the shared GoodReceiptViewModelWrapper
 * that later steps read. Service receipts skip the date and port checks and take those values from
 * the shared object when the step is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt
{
    public class AddGoodsQuantityWizardStepViewModel : WizardStepViewModel<GoodReceiptViewModelWrapper>
    {
        #region Private Variables

        /// <summary>
        /// When true, the port is chosen from VesselPositionList through SelectedPort; when false,
        /// it is chosen through PortLookupControl. CanGoNext and GoNext both branch on this flag.
        /// </summary>
        private bool _isPositionList;
        private PortLookupControlViewModel _portLookupControl;
        private SpecialisedObservableCollection<VesselPositionLookupViewModel> _vesselPositionList;
        private GoodReceiptDetailResponseEditableCollectionViewModel _parts;
        private DateTime? _deliveryDate;
        /// <summary>
        /// Set from the position list. It is copied into Parts as a PortLookupWrapper so the rows
        /// can use it as their received port.
        /// </summary>
        private VesselPositionLookupViewModel _selectedPort;
        /// <summary>
        /// Backing fields of the two header checkboxes. RaiseCommandChanged writes these directly,
        /// not through the setters, so that recalculating the header state does not push a value
        /// back down to the rows.
        /// </summary>
        private bool _isReceivedAll;
        private bool _certificateReceivedSelectAll;
        private RelayCommand<GoodReceiptDetailResponseViewModel> _applyDamagedQuantityCommand;
        private bool _isActionsOpen;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _additionalColumns;
        private bool _isDrawingPositionVisible;
        private bool _isPlatesheetNoVisible;
        private RelayCommand _additionalColumnCheckUnchecked;

        #endregion

        #region Public Properties

        public bool IsPositionList
        {
            get { return _isPositionList; }
            set
            {
                // The setter also runs when the constructor sets this property, before Parts
                // exists; RaiseCommandChanged returns early while Parts is null.
                if (Set(() => IsPositionList, ref _isPositionList, value))
                    RaiseCommandChanged();
            }
        }

        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set { Set(() => PortLookupControl, ref _portLookupControl, value); }
        }

        public SpecialisedObservableCollection<VesselPositionLookupViewModel> VesselPositionList
        {
            get { return _vesselPositionList; }
            set { Set(() => VesselPositionList, ref _vesselPositionList, value); }
        }

        public GoodReceiptDetailResponseEditableCollectionViewModel Parts
        {
            get { return _parts; }
            set { Set(() => Parts, ref _parts, value); }
        }

        public DateTime? DeliveryDate
        {
            get { return _deliveryDate; }
            set
            {
                if (Set(() => DeliveryDate, ref _deliveryDate, value))
                {
                    // The date is pushed down so the rows can share it. The position list depends
                    // on the date, so it is reloaded in the background and not awaited. A cleared
                    // date still reaches Parts but triggers no reload.
                    if (Parts != null)
                    {
                        Parts.DeliveryDate = DeliveryDate;
                        if (IsPositionList && DeliveryDate.HasValue)
                            _ = GetPositionListAsync();
                    }

                    AddIsDirty();
                    RaiseCommandChanged();
                }
            }
        }

        public VesselPositionLookupViewModel SelectedPort
        {
            get { return _selectedPort; }
            set
            {
                if (Set(() => SelectedPort, ref _selectedPort, value))
                {
                    // Clearing the selection leaves Parts, the dirty flag and the command state
                    // untouched; only a non-null port is propagated.
                    if (SelectedPort != null)
                    {
                        if (Parts != null)
                            Parts.SelectedPort = new PortLookupWrapper(new PortDetail { PortIdentifier = SelectedPort.PortId, PortName = SelectedPort.Port, CountryCode = SelectedPort.CountryCode });

                        AddIsDirty();
                        RaiseCommandChanged();
                    }
                }
            }
        }
        public bool IsReceivedAll
        {
            get { return _isReceivedAll; }
            set
            {
                if (Set(() => IsReceivedAll, ref _isReceivedAll, value))
                {
                    // Only rows with goods receipt enabled are changed; disabled rows keep their
                    // selection. The rows are copied to a list first, so row handlers that run
                    // during the loop do not enumerate the live collection.
                    if (Parts != null && Parts.Any())
                    {
                        var isSelectAll = IsReceivedAll;
                        Parts.ToList()
                            .Where(x => x.IsGoodsReceiptEnable)
                            .ToList().ForEach(x => x.IsSelect = isSelectAll);
                    }
                }
            }
        }

        public bool CertificateReceivedSelectAll
        {
            get { return _certificateReceivedSelectAll; }
            set
            {
                if (Set(() => CertificateReceivedSelectAll, ref _certificateReceivedSelectAll, value))
                {
                    // The header checkbox drives the rows here. The reverse direction, from rows
                    // to header, is handled in RaiseCommandChanged.
                    SelectAllAction();
                }
            }
        }

        public bool IsActionsOpen
        {
            get { return _isActionsOpen; }
            set { Set(() => IsActionsOpen, ref _isActionsOpen, value); }
        }

        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> AdditionalColumns
        {
            get { return _additionalColumns; }
            set { Set(() => AdditionalColumns, ref _additionalColumns, value); }
        }
        public bool IsDrawingPositionVisible
        {
            get { return _isDrawingPositionVisible; }
            set { Set(() => IsDrawingPositionVisible, ref _isDrawingPositionVisible, value); }
        }
        public bool IsPlatesheetNoVisible
        {
            get { return _isPlatesheetNoVisible; }
            set { Set(() => IsPlatesheetNoVisible, ref _isPlatesheetNoVisible, value); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The step title depends on whether the receipt is for a service. Columns are initialised
        /// first, and IsPositionList is set before Parts exists, so its setter's
        /// RaiseCommandChanged call does nothing yet. After Parts is built, line-value changes and
        /// per-row selection changes are routed to RaiseCommandChanged. Cleanup detaches both
        /// handlers.
        /// </summary>
        public AddGoodsQuantityWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, GoodReceiptViewModelWrapper sharedObject, List<GoodReceiptDetailResponseViewModel> parts, int index)
            : base(context, sharedObject != null && sharedObject.IsService ? "Receive Parts" : "Receive Quantity", raiseCommandChangesAction, sharedObject, index)
        {
            InitialiseAdditionalColumns();
            IsPositionList = true;
            PortLookupControl = new PortLookupControlViewModel(context, null, SharedData.VesselId, PortLookupControl_SelectedItemChanged);
            Parts = new GoodReceiptDetailResponseEditableCollectionViewModel(NavigationContext, parts, SharedData.VesselId, SharedData.IsService);
            Parts.OrderLineValueChanged += RaiseCommandChanged;

            Parts.ToList().ForEach(x => x.SelectionChanged += RaiseCommandChanged);
            // Runs after Parts is built because it inspects the rows.
            SetTrackSerialNumberFlag();
        }

        /// <summary>
        /// Parameterless constructor for the designer. It fills dummy data only in design mode, and
        /// it has no raise action and no shared object.
        /// </summary>
        public AddGoodsQuantityWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Receive Quantity", null, null, 1)
        {
            if (IsInDesignMode)
            {
                LoadDummyData();
                PortLookupControl = new PortLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, null, null);
                PortLookupControl.SelectedItem = new PortLookupWrapper(new PortDetail { CountryCode = "IND", PortIdentifier = "IN", CountryName = "INDIA", PortName = "INDIA" });
                DeliveryDate = DateTime.Now;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Both commands are created lazily on first access. Cleanup nulls them, so a later access
        /// would create new instances.
        /// </summary>
        public RelayCommand<GoodReceiptDetailResponseViewModel> ApplyDamagedQuantityCommand => _applyDamagedQuantityCommand ?? (_applyDamagedQuantityCommand = new RelayCommand<GoodReceiptDetailResponseViewModel>(ApplyDamagedQuantity));

        public RelayCommand AdditionalColumnCheckUnchecked => _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));

        #endregion

        #region Private Methods

        /// <summary>
        /// Service receipts can always proceed. Otherwise every condition must hold: a port from
        /// the active source, a delivery date, at least one selected and enabled row, and for each
        /// such row a positive ReceivedQty, a received port, a received date and a remark whenever
        /// DamagedQuantity is above zero. For example, a selected row with DamagedQuantity 2 and a
        /// blank remark blocks the step, and the same row with DamagedQuantity 0 does not.
        /// </summary>
        public override bool CanGoNext()
        {
            return SharedData.IsService || (SharedData != null && (SharedData.IsService || ((IsPositionList ? SelectedPort != null : PortLookupControl != null && PortLookupControl.SelectedItem != null) && (SharedData.IsService || DeliveryDate != null) && Parts != null && Parts.Any(x => x.IsSelect && x.IsGoodsReceiptEnable) && Parts.ToList().Where(x => x.IsSelect && x.IsGoodsReceiptEnable).All(x => x.ReceivedQty > 0 && x.ReceivedPort != null && x.ReceivedDate != null && !(x.DamagedQuantity != null && x.DamagedQuantity > 0 && string.IsNullOrWhiteSpace(x.RemarkForDamagedQuantity))))));
        }

        public override void GoNext()
        {
            // Rows whose VivId matches a row in this step are removed first, so that moving back
            // and then forward again replaces the earlier copies instead of adding duplicates.
            if (SharedData.PartList == null)
                SharedData.PartList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper>();
            else
            {
                SharedData.PartList.RemoveRange(SharedData.PartList.Where(x => Parts.Any(y => y.VivId == x.VivId)));
            }
            if (!SharedData.IsService)
            {
                // Value is read without a check because CanGoNext requires a delivery date for
                // receipts that are not services.
                SharedData.ReceivedDate = DeliveryDate.Value;
                if (IsPositionList)
                {
                    SharedData.ReceivedPortId = SelectedPort.PortId;
                    SharedData.PortName = SelectedPort.Port;
                }
                else
                {
                    SharedData.ReceivedPortId = PortLookupControl.SelectedItem.Entity.PortIdentifier;
                    SharedData.PortName = PortLookupControl.SelectedItem.Entity.PortName;
                }
            }
            
            // Every row is copied into PartList, selected or not, with its selection and enable
            // flags carried over. Later steps can therefore still tell which rows were received.
            // Attachments are passed on as they are, and the delete button is enabled on each
            // copy.
            SharedData.PartList.AddRange(Parts.ToList().Select(y => new GoodReceiptDetailResponseViewModelWrapper(new GoodReceiptDetailResponse
            {
                CertificateReceived = y.CertificateReceived,
                CertificateRequired = y.CertificateRequired,
                ComponentId = y.ComponentId,
                ComponentName = y.ComponentName,
                DamagedQuantity = y.DamagedQuantity,
                DrawingPosition = y.DrawingPosition,
                IncorrectItem = y.IncorrectItem,
                IsCritical = y.IsCritical,
                MakerRefNo = y.MakerRefNo,
                OrderLineId = y.OrderLineId,
                OrderLineNumber = y.OrderLineNumber,
                PackingQuality = y.PackingQuality,
                PartName = y.PartName,
                PlateSheetNo = y.PlateSheetNo,
                PoorQuality = y.PoorQuality,
                Priority = y.Priority,
                QuantityOrdered = y.QuantityOrdered,
                QuantityRequested = y.QuantityRequested,
                ReceivedDate = y.ReceivedDate,
                ReceivedPort = y.ReceivedPort,
                ReceivedQty = y.ReceivedQty,
                RemarkForDamagedQuantity = y.RemarkForDamagedQuantity,
                Status = y.Status,
                Unit = y.Unit,
                VivId = y.VivId,
                PartsUsedQuantity = y.PartsUsedQuantity,
                PreviouslyReceivedQuantity = y.PreviouslyReceivedQuantity,
                PreviouslyDamagedQuantity = y.PreviouslyDamagedQuantity,
                OdsGasTypeId = y.OdsGasTypeId,
                OdsGasType = y.OdsGasType,
                SubstanceName = y.SubstanceName,
                RentedCompanyId = y.RentedCompanyId,
                RentedCompany = y.RentedCompany,
                InventoryWeight = y.InventoryWeight,
                InventoryWeightMeasurementUnit = y.InventoryWeightMeasurementUnit,
                InventoryVolume = y.InventoryVolume,
                InventoryVolumeMeasurementUnit = y.InventoryVolumeMeasurementUnit,
                IncludeInventoryInStockReport = y.IncludeInventoryInStockReport,
                IsInventoryDangerousGoods = y.IsInventoryDangerousGoods,
                DangerousGoodsId = y.DangerousGoodsId,
                DangerousGoodsDescription = y.DangerousGoodsDescription
                
            }, null, NavigationContext, SharedData.IsService)
            {
                IsSelect = y.IsSelect,
                IsGoodsReceiptEnable = y.IsGoodsReceiptEnable,
                IsCertificateSelected = y.IsCertificateSelected,
                Attachments = y.Attachments,
                HasDeleteButton = true,
                HasPreloadedAttachments = true,
                VesselId = y.VesselId
               
            }).ToList());

            // Only the non-service detail lines are cleared. The count is taken before the loop,
            // and each pass removes the first remaining non-service entry, so service order lines
            // stay in place and keep their order.
            if (SharedData.Entity.GoodReceiptDetails == null)
            {
                SharedData.Entity.GoodReceiptDetails = new List<GoodReceiptDetail>();
            }
            else
            {
                int count = SharedData.Entity.GoodReceiptDetails.Count(x => !x.IsServiceOrderLine);
                for (int i = 0; i < count; i++)
                {
                    SharedData.Entity.GoodReceiptDetails.Remove(SharedData.Entity.GoodReceiptDetails.Where(x => !x.IsServiceOrderLine)
                        .FirstOrDefault());
                }
            }

            // Unlike PartList, only rows that are selected and enabled become receipt details. The
            // port is read from each row's own lookup, and nullable quantities and dates default
            // to zero or the default date.
            SharedData.Entity.GoodReceiptDetails.AddRange(Parts.Where(x => x.IsSelect && x.IsGoodsReceiptEnable).Select(x =>
                new GoodReceiptDetail
                {
                    CertificateReceived = x.CertificateReceived == false ? x.IsCertificateSelected : x.CertificateReceived,
                    IncorrectItem = x.IncorrectItem,
                    OrderedQuantity = x.QuantityOrdered,
                    OrderLineId = x.OrderLineId,
                    PoorQuality = x.PoorQuality,
                    PortId = x.PortLookupControl.SelectedItem.Entity.PortIdentifier,
                    ReceivedDate = x.ReceivedDate.GetValueOrDefault(),
                    ReceivedQuantity = x.ReceivedQty.GetValueOrDefault(),
                    PreviouslyReceivedQuantity = x.PreviouslyReceivedQuantity.GetValueOrDefault(),
                    VivId = x.VivId,
                    PackingQuality = x.PackingQuality.GetValueOrDefault(),
                    ItemDamagedQty = x.DamagedQuantity,
                    DamagedQtyRemark = x.RemarkForDamagedQuantity,
                    IsItemRejected = x.IsRejected,
                    UsedQuantity = x.PartsUsedQuantity,
                    PartName = x.PartName,
                    OrderLineNumber = x.OrderLineNumber,
                    OdsGasTypeId = x.OdsGasTypeId,
                    OdsGasType = x.OdsGasType,
                    SubstanceName = x.SubstanceName,
                    RentedCompanyId = x.RentedCompanyId,
                    RentedCompany = x.RentedCompany,
                    InventoryWeight = x.InventoryWeight,
                    InventoryWeightMeasurementUnit = x.InventoryWeightMeasurementUnit,
                    InventoryVolume = x.InventoryVolume,
                    InventoryVolumeMeasurementUnit = x.InventoryVolumeMeasurementUnit,
                    IncludeInventoryInStockReport = x.IncludeInventoryInStockReport,
                    IsInventoryDangerousGoods = x.IsInventoryDangerousGoods,
                    DangerousGoodsId = x.DangerousGoodsId,
                    DangerousGoodsDescription = x.DangerousGoodsDescription
                }).ToList());

            
            // Marks that this step was left forward, not back.
            SharedData.IsWizardStepBack = false;
        }

        private void SetTrackSerialNumberFlag()
        {
            // Sets the shared flag to true if any row tracks serial numbers. It never resets the
            // flag to false.
            if (Parts != null && _parts.Any(part => part.TrackSerialNumber) && SharedData != null)
                SharedData.TrackSerialNumber = true;
        }

        protected override void OnSelected()
        {
            if (Parts != null)
            {
                // For service receipts there is no date or port input on this step, so the values
                // already held in the shared object are pushed into the rows each time the step is
                // shown.
                if (SharedData.IsService)
                {
                    Parts.SelectedPort = SharedData.SelectedPort;
                    Parts.DeliveryDate = SharedData.ReceivedDate;
                }
            }
        }

        private void ApplyDamagedQuantity(GoodReceiptDetailResponseViewModel selectedPart)
        {
            if (selectedPart != null)
            {
                // The only effect is to close the row's actions panel.
                selectedPart.IsActionsOpen = false;
            }
        }

        private void RaiseCommandChanged()
        {
            // Recomputes both header checkboxes from the rows. The certificate header is true only
            // when at least one enabled row has CertificateReceived false and every such row has
            // IsCertificateSelected set. With no such rows it is false. The received header is
            // true when all enabled rows are selected; for example, three enabled rows with two
            // selected give false. The notifications are raised by hand because the setters are
            // bypassed.
            if (Parts != null && Parts.Any())
            {
                _certificateReceivedSelectAll =
                    Parts.Any(x => x.IsGoodsReceiptEnable && x.CertificateReceived == false) &&
                    (Parts.Where(x => x.IsGoodsReceiptEnable && x.CertificateReceived == false))
                    .All(x => x.IsCertificateSelected);

                _isReceivedAll = Parts.Where(x => x.IsGoodsReceiptEnable).All(x => x.IsSelect);

                RaisePropertyChanged(() => CertificateReceivedSelectAll);
                RaisePropertyChanged(() => IsReceivedAll);
                // Lets the wizard re-query CanGoNext after any row, date or port change.
                RaiseCommandChanges();
            }
        }

        private void SelectAllAction()
        {
            if (Parts != null && Parts.Any())
            {
                var isSelectAll = CertificateReceivedSelectAll;
                // Only enabled, selected rows whose certificate is not yet received are changed.
                // The header computation in RaiseCommandChanged does not filter on IsSelect, so
                // the two sets of rows can differ.
                Parts.ToList()
                    .Where(x => x.IsGoodsReceiptEnable && x.IsSelect && x.CertificateReceived == false)
                    .ToList().ForEach(x => x.IsCertificateSelected = isSelectAll);
            }
        }
        /// <summary>
        /// Callback from the free port lookup. A null port clears the port in Parts, and both cases
        /// mark the step dirty and refresh the commands.
        /// </summary>
        private void PortLookupControl_SelectedItemChanged(PortLookupWrapper selectedPort)
        {
            if (Parts != null && selectedPort != null)
            {
                Parts.SelectedPort = selectedPort;
            }
            else
            {
                Parts.SelectedPort = null;
            }

            AddIsDirty();
            RaiseCommandChanged();
        }
        private async Task GetPositionListAsync()
        {
            List<VesselPositionLookup> data = null;
            // The previous token is released before a new one is created, so a reload started by
            // an earlier date change is cancelled when the date changes again.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                data = await VMService.DataService.VesselServiceCoreAPI.GetVesPositionListForReceipt(new GetVesPositionListForReceiptRequest
                {
                    VesselId = SharedData.VesselId,
                    ReceiptDate = DeliveryDate.Value.Date
                }, token);
            }
            catch (OperationCanceledException)
            {
                //catch Operation Cancel Exception and don't perform anything else.
            }

            // The list is created on first use and then reused. It is cleared before new positions
            // are added, and it is cleared without replacement when the service returns nothing.
            if (data != null && data.Any())
            {
                if (VesselPositionList == null)
                {
                    VesselPositionList = new SpecialisedObservableCollection<VesselPositionLookupViewModel>();
                }
                VesselPositionList.Clear();
                VesselPositionList.AddRange(data.Select(x => new VesselPositionLookupViewModel(x, NavigationContext)).ToList());
            }
            else if (VesselPositionList != null)
            {
                VesselPositionList.Clear();
            }

            // The busy marker added at the start is removed here, after the list has been updated.
            RemoveIsBusy();
        }

        private void LoadDummyData()
        {
            SharedData = new GoodReceiptViewModelWrapper();
            Parts = new GoodReceiptDetailResponseEditableCollectionViewModel();
        }

        public bool HasNoRequiredDocuments()
        {
            // Rows counted here are selected, enabled and not in unit "serv", and they also have
            // good packing quality, poor quality or an incorrect item. The method returns true as
            // soon as one such row has an attachment collection in which every entry is deleted or
            // which is empty. Rows with a null collection are not counted.
            var partsForCertificates = _parts.ToList().Where(b => b.IsSelect && b.IsGoodsReceiptEnable && b.Unit != "serv" && (!(!b.IsPackingQualityGood && !b.PoorQuality) || b.IncorrectItem)).ToList();
            if (partsForCertificates != null && partsForCertificates.Any(part => part.Attachments != null && !part.Attachments.Any(a => !a.IsDeleted)))
                return true;
            else
                return false;
        }
        private void SetSelectedColumnsNumber()
        {
            if (AdditionalColumns != null)
            {
                // The count shown by the dropdown is recomputed from IsSelected, and each known
                // column switches its visibility flag. The identifiers matched here must equal
                // those created in InitialiseAdditionalColumns; an identifier that is not listed
                // is ignored.
                AdditionalColumns.SelectedItemCount =
                    AdditionalColumns
                        .Where(x => x.IsSelected).Count();
                foreach (var column in AdditionalColumns.ToList())
                {
                    switch (column.Entity.Identifier)
                    {
                        case "Plate/Sheet No.":
                            IsPlatesheetNoVisible = column.IsSelected;
                            break;
                        case "Drawing Position":
                            IsDrawingPositionVisible = column.IsSelected;
                            break;
                    }
                }

            }
        }
        private void InitialiseAdditionalColumns()
        {
            // The two optional grid columns are built once. Identifier and Description hold the
            // same text, and the identifier is the key that SetSelectedColumnsNumber matches.
            if (_additionalColumns == null)
            {
                var columns = new List<Lookup>() { new Lookup() { Description = "Plate/Sheet No.", Identifier = "Plate/Sheet No." }, new Lookup() { Description = "Drawing Position", Identifier = "Drawing Position" } };
                AdditionalColumns = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(NavigationContext, columns.Select(c => new MultiSelectDropdownItemViewModel<Lookup> { Entity = c }));
            }
        }

        public override void Cleanup()
        {
            #region Clean Properties

            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }

            if (_vesselPositionList != null)
            {
                _vesselPositionList.Cleanup();
                _vesselPositionList = null;
            }

            if (_parts != null)
            {
                // The handlers attached in the constructor are removed before the collection is
                // cleaned up and dropped. Afterwards, row events no longer call
                // RaiseCommandChanged.
                _parts.ToList().ForEach(x => x.SelectionChanged -= RaiseCommandChanged);
                _parts.OrderLineValueChanged -= RaiseCommandChanged;
                _parts.Cleanup();
                _parts = null;
            }
            if (_selectedPort != null)
            {
                _selectedPort.Cleanup();
                _selectedPort = null;
            }

            if (_additionalColumns != null)
            {
                _additionalColumns.Cleanup();
                _additionalColumns = null;
            }

            #endregion

            #region Clean Commands

            _additionalColumnCheckUnchecked = null;
            _applyDamagedQuantityCommand = null;

            #endregion

            // The base cleanup runs last, after this step's own objects are released.
            base.Cleanup();
        }
        #endregion
    }
}
