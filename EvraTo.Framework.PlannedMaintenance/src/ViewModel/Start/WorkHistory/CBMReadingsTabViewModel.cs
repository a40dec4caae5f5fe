/*
 * Shows the condition-based monitoring readings recorded against one work order. The constructor
 * wraps the incoming report work order in a ReportWorkOrderViewModel and keeps the selected
 * vessel. GetCBMReadings then compares the work order's CbtId with the key of each
 * ConditionBasedMonitoringParameters member and puts the matching readings view model into
 * Summary. It also copies that member's description into JobTaskName. Summary is typed as object,
 * so any of the five readings view models can sit in the same slot. Cleanup releases the wrapped
 * work order and drops the other references before the base cleanup runs.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory.CBMJobs;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    internal class CBMReadingsTabViewModel : TabItemViewModel
    {
        #region Properties

        /// <summary>
        /// Handed to whichever readings view model GetCBMReadings creates, and cleared again in
        /// Cleanup.
        /// </summary>
        private UserMenuItem _selectedVessel;

        private object _summary;

        /// <summary>
        /// Holds the readings view model picked from the work order's CbtId, or null when the CbtId
        /// matches none of the five parameters.
        /// </summary>
        public object Summary
        {
            get { return _summary; }
            set
            {
                Set(() => Summary, ref _summary, value);
            }
        }

        private string _jobTaskName;

        /// <summary>
        /// Description of the matched monitoring parameter, such as the one for vibration analysis
        /// when CbtId equals that member's key.
        /// </summary>
        public string JobTaskName
        {
            get { return _jobTaskName; }
            set
            {
                Set(() => JobTaskName, ref _jobTaskName, value);
            }
        }

        private ReportWorkOrderViewModel _workOrderDetail;
        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set
            {
                Set(() => WorkOrderDetail, ref _workOrderDetail, value);
            }
        }

        #endregion

        #region Constructor

        public CBMReadingsTabViewModel()
            : base(NavigationContext.DesignContext(), "CBM READINGS", false)
        {
            // set content for designer for quick prototyping
            if (IsInDesignMode)
            {
                // Design-time sample only: a vibration readings view model built with its
                // parameterless constructor, so the designer has something to render.
                this.Summary = new VibrationReadingTabViewModel();
            }
        }

        public CBMReadingsTabViewModel(INavigationContext navigationContext, ReportWorkOrder workOrderDetail, UserMenuItem selectedVessel)
            : base(navigationContext, "CBM READINGS", true, false)
        {
            // WorkOrderDetail must be assigned before GetCBMReadings runs, because the lookup
            // reads its CbtId and passes it on to the readings view model.
            this.WorkOrderDetail = new ReportWorkOrderViewModel(workOrderDetail, navigationContext);
            this._selectedVessel = selectedVessel;
            GetCBMReadings();
        }

        private void GetCBMReadings()
        {
            // Summary is cleared first, so a CbtId with no match leaves Summary null instead of an
            // older readings view; JobTaskName is not reset and keeps whatever it held.
            Summary = null;
            if (this.WorkOrderDetail != null)
            {
                // The checks run in this order and only the first match is taken; each branch
                // builds its readings view model from the same navigation context, work order and
                // vessel.
                if (WorkOrderDetail.CbtId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue())
                {
                    JobTaskName = ConditionBasedMonitoringParameters.VibrationAnalysis.GetDescription();
                    Summary = new VibrationReadingTabViewModel(this.NavigationContext, this.WorkOrderDetail, this._selectedVessel);
                }
                else if (WorkOrderDetail.CbtId == ConditionBasedMonitoringParameters.ThermographicAnalysis.GetKeyValue())
                {
                    JobTaskName = ConditionBasedMonitoringParameters.ThermographicAnalysis.GetDescription();
                    Summary = new ThermographicReadingTabViewModel(this.NavigationContext, this.WorkOrderDetail, this._selectedVessel);
                }
                else if (WorkOrderDetail.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisLubeOil.GetKeyValue())
                {
                    JobTaskName = ConditionBasedMonitoringParameters.FluidAnalysisLubeOil.GetDescription();
                    Summary = new LubeOilReadingTabViewModel(this.NavigationContext, this.WorkOrderDetail, this._selectedVessel);
                }
                else if (WorkOrderDetail.CbtId == ConditionBasedMonitoringParameters.FluidAnalysisFuelOil.GetKeyValue())
                {
                    JobTaskName = ConditionBasedMonitoringParameters.FluidAnalysisFuelOil.GetDescription();
                    Summary = new FuelOilReadingTabViewModel(this.NavigationContext, this.WorkOrderDetail, this._selectedVessel);
                }
                else if (WorkOrderDetail.CbtId == ConditionBasedMonitoringParameters.ParameterAnalysisHistory.GetKeyValue())
                {
                    JobTaskName = ConditionBasedMonitoringParameters.ParameterAnalysisHistory.GetDescription();
                    Summary = new ParameterAnalysisHistoryTabViewModel(this.NavigationContext, this.WorkOrderDetail, this._selectedVessel);
                }
            }
        }

        #endregion

        #region Methods

        public override void Cleanup()
        {
            // The wrapped work order gets its own Cleanup before the reference is dropped; Summary
            // and the vessel are only set to null.
            if (WorkOrderDetail != null)
            {
                WorkOrderDetail.Cleanup();
                WorkOrderDetail = null;
            }

            if (Summary != null)
            {
                Summary = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
