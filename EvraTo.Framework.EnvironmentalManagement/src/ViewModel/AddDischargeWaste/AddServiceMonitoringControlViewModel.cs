/*
 * Edits the record that marks monitoring equipment as back in service after a failure event, and
 * shows that failure event beside it. Refresh reads the navigation parameter first. In edit, view
 * or copy mode it starts FetchDataAsync; in add mode it builds a blank detail and starts a batch
 * of lookups. Each async load raises and lowers the shared busy counter, and property changes on
 * the detail and its parts feed RaiseCommandChanges, which re-checks the save command. Saving
 * copies defect links and additional-detail answers onto the entity, validates, asks for
 * confirmation and calls the detail's Save. SaveExecuted then uploads attachments, sends messenger
 * notifications and closes the screen, and Cleanup undoes the constructor's registrations and the
 * event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.General;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    /// <summary>
    /// This view model records that monitoring equipment is back in service after a failure event.
    /// The failure event is held in FailureMonitoringDetail and the new record in
    /// ServiceMonitoringDetail.
    /// </summary>
    public class AddServiceMonitoringControlViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set in ExtractParameters from the parameter's MenuItem.Identifier, or null when there is
        /// no menu item. It is passed to every vessel-scoped request, to the defect navigation
        /// calls and to new records, and the edit-mode branch of Refresh does not run without it.
        /// </summary>
        private string _vesselId;
        private ComponentCategoryTreeResponseViewModel _selectedTreeComponent;
        /// <summary>
        /// Navigation parameter captured by ExtractParameters. Most methods read it directly to
        /// choose the mode, the discharge type, copy behaviour and the parent ID that receives
        /// notifications.
        /// </summary>
        private EnvironmentalManagementParameter _param;
        /// <summary>
        /// Set to true at the end of the add branch of Refresh. SaveAsync then calls Save even when
        /// nothing is dirty, and the change messages report Insert rather than Update.
        /// </summary>
        private bool _isEntityCreated;
        private bool _isinitialised;
        private bool _isAtPortEnabled;
        private bool _isAtSeaEnabled;
        private bool _isFromApprovePopup;
        private bool _isViewMode;
        private DateTime? _electronicLockDate;
        private string _cutOffDateMessage;
        private bool _isDefectListEnable;
        private SpecialisedObservableCollection<DefectWorkBasketResponseViewModel> _defectlist;
        private DefectWorkBasketResponseViewModel _selectedDefect;
        private bool _isAutoApproval;
        private HierarchyExplorerControlViewModel _hierarchyExplorer;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselVoyageResponseViewModel _voyageDetails;
        /// <summary>
        /// Both details share one type. This one holds the failure event and is shown for
        /// reference; the other holds the record being edited.
        /// </summary>
        private FailureOfMonitoringControlDetailViewModel _failureMonitoringDetail;
        private FailureOfMonitoringControlDetailViewModel _serviceMonitoringDetail;
        private List<string> _latitudeDirectionList;
        private List<string> _longitudeDirectionList;
        private SpecialisedObservableCollection<string> _previousLocationList;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private DocumentDetailCollectionViewModel _items;
        private SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>
            _additionalDetalControlList;

        private bool _isAdditionalDetailVisible;
        private VoyageLookupControlViewModel _voyageLookupControl;
        private bool _isVoiIdSelected;

        #endregion

        #region Properties

        /// <summary>
        /// Enabled only while the record is new. For oil and Annex A records it also needs the
        /// parameter's ApplicableForPort flag. Refresh sets it in add mode and FetchDataAsync sets
        /// it after loading.
        /// </summary>
        public bool IsAtPortEnabled
        {
            get { return _isAtPortEnabled; }
            set { Set(() => IsAtPortEnabled, ref _isAtPortEnabled, value); }
        }

        public bool IsAtSeaEnabled
        {
            get { return _isAtSeaEnabled; }
            set { Set(() => IsAtSeaEnabled, ref _isAtSeaEnabled, value); }
        }

        /// <summary>
        /// Copied from the parameter's IsForApprove flag. When it is true, saving skips the "submit
        /// for approval" confirmation.
        /// </summary>
        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }

        /// <summary>
        /// Copied from the parameter. It chooses the "View" title, turns off attachment add, edit
        /// and delete through CanUpdateAttachment, and is passed to each additional-detail control.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        /// <summary>
        /// Filled from the logbook lock response and never reset. GetElectronicLogbookLockDate
        /// compares it with the failure start date to pick the record's latest allowed date.
        /// </summary>
        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            set { Set(() => ElectronicLockDate, ref _electronicLockDate, value); }
        }

        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }

        /// <summary>
        /// Set to true once a detail response has arrived. SaveServiceMonitoringDetail rebuilds the
        /// defect links only while it is true, so a save with no loaded response leaves the
        /// entity's links alone.
        /// </summary>
        public bool IsDefectListEnable
        {
            get { return _isDefectListEnable; }
            set { Set(() => IsDefectListEnable, ref _isDefectListEnable, value); }
        }

        /// <summary>
        /// Replaced as a whole when data loads, extended by the link and add-defect messages, and
        /// shortened by unlink. Create and link are refused while it holds any entry.
        /// </summary>
        public SpecialisedObservableCollection<DefectWorkBasketResponseViewModel> Defectlist
        {
            get { return _defectlist; }
            set { Set(() => Defectlist, ref _defectlist, value); }
        }

        public DefectWorkBasketResponseViewModel SelectedDefect
        {
            get { return _selectedDefect; }
            set
            {
                Set(() => SelectedDefect, ref _selectedDefect, value);
                // The unlink command depends on there being a selection.
                if (UnlinkDefectCommand != null)
                {
                    UnlinkDefectCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Filled by CheckIsDischargeAutoApproval. A cancelled request leaves the previous value.
        /// </summary>
        public bool IsAutoApproval
        {
            get { return _isAutoApproval; }
            set { Set(() => IsAutoApproval, ref _isAutoApproval, value); }
        }

        public HierarchyExplorerControlViewModel HierarchyExplorer
        {
            get { return _hierarchyExplorer; }
            set { Set(() => HierarchyExplorer, ref _hierarchyExplorer, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        /// <summary>
        /// In add mode it is loaded from the parameter's discharge ID; in edit mode it comes from
        /// the response's LinkedEventDetail. Its start date feeds the date boundary, and its defect
        /// links are marked deleted at save when the defect is no longer listed.
        /// </summary>
        public FailureOfMonitoringControlDetailViewModel FailureMonitoringDetail
        {
            get { return _failureMonitoringDetail; }
            set { Set(() => FailureMonitoringDetail, ref _failureMonitoringDetail, value); }
        }

        /// <summary>
        /// Replaced by CreateNewDischargeDetail or SetDischargeDetailAsync. Each of these also
        /// wires SaveExecuted and the PropertyChanged handlers for the detail and its
        /// WasteDischarge and OilRecordDetail parts.
        /// </summary>
        public FailureOfMonitoringControlDetailViewModel ServiceMonitoringDetail
        {
            get { return _serviceMonitoringDetail; }
            set { Set(() => ServiceMonitoringDetail, ref _serviceMonitoringDetail, value); }
        }

        /// <summary>
        /// Filled with "N" and "S" by InitialiseLatitudeLongitudeDirection. The trimmed direction
        /// codes from the loaded details must match these entries.
        /// </summary>
        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
        }

        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }
            set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
        }

        /// <summary>
        /// Location suggestions from GetAdvanceNotificationLocation. SetLocationListAsync reuses
        /// the same collection and refills it.
        /// </summary>
        public SpecialisedObservableCollection<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }


        /// <summary>
        /// Recreated by BindCrewLookUp. SelectedCrewChanged copies its selection into the oil
        /// record's officer fields.
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        /// <summary>
        /// Attachment collection, created once by InitialiseFileAttachments. Its collection-changed
        /// event refreshes the save command, and new or dirty items make saving possible even while
        /// the screen is busy.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Filled by GetAditionalDetaillsAsync. At save, each control's Entity is copied into the
        /// entity's AdditionalDetails list.
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>
            AdditionalDetalControlList
        {
            get { return _additionalDetalControlList; }
            set { Set(() => AdditionalDetalControlList, ref _additionalDetalControlList, value); }
        }

        /// <summary>
        /// True only when the mapping response had entries. Validate checks the additional-detail
        /// controls only while it is true.
        /// </summary>
        public bool IsAdditionalDetailVisible
        {
            get { return _isAdditionalDetailVisible; }
            set { Set(() => IsAdditionalDetailVisible, ref _isAdditionalDetailVisible, value); }
        }

        /// <summary>
        /// Recreated on every Refresh. It is created before the data loads so that
        /// SetDischargeDetailAsync can restore a stored voyage into it.
        /// </summary>
        public VoyageLookupControlViewModel VoyageLookupControl
        {
            get { return _voyageLookupControl; }
            set { Set(() => VoyageLookupControl, ref _voyageLookupControl, value); }
        }

        /// <summary>
        /// Mirrors whether WasteDischarge.VoyId holds a non-blank value after each voyage
        /// selection.
        /// </summary>
        public bool IsVoiIdSelected
        {
            get { return _isVoiIdSelected; }
            set { Set(() => IsVoiIdSelected, ref _isVoiIdSelected, value); }
        }

        #endregion

        #region Commands Declaration and Initializattion

        private RelayCommand _saveCommand;
        private RelayCommand _navigateCreateDefect;
        private RelayCommand _linkDefectCommand;
        private RelayCommand _unlinkDefectCommand;
        private RelayCommand<DefectWorkBasketResponseViewModel> _navigateDefectDetailsCommand;

        /// <summary>
        /// Created lazily. Its CanExecute is CanSaveServiceMonitoringDetail, which
        /// RaiseCommandChanges re-checks whenever busy state, detail properties or attachments
        /// change.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SaveServiceMonitoringDetail, CanSaveServiceMonitoringDetail)); }
        }

        /// <summary>
        /// Has no CanExecute. The one-defect rule is checked inside NavigateToCreateDefect and
        /// shows a warning instead.
        /// </summary>
        public RelayCommand NavigateCreateDefect
        {
            get
            {
                return _navigateCreateDefect ?? (_navigateCreateDefect = new RelayCommand(NavigateToCreateDefect));
            }
        }

        public RelayCommand LinkDefectCommand { get { return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(LinkDefect)); } }

        /// <summary>
        /// CanExecute depends on SelectedDefect, and that property's setter refreshes it.
        /// </summary>
        public RelayCommand UnlinkDefectCommand { get { return _unlinkDefectCommand ?? (_unlinkDefectCommand = new RelayCommand(UnlinkDefect, CanUnlinkDefect)); } }

        public RelayCommand<DefectWorkBasketResponseViewModel> NavigateDefectDetailsCommand
        {
            get
            {
                // The command parameter is the defect row whose DwoId is opened.
                return _navigateDefectDetailsCommand ?? (_navigateDefectDetailsCommand = new RelayCommand<DefectWorkBasketResponseViewModel>(NavigateDefectDetails));
            }
        }

        #endregion

        /// <summary>
        /// Defect link, create-component and defect-added messages are keyed by this screen's ID,
        /// and the link message is keyed by the ID plus "LinkDefect".
        /// </summary>
        public AddServiceMonitoringControlViewModel() : base(string.Empty, string.Empty, null)
        {
            // Registration happens in the constructor, so replies can arrive at any time after
            // construction. DefectAdded and OnDefectLinked append to Defectlist, which Initialise
            // creates.
            Messenger.Default.Register<List<DefectWorkBasketResponseViewModel>>(this, ID + "LinkDefect", OnDefectLinked);
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Register<DefectWorkOrderViewModel>(this, ID, DefectAdded);
        }

        /// <summary>
        /// Prepares the fixed direction lists and an empty defect list before any data is loaded.
        /// </summary>
        protected override void Initialise()
        {
            InitialiseLatitudeLongitudeDirection();
            Defectlist = new SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>(this.NavigationContext);
        }

        protected override void Refresh(object parameter)
        {
            // Must run first, because the title, vessel ID, view mode and every branch below read
            // the fields it sets.
            ExtractParameters(parameter);

            // The selection callback writes the chosen voyage ID into the current WasteDischarge.
            // Selections made before a detail exists are not stored.
            VoyageLookupControl = new VoyageLookupControlViewModel(NavigationContext, true, false,
                SelectetalteFenChanged)
            {
                VesselId = _vesselId
            };

            // With no parameter only the voyage lookup is built. Edit mode without a vessel ID
            // matches neither branch, so nothing loads.
            if (_param != null)
            {
                // Edit, view and copy all need a vessel and an existing discharge ID. Add mode
                // only needs the discharge ID of the failure event, which becomes ParentEnhId.
                if (!string.IsNullOrWhiteSpace(_vesselId) &&
                    !string.IsNullOrWhiteSpace(_param.WasteDischargeId) && _param.IsEditMode)
                {
                    _isinitialised = true;

                    // Copy takes precedence over view and edit when choosing the title.
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : IsViewMode ? "View {0}" : "Edit {0}", GetDischargeType().GetDescription());

                    // Token for the edit-mode load; FetchDataAsync passes it to both of its
                    // batches.
                    var cancellationToken = GetCurrentCancellationToken();

                    // The load is started without being awaited, and its progress is shown through
                    // the busy counter.
                    var task = FetchDataAsync(cancellationToken);
                }
                else if (!string.IsNullOrWhiteSpace(_param.WasteDischargeId) && !_param.IsEditMode)
                {
                    // The explorer is keyed by the failure event's discharge ID. The edit path
                    // keys it by ParentEnhId, which is the same failure event.
                    InitialiseHierarchyExplorer(_param.WasteDischargeId);

                    Title = string.Format("Add {0}", GetDischargeType().GetDescription());

                    // Must run before the port/sea flags and the lookup batch, because both read
                    // ServiceMonitoringDetail.
                    CreateNewDischargeDetail();
                    // New records enable both port and sea; oil and Annex A records narrow this by
                    // applicability below.
                    IsAtPortEnabled = IsAtSeaEnabled = ServiceMonitoringDetail != null && ServiceMonitoringDetail.IsNew;
                    if (ServiceMonitoringDetail != null &&
                        (_param.DischargedType == DischargeType.OilRecord ||
                         _param.DischargedType == DischargeType.AnnexfleetA))
                    {
                        // Example: an oil record with ApplicableForPort true and ApplicableForSea
                        // false gives port enabled and sea disabled. CreateNewDischargeDetail has
                        // already defaulted the method to InPort for that case.
                        IsAtPortEnabled = _param.ApplicableForPort && ServiceMonitoringDetail.IsNew;
                        IsAtSeaEnabled = _param.ApplicableForSea && ServiceMonitoringDetail.IsNew;
                    }

                    // A null discharge ID leaves the attachment list empty with nothing to
                    // refresh.
                    InitialiseFileAttachments(null);
                    // A new detail has no officer yet, so the crew lookup starts without a
                    // pre-seeded entry.
                    BindCrewLookUp();
                    var token = GetCurrentCancellationToken();
                    // This batch is started but not awaited, so _isinitialised and
                    // _isEntityCreated are set before any of the loads finish. It reads
                    // ServiceMonitoringDetail.WasteDischarge, which CreateNewDischargeDetail has
                    // just assigned.
                    var task = Task.WhenAll(
                        GetFailureMonitoringDetail(_param.WasteDischargeId, token),
                        GetWasteTypeAsync(ServiceMonitoringDetail.WasteDischarge.DischargeMethod, token),
                        GetVesselHeaderDetail(_vesselId),
                        GetVoyageDetailsAsync(DateTime.Now, token),
                        SetLocationListAsync(token),
                        CheckIsDischargeAutoApproval(token),
                        GetAditionalDetaillsAsync(_param.WasteDischargeId, token));

                    _isinitialised = false;
                    _isEntityCreated = true;
                }
            }
        }

        /// <summary>
        /// Parameters of any other type are ignored, so the previous _param, view mode and vessel
        /// ID stay as they were.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is EnvironmentalManagementParameter)
            {
                _param = parameter as EnvironmentalManagementParameter;

                if (_param != null)
                {
                    IsFromApprovePopup = _param.IsForApprove;
                    IsViewMode = _param.IsViewMode;
                    _vesselId = _param.MenuItem != null ? _param.MenuItem.Identifier : null;
                }
            }
        }

        /// <summary>
        /// Callback from VoyageLookupControl. A null selection or a blank voyage ID clears VoyId,
        /// and IsVoiIdSelected is then recomputed from the stored value.
        /// </summary>
        private void SelectetalteFenChanged(VoyageSearchResponseViewModel selectedItem)
        {
            if (ServiceMonitoringDetail != null && ServiceMonitoringDetail.WasteDischarge != null)
            {
                if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VoyageId))
                {
                    ServiceMonitoringDetail.WasteDischarge.VoyId = selectedItem.VoyageId;
                }
                else
                {
                    ServiceMonitoringDetail.WasteDischarge.VoyId = null;
                }

                IsVoiIdSelected = !string.IsNullOrWhiteSpace(ServiceMonitoringDetail.WasteDischarge.VoyId);
            }
        }

        /// <summary>
        /// Loads the failure event in add mode. Its defects become the new record's starting defect
        /// list, which the next save turns into links for the new record.
        /// </summary>
        private async Task GetFailureMonitoringDetail(string wasteDischargeId, CancellationToken token)
        {
            FailureOfMonitoringControlDetail response = null;
            AddIsBusy();
            try
            {
                // A cancellation leaves response null, so the else branch below runs as well.
                response =
                    await VMService.DataService.VesselEnvManService.GetFailureOfMonitoringControlDetail(
                        wasteDischargeId,
                        token);
            }
            catch (OperationCanceledException)
            {
                /* Not required to handle. Simply, not to proceed any further. */
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                if (response.DefectDetail != null && response.DefectDetail.Any())
                {
                    // Each stored defect is wrapped as a row bound to this screen's navigation
                    // context.
                    Defectlist =
                        new SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>(
                            response.DefectDetail.Select(
                                x => new DefectWorkBasketResponseViewModel(x, NavigationContext, false)));
                }
                else
                {
                    Defectlist = new SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>(
                            NavigationContext);
                }

                // Only set here when a response arrived, so a missing failure event leaves defect
                // linking off for saving.
                IsDefectListEnable = true;

                if(response.WasteDischargeDetail!=null)
                {
                    // Direction codes are trimmed so that values padded by the data store match
                    // the "N"/"S"/"E"/"W" entries in the lists.
                    response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection?.Trim();
                    response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection?.Trim();
                    response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection?.Trim();
                    response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection?.Trim();
                }
                FailureMonitoringDetail = new FailureOfMonitoringControlDetailViewModel(response,
                    NavigationContext, false);


            }
            else
            {
                // When the failure event cannot be loaded, a blank service detail is created
                // instead, replacing the one built in Refresh.
                CreateNewDischargeDetail();
            }

            if (Defectlist != null && Defectlist.Any())
            {
                // The defects' IsRwdEnable state is re-raised through this view model's
                // PropertyChanged.
                Defectlist.ToList()
                    .ForEach(
                        x =>
                            RaisePropertyChanged(() => x.IsRwdEnable));
            }

            // The lock date is fetched after the failure detail is set, because the date boundary
            // is derived from the failure start date.
            await GetElectronicLogbookLockDate(token);
        }

        /// <summary>
        /// The save command is refreshed before the base class refreshes its own commands.
        /// OnIsBusyChanged, the detail property handlers and attachment changes all call this.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Example: while any load holds the busy counter, IsBusy is true and closing is refused
        /// until every load has released it.
        /// </summary>
        public override bool CanClose()
        {
            // Closing is allowed when no detail exists. Otherwise it needs the screen and all
            // three detail parts to be idle, and the oil record and waste discharge parts to be
            // present.
            return ServiceMonitoringDetail == null || (!IsBusy && ServiceMonitoringDetail != null &&
                                                       !ServiceMonitoringDetail.IsBusy &&
                                                       ServiceMonitoringDetail.OilRecordDetail != null &&
                                                       !ServiceMonitoringDetail.OilRecordDetail.IsBusy &&
                                                       ServiceMonitoringDetail.WasteDischarge != null &&
                                                       !ServiceMonitoringDetail.WasteDischarge.IsBusy);
        }

        /// <summary>
        /// CanSaveServiceMonitoringDetail reads IsBusy, so the command is re-checked on every busy
        /// change.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }

        public override bool Validate()
        {
            var isValid = true;

            // Each attachment must have a title.
            if (Items != null && (Items.Any(item => string.IsNullOrWhiteSpace(item.Title))))
            {
                // The warning is shown once, however many attachments lack a title, and validation
                // goes on to the other checks.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Enter Mandatory details...");
                isValid = false;
            }

            if (IsAdditionalDetailVisible)
            {
                // Every check runs even after a failure, so all messages are shown; isValid is
                // placed last in each expression to keep the evaluation going.
                isValid = AdditionalDetalControlList != null && AdditionalDetalControlList.All(x => x.Validate()) && isValid;
            }


            // A missing detail makes the whole result false even when the other checks pass.
            isValid = ServiceMonitoringDetail != null && ServiceMonitoringDetail.Validate() && isValid;
            isValid = base.Validate() && isValid;

            return isValid;
        }

        #region Private Methods

        /// <summary>
        /// Asks for waste types that match the discharge type and the method passed in. In add mode
        /// that method is the default set by CreateNewDischargeDetail; in edit mode it is the
        /// loaded value.
        /// </summary>
        private async Task GetWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            List<Lookup> response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(
                    new GetCargoWasteTypeRequest
                    {
                        DischargeType = GetDischargeType(),
                        Method = dischargeMethod
                    }, token);
            }
            catch (OperationCanceledException)
            {
                /* Not required to handle. Simply, not to proceed any further. */
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                if (ServiceMonitoringDetail != null && ServiceMonitoringDetail.OilRecordDetail != null)
                {
                    // The first lookup returned becomes the default waste type.
                    ServiceMonitoringDetail.OilRecordDetail.WasteTypeLookup = response.FirstOrDefault();
                    // The code, identifier and description all come from that same first lookup:
                    // its Description, Identifier and LongDescription.
                    ServiceMonitoringDetail.OilRecordDetail.WasteTypeCode = response.FirstOrDefault().Description;
                    ServiceMonitoringDetail.OilRecordDetail.WasteTypeCodeId = response.FirstOrDefault().Identifier;
                    ServiceMonitoringDetail.OilRecordDetail.WasteTypeDescription = response.FirstOrDefault().LongDescription;
                }

                // This dereferences ServiceMonitoringDetail without a null check, unlike the block
                // above.
                if (ServiceMonitoringDetail.IsNew)
                {
                    // Sub-item codes are only defaulted for new records, so edited records keep
                    // their stored values.
                    await UpdateListTransferMethodByBoolean(GetCurrentCancellationToken());
                }
            }
        }

        /// <summary>
        /// Looks up oil sub-items for the waste type code set by GetWasteTypeAsync and applies the
        /// first one as the default. When no code was set, nothing is requested.
        /// </summary>
        private async Task UpdateListTransferMethodByBoolean(CancellationToken token)
        {
            List<OilItems> response = null;

            if (ServiceMonitoringDetail != null && ServiceMonitoringDetail.OilRecordDetail != null &&
                !string.IsNullOrWhiteSpace(ServiceMonitoringDetail.OilRecordDetail.WasteTypeCode))
            {
                AddIsBusy();

                try
                {
                    // The item type is the discharge type's key value converted to an integer.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(
                        new GetOilItemSubCodeRequest
                        {
                            EnoCode = ServiceMonitoringDetail.OilRecordDetail.WasteTypeCode,
                            EnoType = Convert.ToInt32(GetDischargeType().GetKeyValue())
                        }, token);
                }
                catch (OperationCanceledException)
                {
                    /* Not required to handle. Simply, not to proceed any further. */
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null && response.Any())
                {
                    if (ServiceMonitoringDetail != null && ServiceMonitoringDetail.OilRecordDetail != null)
                    {
                        ServiceMonitoringDetail.OilRecordDetail.WasteTypeSubItemId = response.FirstOrDefault().EnoId;
                        ServiceMonitoringDetail.OilRecordDetail.WasteTypeSubItemOptionType =
                            response.FirstOrDefault().EalIdOptionType;
                        // A null EnoItemNo leaves the sub-item code null; a value of 3 becomes
                        // "3".
                        ServiceMonitoringDetail.OilRecordDetail.WasteTypeSubItemCode =
                            response.FirstOrDefault().EnoItemNo.HasValue
                                ? response.FirstOrDefault().EnoItemNo.Value.ToString()
                                : null;
                        ServiceMonitoringDetail.OilRecordDetail.WasteTypeSubItemDescription = response.FirstOrDefault().EnoDescription; 
                        // The start mark is reset after the defaults are applied, so these values
                        // do not count as user changes.
                        ServiceMonitoringDetail.OilRecordDetail.SetStartMarkDirty();

                    }
                }
            }
        }

        /// <summary>
        /// Runs when the defect editor reports a new defect under this screen's ID. The row is
        /// built as an open defect work order from the returned fields, without a status lookup.
        /// </summary>
        private void DefectAdded(DefectWorkOrderViewModel defect)
        {
            Defectlist.Add(new DefectWorkBasketResponseViewModel(new DefectWorkBasketResponse
            {
                DefectNumber = defect.DefectNumber,
                DefectName = defect.DefectName,
                DwoId = defect.DwoId,
                EstimatedCompleteDate = defect.EstimatedCompletionDate,
                OriginalDueDate = defect.OriginalDueDate,
                Category = defect.Category,
                Status = DefectWorkOrderStatus.Open.GetDescription(),
                StatusDescription = "Defect Work Order",
                StatusId = DefectWorkOrderStatus.Open.GetKeyValue()
            }, NavigationContext, false));
            // AddIsDirty is called only when the screen is clean, so the dirty state is not
            // counted twice.
            if (!IsDirty)
            {
                AddIsDirty();
            }

            // After the add, every row's IsRwdEnable notification is raised again so the view
            // refreshes those flags.
            if (Defectlist != null && Defectlist.Any())
            {
                Defectlist.ToList()
                    .ForEach(
                        x =>
                            RaisePropertyChanged(() => x.IsRwdEnable));
            }
        }

        /// <summary>
        /// Opens an existing defect by its DwoId, with no category or component. The form name
        /// falls back to "Technical Defect" when the global setting is missing or blank.
        /// </summary>
        private void NavigateDefectDetails(DefectWorkBasketResponseViewModel defect)
        {
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, null, null,
                _vesselId, _vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null
                    ? _vesselHeaderDetail.VesselDetail.Name
                    : null, defect.DwoId,
                VMService.ModuleService.GlobalSettings != null &&
                !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName)
                    ? VMService.ModuleService.GlobalSettings.DefectFormName
                    : "Technical Defect", null, false, true);
        }

        /// <summary>
        /// Handles the component-tree reply that arrives as a dictionary keyed by this screen's ID,
        /// and opens a new defect against the chosen component.
        /// </summary>
        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            Dictionary<string, object> response = parameter;

            if (response != null)
            {
                // Indexing a missing key throws KeyNotFoundException. A value of another type
                // becomes null through the "as" cast, and the check below then skips navigation.
                _selectedTreeComponent =
                    response["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                // This is an unchecked cast, so the message must carry a bool under
                // "ComponentSelectionMandatory" or an exception is thrown.
                var componentSelectionMandatory = (bool)response["ComponentSelectionMandatory"];

                // Navigation needs both a vessel and a component; otherwise the reply is dropped.
                if (!string.IsNullOrWhiteSpace(_vesselId) && _selectedTreeComponent != null)
                {
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID,
                        _selectedTreeComponent.CategoryId, _selectedTreeComponent.ComponentId, _vesselId,
                        _vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null
                            ? _vesselHeaderDetail.VesselDetail.Name
                            : null, null,
                        VMService.ModuleService.GlobalSettings != null &&
                        !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName)
                            ? VMService.ModuleService.GlobalSettings.DefectFormName
                            : "Technical Defect", _selectedTreeComponent.ParentComponentId,
                        componentSelectionMandatory);
                }
            }
        }

        /// <summary>
        /// Receives the link dialog's selection. The screen is marked dirty and the commands are
        /// refreshed even when the list or the selection is null.
        /// </summary>
        private void OnDefectLinked(List<DefectWorkBasketResponseViewModel> defect)
        {
            if (Defectlist != null && defect != null)
            {
                // The IsRwdEnable notifications are raised before the linked defects are added to
                // the list.
                defect
                    .ForEach(
                        x =>
                            RaisePropertyChanged(() => x.IsRwdEnable));
                Defectlist.AddRange(defect);
            }

            if (!IsDirty)
            {
                AddIsDirty();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Only an explicit Yes (true) unlinks; No or closing the dialog (false or null) leaves the
        /// list unchanged. Removing the only defect allows create and link again.
        /// </summary>
        private void OnUnlinkConfirmationClosed(bool? shouldUnlink)
        {
            if (shouldUnlink == true)
            {
                if (_defectlist != null && _selectedDefect != null)
                {
                    // The selected defect is cleaned up before removal, so it must not be used
                    // afterwards.
                    _selectedDefect.Cleanup();
                    Defectlist.Remove(_selectedDefect);
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                    RaiseCommandChanges();
                }
            }
        }

        private bool CanUnlinkDefect()
        {
            return SelectedDefect != null;
        }

        /// <summary>
        /// The unlink itself happens in OnUnlinkConfirmationClosed after the dialog closes.
        /// </summary>
        private void UnlinkDefect()
        {
            VMService.DialogService.Confirm(GetUnlinkConfirmationDialog());
        }

        private DialogParameters GetUnlinkConfirmationDialog()
        {
            return new DialogParameters
            {
                CancelButtonContent = "No",
                Closed = OnUnlinkConfirmationClosed,
                Content = "Are you sure you want to unlink selected defect?",
                OkButtonContent = "Yes"
            };
        }

        /// <summary>
        /// Both paths end with the defect editor reporting back through DefectAdded. The tree path
        /// first goes through NavigateAddDefect.
        /// </summary>
        private void NavigateToCreateDefect()
        {
            // Only one defect may be linked to an event, so create and link are both blocked while
            // the list has any entries.
            if (CheckDefectListNull())
            {
                // When a component is already selected in the hierarchy explorer, the defect is
                // created against it. Otherwise the user is first sent to the system-area
                // component tree.
                if (_hierarchyExplorer != null && _hierarchyExplorer.SelectedComponent != null && !string.IsNullOrWhiteSpace(_hierarchyExplorer.SelectedComponent.PgrId))
                {
                    // With a component selected but no vessel ID, nothing happens and no tree is
                    // shown.
                    if (!string.IsNullOrWhiteSpace(_vesselId))
                    {
                        VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID,
                            _hierarchyExplorer.SelectedComponent.PgrId, _hierarchyExplorer.SelectedComponent.PtrId, _vesselId,
                            _vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null
                                ? _vesselHeaderDetail.VesselDetail.Name
                                : null, null,
                            VMService.ModuleService.GlobalSettings != null &&
                            !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName)
                                ? VMService.ModuleService.GlobalSettings.DefectFormName
                                : "Technical Defect");
                    }
                }
                else
                {
                    // ParentId tells the tree which screen the reply is for, matching the ID used
                    // for the dictionary registration in the constructor.
                    var parameter = new Dictionary<string, object>
                    {
                        {"VesselId", _vesselId},
                        {
                            "VesselName",
                            _vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null
                                ? _vesselHeaderDetail.VesselDetail.Name
                                : null
                        },
                        {"ChangeSystemArea", false},
                        {"ComponentSelectionMandatory", false},
                        {"ParentId", ID},
                        {"SystemAreaOriginModule", VesselModules.EnvironmentalManagement.GetKeyValue()}
                    };

                    VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext,
                        parameter);
                }
            }
        }

        /// <summary>
        /// Returns true when adding is allowed, that is when the list is null or empty. With one
        /// linked defect it warns and returns false.
        /// </summary>
        private bool CheckDefectListNull()
        {
            if (Defectlist != null && Defectlist.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Only one defect can be linked.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The link dialog's reply comes back through OnDefectLinked under the ID plus
        /// "LinkDefect".
        /// </summary>
        private void LinkDefect()
        {
            if (CheckDefectListNull())
            {
                VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext,
                    GetDefectParameters());
            }
        }

        /// <summary>
        /// IsSingleSelect is true to match the one-defect rule, and ParentId routes the reply back
        /// to this screen.
        /// </summary>
        private Dictionary<string, object> GetDefectParameters()
        {
            return new Dictionary<string, object>
            {
                {"ParentId", ID},
                {"VesselId", _vesselId},
                {"IsFinalSave", false},
                {"IsSingleSelect", true},
                {
                    "VesselName",
                    _vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null
                        ? _vesselHeaderDetail.VesselDetail.Name
                        : null
                }
            };
        }

        /// <summary>
        /// Each call replaces the explorer. The explorer uses single selection, is scoped to the
        /// given discharge ID as its source, and has its buttons off.
        /// </summary>
        private void InitialiseHierarchyExplorer(string dischargeId)
        {
            var parameters = new HierarchyExplorerParameter(_vesselId, _param.MenuItem.DisplayText, ID,
                HierarchySelection.SingleSelection)
            {
                SourceId = dischargeId,
                SourceReferenceId = HierarchyExplorerMappingSource.PollutuionPreventionEquipment.GetKeyValue(),
                PopupOriginModule = VesselModules.Marine.GetKeyValue()
            };

            HierarchyExplorer = new HierarchyExplorerControlViewModel(NavigationContext, parameters)
            {
                IsButtonEnabled = false
            };
        }

        /// <summary>
        /// Loads the record for edit, view or copy. It also sets the hierarchy explorer, the defect
        /// list, the failure event and the wired service detail, which later steps in
        /// FetchDataAsync read.
        /// </summary>
        private async Task SetDischargeDetailAsync(CancellationToken token)
        {
            FailureOfMonitoringControlDetail response = null;

            AddIsBusy();

            try
            {
                if (_param != null && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    response =
                        await VMService.DataService.VesselEnvManService.GetFailureOfMonitoringControlDetail(
                            _param.WasteDischargeId,
                            token);
                }
            }
            catch (OperationCanceledException)
            {
                /* Not required to handle. Simply, not to proceed any further. */
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // When editing, the hierarchy explorer is keyed by the parent failure event, not
                // by this record.
                if (response.WasteDischargeDetail != null &&
                    !string.IsNullOrWhiteSpace(response.WasteDischargeDetail.ParentEnhId))
                {
                    InitialiseHierarchyExplorer(response.WasteDischargeDetail.ParentEnhId);
                }

                // Defects come first from the record itself, then from the linked failure event,
                // and otherwise the list starts empty. For example, a new copy of a record with no
                // own defects shows the failure event's defect.
                if (response.DefectDetail != null && response.DefectDetail.Any())
                {
                    Defectlist =
                        new SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>(
                            response.DefectDetail.Select(
                                x => new DefectWorkBasketResponseViewModel(x, NavigationContext, false)));
                }
                else if (response.LinkedEventDetail != null && response.LinkedEventDetail.DefectDetail != null &&
                         response.LinkedEventDetail.DefectDetail.Any())
                {
                    Defectlist =
                        new SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>(
                            response.LinkedEventDetail.DefectDetail.Select(
                                x => new DefectWorkBasketResponseViewModel(x, NavigationContext, false)));
                }
                else
                {
                    Defectlist = new SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>(
                            NavigationContext);
                }

                IsDefectListEnable = true;

                if (Defectlist != null && Defectlist.Any())
                {
                    Defectlist.ToList()
                        .ForEach(
                            x =>
                                RaisePropertyChanged(() => x.IsRwdEnable));
                }

                // The linked failure event is shown alongside this record, and its dates drive the
                // lock date boundary.
                if(response.LinkedEventDetail!=null)
                {
                    if(response.LinkedEventDetail.WasteDischargeDetail!=null)
                    {
                        response.LinkedEventDetail.WasteDischargeDetail.EndLatDirection = response.LinkedEventDetail.WasteDischargeDetail.EndLatDirection?.Trim();
                        response.LinkedEventDetail.WasteDischargeDetail.EndLongDirection = response.LinkedEventDetail.WasteDischargeDetail.EndLongDirection?.Trim();
                        response.LinkedEventDetail.WasteDischargeDetail.StartLatDirection = response.LinkedEventDetail.WasteDischargeDetail.StartLatDirection?.Trim();
                        response.LinkedEventDetail.WasteDischargeDetail.StartLongDirection = response.LinkedEventDetail.WasteDischargeDetail.StartLongDirection?.Trim();
                    }
                    FailureMonitoringDetail =
                        new FailureOfMonitoringControlDetailViewModel(response.LinkedEventDetail,
                            NavigationContext, false);
                }

                // The record's own direction codes are trimmed the same way as the linked event's,
                // so both match the direction lists.
                if (response.WasteDischargeDetail != null)
                {
                    response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection?.Trim();
                    response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection?.Trim();
                    response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection?.Trim();
                    response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection?.Trim();
                }

                // The copy flag is passed to the detail constructor together with the response.
                ServiceMonitoringDetail =
                 new FailureOfMonitoringControlDetailViewModel(_param.CopyDischarge, response,
                     NavigationContext, false);
                ServiceMonitoringDetail.DischargeType = GetDischargeType();
               

                // This wiring matches CreateNewDischargeDetail, and Cleanup removes the same
                // handlers, so the three places must be changed together.
                ServiceMonitoringDetail.SaveExecuted += FailureMonitoringDetailSaveExecuted;

                ServiceMonitoringDetail.PropertyChanged += OnPropertyChange;

                if (ServiceMonitoringDetail.WasteDischarge != null)
                {
                    ServiceMonitoringDetail.WasteDischarge.PropertyChanged += OnPropertyChange;
                    ServiceMonitoringDetail.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                    // Latitude and longitude are validated only for discharges at sea; start
                    // coordinates are always validated.
                    ServiceMonitoringDetail.WasteDischarge.ValidateLatitudeLongitude =
                        () => ServiceMonitoringDetail.WasteDischarge.IsDischargeAtSea;
                    ServiceMonitoringDetail.WasteDischarge.ValidateStartLatitudeLongitude = () => true;
                    // The discharge type is set on the WasteDischarge part as well as on the
                    // detail.
                    ServiceMonitoringDetail.WasteDischarge.DischargeTypeSelected = GetDischargeType();
                    if (VoyageLookupControl != null && response.WasteDischargeDetail != null &&
                        !string.IsNullOrWhiteSpace(response.WasteDischargeDetail.VoyId))
                    {
                        // This restores the voyage shown in the lookup. The ID is applied through
                        // the lookup's selection callback.
                        VoyageLookupControl.UpdateSelectionFromId(response.WasteDischargeDetail.VoyId);
                    }

                    // The start mark is set after wiring, so the loaded values count as clean.
                    ServiceMonitoringDetail.WasteDischarge.SetStartMarkDirty();
                }

                if (ServiceMonitoringDetail.OilRecordDetail != null)
                {
                    // The waste type code is filled automatically, so it is excluded from
                    // validation.
                    ServiceMonitoringDetail.OilRecordDetail.IsWasteTypeCodeNotToBeValidate = true;
                    ServiceMonitoringDetail.OilRecordDetail.PropertyChanged +=
                        OnPropertyChange;
                }
            }
            else
            {
                // A missing or cancelled response leaves a blank new detail in place, even though
                // the screen is in edit mode.
                CreateNewDischargeDetail();
                ServiceMonitoringDetail.SetStartMarkDirty();
                if (ServiceMonitoringDetail.WasteDischarge != null)
                {
                    ServiceMonitoringDetail.WasteDischarge.SetStartMarkDirty();
                }
            }
        }

        /// <summary>
        /// Example: an oil record returns OilRecord, an Annex A record returns AnnexfleetA, and any
        /// other type returns SewageRecord.
        /// </summary>
        private DischargeType GetDischargeType()
        {
            // If _param is null, the first test fails and the next branch dereferences _param, so
            // callers need _param to be set. Anything other than oil or Annex A is treated as a
            // sewage record.
            return _param != null && _param.DischargedType == DischargeType.OilRecord
                ? DischargeType.OilRecord
                : _param.DischargedType == DischargeType.AnnexfleetA
                    ? DischargeType.AnnexfleetA
                    : DischargeType.SewageRecord;
        }

        private void CreateNewDischargeDetail()
        {
            // The current time is read once so that every date part of the start date comes from
            // the same moment.
            var now = DateTime.Now;
            // Creating a new instance drops any detail built earlier. In add mode
            // GetFailureMonitoringDetail may call this again when the failure event is missing.
            ServiceMonitoringDetail = new FailureOfMonitoringControlDetailViewModel(NavigationContext, false);
            ServiceMonitoringDetail.DischargeType = GetDischargeType();

            // This dereferences WasteDischarge before the null check below, so the constructor has
            // to create it.
            ServiceMonitoringDetail.WasteDischarge.ValidEvent = "Failure Event";


            if (ServiceMonitoringDetail.WasteDischarge != null)
            {
                // ParentEnhId ties the new record to the failure event it follows.
                // SetDischargeDetailAsync later reads it to key the hierarchy explorer.
                ServiceMonitoringDetail.WasteDischarge.ParentEnhId = _param.WasteDischargeId;
                ServiceMonitoringDetail.WasteDischarge.DischargeTypeSelected = GetDischargeType();
                // Seconds are dropped, so 14:37:52 becomes 14:37:00.
                ServiceMonitoringDetail.WasteDischarge.StartDate = new DateTime(now.Year, now.Month,
                    now.Day, now.Hour, now.Minute, 0);
                ServiceMonitoringDetail.WasteDischarge.VesselId = _vesselId;
                // Oil and Annex A records default to in-port when the event is not applicable at
                // sea; every other type defaults to at-sea.
                ServiceMonitoringDetail.WasteDischarge.DischargeMethod = _param.DischargedType == DischargeType.OilRecord
                    ? !_param.ApplicableForSea
                        ? DischargeMethod.InPort
                        : DischargeMethod.AtSea
                    : _param.DischargedType == DischargeType.AnnexfleetA
                        ? !_param.ApplicableForSea ? DischargeMethod.InPort : DischargeMethod.AtSea
                        : DischargeMethod.AtSea;
            }

            // The save result and property changes are routed back here. OnPropertyChange also
            // catches the DischargeMethod change from the WasteDischarge part.
            ServiceMonitoringDetail.SaveExecuted += FailureMonitoringDetailSaveExecuted;

            ServiceMonitoringDetail.PropertyChanged += OnPropertyChange;

            if (ServiceMonitoringDetail.WasteDischarge != null)
            {
                ServiceMonitoringDetail.WasteDischarge.PropertyChanged += OnPropertyChange;
                ServiceMonitoringDetail.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                // The lambda reads ServiceMonitoringDetail each time it is called, so it follows
                // whichever detail the property holds at that point.
                ServiceMonitoringDetail.WasteDischarge.ValidateLatitudeLongitude =
                    () => ServiceMonitoringDetail.WasteDischarge.IsDischargeAtSea;
                ServiceMonitoringDetail.WasteDischarge.ValidateStartLatitudeLongitude =
                    () => true;
            }

            if (ServiceMonitoringDetail.OilRecordDetail != null)
            {
                // The waste type code is filled by GetWasteTypeAsync, so it is excluded from
                // validation here as well.
                ServiceMonitoringDetail.OilRecordDetail.IsWasteTypeCodeNotToBeValidate = true;
                ServiceMonitoringDetail.OilRecordDetail.PropertyChanged +=
                    OnPropertyChange;
            }

            // The start marks are set last so that the defaults above count as the clean state.
            ServiceMonitoringDetail.SetStartMarkDirty();

            if (ServiceMonitoringDetail.WasteDischarge != null)
            {
                ServiceMonitoringDetail.WasteDischarge.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Shared handler for the detail, WasteDischarge and OilRecordDetail. Every change
        /// re-checks the save command before any property-specific work.
        /// </summary>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
            // Changing the discharge method clears the berth and officer, because those depend on
            // the method.
            switch (e.PropertyName)
            {
                case "DischargeMethod":
                    OnDischrageMethodChanged();
                    break;
            }
        }

        /// <summary>
        /// The berth and officer fields are cleared, and the crew lookup selection is reset so the
        /// view matches the cleared officer.
        /// </summary>
        private void OnDischrageMethodChanged()
        {
            if (ServiceMonitoringDetail.OilRecordDetail != null)
            {
                ServiceMonitoringDetail.OilRecordDetail.BerthName = null;
                ServiceMonitoringDetail.OilRecordDetail.OfficerId = null;
            }

            if (CrewLookup != null)
            {
                CrewLookup.SelectedItem = null;
            }
        }

        /// <summary>
        /// When e.Data is false nothing happens here, so the screen stays open.
        /// </summary>
        private void FailureMonitoringDetailSaveExecuted(object sender, EventArgs<bool> e)
        {
            // Follow-up work runs only when the save reports success (e.Data) and the saved
            // discharge detail is present.
            if (e.Data && ServiceMonitoringDetail != null && ServiceMonitoringDetail.Entity != null &&
                ServiceMonitoringDetail.Entity.WasteDischargeDetail != null)
            {
                // The upload is started without being awaited, so exceptions other than
                // cancellation are not observed here.
                var dummy = UploadAttachments();
            }
        }

        /// <summary>
        /// Finishes a successful save in one of three ways. With attachments and a discharge ID it
        /// uploads first and continues only if the upload succeeds. With attachments but no ID it
        /// finishes without uploading. With no attachments it finishes at once.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(ServiceMonitoringDetail.Entity.WasteDischargeDetail.DischargeId))
                {
                    var response = false;

                    AddIsBusy();

                    try
                    {
                        response =
                            await
                                Items.UploadAttachments(_vesselId,
                                    ServiceMonitoringDetail.Entity.WasteDischargeDetail.DischargeId,
                                    DocumentCategory.AccessibleWastePumpRooms);
                    }
                    catch (OperationCanceledException)
                    {
                        /* Not required to handle. Simply, not to proceed any further. */
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // If the upload returns false, the screen stays open and dirty so the user can
                    // retry.
                    if (response)
                    {
                        // Only the first defect flagged NavigateToRwd is announced to the parent,
                        // keyed by the parent ID plus "NavigateDefectRWD".
                        if (Defectlist != null && Defectlist.Any(x => x.NavigateToRwd))
                        {
                            // Only the first flagged defect's DwoId is sent, even if several rows
                            // carry NavigateToRwd.
                            Messenger.Default.Send(Defectlist.FirstOrDefault(x => x.NavigateToRwd).DwoId,
                                _param.ParentId + "NavigateDefectRWD");
                        }
                        ClearAllIsDirty();
                        ClearIsBusy();
                        // A broadcast with a null payload under this token, sent after the upload.
                        Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                        // The entity is reported as inserted when it was created on this screen or
                        // copied, and as updated otherwise, so list screens can add or refresh the
                        // row.
                        Messenger.Default.Send(
                            new DischargeEntityChangeMessage(
                                ServiceMonitoringDetail.Entity.WasteDischargeDetail.DischargeId,
                                GetDischargeType(),
                                _isEntityCreated || IsCopyWaste()
                                    ? ChangeTypes.Insert
                                    : ChangeTypes.Update));
                        if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                        {
                            // The parent screen receives the saved discharge ID under its own
                            // ParentId.
                            Messenger.Default.Send(ServiceMonitoringDetail.Entity.WasteDischargeDetail.DischargeId,
                                _param.ParentId);
                        }
                        // The busy state is cleared just before, so the screen is not busy when it
                        // closes.
                        CloseAfterSave();
                    }
                }
                else
                {
                    // This branch handles the case where attachments exist but the saved record
                    // has no DischargeId. Nothing is uploaded, and no change message is sent here,
                    // unlike the other branches.
                    if (Defectlist != null && Defectlist.Any(x => x.NavigateToRwd))
                    {
                        Messenger.Default.Send(Defectlist.FirstOrDefault(x => x.NavigateToRwd).DwoId,
                            _param.ParentId + "NavigateDefectRWD");
                    }
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send(ServiceMonitoringDetail.Entity.WasteDischargeDetail.DischargeId,
                            _param.ParentId);
                    }
                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();
                }
            }
            else
            {
                // With no attachments, the finishing steps run at once and include the change
                // message.
                if (Defectlist != null && Defectlist.Any(x => x.NavigateToRwd))
                {
                    Messenger.Default.Send(Defectlist.FirstOrDefault(x => x.NavigateToRwd).DwoId,
                        _param.ParentId + "NavigateDefectRWD");
                }
                if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send(ServiceMonitoringDetail.Entity.WasteDischargeDetail.DischargeId,
                        _param.ParentId);
                }
                ClearAllIsDirty();
                ClearIsBusy();
                Messenger.Default.Send(
                    new DischargeEntityChangeMessage(
                        ServiceMonitoringDetail.Entity.WasteDischargeDetail.DischargeId,
                        GetDischargeType(),
                        _isEntityCreated || IsCopyWaste() ? ChangeTypes.Insert : ChangeTypes.Update));
                CloseAfterSave();
            }
        }

        /// <summary>
        /// True only when a parameter exists and asks for a copy.
        /// </summary>
        private bool IsCopyWaste()
        {
            return _param != null && _param.CopyDischarge;
        }

        /// <summary>
        /// Loads edit, view and copy data in two batches. The first batch loads the record, the
        /// vessel header, the locations and the auto-approval flag; the second uses what the first
        /// loaded.
        /// </summary>
        private async Task FetchDataAsync(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                await Task.WhenAll(
                    SetDischargeDetailAsync(token),
                    GetVesselHeaderDetail(_vesselId),
                    SetLocationListAsync(token),
                    CheckIsDischargeAutoApproval(token));

                // Attachments, crew, voyage, lock date, waste type and additional details all
                // depend on the loaded service detail, so they start only after the first batch
                // completes.
                if (ServiceMonitoringDetail != null && ServiceMonitoringDetail.WasteDischarge != null)
                {
                    // The loaded discharge ID keys the attachments. In copy mode
                    // InitialiseFileAttachments clears the source and skips the refresh.
                    InitialiseFileAttachments(ServiceMonitoringDetail.WasteDischarge.DischargeId);
                    // Run after the record loads, so the stored officer is pre-seeded in the
                    // lookup.
                    BindCrewLookUp();
                    
                    // The voyage is looked up at the record's stored start date, not the current
                    // time. The lock date runs here because FailureMonitoringDetail is already set
                    // by the first batch.
                    await Task.WhenAll(
                    GetVoyageDetailsAsync(ServiceMonitoringDetail.WasteDischarge.StartDate, token),
                    GetElectronicLogbookLockDate(token),
                    GetWasteTypeAsync(ServiceMonitoringDetail.WasteDischarge.DischargeMethod, token),
                    GetAditionalDetaillsAsync(_param.WasteDischargeId, token));
                }
            }
            catch (OperationCanceledException)
            {
                /* Not required to handle. Simply, not to proceed any further. */
            }
            finally
            {
                RemoveIsBusy();
            }

            // This runs after the awaits, including when they were cancelled, so the enabled state
            // reflects whatever detail ended up loaded.
            IsAtPortEnabled = IsAtSeaEnabled = ServiceMonitoringDetail != null && ServiceMonitoringDetail.IsNew;
            // For oil and Annex A records the port and sea options also depend on the parameter's
            // applicability flags. Both options are locked once the record is no longer new.
            if (ServiceMonitoringDetail != null &&
                (_param.DischargedType == DischargeType.OilRecord ||
                 _param.DischargedType == DischargeType.AnnexfleetA))
            {
                IsAtPortEnabled = _param.ApplicableForPort && ServiceMonitoringDetail.IsNew;
                IsAtSeaEnabled = _param.ApplicableForSea && ServiceMonitoringDetail.IsNew;
            }

            _isinitialised = false;
        }

        /// <summary>
        /// Requests the lock date of the closed and approved logbook of the matching type, then
        /// sets the record's latest allowed date and its label. Nothing happens without a vessel
        /// ID.
        /// </summary>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    StatusId = EnvironmentalStatus.ClosedApproved.GetKeyValue(),
                    LogbookTypeId = GetORBEnum().GetKeyValue()
                };
           

                EnvironmentalLogbookDetail response = null;

                AddIsBusy();

                try
                {
                    // This call uses a fresh token from GetCurrentCancellationToken rather than
                    // the token passed in, so cancelling the caller's token does not cancel this
                    // request.
                    response =
                        await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request,
                            GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    /* Not required to handle. Simply, not to proceed any further. */
                }
                finally
                {
                    RemoveIsBusy();
                }

                // ElectronicLockDate and CutOffDateMessage are only ever set, never cleared, so a
                // response without a lock date keeps any value from an earlier call.
                if (response != null && response.LogbookLockDate != null)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    // The message names the logbook type and the lock date, formatted as a long
                    // date for the current culture.
                    CutOffDateMessage = string.Format("The {0} has been approved till {1}. No past dated entries can be added.", GetORBEnum().GetDescription(), ElectronicLockDate.Value.ToLongDateString());
                }

                if (ServiceMonitoringDetail != null && ServiceMonitoringDetail.WasteDischarge != null)
                {
                    // The service event's latest permitted date boundary is the failure event's
                    // start date when that is on or after the logbook lock date, otherwise the
                    // lock date itself. With a lock date of 10 March and a failure start of 12
                    // March the boundary is 12 March and the label is "Failure Event"; with a
                    // failure start of 8 March it is 10 March and the label is "Cut Off". A null
                    // lock date uses the failure start date.
                    ServiceMonitoringDetail.WasteDischarge.MaxValidDate = FailureMonitoringDetail !=null && FailureMonitoringDetail.WasteDischarge != null && (ElectronicLockDate == null || FailureMonitoringDetail.WasteDischarge.StartDate >= ElectronicLockDate) ? FailureMonitoringDetail.WasteDischarge.StartDate : ElectronicLockDate;
                    // The label uses the same condition as the boundary above, so the two must be
                    // changed together or the message shown will not match the date enforced.
                    ServiceMonitoringDetail.WasteDischarge.ValidEvent = FailureMonitoringDetail !=null && FailureMonitoringDetail.WasteDischarge != null && (ElectronicLockDate == null || FailureMonitoringDetail.WasteDischarge.StartDate >= ElectronicLockDate) ? "Failure Event" : "Cut Off";
                }
            }
        }

        /// <summary>
        /// Maps oil to Load, Annex A to Inventory, and every other type to Discharge. Both the lock
        /// request and the cut-off message use it.
        /// </summary>
        private EnvironmentalManagerLogbookType GetORBEnum()
        {
            return _param != null && _param.DischargedType == DischargeType.OilRecord
                ? EnvironmentalManagerLogbookType.Load
                : _param.DischargedType == DischargeType.AnnexfleetA
                ? EnvironmentalManagerLogbookType.Inventory
                : EnvironmentalManagerLogbookType.Discharge;
        }

        /// <summary>
        /// A cancelled request leaves IsAutoApproval unchanged.
        /// </summary>
        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                IsAutoApproval =
                    await
                        VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(
                            WorkFlowFunctionalityEnum.EnviromentalManagement, token);
            }
            catch (OperationCanceledException)
            {
                /* Not required to handle. Simply, not to proceed any further. */
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Handles the WasteDischarge StartOnlyDateChange event. It re-reads the voyage for the new
        /// start date without awaiting it.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (ServiceMonitoringDetail != null && ServiceMonitoringDetail.WasteDischarge != null)
            {
                var cancellationToken = GetCurrentCancellationToken();
                var task = GetVoyageDetailsAsync(ServiceMonitoringDetail.WasteDischarge.StartDate,
                    cancellationToken);
            }
        }

        /// <summary>
        /// Fetches the voyage covering the given date for this vessel and replaces VoyageDetails
        /// with it.
        /// </summary>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            var request = new VesselVoyageRequest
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
                /* Not required to handle. Simply, not to proceed any further. */
            }
            finally
            {
                RemoveIsBusy();
            }

            // The previous voyage is cleared even when the new request fails or is cancelled,
            // which leaves no voyage shown.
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
        /// The header view model is created once and reused; each call points it at the vessel ID
        /// and refreshes it.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            // The busy count is not released if RefreshDetail throws.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads location suggestions. A failed or cancelled request leaves the list empty after
        /// the cleanup below.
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
                /* Not required to handle. Simply, not to proceed any further. */
            }
            finally
            {
                RemoveIsBusy();
            }

            if (PreviousLocationList == null)
            {
                PreviousLocationList = new SpecialisedObservableCollection<string>();
            }
            else
            {
                // The list is emptied before refilling, so repeated refreshes do not add duplicate
                // locations.
                PreviousLocationList.Cleanup();
            }

            if (response != null && response.Any())
            {
                PreviousLocationList.AddRange(response);
            }
        }

        /// <summary>
        /// Example: while a load is running, a newly added attachment still enables saving, but a
        /// field edit does not until the screen is idle.
        /// </summary>
        private bool CanSaveServiceMonitoringDetail()
        {
            // Saving is allowed when the context is dirty and not busy, or when attachments or the
            // hierarchy selection changed. Those last two cases ignore the busy state.
            return (!IsBusy && NavigationContext != null && NavigationContext.IsDirty) || (Items != null && Items.Any(x => x.IsNew || x.IsDirty) || (HierarchyExplorer != null && HierarchyExplorer.IsDirty));
        }

        /// <summary>
        /// Copies defect links and additional-detail answers onto the entity, validates, then saves
        /// through SaveAsync, either directly or after the confirmation dialog.
        /// </summary>
        private void SaveServiceMonitoringDetail()
        {
            if (Defectlist != null && ServiceMonitoringDetail != null && ServiceMonitoringDetail.Entity != null && IsDefectListEnable)
            {
                // The link list is rebuilt on each save. Two rows with the same DwoId produce a
                // single link, and SourceId comes from the record's current DischargeId.
                ServiceMonitoringDetail.Entity.DefectLinkingDetail = new List<VesModuleAssociationDetail>();
                Defectlist.ToList().ForEach(
                    defect =>
                    {
                        if (
                            !ServiceMonitoringDetail.Entity.DefectLinkingDetail.Any(
                                link => link.RelatedId == defect.DwoId))
                            ServiceMonitoringDetail.Entity.DefectLinkingDetail.Add(new VesModuleAssociationDetail
                            {
                                AssociationTypeId =
                                    VesselModuleAssociationType.DefectRWDEnvManagement.GetKeyValue(),
                                RelatedTo = VesselModuleAssociationTable.TechnicalDefects.GetKeyValue(),
                                RelatedId = defect.DwoId,
                                SourceName = VesselModuleAssociationTable.EnvironmentalManagement.GetKeyValue(),
                                VesId = _vesselId,
                                SourceId = ServiceMonitoringDetail.WasteDischarge.DischargeId
                            });
                    });

                // Links held on the failure event whose defect is no longer in the list are
                // flagged as deleted rather than removed. This is skipped when no failure event
                // is loaded.
                FailureMonitoringDetail?.Entity.DefectLinkingDetail.ToList().ForEach(link =>
                {
                    if (!Defectlist.Any(defect => link.RelatedId == defect.DwoId))
                    {
                        link.IsDeleted = true;
                    }
                });
            }

            if (AdditionalDetalControlList !=null && ServiceMonitoringDetail.Entity != null)
            {
                // The entity's list is replaced with the current control entities, so earlier
                // contents are not kept.
                ServiceMonitoringDetail.Entity.AdditionalDetails = new List<EnvironmentAdditionalDetailEventMappingResponse>();
                ServiceMonitoringDetail.Entity.AdditionalDetails.AddRange(AdditionalDetalControlList.Select(x => x.Entity));
                // User-defined list answers are copied from the selected list value into each
                // matching additional detail by EllId. Existing answers are overwritten only when
                // they differ, and an answer list is created only when none exists and a value is
                // selected.
                if (AdditionalDetalControlList.Any(x => x.IsUserDefineListControl))
                {
                    if (ServiceMonitoringDetail.Entity.AdditionalDetails.Any())
                    {
                        ServiceMonitoringDetail.Entity.AdditionalDetails.ForEach(y =>
                        {
                            AdditionalDetalControlList
                                .Where(a => a.IsUserDefineListControl && a.EllId == y.EllId)
                                .ForEach(f =>
                                {
                                    if (y.AnswerList != null && y.AnswerList.Any())
                                    {
                                        y.AnswerList.ForEach(d =>
                                        {
                                            if (f.SelectedUserDefinedListValue != null && d.EllId != f.SelectedUserDefinedListValue.EllId)
                                            {
                                                // Example: an answer holding EllId 5 with selected
                                                // value 7 becomes 7. When the answer already holds 7
                                                // it is left alone.
                                                d.EllId = f.SelectedUserDefinedListValue.EllId;
                                            }
                                        });
                                    }
                                    else if (y.AnswerList == null && f.SelectedUserDefinedListValue != null)
                                    {
                                        y.AnswerList = new List<EnvmanAdditionalDetailsAnswerListResponse>
                                        {
                                            new EnvmanAdditionalDetailsAnswerListResponse
                                            {                                               
                                                EllId = f.SelectedUserDefinedListValue.EllId
                                            }
                                        };
                                    }
                                });
                        });
                    }
                }
            }
            
           
            

            // Validation runs after the defect links and additional details have been copied onto
            // the entity, so it checks the data that will actually be saved.
            if (Validate())
            {
                // When the screen is opened from the approval popup, the save goes ahead without
                // the reminder to submit for approval. Otherwise the save only happens if the user
                // confirms with OK.
                if (!IsFromApprovePopup)
                {
                    var parameter = new DialogParameters
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = (validuser) =>
                        {
                            // True means OK; Cancel or closing the dialog saves nothing.
                            if (validuser == true)
                            {
                                var task = SaveAsync();
                            }
                        }
                    };

                    VMService.DialogService.Confirm(parameter);
                }
                else
                {
                    var task = SaveAsync();
                }
            }
        }
        /// <summary>
        /// Copy mode clears the ID, then saves either through the detail's Save or, when nothing
        /// changed, by uploading attachments and sending the notifications directly.
        /// </summary>
        private async Task SaveAsync()
        {
            // Clearing the DischargeId when copying makes the save create a new record instead of
            // overwriting the source event.
            if (_param.CopyDischarge)
            {
                if (ServiceMonitoringDetail.WasteDischargeDetail != null)
                {
                    ServiceMonitoringDetail.WasteDischargeDetail.DischargeId = null;
                }
            }

            AddIsBusy();

            try
            {
                // A save goes to the detail view model if the entity is new, the navigation
                // context is dirty, or any of the three detail parts is dirty. Otherwise only
                // attachments are uploaded and the notifications below are sent here, because
                // SaveExecuted will not fire.
                if (_isEntityCreated || (NavigationContext != null && NavigationContext.IsDirty) ||
                    (ServiceMonitoringDetail != null && ServiceMonitoringDetail.WasteDischarge != null &&
                     ServiceMonitoringDetail.OilRecordDetail != null && (ServiceMonitoringDetail.IsDirty ||
                     ServiceMonitoringDetail.WasteDischarge.IsDirty ||
                     ServiceMonitoringDetail.OilRecordDetail.IsDirty)))
                {
                    // On success, Save raises SaveExecuted, and
                    // FailureMonitoringDetailSaveExecuted then uploads attachments and closes the
                    // screen.
                    await ServiceMonitoringDetail.Save();
                }
                else if (!_isEntityCreated)
                {
                    // Reaching this branch means _isEntityCreated is false, so the change message
                    // below reports Update.
                    if (Items != null && Items.Any())
                    {
                        await Items.UploadAttachments(_vesselId,
                            ServiceMonitoringDetail.Entity.WasteDischargeDetail.DischargeId,
                            DocumentCategory.AccessibleWastePumpRooms);
                    }

                    // The same notifications as the no-ID branch of UploadAttachments, except that
                    // the upload here is awaited in this method.
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    Messenger.Default.Send(
                        new DischargeEntityChangeMessage(
                            ServiceMonitoringDetail.Entity.WasteDischargeDetail.DischargeId,
                            GetDischargeType(),
                            _isEntityCreated ? ChangeTypes.Insert : ChangeTypes.Update));
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send(ServiceMonitoringDetail.Entity.WasteDischargeDetail.DischargeId,
                            _param.ParentId);
                    }
                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();
                }
            }
            catch (OperationCanceledException)
            {
                /* Not required to handle. Simply, not to proceed any further. */
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Rebuilds the crew lookup. The stored officer, when the oil record has one, is wrapped as
        /// the initial selection.
        /// </summary>
        private void BindCrewLookUp()
        {
            BaseScrollItem<OnboardCrewSearchResponseViewModel> onBoardCrews = null;
            // The current officer is pre-seeded into the lookup so that it shows without running a
            // search.
            if (ServiceMonitoringDetail != null && ServiceMonitoringDetail.OilRecordDetail != null && !string.IsNullOrWhiteSpace(ServiceMonitoringDetail.OilRecordDetail.OfficerId))
            {
                var onboardCrewSearchResponse = new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse
                {
                    CrewId = ServiceMonitoringDetail.OilRecordDetail.OfficerId,
                    FirstName = ServiceMonitoringDetail.OilRecordDetail.OfficerFirstName,
                    LastName = ServiceMonitoringDetail.OilRecordDetail.OfficerLastName,
                }, NavigationContext);
                // The full name is set separately from the object initializer, copying the stored
                // value as it is.
                onboardCrewSearchResponse.FullName = ServiceMonitoringDetail.OilRecordDetail.OfficerFullName;

                onBoardCrews = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(onboardCrewSearchResponse);
            }
            CrewLookup =
                   new OnBoardCrewLookupControlViewModel(NavigationContext, onBoardCrews,
                       SelectedCrewChanged, false);
            CrewLookup.VesselId = _vesselId;
        }

        private void InitialiseLatitudeLongitudeDirection()
        {
            // These fixed entries are the values the trimmed direction codes from the loaded
            // details are matched against.
            LatitudeDirectionList = new List<string> { "N", "S" };
            LongitudeDirectionList = new List<string> { "E", "W" };
        }

        /// <summary>
        /// Creates the attachment collection on the first call only. Later calls just reload stored
        /// attachments for a non-blank ID when the screen is not copying.
        /// </summary>
        private void InitialiseFileAttachments(string dischargeId)
        {
            if (Items == null)
            {
                // The attachments are kept under the same category that UploadAttachments and
                // SaveAsync use. In copy mode the source ID is cleared so the source record's
                // files are not shared.
                Items = new DocumentDetailCollectionViewModel(NavigationContext,
                    new AttachmentParameters
                    {
                        SourceId = _param.CopyDischarge ? null : dischargeId,
                        VesselId = _vesselId,
                        DocumentSubModule = SubModule.EnvironmentalManagementEvent,
                        IsAuditLog = true,
                        CanAddFunc = CanUpdateAttachment,
                        CanDeleteFunc = CanUpdateAttachment,
                        CanEditFunc = CanUpdateAttachment,
                        Category = DocumentCategory.AccessibleWastePumpRooms,
                        EtxId = "GLAS00000083"
                    });
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }


            // Stored attachments are not loaded when copying, so the copy starts with only new
            // files.
            if (!string.IsNullOrWhiteSpace(dischargeId) && !_param.CopyDischarge)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Add, edit and delete of attachments share this one rule: allowed unless the screen is in
        /// view mode.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// A null selection, or one without an entity, clears all three officer fields.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrewDetails)
        {
            if (ServiceMonitoringDetail != null && ServiceMonitoringDetail.OilRecordDetail != null &&
                selectedCrewDetails != null && selectedCrewDetails.Entity != null)
            {
                ServiceMonitoringDetail.OilRecordDetail.OfficerId = selectedCrewDetails.Entity.CrewId;
                ServiceMonitoringDetail.OilRecordDetail.OfficerFirstName = selectedCrewDetails.Entity.FirstName;
                ServiceMonitoringDetail.OilRecordDetail.OfficerLastName = selectedCrewDetails.Entity.LastName;
            }
            else if (ServiceMonitoringDetail != null && ServiceMonitoringDetail.OilRecordDetail != null)
            {
                ServiceMonitoringDetail.OilRecordDetail.OfficerId = null;
                ServiceMonitoringDetail.OilRecordDetail.OfficerFirstName = null;
                ServiceMonitoringDetail.OilRecordDetail.OfficerLastName = null;
            }
        }

        /// <summary>
        /// Clears the dirty flags on attachments, the hierarchy explorer and its components, the
        /// detail parts and this screen. These are the sources CanSaveServiceMonitoringDetail
        /// reads.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }

            if (HierarchyExplorer != null)
            {
                HierarchyExplorer.ClearIsDirty();
                if (HierarchyExplorer.ComponentList != null && HierarchyExplorer.ComponentList.Any())
                {
                    HierarchyExplorer.ComponentList.ToList().ForEach(x => x.ClearIsDirty());
                }
            }

            if (ServiceMonitoringDetail != null)
            {
                ServiceMonitoringDetail.ClearIsDirty();
                if (ServiceMonitoringDetail.WasteDischarge != null)
                {
                    ServiceMonitoringDetail.WasteDischarge.ClearIsDirty();
                }
                if (ServiceMonitoringDetail.OilRecordDetail != null)
                {
                    ServiceMonitoringDetail.OilRecordDetail.ClearIsDirty();
                }
            }
            ClearIsDirty();
        }

        /// <summary>
        /// Fills the additional-detail controls, reusing the existing collection. In add mode the
        /// request uses the parameter's DischargedTypeId and ignores the ID passed in.
        /// </summary>
        private async Task GetAditionalDetaillsAsync(string dischargeId, CancellationToken token)
        {

            if (AdditionalDetalControlList != null)
            {
                // Emptying the list first stops a repeated load from adding the same details
                // twice.
                AdditionalDetalControlList.Cleanup();
            }
            else
            {
                AdditionalDetalControlList = new SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(NavigationContext);
            }

            var request = new EnvironmentAdditionalDetailEventMappingRequest();
            // Edit and view look up the details saved against this record; add mode looks up the
            // template for the discharge type.
            if (_param.IsEditMode || _param.IsViewMode)
            {
                request.VesselId = _vesselId;
                request.SourceId = dischargeId;
                request.SourceType = AdditionalDetailSourceType.EM.GetKeyValue();
            }
            else
            {
                request.EntId = _param.DischargedTypeId;
            }

            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(request, token);
            }
            catch (OperationCanceledException)
            {
                /* Not required to handle. Simply, not to proceed any further. */
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // New records are stamped with the source type and vessel so the answers save
                // against this event.
                if (ServiceMonitoringDetail != null && ServiceMonitoringDetail.IsNew)
                {
                    // Only new records get these stamps; edited records keep their stored source
                    // and vessel.
                    response.ForEach(item =>
                    {
                        item.SourceType = AdditionalDetailSourceType.EM.GetKeyValue();
                        item.VesselId = _vesselId;
                    });
                }
                // Details are shown in EamSortNo order and inherit the view-only mode.
                AdditionalDetalControlList.AddRange(response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(x, NavigationContext,false){IsViewMode = IsViewMode}));
                // Each control is wired for command refresh, marked clean in its loaded state, and
                // has its required flags updated.
                AdditionalDetalControlList.ToList().ForEach(x => {
                    x.PropertyChanged += AdditionalDetalControlList_PropertyChanged;
                    x.SetStartMarkDirty();
                    x.UpdateIsRequired();
                });

                IsAdditionalDetailVisible = true;
            }
            else
            {
                IsAdditionalDetailVisible = false;
            }
        }

        /// <summary>
        /// Any change on a control re-checks the save command.
        /// </summary>
        private void AdditionalDetalControlList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #endregion

        /// <summary>
        /// Releases everything built during Refresh and loading, in reverse of how it was wired.
        /// Handlers are removed before each child is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            // These unregistrations mirror the constructor's registrations, which use the same
            // tokens.
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Unregister<DefectWorkOrderViewModel>(this, ID, DefectAdded);
            Messenger.Default.Unregister<List<DefectWorkBasketResponseViewModel>>(this, ID + "LinkDefect",
                OnDefectLinked);

            if (ServiceMonitoringDetail != null)
            {
                // These handlers are removed from the detail held at this point, before that
                // detail is cleaned up and dropped.
                ServiceMonitoringDetail.SaveExecuted -= FailureMonitoringDetailSaveExecuted;

                ServiceMonitoringDetail.PropertyChanged -= OnPropertyChange;

                if (ServiceMonitoringDetail.WasteDischarge != null)
                {
                    ServiceMonitoringDetail.WasteDischarge.PropertyChanged -= OnPropertyChange;
                    ServiceMonitoringDetail.WasteDischarge.StartOnlyDateChange -= FetchVoyageDetails;
                }

                if (ServiceMonitoringDetail.OilRecordDetail != null)
                {
                    ServiceMonitoringDetail.OilRecordDetail.PropertyChanged -=
                        OnPropertyChange;
                }

                ServiceMonitoringDetail.Cleanup();
                ServiceMonitoringDetail = null;
            }

            if (FailureMonitoringDetail != null)
            {
                FailureMonitoringDetail.Cleanup();
                FailureMonitoringDetail = null;
            }

            if (HierarchyExplorer != null)
            {
                // The explorer is cleaned up first, and its component list is then cleaned up and
                // cleared as well.
                HierarchyExplorer.Cleanup();
                if (HierarchyExplorer.ComponentList != null)
                {
                    HierarchyExplorer.ComponentList.Cleanup();
                    HierarchyExplorer.ComponentList = null;
                }

                HierarchyExplorer = null;
            }

            if (Items != null)
            {
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }

            if (Defectlist != null)
            {
                Defectlist.Cleanup();
                Defectlist = null;
            }

            if (LatitudeDirectionList != null)
            {
                LatitudeDirectionList.Clear();
                LatitudeDirectionList = null;
            }

            if (LongitudeDirectionList != null)
            {
                LongitudeDirectionList.Clear();
                LongitudeDirectionList = null;
            }

            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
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

            if (AdditionalDetalControlList != null)
            {
                // The control handlers are removed before the collection is cleaned up, so the
                // controls no longer point back to this screen.
                AdditionalDetalControlList.ToList()
                    .ForEach(x => { x.PropertyChanged -= AdditionalDetalControlList_PropertyChanged; });
                AdditionalDetalControlList.Cleanup();
                AdditionalDetalControlList = null;
            }

            if (_voyageLookupControl != null)
            {
                _voyageLookupControl.Cleanup();
                _voyageLookupControl = null;
            }

            // The save command is released so it can be recreated with fresh bindings.
            _saveCommand = null;

            // The base cleanup runs last, after every child has been released.
            base.Cleanup();
        }
    }
}
