/*
 * Loads control-of-work dashboard detail records page by page for a scrolling list and wraps each
 * one in a detail view model. The caller stores the filter with GetRequest, and each page load
 * then sends that filter with the paging values. GetItems copies those paging values into a typed
 * request, calls the vessel PMS data service and turns the paged response into a scroll result.
 * The busy indicator is raised for the length of each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Data
{
    public class COWDashboardDetailsScrollCollectionViewModel : BaseScrollCollection<ControlOfWorkDashboardDetailsViewModel>
    {
        /// <summary>
        /// Filter sent with every page load; it is set only through GetRequest, so any load before
        /// that call sends null.
        /// </summary>
        private GetDashboardCOWDetailsRequest _request;
        private string _vesselId;
        private ControlOfWorkDashboardDetailsViewModel _selectedCOWDashboardDetail;
        public ControlOfWorkDashboardDetailsViewModel? SelectedCOWDashboardDetail
        {
            get { return _selectedCOWDashboardDetail; }
            set { Set(() => SelectedCOWDashboardDetail, ref _selectedCOWDashboardDetail, value); }
        }

        public COWDashboardDetailsScrollCollectionViewModel(INavigationContext context)
             : base(context, false)
        {
            AutoPage = true;
        }

        protected override async Task<ScrollResult<List<ControlOfWorkDashboardDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            AddIsBusy();

            DataServices.Shared.PagedResponse<List<ControlOfWorkDashboardDetails>>? response = null;
            // Round-trips the paging request through JSON so that its properties fill a
            // CorePagedRequest by matching name, and the typed filter is then attached.
            var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<GetDashboardCOWDetailsRequest>>(JsonConvert.SerializeObject(request));
            pagedRequest.RequestEntity = _request;
            // A cancelled call leaves response null, so an empty result is returned; the finally
            // block releases the AddIsBusy count on every path, while other exceptions still
            // propagate.
            try
            {
                response = await VMService.DataService.VesselPMSService.GetDashboardCOWDetails(pagedRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Result != null)
            {
                var data = response.Result.Select(x => new ControlOfWorkDashboardDetailsViewModel(
                    x, this.NavigationContext)).ToList();

                // Paging totals and position come straight from the service response.
                return new ScrollResult<List<ControlOfWorkDashboardDetailsViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);


            }

            return ScrollResult<List<ControlOfWorkDashboardDetailsViewModel>>.EmptyResult();
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// Only stores the filter for later page loads; it fetches nothing itself.
        /// </summary>
        public void GetRequest(GetDashboardCOWDetailsRequest request)
        {
            _request = request;
        }



    }
}
