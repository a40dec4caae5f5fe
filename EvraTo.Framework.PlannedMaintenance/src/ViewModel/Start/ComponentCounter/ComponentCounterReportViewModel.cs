/*
 * Builds and exports the component counter report for a vessel, using filter values passed in when
 * the view is navigated to. Refresh copies those values into private fields; ExportCommand later
 * runs PrintDetailAsync, which loads the report definition, fills its parameters from the fields
 * and starts the export with a progress indicator. Refresh must run before an export for the
 * parameters to carry real values. The IsExcelChecked flag picks both the report definition and
 * the output format.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter
{
    /// <summary>
    /// Navigation view model for the report screen; it holds no report data itself, only the filter
    /// values handed over by the calling screen.
    /// </summary>
    public class ComponentCounterReportViewModel : BaseNavigationViewModel
    {
        private string _vesselId;
        private string _intervalTypeId;
        private string _componentRuntimeId;

        private string _intervalType;
        private DateTime? _asOnDate;
        private bool _showAllComponents;

        /// <summary>
        /// Drives both GetFileName and the export format, so it must not change between those two
        /// reads within one export.
        /// </summary>
        private bool _isExcelChecked;
        public bool IsExcelChecked
        {
            get { return _isExcelChecked; }
            set { Set(() => IsExcelChecked, ref _isExcelChecked, value); }
        }
        private ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        private RelayCommand _exportCommand;
        /// <summary>
        /// The command is created lazily on first access and then reused for the view model's
        /// lifetime.
        /// </summary>
        public RelayCommand ExportCommand => _exportCommand ?? (_exportCommand = new RelayCommand(ExportReport));

        public ComponentCounterReportViewModel() : base("Component Counter", "Component Counter")
        {

        }

        /// <summary>
        /// A parameter that is not a Dictionary&lt;string, object&gt; is ignored, and any missing
        /// key leaves the field from an earlier navigation unchanged.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var navigationParameters = parameter as Dictionary<string, object>;
            if (navigationParameters != null)
            {
                if (navigationParameters.ContainsKey("VesselId"))
                    _vesselId = Convert.ToString(navigationParameters["VesselId"]);
                if (navigationParameters.ContainsKey("IntervalTypeId"))
                    _intervalTypeId = navigationParameters["IntervalTypeId"] as string;
                if (navigationParameters.ContainsKey("IntervalType"))
                    _intervalType = navigationParameters["IntervalType"] as string;
                if (navigationParameters.ContainsKey("ComponentRunTimeId"))
                    _componentRuntimeId = navigationParameters["ComponentRunTimeId"] as string;
                if (navigationParameters.ContainsKey("AsOnDate"))
                    _asOnDate = Convert.ToDateTime(navigationParameters["AsOnDate"]);
                if (navigationParameters.ContainsKey("ShowAllComponents"))
                    _showAllComponents = Convert.ToBoolean(navigationParameters["ShowAllComponents"]);
            }
        }

        /// <summary>
        /// Fire-and-forget: the task is discarded, so every exception has to be handled inside
        /// PrintDetailAsync.
        /// </summary>
        private void ExportReport()
        {
            var task = PrintDetailAsync();
        }

        private async Task PrintDetailAsync()
        {
            AddIsBusy();
            // Releases any earlier token before creating a new one, so the new export runs under
            // its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(GetFileName(), token);
                if (reportRequest != null)
                {
                    // Excel maps to CSV; anything else exports as PDF.
                    reportRequest.ReportFormat = IsExcelChecked ? ReportExportTypes.CSV : ReportExportTypes.PDF;
                    foreach (var par in reportRequest.ReportParameters)
                    {
                        // Names are matched with Contains, and only the first branch that matches
                        // is applied to each parameter. Unmatched parameters are left as loaded.
                        if (par.ParameterName.Contains("@sVES_ID"))
                            par.ValueToSet = new List<object> { _vesselId };
                        else if (par.ParameterName.Contains("@sPjiId"))
                            par.ValueToSet = new List<object> { _intervalTypeId };
                        else if (par.ParameterName.Contains("IntervalName"))
                            par.ValueToSet = new List<object> { !string.IsNullOrWhiteSpace(_intervalType) ? _intervalType : string.Empty };
                        else if (par.ParameterName.Contains("@sParentPprId"))
                            par.ValueToSet = new List<object> { _componentRuntimeId };
                        else if (par.ParameterName.Contains("@sReadingDate"))
                            par.ValueToSet = new List<object> { new DateTime(_asOnDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        else if (par.ParameterName.Contains("@sIsSelectAll"))
                            par.ValueToSet = new List<object> { _showAllComponents };
                    }
                    // The indicator must exist before the export call, because the export receives
                    // the Progress instance.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Report details not found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, ex.Message);
            }
            finally
            {
                RemoveIsBusy();
                // Runs on success, failure and cancel alike; the null check inside makes a second
                // cleanup after ProgressComplete harmless.
                CleanupProgess();
            }
        }

        private string GetFileName()
        {
            return IsExcelChecked ? ReportMaster.Planned_Maintenance_ComponentCounterSheetExcel.GetKeyValue() : ReportMaster.Planned_Maintenance_ComponentCounterSheet.GetKeyValue();
        }

        #region Progress Indicator
        /// <summary>
        /// Reuses an existing indicator and subscribes only once, which avoids duplicate completion
        /// handlers.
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
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribes before dropping the reference, so an old indicator cannot call back
                // into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion
    }
}
