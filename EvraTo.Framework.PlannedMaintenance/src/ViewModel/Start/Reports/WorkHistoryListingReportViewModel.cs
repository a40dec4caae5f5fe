/*
 * Prints the maintenance history listing report as a PDF for one vessel, date range and component
 * or system-area path. RefreshAsync reads vessel, component, parent component and category ids
 * from a dictionary parameter and turns the component hierarchy into a " > " separated path. The
 * print command validates the two dates, then starts PrintAsync, which fetches the report
 * definition, fills its parameters and exports it with a progress indicator. The hierarchy lookup
 * and the print both release the current cancellation token and create a new one before their
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports
{
    public class WorkHistoryListingReportViewModel : BaseNavigationViewModel
    {
        #region Private Member Variables

        private string _vesselId;
        private string _systemAreaId;
        private string _componentId;
        /// <summary>
        /// Used as the hierarchy lookup component when no component id is given.
        /// </summary>
        private string _parentComponentId;
        private ProgressIndicator _progress;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _vesselName;
        /// <summary>
        /// Names from the component hierarchy joined by " &gt; ", sent as the SystemArea report
        /// parameter.
        /// </summary>
        private string _systemAreaPath;

        #endregion


        #region Public Properties

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }

        #endregion

        #region Constructor
        public WorkHistoryListingReportViewModel()
            : base("Maintenance History Listing Report", "Maintenance History Listing Report", null)
        {
            // Rules are registered here, so Validate in Print checks both dates.
            CreateValidationRules();

            if (IsInDesignMode)
            {
                VesselName = "Phoenix Light";
                FromDate = DateTime.Now;
                ToDate = DateTime.Now;
            }
        }
        #endregion


        #region Command

        #region PrintCommand

        private RelayCommand _printCommand;

        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ??
                       (_printCommand = new RelayCommand(Print));
            }
        }

        #endregion


        #endregion


        #region Protected Methods

        public override async Task RefreshAsync(object parameter)
        {
            // All five keys must be present, because the indexer throws if one is missing; a null
            // value becomes an empty string through Convert.ToString.
            var param = parameter as Dictionary<string,object>;
            if (param != null)
            {
                _vesselId = Convert.ToString(param["VesselId"]);
                _componentId = Convert.ToString(param["ComponentId"]);
                _parentComponentId = Convert.ToString(param["ParentComponentIdKey"]);
                _systemAreaId = Convert.ToString(param["CategoryId"]);
                VesselName = Convert.ToString(param["VesselName"]);
            }
            // The path is rebuilt on every refresh, even when the parameter is not a dictionary,
            // using the ids already held.
            await GetComponentAreaHierarcyPath();
        }

        #endregion

        #region Private Methods

        private void Print()
        {
            // PrintAsync is started without being awaited; its own catch blocks report any
            // failure.
            if (this.Validate())
            {
                var t = PrintAsync();
            }
        }

        #endregion

        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The report definition is looked up by the key of
                // ReportMaster.WorkHistoryListing; a null result shows "No details found".
                var reportRequest =  await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.WorkHistoryListing), token);
                if (reportRequest !=null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Names are matched by substring and each check runs separately, so parameters
                    // that match no token keep their values.
                    foreach (EvraTo.Contracts.DtoClasses.ReportLightTypes.ReportParameter pm in reportRequest.ReportParameters)
                    {
                        if (pm.ParameterName.Contains("@sVES_ID"))
                        {
                            pm.ValueToSet = new List<object> { _vesselId };
                        }
                        if (pm.ParameterName.Contains("@dFromDate"))
                        {
                                pm.ValueToSet = new List<object> { FromDate};
                        }
                        if (pm.ParameterName.Contains("@dToDate"))
                        {
                            pm.ValueToSet = new List<object> { ToDate };
                        }
                        if (pm.ParameterName.Contains("SystemArea"))
                        {
                            pm.ValueToSet = new List<object> { SystemAreaPath };
                        }
                    }
                    // The indicator exists only for the export; the finally block removes it
                    // whether the export completes, fails or is cancelled.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                // Cancellation stays silent; other failures show an alert with the exception
                // message.
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Unable to print the report. " + ex.Message);
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private void CreateProgess()
        {
            // Only one indicator at a time, so the completion handler is attached once per
            // indicator.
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

        private async Task GetComponentAreaHierarcyPath()
        {
            // Needs a vessel id plus a component id or a system-area id; otherwise the path is
            // cleared.
            if (!string.IsNullOrWhiteSpace(_vesselId) && (!string.IsNullOrWhiteSpace(_componentId) || !string.IsNullOrWhiteSpace(_systemAreaId)))
            {
                IEnumerable<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                try
                {
                    // With component "C1" the request is ComponentId C1 and SystemAreaId null;
                    // without one it becomes the parent component id plus the category id.
                    componentHierarchy =
                        await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                            new GetComponentHierarchyRequest()
                            {
                                VesselId = _vesselId,
                                ComponentId =
                                    string.IsNullOrWhiteSpace(_componentId) ? _parentComponentId : _componentId,
                                SystemAreaId = string.IsNullOrWhiteSpace(_componentId) ? _systemAreaId : null
                            }, cancelToken);
                }
                catch (OperationCanceledException) { }

                var _systemAreaPathAppending = "";
                if (componentHierarchy != null && componentHierarchy.Any())
                {
                    // Sorted by Index descending; Index 0 "Pump", 1 "Engine" and 2 "Machinery"
                    // give "Machinery > Engine > Pump". A cancelled lookup leaves the list empty
                    // and the path becomes "".
                    _systemAreaPathAppending = string.Join(" > ", componentHierarchy.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());
                }
                SystemAreaPath = _systemAreaPathAppending;
            }
            else
            {
                SystemAreaPath = "";
            }
        }
        private void CreateValidationRules()
        {
           // The From date must be set.
           AddPropertyValidation(() => FromDate, () =>
           {
               string result = string.Empty;
               if (!FromDate.HasValue && !FromDate.HasValue)
               {
                   result = "From date cannot be blank";
               }
               return result;
           });

            // The order message replaces the blank message and applies only when both dates are
            // set; equal dates pass, while From the 10th and To the 9th fails.
            AddPropertyValidation(() => ToDate, () =>
            {
                string result = string.Empty;
                if (!ToDate.HasValue && !ToDate.HasValue)
                {
                    result = "To date cannot be blank";
                }
                if(FromDate.HasValue && ToDate.HasValue && ToDate < FromDate)
                {
                    result = "To Date should be greater than or equal to From Date";
                }
                return result;
            });
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // The handler is detached before the reference is dropped, so the discarded
                // indicator no longer calls back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #region Cleanup

        /// <summary>
        /// The command and the progress indicator are released before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _printCommand = null;
            CleanupProgess();
            base.Cleanup();
        }

        #endregion
    }
}
