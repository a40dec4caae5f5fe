/*
 * Shows the list of HSE risk assessments for one schedule task. Refresh takes a dictionary and
 * picks one of two sources. If it holds a non-blank schedule task id, the risks are loaded from
 * the vessel service API in the background and each one is wrapped in a row view model. Otherwise
 * a list of rows passed in by the caller is shown as it is. Design mode fills in one sample row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    public class DefectHSEAssessmentViewModel : BaseNavigationViewModel
    {

        /// <summary>
        /// Backing field for the displayed rows; it is replaced with a new collection on each load
        /// rather than changed in place.
        /// </summary>
        private SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> _hseAssessmentList;
        public SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel> HseAssessmentList
        {
            get
            {
                return _hseAssessmentList;
            }
            set
            {
                Set(() => HseAssessmentList, ref _hseAssessmentList, value);
            }
        }

        public DefectHSEAssessmentViewModel()
        :base("HSE Assessment", "HSE Assessment")
        {
            // Only the designer gets this sample row; at runtime the list stays null until Refresh
            // assigns it.
            if (IsInDesignMode)
            {
                HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                HseAssessmentList.Add(new ScheduleTaskHSERiskViewModel(new ScheduleTaskHSERisk()
                {
                    RiskDate = DateTime.Now,
                    VesselTaskRiskHazard = "Accidental start of main engine.",
                    ImpactId = "HSETYPE00001",
                    Impact = "Low",
                    LikelehoodId = "HSETYPE00001",
                    Likelihood = "Low",
                    VesselTaskRiskControlsRequired = "Main starting valve shut, turning gear enageged, Main LO pump stop and power supply of with lock out tag out.",
                    RnkId = "",
                    Rank = "2ND ENG"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }

        protected override void Refresh(object parameter)
        {
            // Any parameter that is not a dictionary leaves the current list untouched.
            var hseAssessment = parameter as Dictionary<string, object>;
            if (hseAssessment != null)
            {
                // Both keys must be in the dictionary, or the indexer throws KeyNotFoundException.
                // A null id becomes an empty string here, so control falls through to the
                // supplied-list branch.
                var scheduleTaskId = Convert.ToString(hseAssessment["ScheduleTaskId"]);
                var scheduleTaskHseAssessmentKey = hseAssessment["HseAssessmentKey"] as List<ScheduleTaskHSERiskViewModel>;

                if (!string.IsNullOrWhiteSpace(scheduleTaskId))
                {
                    // The task is not awaited, so Refresh returns before the load ends and
                    // HseAssessmentList is assigned later, when the call completes.
                    _ = GetHseAssessmentDetails(scheduleTaskId);
                }
                else if (scheduleTaskHseAssessmentKey != null && scheduleTaskHseAssessmentKey.Any())
                {
                    // If both the id and the list are empty, no branch runs and the previous rows
                    // stay on screen.
                    HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(NavigationContext, scheduleTaskHseAssessmentKey);
                }
            }
        }

        private async Task GetHseAssessmentDetails(string scheduleTaskId)
        {
            // Each load gets a fresh token after the token held from the previous call is
            // released.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<ScheduleTaskHSERisk> result = null;
            // The finally block pairs AddIsBusy with RemoveIsBusy, so the busy state is undone
            // even when the call is cancelled or throws.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetScheduleTaskHSERisks(scheduleTaskId,cancelToken);
            }
            catch (OperationCanceledException)
            {
                //Do nothing when cancel
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves result null, so the list is set to an empty collection
            // rather than keeping the old rows.
            if(result != null && result.Any())
            {
                HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(NavigationContext, result.Select(x => new ScheduleTaskHSERiskViewModel(x, NavigationContext)));
            }
            else
            {
                HseAssessmentList = new SpecialisedObservableCollection<ScheduleTaskHSERiskViewModel>(NavigationContext);
            }
        }

        public override void Cleanup()
        {
            // Each row collection is cleaned up before the base cleanup runs.
            if(HseAssessmentList != null)
            {
                HseAssessmentList.Cleanup();
                HseAssessmentList = null;
            }

            base.Cleanup();
        }
    }
}
