#region Imported Namespaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

#endregion // Imported Namespaces

namespace EvraTo.Framework.Common.Module.ViewModel.Port.VesselAlertAcknowledgement
{
    public partial class PendingAcknowledgementOutstandingAlertsTabViewModel : TabItemViewModel
    {
        #region Public Variables

        /// <summary>
        /// Action that get triggered when commands are changed
        /// </summary>
        public Action ExternalCommandChanges;

        #endregion // Public Variables

        #region Constructor

        public PendingAcknowledgementOutstandingAlertsTabViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext, "OUTSTANDING ALERTS", true)
        {
        }

        #endregion // Constructor

        #region Private Variables

        /// <summary>
        /// Vesselid of the user
        /// </summary>
        private string _vesselId; // set by Navigation parameters

        /// <summary>
        /// To view the tab in view mode
        /// </summary>
        private bool _isInViewMode;

        /// <summary>
        /// Get only the alert with pending acknowledgemnt
        /// </summary>
        private bool _hasOnlyPendingAlerts;

        /// <summary>
        /// Confirmation checkbox for the aknowledged button
        /// </summary>
        private bool _isConfirmationCheckboxVisible;

        /// <summary>
        /// Selected alert
        /// </summary>
        private PortCallwithPortAlertViewModel _selectedAlert;

        /// <summary>
        /// Collection of port activity with alert
        /// </summary>
        private PendingActivityExpanderCollection _portExpanderList;

        /// <summary>
        /// List of days for pending activity filter
        /// </summary>
        private List<Lookup> _pendingCountList;

        /// <summary>
        /// Selected day from the pending day filter
        /// </summary>
        private Lookup _selectedPendingCount;

        /// <summary>
        /// Progress indicator for printing
        /// </summary>
        private ProgressIndicator _progress;

        /// <summary>
        /// Command to print the reports
        /// </summary>
        private RelayCommand _printReportsCommand;

        #endregion // Private Variables 

        #region Properties


        /// <summary>
        /// Confirmation checkbox for the aknowledged button
        /// </summary>
        public bool IsConfirmationCheckboxVisible
        {
            get { return _isConfirmationCheckboxVisible; }
            set
            {
                Set(() => IsConfirmationCheckboxVisible, ref _isConfirmationCheckboxVisible, value);
            }
        }

        /// <summary>
        /// Seleceted port activity acknowledgemennt model
        /// </summary>
        public PortCallwithPortAlertViewModel SelectedAlert
        {
            get { return this._selectedAlert; }
            set
            {
                if (Set(() => SelectedAlert, ref this._selectedAlert, value))
                {
                    OnSelectedAlertChanged();
                }
            }
        }

        /// <summary>
        /// Collection of port activity acknowldgemnt
        /// </summary>
        public PendingActivityExpanderCollection PortExpanderList
        {
            get { return this._portExpanderList; }
            set
            {
                Set(() => PortExpanderList, ref this._portExpanderList, value);
            }
        }

        /// <summary>
        /// List of pending day count filter lookup
        /// </summary>
        public List<Lookup> PendingCountList
        {
            get { return this._pendingCountList; }
            set
            {
                Set(() => PendingCountList, ref this._pendingCountList, value);
            }
        }

        /// <summary>
        /// Selected pending day count to appear in the page
        /// </summary>
        public Lookup SelectedPendingCount
        {
            get { return this._selectedPendingCount; }
            set
            {
                if (Set(() => SelectedPendingCount, ref this._selectedPendingCount, value))
                {
                    OnSelectedPendingCountChanged();
                }
            }
        }

