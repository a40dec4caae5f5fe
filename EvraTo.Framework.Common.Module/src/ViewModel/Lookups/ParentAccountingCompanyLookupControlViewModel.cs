/*
 * Backs a parent accounting company lookup field. Typed text is sent to the finance service as a
 * paged search, and a lookup button opens a popup for a fuller search. GetItems runs for each page
 * request, marks the view model busy while the call lasts, and wraps each returned record in a
 * scroll item that carries the navigation context. The popup gets SelectedItemChanged as its
 * callback, and that method writes the chosen row back into SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class ParentAccountingCompanyLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<ParentAccountingCompanyLookupWrapper>>
    {

        #region Ctor

        public ParentAccountingCompanyLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<ParentAccountingCompanyLookupWrapper>> selectedVesselChanged) : base(context, selectedVesselChanged)
        {
            // These two flags are read by the base lookup view model: the lookup button is
            // enabled, and selecting a single result by default is switched off.
            AllowLookup = true;
            CanSelectSingleResultByDefault = false;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Public method to parent accounting company lookup popup
        /// </summary>
        protected override void Lookup()
        {
            if (CanLookup())
            {
                this.VMService.ModuleNavigationService.Common.NavigateParentAccountingCompanyLookup(NavigationContext, this.SelectedItemChanged);
            }
        }
        protected override async Task<ScrollResult<List<BaseScrollItem<ParentAccountingCompanyLookupWrapper>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank or whitespace-only text returns an empty result straight away, so no service
            // request is made for an empty box.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return ScrollResult<List<BaseScrollItem<ParentAccountingCompanyLookupWrapper>>>.EmptyResult();
            }

            // The same search text fills both the vessel name and the accounting company id fields
            // of the request.
            var searchRequest = new ParentAccountingCompanyRequest
            {
                VesselName = searchText,
                AccountingCompanyId = searchText,
                PagedRequest = request,
            };

            AddIsBusy();

            try
            {
                // A cancelled request is swallowed by the catch below and falls through to the
                // empty result at the end, while the finally still lowers the busy count.
                var items = await this.VMService.DataService.SSFinanceAPI.GetParentAccountingCompany(searchRequest, token);
                // A null response, a null list and a list with zero rows all skip the mapping and
                // end in the empty result.
                if (items != null && items.Result != null && items.Result.Any())
                {
                    var data = new PagedResponse<List<BaseScrollItem<ParentAccountingCompanyLookupWrapper>>>
                    {
                        Result = items.Result.Select(x => new BaseScrollItem<ParentAccountingCompanyLookupWrapper>(new ParentAccountingCompanyLookupWrapper(x, NavigationContext))).ToList(),
                        TotalPages = items.TotalPages,
                        TotalRecords = items.TotalRecords,
                        PageSize = items.PageSize,
                        PageNumber = items.PageNumber
                    };
                    // The page number is read from the new response object, where it was copied
                    // from the service response.
                    return new ScrollResult<List<BaseScrollItem<ParentAccountingCompanyLookupWrapper>>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return ScrollResult<List<BaseScrollItem<ParentAccountingCompanyLookupWrapper>>>.EmptyResult();
        }

        /// <summary>
        /// Callback handed to the popup; an argument that is not a scroll item of this wrapper
        /// type, including null, leaves SelectedItem unchanged.
        /// </summary>
        private void SelectedItemChanged(object selectedVessel)
        {
            if (selectedVessel is BaseScrollItem<ParentAccountingCompanyLookupWrapper> item)
            {
                SelectedItem = item;
            }
        }

        #endregion
    }
}
