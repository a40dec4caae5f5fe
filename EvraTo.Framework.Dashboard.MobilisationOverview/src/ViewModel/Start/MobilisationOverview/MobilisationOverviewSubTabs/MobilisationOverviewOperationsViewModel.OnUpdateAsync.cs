/*
 * Refreshes the operations sub-tab's travel summary for the selected mobilisation cell by asking
 * the crewing data service for travel details up to a chosen number of days ahead, clearing the
 * old counts first and marking the view busy during the call.
 */
using System;
using System.Dynamic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    public partial class MobilisationOverviewOperationsViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        protected async Task OnUpdateAsync(CancellationToken token)
        {
            // A selection that casts to 7 gives midnight seven days from today, with its kind set
            // to Unspecified.
            DateTime date = DateTime.SpecifyKind(DateTime.Today.AddDays((int)_currentTravelDaysSelected), DateTimeKind.Unspecified);

            // With no cell selected nothing is cleared or fetched, so earlier data stays.
            if (SelectedMobilisationCell != null)
            {
                TravelDetailsSummaryRequest request = new TravelDetailsSummaryRequest()
                {
                    MobCellId = SelectedMobilisationCell.Identifier,
                    TravelUpToDate = date
                };

                // Cleared before the request, so the counts stay empty if it is cancelled or
                // fails.
                ClearItemsTravelCountDetailList();
                ClearTravelCountDetailDictionary();

                AddIsBusy();

                try
                {
                    TravelDetailsSummary result = await VMService.DataService.CrewingDataserviceAPI.GetMOTravelDetailsSummaryByCplId(request, token);
                    TravelDetailsSummary = result;
                    
                }
                catch (OperationCanceledException)
                {
                    //do nothing
                }
                finally
                {
                    // Runs on success, cancellation or error, balancing AddIsBusy; errors other
                    // than cancellation still propagate.
                    RemoveIsBusy();
                }        
            }

        }
    }
}
