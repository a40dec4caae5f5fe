/*
 * Backs an alphanumeric tax code lookup control. Typed text is sent as the code filter with only
 * active codes requested, and the finance service's full list is wrapped as read-only view models
 * and reported as a single page. The lookup button opens a separate lookup screen whose callback
 * writes the chosen code back into SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class AlphanumericTaxCodeLookupControlViewModel : BaseLookupViewModel<ATCMaintainerResponseViewModel>
    {
        public AlphanumericTaxCodeLookupControlViewModel(Services.INavigationContext navigationContext, Action<ATCMaintainerResponseViewModel> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                this.VMService.ModuleNavigationService.Common.NavigateAlphanumericTaxCodeLookup(NavigationContext, SelectedItemChanged);
            }
        }

        protected override async Task<ScrollResult<List<ATCMaintainerResponseViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Only ATCCode and IsActiveOnly are set; the other request fields keep their defaults.
            var searchRequest = new AtcCodeSearchReq()
            {
                IsActiveOnly = true,
                ATCCode = searchText

            };

            List<ATCMaintainerResponse> atcCodeList = null;
            // The busy counter is released in finally. A cancellation is swallowed and leaves
            // atcCodeList null, which gives the empty result.
            AddIsBusy();
            try
            {
                atcCodeList = await VMService.DataService.SSFinanceAPI.GetAtcCodeDetails(searchRequest, token);
            }
            catch (OperationCanceledException)
            {
                // search cancelled.                    
            }
            finally
            {
                RemoveIsBusy();
            }

            if (atcCodeList != null && atcCodeList.Any())
            {
                // With 4 matching codes, for example, the result has TotalPages 1, TotalRecords 4
                // and PageSize 1. The paging values in request are not used.
                var data = new PagedResponse<List<ATCMaintainerResponseViewModel>>();
                data.Result = atcCodeList.Select(x => new ATCMaintainerResponseViewModel(x, NavigationContext, isMutable: false)).ToList();
                data.TotalPages = 1;
                data.TotalRecords = atcCodeList.Count();
                data.PageSize = 1;
                return new ScrollResult<List<ATCMaintainerResponseViewModel>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<ATCMaintainerResponseViewModel>>.EmptyResult();
        }

        private void SelectedItemChanged(object selectedAlphanumericTaxCode)
        {
            // Other values are ignored, so the current selection is kept.
            if (selectedAlphanumericTaxCode is ATCMaintainerResponseViewModel selectedItem)
            {
                SelectedItem = selectedItem;
            }
        }
    }
}
