/*
 * Loads and tears down the crew travel summary data for the operations tab, and builds the header
 * label for a selected travel count type. A change of the days filter clears the travel section
 * selection, raises change notifications for the three day flags, then reloads the summary.
 * Loading resets the detail list, empties any previous dictionary and stores the helper's result
 * in TravelCountDetailDictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Crew.Enums;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Crew;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Module.Patterns.Tabs;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    public partial class MobilisationOverviewOperationsViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        /// <summary>
        /// Each label is shared by a plain case and its upcoming case. The count comes from the
        /// detail list, so Accepted with three items gives "Accepted (3)".
        /// </summary>
        private void SetTravelSummaryHeader(TravelSummaryCountType type)
        {
            // A null list counts as zero, so the header still reads, for example, "Total (0)".
            int TravelItemCount = TravelCountDetailList != null ? TravelCountDetailList.Count : 0;

            switch (type)
            {
                case TravelSummaryCountType.Total:
                case TravelSummaryCountType.UpcomingTravelTotal:
                    TravelSummaryHeader = $"Total ({TravelItemCount})";
                    break;
                case TravelSummaryCountType.Accepted:
                case TravelSummaryCountType.UpcomingTravelAccepted:
                    TravelSummaryHeader = $"Accepted ({TravelItemCount})";
                    break;
                case TravelSummaryCountType.AwaitingAcceptance:
                case TravelSummaryCountType.UpcomingTravelAwaiting:
                    TravelSummaryHeader = $"Awaiting Acceptance ({TravelItemCount})";
                    break;
                case TravelSummaryCountType.Missing:
                case TravelSummaryCountType.UpcomingTravelMissing:
                    TravelSummaryHeader = $"Missing ({TravelItemCount})";
                    break;

                // Any type not listed above clears the header instead of showing a count.
                default:
                    TravelSummaryHeader = null;
                    break;
            }

        }

        /// <summary>
        /// Each item's Cleanup runs before the list is emptied and nulled, so a header built
        /// afterwards reports 0.
        /// </summary>
        private void ClearItemsTravelCountDetailList()
        {
            if (TravelCountDetailList != null)
            {
                TravelCountDetailList.ForEach((x) => x.Cleanup());
                TravelCountDetailList.Clear();
                TravelCountDetailList = null;
            }
        }

        private void ClearTravelCountDetailDictionary()
        {
            if (TravelCountDetailDictionary == null) return;
            // The keys are copied with ToList so that values can be reassigned without enumerating
            // the live key collection.
            foreach (var key in TravelCountDetailDictionary.Keys.ToList())
            {
                TravelCountDetailDictionary[key] = null;
            }
            TravelCountDetailDictionary.Clear();
            // Setting the field to null makes the null check in GetTravelSummaryDetails skip a
            // second clear.
            TravelCountDetailDictionary = null;
        }

        private async Task GetTravelSummaryDetails(CancellationToken token)
        {

            // Crew Travel Summary Tiles 
            Func<Task<List<MoCrewTravelDetails>>> getTravelSummaryTotal =
                async () => await CrewTravelHistoryQueryHelper.GetCrewTravelDetailsTotal(this.CurrentVesselId, this._crewTravelServiceRepository, this._userProfileServiceRepository, token);

            // Both lambdas read the vessel id and filter days only when the helper invokes them,
            // not when they are created.
            Func<Task<List<MoCrewTravelDetails>>> getTravelSummaryUpcoming =
                    async () => await CrewTravelHistoryQueryHelper.GetCrewTravelDetailsUpcoming(this.CurrentVesselId, this.UpcomingTimeMachineFilterDays, this._crewTravelServiceRepository, this._userProfileServiceRepository, token);

            // The list starts empty here, so a header built right after loading shows a count of
            // 0.
            TravelCountDetailList = new List<MoCrewTravelDetailsViewModel>();
            if (TravelCountDetailDictionary != null)
            {
                ClearTravelCountDetailDictionary();
            }

            // The upcoming query is handed to the helper only when the 30-day filter is selected;
            // otherwise null goes in its place.
            if (IsTravel30DaysSelected)
            {
                TravelCountDetailDictionary = await ModuleApplicationHelper.GetCrewTravelSummary(getTravelSummaryTotal, getTravelSummaryUpcoming);
            }
            else
            {
                TravelCountDetailDictionary = await ModuleApplicationHelper.GetCrewTravelSummary(getTravelSummaryTotal, null);
            }

        }

        /// <summary>
        /// The change notifications are raised before the reload is awaited, so bound day toggles
        /// update without waiting for the queries to finish.
        /// </summary>
        private async void OnSelectedTravelSummaryDaysFilterChanged()
        {
            IsTravelSectionSelected = false;

            RaisePropertyChanged(() => IsTravel30DaysSelected);
            RaisePropertyChanged(() => IsTravel60DaysSelected);
            RaisePropertyChanged(() => IsTravel90DaysSelected);

            await this.GetTravelSummaryDetails(GetCurrentCancellationToken());
        }
    }
}
