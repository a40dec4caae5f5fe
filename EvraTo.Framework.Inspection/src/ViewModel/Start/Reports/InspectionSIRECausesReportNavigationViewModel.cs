/*
 * Lets the user select inspection findings and exports a PDF report of their SIRE causes.
 * RefreshAsync reads VesselId and InspectionId from a dictionary parameter, loads that
 * inspection's findings and appends them to a selectable list. Each change in the selection
 * re-evaluates PrintCommand, which is enabled only while at least one finding is selected.
 * PrintAsync fetches the report definition and fills its parameters with the two ids, a causes
 * flag and the selected reference numbers. It then exports the report, showing a ProgressIndicator
 * that is cleared when progress completes or when the export call ends. Both the load and the
 * print swap in a fresh cancellation token and wrap the work in AddIsBusy/RemoveIsBusy.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports
{
    public class InspectionSIRECausesReportNavigationViewModel : BaseNavigationViewModel
    {
        #region Local Members

        private string _vesselId;
        private string _inspectionId;
        private SpecialisedObservableCollection<InspectionFindingLiteViewModel> _inspectionFindingList;
        /// <summary>
        /// Exists only during an export. CreateProgess creates it and CleanupProgess removes it.
        /// </summary>
        private ProgressIndicator _progress;
        private RelayCommand _printCommand;
        #endregion

        #region Public Properties
        public SpecialisedObservableCollection<InspectionFindingLiteViewModel> InspectionFindingList
        {
            get
            {
                return _inspectionFindingList;
            }

            set
            {
                Set(() => InspectionFindingList, ref _inspectionFindingList, value);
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
                // Uses CanPrint as its guard. RaiseCommandChanges makes the view re-query it.
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }

        #endregion

        #region Contructors

        public InspectionSIRECausesReportNavigationViewModel()
            : base("Select Finding", "Select Finding", null)
        {
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                List<InspectionFindingLite> tempfindingList = new List<InspectionFindingLite>();
                tempfindingList.Add(new InspectionFindingLite() { VesselReferenceNo = "123456" });
                tempfindingList.Add(new InspectionFindingLite() { VesselReferenceNo = "123456" });
                tempfindingList.Add(new InspectionFindingLite() { VesselReferenceNo = "123456" });

                // Design-time sample of three findings that share one reference number.
                InspectionFindingList.AddRange(tempfindingList.Select(x => new InspectionFindingLiteViewModel(x, navigationContext)));
            }

        }

        #endregion

        #region Initialisation

        protected override void Initialise()
        {
            InspectionFindingList = new SpecialisedObservableCollection<InspectionFindingLiteViewModel>();
            // Keeps PrintCommand's enabled state in step with the selection. Without this
            // subscription the button would not react to checking findings.
            InspectionFindingList.OnSelectedItemsChanged += RaiseCommandChanges;
        }
        public override void RaiseCommandChanges()
        {
            // The command is created lazily, so there may be nothing to notify yet.
            if (_printCommand != null)
            {
                _printCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // Only a Dictionary<string, object> is handled; any other parameter type is
                // ignored. Both keys must be present, because the dictionary indexer throws when a
                // key is missing.
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    _vesselId = Convert.ToString(param["VesselId"]);
                    _inspectionId = Convert.ToString(param["InspectionId"]);

                    // A blank inspection id skips loading, and the list keeps its current
                    // contents.
                    if (!string.IsNullOrWhiteSpace(_inspectionId))
                    {
                        List<InspectionFindingLite> findingsList = null;

                        AddIsBusy();
                        // Replaces the current cancellation token with a new one before the
                        // request is made.
                        ReleaseCurrentCancelationToken();

                        System.Threading.CancellationToken token = CreateCurrentCancelationToken();

                        try
                        {
                            findingsList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingsByInspectionId(_inspectionId, token);
                        }
                        catch (OperationCanceledException) { }
                        finally
                        {
                            // Balances the AddIsBusy above, even when the call is cancelled or
                            // throws.
                            RemoveIsBusy();
                        }

                        // A null result, for example after cancellation, and an empty result both
                        // leave the list untouched. Otherwise the new rows are appended.
                        if (findingsList != null && findingsList.Any())
                        {
                            InspectionFindingList.AddRange(findingsList.Select(x => new InspectionFindingLiteViewModel(x, NavigationContext)));
                        }
                    }
                }
            }
        }
        #endregion

        #region implementation

        private bool CanPrint()
        {
            // True only when the list exists and has at least one selected item. Zero selected
            // findings disables printing.
            return InspectionFindingList != null && InspectionFindingList.SelectedItems != null && InspectionFindingList.SelectedItemCount > 0;
        }


        private void Print()
        {
            // Starts PrintAsync without awaiting it, so the command returns at once while the
            // export runs.
            Task task = PrintAsync();
        }

        private void CreateProgess()
        {
            // Reuses an indicator that already exists instead of creating and subscribing a second
            // one.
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


        /// <summary>
        /// Sends selected findings and ids to the SIRE causes report. A missing report definition
        /// produces an error alert instead of an export.
        /// </summary>
        private async Task PrintAsync()
        {
            // Selected references "A1" and "B2" become the single string "A1,B2" for @Refnos.
            var vesselReferenceNo = String.Join(",",
                   ( InspectionFindingList.SelectedItems.Select(x => x.VesselReferenceNo).ToList()));

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // Looks up the report definition by the key of
                // ReportMaster.InspectionSIRECausesList.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.InspectionSIRECausesList), token);

                if (reportRequest != null)
                {
                    reportRequest.FriendlyFileName = "Inspection Findings";
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Matches with Contains, so any parameter whose name includes a token receives
                    // that value. Parameters that match none of the tokens keep their existing
                    // values.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVST_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _inspectionId };
                        }
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@Causes"))
                        {
                            // The causes flag is always sent as true from this view.
                            reportParameter.ValueToSet = new List<object>() { true};
                        }
                        if (reportParameter.ParameterName.Contains("@Refnos"))
                        {
                            reportParameter.ValueToSet = new List<object>() { vesselReferenceNo};
                        }
                        
                    }
                    CreateProgess();
                    // The indicator is passed to the export. Its ProgressComplete event clears it
                    // through CleanupProgess.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                // Clears the indicator after success, failure or cancellation. It does nothing if
                // completion has already cleared it.
                CleanupProgess();
            }
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribes before dropping the reference so the old indicator no longer calls
                // back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion



        public override void Cleanup()
        {
            if (InspectionFindingList != null)
            {
                // Releases the list's resources, and the property setter notifies bindings that
                // the list is gone.
                InspectionFindingList.Cleanup();
                InspectionFindingList = null;
            }
            _printCommand = null;
            base.Cleanup();
        }
    }
}
