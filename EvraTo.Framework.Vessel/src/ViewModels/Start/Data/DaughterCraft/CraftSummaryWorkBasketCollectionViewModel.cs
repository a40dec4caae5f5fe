/*
 * Loads work basket detail rows for one vessel, limited to the current calendar month, into a
 * collection that pages as the user scrolls. RefreshCollection must be called first. It stores the
 * request, resets it to page 1 with 600 rows per page, and calls Refresh, which leads the base
 * class to call GetItems. GetItems stamps the month range and fixed filter values onto that stored
 * request and fetches one page. It then advances the stored page number so the next call gets the
 * following page.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data.DaughterCraft
{
    public class CraftSummaryWorkBasketCollectionViewModel : BaseScrollCollection<WorkBasketDetailResponseViewModel>
    {
        public CraftSummaryWorkBasketCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            this.AutoPage = true;
        }
        WorkBasketDetailRequest _request;
        protected async override Task<ScrollResult<List<WorkBasketDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (_request != null)
            {
                EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse>> response = null;

                var date = DateTime.Now;
                DateTime fromDate = new DateTime(date.Year, date.Month, 1);
                // The end is one second before the next month begins, so for a 31-day month the
                // range runs from day 1 at 00:00:00 to day 31 at 23:59:59.
                DateTime toDate = fromDate.AddMonths(1).AddSeconds(-1);
                _request.FromDate = fromDate;
                _request.ToDate = toDate;
                // These values are overwritten on every call, so any value the caller set for them
                // on the request is not kept.
                _request.Criticality = -1;
                _request.OfficeApproval = -1;
                _request.CalculateRecurrence = true;

                this.AddIsBusy();

                try
                {
                    if (string.IsNullOrWhiteSpace(_request.VesselId) == false)
                    {
                        response = await VMService.DataService.SSMarineWorkBasketAPI.GetVesselWorkBasketDetail(_request, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (this.Items != null && response != null)
                {
                    // The page counter lives on the stored request rather than in the paging
                    // argument, and it moves forward only after a response arrives; a cancelled or
                    // skipped fetch leaves it unchanged.
                    _request.PageNumber++;
                    var data = response.Result.Select(x => new WorkBasketDetailResponseViewModel(x, NavigationContext, false)).ToList();


                    return new ScrollResult<List<WorkBasketDetailResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }

            // Reached when no request is stored, the vessel id is blank, the call was cancelled,
            // or Items is null.
            return ScrollResult<List<WorkBasketDetailResponseViewModel>>.EmptyResult();
        }
        public void RefreshCollection(WorkBasketDetailRequest request)
        {
            if (request != null)
            {
                _request = request;
                _request.PageNumber = 1;
                _request.PageSize = 600;
                Refresh();
            }
        }
        public override void Cleanup()
        {
           
            base.Cleanup();
        }
    }
}
