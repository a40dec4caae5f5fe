/*
 * Lets the user export a landing form's packaging details as a PDF or Excel report. Refresh takes
 * the vessel id and landing form id from a LandingFormNavigationParameter and preselects PDF. The
 * print command starts PrintPackageDetailsAsync, which looks up the report definition for the
 * chosen format and fills in its vessel and landing form parameters. It then exports the report
 * while a ProgressIndicator reports progress. The indicator exists only during the export, and the
 * dialog closes once the attempt ends normally or is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start
{
    public class PrintPackagingDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Vessel and landing form ids taken from the navigation parameter and written into the
        /// matching report parameters.
        /// </summary>
        private string _vesselId;
        private string _lfdId;
        private bool _isPdfSelected;
        private bool _isExcelSelected;
        /// <summary>
        /// Set only while an export runs; otherwise null.
        /// </summary>
        private ProgressIndicator _progress;
        private RelayCommand _printPackageDetailsCommand;
        #endregion
        #region Public Properties
        
        public bool IsPdfSelected
        {
            get { return _isPdfSelected; }
            set { Set(() => IsPdfSelected, ref _isPdfSelected, value); }
        }
        
        public bool IsExcelSelected
        {
            get { return _isExcelSelected; }
            set { Set(() => IsExcelSelected, ref _isExcelSelected, value); }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Command triggered on OK
        /// </summary>
        public RelayCommand PrintPackageDetailsCommand
        {
            // Created lazily on first read; Cleanup clears the field, so a later read builds a new
            // command.
            get { return _printPackageDetailsCommand ?? (_printPackageDetailsCommand = new RelayCommand(PrintPackageDetails, CanPrintPackageDetails)); }
        }
        #endregion

        #region Constructor
        public PrintPackagingDetailsDialogViewModel() : base("Print Package Details", "Print Package Details", null)
        {
        }
        #endregion

        #region Methods
        protected override void Refresh(object parameter)
        {
            // Handle initial parameters
            if (parameter is LandingFormNavigationParameter)
            {
                var navigationParameters = parameter as LandingFormNavigationParameter;
                if (navigationParameters != null)
                {
                    _vesselId = navigationParameters.VesselId;
                    _lfdId = navigationParameters.LfdId;

                }
            }

            // PDF is preselected on every refresh, and IsExcelSelected keeps whatever value it
            // already had.
            IsPdfSelected = true;
        }

        /// <summary>
        /// Check whether view can save
        /// </summary>
        /// <returns></returns>
        private bool CanPrintPackageDetails()
        {
            return true;
        }

        /// <summary>
        /// Command triggered on print
        /// </summary>
        private void PrintPackageDetails()
        {
            // The task is not awaited, so the command returns at once while the export continues.
            Task printPackageDetails = PrintPackageDetailsAsync();
        }

        /// <summary>
        /// Async method to print package details.
        /// </summary>
        private async Task PrintPackageDetailsAsync()
        {
            AddIsBusy();
            // Release any existing cancellation token and create one for this task
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                Contracts.DtoClasses.ReportLight reportRequest = null;
                // IsPdfSelected is checked first, so it decides which definition is fetched when
                // both flags are true. With neither flag set, reportRequest stays null and the
                // warning below is shown.
                if (IsPdfSelected)
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.PackagingLandingForm.GetKeyValue(), token);
                }
                else if (IsExcelSelected)
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.ExcelPackagingLandingForm.GetKeyValue(), token);    
                }

                if (reportRequest != null)
                {
                    // The export format depends only on IsExcelSelected, whichever definition was
                    // fetched above.
                    reportRequest.ReportFormat = IsExcelSelected
                        ? ReportExportTypes.Excel
                        : ReportExportTypes.Pdf;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Matching uses Contains, so any parameter whose name includes the text
                        // gets the value, wrapped in a one-item list. Parameters that match
                        // neither keep their values.
                        if (reportParameter.ParameterName.Contains("@Vessel_ID"))
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        if( reportParameter.ParameterName.Contains("@LFD_ID"))
                            reportParameter.ValueToSet = new List<object> { _lfdId };
                    }
                    // The indicator is created and subscribed just before the export, which
                    // reports through it.
                    CreateProgess();
                    // The token comes from this dialog's current cancellation source; a
                    // cancellation surfaces as OperationCanceledException, which the catch below
                    // swallows.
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
                // Runs after success, cancellation or any other exception, so the busy count and
                // the indicator are released in every case.
                RemoveIsBusy();
                CleanupProgess();
            }
            // Reached only after a normal finish or a cancellation; any other exception leaves the
            // method before the dialog closes.
            CloseAfterSave();
        }

        /// <summary>
        /// Create progress
        /// </summary>
        private void CreateProgess()
        {
            // Creates and subscribes only when no indicator exists, so the completion handler is
            // attached once.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Cleanup progress item
        /// </summary>
        private void CleanupProgess()
        {
            // The null check makes the second of the two cleanup paths, the completion event or
            // the finally block, a no-op.
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Progress indicator on progress complete event handler
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Cleanup object
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the command lets it be rebuilt lazily if the view model is used again.
            _printPackageDetailsCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