        /// <summary>
        /// Progress indicator for report printing
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return this._progress; }
            set
            {
                Set(() => Progress, ref this._progress, value);
            }
        }

        /// <summary>
        /// Print the activity report
        /// </summary>
        public RelayCommand PrintReportsCommand
        {
            get
            {
                return this._printReportsCommand ?? (this._printReportsCommand = new RelayCommand(PrintReports, CanPrintReports));
            }
        }

        #endregion // Properties

        #region Method

        /// <summary>
        /// Extract navigation paramerters
        /// </summary>
        /// <param name="parameter">paremter to extract</param>
        private void ExtractParameters(object parameter)
        {
            // Check if navigation parameter is a dictionary
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;

                if (parameters != null)
                {
                    // Extract vessel id
                    this._vesselId = Convert.ToString(parameters["VesselId"]);

                    // Extract navigation parameter has only pending alerts
                    this._hasOnlyPendingAlerts = parameters.ContainsKey("HasOnlyPendingAlerts") ? Convert.ToBoolean(parameters["HasOnlyPendingAlerts"]) : false;

                    // Extract if view mode
                    this._isInViewMode = parameters.ContainsKey("IsViewMode") ? Convert.ToBoolean(parameters["IsViewMode"]) : false;
                }
            }
        }

        /// <summary>
        /// Update the visibility of the confirmation box
        /// </summary>
        private void UpdateConfirmationCheckboxVisibility()
        {
            // Visible only when the user's own rank still has an unacknowledged entry on the
            // selected alert; a null alert or null MappedRank hides the box.
            this.IsConfirmationCheckboxVisible = SelectedAlert != null && SelectedAlert.Entity.MappedRank != null && SelectedAlert.Entity.MappedRank.Any(x => x.IsAcknowledged == false 
                                                                                                                                                       && x.RnkId == VMService.ModuleService.VesselUserDetail.RankId);
        }

        /// <summary>
        /// Get all acitvities with alert
        /// </summary>
        private async Task GetPortCallWithPortAlert()
        {
            // Old expanders are cleaned and dropped before the fetch, so the list stays empty
            // while loading and also stays empty when the request is null, cancelled or returns
            // nothing.
            this.CleanupExpanders();
            this.SelectedAlert = null;
            this.AddIsBusy();
            // Any fetch or print still running is cancelled first, so a slower older response
            // cannot overwrite the result for the newly chosen filter.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            List<PortCallwithPortAlert> result = null;
            var request = this.GetPendingCountRequest();

            try
            {
                if (request != null)
                {
                    // The service is called only when GetPendingCountRequest returns a request;
                    // without a vessel id or a selected day filter the tab stays empty.
                    result = await VMService.DataService.MaintainerService.GetPortCallWithPortAlert(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }


            // Only activities mapped to the current user's rank are kept; activities with a null
            // MappedRank are dropped. When none match, ExtractAlerts is not called and the list
            // stays cleared.
            if (result != null && result.Any(alert => alert.MappedRank != null && alert.MappedRank.Any(rank => rank.RnkId == VMService.ModuleService.VesselUserDetail.RankId)))
            {
                this.ExtractAlerts(result.Where(alert => alert.MappedRank != null && alert.MappedRank.Any(rank => rank.RnkId == VMService.ModuleService.VesselUserDetail.RankId)).ToList());
            }

            // Raised even after a cancelled or empty fetch, so the print button and the external
            // commands re-evaluate against the now empty list.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Get request model for pending alert
        /// </summary>
        /// <returns>Request for pendinga alert</returns>
        private PortCallWithPortAlertRequest GetPendingCountRequest()
        {
            if (!string.IsNullOrWhiteSpace(this._vesselId) && this._selectedPendingCount != null)
            {
                var request = new PortCallWithPortAlertRequest
                {
                    VesselId = this._vesselId,
                    HasOnlyPendingAlerts = this._hasOnlyPendingAlerts,
                };

                // LongDescription holds the number of days ahead. An empty value means no limit,
                // so every port call is requested instead of setting ToDate.
                if (!string.IsNullOrWhiteSpace(this._selectedPendingCount.LongDescription))
                {
                    // Counts from midnight today, so "3" with today's date as the 10th gives
                    // ToDate of the 13th at 00:00. A value that is not an integer throws a
                    // FormatException here.
                    request.ToDate = DateTime.Now.Date.AddDays(Convert.ToInt32(this._selectedPendingCount.LongDescription));
                }
                else
                {
                    request.IsGetAllPortCall = true;
                }

                return request;
            }

            return null;
        }

        /// <summary>
        /// Select the first alert with pending acknowledgement  
        /// to appear in the alert customization control if any
        /// </summary>
        private void SelectDefaultAlert()
        {
            if (this._portExpanderList != null && this._portExpanderList.Any())
            {
                // Only the first expander picks a default alert; its selection change reaches
                // OnAlertChanged, which sets SelectedAlert.
                this._portExpanderList.FirstOrDefault().SelectDefaultAlert();
            }
        }

        /// <summary>
        /// On alert changed of the expanders
        /// </summary>
        /// <param name="expander">Expander model that triggerd the changed</param>
        private void OnAlertChanged(AcknowledgeActivityExpanderViewModel expander)
        {
            if (this._portExpanderList != null && this._portExpanderList.Any())
            {
                // Only one alert may be selected across all expanders, so every other expander is
                // cleared before the sender's selection is taken.
                foreach (var ex in this._portExpanderList.Where(ex => ex != expander))
                {
                    ex.UnselectAlerts();
                }

                if (expander != null && expander.Alerts != null && expander.Alerts.SelectedItem != null)
                {
                    // A null sender, or a sender with nothing selected, leaves no alert selected.
                    this.SelectedAlert = expander.Alerts.SelectedItem;
                }
                else
                {
                    this.SelectedAlert = null;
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

        /// <summary>
        /// Raise the commands when it has a changes
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (this._printReportsCommand != null)
            {
                this._printReportsCommand.RaiseCanExecuteChanged();
            }

            if (this.ExternalCommandChanges != null)
            {
                this.ExternalCommandChanges();
            }
        }

        /// <summary>
        /// For progress of the report printing
        /// </summary>
        private void CreateProgess()
        {
            if (this.Progress == null)
            {
                this.Progress = new ProgressIndicator();
                this.Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Check if print report can be visible
        /// </summary>
        /// <returns>Status to print or not</returns>
        private bool CanPrintReports()
        {
            // Printing needs at least one expander that holds an alert; a null or empty list
            // disables the command.
            return this._portExpanderList != null && this._portExpanderList.Any(expander => expander.HasAnyAlert());
         }

        /// <summary>
        /// Export and printing of the reports
        /// </summary>
        private async Task PrintReportsAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            try
            {
                // The report definition is looked up by the key of the marine port alert report. A
                // null result, or a missing vessel id, shows the "No details found" message
                // instead.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.MarinePortAlertReport.GetKeyValue(), token);

                if (reportRequest != null && !string.IsNullOrWhiteSpace(this._vesselId))
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Parameters are matched by substring, so any name that contains the token
                        // takes the value, and the first matching branch wins.
                        if (reportParameter.ParameterName.Contains("@Ves_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { this._vesselId };

                        }
                        else if (reportParameter.ParameterName.Contains("@PortCallInDays"))
                        {
                            // An empty day filter is sent as 0. It is not sent as "all", so the
                            // report scope can differ from the list shown, which used
                            // IsGetAllPortCall.
                            reportParameter.ValueToSet = new List<object>() { this._selectedPendingCount != null && !string.IsNullOrWhiteSpace(this._selectedPendingCount.LongDescription) ? Convert.ToInt32(this._selectedPendingCount.LongDescription) : 0 };
                        }
                        else if (reportParameter.ParameterName.Contains("@Pos_id"))
                        {
                            // An empty value list is passed for the position parameter, not null.
                            reportParameter.ValueToSet = new List<object>();
                        }
                    }

                    // A fresh progress indicator is created only just before export. The finally
                    // block always removes it again, including after a failure or cancellation.
                    this.CreateProgess();
                    await (new VesselReportServices().ExportVesselReport(reportRequest, this.Progress, token));
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Critcal, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
                this.CleanupProgess();
            }
        }

        /// <summary>
        /// Extrat alerts based on activity alerts
        /// </summary>
        /// <param name="activities">activity collection to list</param>
        public void ExtractAlerts(List<PortCallwithPortAlert> activities)
        {
            if (activities != null && activities.Any())
            {
                // A new collection replaces the old one for each fetch. Because PortExpanderList
                // uses the property setter, the view is notified.
                this.PortExpanderList = new PendingActivityExpanderCollection(NavigationContext);
                foreach (var activity in activities)
                {
                    // Several results can share one activity; one expander is created per
                    // ActivityId, and the first occurrence supplies the header data.
                    if (this.PortExpanderList.Any(expander => expander.ActivityId == activity.ActivityId))
                    {
                        continue;
                    }

                    this.PortExpanderList.Add(new AcknowledgeActivityExpanderViewModel(NavigationContext)
                                              {
                                                  ActivityDate = activity.ActivityDate,
                                                  ActivityName = activity.AcitvityName,
                                                  ActivityId = activity.ActivityId,
                                                  CountryId = activity.CountryId,
                                                  PortName = activity.PortName,
                                                  VesselId = this._vesselId,
                                                  OnSelectedItemChanged = OnAlertChanged,
                                                  OnHasAcknowledgeChanged = OnHasAcknowledgeChanged,
                                              });
                }

                foreach (var expander in this.PortExpanderList)
                {
                    // All results for the activity, not only the first, are handed to its
                    // expander.
                    expander.AddAlerts(activities.Where(activity => activity.ActivityId == expander.ActivityId).ToList());
                }
            }

            // Called even when activities is empty or null; SelectDefaultAlert then does nothing.
            this.SelectDefaultAlert();
        }

        /// <summary>
        /// Set the default lookup to the pending count
        /// </summary>
        public void SetSelectedPendingCount()
        {
            if (this._pendingCountList != null)
            {
                // The backing field is set directly, so OnSelectedPendingCountChanged is not run
                // by this assignment; only the change notification goes out. An empty list gives
                // null.
                this._selectedPendingCount = this._pendingCountList.FirstOrDefault();
                this.RaisePropertyChanged(() => SelectedPendingCount);
            }
        }


        /// <summary>
        /// Cleanup the progress property
        /// </summary>
        private void CleanupProgess()
        {
            if (this.Progress != null)
            {
                // The handler is unsubscribed before the reference is dropped, so a late
                // completion event does not call back into a cleaned tab.
                this.Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }
        }

        /// <summary>
        /// Clenaup the expanders section
        /// </summary>
        private void CleanupExpanders()
        {
            if (this._portExpanderList != null)
            {
                // Each alert item is cleaned first, then each alert collection, then the expander
                // collection itself. This assumes every expander has a non-null Alerts.
                this._portExpanderList.ForEach(x => x.Alerts.ForEach(y => y.Cleanup()));
                this._portExpanderList.ForEach(x => x.Alerts.Cleanup());
                this._portExpanderList.Cleanup();
                // The list is cleared through the property, so the view is notified; the next
                // ExtractAlerts assigns a new list through the property.
                this.PortExpanderList = null;
            }

            this.CleanupProgess();
            // The command is kept, so bindings that already hold it still receive its changes.
        }

        /// <summary>
        /// External clean up
        /// </summary>
        public override void Cleanup()
        {
            this._printReportsCommand = null;

            this.CleanupProgess();

            // The selected alert is cleaned here because CleanupExpanders does not clear the
            // selection.
            if (this._selectedAlert != null)
            {
                this._selectedAlert.Cleanup();
                this._selectedAlert = null;
            }

            this.CleanupExpanders();

            base.Cleanup();
        }

        #endregion // Methods
        partial void OnSelectedAlertChanged();
        partial void OnSelectedPendingCountChanged();

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public bool HasOnlyPendingAlerts
        {
            get { return _hasOnlyPendingAlerts; }
            set
            {
                _hasOnlyPendingAlerts = value;
                RaisePropertyChanged(() => HasOnlyPendingAlerts);
            }
        }

        private void PrintReports()
        {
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
