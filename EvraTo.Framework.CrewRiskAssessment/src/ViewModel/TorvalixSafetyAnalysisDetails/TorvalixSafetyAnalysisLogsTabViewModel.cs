/*
 * Loads and holds the drill exercise log entries for one job, shown as the logs tab of a safety
 * analysis detail view. Refresh releases the earlier token and starts
 * FetchRiskAssessmentLogsAsync, which reads the job id from the tab's Parameter, calls the crewing
 * data service and wraps each returned entry in a view model. RiskAssessmentLogs is replaced as a
 * whole on every completed load, and Cleanup empties and drops it.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

#endregion

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.TorvalixSafetyAnalysisDetails
{
    public class TorvalixSafetyAnalysisLogsTabViewModel : TabItemViewModel<TorvalixJobDetailResponseViewModel>
    {
        #region Fields

        private List<CrewingLogDetailsResponseViewModel> _riskAssessmentLogs;

        #endregion

        #region Properties

        /// <summary>
        /// Null when the last load returned nothing or was cancelled; otherwise a fresh list built
        /// by that load.
        /// </summary>
        public List<CrewingLogDetailsResponseViewModel> RiskAssessmentLogs
        {
            get => _riskAssessmentLogs;
            set => Set(() => RiskAssessmentLogs, ref _riskAssessmentLogs, value);
        }

        #endregion

        #region Constructors

        public TorvalixSafetyAnalysisLogsTabViewModel(INavigationContext context) : base(context, "LOGS", true, false)
        {
        }

        public TorvalixSafetyAnalysisLogsTabViewModel() : base(NavigationContext.DesignContext(), "LOGS", true, false)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Public Methods

        public override void Refresh(TorvalixJobDetailResponseViewModel parameter)
        {
            // The earlier token is released before a new one is created, so each refresh runs with
            // its own token.
            ReleaseCurrentCancelationToken();
            // The task is not awaited, so Refresh returns at once and the list is set later, when
            // the call completes.
            var task = FetchRiskAssessmentLogsAsync(CreateCurrentCancelationToken());
        }

        #endregion

        #region Private Methods

        private async Task FetchRiskAssessmentLogsAsync(CancellationToken token)
        {
            List<CrewingLogDetailsResponse> result = null;
            CrewingLogDetailsRequest request = new CrewingLogDetailsRequest
            {
                DetailsType_FkMatchType = DataServices.Shared.Enumerations.Crew.CrewingLogDetailsType.DrillExcercise,
                Fk_MatchId = Parameter.JobId
            };

            AddIsBusy();

            try
            {
                result = await VMService.DataService.CrewingDataserviceAPI
                    .GetCrewingLogDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves result null, so a cancellation clears the list just as an
            // empty reply does.
            if (result != null && result.Any())
            {
                RiskAssessmentLogs = result.Select(x => new CrewingLogDetailsResponseViewModel(x, NavigationContext))
                    .ToList();
            }
            else
            {
                RiskAssessmentLogs = null;
            }
        }

        #endregion

        public override void Cleanup()
        {
            if (RiskAssessmentLogs != null)
            {
                RiskAssessmentLogs.Clear();
                RiskAssessmentLogs = null;
            }

            base.Cleanup();
        }
    }
}
