/*
 * Prints the inventory value report for one vessel as a PDF or Excel export. Refresh reads the
 * vessel id and parent id, then starts a lookup of a vessel-specific attribute that decides
 * whether values are shown in USD. Print validates the as-on date and extends it to the end of
 * that day. It then loads the report definition whose key depends on the Excel option. Each report
 * parameter is filled by matching its name, and the report is exported through
 * VesselReportServices. The export reports through a ProgressIndicator, which is detached either
 * when progress completes or when the export finishes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.InventoryValueReport
{
    public class InventoryValueReportDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        /// <summary>
        /// Defaults to midnight of the current day; Print later moves it to the end of the day.
        /// </summary>
        private DateTime? _asOnDate = DateTime.Now.Date;
        string _vesselId;
        string _parentId;
        private bool _includeZeroStockValue = true;
        private ProgressIndicator _progress;
        private bool _showUsd;
        private bool _includeAllSpares = false;
        private bool _isExcel;
        private bool _isPDF = true;

        #endregion

        public DateTime SelectableEndDate
        {
            get
            {
                // The last second of today, for example 23:59:59 on the current date.
                return DateTime.Today.Date.AddDays(1).AddSeconds(-1);
            }
        }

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

        #region ITH_ASTRA

        public DateTime? AsOnDate
        {
            get { return _asOnDate; }
            set { this.Set(() => AsOnDate, ref _asOnDate, value); }
        }

        public bool IncludeAllSpares
        {
            get { return _includeAllSpares; }
            set { this.Set(() => IncludeAllSpares, ref _includeAllSpares, value); }
        }

        public bool IncludeZeroStockValue
        {
            get { return _includeZeroStockValue; }
            set { this.Set(() => IncludeZeroStockValue, ref _includeZeroStockValue, value); }
        }
        #endregion

        #region ITH_WUN

        public bool IsPDF
        {
            get { return _isPDF; }
            set { this.Set(() => IsPDF, ref _isPDF, value); }
        }

        public bool IsExcel
        {
            get { return _isExcel; }
            set { this.Set(() => IsExcel, ref _isExcel, value); }
        }

        #endregion


        #region Commands
        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }
        #endregion

        #region Constructors
        public InventoryValueReportDialogViewModel()
            : base("Inventory Value Report", "Inventory Value Report")
        {
            // Registering the rule here makes the Validate call in Print reject an empty as-on
            // date.
            CreateValidations();
            if (IsInDesignMode)
            {
                AsOnDate = DateTime.Now.Date;
                IncludeAllSpares = true;
                IncludeZeroStockValue = true;
            }
        }

        #endregion

        #region Overridden Methods

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            // Not awaited, so _showUsd stays false until the attribute lookup completes.
            Task task = GetVesselSpecificAttributes();
        }

        #endregion

        #region Private Methods


        private async Task GetVesselSpecificAttributes()
        {
            List<VesselAttributeSpecificValue> vesselSpecificAttributes = null;
            // Requests only the single attribute key that controls USD display.
            List<string> vlkIds = new List<string> { EnumsHelper.GetKeyValue<VesselSpecificAttributeType>(VesselSpecificAttributeType.PMS_ShowUSDValuesInInventoryValueReport) };

            AddIsBusy();
            // A default token, which cannot be cancelled, rather than one from
            // CreateCurrentCancelationToken.
            CancellationToken token = new CancellationToken();
            try
            {
                vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributeValues(new GetVesselSpecificAttributeValuesRequest
                {
                    VesselId = _vesselId,
                    VlkIds = vlkIds
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The response is searched for the same attribute key that was requested; without it
            // the USD flag keeps its current value.
            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any(x => x.VlkId == EnumsHelper.GetKeyValue<VesselSpecificAttributeType>(VesselSpecificAttributeType.PMS_ShowUSDValuesInInventoryValueReport)))
            {
                VesselAttributeSpecificValue showUSDValuesInInventoryValueReportAttribute = vesselSpecificAttributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue<VesselSpecificAttributeType>(VesselSpecificAttributeType.PMS_ShowUSDValuesInInventoryValueReport));

                if (showUSDValuesInInventoryValueReportAttribute != null)
                {
                    // BitValue wins when present; otherwise the text parameter is parsed, so
                    // "true" in any case gives true, and unparsable text sets the flag to false.
                    if (showUSDValuesInInventoryValueReportAttribute.BitValue.HasValue)
                    {
                        _showUsd = showUSDValuesInInventoryValueReportAttribute.BitValue.Value;
                    }
                    else if (showUSDValuesInInventoryValueReportAttribute.VlkParam1 != null)
                    {
                        Boolean.TryParse(showUSDValuesInInventoryValueReportAttribute.VlkParam1, out _showUsd);
                    }
                }
            }
        }
        private void CreateValidations()
        {
            //Validations
            AddPropertyValidation(() => AsOnDate, () => !AsOnDate.HasValue ? "As on date cannot be blank." : string.Empty);
        }
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    // Both keys must be present or the indexer throws KeyNotFoundException.
                    _vesselId = Convert.ToString(parameters["VesselId"]);
                    _parentId = Convert.ToString(parameters["ParentId"]);
                }
            }
        }
        private bool CanPrint()
        {
            // Always enabled, so the date check happens in Print through Validate instead.
            return true;
        }
        private void Print()
        {
            // The date is adjusted before validation and written to the field directly, so no
            // property change is raised for it.
            SetAsOnDate();
            if (Validate())
            {
                Task task = PrintInventoryValueReportAsync();
            }
        }

        private void SetAsOnDate()
        {
            if (_asOnDate.HasValue && _asOnDate.HasValue)
            {
                // Midnight becomes 23:59:59 of the same day; taking .Date first means a repeated
                // Print yields the same value.
                _asOnDate = _asOnDate.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
            }
        }

        private async Task PrintInventoryValueReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // IsExcel alone picks which report definition key is looked up.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel ? EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.InventoryValueReport_ExcelFormat) : EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.InventoryValueReport), token);
                if (reportRequest != null)
                {
                    // The non-Excel case exports with the Pdf type, matching the dialog label.
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.Xls : ReportExportTypes.Pdf;
                    // Parameters are matched by substring in branch order, so a name containing
                    // "@sVesId" gets the vessel id. "IsUsd" has no "@" prefix, so any name
                    // containing it matches.
                    foreach (EvraTo.Contracts.DtoClasses.ReportLightTypes.ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVesId"))
                        {
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }
                        else if (reportParameter.ParameterName.Contains("@dToDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { _asOnDate };
                        }
                        else if (reportParameter.ParameterName.Contains("@ShowZeroStock"))
                        {
                            reportParameter.ValueToSet = new List<object> { _includeZeroStockValue };
                        }
                        else if (reportParameter.ParameterName.Contains("@IncludeStockItem"))
                        {
                            // The report takes the inverse of the checkbox, so IncludeAllSpares
                            // true passes false.
                            reportParameter.ValueToSet = new List<object> { !_includeAllSpares };
                        }
                        else if (reportParameter.ParameterName.Contains("IsUsd"))
                        {
                            reportParameter.ValueToSet = new List<object> { _showUsd };
                        }
                    }
                    // The progress indicator is created only once a report definition has been
                    // found.
                    CreateProgess();
                    await new VesselReportServices()
                        .ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // A missing report definition shows a warning, and nothing is exported.
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                // Also runs on completion through ProgressComplete; the null check makes the
                // second call a no-op.
                CleanupProgess();
            }
        }

        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                // Subscribed only when a new indicator is created, so the handler is attached once
                // per indicator.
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
                // Unsubscribing before dropping the reference detaches the view model from the
                // indicator's event.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion

        #region IDisposable Members

        public override void Cleanup()
        {
            // Detaches any pending progress indicator and drops the command before the base
            // cleanup.
            CleanupProgess();
            _printCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
