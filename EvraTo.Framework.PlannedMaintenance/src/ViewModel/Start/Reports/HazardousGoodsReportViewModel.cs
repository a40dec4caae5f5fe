/*
 * Exports a hazardous-goods report for one vessel as a PDF. Refresh takes the vessel from a
 * navigation dictionary and shows its display text. The print command fetches the stored report
 * definition by its ReportMaster key and fills the vessel identifier and a component-details flag
 * into the matching parameters. It then hands the request to VesselReportServices together with a
 * progress indicator. Busy state, the cancellation token, alerts and the progress indicator are
 * all managed around that single export call, and the dialog closes at the end whatever the
 * outcome.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports
{
    public class HazardousGoodsReportViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Progress object passed to the export; it exists only while an export runs and is cleared
        /// either on completion or in the finally block.
        /// </summary>
        private ProgressIndicator _progress;
        private string _vesselName;
        /// <summary>
        /// Sent to the report as 1 or 0 through the IsViewComponent parameter.
        /// </summary>
        private bool _includeComponentDetails;
        private UserMenuItem _selectedVessel;

        private RelayCommand _printCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the Progress
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// VesselName
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// IncludeComponentDetails
        /// </summary>
        public bool IncludeComponentDetails
        {
            get { return _includeComponentDetails; }
            set { Set(() => IncludeComponentDetails, ref _includeComponentDetails, value); }
        }

        /// <summary>
        /// SelectedVessel
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }
        #endregion

        #region Constructors       
        /// <summary>
        /// Default constructor
        /// </summary>
        public HazardousGoodsReportViewModel() : base("Hazardous Goods",
            "Hazardous Goods", null)
        {
            if (IsInDesignMode)
            {
                // Sample values for the designer only.
                VesselName = "NORTHERN TRIAL";
                IncludeComponentDetails = true;
            }
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the print command
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                // Has no CanExecute predicate, so print is enabled even before a vessel has been
                // selected.
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Refresh the data
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A parameter of another type leaves SelectedVessel unchanged; the indexer throws
                // KeyNotFoundException when "SelectedVesselKey" is absent.
                Dictionary<string, dynamic> parameters = parameter as Dictionary<string, dynamic>;
                if (parameters != null)
                {
                    SelectedVessel = (UserMenuItem)parameters["SelectedVesselKey"];
                }

                // Checked after the dictionary step, so VesselName follows whichever vessel is now
                // selected, including one kept from an earlier refresh.
                if (SelectedVessel != null)
                {
                    VesselName = SelectedVessel.DisplayText;
                }
            }
        }
        #endregion

        #region Private Methods
        private void Print()
        {
            // Discards the task so the command returns at once; PrintAsync catches its own
            // exceptions.
            _ = PrintAsync();
        }
        private async Task PrintAsync()
        {
            AddIsBusy();
            // Releases the previous token before a fresh one is created for this run.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Starts false and is set in every failure branch; the finally block reads it to
            // decide whether to show the queued message.
            bool isReportFailed = false;
            try
            {
                // Looks up the stored report definition by the key of ReportMaster.HazardousGoods;
                // a null result is handled by the else branch.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename
                (EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.HazardousGoods), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var p in reportRequest.ReportParameters)
                    {
                        // Matching uses Contains rather than equality. The two checks are
                        // independent ifs, so a name containing both texts would receive both
                        // values, and the second would win.
                        if (p.ParameterName.Contains("@sVES_ID"))
                        {
                            // Needs SelectedVessel; if it is null the dereference throws, and the
                            // general catch shows the exception message.
                            p.ValueToSet = new List<object> { SelectedVessel.Identifier };
                        }
                        if (p.ParameterName.Contains("IsViewComponent"))
                        {
                            // Converts the boolean for the report, for example true becomes 1 and
                            // false becomes 0.
                            p.ValueToSet = new List<object> { IncludeComponentDetails ? 1 : 0 };
                        }
                    }

                    // Created only after the definition is known to exist, so a missing report
                    // never leaves an indicator behind.
                    CreateProgess();
                    VesselReportServices reportServices = new VesselReportServices();
                    await reportServices.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    isReportFailed = true;
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException) { isReportFailed = true; }
            catch (Exception ex)
            {
                isReportFailed = true;
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
            finally
            {
                // Runs after success, cancellation or error alike, so the busy mark added at the
                // start is always removed.
                RemoveIsBusy();
                if (!isReportFailed)
                {
                    // Shown only when the request completed without cancellation or error.
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report queued for generation.");
                }
                // Also cleared here in case ProgressComplete has not fired. CleanupProgess ignores
                // an already-null Progress, so running it twice does no harm.
                CleanupProgess();
                // Closes the dialog in every outcome, including after an error alert.
                Close();
            }
        }

        private void CreateProgess()
        {
            // Reuses an existing indicator instead of subscribing a second handler to
            // ProgressComplete.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // On completion, the handler is detached and Progress is set to null, which the view
            // sees through the property-change notification.
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // The handler is removed before the reference is dropped, so the indicator no
                // longer refers back to this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        /// <summary>to finalize/perform cleanup operations before 
        /// it is reclaimed by garbage collection. </summary>
        public override void Cleanup()
        {
            // Clears the vessel, command and progress before base cleanup; a later read of
            // PrintCommand builds a new command.
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            _printCommand = null;
            CleanupProgess();
            base.Cleanup();
        }
        #endregion
    }
}
