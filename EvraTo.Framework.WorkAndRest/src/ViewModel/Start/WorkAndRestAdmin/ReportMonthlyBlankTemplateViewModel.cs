/*
 * Exports a monthly blank template report as a PDF for one vessel and a chosen period.
 * RefreshAsync takes the vessel id from a navigation parameter dictionary and loads the vessel's
 * name. Choosing a Period enables PrintCommand. Printing validates Period, fetches the report
 * definition by its enumerated file name, fills the vessel-name and date parameters, and passes
 * the definition to VesselReportServices with a ProgressIndicator. Refresh and print both use the
 * base class's busy counter and replace its current cancellation token before starting.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public class ReportMonthlyBlankTemplateViewModel : BaseNavigationViewModel
    {
        #region --Variable Declaration--

        /// <summary>
        /// Set only while an export runs: CreateProgess assigns it, and CleanupProgess clears it
        /// when progress completes or the export ends.
        /// </summary>
        private ProgressIndicator _progress;
        private DateTime? _period;
        private string _vesselName;
        private RelayCommand _printCommand = null;
        /// <summary>
        /// Kept between refreshes, so a refresh whose parameter is not a dictionary reuses the
        /// previous id.
        /// </summary>
        private string _vesselId = null;

        #endregion

        #region --Constructor /Destructor--

        public ReportMonthlyBlankTemplateViewModel()
            : base("Monthly Blank Template", "Monthly Blank Template", null)
        {
            // Registers the rule that Validate checks in PrintReport before any export starts.
            CreateValidations();

            if (IsInDesignMode)
            {
                // Gives the designer preview a vessel name and today's date.
                VesselName = "Afrodite";
                Period = DateTime.Today;
            }
        }

        #endregion

        #region --Public Properties--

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

        public DateTime? Period
        {
            get
            {
                return _period;
            }
            set
            {
                // Command state is refreshed only when Period actually changes to a non-null
                // value.
                if (Set(() => Period, ref _period, value))
                {
                    if (Period != null)
                    {
                        RaiseCommandChanges();
                    }
                }
            }
        }

        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public RelayCommand PrintCommand
        {
            get
            {
                // Built lazily on first access; Cleanup drops it, so the next access creates a new
                // command.
                return _printCommand ?? (_printCommand = new RelayCommand(PrintReport, CanPrintReport));
            }
        }

        #endregion

        #region --Public /Overriden Methods--

        public override async Task RefreshAsync(object parameter)
        {
            Dictionary<string, object> refreshParameter = parameter as Dictionary<string, object>;
            if(refreshParameter != null)
            {
                // The indexer throws KeyNotFoundException if "VesselId" is absent; a non-string
                // value becomes null, which skips the lookup below.
                _vesselId = refreshParameter["VesselId"] as string;
            }
         
                // With a missing or whitespace id nothing is loaded and VesselName keeps its last
                // value.
                if(!string.IsNullOrWhiteSpace(_vesselId))
                {
                    AddIsBusy();
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();

                    await GetVesselName(token);

                    RemoveIsBusy();
                }
            
        }

        private async Task GetVesselName(CancellationToken token)
        {
            VesselPreview vesselHeaderDetails = null;
            try
            {
                vesselHeaderDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
            }
            catch (OperationCanceledException)
            {

            }
            // A cancelled lookup leaves this null, so VesselName stays unchanged.
            if (vesselHeaderDetails != null)
            {
                VesselName = vesselHeaderDetails.Name;
            }
            
        }

        public override void RaiseCommandChanges()
        {
            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region --Iternal /Private Methods--

        private bool CanPrintReport()
        {
            // Only Period gates the command; a missing vessel name does not block printing.
            return Period.HasValue;
        }

        private void PrintReport()
        {
            if (Validate())
            {
                // The command returns at once, because PrintReportAsync manages its own busy state
                // and cleanup.
                Task task = PrintReportAsync();
            }
        }

        private async Task PrintReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.ReportMaster.AppMonthlyBlankTemplate), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Names are matched by substring, so any parameter containing "VesselName" or
                    // "@Date" is filled with a one-element list; Period.Value has a value here
                    // because Validate required it.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("VesselName"))
                        {
                            reportParameter.ValueToSet = new List<object>() { VesselName };
                        }
                        if (reportParameter.ParameterName.Contains("@Date"))
                        {
                            reportParameter.ValueToSet = new List<object>() { Period.Value };
                        }
                    }

                    // Reuses an existing indicator if one is still set; otherwise it creates one
                    // and subscribes to its completion.
                    CreateProgess();

                    VesselReportServices _vesselServices = new VesselReportServices();
                    await _vesselServices.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // Reached when no report definition matches the enumerated file name; nothing
                    // is exported.
                    VMService.DialogService.AlertOnUI(MessageType.Message, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs after export, cancellation or a missing report, so the busy counter drops
                // and the indicator is released on each of these paths.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                // Completion and the finally block both call CleanupProgess; whichever runs second
                // finds Progress null and does nothing.
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void CreateValidations()
        {
            // An empty message means the property is valid.
            AddPropertyValidation(() => Period, () => !Period.HasValue ? "Period cannot be blank." : string.Empty);
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribing before dropping the reference stops the old indicator from calling
                // back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #endregion

        #region --Base Overiden Methods--

        public override void Cleanup()
        {
            if (_printCommand != null)
            {
                _printCommand = null;
            }
            // Releases any indicator left from an export still in progress before the base class
            // cleans up.
            CleanupProgess();
            base.Cleanup();
        }

        #endregion
    }
}
