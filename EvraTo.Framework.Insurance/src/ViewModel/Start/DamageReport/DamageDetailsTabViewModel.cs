/*
 * Shows the damage details of an insurance claim on a tab and offers three actions: editing the
 * report, viewing the senior crew on board during the damage period, and exporting the damage
 * report as a PDF. Refresh accepts only a damage-details view model, stores it, and starts loading
 * in the background the crew for the vessel between the arrival and departure dates. Printing
 * fetches a report definition, fills its claim, vessel and damage report parameters from the
 * stored details, and exports it with a progress indicator. That indicator is released when it
 * reports completion or when the export ends. Whether editing is allowed comes from IsView.
 */
namespace EvraTo.Framework.Insurance.ViewModel.Start.DamageReport
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.InsuranceClaim;
    using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Common.ModuleNavigation.Inspection;
    using EvraTo.Framework.Common.Module.ViewModel;

    public class DamageDetailsTabViewModel : TabItemViewModel
    {
        #region Fields

        private string _vesselId;
        /// <summary>
        /// Defaults to true, so the edit command is enabled unless the two-argument constructor
        /// passes false.
        /// </summary>
        private bool _isView= true;
        private InsuranceClaimDamageDetailsResponseViewModel _damageDetails;
        private List<OnboardSeniorOfficer> _crewList;
        private ProgressIndicator _progress;

        // Relay Commands
        private RelayCommand _editDamageReportCommand;
        private RelayCommand _navigateSeniorCrewListCommand;
        private RelayCommand _printInsuranceClaimDamageReportCommand;
        #endregion

        #region Properties

        #region Public        

        public bool IsView
        {
            get
            {
                return _isView;
            }
            set
            {
                Set(() => IsView, ref _isView, value);
            }
        }

        public InsuranceClaimDamageDetailsResponseViewModel DamageDetails { get => _damageDetails; set => Set(() => DamageDetails, ref _damageDetails, value); }


        public List<OnboardSeniorOfficer> CrewList { get => _crewList; set => Set(() => CrewList, ref _crewList, value); }

        /// <summary>
        /// Gets or sets the progress indicator
        /// </summary>
        public ProgressIndicator Progress { get => _progress; set => Set(() => Progress, ref _progress, value); }


        /// <summary>
        /// Can-execute follows IsView.
        /// </summary>
        public RelayCommand EditDamageReportCommand { get => _editDamageReportCommand ?? (_editDamageReportCommand = new RelayCommand(EditDamageReport, CanEditDamageReport)); }

        /// <summary>
        /// Always executable; opens the crew dialog with whatever CrewList holds at that moment,
        /// which is null until the background load has completed.
        /// </summary>
        public RelayCommand NavigateSeniorCrewListCommand { get => _navigateSeniorCrewListCommand ?? (_navigateSeniorCrewListCommand = new RelayCommand(ViewSeniorCrewList)); }

        /// <summary>
        /// Enabled only once damage details with an entity have been received.
        /// </summary>
        public RelayCommand PrintInsuranceClaimListingReportCommand { get => _printInsuranceClaimDamageReportCommand ?? (_printInsuranceClaimDamageReportCommand = new RelayCommand(PrintInsuranceClaimDamageReport, CanPrintInsuranceClaimDamageReport)); }


        #endregion

        #endregion

        public DamageDetailsTabViewModel(
            INavigationContext navigationContext
            )
            : base(navigationContext, "DAMAGE DETAILS", true, true)
        {

        }

        /// <summary>
        /// Runs the single-argument constructor first, then overrides the default view flag.
        /// </summary>
        public DamageDetailsTabViewModel(INavigationContext navigationContext,bool IsView)
           : this(navigationContext)
        {
            _isView = IsView;
        }

        public override void Refresh(object parameter)
        {
            // Exact type comparison: any other parameter, including a subclass instance, leaves
            // DamageDetails unchanged, but the print command state is still refreshed.
            if (parameter != null && parameter.GetType() == typeof(InsuranceClaimDamageDetailsResponseViewModel))
            {
                DamageDetails = parameter as InsuranceClaimDamageDetailsResponseViewModel;
                // Crew loading is started but not awaited, so Refresh returns before CrewList is
                // filled.
                var t1 = GetCrewList();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Only the print command is re-evaluated, because its can-execute is the one that depends
        /// on DamageDetails.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if(_printInsuranceClaimDamageReportCommand!=null)
            {
                _printInsuranceClaimDamageReportCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanPrintInsuranceClaimDamageReport()
        {
            return DamageDetails != null && DamageDetails.Entity != null;
        }

        private void PrintInsuranceClaimDamageReport()
        {
            var t1 = PrintInsuranceClaimDamageReportAsync();
        }

        private async Task PrintInsuranceClaimDamageReportAsync()
        {
            AddIsBusy();
            // Drops any earlier token and creates a fresh one for this export.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.VESSEL_INSURANCE_CLAIM_DAMAGE_REPORT.GetKeyValue<ReportMaster>(), token);

                if (reportRequest != null)
                {
                    //Set Export data to PDF
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Parameters are matched by substring of their name, so a parameter whose name
                    // contains "@VesId" receives the vessel id. A name containing none of the
                    // three markers keeps its existing value.
                    foreach (var item in reportRequest.ReportParameters)
                    {
                        if (item.ParameterName.Contains("@IclId"))
                        {
                            item.ValueToSet = new List<object>() { DamageDetails.ClaimId };
                        }
                        if (item.ParameterName.Contains("@VesId"))
                        {
                            item.ValueToSet = new List<object>() { DamageDetails.VesselId };
                        }
                        if (item.ParameterName.Contains("@IdrId"))
                        {
                            item.ValueToSet = new List<object>() { DamageDetails.DamageReportId };
                        }
                    }


                    // Creates an indicator only when none exists, so a still-alive earlier
                    // indicator is reused.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);

                }
                else
                {
                    // When no report definition is found the user gets a warning instead of an
                    // export.
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Busy state and the progress indicator are released whether the export succeeds,
                // is cancelled or throws.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private void ViewSeniorCrewList()
        {
            var para = new InspectionNavigationParameter()
            {
                SeniorCrewList = CrewList
            };

            this.VMService.ModuleNavigationService.Inspection.NavigateViewSeniorCrewListDialogView(this.NavigationContext, para);
        }

        private async Task GetCrewList()
        {
            if(DamageDetails != null && DamageDetails.Entity != null)
            {
                // A default token is used, so this request is not tied to the view model's current
                // cancellation token.
                CancellationToken token = default(CancellationToken);

                try
                {
                    // Cleared first, so a null response does not leave a previous claim's crew in
                    // place.
                    CrewList = null;
                    // Without a departure date the range collapses to the arrival date alone: with
                    // an arrival date only, FromDate and ToDate both equal that arrival date.
                    GetVesselSeniorCrewInPeriodRequest request = new GetVesselSeniorCrewInPeriodRequest() { VesselId = DamageDetails.Entity.VesselId, FromDate = DamageDetails.Entity.ArrivalDate.Value, ToDate = DamageDetails.Entity.DepartureDate ?? DamageDetails.Entity.ArrivalDate.Value };
                    var crewList = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorCrewInPeriod(request, token);

                    if (crewList != null)
                    {
                        CrewList = crewList;
                    }
                }
                catch (OperationCanceledException)
                { }
            }
        }

        private bool CanEditDamageReport()
        {
            return IsView;
        }

        private void EditDamageReport()
        {
            // Passes the same details view model on to the add/edit navigation.
            VMService.ModuleNavigationService.Insurance.NavigateAddEditDamageReport(NavigationContext, DamageDetails);
        }

        #region Progress

        private void CreateProgess()
        {
            if (Progress == null)
            {
                this.Progress = new ProgressIndicator();
                // Subscribes so the indicator is released as soon as it reports completion.
                this.Progress.ProgressComplete += this.ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Progress complete callback method
        /// </summary>
        /// <param name="sender">The sending object</param>
        /// <param name="eventArgs">Any arguments from the event</param>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Cleanup progress
        /// </summary>
        private void CleanupProgess()
        {
            // The guard makes a second call harmless; both the completion event and the export's
            // finally block call this method.
            if (this.Progress != null)
            {
                this.Progress.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }
        }

        #endregion

        public override void Cleanup()
        {
            _editDamageReportCommand = null;

            if (DamageDetails != null)
            {
                DamageDetails.Cleanup();
                DamageDetails = null;
            }

            base.Cleanup();
        }
    }
}
