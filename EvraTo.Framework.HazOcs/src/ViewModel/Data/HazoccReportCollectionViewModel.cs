/*
 * Loads pages of hazardous-occurrence preview reports for a scrolling list by combining a stored
 * filter request with the page request that the scroll base class supplies. The filter is set
 * either in the constructor, which also starts a refresh, or later through SetParameters, which
 * only stores it, so a new load needs a separate refresh. OnAllDataLoaded selects the first loaded
 * item, and Cleanup drops the filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.HazOcs.ViewModel.Data
{
    public class HazoccReportCollectionViewModel : BaseScrollCollection<HazOccPreviewResponseViewModel>
    {
        private HazOccPreviewRequest _request;
        public HazoccReportCollectionViewModel(INavigationContext context, HazOccPreviewRequest req) : base(context, false) 
        { 
            AutoPage = true;
            _request = req;
            Refresh();
        }
        /// <summary>
        /// This constructor does not refresh and leaves _request null until SetParameters is
        /// called.
        /// </summary>
        public HazoccReportCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false) 
        { 
            AutoPage = true;
        }

        protected async override Task<ScrollResult<List<HazOccPreviewResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The busy counter goes up before the call and comes down in finally, so it stays
            // balanced even when the service call throws.
            AddIsBusy();
            PagedResponse<List<HazOccPreviewResponse>> response = null;
            // Cancellation is swallowed and leaves response null, so a cancelled page comes back
            // as EmptyResult; other exceptions still propagate.
            try {response = await VMService.DataService.VesselHazoccService.GetHazOccReports(_request, request, token); } catch (OperationCanceledException) { } finally { RemoveIsBusy(); }
            if (response != null && response.Result != null)
            {
                var data = response.Result.Select(x => new HazOccPreviewResponseViewModel(x, NavigationContext)).ToList();
                // The page count, record count, page size and page number are passed on unchanged
                // from the service response.
                return new ScrollResult<List<HazOccPreviewResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            else return ScrollResult<List<HazOccPreviewResponseViewModel>>.EmptyResult();
        }

        public void SetParameters(HazOccPreviewRequest request)
        {
            _request =  request;
        }
        public void OnAllDataLoaded()
        {
            // When no items are loaded this does nothing, and any existing SelectedItem is kept.
            if(Items != null && Items.Any())
            {
                SelectedItem = Items.FirstOrDefault();
            }
        }
        public override void Cleanup()
        {
            if (_request != null)
            {
                _request = null;
            }
            base.Cleanup();
        }
    }
}
