/*
 * Drives a tabbed screen for creating, editing or viewing an advance notification and its
 * discharge and ROB waste records for one vessel. RefreshAsync reads the navigation parameter. It
 * then either loads an existing notification by id or builds a new one from the vessel's
 * earliest-arriving position. Alongside that it fetches the previous locations and whether
 * discharge notifications are auto-approved. The detail view model and the two record collections
 * report edits back here, which recomputes tab validity and command state. Saving merges both
 * collections into the detail entity and validates it, and the detail's SaveExecuted event then
 * clears dirty state, broadcasts the change and closes the screen, possibly after printing a PDF
 * report.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AdvancedNotification
{
    /// <summary>
    /// Relies on the base class for busy counting (AddIsBusy/RemoveIsBusy), a single current
    /// cancellation token and the navigation context. Most service calls here pair AddIsBusy with
    /// RemoveIsBusy in a finally block so a cancelled call still lowers the busy count.
    /// </summary>
    public class AddEditAdvanceNotificationViewModel : BaseNavigationViewModel
    {
        #region Private Properties
        private AdvancedNotificationDetailTabViewModel _detailsTab;
        private AdvancedNotificationDischargeRobTabViewModel _dischargeRobTab;
        /// <summary>
        /// Earliest-arriving current position of the vessel, filled by SetVesselPositionAsync and
        /// read by CreateNewAdvanceNotificationDetail. It is null when there is no vessel id, when
        /// no positions come back, or when the call was cancelled.
        /// </summary>
        private VesselPosition _vesselNextPosition;
        private ProgressIndicator _progress;
        private bool _isAutoApproval;
        /// <summary>
        /// Last parameter passed to RefreshAsync; null when the parameter was not an
        /// EnvironmentalManagementParameter.
        /// </summary>
        private EnvironmentalManagementParameter param;
        /// <summary>
        /// Set true only when a fresh notification is built, so the save handler reports Add
        /// instead of Update. This includes the edit path when the requested notification was not
        /// found and the screen fell back to creating one.
        /// </summary>
        private bool _isEntityCreated = false;
        private List<string> _previousLocationList;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private AdvancedNotificationDetailViewModel _advanceNotificationDetail;
        private AdvanceNotificationCollectionViewModel _dischargeRecords;
        private AdvanceNotificationCollectionViewModel _robRecords;
        private TabCollectionViewModel _tabs;
        private bool _canEditView;
        /// <summary>
        /// Both commands are created lazily by their getters; RaiseCommandChanges skips them while
        /// they are still null.
        /// </summary>
        private RelayCommand _saveCommand;
        private RelayCommand _printCommand;
        #endregion

        #region Public Entity
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// When true, saving asks for confirmation first and a successful save offers to print the
        /// report before closing.
        /// </summary>
        public bool IsAutoApproval
        {
            get { return _isAutoApproval; }
            set { Set(() => IsAutoApproval, ref _isAutoApproval, value); }
        }
        public List<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }
        public AdvancedNotificationDetailViewModel AdvancedNotificationDetail
        {
            get { return _advanceNotificationDetail; }
            set
            {
                // Set returns true only when the reference actually changes, so reassigning the
                // same instance does not re-query the commands. A new detail can change whether
                // Print is enabled.
                if (Set(() => AdvancedNotificationDetail, ref _advanceNotificationDetail, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public AdvanceNotificationCollectionViewModel DischargeRecords
        {
            get { return _dischargeRecords; }
            set
            {
                // Command state is refreshed only on a real replacement of the collection, not on
                // edits inside it; those arrive through OnWasteRecordsPropertyChange.
                if (Set(() => DischargeRecords, ref _dischargeRecords, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public AdvanceNotificationCollectionViewModel RobRecords
        {
            get { return _robRecords; }
            set
            {
                if (Set(() => RobRecords, ref _robRecords, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public TabCollectionViewModel Tabs
        {
            get { return _tabs; }
            set { Set(() => Tabs, ref _tabs, value); }
        }
        public bool CanEditView
        {
            get { return _canEditView; }
            set { Set(() => CanEditView, ref _canEditView, value); }
        }
        #endregion

        #region Commands
        public RelayCommand SaveCommand
        {
            get
            {
                // Save is enabled only while the navigation context reports unsaved changes.
                return _saveCommand ?? (_saveCommand = new RelayCommand(
                                           SaveAdvanceNotification, CanSaveAdvanceNotifiction));
            }
        }

        public RelayCommand PrintCommand
        {
            get
            {
                // Print is enabled whenever a detail exists, whether or not it has been saved.
                return _printCommand ?? (_printCommand = new RelayCommand(
                                           PrintAdvanceNotificationReport, CanPrintAdvanceNotificationReport));
            }
        }

        /// <summary>
        /// Taken from the parameter's menu item; it keeps its previous value when a later parameter
        /// has no menu item.
        /// </summary>
        private string _vesselId = null;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Outside design mode the constructor does nothing beyond the base call. Runtime data
        /// arrives through RefreshAsync. The design-mode branch fills sample data and calls
        /// Initialise itself.
        /// </summary>
        public AddEditAdvanceNotificationViewModel()
            : base("Add Advance Notification", "Add Advance Notification", new ResourceIcon("EnvironmentalManagementGeometry"))
        {
            if (IsInDesignMode)
            {
                // The sample detail and the tabs built below need a navigation context, so a
                // design context is hooked first.
                HookContext(NavigationContext.DesignContext());

                AdvancedNotificationDetail = new AdvancedNotificationDetailViewModel(new AdvancedNotificationDetail()
                {
                    AgencyAddress = "AgencyAddress001",
                    AgencyEmail = "Agency54312@agency.example",
                    AgencyName = "AgencyName001",
                    AgencyId = "AGENCY0001",
                    ArrivalDateTime = DateTime.Now,
                    DepartureDateTime = DateTime.Now.AddDays(1),
                    LastDischargeDatetime = DateTime.Now.AddDays(-1),
                    LastDischargePort = "Baiuca",
                    LastDischargePortId = "PORT0001",
                    PortToNotify = "Dabhol",
                    PortToNotifyId = "PORT0002",
                    NotificationDays = 2,
                    Location = "Nador",
                }, NavigationContext);
                DischargeRecords = new AdvanceNotificationCollectionViewModel();
                RobRecords = new AdvanceNotificationCollectionViewModel();
                PreviousLocationList = new List<string>() { "Nador" };
                // Called explicitly here so the designer shows both tabs.
                Initialise();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the details tab and the discharge/ROB tab on the shared navigation context.
        /// UpdateTabIsValid later writes validity into these two fields and skips them while they
        /// are null.
        /// </summary>
        protected override void Initialise()
        {
            _detailsTab = new AdvancedNotificationDetailTabViewModel(NavigationContext);
            _dischargeRobTab = new AdvancedNotificationDischargeRobTabViewModel(NavigationContext);
            Tabs = new TabCollectionViewModel(NavigationContext, true, _detailsTab, _dischargeRobTab);
        }

        public override async Task RefreshAsync(object parameter)
        {
            param = parameter as EnvironmentalManagementParameter;
            // A parameter without a menu item leaves _vesselId unchanged, so a vessel chosen
            // earlier still applies.
            if (param != null && param.MenuItem != null)
            {
                _vesselId = param.MenuItem.Identifier;
            }

            if (param != null)
            {
                CanEditView = param.CanEditView;
                // A non-blank id selects load-existing mode; CanEditView only changes the title
                // here.
                if (!string.IsNullOrWhiteSpace(param.AdvanceNotificationId)) //Edit existing Notification
                {
                    Title = CanEditView ? "Edit Advance Notification" : "View Advance Notification";
                    // The previous token is released before a new one is created, so the loads
                    // started below all share the fresh token.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    // The three loads run concurrently. SetAdvancedNotificationDetailAsync
                    // replaces the detail and both record collections, or falls back to a new
                    // notification when the service returns null.
                    await Task.WhenAll(SetAdvancedNotificationDetailAsync(param.AdvanceNotificationId, token),
                                        GetAdvanceNotificationLocationAsync(token), CheckIsDischargeAutoApproval(token));
                    // The detail stays null if that load was cancelled, so the crew lookup is not
                    // built then.
                    if (AdvancedNotificationDetail != null)
                    {
                        BindCrewLookUp();
                    }
                }
                else //Create new notification
                {
                    Title = "Add Advance Notification";
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    // The position has to finish loading before CreateNewAdvanceNotificationDetail
                    // runs, because that method copies the port and arrival date from
                    // _vesselNextPosition.
                    await Task.WhenAll(GetAdvanceNotificationLocationAsync(token), CheckIsDischargeAutoApproval(token), SetVesselPositionAsync(_vesselId, token));
                    CreateNewAdvanceNotificationDetail();
                    // Unconditional here, since CreateNewAdvanceNotificationDetail always assigns
                    // a detail.
                    BindCrewLookUp();
                }

                // The null check covers an edit load that was cancelled before the collections
                // were created; otherwise both collections initialise their lookups together under
                // one busy mark.
                if (DischargeRecords != null && RobRecords != null)
                {
                    AddIsBusy();
                    await Task.WhenAll(DischargeRecords.InitialiseLookupsIfNotAsync(), RobRecords.InitialiseLookupsIfNotAsync());
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Commands are null until their getters are first read, hence the checks before raising.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_printCommand != null)
            {
                _printCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Closing is refused while this screen or any child is busy. It is also refused while the
        /// detail or either collection is null, for example after a cancelled load.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy && AdvancedNotificationDetail != null && !AdvancedNotificationDetail.IsBusy &&
                   DischargeRecords != null && !DischargeRecords.IsBusy && RobRecords != null && !RobRecords.IsBusy;
        }

        /// <summary>
        /// Keeps the Save and Print buttons re-querying their can-execute state whenever the busy
        /// state flips.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Orders all returned positions by arrival and keeps the first. Example: positions
        /// arriving on the 5th and the 3rd yield the one on the 3rd.
        /// </summary>
        private async Task SetVesselPositionAsync(string vesId, CancellationToken token)
        {
            _vesselNextPosition = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesId))
                {
                    var allPosition = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { vesId }, token);
                    _vesselNextPosition = allPosition.OrderBy(x => x.DateOfArrival).FirstOrDefault();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Agent details are fetched only for a position that has at least one agent and a
            // non-blank id. This runs after the busy mark is removed; after a cancellation the
            // position is null, so it is skipped.
            if (_vesselNextPosition != null && _vesselNextPosition.NumberOfAgents > 0 && !string.IsNullOrWhiteSpace(_vesselNextPosition.PosId))
            {
                await SetAgentDetailsByPosListAsync(_vesselNextPosition.PosId, token);
            }
        }

        private async Task SetAgentDetailsByPosListAsync(string posId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
              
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
        /// A cancelled call leaves IsAutoApproval at its previous value.
        /// </summary>
        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                IsAutoApproval = await VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.DischargeNotification, token);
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
        /// Builds an empty notification: a discharge collection (flag true), an ROB collection
        /// (flag false), and a detail seeded with the vessel id and the next position's from-port,
        /// port id and arrival date. Each of those seeded values is null when no position was
        /// found.
        /// </summary>
        private void CreateNewAdvanceNotificationDetail()
        {
            DischargeRecords = new AdvanceNotificationCollectionViewModel(_vesselId, true, NavigationContext);
            RobRecords = new AdvanceNotificationCollectionViewModel(_vesselId, false, NavigationContext);

            AdvancedNotificationDetail = new AdvancedNotificationDetailViewModel(NavigationContext, false)
            {
                VesId = _vesselId,
                PortToNotify = _vesselNextPosition?.FromPort,
                PortToNotifyId = _vesselNextPosition?.FromPortId,
                ArrivalDateTime = _vesselNextPosition?.DateOfArrival,
            };
            AdvancedNotificationDetail.InitialiseLookups();
            AdvancedNotificationDetail.SetStartMarkDirty();
            // These subscriptions route the detail's save result and its edits back to this
            // screen.
            AdvancedNotificationDetail.SaveExecuted += AdvancedNotificationDetailSaveExecuted;
            AdvancedNotificationDetail.PropertyChanged += OnPropertyChange;

            // Both collections report record edits through the same callback, which refreshes tab
            // validity and commands.
            DischargeRecords.RaiseOnMarpolEntityPropertyChange = OnWasteRecordsPropertyChange;
            RobRecords.RaiseOnMarpolEntityPropertyChange = OnWasteRecordsPropertyChange;
            _isEntityCreated = true;
        }

        private void OnWasteRecordsPropertyChange()
        {
            UpdateTabIsValid();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Validity is written only once the detail reports IsValidated. The details tab mirrors
        /// the detail's IsValid, and the discharge/ROB tab is valid when at least one record across
        /// both collections is not deleted.
        /// </summary>
        private void UpdateTabIsValid()
        {
            bool isValidated = AdvancedNotificationDetail != null && AdvancedNotificationDetail.IsValidated;
            if (_detailsTab != null && isValidated)
            {
                _detailsTab.IsTabValid = AdvancedNotificationDetail.IsValid;
            }

            if (_dischargeRobTab != null && isValidated && RobRecords != null && DischargeRecords != null)
            {
                List<AdvancedNotificationWasteDetails> allFilteredList = new List<AdvancedNotificationWasteDetails>();
                allFilteredList.AddRange(RobRecords.Where(obj => !obj.IsDeleted).Select(obj => obj.Entity).ToList());
                allFilteredList.AddRange(DischargeRecords.Where(obj => !obj.IsDeleted).Select(obj => obj.Entity).ToList());

                // Example: one ROB record marked deleted and no discharge records gives an empty
                // list, so the tab is invalid; any single live record in either collection makes
                // it valid.
                _dischargeRobTab.IsTabValid = allFilteredList.Any();
            }
        }

        private async Task SetAdvancedNotificationDetailAsync(string advanceNotificationId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                AdvancedNotificationDetail response = await VMService.DataService.VesselServiceCoreAPI.GetAdvancedNotificationDetail(advanceNotificationId, token);
                if (response != null)
                {
                    AdvancedNotificationDetail = new AdvancedNotificationDetailViewModel(response, NavigationContext);
                    AdvancedNotificationDetail.InitialiseLookups();
                    AdvancedNotificationDetail.SaveExecuted += AdvancedNotificationDetailSaveExecuted;
                    AdvancedNotificationDetail.PropertyChanged += OnPropertyChange;

                    // WasteRecords are split by DischargeToPort: true goes to the discharge
                    // collection and false to ROB. The true/false flag passed to the constructors
                    // matches CreateNewAdvanceNotificationDetail.
                    DischargeRecords = new AdvanceNotificationCollectionViewModel(response.WasteRecords
                            .Where(obj => obj.DischargeToPort).ToList(), _vesselId, true, NavigationContext);
                    RobRecords = new AdvanceNotificationCollectionViewModel(response.WasteRecords
                        .Where(obj => !obj.DischargeToPort).ToList(), _vesselId, false, NavigationContext);

                    DischargeRecords.RaiseOnMarpolEntityPropertyChange = OnWasteRecordsPropertyChange;
                    RobRecords.RaiseOnMarpolEntityPropertyChange = OnWasteRecordsPropertyChange;
                }
                else
                {
                    // A notification the service cannot find falls back to the create path, which
                    // needs the vessel position first. Both run inside this method's busy scope.
                    await SetVesselPositionAsync(_vesselId, token);
                    CreateNewAdvanceNotificationDetail();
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
        /// Any property change on the detail recomputes tab validity and command state.
        /// </summary>
        private void OnPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateTabIsValid();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Acts only when the event data is true and a detail still exists; otherwise the screen
        /// stays open unchanged.
        /// </summary>
        private void AdvancedNotificationDetailSaveExecuted(object sender, EventArgs<bool> e)
        {
            if (e.Data && AdvancedNotificationDetail != null)
            {
                // The id is read before dirty state is cleared and before any dialog, so the
                // dialog callback uses the saved notification's id.
                var ennId = AdvancedNotificationDetail.Entity.EnnId;
                ClearAllIsDirty();
                // Sends the vessel id under this token to listeners of the landing page.
                Messenger.Default.Send(_vesselId, "EnvironmentalManagementLandingPage");
                if (IsAutoApproval)
                {
                    VMService.DialogService.Confirm("Would like to print this notification to send Port reception facility.", (response) =>
                    {
                        // Printing runs only on Yes with both ids present; any other answer
                        // announces the change and closes straight away.
                        if (response == true && !string.IsNullOrWhiteSpace(ennId) && !string.IsNullOrWhiteSpace(_vesselId))
                        {
                            // Not awaited; PrintAdvNotificationForAutoApproveAsync announces the
                            // change and closes the screen itself once the report finishes.
                            var t = PrintAdvNotificationForAutoApproveAsync(_vesselId, ennId);
                        }
                        else
                        {
                            Messenger.Default.Send(new AdvancedNotificationEntityChangeMessage(ChangeTypes.Add, ennId));
                            ClearIsBusy();
                            CloseAfterSave();
                        }
                    });
                }
                else
                {
                    // Add when the notification was built on this screen, Update when an existing
                    // one was loaded.
                    Messenger.Default.Send(new AdvancedNotificationEntityChangeMessage(_isEntityCreated ? ChangeTypes.Add : ChangeTypes.Update, ennId));
                    ClearIsBusy();
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Announces and closes only after the export finishes or is cancelled, because the print
        /// method catches cancellation instead of throwing.
        /// </summary>
        private async Task PrintAdvNotificationForAutoApproveAsync(string vesId, string ennId)
        {
            await PrintAdvanceNotificationReportAsync(vesId, ennId);
            Messenger.Default.Send(new AdvancedNotificationEntityChangeMessage(ChangeTypes.Add, ennId));
            ClearIsBusy();
            CloseAfterSave();
        }

        /// <summary>
        /// Takes the ids as arguments so it can run from the save callback. It replaces the shared
        /// current cancellation token, as RefreshAsync does.
        /// </summary>
        private async Task PrintAdvanceNotificationReportAsync(string vesId, string ennId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.AdvanceDischargeNotificationReport.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Parameter names are matched by substring, so every parameter whose name
                        // contains a marker gets the value as a one-element list.
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { vesId };
                        }
                        if (reportParameter.ParameterName.Contains("@ENN_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ennId };
                        }
                    }

                    // The indicator must exist before export, because it is passed to the export
                    // call and its completion event triggers cleanup.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // A missing report definition shows a critical alert instead of exporting.
                    VMService.DialogService.AlertOnUI(MessageType.Critical, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private async Task GetAdvanceNotificationLocationAsync(CancellationToken token)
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

            // The existing list is emptied in place. It is replaced only when the service returns
            // at least one entry, so a null, empty or cancelled response leaves the cleared list.
            if (PreviousLocationList != null)
            {
                PreviousLocationList.Clear();
            }

            if (response != null && response.Any())
            {
                PreviousLocationList = new List<string>(response);
            }
        }

        /// <summary>
        /// Preselects the certifier already stored on the detail, if it has a non-blank id, and
        /// routes selection changes to SelectedCrewChanged.
        /// </summary>
        private void BindCrewLookUp()
        {
            BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew = null;
            if (AdvancedNotificationDetail != null && !string.IsNullOrWhiteSpace(AdvancedNotificationDetail.CertifiedById))
            {
                selectedCrew = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(new OnboardCrewSearchResponseViewModel
                { CrewId = AdvancedNotificationDetail.CertifiedById, FirstName = AdvancedNotificationDetail.CertifierFirstName, LastName = AdvancedNotificationDetail.CertifierLastName });
            }

            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, selectedCrew, SelectedCrewChanged, false)
            {
                VesselId = _vesselId
            };
        }

        /// <summary>
        /// Copies id, first name and last name from the chosen crew entry; a null selection or one
        /// without an entity clears all three certifier fields.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrewDetails)
        {
            if (AdvancedNotificationDetail != null && selectedCrewDetails != null && selectedCrewDetails.Entity != null)
            {
                AdvancedNotificationDetail.CertifiedById = selectedCrewDetails.Entity.CrewId;
                AdvancedNotificationDetail.CertifierFirstName = selectedCrewDetails.Entity.FirstName;
                AdvancedNotificationDetail.CertifierLastName = selectedCrewDetails.Entity.LastName;
            }
            else if (AdvancedNotificationDetail != null)
            {
                AdvancedNotificationDetail.CertifiedById = null;
                AdvancedNotificationDetail.CertifierFirstName = null;
                AdvancedNotificationDetail.CertifierLastName = null;
            }
        }

        /// <summary>
        /// Does nothing without a detail. When validation fails, nothing is saved, but the merged
        /// records stay on the entity.
        /// </summary>
        private void SaveAdvanceNotification()
        {
            if (AdvancedNotificationDetail != null)
            {
                List<AdvancedNotificationWasteDetails> combineRecordsList = new List<AdvancedNotificationWasteDetails>();

                if (DischargeRecords != null)
                    combineRecordsList.AddRange(DischargeRecords.GetWasteRecordsForSaveEntity());

                if (RobRecords != null)
                    combineRecordsList.AddRange(RobRecords.GetWasteRecordsForSaveEntity());


                // Records are merged before Validate so validation sees the combined list, with
                // discharge records first.
                AdvancedNotificationDetail.Entity.WasteRecords = combineRecordsList;

                if (AdvancedNotificationDetail.Validate())
                {
                    if (IsAutoApproval)
                    {
                        VMService.DialogService.Confirm("Please note , this notification will get approved on save & you will not be able to edit it. \nSelect Yes to save.", (confirmed) =>
                        {
                            // Confirm reports a nullable answer; only an explicit Yes saves, and
                            // No or a dismissed dialog leaves the notification unsaved.
                            if (confirmed != null && confirmed.Value is true)
                            {
                                // Fire-and-forget; what happens after the save is handled by the
                                // detail's SaveExecuted event.
                                var t = SaveAsync();
                            }
                        });
                    }
                    else
                    {
                        var t = SaveAsync();
                    }
                }
            }
        }

        /// <summary>
        /// The busy mark blocks closing and keeps command state refreshed while the detail saves.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            await AdvancedNotificationDetail.Save();
            RemoveIsBusy();
        }

        private bool CanSaveAdvanceNotifiction()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Run after a successful save so that the detail and both record collections drop their
        /// dirty flags before the screen closes.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (AdvancedNotificationDetail != null)
            {
                AdvancedNotificationDetail.ClearIsDirty();
            }

            if (DischargeRecords != null)
            {
                DischargeRecords.ClearAllIsDirty();
            }

            if (RobRecords != null)
            {
                RobRecords.ClearAllIsDirty();
            }
        }

        private bool CanPrintAdvanceNotificationReport()
        {
            return AdvancedNotificationDetail != null;
        }

        private void PrintAdvanceNotificationReport()
        {
            // Re-checks the can-execute rule because Execute can be called directly.
            if (CanPrintAdvanceNotificationReport())
            {
                var t = PrintAdvanceNotificationReportAsync();
            }
        }

        /// <summary>
        /// Same flow as the overload taking ids, but it reads _vesselId and the detail's EnnId when
        /// the parameters are filled in.
        /// </summary>
        private async Task PrintAdvanceNotificationReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.AdvanceDischargeNotificationReport.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@ENN_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { AdvancedNotificationDetail.EnnId };
                        }
                    }

                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Critical, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Reuses an existing indicator; only a newly created one gets the completion handler, so
        /// the handler is attached once.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Does nothing once Progress is null, so both the completion event and the finally block
        /// of the print methods can call it.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                this.Progress.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Nulls the commands so a later getter builds fresh ones, cleans up each child view model
        /// before dropping it, and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _printCommand = null;
            CleanupProgess();

            if (PreviousLocationList != null)
            {
                PreviousLocationList.Clear();
                PreviousLocationList = null;
            }

            if (AdvancedNotificationDetail != null)
            {
                AdvancedNotificationDetail.Cleanup();
                AdvancedNotificationDetail = null;
            }

            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }
            if (DischargeRecords != null)
            {
                DischargeRecords.Cleanup();
                DischargeRecords = null;
            }

            if (RobRecords != null)
            {
                RobRecords.Cleanup();
                RobRecords = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
