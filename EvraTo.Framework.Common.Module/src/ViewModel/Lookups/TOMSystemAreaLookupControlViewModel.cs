/*
 * Backs a search-as-you-type lookup for system areas. GetItems queries the purchasing data service
 * by name and wraps each returned Lookup in a LookupViewModel, returning everything as a single
 * unpaged result. Lookup opens the full system area lookup screen and passes it
 * SelectedItemChanged, so a pick made there becomes SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    ///     The t o m System Area lookup control view model.
    /// </summary>
    public class TOMSystemAreaLookupControlViewModel : BaseLookupViewModel<LookupViewModel>
    {
        public TOMSystemAreaLookupControlViewModel(INavigationContext navigationContext, Action<LookupViewModel> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        #region Methods
        /// <summary>
        /// Blank or whitespace text returns an empty result without calling the service. A
        /// cancelled request leaves data null, so it also ends with an empty result.
        /// </summary>
        protected override async Task<ScrollResult<List<LookupViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {

            if (!string.IsNullOrWhiteSpace(searchText))
            {
                List<Lookup> data = null;
                try
                {
                    // no paging or further filters are applied for this lookup
                    data = await VMService.DataService.PurchasingDataserviceAPI.GetPTOMSystemAreaListForLookup(
                        new GetPTOMSystemAreaListForLookupRequest { Name = searchText }, token);
                }
                catch (OperationCanceledException)
                {
                }
                if (data != null && data.Any())
                {
                    List<LookupViewModel> vms = data.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
                    // Everything comes back as one page: with 7 matches this reports 1 page, 7
                    // records, a page size of 7 and page number 1.
                    return new ScrollResult<List<LookupViewModel>>(vms, 1, data.Count, data.Count, 1);
                }
            }
            return ScrollResult<List<LookupViewModel>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (this.CanLookup())
            {
                VMService.ModuleNavigationService.Common.NavigateTOMSystemAreaLookupView(NavigationContext, this.SelectedItemChanged);
            }
        }

        private void SelectedItemChanged(object selectedSystemArea)
        {
            // The direct cast throws for anything that is not a LookupViewModel, while null leaves
            // the current selection unchanged.
            var SelectedSystemAreaViewModel = (LookupViewModel)selectedSystemArea;
            if (SelectedSystemAreaViewModel != null)
            {
                this.SelectedItem = SelectedSystemAreaViewModel;
            }
        }

        #endregion Methods
    }
}
