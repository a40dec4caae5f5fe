/*
 * Drives a dialog that searches port inadequacy records, lists them, and lets the user view, edit,
 * delete, submit, approve or print the selected record. Refresh builds the search request from the
 * navigation parameter, and every search goes through SearchInadequacy into
 * GetPortInadequacyRecordsAsync, which rebuilds Inadequacies and picks a row. Setting
 * SelectedInadequacy clears three rights flags and fetches that record's workflow rights
 * asynchronously. Those flags, together with the record's status, deleted flag and age, feed the
 * commands' CanExecute checks, and RaiseCommandChanges pushes the new state to the UI. Messenger
 * registrations made in the constructor re-run the search after outside changes or approvals and
 * are undone in Cleanup, while _enpid carries which record to reselect across a reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Inadequacy
{
    /// <summary>
    /// class for view model of parent window holding the reports
    /// </summary>
    public class InadequacyDialogViewModel : BaseNavigationViewModel
    {

        #region private properties

        /// <summary>
        /// Navigation parameter from the last Refresh, or null when Refresh received some other
        /// type. It also carries InadequacyId into the view and edit navigations and supplies the
        /// logged-in user's roles for the edit check.
        /// </summary>
        private EnvironmentalManagementParameter _startParameter;
        /// <summary>
        /// Taken from the start parameter's menu item identifier in Refresh and left unchanged when
        /// that parameter or its menu item is null.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// flag for specifying whether has edit rights for the selected inadequacy record
        /// </summary>
        private bool _hasEditRights = false;

        /// <summary>
        /// flag for specifying whether has submit rights for the selected inadequacy record
        /// </summary>
        private bool _hasSubmitRights = false;

        /// <summary>
        /// flag for specifying whether has approval rights for the selected inadequacy record
        /// </summary>
        private bool _hasApproveRights = false;
        /// <summary>
        /// list of available action rights of the selected inadequacy
        /// </summary>
        private List<string> _availableActionRights;

        /// <summary>
        /// private field for SearchRequest
        /// <see cref="SearchRequest"/>
        /// </summary>
        private PortInadequacyRequestViewModel _searchRequest;

        /// <summary>
        /// private field for Inadequacies
        /// <see cref="Inadequacies"/>
        /// </summary>
        private SpecialisedObservableCollection<PortInadequacyResponseViewModel> _inadequacies;

        /// <summary>
        /// private field for inadequacy details
        /// <see cref="InadequacyDetails"/>
        /// </summary>
        private InadequacyDetailsViewModel _inadequacyDetails;

        /// <summary>
        /// private field for SelectedInadequacy
        /// <see cref="SelectedInadequacy"/>
        /// </summary>
        private PortInadequacyResponseViewModel _selectedInadequacy;

        /// <summary>
        /// Built on the first read of ContextMenu and dropped in Cleanup.
        /// </summary>
        private List<MenuItem> _contextMenu;
        /// <summary>
        /// Exists only while a report export is running: CreateProgess sets it and CleanupProgess
        /// clears it.
        /// </summary>
        private ProgressIndicator _progress;
        #endregion Private Properties

        #region commands

        /// <summary>
        /// Each command is created on the first read of its property, so RaiseCommandChanges and
        /// Cleanup null-check them.
        /// </summary>
        private RelayCommand _viewCommand;
        private RelayCommand _editCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _printCommand;
        private RelayCommand _submitInadequacyCommand;

        #endregion commands

        /// <summary>
        /// search request  object holding the search request
        /// </summary>
        public PortInadequacyRequestViewModel SearchRequest
        {
            get
            {
                return _searchRequest;
            }
            set
            {
                Set(() => SearchRequest, ref _searchRequest, value);
            }
        }

        /// <summary>
        /// collection of available Inadequacies
        /// </summary>
        public SpecialisedObservableCollection<PortInadequacyResponseViewModel> Inadequacies
        {
            get
            {
                return _inadequacies;
            }
            set
            {
                Set(() => Inadequacies, ref _inadequacies, value);
            }
        }

        /// <summary>
        /// view model for inadequacy details
        /// </summary>
        public InadequacyDetailsViewModel InadequacyDetails
        {
            get
            {
                return _inadequacyDetails;
            }
            set
            {
                Set(() => InadequacyDetails, ref _inadequacyDetails, value);
            }
        }

        /// <summary>
        /// selected Inadequacy
        /// </summary>
        public PortInadequacyResponseViewModel SelectedInadequacy
        {
            get
            {
                return _selectedInadequacy;
            }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same row
                // again does not fetch its rights a second time.
                if (Set(() => SelectedInadequacy, ref _selectedInadequacy, value))
                {
                    OnSelectedInadequacyDetail();
                }
            }
        }

        public List<MenuItem> ContextMenu
        {
            get
            {
                // Built once and then reused; the menu items hold references to the command
                // properties, which are created here as a side effect.
                return _contextMenu ?? (_contextMenu = InitialiseContextMenu());
            }
        }

        /// <summary>
        /// Passed to the report exporter in PrintAsync so it can report progress; its
        /// ProgressComplete event is wired by CreateProgess.
        /// </summary>
        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        /// <summary>
        /// command to view inadequacy detail
        /// </summary>
        public RelayCommand ViewCommand
        {
            get
            {
                // CanViewInadequacyDetail needs only a selection, so viewing does not depend on
                // rights or status.
                return _viewCommand
                    ?? (_viewCommand = new RelayCommand(
                        ViewInadequacyDetail,
                        CanViewInadequacyDetail));
            }
        }

        /// <summary>
        /// command to edit inadequacy detail
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                // Enablement depends on the fetched rights, the record's status and age, and the
                // user's primary role.
                return _editCommand
                    ?? (_editCommand = new RelayCommand(
                        EditInadequacyDetail,
                        CanEditInadequacyDetail));
            }
        }

        /// <summary>
        /// command to delete inadequacy detail
        /// </summary>
        public RelayCommand DeleteCommand
        {
            get
            {
                // Enablement depends on a module security key rather than on the rights fetched
                // for the record.
                return _deleteCommand
                    ?? (_deleteCommand = new RelayCommand(
                        DeleteInadequacyDetail,
                        CanDeleteInadequacyDetail));
            }
        }

        /// <summary>
        /// command to get Inadequacy based on criteria
        /// </summary>
        /// <value>
        /// The search command.
        /// </value>
        public RelayCommand SearchCommand
        {
            get
            {
                // No CanExecute predicate is supplied, so searching is always enabled.
                return _searchCommand
                       ?? (_searchCommand = new RelayCommand(
                           SearchInadequacy));
            }
        }

        /// <summary>
        /// command to reset search filters
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                // Resets the filters only; the user must run SearchCommand to reload the list.
                return _clearCommand
                       ?? (_clearCommand = new RelayCommand(
                           ClearSearch));
            }
        }

        /// <summary>
        /// command to approve inadequacy detail
        /// </summary>
        public RelayCommand ApproveCommand
        {
            get
            {
                // Enabled only for records waiting for approval when the approve right was
                // granted.
                return _approveCommand
                    ?? (_approveCommand = new RelayCommand(
                        ApproveInadequacyDetail,
                        CanApproveInadequacyDetail));
            }
        }

        /// <summary>
        /// command to print inadequacy detail
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                // Needs only a selected row with a loaded Entity.
                return _printCommand
                    ?? (_printCommand = new RelayCommand(
                        Print,
                        CanPrint));
            }
        }

        /// <summary>
        /// command to submit inadequacy for approval
        /// </summary>
        public RelayCommand SubmitInadequacyCommand
        {
            get
            {
                // Enabled only for Pending or Rejected records when the submit right was granted.
                return _submitInadequacyCommand
                    ?? (_submitInadequacyCommand = new RelayCommand(
                        SubmitInadequacy,
                        CanSubmitInadequacy));
            }
        }

        #region Constructor

        /// <summary>
        /// Registers two Messenger handlers that stay active until Cleanup unregisters them with
        /// the same types, token and callbacks.
        /// </summary>
        public InadequacyDialogViewModel()
            :
                base("Inadequacy", "Inadequacy", null) 
        {
            // Any PortInadequacyEntityChangeMessage reloads the list and remembers the changed
            // record so it can be reselected.
            Messenger.Default.Register<PortInadequacyEntityChangeMessage>(
                       this,
                       PortInadequacyDetailRefresh);

            // Only messages sent with the InadequacyApproved token reach RefreshNotification; the
            // payload type is the same view model that ApproveInadequacyDetail passes to the
            // approval view.
            Messenger.Default.Register<ChangeEnvNotificationStatusRequestViewModel>(
                        this,
                        "InadequacyApproved",
                        RefreshNotification);

            #region IsInDesignMode

            // In the designer the details panel is built without a navigation context and forced
            // visible so it shows up; at run time Initialise creates it instead.
            if (IsInDesignMode)
            {
                InadequacyDetails = new InadequacyDetailsViewModel();
                InadequacyDetails.IsVisible = true;
            }
            #endregion IsInDesignMode
        }

        #endregion Constructor

        protected override void Initialise()
        {
            // OnSelectedInadequacyDetail sets IsVisible on this object when the selection becomes
            // null, so it relies on the details view model already existing.
            InadequacyDetails = new InadequacyDetailsViewModel(NavigationContext);
        }

        /// <summary>
        /// refresh method is used to restore the initial state of view model
        /// on this view model in case required.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            // Clearing the remembered record id makes the next reload select the first row instead
            // of a record remembered from earlier.
            _enpid = null;
            _startParameter = parameter as EnvironmentalManagementParameter;

            if (_startParameter != null && _startParameter.MenuItem != null)
            {
                _vesselId = _startParameter.MenuItem.Identifier;
            }


            // The search request is built only once; later Refresh calls keep the user's current
            // filters and do not search again.
            if (SearchRequest == null)
            {
                // Default window runs from one month before today's date to one year after it.
                // DateTime.Now.Date is marked Local, and SpecifyKind changes only that marker to
                // Unspecified while keeping the clock value.
                SearchRequest =
                    new PortInadequacyRequestViewModel(NavigationContext)
                    {
                        StartDate =
                            DateTime.SpecifyKind(
                                DateTime.Now.Date.AddMonths(-1),DateTimeKind.Unspecified),
                        EndDate =
                            DateTime.SpecifyKind(
                                DateTime.Now.Date.AddYears(1), DateTimeKind.Unspecified)
                    };

                // When opened for a specific port, the date window is removed, the port and
                // country lookup is seeded, the parameter's filters are copied and the search runs
                // at once. Without a port id the lookup starts empty and nothing is loaded until
                // the user searches.
                if (_startParameter != null && !string.IsNullOrWhiteSpace(_startParameter.PortId))
                {
                    SearchRequest.StartDate = null;
                    SearchRequest.EndDate = null;

                    SearchRequest.InitLookup(
                            _startParameter.PortId,
                            _startParameter.PortName,
                            _startParameter.CountryCode,
                            _startParameter.CountryName);

                    SearchRequest.PortId = _startParameter.PortId;
                    SearchRequest.VesselId = _startParameter.VesselId;
                    SearchRequest.ShowPendingInadequacy = _startParameter.ShowPendingInadequacy;
                    SearchInadequacy();
                }
                else
                {
                    SearchRequest.InitLookup(null,null,null,null);
                }
            }
        }

        /// <summary>
        /// Asks every created command to re-evaluate CanExecute; commands whose getters have never
        /// run are skipped.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }

            if (_deleteCommand != null)
            {
                _deleteCommand.RaiseCanExecuteChanged();
            }

            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }

            if (_approveCommand != null)
            {
                _approveCommand.RaiseCanExecuteChanged();
            }

            if (_submitInadequacyCommand != null)
            {
                _submitInadequacyCommand.RaiseCanExecuteChanged();
            }

            if (_printCommand != null)
            {
                _printCommand.RaiseCanExecuteChanged();
            }

            if (_viewCommand != null)
            {
                _viewCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Any non-null approval message reloads the whole list, whatever record it refers to.
        /// </summary>
        private void RefreshNotification(ChangeEnvNotificationStatusRequestViewModel message)
        {
            if (message != null)
            {
                SearchInadequacy();
            }
        }

        /// <summary>
        /// Only an explicit Yes (a true result) proceeds; a false or null result closes without
        /// doing anything. The submit task is not awaited, so the dialog callback returns at once.
        /// </summary>
        private void SubmitInadequacy()
        {
            VMService.DialogService.Confirm(
                      "Please note , you cannot edit inadequacy once submitted for approval. \nSelect Yes to submit for approval.",
                      (result) =>
                      {
                          if (result.HasValue && result.Value)
                          {
                              Task submitTask = SubmitForApproval();
                          }
                      });
        }

        /// <summary>
        /// Asks the service to move the selected record to Waiting_For_Approval. The busy count is
        /// always released in finally; cancellation leaves the response null, so no reload or
        /// message follows.
        /// </summary>
        private async Task SubmitForApproval()
        {
            AddIsBusy();
            UpdateResponse<bool> response = null;
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            ChangeEnvNotificationStatusRequest request = new ChangeEnvNotificationStatusRequest();
            request.NotificationType = DischargeTypeMaster.Inadequacy;
            // Reads the selection at the moment the user confirms, not when the command was first
            // invoked.
            request.RecordId = SelectedInadequacy.EnpId;
            request.Status = EnvironmentalStatus.Waiting_For_Approval;

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.ChangeEnvNotificationStatus(request, token);
            }
            catch (OperationCanceledException)
            {
                //operation canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a true Result reloads the list and confirms; a false result or no response
            // shows nothing.
            if (response != null && response.Result)
            {
                SearchInadequacy();
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inadequacy successfully sent for approval");
            }
        }

        /// <summary>
        /// Same status rule as delete (not deleted, Pending or Rejected), plus the submit right
        /// from GetRoleRights.
        /// </summary>
        private bool CanSubmitInadequacy()
        {
            return SelectedInadequacy != null
                && !SelectedInadequacy.IsDeleted
                && (SelectedInadequacy.Status == EnvironmentalStatus.Pending
                || SelectedInadequacy.Status == EnvironmentalStatus.Rejected)
                && _hasSubmitRights;
        }

        private bool CanViewInadequacyDetail()
        {
            return SelectedInadequacy != null;
        }

        private void ViewInadequacyDetail()
        {
            // Does nothing without a start parameter. The record id is written into the shared
            // parameter object, which is then handed to the summary dialog.
            if (CanViewInadequacyDetail() && _startParameter != null)
            {
                _startParameter.InadequacyId = SelectedInadequacy.EnpId;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToSummaryInadequacyDialog(NavigationContext, _startParameter);
            }
        }

        /// <summary>
        /// Age is rounded to whole days by Convert.ToInt32, which rounds to the nearest integer:
        /// 6.4 days gives 6 and allows editing, while 6.6 days gives 7 and blocks it.
        /// </summary>
        private bool CanEditInadequacyDetail()
        {
            bool isLessThanOneWk = false;
            if (SelectedInadequacy != null)
            {
                var totalDays = Convert.ToInt32((DateTime.Now - SelectedInadequacy.CreatedDate).TotalDays);
                isLessThanOneWk = totalDays < 7;
            }

            // Beyond status and age, either the user's primary role must match the record's
            // initiator role or the edit right must have been granted. If the user has no primary
            // role, FirstOrDefault yields null, which cannot equal the non-null InitiatorRole, so
            // only the edit right can help.
            return SelectedInadequacy != null 
                && !SelectedInadequacy.IsDeleted 
                && (SelectedInadequacy.Status == EnvironmentalStatus.Pending 
                || SelectedInadequacy.Status == EnvironmentalStatus.Rejected)
                && isLessThanOneWk
                && ((_startParameter != null
                    && SelectedInadequacy.InitiatorRole != null
                    && _startParameter.loginUser != null
                    && _startParameter.loginUser.Roles != null
                    && _startParameter.loginUser.Roles.Where(x => x.IsPrimary).FirstOrDefault()?.RoleId == SelectedInadequacy.InitiatorRole)
                    || _hasEditRights);
        }

        private void EditInadequacyDetail()
        {
            // Repeats the edit check because the command can be run directly, then passes the
            // record id through the shared parameter to the add/edit dialog.
            if (CanEditInadequacyDetail() && _startParameter != null)
            {
                _startParameter.InadequacyId = SelectedInadequacy.EnpId;
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddEditInadequacyDialog(NavigationContext, _startParameter);
            }
        }


        /// <summary>
        /// Permission comes from a module security key looked up on every evaluation, combined with
        /// the same not-deleted and Pending or Rejected status rule used for submit.
        /// </summary>
        private bool CanDeleteInadequacyDetail()
        {
            return VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "64970016-9817-4687-8DC4-16E25DA24E96").Permission 
                && SelectedInadequacy != null
                && !SelectedInadequacy.IsDeleted
                && (SelectedInadequacy.Status == EnvironmentalStatus.Pending
                || SelectedInadequacy.Status == EnvironmentalStatus.Rejected);
        }

        private void DeleteInadequacyDetail()
        {
            if (CanDeleteInadequacyDetail())
            {
                // Only a true confirmation result deletes; the record id is read when the answer
                // arrives.
                VMService.DialogService.Confirm(
                  "Are you sure you want to delete selected inadequacy details?",
                  (canDelete) =>
                  {
                      if (canDelete.HasValue && canDelete.Value)
                      {
                          // A fresh cancellation token is set up for the delete before the request
                          // starts.
                          ReleaseCurrentCancelationToken();
                          var token = CreateCurrentCancelationToken();
                          Task deleteTask =
                                  DeletePortInadequacyrecordAsync(
                                      SelectedInadequacy.EnpId,
                                      token);
                      }
                  });
            }
        }

        /// <summary>
        /// Calls the delete service with the busy indicator held for the duration of the call. The
        /// else branch also runs when the call was cancelled, because the response then stays null.
        /// </summary>
        private async Task DeletePortInadequacyrecordAsync(string enpId, CancellationToken token)
        {
            UpdateResponse<bool> response = null;

            AddIsBusy();

            try
            {
                response =
            await VMService.DataService.VesselServiceCoreAPI.DeletePortInadequacyrecord(enpId, token);
            }
            catch (OperationCanceledException)
            {
                //operation canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inadequacy details deleted successfully");
                // Forgets the remembered record id so the reload selects the first remaining row
                // instead of looking for the deleted one.
                _enpid = null;
                SearchInadequacy();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inadequacy details deletion failed");
            }
        }

        /// <summary>
        /// Replaces the current cancellation token and starts a reload with the filters as they are
        /// now. The task is not awaited, so callers return before results arrive.
        /// </summary>
        private void SearchInadequacy()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            Task searchTask = GetPortInadequacyRecordsAsync(SearchRequest, token);
        }

        /// <summary>
        /// Resets port, location, deleted flag and the default date window, but leaves VesselId and
        /// ShowPendingInadequacy as they are and does not reload.
        /// </summary>
        private void ClearSearch()
        {
            if (SearchRequest != null)
            {
                SearchRequest.PortLookup.SelectedItem = null;
                SearchRequest.Location = null;
                SearchRequest.ShowDeleted = false;
                SearchRequest.StartDate = DateTime.SpecifyKind(
                                DateTime.Now.Date.AddMonths(-1),DateTimeKind.Unspecified);
                SearchRequest.EndDate = DateTime.SpecifyKind(
                                DateTime.Now.Date.AddYears(1),DateTimeKind.Unspecified);
            }
        }

        private bool CanApproveInadequacyDetail()
        {
            // Only records in Waiting_For_Approval qualify, so Pending, Rejected or already
            // approved records cannot be approved again.
            return SelectedInadequacy != null
                && !SelectedInadequacy.IsDeleted
                && SelectedInadequacy.Status == EnvironmentalStatus.Waiting_For_Approval
                && _hasApproveRights;
        }

        /// <summary>
        /// Only opens the approval view with the record type and id; the status change itself is
        /// made there, and RefreshNotification listens for this view model type under the
        /// InadequacyApproved token.
        /// </summary>
        private void ApproveInadequacyDetail()
        {
            ChangeEnvNotificationStatusRequest message = new ChangeEnvNotificationStatusRequest();
            message.NotificationType = DischargeTypeMaster.Inadequacy;
            message.RecordId = SelectedInadequacy.EnpId;

            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToEnviromentNotificationApproveView(NavigationContext, new ChangeEnvNotificationStatusRequestViewModel(message, NavigationContext));
        }

        /// <summary>
        /// Creates the indicator only when none exists, so a running export keeps its own indicator
        /// and handler.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        /// <summary>
        /// Completion of the export discards the indicator and detaches this handler.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Entity must be present because PrintAsync reads VesId and EnpId from it; no rights or
        /// status are checked.
        /// </summary>
        private bool CanPrint()
        {
            return SelectedInadequacy != null && SelectedInadequacy.Entity != null;
        }

        private void Print()
        {
            Task printTask = PrintAsync();
        }

        /// <summary>
        /// Looks up the report definition by the key of ReportMaster.Inadequacy, switches it to
        /// PDF, fills the vessel and record parameters and exports it. If no definition is found,
        /// an info message is shown and nothing is exported.
        /// </summary>
        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            ReportLight reportRequest;
            try
            {
                var report = ReportMaster.Inadequacy;
                string name = EnumsHelper.GetKeyValue(report);
                reportRequest =
                await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(name, token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    foreach (EvraTo.Contracts.DtoClasses.ReportLightTypes.ReportParameter parameter in reportRequest.ReportParameters)
                    {
                        // The name match uses Contains, so every parameter whose name includes the
                        // text is filled; both checks run for each parameter independently.
                        if (parameter.ParameterName.Contains("@sVES_ID"))
                        {
                            parameter.ValueToSet = new List<object> { SelectedInadequacy.Entity.VesId };
                        }
                        if (parameter.ParameterName.Contains("@ENP_ID"))
                        {
                            parameter.ValueToSet = new List<object> { SelectedInadequacy.Entity.EnpId };
                        }
                    }
                    // The indicator must exist before export because the exporter receives
                    // this.Progress.
                    CreateProgess();
                    VesselReportServices vesselReportServices = new VesselReportServices();
                  await vesselReportServices.ExportVesselReport(reportRequest, this.Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
                //operation canceled
            }
            finally
            {
                RemoveIsBusy();
                // Runs even if ProgressComplete already cleaned up, which is harmless because
                // CleanupProgess checks for null first.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Method to handle on PortInadequacy record change
        /// </summary>
        private void PortInadequacyDetailRefresh(PortInadequacyEntityChangeMessage message)
        {

            // Remembers the changed record so the reload reselects it; a null message leaves no
            // id, so the first row is selected.
            _enpid = message?.EnpId;
            SearchInadequacy();
        }

        /// <summary>
        /// Method to handle on selected PortInadequacy record change
        /// </summary>
        private void OnSelectedInadequacyDetail()
        {
            // Rights are cleared before any fetch, so grants belonging to the previous row are
            // never combined with the new one.
            _hasSubmitRights = _hasEditRights = _hasApproveRights = false;

            if (SelectedInadequacy != null)
            {
                // Commands are refreshed when this fetch completes, not here.
                Task rightsTask = GetRoleRights();
            }
            else
            {
                RaiseCommandChanges();
                // With no selection the commands are refreshed at once and the details panel is
                // hidden.
                InadequacyDetails.IsVisible = false;
            }
        }

        /// <summary>
        /// retrieves the action rights of the selected PortInadequacy record
        /// </summary>
        private async Task GetRoleRights()
        {
            // Keeps the row being asked about so a reply for an outdated selection can be
            // recognised.
            _availableActionRights = new List<string>();
            var selected = SelectedInadequacy;
            AddIsBusy();
            try
            {
                GetEnvManagerControlRightsRequest request = new GetEnvManagerControlRightsRequest();
                request.DischargeId = selected.EnpId;
                request.TemplateId = EnumsHelper.GetKeyValue(WorkflowTemplateEnum.Inadequacy);

                var rights = await VMService.DataService.VesselServiceCoreAPI.GetEnvManagerControlRights(request, GetCurrentCancellationToken());
                // Discards a late reply: if the user selects row A and then row B before A's
                // rights arrive, A's reply returns here. The finally block still releases the busy
                // count, and the fetch for B then sets the flags and refreshes the commands.
                if (!ReferenceEquals(selected, SelectedInadequacy))
                {
                    return;
                }

                _availableActionRights = rights;
            }
            catch (OperationCanceledException)
            {
                //operation canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            // Edit and submit are both granted by the Waiting_For_Approval key and approve by the
            // Approved key; an empty or null list leaves all three false.
            if (_availableActionRights != null && _availableActionRights.Any())
            {
                _hasEditRights = _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(EnvironmentalStatus.Waiting_For_Approval));
                _hasSubmitRights = _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(EnvironmentalStatus.Waiting_For_Approval));
                _hasApproveRights = _availableActionRights.Any(x => x == EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved));
            }

            RaiseCommandChanges();
            // The NavigationContext ID is sent as the Messenger token, so only listeners
            // registered with that token receive the selection.
            Messenger.Default.Send(new SelectionMessage<PortInadequacyResponseViewModel>(SelectedInadequacy, NavigationContext.ID));
        }

        /// <summary>
        /// retrieves port inadequacy records
        /// </summary>
        private async Task GetPortInadequacyRecordsAsync(PortInadequacyRequestViewModel request, CancellationToken token)
        {
            // A cancelled request leaves the response null, which falls into the branch that
            // clears the selection.
            AddIsBusy();
            List<PortInadequacyResponse> response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetPortInadequacyRecords(
                request.Entity, token);
            }
            catch (OperationCanceledException)
            {
                //operation canceled
            }
            finally
            {
                RemoveIsBusy();
            }

            // The collection is created only on the first load; afterwards the same instance is
            // reused after its Cleanup call, so bindings keep the same object.
            if (Inadequacies == null)
            {
                Inadequacies = new SpecialisedObservableCollection<PortInadequacyResponseViewModel>(NavigationContext);
            }
            else
            {
                Inadequacies.Cleanup();
            }

            if (response != null && response.Any())
            {
                Inadequacies.AddRange(response.Select(obj => new PortInadequacyResponseViewModel(obj, NavigationContext)));
                // With no remembered id the first row is chosen; otherwise the row whose EnpId
                // matches. For example, if the remembered id is absent from the new results, the
                // match is null and the fallback below applies.
                SelectedInadequacy = string.IsNullOrWhiteSpace(_enpid)
                        ? Inadequacies.FirstOrDefault()
                        : Inadequacies.FirstOrDefault(obj => obj.EnpId == _enpid);

                // Falling back to the first row keeps a selection whenever results exist. An empty
                // result clears the selection, since the collection has been emptied.
                if (SelectedInadequacy == null)
                {
                    SelectedInadequacy = Inadequacies.FirstOrDefault();
                }
            }
            else
            {
                // Clearing the selection runs OnSelectedInadequacyDetail, which hides the details
                // panel; if the selection was already null, Set reports no change and nothing more
                // happens.
                SelectedInadequacy = null;
            }
        }

        #region Other

        /// <summary>
        /// The menu offers View, Edit, Delete and Approve; Print and Submit are only reachable
        /// through their own commands.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem> { new MenuItem
            {
                Label = "View",
                Command = ViewCommand,
                Icon = new ResourceIcon("ViewGeometry")
            } ,
                 new MenuItem
            {
                Label = "Edit",
                Command = EditCommand,
                Icon = new ResourceIcon("EditGeometry"),
                EllipseSize = 15
            } ,
                    new MenuItem
            {
                Label = "Delete",
                Command = DeleteCommand,
                Icon = new ResourceIcon("DeleteGeometry"),
                EllipseSize = 16
            },
                       new MenuItem
            {
                Label = "Approve",
                Command = ApproveCommand,
                Icon = new ResourceIcon("AuthorisedGeometry")
            }
         };
        }

        #endregion Other

        #region Cleanup
        /// <summary>
        /// Id of the record to reselect after the next reload; set by change messages and cleared
        /// by Refresh and by a successful delete.
        /// </summary>
        private string _enpid = null;

        /// <summary>
        /// Detaches the completion handler before dropping the indicator; the null check makes
        /// repeated calls harmless.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Unregisters both Messenger handlers, cleans up child view models and drops the menu and
        /// commands so their getters would rebuild them. SelectedInadequacy is cleared before
        /// InadequacyDetails because the selection setter sets IsVisible on the details view model.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<PortInadequacyEntityChangeMessage>(
                     this,
                     PortInadequacyDetailRefresh);

            Messenger.Default.Unregister<ChangeEnvNotificationStatusRequestViewModel>(
                        this,
                        "InadequacyApproved",
                        RefreshNotification);

            if (Inadequacies != null)
            {
                Inadequacies.Cleanup();
                Inadequacies = null;
            }

            if (SelectedInadequacy != null)
            {
                SelectedInadequacy.Cleanup();
                // Setting null here runs OnSelectedInadequacyDetail, which refreshes the commands
                // and hides the details panel that is still alive at this point.
                SelectedInadequacy = null;
            }

            if (SearchRequest != null)
            {
                SearchRequest.Cleanup();
                SearchRequest = null;
            }

            if (InadequacyDetails != null)
            {
                InadequacyDetails.Cleanup();
                InadequacyDetails = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu = null;
            }

            if (_viewCommand != null)
            {
                _viewCommand = null;
            }

            if (_editCommand != null)
            {
                _editCommand = null;
            }

            if (_deleteCommand != null)
            {
                _deleteCommand = null;
            }

            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_clearCommand != null)
            {
                _clearCommand = null;
            }

            if (_approveCommand != null)
            {
                _approveCommand = null;
            }
            if (_printCommand != null)
            {
                _printCommand = null;
            }

            if (_submitInadequacyCommand != null)
            {
                _submitInadequacyCommand = null;
            }

            base.Cleanup();
        }

        #endregion Cleanup

    }
}
