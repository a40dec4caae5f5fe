/*
 * Pages vessel chart info for one fleet into a scrolling list. The base collection calls GetItems
 * for each page. GetItems asks the accounts service for that page filtered by FleetId, wraps each
 * record in a row view model and passes the service's paging figures back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class VesselChartInfoCollectionViewModel : BaseScrollCollection<VesselChartInfoViewModel>
    {
        public VesselChartInfoCollectionViewModel(Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        //filter

        private string _fleetId;
        /// <summary>
        /// Changing the value doesn't reload anything; it is read on the next GetItems call.
        /// </summary>
        public string FleetId
        {
            get { return _fleetId; }
            set { _fleetId = value; }
        }

        //request
        protected override async Task<ScrollResult<List<VesselChartInfoViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            PagedResponse<List<VesselChartInfo>> vesselCharts = null;
            // With no fleet id, no call is made and an empty result is returned.
            if (!string.IsNullOrEmpty(FleetId))
            {
                AddIsBusy();

                try
                {
                    vesselCharts = await VMService.DataService.AccountsServiceCoreAPI.GetVesselChartInfoByFleet(new CorePagedRequest<GetVesselChartInfoByFleetRequest>(request, new GetVesselChartInfoByFleetRequest()
                    {
                        FleetId = FleetId
                    }), token);

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Canceled loads and pages with no records both give EmptyResult, so the service's
            // paging figures are dropped in those cases.
            if (vesselCharts != null && vesselCharts.Result != null && vesselCharts.Result.Any())
            {
                var vesselChartsList = vesselCharts.Result.Select(x => new VesselChartInfoViewModel(x, NavigationContext)).ToList();

                // The paging figures are passed through unchanged from the service response.
                return new ScrollResult<List<VesselChartInfoViewModel>>(vesselChartsList, vesselCharts.TotalPages, vesselCharts.TotalRecords, vesselCharts.PageSize, vesselCharts.PageNumber);
            }
            return ScrollResult<List<VesselChartInfoViewModel>>.EmptyResult();
        }
    }
}
