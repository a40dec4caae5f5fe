/*
 * Exports an inspection summary report for a date range and an optional inspection type, as PDF or
 * Excel. RefreshAsync takes an InspectionNavigationParameter, copies its FromDate and EndDate,
 * defaults the format to PDF and loads the vessel's inspection types. Changing either date or the
 * selected type re-evaluates PrintCommand, which needs both dates to be set. PrintAsync picks the
 * PDF or Excel report definition and sets the output format. It fills parameters from the dates,
 * the selected type and the navigation parameter, then exports with a ProgressIndicator that is
 * cleared afterwards.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports
{
    public class InspectorDetailsNavigationViewModel : BaseNavigationViewModel
    {
        #region Local Members
        /// <summary>
        /// Format flags bound to the view. IsPDF picks which report definition is fetched, while
        /// IsExcel is checked first when the output format is set.
        /// </summary>
        private bool _isExcel;
        private bool _isPDF;
        /// <summary>
        /// Nullable. While either date is null, CanPrint returns false and the command stays
        /// disabled.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private List<InspectionTypeDetailResponse> _inspectionTypes;
        /// <summary>
        /// Source of VesselId, MenuType, UserId and FleetId for the type lookup and the report
        /// parameters.
        /// </summary>
        private InspectionNavigationParameter _parameters;
        private InspectionTypeDetailResponse _selectedType;
        private ProgressIndicator _progress;
        private RelayCommand _printCommand;
        #endregion

        #region Public Properties
        public bool IsExcel
        {
            get
            {
                return _isExcel;
            }
            set
            {
                Set(() => IsExcel, ref _isExcel, value);
            }
        }
        public bool IsPDF
        {
            get
            {
                return _isPDF;
            }
            set
            {
                Set(() => IsPDF, ref _isPDF, value);
            }
        }
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }

            set
            {
                Set(() => FromDate, ref _fromDate, value);
                // Notifies the command after every assignment, so PrintCommand re-checks CanPrint
                // whenever a date changes.
                RaiseCommandChanges();
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }

            set
            {
                Set(() => ToDate, ref _toDate, value);
                RaiseCommandChanges();
            }
        }
        public List<InspectionTypeDetailResponse> InspectionTypes
        {
            get
            {
                return _inspectionTypes;
            }

            set
            {
                Set(() => InspectionTypes, ref _inspectionTypes, value);
            }
        }

        public InspectionNavigationParameter Parameters
        {
            get
            {
                return _parameters;
            }

            set
            {
                Set(() => Parameters, ref _parameters, value);
            }
        }

        public InspectionTypeDetailResponse SelectedType
        {
            get
            {
                return _selectedType;
            }

            set
            {
                Set(() => SelectedType, ref _selectedType, value);
                // Re-raised so the command refreshes when the type changes, although CanPrint
                // reads only the dates.
                RaiseCommandChanges();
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
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }

        #endregion

        #region Contructors

        public InspectorDetailsNavigationViewModel()
            : base("Inspection Summary", "Inspection Summary", null)
        {
            if (IsInDesignMode)
            {

            }

        }



        #endregion

        #region Initialisation
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // The as cast yields null for any other parameter type, and in that case the dates
                // and format are not set.
                Parameters = parameter as InspectionNavigationParameter;

                if (Parameters != null)
                {
                    FromDate = Parameters.FromDate;
                    ToDate = Parameters.EndDate;
                    // PDF is the default format for each navigation.
                    IsPDF = true;
                }
                // Awaited so that the inspection types are loaded before RefreshAsync completes.
                await GetInspectionTypeList();
            }
        }

        private async Task GetInspectionTypeList()
        {
            AddIsBusy();

            try
            {
                // Uses the current cancellation token instead of creating one, so it is cancelled
                // together with whatever that token covers.
                InspectionTypes = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTypeDetailResponse(new InspectionTypeDetailRequest()
                {
                    Ves_Id = Parameters.VesselId
                }, GetCurrentCancellationToken());
                
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }


        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // IsPDF true fetches the PDF definition, otherwise the Excel one. For example,
                // IsPDF false with IsExcel true fetches and formats as Excel.
                string fileName = IsPDF ? EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.InspectionOverviewSummaryPDF) : EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.InspectionOverviewSummaryExcel);
                Contracts.DtoClasses.ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(fileName, token);

                if (reportRequest != null)
                {
                    // If neither flag is set, the definition keeps the format it came with.
                    if (IsExcel)
                    {
                        reportRequest.ReportFormat = ReportExportTypes.Excel;
                    }
                    else if (IsPDF)
                    {
                        reportRequest.ReportFormat = ReportExportTypes.PDF;
                    }

                    // Matches names with Contains, so a parameter whose name includes a token gets
                    // that value and the rest are left unchanged.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@FromDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { FromDate };
                        }
                        if (reportParameter.ParameterName.Contains("@ToDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ToDate };
                        }
                        if (reportParameter.ParameterName.Contains("@InspectionTypeId"))
                        {
                            // Null-conditional, so no selection sends null instead of throwing.
                            reportParameter.ValueToSet = new List<object>() { SelectedType?.InspectiontypeId };
                        }
                        if (reportParameter.ParameterName.Contains("@MenuType"))
                        {
                            reportParameter.ValueToSet = new List<object>() { Parameters.MenuType };
                        }
                        if (reportParameter.ParameterName.Contains("@UserId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { Parameters.UserId };
                        }
                        if (reportParameter.ParameterName.Contains("@FleetId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { Parameters.FleetId };
                        }
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<object>() { Parameters.VesselId };
                        }

                    }
                    CreateProgess();
                    // Progress is passed to the export, and ProgressComplete clears it through
                    // CleanupProgess.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // A missing report definition raises an error alert instead of an export.
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                // Runs after success, failure or cancellation. It does nothing if completion has
                // already cleared the indicator.
                CleanupProgess();
            }
        }
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                // The subscription is made once per indicator, since an existing indicator is
                // reused.
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void Print()
        {
            // Starts the export without awaiting it, so the command returns immediately.
            Task task = PrintAsync();
        }


        public override void RaiseCommandChanges()
        {
            if (_printCommand != null)
            {
                // The command may not exist yet if the view has not read PrintCommand.
                _printCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        private bool CanPrint()
        {
            // For example, a FromDate with a null ToDate keeps printing disabled. The selected
            // type and the format flags are not checked.
            return FromDate.HasValue && ToDate.HasValue;
        }


        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                // Unsubscribes before dropping the reference so the old indicator stops calling
                // back.
                Progress = null;
            }
        }
        #endregion



        public override void Cleanup()
        {
            // Drops only the command here, leaving the base class to finish cleanup.
            _printCommand = null;
            base.Cleanup();
        }
    }
}
