/*
 * Loads the daughter craft defect dashboard details for one request as soon as the collection is
 * built, wraps each returned record in a response view model and appends it. The constructor
 * starts the load without awaiting it, so rows arrive later. OnRefreshComplete tells the caller
 * when the load has ended, whether or not any rows came back.
 */
namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class DaughterCraftDefectDetailsCollectionViewModel : SpecialisedObservableCollection<DaughterCraftDefectDashboardDetailsResponseViewModel>
    {
        public Action OnRefreshComplete;

        private DaughterCraftDefectDashboardDetailsRequest _request;

        public DaughterCraftDefectDetailsCollectionViewModel(INavigationContext navigationContext, DaughterCraftDefectDashboardDetailsRequest request) : base(navigationContext)
        {
            this._request = request;
            Task _ = this.GetDaughterCraftDefectDetails();
        }

        private async Task GetDaughterCraftDefectDetailsAsync()
        {
            var response = default(System.Collections.Generic.List<DaughterCraftDefectDashboardDetailsResponse>);

            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();

            // Busy is lowered in finally, so a cancelled or throwing call still clears it.
            // Cancellation is swallowed and leaves response null.
            this.AddIsBusy();
            try
            {
                if (this._request != null)
                {
                    response = await this.VMService.DataService.SSMarineDaughterCraftAPI.GetDaughterCraftDefectDashboardDetails(this._request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A null request, a cancelled call or an empty list adds nothing, yet the completion
            // callback below still runs.
            if (response != null && response.Any())
            {
                this.AddRange(response.Select(x => new DaughterCraftDefectDashboardDetailsResponseViewModel(x, this.NavigationContext, false)));
            }

            if (this.OnRefreshComplete != null)
            {
                this.OnRefreshComplete.Invoke();
            }
        }

        private async Task GetDaughterCraftDefectDetails()
        {
            await this.GetDaughterCraftDefectDetailsAsync();
        }
    }
}
