/*
 * Provides a paged component search that feeds the base lookup control and can also open a full
 * selection view. GetItems sends the search text as the component name to the PMS library service
 * and wraps each match as a scroll item. Lookup opens the maintainer component lookup view and
 * passes SelectedItemChanged as the callback in the navigation parameter.
 * MaintainerComponentLookupViewModel stores that callback and calls it from its Select command,
 * which writes the chosen component back into SelectedItem here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Marine;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Contracts.Custom.ComponentMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class MaintainerComponentLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<GenericComponentSearchResponse>>
    {
        /// <summary>
        /// selectionAction may be null; it is passed straight to the base lookup.
        /// </summary>
        public MaintainerComponentLookupControlViewModel(INavigationContext navigationContext, Action<BaseScrollItem<GenericComponentSearchResponse>> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<GenericComponentSearchResponse>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Unlike the location lookup, there is no guard on searchText, so a blank or null text
            // is still sent as ComponentName and the busy counter is raised on every call.
            AddIsBusy();

            var searchRequest = new GenericComponentSearchRequest();
            
            searchRequest.ComponentName = searchText;

            // Stays null if the call is cancelled, which routes the method to the empty result
            // below.
            PagedResponse<List<GenericComponentSearchResponse>> result = null;

            try
            {
                result = await VMService.DataService.PMSLibraryService.SearchGenericComponents(searchRequest, request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation and any other exception, keeping AddIsBusy and
                // RemoveIsBusy balanced.
                RemoveIsBusy();
            }

            if (result != null && result.Result != null)
            {
                List<BaseScrollItem<GenericComponentSearchResponse>> data =
                    (from res in result.Result select new BaseScrollItem<GenericComponentSearchResponse>(res)).ToList();

                // Paging totals and the page number come from the service response unchanged, so
                // the control pages by the server's figures.
                return new ScrollResult<List<BaseScrollItem<GenericComponentSearchResponse>>>(data, result.TotalPages,
                    result.TotalRecords,
                    result.PageSize,
                    result.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<GenericComponentSearchResponse>>>.EmptyResult();
        }
        
        /// <summary>
        /// Overridden to navigate instead to a common selection view
        /// </summary>
        protected override void Lookup()
        {
            if (CanLookup())
            {
                // The selection is not taken from this control's own list; it arrives later when
                // the opened view runs its Select command and calls SelectedItemChanged through
                // OnSelectedComponentChanged.
                VMService.ModuleNavigationService.Common.NavigateToMaintainerComponentLookup(NavigationContext, new CommonViewNavigationParameter() { OnSelectedComponentChanged = SelectedItemChanged});
            }
        }
        
        /// <summary>
        /// Called when the user has chosen a component in the selection view
        /// </summary>
        /// <param name="selectedItem"></param>
        private void SelectedItemChanged(BaseScrollItem<GenericComponentSearchResponse> selectedItem)
        {
            // A null selection is ignored, so closing the selection view without a choice keeps
            // the current SelectedItem.
            if (selectedItem != null)
            {
                SelectedItem = selectedItem;
            }
        }
    }
}
