/*
 * Shows a vessel's port-call alerts in a tab, grouped by port activity, and lets the user choose a
 * date window, select an alert and export a PDF report. The vessel id and the chosen pending-count
 * lookup together build the service request. Returned rows become expander view models keyed by
 * activity id, and each expander receives only its own rows. Expanders call back when their
 * selection or acknowledgement state changes, which updates SelectedAlert, the confirmation
 * checkbox and command availability. Printing fills the report parameters from the same vessel id
 * and window and exports through a progress indicator that is discarded afterwards.
 */
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.Port.VesselAlertAcknowledgement
{
    public partial class PendingAcknowledgementAllAlertsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Invoked by RaiseCommandChanges after the print command is refreshed, so an owner outside
        /// the tab can refresh its own commands; when null, nothing is notified.
        /// </summary>
        public Action ExternalCommandChanges;

        public PendingAcknowledgementAllAlertsTabViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext, "ALL ALERTS")
        {
        }

        /// <summary>
        /// The vessel whose alerts are fetched and printed; it must be non-blank for both the
        /// request and the report to be built.
        /// </summary>
        private string _vesselId;
         private bool _isInViewMode;
        private bool _hasOnlyPendingAlerts;

        private bool _isConfirmationCheckboxVisible;
        private PortCallwithPortAlertViewModel _selectedAlert;
        private PendingActivityExpanderCollection _portExpanderList;
        /// <summary>
        /// Each lookup's LongDescription holds a day count as digits, or is blank to mean every
        /// port call.
        /// </summary>
        private List<Lookup> _pendingCountList;
        private Lookup _selectedPendingCount;
        private ProgressIndicator _progress;
        private RelayCommand _printReportsCommand;

        public bool IsConfirmationCheckboxVisible
        {
            get => _isConfirmationCheckboxVisible;
            set => Set(() => IsConfirmationCheckboxVisible, ref _isConfirmationCheckboxVisible, value);
        }

        public PortCallwithPortAlertViewModel SelectedAlert
        {
            get => _selectedAlert;
            set
            {
                // Set returns true only when the value actually differs, so the hook runs on real
                // changes only.
                if (Set(() => SelectedAlert, ref _selectedAlert, value))
                {
                    OnSelectedAlertChanged();
                }
            }
        }

        public PendingActivityExpanderCollection PortExpanderList
        {
            get => _portExpanderList;
            set => Set(() => PortExpanderList, ref _portExpanderList, value);
        }

        public List<Lookup> PendingCountList
        {
            get => _pendingCountList;
            set => Set(() => PendingCountList, ref _pendingCountList, value);
        }

        public Lookup SelectedPendingCount
        {
            get => _selectedPendingCount;
            set
            {
                // As with SelectedAlert, the hook fires only on a real change, not on repeated
                // assignment of the same lookup.
                if (Set(() => SelectedPendingCount, ref _selectedPendingCount, value))
                {
                    OnSelectedPendingCountChanged();
                }
            }
        }

        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }

        /// <summary>
        /// Created lazily on first read; Cleanup nulls the field, so a later read builds a fresh
        /// command.
        /// </summary>
        public RelayCommand PrintReportsCommand => _printReportsCommand ?? (_printReportsCommand = new RelayCommand(PrintReports, CanPrintReports));

        #region Helper

        /// <summary>
        /// The "VesselId" key must be present or the indexer throws, while both flags default to
        /// false when absent; writing the field directly raises no VesselId change notification.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    _vesselId = Convert.ToString(parameters["VesselId"]);
                    _hasOnlyPendingAlerts = parameters.ContainsKey("HasOnlyPendingAlerts") ? Convert.ToBoolean(parameters["HasOnlyPendingAlerts"]) : false;
                    _isInViewMode = parameters.ContainsKey("IsViewMode") ? Convert.ToBoolean(parameters["IsViewMode"]) : false;
                }
            }
        }

        private void UpdateConfirmationCheckboxVisibility()
        {
            // Visible only when the selected alert has a mapped-rank entry for the current user's
            // rank that is not yet acknowledged; a null selection or a null rank list hides it.
            IsConfirmationCheckboxVisible = SelectedAlert != null && SelectedAlert.Entity.MappedRank != null
                && SelectedAlert.Entity.MappedRank.Any(x => !x.IsAcknowledged && x.RnkId == VMService.ModuleService.VesselUserDetail.RankId);
        }

        private async Task GetPortCallWithPortAlert()
        {
            // Old expanders are cleaned and the selection cleared before loading, so nothing stale
            // stays visible; if no request can be built, the list simply stays empty.
            CleanupExpanders();
            SelectedAlert = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // A cancelled call ends in the swallowed OperationCanceledException, leaving result
            // null so no expanders are built.
            var token = CreateCurrentCancelationToken();
            List<PortCallwithPortAlert> result = null;
            var request = GetPendingCountRequest();
            try
            {
                if (request != null)
                {
                    result = await VMService.DataService.MaintainerService.GetPortCallWithPortAlert(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy mark is removed whether the call succeeds, is cancelled or throws;
                // other exceptions still propagate after this.
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                ExtractAlerts(result);
            }
            // Runs even when nothing came back, so the print command disables now that the
            // expanders are gone.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Returns null when the vessel id is blank or no window is selected; a non-numeric
        /// LongDescription would make Convert.ToInt32 throw.
        /// </summary>
        private PortCallWithPortAlertRequest GetPendingCountRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && _selectedPendingCount != null)
            {
                var request = new PortCallWithPortAlertRequest();
                request.VesselId = _vesselId;
                request.HasOnlyPendingAlerts = _hasOnlyPendingAlerts;
                if (!string.IsNullOrWhiteSpace(_selectedPendingCount.LongDescription))
                {
                    // Date drops the time of day, so "7" chosen on the 10th gives a ToDate of the
                    // 17th at midnight.
                    request.ToDate = DateTime.Now.Date.AddDays(Convert.ToInt32(_selectedPendingCount.LongDescription));
                }
                else
                {
                    // With a blank window the ToDate is left unset and the flag asks for all port
                    // calls instead.
                    request.IsGetAllPortCall = true;
                }
                return request;
            }
            return null;
        }

        private void SelectDefaultAlert()
        {
            if (_portExpanderList != null && _portExpanderList.Any())
            {
                // Only the first expander is asked to pick its default alert.
                _portExpanderList.FirstOrDefault()?.SelectDefaultAlert();
            }
        }

        private void OnAlertChanged(AcknowledgeActivityExpanderViewModel expander)
        {
            if (_portExpanderList != null && _portExpanderList.Any())
            {
                // Clears the selection in every other expander, so at most one alert across the
                // whole tab stays selected.
                foreach (var unSelectedExpander in _portExpanderList.Where(ex => ex != expander))
                {
                    unSelectedExpander.UnselectAlerts();
                }
                // Mirrors the expander's own selected item; when the list is empty or null,
                // SelectedAlert is left unchanged.
                if (expander != null && expander.Alerts != null && expander.Alerts.SelectedItem != null)
                {
                    SelectedAlert = expander.Alerts.SelectedItem;
                }
                else
                {
                    SelectedAlert = null;
                }
            }
        }

        /// <summary>
        /// An alert was acknowledged or un-acknowledged: the confirmation checkbox and the commands
        /// follow the new state.
        /// </summary>
        private void OnHasAcknowledgeChanged()
        {
            UpdateConfirmationCheckboxVisibility();
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            _printReportsCommand?.RaiseCanExecuteChanged();

            //for external usage
            if (ExternalCommandChanges != null)
            {
                ExternalCommandChanges.Invoke();
            }
        }

        /// <summary>
        /// The indicator is created and subscribed only once, so it removes itself when it reports
        /// completion.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private bool CanPrintReports()
        {
            // Enabled as soon as at least one expander holds an alert.
            return _portExpanderList != null && _portExpanderList.Any(expander => expander.HasAnyAlert());
        }

        private async Task PrintReportsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.MarinePortAlertReport.GetKeyValue(), token);
                // Without a report definition or a vessel id, the user gets a warning instead of
                // an export.
                if (reportRequest != null && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Parameters are matched by substring of their names; names matching none
                        // of the three patterns keep their existing values.
                        if (reportParameter.ParameterName.Contains("@Ves_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                        else if (reportParameter.ParameterName.Contains("@PortCallInDays"))
                        {
                            // The window's day count, e.g. "30" sends 30; a blank window (all port
                            // calls) or no selection sends 0.
                            reportParameter.ValueToSet = new List<object> { _selectedPendingCount != null && !string.IsNullOrWhiteSpace(_selectedPendingCount.LongDescription) ? Convert.ToInt32(_selectedPendingCount.LongDescription) : 0 };
                        }
                        else if (reportParameter.ParameterName.Contains("@Pos_id"))
                        {
                            // An empty list sends no value for this parameter.
                            reportParameter.ValueToSet = new List<object>();
                        }
                    }

                    CreateProgess();
                    // Both the completion handler and the finally block clear the indicator;
                    // CleanupProgess checks for null, so the second call does nothing.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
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

        #endregion Helper

        #region Event Handler

        /// <summary>
        /// Example: rows with activity ids A, B, A yield two expanders, with A receiving two alerts
        /// and B one. A null or empty list leaves PortExpanderList as it was, though a default
        /// alert is still selected.
        /// </summary>
        public void ExtractAlerts(List<PortCallwithPortAlert> activities)
        {
            if (activities != null && activities.Any())
            {
                PortExpanderList = new PendingActivityExpanderCollection(NavigationContext);
                foreach (var activity in activities)
                {
                    // A duplicate activity keeps the header fields copied from its first row.
                    if (PortExpanderList.Any(expander => expander.ActivityId == activity.ActivityId))
                    {
                        continue;
                    }

                    PortExpanderList.Add(new AcknowledgeActivityExpanderViewModel(NavigationContext)
                    {
                        ActivityDate = activity.ActivityDate,
                        ActivityName = activity.AcitvityName,
                        ActivityId = activity.ActivityId,
                        CountryId = activity.CountryId,
                        PortName = activity.PortName,
                        VesselId = _vesselId,
                        OnSelectedItemChanged = OnAlertChanged,
                        OnHasAcknowledgeChanged = OnHasAcknowledgeChanged
                    });
                }
                foreach (var expander in PortExpanderList)
                {
                    // The second pass hands each expander every row that shares its activity id.
                    expander.AddAlerts(activities.Where(activity => activity.ActivityId == expander.ActivityId).ToList());
                }
            }
            SelectDefaultAlert();
        }

        /// <summary>
        /// Writes the field and raises the notification by hand, so OnSelectedPendingCountChanged
        /// does not run for this default choice. A null list changes nothing; an empty list sets
        /// the selection to null.
        /// </summary>
        public void SetSelectedPendingCount()
        {
            if (_pendingCountList != null)
            {
                _selectedPendingCount = _pendingCountList.FirstOrDefault();
                RaisePropertyChanged(() => SelectedPendingCount);
            }
        }

        #endregion Event Handler

        #region Cleanup

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribed before being dropped, so the indicator keeps no reference back to
                // this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        private void CleanupExpanders()
        {
            if (_portExpanderList != null)
            {
                // Order matters: each alert is cleaned first, then each expander's alert
                // collection, then the expander collection itself.
                _portExpanderList.ForEach(x => x.Alerts.ForEach(y => y.Cleanup()));
                _portExpanderList.ForEach(x => x.Alerts.Cleanup());
                _portExpanderList.Cleanup();
                // Cleared through the property, so the view lets go of the cleaned-up expanders.
                PortExpanderList = null;
            }

            CleanupProgess();
            // The command is kept so the bound button keeps receiving can-execute notifications;
            // its state is refreshed now that the expanders are gone.
            _printReportsCommand?.RaiseCanExecuteChanged();
        }

        public override void Cleanup()
        {
            // Dropping the command comes first, so the later refresh in CleanupExpanders finds no
            // command to notify.
            _printReportsCommand = null;
            CleanupProgess();
            if (_selectedAlert != null)
            {
                // The field is cleared directly, so no change notification is raised and
                // OnSelectedAlertChanged does not run.
                _selectedAlert.Cleanup();
                _selectedAlert = null;
            }
            CleanupExpanders();
            base.Cleanup();
        }

        #endregion Cleanup
        partial void OnSelectedAlertChanged();
        partial void OnSelectedPendingCountChanged();

        public string VesselId
        {
            get { return _vesselId; }
            // Raises the notification even when the value is unchanged, and does not reload the
            // alerts.
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        private void PrintReports()
        {
            // Started without awaiting, so the command returns immediately; PrintReportsAsync
            // handles busy state and cancellation itself.
            var task = PrintReportsAsync();
        }

        /// <summary>
        /// Drops the indicator as soon as it reports completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
    }
}
