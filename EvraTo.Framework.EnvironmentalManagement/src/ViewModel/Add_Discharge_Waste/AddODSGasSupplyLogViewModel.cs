/*
 * Drives the add, edit, view and copy screen for an ODS gas supply log entry on a vessel.
 * RefreshAsync reads the navigation parameter, may look up a linked purchase order, loads the
 * logbook lock date, and then either loads the stored entry with its supply rows or builds a blank
 * one, along with the vessel header, location list, voyage details and attachments. The detail
 * view model it holds raises events back here: property changes re-check the Save command and
 * revalidate, a start-date change reloads voyage details, and a successful save uploads
 * attachments, sends change messages and closes the view. SaveCommand copies supply rows and the
 * order link into the entity, validates, asks for confirmation unless the screen was opened from
 * the approval popup, and then saves.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste
{
    public class AddODSGasSupplyLogViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        #region Fields
        private bool _isinitialised;
        /// <summary>
        /// Navigation parameter kept by RefreshAsync; navigation, attachment setup, copy detection
        /// and the parent message all read it later, so RefreshAsync must run first.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        private string _vesselId;
        /// <summary>
        /// Id of the stored entry being opened. When it is empty the screen is in Add mode, and the
        /// change message sent after saving is Add rather than Edit.
        /// </summary>
        private string _dischargeId;
        private bool _isEntityCreated;
        /// <summary>
        /// Result of the last Validate call. RefreshValidate revalidates on later changes only
        /// while this is true.
        /// </summary>
        private bool _isValidate;
        private bool _isFromApprovePopup;

        /// <summary>
        /// User-facing text built from the logbook lock date; it stays null when no lock date is
        /// returned.
        /// </summary>
        string _cutOffDateMessage;
        /// <summary>
        /// Lock date of the ODS logbook. It is copied into MaxValidDate when a detail view model is
        /// created, so it has to be loaded before that happens.
        /// </summary>
        DateTime? _electronicLockDate;

        VesselOrderSearchResponseViewModel _orderDetails;

        SpecialisedObservableCollection<string> _previousLocationList;

        VesselHeaderDetailViewModel _vesselHeaderDetail;

        VesselVoyageResponseViewModel _voyageDetails;

        DocumentDetailCollectionViewModel _items;

        ODSGasSupplyLogDetailViewModel _odsGasSupplyDetail;

        SupplyDetailsCollectionViewModel _supplyList;
        private bool _isInEditMode;
        private bool _isViewMode;
        private bool _isRequisitionMode;

        RelayCommand<ODSGasSupplytoShipDetailViewModel> _navigateToPartViewCommand;
        private RelayCommand _saveCommand;

        #endregion Fields
        #region Properties

        /// <summary>
        /// When true, saving skips the confirmation dialog and saves straight away.
        /// </summary>
        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }


        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }

        /// <summary>
        /// Set only by GetElectronicLogbookLockDate; a detail created before that call finishes
        /// keeps a null MaxValidDate.
        /// </summary>
        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            set { Set(() => ElectronicLockDate, ref _electronicLockDate, value); }
        }

        /// <summary>
        /// Gets or sets the order details.
        /// </summary>
        /// <value>The order.</value>
        public VesselOrderSearchResponseViewModel OrderDetails
        {
            get { return _orderDetails; }
            set { Set(() => OrderDetails, ref _orderDetails, value); }
        }

        /// <summary>
        /// Gets or sets the previous location list.
        /// </summary>
        /// <value>The list of notification locations</value>
        public SpecialisedObservableCollection<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }

        /// <summary>
        /// Gets or sets the details.
        /// </summary>
        /// <value>The details.</value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the voyage details.
        /// </summary>
        /// <value>The details.</value>
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Gets or sets the supplier detail.
        /// </summary>
        /// <value>The supplier detail.</value>
        public ODSGasSupplyLogDetailViewModel OdsGasSupplyDetail
        {
            get { return _odsGasSupplyDetail; }
            set { Set(() => OdsGasSupplyDetail, ref _odsGasSupplyDetail, value); }
        }

        /// <summary>
        /// Gets or sets the part detail.
        /// </summary>
        /// <value>The part detail.</value>
        public SupplyDetailsCollectionViewModel SupplyList
        {
            get { return _supplyList; }
            set { Set(() => SupplyList, ref _supplyList, value); }
        }

        /// <summary>
        /// Set from the parameter. When true, RefreshAsync skips the requisition order lookup and
        /// saving leaves the existing order link unchanged.
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        /// <summary>
        /// Set from the parameter. In this mode the supply list is built from the requisition, and
        /// the order's ComponentId is copied onto the entry on save.
        /// </summary>
        public bool IsRequisitionMode
        {
            get { return _isRequisitionMode; }
            set { Set(() => IsRequisitionMode, ref _isRequisitionMode, value); }
        }

        #endregion Properties

        #region Commands
        /// <summary>
        /// Gets the navigate to spare item command.
        /// </summary>
        /// <value>The navigate to spare item command.</value>
        public RelayCommand<ODSGasSupplytoShipDetailViewModel> NavigateToPartViewCommand
        {
            get { return _navigateToPartViewCommand ?? (_navigateToPartViewCommand = new RelayCommand<ODSGasSupplytoShipDetailViewModel>(NavigatePart)); }
        }

        /// <summary>
        /// Opens the spare-part editor for the row's VivId under the current menu item. It needs
        /// _param, so RefreshAsync must already have run.
        /// </summary>
        private void NavigatePart(ODSGasSupplytoShipDetailViewModel selectedItem)
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, _param.MenuItem, selectedItem.VivId, null, null, true);
        }

        /// <summary>
        /// Created lazily. It can execute only while CanSaveODSDetail returns true, and
        /// RaiseCommandChanges re-queries that check.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveODSGasSupplyDetail, CanSaveODSDetail)); }
        }

        #endregion Commands
        /// <summary>
        /// Passes empty strings and null to the base. All real setup happens in RefreshAsync.
        /// </summary>
        public AddODSGasSupplyLogViewModel()
            : base(string.Empty, string.Empty, null)
        {
        }

        /// <summary>
        /// Left empty: the screen sets itself up from the navigation parameter in RefreshAsync, not
        /// here.
        /// </summary>
        protected override void Initialise()
        {
        }

        /// <summary>
        /// Loads the screen for the given EnvironmentalManagementParameter and does nothing when
        /// the parameter or its MenuItem is missing. The lock date is fetched before any detail
        /// view model exists so that MaxValidDate can pick it up. After that, a vessel id plus a
        /// discharge id selects the load path; otherwise a new blank entry is built.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            _param = parameter as EnvironmentalManagementParameter;

            if (_param != null && _param.MenuItem != null)
            {
                IsFromApprovePopup = _param.IsForApprove;
                IsRequisitionMode = _param.IsRequisitionMode;
                IsViewMode = _param.IsViewMode;
                _vesselId = _param.MenuItem.Identifier;
                _dischargeId = _param.WasteDischargeId;
                IsInEditMode = _param.IsEditMode;

                // A linked order is looked up only for a new entry opened from a requisition; in
                // edit mode the link comes from the stored entry instead.
                if (_param.RequisitionDetail != null && !IsInEditMode && IsRequisitionMode)
                {
                    await GetOrderDetails(new VesModuleAssociationDetail()
                    {
                        CoyId = _param.RequisitionDetail.CoyId,
                        OrderNo = _param.RequisitionDetail.OrderNumber
                    }, GetCurrentCancellationToken());
                }

                // The token created here is shared by the lock-date load and the loads that
                // follow.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                await GetElectronicLogbookLockDate(token);

                // Built early so header and save code always find a list. On the edit path,
                // SetMachineryDischargeDetailAsync replaces it with one built from the stored
                // order.
                SupplyList = new SupplyDetailsCollectionViewModel(NavigationContext, _vesselId, _dischargeId, _param.RequisitionDetail, IsRequisitionMode, RaiseCommandChanges);

                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    _isinitialised = true;
                    // Picks the title prefix. For example, CopyDischarge=true gives "Copy …" even
                    // in view mode, CopyDischarge=false with IsViewMode=true gives "View …", and
                    // otherwise the title is "Edit …".
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : (IsViewMode ? "View {0}" : "Edit {0}"), EnumsHelper.GetDescription(DischargeType.ODSGasShipSupplyLog));

                    await FetchDataAsync(_param.WasteDischargeId, _vesselId, token);
                }
                else
                {
                    Title = string.Format("Add {0}", EnumsHelper.GetDescription(DischargeType.ODSGasShipSupplyLog));
                    // Add path: a blank entry dated now, with attachments not yet tied to any
                    // source id.
                    CreateNewMachineryDischargeDetail();
                    InitialiseFileAttachments(_vesselId, null, DischargeType.ODSGasShipSupplyLog);

                    if (OdsGasSupplyDetail != null)
                    {
                        // The three loads run together. FromDate.Value cannot be null here because
                        // CreateNewMachineryDischargeDetail has just set it.
                        await Task.WhenAll(GetVesselHeaderDetail(_vesselId), SetLocationListAsync(token), GetVoyageDetailsAsync(OdsGasSupplyDetail.FromDate.Value, token));
                    }
                }
            }
        }


        /// <summary>
        /// Fetches location names for PreviousLocationList. A cancelled call leaves the response
        /// null, so the list is reset and left without new entries.
        /// </summary>
        private async Task SetLocationListAsync(System.Threading.CancellationToken token)
        {
            List<string> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The collection is created only on first use and afterwards reused after Cleanup, so
            // the bound instance never changes.
            if (PreviousLocationList == null)
            {
                PreviousLocationList = new SpecialisedObservableCollection<string>();
            }
            else
            {
                PreviousLocationList.Cleanup();
            }

            if (response != null && response.Any())
            {
                PreviousLocationList.AddRange(response);
            }
        }
        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The command field stays null until SaveCommand is first read, and again after
            // Cleanup.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        /// <returns><c>true</c> if this instance can close; otherwise, <c>false</c>.</returns>
        public override bool CanClose()
        {
            // Closing is blocked while this view model or the detail is busy, and also when no
            // detail exists, for example before RefreshAsync has built one.
            return !IsBusy && OdsGasSupplyDetail != null && !OdsGasSupplyDetail.IsBusy;
        }

        /// <summary>
        /// CanSaveODSDetail reads IsBusy, so every busy change must re-query the Save command.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Navigate to Vessel Details View
        /// </summary>
        private void NavigateVesselDetails()
        {
            if (VesselHeaderDetail != null
                && VesselHeaderDetail.VesselDetail != null
                && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name)
                && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(
                  VesselHeaderDetail.VesselDetail.Id, false, true);
            }
        }

        /// <summary>
        /// Revalidates the detail, but only after a Validate call has set _isValidate to true.
        /// </summary>
        private void RefreshValidate()
        {
            if (OdsGasSupplyDetail != null && _isValidate)
            {
                OdsGasSupplyDetail.Validate();
            }
        }

        /// <summary>
        /// Loads the stored entry and wraps it for editing, hooking the same three events that a
        /// new entry gets. If the load is cancelled or returns null, a blank entry is created
        /// instead. The header must already be loaded because the rebuilt supply list copies the
        /// vessel name from it.
        /// </summary>
        private async Task SetMachineryDischargeDetailAsync(string dischargeId, System.Threading.CancellationToken token)
        {
            ODSGasSupplyLogDetail entity = null;
            AddIsBusy();
            try
            {
                entity = await VMService.DataService.VesselEnvManService.GetODSGasSupplyLogDetail(dischargeId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (entity != null)
            {
                // MaxValidDate takes the lock date as it stands now, which is why RefreshAsync
                // loads the lock date before calling here.
                OdsGasSupplyDetail = new ODSGasSupplyLogDetailViewModel(entity, NavigationContext, false) { MaxValidDate = ElectronicLockDate };
                // DischargeMethod is forced to OverBoardDischarge whatever the stored entity
                // holds, the same value a new entry gets.
                OdsGasSupplyDetail.DischargeMethod = DischargeMethod.OverBoardDischarge;
                OdsGasSupplyDetail.SaveExecuted += AdditionalOperationalSaveExecuted;
                OdsGasSupplyDetail.PropertyChanged += OnPropertyChange;
                OdsGasSupplyDetail.StartOnlyDateChange += FetchVoyageDetails;

                // Only the first stored order link is used to fill OrderDetails.
                if (entity.PurchaseOrderLinkingDetail != null && entity.PurchaseOrderLinkingDetail.Any())
                    await GetOrderDetails(entity.PurchaseOrderLinkingDetail.FirstOrDefault(), token);

                // Replaces the list made in RefreshAsync so that it is built around the stored
                // order (or null), then fills it with one row per stored supply detail.
                SupplyList = new SupplyDetailsCollectionViewModel(NavigationContext, _vesselId, _dischargeId, OrderDetails != null ? OrderDetails.Entity : null, IsRequisitionMode, RaiseCommandChanges);
                SupplyList.VesselName = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
                if (SupplyList != null && entity.SupplyToShipDetail != null)
                {
                    SupplyList.AddRange(entity.SupplyToShipDetail.Select(x => new ODSGasSupplytoShipDetailViewModel(x, NavigationContext)));
                    // Called after the rows are added, so the count reflects the loaded rows.
                    SupplyList.SetActualCount();
                }
            }
            else
            {
                CreateNewMachineryDischargeDetail();
            }
        }

        /// <summary>
        /// Looks up a purchase order by company id and order number and maps it into the
        /// search-response shape that OrderDetails uses. When the call is cancelled or returns
        /// null, OrderDetails keeps its previous value.
        /// </summary>
        private async Task GetOrderDetails(VesModuleAssociationDetail detail, System.Threading.CancellationToken token)
        {
            AddIsBusy();
            OrderPreview response = null;
            try
            {

                response = await VMService.DataService.PurchasingDataserviceAPI.GetOrdersByAccountingCompanyIdAndOrderNumber(new GetOrdersByAccountingCompanyIdAndOrderNumberRequest()
                {
                    AccountingCompanyId = detail.CoyId,
                    OrderNumber = detail.OrderNo
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // Several targets share a source. AccountId fills both AccountId and
                // AccountCodeDescription, ReceivedDate fills both the expected-delivery and
                // received dates, ReceivedPort fills both port fields, RequisitionDate fills both
                // RequestedDate and RequisitionDate, and DepartmentShortCode goes into
                // DepartmentId.
                var detResponse = new VesselOrderSearchResponse()
                {
                    AccountCodeDescription = response.AccountId,
                    AccountId = response.AccountId,
                    CoyId = response.AccountingCompanyId,
                    ExpectDeliveryDate = response.ReceivedDate,
                    ExpectedDeliveryPort = response.ReceivedPort,
                    OrderDate = response.OrderDate,
                    OrderName = response.OrderTitle,
                    OrderNumber = response.OrderNumber,
                    OrderReceivedDate = response.ReceivedDate,
                    OrdId = response.OrderId,
                    PurchaseOrderPriority = response.OrderPriority,
                    PurchaseOrderStage = response.OrderStage,
                    PurchaseOrderStatus = response.OrderStatus,
                    PurchaseOrderType = response.OrderType,
                    ReceivedAtPort = response.ReceivedPort,
                    RequestedDate = response.RequisitionDate,
                    RequisitionDate = response.RequisitionDate,
                    DepartmentName = response.DepartmentName,
                    DepartmentId = response.DepartmentShortCode
                };

                OrderDetails = new VesselOrderSearchResponseViewModel(detResponse, NavigationContext, false) { VesselId = _vesselId };
            }
        }


        /// <summary>
        /// Creates the type of the new machinery discharge log.
        /// </summary>
        private void CreateNewMachineryDischargeDetail()
        {
            DateTime currentDate = DateTime.Now;
            OdsGasSupplyDetail = new ODSGasSupplyLogDetailViewModel(NavigationContext, false) { MaxValidDate = ElectronicLockDate };
            // Seconds and fractions are dropped, so for example 14:37:52.6 becomes 14:37:00 on the
            // same day.
            OdsGasSupplyDetail.FromDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, currentDate.Hour, currentDate.Minute, 0);
            OdsGasSupplyDetail.VesselId = _vesselId;
            OdsGasSupplyDetail.DischargeMethod = DischargeMethod.OverBoardDischarge;
            OdsGasSupplyDetail.SaveExecuted += AdditionalOperationalSaveExecuted;
            OdsGasSupplyDetail.PropertyChanged += OnPropertyChange;
            OdsGasSupplyDetail.StartOnlyDateChange += FetchVoyageDetails;
            OdsGasSupplyDetail.SetStartMarkDirty();
        }

        /// <summary>
        /// Waste Type Code on changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            RefreshValidate();
        }


        /// <summary>
        /// Every property change on the detail re-checks Save. A DischargeMethod change also
        /// revalidates once validation has run, and IsInternalTransfer changes get no extra
        /// handling.
        /// </summary>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
            switch (e.PropertyName)
            {
                case "DischargeMethod":
                    RefreshValidate();
                    break;
                case nameof(ODSGasSupplyLogDetailViewModel.IsInternalTransfer):
                    break;
            }
        }


        /// <summary>
        /// Handles the save executed event of the supply log detail.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void AdditionalOperationalSaveExecuted(object sender, Common.Events.EventArgs<bool> e)
        {
            if (e.Data && OdsGasSupplyDetail != null && OdsGasSupplyDetail.Entity != null)
            {
                Task uploadAttachments = UploadAttachments();
            }
        }

        /// <summary>
        /// Finishes a save that went through the detail. It uploads the entry's attachments under
        /// the saved DischargeId, uploads per-serial-number documents for supply rows, clears dirty
        /// flags and busy state, announces the change, notifies the parent, and closes the view.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (!string.IsNullOrWhiteSpace(OdsGasSupplyDetail.Entity.DischargeId) && Items != null && Items.Any())
            {
                // On Add the collection was created with no source id, so the new DischargeId is
                // filled in before uploading.
                Items.Parameters.SourceId = OdsGasSupplyDetail.Entity.DischargeId;

                bool response = false;

                AddIsBusy();
                try
                {
                    response = await Items.UploadAttachments(_vesselId, OdsGasSupplyDetail.Entity.DischargeId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.AIRPOLLUTIONPREVENTION_ODSGasSupplyLogEntry);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (OdsGasSupplyDetail != null
                    && OdsGasSupplyDetail.Entity != null
                    && OdsGasSupplyDetail.Entity.SupplyToShipDetail != null
                    && OdsGasSupplyDetail.Entity.SupplyToShipDetail.Any())
            {
                // For each saved supply detail with serial numbers, the matching row is the first
                // one that has the same VivId or the same PartName and has at least one
                // serial-number document entry.
                OdsGasSupplyDetail.Entity.SupplyToShipDetail.ForEach(x =>
                {
                    if (x.PartSerialNumberDetail != null
                    && x.PartSerialNumberDetail.Any()
                    && SupplyList != null
                    && SupplyList.Any(y => (y.VivId == x.VivId || y.PartName == x.PartName) && y.SerialNumberListForDocuments != null && y.SerialNumberListForDocuments.Any()))
                    {
                        var supplyDetail = SupplyList.FirstOrDefault(y => (y.VivId == x.VivId || y.PartName == x.PartName) && y.SerialNumberListForDocuments != null && y.SerialNumberListForDocuments.Any());

                        if (supplyDetail != null)
                        {
                            // Each non-deleted serial number is matched by SerialNumber to a
                            // non-deleted document entry, and that entry's documents are uploaded
                            // under the serial's SsnId. Serials with no SsnId or no documents are
                            // skipped.
                            x.PartSerialNumberDetail.Where(spare => !spare.IsDeleted)
                                .ToList().ForEach(async z =>
                                {
                                    var partDetail = supplyDetail.SerialNumberListForDocuments.FirstOrDefault(docDetail => !docDetail.IsDeleted && docDetail.SerialNumber == z.SerialNumber);
                                    if (!string.IsNullOrWhiteSpace(z.SsnId) && partDetail != null && partDetail.DocumentItems != null && partDetail.DocumentItems.Any())
                                    {
                                        // Overwrites the shared attachment source id with the
                                        // serial's id for this upload.
                                        Items.Parameters.SourceId = z.SsnId;

                                        bool response = false;

                                        AddIsBusy();
                                        try
                                        {
                                            response = await partDetail.DocumentItems.UploadAttachments(_vesselId, z.SsnId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.AIRPOLLUTIONPREVENTION_ODSGasSupplyLogEntry);
                                        }
                                        catch (OperationCanceledException)
                                        {
                                        }
                                        finally
                                        {
                                            RemoveIsBusy();
                                        }
                                    }
                                });
                        }
                    }
                });
            }

            // Resetting every dirty flag disables Save again and keeps the close path from seeing
            // unsaved changes.
            ClearAllIsDirty();

            ClearIsBusy();

            // Reports Add when no discharge id was passed in or the entry is a copy, and Edit
            // otherwise. For example, copying an existing entry with id "X" still reports Add for
            // the newly saved id.
            Messenger.Default.Send(new DischargeEntityChangeMessage(OdsGasSupplyDetail.Entity.DischargeId, DischargeType.ODSGasShipSupplyLog, string.IsNullOrWhiteSpace(_dischargeId) || IsCopyWaste() ? EvraTo.Framework.Common.Messaging.ChangeTypes.Add : EvraTo.Framework.Common.Messaging.ChangeTypes.Edit));


            if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
            {
                // MvvmLight delivers this only to recipients registered with ParentId as their
                // token; the message body is the saved discharge id.
                Messenger.Default.Send<string>(OdsGasSupplyDetail.DischargeId, _param.ParentId);
            }

            CloseAfterSave();
        }


        /// <summary>
        /// True only when a parameter exists and asks for a copy.
        /// </summary>
        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        /// <summary>
        /// Asks for the lock date of the registered ODS logbook, ODS gas supply log annexure, for
        /// this vessel. It does nothing without a vessel id. When a date comes back it sets
        /// ElectronicLockDate and the cut-off message; otherwise both keep their earlier values.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(System.Threading.CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Registered),
                    LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.ODSLogbook),
                    EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.ODSGasSupplyLog),
                };

                EnvironmentalLogbookDetail response = null;

                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate.Value;
                    CutOffDateMessage = String.Format("The {0} has been approved till {1}. No past dated entries can be added.", 
                        EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.ODSLogbook),
                        ElectronicLockDate.Value.ToLongDateString());
                }
            }
        }

        /// <summary>
        /// Edit and view load. The header is awaited first because the rebuilt supply list copies
        /// the vessel name from it; then the entry and the location list load together. Attachments
        /// and voyage details follow only when the entry has a start date.
        /// </summary>
        private async Task FetchDataAsync(string dischargeId, string vesselId, System.Threading.CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // Fetch Vessel Detail
                await GetVesselHeaderDetail(vesselId);

                await Task.WhenAll(SetMachineryDischargeDetailAsync(dischargeId, token), SetLocationListAsync(token));

                if(OdsGasSupplyDetail != null && OdsGasSupplyDetail.FromDate.HasValue)
                {
                    // Runs after the entry load so that DischargeId is the stored one; a copy
                    // still gets a null source id inside InitialiseFileAttachments.
                    InitialiseFileAttachments(_vesselId, OdsGasSupplyDetail.DischargeId, DischargeType.ODSGasShipSupplyLog);

                    await GetVoyageDetailsAsync(OdsGasSupplyDetail.FromDate.Value, token);
                }
            }
            catch (OperationCanceledException)
            {
              // ignore
            }
            finally
            {
                RemoveIsBusy();
            }

            // Runs after loading and after the finally block, so it still runs when a cancellation
            // cut the try block short.
            OdsGasSupplyDetail.SetStartMarkDirty();
        }

        /// <summary>
        /// Handler for the detail's start-date change. It renews the current cancellation token and
        /// reloads voyage details for the new date without awaiting them.
        /// </summary>
        private void FetchVoyageDetails()
        {
            if (OdsGasSupplyDetail != null && OdsGasSupplyDetail.FromDate.HasValue)
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                _ = GetVoyageDetailsAsync(OdsGasSupplyDetail.FromDate.Value, token);
            }
        }


        /// <summary>
        /// Fetches voyage details for the vessel on the given date. The old VoyageDetails is
        /// cleaned up and cleared before the response is checked, so a cancelled or empty call
        /// leaves the header with no voyage shown.
        /// </summary>
        private async Task GetVoyageDetailsAsync(DateTime date, System.Threading.CancellationToken token)
        {
            var request = new VesselVoyageRequest()
            {
                SelectedDate = date,
                VesselId = _vesselId
            };

            VesselVoyageResponse response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException)
            {
                // Ignore
            }
            finally
            {
                RemoveIsBusy();
            }

            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }

            if (response != null)
            {
                VoyageDetails = new VesselVoyageResponseViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// Creates the attachment collection the first time it is needed, wired to re-check Save on
        /// changes, and reloads it only for an existing entry that is not being copied. When
        /// copying, the source id stays null so the new entry does not point at the original
        /// record's attachments.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            if (Items == null && _param != null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new Common.ModuleNavigation.Common.AttachmentParameters
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.EnvironmentalManagement,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    IsAuditLog = true,
                    CanEditFunc = CanUpdateAttachment,
                    Category = DocumentCategory.AIRPOLLUTIONPREVENTION_ODSGasSupplyLogEntry,
                    EtxId = "GLAS00000082"
                });

                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            // On the add path dischargeId is null, so nothing is fetched.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Add, edit and delete of attachments are all allowed except in view mode.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Reuses the existing header view model and refreshes it for the vessel id, then copies
        /// the vessel name into the supply list if one exists. The name is left null when no vessel
        /// detail loaded.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();

            await VesselHeaderDetail.RefreshDetail();

            RemoveIsBusy();
            if (SupplyList != null)
                SupplyList.VesselName = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null;
        }

        /// <summary>
        /// Save is allowed when this screen's context is dirty and not busy, or when the parent
        /// context is dirty, or when the detail itself is dirty. Only the first condition checks
        /// busy state. For example, a dirty detail enables Save even while a load is running.
        /// </summary>
        private bool CanSaveODSDetail()
        {
            return (!IsBusy && NavigationContext != null && NavigationContext.IsDirty)
                || (NavigationContext != null && NavigationContext.ParentNavigationContext != null && NavigationContext.ParentNavigationContext.IsDirty)
                || (OdsGasSupplyDetail != null && OdsGasSupplyDetail.IsDirty);
        }

        /// <summary>
        /// Runs the base validation first, then the detail's. The detail's Validate is skipped when
        /// the base already failed, and the result is false whenever no detail exists. The outcome
        /// is stored so RefreshValidate knows whether to revalidate later.
        /// </summary>
        public override bool Validate()
        {
            _isValidate = base.Validate();

            _isValidate = OdsGasSupplyDetail != null && OdsGasSupplyDetail.Validate() && _isValidate;

            return _isValidate;
        }

        /// <summary>
        /// Save command handler. It writes the kept supply rows, the vessel id on spare parts, the
        /// order link and the component id into the entity before validating. Validation failure
        /// stops here with no dialog. Otherwise it either asks for confirmation or saves directly
        /// when opened from the approval popup.
        /// </summary>
        private void SaveODSGasSupplyDetail()
        {
            if (OdsGasSupplyDetail != null)
            {
                if (SupplyList != null && SupplyList.Any())
                {
                    // Keeps a row if it has a RodId or is not deleted. For example, a deleted row
                    // with a RodId is still sent, while a deleted row without one is dropped.
                    OdsGasSupplyDetail.Entity.SupplyToShipDetail = SupplyList.Where(y => !string.IsNullOrWhiteSpace(y.RodId) || !y.IsDeleted).Select(x => x.Entity).ToList();

                    if (OdsGasSupplyDetail.Entity.SupplyToShipDetail != null)
                    {
                        OdsGasSupplyDetail.Entity.SupplyToShipDetail.ForEach(x =>
                        {
                            // Spare parts without a vessel id inherit this screen's vessel.
                            if (x.SparePartDetail != null && string.IsNullOrWhiteSpace(x.SparePartDetail.VesId))
                            {
                                x.SparePartDetail.VesId = _vesselId;
                            }
                        });
                    }
                }

            }

            // The order link is rebuilt only outside edit mode, as a single Purchasing association
            // from the current OrderDetails; in edit mode the stored link stays as loaded.
            if (OrderDetails != null && !IsInEditMode && OdsGasSupplyDetail != null)
            {
                 OdsGasSupplyDetail.Entity.PurchaseOrderLinkingDetail = new List<VesModuleAssociationDetail>()
                {
                    new VesModuleAssociationDetail()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.Purchasing),
                        CoyId = OrderDetails.CoyId,
                        OrderNo = OrderDetails.OrderNumber,
                        RelatedId = null,
                        VesId = _vesselId,
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MachineryLog),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.ODSGasSuppyLog)
                    }
                };
            }

            // Applies in edit mode too, whenever an order is shown in requisition mode.
            if (OrderDetails != null && IsRequisitionMode)
            {
                OdsGasSupplyDetail.ComponentId = OrderDetails.ComponentId;
            }

            if (Validate())
            {
                if (!IsFromApprovePopup)
                {
                    var param = new DialogParameters()
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = (validuser) =>
                        {
                            if (validuser.HasValue && validuser.Value)
                            {
                                _ = SaveAsync();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(param);
                }
                else
                {
                    _ = SaveAsync();
                }
            }
        }

        /// <summary>
        /// When the entry or any supply row is dirty, it calls the detail's Save, and the remaining
        /// work falls to the SaveExecuted handler. When nothing there is dirty, it uploads
        /// attachments and serial documents here, clears flags, notifies the parent and closes,
        /// without sending the discharge change message.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                // Because && binds tighter than ||, this reads as (detail exists and is dirty) or
                // (the list exists and it or any row is dirty).
                if (OdsGasSupplyDetail != null && OdsGasSupplyDetail.IsDirty || (SupplyList != null && (SupplyList.Any(x => x.IsDirty) || SupplyList.IsDirty)))
                {
                    await OdsGasSupplyDetail.Save();
                }
                else
                {
                    if (Items != null && Items.Any())
                    {
                        // Uses the existing DischargeId; this branch runs for entries that were
                        // already saved.
                        await Items.UploadAttachments(_vesselId, OdsGasSupplyDetail.DischargeId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.AIRPOLLUTIONPREVENTION_ODSGasSupplyLogEntry);
                    }

                    if (OdsGasSupplyDetail != null
                        && OdsGasSupplyDetail.Entity != null
                        && OdsGasSupplyDetail.Entity.SupplyToShipDetail != null
                        && OdsGasSupplyDetail.Entity.SupplyToShipDetail.Any())
                    {
                        // Same matching and per-serial upload as in UploadAttachments, by VivId or
                        // PartName, then by SerialNumber.
                        OdsGasSupplyDetail.Entity.SupplyToShipDetail.ForEach(x =>
                        {
                            if (x.PartSerialNumberDetail != null
                            && x.PartSerialNumberDetail.Any()
                            && SupplyList != null
                            && SupplyList.Any(y => (y.VivId == x.VivId || y.PartName == x.PartName) && y.SerialNumberListForDocuments != null && y.SerialNumberListForDocuments.Any()))
                            {
                                var supplyDetail = SupplyList.FirstOrDefault(y => (y.VivId == x.VivId || y.PartName == x.PartName) && y.SerialNumberListForDocuments != null && y.SerialNumberListForDocuments.Any());

                                if (supplyDetail != null)
                                {
                                    x.PartSerialNumberDetail.Where(spare => !spare.IsDeleted)
                                        .ToList().ForEach(async z =>
                                        {
                                            var partDetail = supplyDetail.SerialNumberListForDocuments.FirstOrDefault(docDetail => !docDetail.IsDeleted && docDetail.SerialNumber == z.SerialNumber);
                                            if (!string.IsNullOrWhiteSpace(z.SsnId) && partDetail != null && partDetail.DocumentItems != null && partDetail.DocumentItems.Any())
                                            {
                                                Items.Parameters.SourceId = z.SsnId;

                                                bool response = false;

                                                AddIsBusy();
                                                try
                                                {
                                                    response = await partDetail.DocumentItems.UploadAttachments(_vesselId, z.SsnId, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.AIRPOLLUTIONPREVENTION_ODSGasSupplyLogEntry);
                                                }
                                                catch (OperationCanceledException)
                                                {
                                                }
                                                finally
                                                {
                                                    RemoveIsBusy();
                                                }
                                            }
                                        });
                                }
                            }
                        });
                    }

                    ClearAllIsDirty();

                    ClearIsBusy();
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send<string>(OdsGasSupplyDetail.DischargeId, _param.ParentId);
                    }

                    CloseAfterSave();
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Resets dirty state everywhere CanSaveODSDetail and the close logic look: the detail,
        /// each attachment, the supply list with each row and its serial documents, both navigation
        /// contexts, and this view model.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (OdsGasSupplyDetail != null)
            {
                OdsGasSupplyDetail.ClearIsDirty();
            }

            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }

            if (SupplyList != null)
            {
                SupplyList.ClearIsDirty();

                if (SupplyList != null && SupplyList.Any())
                {
                    SupplyList.ToList().ForEach(item =>
                    {
                        item.ClearIsDirty();
                        if(item.SerialNumberListForDocuments != null && item.SerialNumberListForDocuments.Any())
                        {
                            item.SerialNumberListForDocuments.ForEach(sp => sp.ClearIsDirty());
                        }
                    });
                }
            }

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();

                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }

            ClearIsDirty();
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }

            if (OdsGasSupplyDetail != null)
            {
                OdsGasSupplyDetail.SaveExecuted -= AdditionalOperationalSaveExecuted;
                OdsGasSupplyDetail.PropertyChanged -= OnPropertyChange;
                OdsGasSupplyDetail.Cleanup();
                OdsGasSupplyDetail = null;
            }

            if (SupplyList != null)
            {
                SupplyList.Cleanup();
                SupplyList = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }
    }
}
