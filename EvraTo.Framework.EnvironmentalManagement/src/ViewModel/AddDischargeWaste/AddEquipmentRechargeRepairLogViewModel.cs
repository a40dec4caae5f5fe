/*
 * Drives the add, edit and view screen for one equipment recharge or repair log entry.
 * RefreshAsync reads an EnvironmentalManagementParameter and loads the vessel header, logbook lock
 * date, equipment, activities and locations in parallel. It then either loads the saved entry and
 * its linked serial-number parts, or builds a new detail with optional preselected equipment and
 * activity. Parts are linked through a separate view reached by MapCommand and come back as a
 * Messenger message keyed by this view model's ID, which replaces PartList. SaveCommand validates
 * the detail and the parts that are not deleted, groups the parts into supply entries on the
 * detail entity, asks for confirmation unless the screen was opened from the approve popup, and
 * saves; attachment upload, parent notification and closing follow. Cleanup unregisters the
 * message and detaches the handlers that the refresh attached.
 */
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    /// <summary>
    /// Commands and save code read _parameter and _vesselId, which are only set at the start of
    /// RefreshAsync, so they rely on a refresh with an EnvironmentalManagementParameter having run
    /// first.
    /// </summary>
    public class AddEquipmentRechargeRepairLogViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Navigation parameter kept from RefreshAsync; MapPart, NavigatePart and the save paths
        /// read its MenuItem, WasteDischargeId and ParentId.
        /// </summary>
        private EnvironmentalManagementParameter _parameter;
        /// <summary>
        /// Taken from the parameter's MenuItem.Identifier and passed to every service request and
        /// to the attachment collection.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Number of parts in PartList whose IsDeleted is false; recomputed after loading, after a
        /// message adds parts and after an unmap.
        /// </summary>
        private int _partListCount;
        private bool _isFromApprovePopup;
        private bool _isViewMode;
        private bool _isInEditMode;
        private string _cutOffDateMessage;
        /// <summary>
        /// Lock date of the approved logbook; it stays null when the lookup returns no date, and it
        /// is handed to the detail as MaxValidDate.
        /// </summary>
        private DateTime? _electronicLockDate;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private string _usedQtyLabel;
        private VesselVoyageResponseViewModel _voyageDetails;
        private EquipmentRechargeRepairLogDetailViewModel _equipmentMaintenanceDetail;
        private List<EquipmentContainingODSDetailResponse> _equipmentList;
        private List<EnvironmentalManagerAttributeLookup> _activityList;
        private EnvironmentalManagerAttributeLookup _selectedActivity;
        private EquipmentContainingODSDetailResponse _selectedEquipment;
        private DocumentDetailCollectionViewModel _items;
        private List<string> _previousLocationList;
        /// <summary>
        /// Parts removed by the user or by an equipment or activity change stay in this collection
        /// with IsDeleted set, so counts, validation and save all filter on that flag.
        /// </summary>
        private SpecialisedObservableCollection<UniqueIdentifierSerialNumberDetailViewModel> _partList;
        private VoyageLookupControlViewModel _voyageLookupControl;

        #endregion

        #region RelayCommand

        /// <summary>
        /// Each command is built on the first read of its property, and Cleanup nulls these fields
        /// so a later read builds a fresh one.
        /// </summary>
        private RelayCommand<UniqueIdentifierSerialNumberDetailViewModel> _navigateToPartViewCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _mapCommand;
        private RelayCommand _unmapCommand;
        private RelayCommand _navigateDimensionsAndCapabilitiesCommand;

        #endregion

        #region Proerties

        public int PartListCount
        {
            get { return _partListCount; }
            set { Set(() => PartListCount, ref _partListCount, value); }
        }

        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }

        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }

        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            set { Set(() => ElectronicLockDate, ref _electronicLockDate, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Heading for the part quantity column; both ResetPartROBS and RefreshAsync derive it from
        /// SelectedActivity.
        /// </summary>
        public string UseQtyLabel
        {
            get { return _usedQtyLabel; }
            set { Set(() => UseQtyLabel, ref _usedQtyLabel, value); }
        }

        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        public EquipmentRechargeRepairLogDetailViewModel EquipmentMaintenanceDetail
        {
            get { return _equipmentMaintenanceDetail; }
            set { Set(() => EquipmentMaintenanceDetail, ref _equipmentMaintenanceDetail, value); }
        }

        public List<EquipmentContainingODSDetailResponse> EquipmentList
        {
            get { return _equipmentList; }
            set { Set(() => EquipmentList, ref _equipmentList, value); }
        }

        public List<EnvironmentalManagerAttributeLookup> ActivityList
        {
            get { return _activityList; }
            set { Set(() => ActivityList, ref _activityList, value); }
        }

        /// <summary>
        /// Unlike SelectedEquipment, this setter runs ResetPartROBS even when the same value is
        /// assigned again, so reassigning an activity still flags the parts deleted.
        /// </summary>
        public EnvironmentalManagerAttributeLookup SelectedActivity
        {
            get { return _selectedActivity; }
            set
            {
                Set(() => SelectedActivity, ref _selectedActivity, value);
                ResetPartROBS();
            }
        }
        /// <summary>
        /// Recomputes the quantity heading, refreshes command states and flags every current part
        /// deleted, since parts picked for one activity no longer apply to another.
        /// </summary>
        private void ResetPartROBS()
        {
            // Example: an activity whose EalId equals the key of RechargeRepairActivity.R gives
            // "RECHARGE\nQTY (KG)", any other activity gives "RECOVERED\nQTY (KG)", and no
            // activity gives "USED\nQTY (KG)".
            UseQtyLabel = SelectedActivity != null ? (SelectedActivity.EalId == EnumsHelper.GetKeyValue(RechargeRepairActivity.R) ? "RECHARGE\nQTY (KG)" : "RECOVERED\nQTY (KG)") : "USED\nQTY (KG)";
            RaiseCommandChanges();
            //clear qty
            if (PartList != null && PartList.Any())
            {
                // Dirty state is cleared before each part is flagged deleted; the parts are not
                // removed, so a part that has an SsnId is still sent with a later save.
                PartList.ToList().ForEach(x =>
                {
                    x.ClearIsDirty();
                    x.IsDeleted = true;
                });
            }
        }
        /// <summary>
        /// Only a real change to a non-null equipment, with a detail already present, copies
        /// ComponentId into PtrId (which CanMap needs) and flags the current parts deleted;
        /// assigning null changes neither the detail nor the parts.
        /// </summary>
        public EquipmentContainingODSDetailResponse SelectedEquipment
        {
            get { return _selectedEquipment; }
            set
            {
                if (Set(() => SelectedEquipment, ref _selectedEquipment, value))
                {
                    if (value != null && EquipmentMaintenanceDetail != null)
                    {
                        EquipmentMaintenanceDetail.PtrId = value.ComponentId;
                        EquipmentMaintenanceDetail.ComponentName = value.ComponentName;
                        RaiseCommandChanges();
                        //clear qty
                        if (PartList != null && PartList.Any())
                        {
                            PartList.ToList().ForEach(x =>
                            {
                                x.ClearIsDirty();
                                x.IsDeleted = true;
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets Items
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public List<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }

        /// <summary>
        /// Each instance is created in RefreshAsync with a selection callback; AddSerialNumbers
        /// clears it and refills it, and other code adds to it or marks entries deleted.
        /// </summary>
        public SpecialisedObservableCollection<UniqueIdentifierSerialNumberDetailViewModel> PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }

        public VoyageLookupControlViewModel VoyageLookupControl
        {
            get { return _voyageLookupControl; }
            set { Set(() => VoyageLookupControl, ref _voyageLookupControl, value); }
        }

        #endregion

        #region Command

        /// <summary>
        /// Opens the spare part editor for a part row passed as the command parameter.
        /// </summary>
        public RelayCommand<UniqueIdentifierSerialNumberDetailViewModel> NavigateToPartViewCommand
        {
            get
            {
                return _navigateToPartViewCommand ??
                    (_navigateToPartViewCommand = new RelayCommand<UniqueIdentifierSerialNumberDetailViewModel>(NavigatePart));
            }
        }

        private void NavigatePart(UniqueIdentifierSerialNumberDetailViewModel selectedItem)
        {
            // A part without a VivId has no spare record to open, so the command does nothing for
            // it.
            if (!string.IsNullOrWhiteSpace(selectedItem.VivId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, _parameter.MenuItem, selectedItem.VivId);
            }
        }

        public RelayCommand SaveCommand
        {
            // Enabled according to CanSaveDetails; RaiseCommandChanges re-evaluates it whenever
            // the detail, a part or the attachments change.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveDetails, CanSaveDetails)); }
        }

        public RelayCommand MapCommand
        {
            // Available only once the detail has both an activity and an equipment (PtrId).
            get { return _mapCommand ?? (_mapCommand = new RelayCommand(MapPart, CanMap)); }
        }

        public RelayCommand UnMapCommand
        {
            // Available only while a part row is selected; SelectedPartChanged refreshes it,
            // because RaiseCommandChanges does not include it.
            get { return _unmapCommand ?? (_unmapCommand = new RelayCommand(Unmap, CanUnMap)); }
        }

        public RelayCommand NavigateDimensionsAndCapabilitiesCommand
        {
            get { return _navigateDimensionsAndCapabilitiesCommand ?? (_navigateDimensionsAndCapabilitiesCommand = new RelayCommand(NavigateDimensionsAndCapabilities)); }
        }

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Lists published under this instance's ID plus "AddSerialNumber" reach AddSerialNumbers;
        /// Cleanup unregisters with the same token.
        /// </summary>
        public AddEquipmentRechargeRepairLogViewModel()
            : base(String.Empty)
        {
            Messenger.Default.Register<List<UniqueIdentifierSerialNumberDetailViewModel>>(this, ID + "AddSerialNumber", AddSerialNumbers);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs only for an EnvironmentalManagementParameter. It resets the per-view state, loads
        /// the lookups in parallel, then loads or creates the detail, then fetches the voyage and
        /// sets up the attachments, in that order.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is EnvironmentalManagementParameter)
            {
                // Computed before any activity is chosen in this refresh, so a first load shows
                // the used-quantity heading until an activity is selected.
                UseQtyLabel = SelectedActivity != null ? (SelectedActivity.EalId == EnumsHelper.GetKeyValue(RechargeRepairActivity.R) ? "RECHARGE\nQTY (KG)" : "RECOVERED\nQTY (KG)") : "USED\nQTY (KG)";
                _parameter = parameter as EnvironmentalManagementParameter;
                IsViewMode = _parameter.IsViewMode;
                IsInEditMode = _parameter.IsEditMode;
                _vesselId = _parameter.MenuItem.Identifier;
                IsFromApprovePopup = _parameter.IsForApprove;
                // A voyage chosen in the lookup control is written to the detail's VoyId through
                // SelectetalteFenChanged.
                VoyageLookupControl = new VoyageLookupControlViewModel(NavigationContext, true, false, SelectetalteFenChanged) { VesselId = _vesselId };
                PartList = new SpecialisedObservableCollection<UniqueIdentifierSerialNumberDetailViewModel>(NavigationContext);
                // A fresh part collection replaces any earlier one, and its selection changes
                // re-evaluate whether UnMap can run.
                PartList.OnSelectedItemChanged = SelectedPartChanged;

                // Every load in this refresh shares the token created here.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                //Fetching And Initialising Details
                await Task.WhenAll(GetVesselHeaderDetail(_vesselId),
                                    GetElectronicLogbookLockDate(token),
                                    GetEquipmentList(token),
                                    GetActivityList(token),
                                    SetLocationListAsync(token));

                // The lookups must have finished by now, because loading a saved entry matches its
                // PtrId and ActivityId against EquipmentList and ActivityList.
                if (IsInEditMode || IsViewMode)
                {

                    Title = string.Format(IsViewMode ? "View {0}" : "Edit {0}", EnumsHelper.GetDescription(DischargeType.RechargeRepairDetail));

                    //Fetch Details only in edit / view mode
                    await GetEquipmentMaintenanceLogDetail(_parameter.WasteDischargeId, token);
                    // Runs after the detail load, because the request reads SelectedEquipment's
                    // gas type and the rows read SelectedActivity. The setters above found
                    // PartList still empty, so they flagged no loaded part as deleted.
                    await GetPartList(_parameter.WasteDischargeId, token);
                }
                else
                {
                    Title = string.Format("Add {0}", EnumsHelper.GetDescription(DischargeType.RechargeRepairDetail));
                    // The detail must exist before the preselection below, because the
                    // SelectedEquipment setter copies the component only into an existing detail;
                    // the lock date is already known here from the parallel load.
                    EquipmentMaintenanceDetail = new EquipmentRechargeRepairLogDetailViewModel(NavigationContext) { MaxValidDate = ElectronicLockDate, VesselId = _vesselId };
                    EquipmentMaintenanceDetail.PropertyChanged += EquipmentMaintenanceDetail_PropertyChanged;
                    EquipmentMaintenanceDetail.StartOnlyDateChange += FetchVoyageDetails;
                    EquipmentMaintenanceDetail.SaveExecuted += EquipmentMaintenanceDetail_SaveExecuted;

                    if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ComponentId) && EquipmentList != null)
                    {
                        // A ComponentId or ActivityId in the parameter preselects the matching
                        // lookup entry; when there is no match, the selection is set to null.
                        SelectedEquipment = EquipmentList.Where(x => x.ComponentId == _parameter.ComponentId).FirstOrDefault();
                    }

                    if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ActivityId) && ActivityList != null)
                    {
                        SelectedActivity = ActivityList.Where(x => x.EalId == _parameter.ActivityId).FirstOrDefault();
                    }

                    EquipmentMaintenanceDetail.SetStartMarkDirty();
                }
                // The voyage shown is the one for the detail's FromDate, or for the current time
                // when no date is set.
                await GetVoyageDetailsAsync(EquipmentMaintenanceDetail?.FromDate ?? DateTime.Now, token);
                // Called for both add and edit; in add mode WasteDischargeId is typically empty,
                // so the attachments are created but not refreshed.
                InitialiseFileAttachments(_vesselId, _parameter.WasteDischargeId, DischargeType.RechargeRepairDetail);
            }
        }

        /// <summary>
        /// Loads the serial-number parts linked to the discharge, turns them into row view models
        /// and subscribes to each row, so a change to any part refreshes command states.
        /// </summary>
        private async Task GetPartList(string wasteDischargeId, CancellationToken token)
        {
            AddIsBusy();
            List<UniqueIdentifierSerialNumberDetail> serialNumberList = null;
            // The gas type comes from SelectedEquipment and is null when no equipment matched.
            var request = new UniqueIdentifierSerialNumberDetailRequest { EnzId = wasteDischargeId, OdsGasTypeId = SelectedEquipment?.OdsGasTypeId, VesselId = _vesselId };
            try
            {
                serialNumberList = await VMService.DataService.VesselEnvManService.GetUniqueIdentifierSerialNumberDetailToLink(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or empty fetch adds nothing, but existing rows are still subscribed and
            // counted below.
            if (serialNumberList != null && serialNumberList.Any())
            {
                // Rows are marked IsAdded when the selected activity is a recharge
                // (RechargeRepairActivity.R).
                PartList.AddRange(serialNumberList.Select(x => new UniqueIdentifierSerialNumberDetailViewModel(x, NavigationContext) { IsAdded = SelectedActivity.EalId == EnumsHelper.GetKeyValue(RechargeRepairActivity.R) }));
            }

            if (PartList != null && PartList.Any())
            {
                PartList.ToList().ForEach(x =>
                {
                    x.PropertyChanged += EquipmentMaintenanceDetail_PropertyChanged;
                    // SetStartMarkDirty runs after the subscription, once per row.
                    x.SetStartMarkDirty();
                });
            }
            PartListCount = PartList.Count(x => !x.IsDeleted);
        }

        /// <summary>
        /// Connected as PartList's selection callback; only the unmap command depends on the
        /// selection.
        /// </summary>
        private void SelectedPartChanged(UniqueIdentifierSerialNumberDetailViewModel detail)
        {
            if (UnMapCommand != null)
            {
                UnMapCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Loads the repair activity options into ActivityList; on cancellation ActivityList keeps
        /// its earlier value.
        /// </summary>
        private async Task GetActivityList(CancellationToken token)
        {
            AddIsBusy();
            EquipmentList = new List<EquipmentContainingODSDetailResponse>();
            try
            {
                // Only the EquipmentRepairActivity attribute type is requested.
                ActivityList = await VMService.DataService.VesselEnvManService.GetEnvironmentalManagerAttributeLookup(new List<EnvironmentAttributeLookup> { EnvironmentAttributeLookup.EquipmentRepairActivity }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Registers the equipment and activity blank checks when the base class initialises.
        /// </summary>
        protected override void Initialise()
        {
            AddValidation();
        }

        /// <summary>
        /// Closing is never blocked here.
        /// </summary>
        public override bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// Only commands already built are re-evaluated, because checking the fields avoids
        /// creating a command just to refresh it.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_navigateDimensionsAndCapabilitiesCommand != null)
                _navigateDimensionsAndCapabilitiesCommand.RaiseCanExecuteChanged();

            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            if (_mapCommand != null)
                _mapCommand.RaiseCanExecuteChanged();


            base.RaiseCommandChanges();
        }


        /// <summary>
        /// Receives the parts chosen in the linking view and replaces the whole list rather than
        /// merging; a null list is ignored.
        /// </summary>
        private void AddSerialNumbers(List<UniqueIdentifierSerialNumberDetailViewModel> partList)
        {
            if (partList != null)
            {
                //Clear any old selections
                if (PartList != null && PartList.Any())
                {
                    // Old rows are cleared of dirty state before removal, so they leave no pending
                    // changes behind.
                    PartList.ToList().ForEach(x => x.ClearIsDirty());
                    PartList.Clear();
                }
                // The screen is marked dirty so that the new set of parts enables saving.
                if (!IsDirty)
                    AddIsDirty();
                PartList.AddRange(partList);
                PartListCount = PartList.Count(x => !x.IsDeleted);
                RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Handles the detail's SaveExecuted event; only a successful save with an entity moves on
        /// to the attachment upload and closing.
        /// </summary>
        private void EquipmentMaintenanceDetail_SaveExecuted(object sender, Common.Events.EventArgs<bool> eventArgs)
        {
            if (eventArgs.Data && EquipmentMaintenanceDetail != null && EquipmentMaintenanceDetail.Entity != null)
            {
                // The task is not awaited, so this handler returns before the upload and close
                // have finished.
                var value = UploadAttachments();
            }
        }

        /// <summary>
        /// Finishes a save: it uploads any attachments against the saved DischargeId, then clears
        /// dirty state, closes, and notifies the parent and listeners. Each branch below ends this
        /// way, except that an upload failure returns first.
        /// </summary>
        private async Task UploadAttachments()
        {
            // Upload attachments if any exist, else reset state
            if (Items != null && Items.Any())
            {
                // Attachments need a DischargeId to be uploaded against; without one, the else
                // branch closes without uploading and without broadcasting a change.
                if (!string.IsNullOrWhiteSpace(EquipmentMaintenanceDetail.Entity.DischargeId))
                {
                    var response = false;
                    AddIsBusy();
                    try
                    {
                        response = await Items.UploadAttachments(_vesselId, EquipmentMaintenanceDetail.Entity.DischargeId, DocumentCategory.EquipmentMaintenanceLogbook);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A failed upload keeps the screen open and dirty. Nothing to upload, as
                    // when the attachments are unchanged, is no failure.
                    if (!response && Items.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty))
                    {
                        return;
                    }

                    // Dirty flags on the attachments, parts, the navigation context and its parent
                    // are all cleared before the view closes.
                    ClearAllIsDirty();
                    ClearIsBusy();

                    CloseAfterSave();
                    if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                    {
                        // The parent view is told the DischargeId through a message sent under its
                        // ParentId token.
                        Messenger.Default.Send(EquipmentMaintenanceDetail.Entity.DischargeId, _parameter.ParentId);
                    }

                    // The change is reported as Added when the screen was opened without a
                    // WasteDischargeId, and as Updated otherwise.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(EquipmentMaintenanceDetail.Entity.DischargeId, DischargeType.RechargeRepairDetail, string.IsNullOrWhiteSpace(_parameter.WasteDischargeId) ? ChangeTypes.Added : ChangeTypes.Updated));

                }
                else
                {
                    // Closes without uploading and without a change message, still telling the
                    // parent the empty DischargeId.
                    if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                    {
                        Messenger.Default.Send(EquipmentMaintenanceDetail.Entity.DischargeId, _parameter.ParentId);
                    }
                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();
                }
            }
            else
            {
                // With no attachments there is nothing to upload, so the entry is reported as
                // changed and the view closes straight away.
                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                {
                    Messenger.Default.Send(EquipmentMaintenanceDetail.Entity.DischargeId, _parameter.ParentId);
                }
                ClearAllIsDirty();
                ClearIsBusy();
                Messenger.Default.Send(new DischargeEntityChangeMessage(EquipmentMaintenanceDetail.Entity.DischargeId, DischargeType.RechargeRepairDetail, string.IsNullOrWhiteSpace(_parameter.WasteDischargeId) ? ChangeTypes.Added : ChangeTypes.Updated));
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Runs when the detail raises StartOnlyDateChange; it fetches the voyage for the new
        /// FromDate, and does nothing when no date is set.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs eventArgs)
        {
            if (EquipmentMaintenanceDetail != null && EquipmentMaintenanceDetail.FromDate.HasValue)
            {
                ReleaseCurrentCancelationToken();
                var cancelToken = GetCurrentCancellationToken();
                // The fetch is started without being awaited, so VoyageDetails updates once it
                // completes.
                var value = GetVoyageDetailsAsync(EquipmentMaintenanceDetail.FromDate.Value, cancelToken);
            }
        }

        /// <summary>
        /// Subscribed to the detail and to every loaded part, so a change to any of them
        /// re-evaluates the commands.
        /// </summary>
        void EquipmentMaintenanceDetail_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clears dirty state everywhere the screen tracks it, including the parent navigation
        /// context, so no unsaved-change state is left for this entry.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
            if (PartList != null && PartList.Any())
            {
                PartList.ClearIsDirty();
                PartList.ToList().ForEach(item => item.ClearIsDirty());
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null) { NavigationContext.ParentNavigationContext.ClearIsDirty(); }
            }
            if (EquipmentMaintenanceDetail != null)
            {
                EquipmentMaintenanceDetail.ClearIsDirty();
            }
            ClearIsDirty();
        }

        /// <summary>
        /// Loads the location options into PreviousLocationList.
        /// </summary>
        private async Task SetLocationListAsync(CancellationToken token)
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

            // The old list is emptied first, so after a cancelled or empty fetch the property
            // holds an empty list (or stays null) rather than stale entries.
            if (PreviousLocationList != null)
                PreviousLocationList.Clear();

            if (response != null && response.Any())
            {
                PreviousLocationList = new List<string>(response);
            }
        }

        /// <summary>
        /// Creates the attachment collection only once per instance and refreshes it from the
        /// server only when a discharge id exists.
        /// </summary>
        private void InitialiseFileAttachments(string vesselId, string dischargeId, DischargeType type)
        {
            if (Items == null)
            {
                // Adding, deleting and editing attachments are all gated by CanUpdateAttachment,
                // so none of them are allowed in view mode.
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = dischargeId,
                    VesselId = vesselId,
                    DocumentSubModule = SubModule.Environment,
                    IsAuditLog = true,
                    Category = DocumentCategory.EquipmentMaintenanceLogbook,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    CanEditFunc = CanUpdateAttachment,
                    IsLinkButtonVisible = true
                    ,
                    EtxId = "GLAS00000082",//Upload Document
                });
                // Adding or removing an attachment re-evaluates the commands, which lets new
                // attachments enable save.
                Items.OnDocumentCollectionChanged += this.RaiseCommandChanges;
            }
            if (!string.IsNullOrWhiteSpace(dischargeId))
            {
                //Refresh
                Items.Refresh();
            }
        }

        /// <summary>
        /// Attachments can be changed only outside view mode; the argument is ignored.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// A blank equipment or activity gives a validation message; a non-blank one gives an empty
        /// string.
        /// </summary>
        private void AddValidation()
        {
            AddPropertyValidation(() => SelectedEquipment, () => SelectedEquipment == null ? "Equipment cannot be blank." : string.Empty);
            AddPropertyValidation(() => SelectedActivity, () => SelectedActivity == null ? "Activity cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Loads the equipment that contains ODS for the vessel.
        /// </summary>
        private async Task GetEquipmentList(CancellationToken cancelToken)
        {
            AddIsBusy();
            var request = new EquipmentContainingODSDetailRequest { VesselId = _vesselId };
            // A fresh empty list is assigned before the call, so a cancelled or empty response
            // leaves EquipmentList empty rather than null or stale.
            EquipmentList = new List<EquipmentContainingODSDetailResponse>();
            try
            {
                var response = await VMService.DataService.VesselEnvManService.GetEquipmentContainingODSDetail(request, cancelToken);
                if (response != null && response.Any())
                {
                    EquipmentList.AddRange(response);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the saved entry in edit and view mode, selects its equipment, activity and voyage,
        /// and attaches the same handlers as add mode. An empty id skips all of this, leaving
        /// EquipmentMaintenanceDetail as it was.
        /// </summary>
        private async Task GetEquipmentMaintenanceLogDetail(string dischargeId, CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(dischargeId))
            {
                AddIsBusy();
                EquipmentRechargeRepairLogDetail response = null;
                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEquipmentRechargeRepairLogDetail(dischargeId, cancelToken);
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
                    EquipmentMaintenanceDetail = new EquipmentRechargeRepairLogDetailViewModel(response, NavigationContext);
                    // An id that is not in the lookup lists selects null. PartList is still empty
                    // at this point, so the setters flag no parts deleted.
                    SelectedEquipment = EquipmentList.Where(x => x.ComponentId == response.PtrId).FirstOrDefault();
                    SelectedActivity = ActivityList.Where(x => x.EalId == response.ActivityId).FirstOrDefault();
                    if (VoyageLookupControl != null && !string.IsNullOrWhiteSpace(response.VoyId))
                    {
                        // The voyage lookup shows the saved voyage only when the entry has a
                        // VoyId.
                        VoyageLookupControl.UpdateSelectionFromId(response.VoyId);
                    }
                }
                else
                {
                    // A cancelled or missing response still yields an empty detail, so later code
                    // that reads EquipmentMaintenanceDetail finds an object.
                    EquipmentMaintenanceDetail = new EquipmentRechargeRepairLogDetailViewModel(NavigationContext);
                }
                // Whichever detail was built gets the handlers Cleanup later detaches, and the
                // lock date that was loaded in parallel.
                EquipmentMaintenanceDetail.PropertyChanged += EquipmentMaintenanceDetail_PropertyChanged;
                EquipmentMaintenanceDetail.StartOnlyDateChange += FetchVoyageDetails;
                EquipmentMaintenanceDetail.MaxValidDate = ElectronicLockDate;
                EquipmentMaintenanceDetail.SaveExecuted += EquipmentMaintenanceDetail_SaveExecuted;

                EquipmentMaintenanceDetail.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Reuses the header view model across refreshes and only points it at the given vessel
        /// before reloading.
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
        }

        /// <summary>
        /// Reads the approved lock date of the equipment maintenance logbook and, when there is
        /// one, builds the cut-off message shown to the user.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The request asks for the Approved status, Annexure1 and the
                // EquipmentMaintenanceLogbook type.
                var request = new EnvironmentalLogbookDetail { VesselId = _vesselId, StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved), EalIdAnnexure = EnumsHelper.GetKeyValue(ODSAnnexure.Annexure1), LogbookTypeId = EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.EquipmentMaintenanceLogbook) };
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
                    ElectronicLockDate = response.LogbookLockDate;
                    // Example: a lock date of 5 March gives "The <logbook description> has been
                    // approved till <long date for 5 March>. No past dated entries can be added.",
                    // with the date written in the long date format of the current culture.
                    CutOffDateMessage = $"The {EnumsHelper.GetDescription(EnvironmentalManagerLogbookType.EquipmentMaintenanceLogbook)} has been approved till {ElectronicLockDate.Value.ToLongDateString()}. No past dated entries can be added.";
                }
            }
        }

        /// <summary>
        /// Get vessel voyage details on demand
        /// </summary>
        /// <param name="date"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            // Whatever the outcome, the previous VoyageDetails is cleaned up and replaced, so a
            // cancelled or empty fetch leaves VoyageDetails null.
            var request = new VesselVoyageRequest { SelectedDate = date, VesselId = _vesselId };
            VesselVoyageResponse response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException)
            {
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
        /// Opens the vessel listing item only when the header has both a vessel name and an id.
        /// </summary>
        private void NavigateVessel()
        {
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.VesselDetail.Id);
            }
        }

        /// <summary>
        /// Requires at least one part that is not deleted and validates each of those parts. A null
        /// PartList passes without any part check.
        /// </summary>
        public override bool Validate()
        {
            bool isValidate = true;
            if (PartList != null && !PartList.Any(x => !x.IsDeleted))
            {
                // All parts deleted, or none added, shows the alert and fails.
                VMService.DialogService.AlertOnUI(MessageType.Alert, "At least one recharge detail is required.");
                isValidate = false;
            }
            else if (PartList != null && PartList.Any(x => !x.IsDeleted))
            {
                // Each part's Validate runs before the running result is combined, so every part
                // shows its errors. Example: with parts A (invalid), B (valid) and C (deleted), A
                // and B are validated, C is skipped, and the result is false.
                PartList.Where(x => !x.IsDeleted).ToList().ForEach(y => isValidate = y.Validate() && isValidate);
            }
            return isValidate;
        }
        /// <summary>
        /// Validates, groups the parts into supply entries on the detail entity, then saves either
        /// straight away (from the approve popup) or after the user confirms.
        /// </summary>
        private void SaveDetails()
        {
            var isvalid = EquipmentMaintenanceDetail.Validate();
            // The detail was validated on the line above, so its errors appear even when the part
            // validation fails.
            var isValidate = Validate() && isvalid;
            if (isValidate)
            {
                var supplyList = new List<ODSGasSupplytoShipDetail>();
                // Assign equipment detail list

                PartList.Where(x => !string.IsNullOrWhiteSpace(x.SsnId) || !x.IsDeleted).ToList().ForEach(partDetail =>
                {
                    // Every part taken into the save is stamped with the unique-identifier-page
                    // source and the New status.
                    partDetail.MlaIdUISource = EnumsHelper.GetKeyValue(SpareSerailNoUISource.UniqueIdentifierPage);
                    partDetail.MlaIdStatus = EnumsHelper.GetKeyValue(SpareSerialNoStatus.New);

                    // A supply entry is added only for a VivId or PartName not already in the
                    // list. Example: two parts with no SupplyDetail, both with VivId V1 and
                    // PartName P, give one entry; a third part with no VivId and PartName Q gives
                    // a second entry.
                    if ((!string.IsNullOrWhiteSpace(partDetail.VivId) && !supplyList.Any(y => y.VivId == partDetail.VivId)) ||
                            (!string.IsNullOrWhiteSpace(partDetail.PartName) && !supplyList.Any(y => y.PartName == partDetail.PartName)))
                    {
                        if (partDetail.SupplyDetail != null)
                        {
                            supplyList.Add(partDetail.SupplyDetail.Entity);
                        }
                        else
                        {
                            // Without a SupplyDetail, a bare entry carrying just the part's VivId
                            // and PartName is created.
                            supplyList.Add(new ODSGasSupplytoShipDetail { VivId = partDetail.VivId, PartName = partDetail.PartName });
                        }
                    }
                });

                if (supplyList != null && supplyList.Any())
                {
                    supplyList.ForEach(x =>
                    {
                        if (x.SparePartDetail != null)
                        {
                            // Spare part records in the supply entries are given this vessel's id.
                            x.SparePartDetail.VesId = _vesselId;
                        }
                        if (!string.IsNullOrWhiteSpace(x.VivId))
                        {
                            x.SerialNumberDetail = new List<UniqueIdentifierSerialNumberDetail>();
                            // An entry with a VivId collects every included part with that VivId.
                            // Included parts are those not deleted, plus deleted ones that carry
                            // an SsnId.
                            x.SerialNumberDetail = PartList.Where(y => (!string.IsNullOrWhiteSpace(y.SsnId) || !y.IsDeleted) && y.VivId == x.VivId).Select(z => z.Entity).ToList();
                        }
                        else if (!string.IsNullOrWhiteSpace(x.PartName))
                        {
                            x.SerialNumberDetail = new List<UniqueIdentifierSerialNumberDetail>();
                            // An entry with only a PartName collects included parts that have no
                            // VivId and the same name, so parts with a VivId are never counted
                            // twice.
                            x.SerialNumberDetail = PartList.Where(y => (!string.IsNullOrWhiteSpace(y.SsnId) || !y.IsDeleted) && string.IsNullOrWhiteSpace(y.VivId) && y.PartName == x.PartName).Select(z => z.Entity).ToList();
                        }
                     
                    });
                    if (EquipmentMaintenanceDetail != null && EquipmentMaintenanceDetail.Entity != null)
                    {
                        EquipmentMaintenanceDetail.Entity.PartDetail = supplyList;
                    }
                }

                // Outside the approve popup, the user must confirm the reminder about submitting
                // for approval before anything is saved.
                if (!IsFromApprovePopup)
                {
                    var alertParams = new DialogParameters
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = ((bool? validuser) =>
                        {
                            if (validuser.HasValue && validuser.Value)
                            {
                                var value = SaveAsync();
                            }
                        })
                    };
                    VMService.DialogService.Confirm(alertParams);
                }
                else
                {
                    var value = SaveAsync();
                }
            }
        }


        /// <summary>
        /// Saves the detail when it is new or anything is dirty. Otherwise it uploads attachments,
        /// reports the change and closes directly; after a detail save,
        /// EquipmentMaintenanceDetail_SaveExecuted handles those steps when the detail raises its
        /// event.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                if (EquipmentMaintenanceDetail != null)
                {
                    // mark isdirty for new nav context item
                    if ((EquipmentMaintenanceDetail.IsNew || ((NavigationContext != null && NavigationContext.IsDirty))) || EquipmentMaintenanceDetail.IsDirty)
                    {
                        await EquipmentMaintenanceDetail.Save(); // Save will do both Equipment Rep & part detail save
                    }
                    else
                    {
                        // Upload attachments if any exist, else reset state
                        if (Items != null && Items.Any())
                        {
                            // On this path the upload result is not checked, so the view closes
                            // even if the upload fails.
                            await Items.UploadAttachments(_vesselId, EquipmentMaintenanceDetail.Entity.DischargeId, DocumentCategory.EquipmentMaintenanceLogbook);
                        }

                        // Added or Updated is chosen as in UploadAttachments, from whether the
                        // parameter carried a WasteDischargeId.
                        Messenger.Default.Send(new DischargeEntityChangeMessage(EquipmentMaintenanceDetail.Entity.DischargeId, DischargeType.RechargeRepairDetail, string.IsNullOrWhiteSpace(_parameter.WasteDischargeId) ? ChangeTypes.Added : ChangeTypes.Updated));

                        if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.ParentId))
                        {
                            Messenger.Default.Send(EquipmentMaintenanceDetail.Entity.DischargeId, _parameter.ParentId);
                        }

                        ClearAllIsDirty();
                        ClearIsBusy();

                        CloseAfterSave();
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Save is enabled when the screen is not busy and the navigation context is dirty, or
        /// whenever an attachment is new or dirty, even while the screen is busy.
        /// </summary>
        private bool CanSaveDetails()
        {
            return (!IsBusy && ((NavigationContext != null && NavigationContext.IsDirty))) ||
                (Items != null && Items.Any(x => x.IsNew || x.IsDirty));
        }

        /// <summary>
        /// Opens the vessel item only when the header has a vessel detail with a name and an id.
        /// </summary>
        private void NavigateDimensionsAndCapabilities()
        {
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselHeaderDetail.VesselDetail.Id, true, false);
            }
        }

        /// <summary>
        /// Asks for confirmation and then flags the selected part deleted instead of removing it,
        /// so a part with an SsnId is still included in the next save.
        /// </summary>
        private void Unmap()
        {
            DialogParameters alertParams = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = ((value) =>
                {
                    if (Equals(value, true))
                    {
                        AddIsBusy();
                        // Clearing the selection afterwards makes UnMap unavailable until another
                        // row is picked.
                        PartList.SelectedItem.IsDeleted = true;
                        PartList.SelectedItem = null;
                        RemoveIsBusy();
                        RaiseCommandChanges();
                        // A null PartList gives a count of zero.
                        PartListCount = PartList != null ? PartList.Count(x => !x.IsDeleted) : 0;
                    }
                })
            };

            VMService.DialogService.Confirm(alertParams);
        }
        /// <summary>
        /// True only while a row is selected in PartList.
        /// </summary>
        private bool CanUnMap()
        {
            return PartList != null && PartList.SelectedItem != null;
        }
        /// <summary>
        /// Both the activity and the equipment (PtrId) must be set on the detail.
        /// </summary>
        private bool CanMap()
        {
            return EquipmentMaintenanceDetail != null && !string.IsNullOrWhiteSpace(EquipmentMaintenanceDetail.ActivityId) && !string.IsNullOrWhiteSpace(EquipmentMaintenanceDetail.PtrId);
        }
        /// <summary>
        /// Opens the linking view with a snapshot list of the current parts, including deleted
        /// ones, and with this view's ID as ParentId. Part-added mode is on for a recharge
        /// activity.
        /// </summary>
        private void MapPart()
        {
            EnvironmentalManagementParameter parameter = new EnvironmentalManagementParameter
            {
                MenuItem = _parameter.MenuItem,
                WasteDischargeId = _parameter.WasteDischargeId,
                SharedObject = PartList.ToList().Select(x => x).ToList(),
                IsPartAddedMode = EquipmentMaintenanceDetail.ActivityId == EnumsHelper.GetKeyValue(RechargeRepairActivity.R) ? true : false,
                ParentId = ID,
                GasTypeId = SelectedEquipment?.OdsGasTypeId,
                GasType = SelectedEquipment?.Type,
                SelectedEquipment = SelectedEquipment
            };
            // The chosen parts come back through the message registered in the constructor.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditEventTypeView(NavigationContext, parameter, "LinkUniqueIdentifierNavigationView");
        }
        /// <summary>
        /// Copies the chosen voyage id to the detail; no selection, or a blank id, clears VoyId.
        /// </summary>
        private void SelectetalteFenChanged(VoyageSearchResponseViewModel selectedItem)
        {
            if (EquipmentMaintenanceDetail != null)
            {
                if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VoyageId))
                {
                    EquipmentMaintenanceDetail.VoyId = selectedItem.VoyageId;
                }
                else
                {
                    EquipmentMaintenanceDetail.VoyId = null;
                }
            }
        }
        /// <summary>
        /// Undoes what the constructor and refresh set up: it unregisters the message, detaches the
        /// detail handlers, cleans up child view models and releases the lookups.
        /// </summary>
        public override void Cleanup()
        {
            // The token must match the one used to register, or the registration would stay in
            // place.
            Messenger.Default.Unregister<List<UniqueIdentifierSerialNumberDetailViewModel>>(this, ID + "AddSerialNumber", AddSerialNumbers);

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
            if (EquipmentMaintenanceDetail != null)
            {
                EquipmentMaintenanceDetail.PropertyChanged -= EquipmentMaintenanceDetail_PropertyChanged;
                EquipmentMaintenanceDetail.StartOnlyDateChange -= FetchVoyageDetails;
                EquipmentMaintenanceDetail.SaveExecuted -= EquipmentMaintenanceDetail_SaveExecuted;
                EquipmentMaintenanceDetail.Cleanup();
                EquipmentMaintenanceDetail = null;
            }
            if (EquipmentList != null)
            {
                EquipmentList.Clear();
                EquipmentList = null;
            }
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            if (PartList != null)
            {
                PartList.Cleanup();
                PartList = null;
            }
            if (ActivityList != null)
            {
                ActivityList.Clear();
                ActivityList = null;
            }
            // The detail and PartList are already null here, so clearing SelectedEquipment changes
            // no detail. Clearing SelectedActivity only resets the heading to the used-quantity
            // text and refreshes the commands.
            SelectedEquipment = null;
            SelectedActivity = null;
            // Nulling the fields means any later read of a command property builds a new command.
            _navigateDimensionsAndCapabilitiesCommand = null;
            _saveCommand = null;
            _mapCommand = null;
            _unmapCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
