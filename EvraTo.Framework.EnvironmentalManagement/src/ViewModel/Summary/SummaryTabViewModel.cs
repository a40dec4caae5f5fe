/*
 * Builds and holds the type-specific summary shown on the summary tab for a vessel discharge
 * details record. Refresh disposes the previous summary child first, then picks a new summary view
 * model from the DischargeType of the Parameter property, and only then passes the argument to the
 * tab base. The child is exposed through SummaryDetail as a plain object so any of the summary
 * view models can be bound. Cleanup and CleanUpSummaryDetail release the child through ICleanup
 * when it supports it, and clear the stored user.
 */
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    /// <summary>
    /// ViewModel View for the SummaryTab
    /// </summary>
    public class SummaryTabViewModel : TabItemViewModel<VesselDischargeDetailsResponseViewModel>
    {
        /// <summary>
        /// Reset to null by CleanUpSummaryDetail whenever the summary is cleaned up.
        /// </summary>
        private User _currentUser;
        /// <summary>
        /// Typed as object so it can hold any of the summary view models chosen in
        /// RefreshSummaryDetails, or null when none applies.
        /// </summary>
        private object _summaryDetail;
        /// <summary>
        /// Gets the sumamry detail.
        /// </summary>
        /// <value>
        /// The sumamry detail.
        /// </value>
        public object SummaryDetail
        {
            get { return _summaryDetail; }
            // Assigns through the base Set helper, keyed by the lambda's property name, so a
            // binding on SummaryDetail can be told when the child is replaced or cleared.
            set { Set(() => SummaryDetail, ref _summaryDetail, value); }
        }

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="context"></param>
        public SummaryTabViewModel(INavigationContext context)
            : base(context, "SUMMARY", false)
        {
            // A sample garbage summary is created only at design time; at run time SummaryDetail
            // stays null until Refresh builds one.
            if (IsInDesignMode)
            {
                // The parameterless constructor gives a designer placeholder with no record or
                // navigation context.
                SummaryDetail = new GarbageDischargeSummaryViewModel();
            }
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public SummaryTabViewModel()
            : base(NavigationContext.DesignContext(), "SUMMARY", false)
        {
            // This constructor runs on a design navigation context, so the same design-time sample
            // is filled in here.
            if (IsInDesignMode)
            {
                SummaryDetail = new GarbageDischargeSummaryViewModel();
            }
        }

        /// <summary>
        /// Refresh the parameter.
        /// </summary>
        /// <param name="parameter"></param>
        public override void Refresh(VesselDischargeDetailsResponseViewModel parameter)
        {
            // A null parameter changes nothing: the current summary stays in place and the base
            // refresh is skipped.
            if (parameter != null)
            {
                // The old child is released before it is replaced, so its ICleanup runs even when
                // no branch below matches and SummaryDetail ends up null.
                CleanUpSummaryDetail();
                // RefreshSummaryDetails reads the Parameter property as it stands at this point,
                // because it runs before base.Refresh receives the new argument.
                RefreshSummaryDetails();
                // The base refresh runs last, after the new summary has been built.
                base.Refresh(parameter);
            }
        }


        /// <summary>
        /// Refresh the Summary details.
        /// </summary>
        private void RefreshSummaryDetails()
        {
            // Each branch compares Parameter?.DischargeType with one or more enum values. A null
            // Parameter gives a null value that matches no branch, so SummaryDetail is left as
            // cleared. For example, GarbageReceipt takes this first branch and produces a
            // GarbageDischargeSummaryViewModel. A discharge type listed in no branch also leaves
            // SummaryDetail null.
            if (Parameter?.DischargeType == DischargeType.Garbage || Parameter?.DischargeType == DischargeType.GarbageReceipt)
            {
                this.SummaryDetail = new GarbageDischargeSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.SewagePolluting)
            {
                this.SummaryDetail = new SewageDischargeSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.CargoResidue)
            {
                this.SummaryDetail = new CargoDischargeSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.MachinerySpaceOilWaterDischargeMonitoring)
            {
                // This branch and the accidental variant below build the same machinery summary
                // type.
                this.SummaryDetail = new MachineryDischargeSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.MachinerySpaceOilWaterDischargeMonitoringAccidental)
            {
                this.SummaryDetail = new MachineryDischargeSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.ODSRauh)
            {
                // ODSRauh maps to the ozone-depleting substances summary.
                this.SummaryDetail = new OzoneDepletingSubstancesSummaryViewModel(this.Parameter, this.NavigationContext);
            } 
            else if (Parameter?.DischargeType == DischargeType.ODSGasSupplyLog)
            {
                this.SummaryDetail = new ODSGasSupplyLogSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.EquipmentMaintenanceLog) 
            {
                this.SummaryDetail = new EquipmentMaintenanceLogSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.EquipmentRechargeRepairLog)
            {
                this.SummaryDetail = new EquipmentRechargeRepairLogSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.FailureOfEquipmentMonitoringControl ||
                Parameter?.DischargeType == DischargeType.FailureOfEquipmentMonitoringControlAccidental ||
                Parameter?.DischargeType == DischargeType.FailureOfEquipmentMonitoringControlOngoing)
            {
                // All three failure variants (plain, accidental and ongoing) share one summary
                // view model.
                this.SummaryDetail = new FailureMonitoringControlSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.ServiceOfEquipmentMonitoringControl ||
                Parameter?.DischargeType == DischargeType.ServiceOfEquipmentMonitoringControlAccidental ||
                Parameter?.DischargeType == DischargeType.ServiceOfEquipmentMonitoringControlOngoing)
            {
                // The service variants follow the same three-way grouping as the failure variants
                // above.
                this.SummaryDetail = new ServiceMonitoringSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.WeeklyRoBReport || Parameter?.DischargeType == DischargeType.WeeklyRobReportCME)
            {
                // The plain and CME weekly report types share one summary.
                this.SummaryDetail = new VoyageWeeklyRobReportSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.BunkeringOfFuel || Parameter?.DischargeType == DischargeType.BunkeringOfFuelCME)
            {
                // This is the only constructor call that also takes the record's
                // NavigationActivityId. Parameter can be dereferenced directly here because this
                // branch is reached only when Parameter is non-null.
                this.SummaryDetail = new BunkeringOfFuelEventSummaryViewModel(this.Parameter, this.NavigationContext, this.Parameter.NavigationActivityId);
            }
            else if (Parameter?.DischargeType == DischargeType.BallastingCleaning)
            {
                this.SummaryDetail = new BallastingCleaningSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.DischargeOfDirtyBallast)
            {
                this.SummaryDetail = new DischargeOfDirtyBallastSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.AdditionalOperationalProcedure)
            {
                this.SummaryDetail = new AdditionalOperationalEventSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.DischargetoAtmosphere)
            {
                this.SummaryDetail = new DischargeToAtmosphereEventSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.SewageBlackWater || Parameter?.DischargeType == DischargeType.SewageGreyWater)
            {
                // Black-water and grey-water sewage share one summary, separate from the
                // SewagePolluting branch above.
                this.SummaryDetail = new SewageBlackAndGreyWaterSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.LoadingPortLoadTankData || 
                Parameter?.DischargeType == DischargeType.LoadingPortBallastTankData ||
                Parameter?.DischargeType == DischargeType.StartLoadingPort ||
                Parameter?.DischargeType == DischargeType.CompleteLoadingPortLoadTankData ||
                Parameter?.DischargeType == DischargeType.CompleteLoadingPortBallastTankData ||
                Parameter?.DischargeType == DischargeType.CompleteLoadingPort ||
                Parameter?.DischargeType == DischargeType.DischargePortBallastTankData ||
                Parameter?.DischargeType == DischargeType.DischargePortLoadTankData ||
                Parameter?.DischargeType == DischargeType.CompleteDischargePortBallastTankData ||
                Parameter?.DischargeType == DischargeType.CompleteDischargePortLoadTankData ||
                Parameter?.DischargeType == DischargeType.CompleteDischargePort || 
                Parameter?.DischargeType == DischargeType.StartOfDischarging || 
                Parameter?.DischargeType == DischargeType.TakingonBallastingWaterCounterflooding ||
                Parameter?.DischargeType == DischargeType.CompleteCounterflooding ||
                Parameter?.DischargeType == DischargeType.AdditionalBallastingwhileLoading)
            {
                // Fifteen port loading, port discharge, ballast and counterflooding event types
                // all map to this single loading and ballasting summary.
                this.SummaryDetail = new LoadingAndBallastingDetailSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.InternalTransfer || Parameter?.DischargeType == DischargeType.InternalTransferOfCargoAndBallast)
            {
                // Both internal transfer variants share one summary.
                this.SummaryDetail = new InternalTransferSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.AccidentallyOilDischarge)
            {
                this.SummaryDetail = new AccidentallyOilDischargeSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.AdditionalOperationalProceduresAndGeneralRemarks || Parameter?.DischargeType == DischargeType.AdditionalOperationalProceduresCME ||
                Parameter?.DischargeType == DischargeType.AdditionalOperationalProceduresOngoing)
            {
                // The general-remarks, CME and ongoing variants of additional operational
                // procedures share one summary. It is a different type from the
                // AdditionalOperationalProcedure branch above.
                this.SummaryDetail = new AdditionalOperationalProceduresAndGeneralRemarksSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.CleaningOfCargoTanks || Parameter?.DischargeType == DischargeType.CleaningOfCargoTanksCME)
            {
                // The plain and CME cargo tank cleaning types share one summary.
                this.SummaryDetail = new CleaningOfCargoTankSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.BallastingOfDedicatedCleanBallastTanks)
            {
                this.SummaryDetail = new BallastingOfDedicatedCleanBallastTanksSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.DischargeOfBallastFromCleanTank)
            {
                this.SummaryDetail = new DischargeOfBallastFromCleanTankSummaryViewModel(this.Parameter, this.NavigationContext);
            }
            else if (Parameter?.DischargeType == DischargeType.ODSGasLandingLog)
            {
                this.SummaryDetail = new ODSGasLandingLogSummaryViewModel(this.Parameter, this.NavigationContext);
            }

        }

        /// <summary>
        /// The child summary is released before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            CleanUpSummaryDetail();
            base.Cleanup();
        }

        /// <summary>
        /// Public so the child can be released without tearing down the whole tab. Refresh also
        /// calls it just before building a replacement.
        /// </summary>
        public void CleanUpSummaryDetail()
        {
            if (SummaryDetail != null)
            {
                // Children that do not implement ICleanup are simply dropped without further
                // release.
                var cleanup = SummaryDetail as ICleanup;
                if (cleanup != null)
                {
                    cleanup.Cleanup();
                }
                // Cleared through the property so bindings see the empty state, and so a repeated
                // call does nothing.
                SummaryDetail = null;
            }
            // The stored user is cleared whether or not a summary child was present.
            if (_currentUser != null)
            {
                _currentUser = null;
            }
        }
    }
}
