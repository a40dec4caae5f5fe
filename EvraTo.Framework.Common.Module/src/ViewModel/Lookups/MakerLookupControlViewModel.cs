/*
 * Backs a maker lookup control. GetItems turns the search text into a paged maker search and wraps
 * each returned Lookup in a scroll item. Lookup opens the maker lookup view and passes
 * SelectedItemChanged as its callback, so the maker picked there becomes this control's
 * SelectedItem. ShowDetails then opens that maker's details by its Identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class MakerLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<Lookup>>
    {
        public MakerLookupControlViewModel(Services.INavigationContext navigationContext, Action<BaseScrollItem<Lookup>> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        public Action OnSelectedItemChange;
        /// <summary>
        /// Returns the service's page when it has rows. Otherwise, or when the search text is null
        /// or empty, it returns the empty result without a call.
        /// </summary>
        protected async override Task<ScrollResult<List<BaseScrollItem<Lookup>>>> GetItems(PagedRequest request, string searchText, CancellationToken cancellationToken)
        {
            ComponentAttributeRequest componentAttributeRequest = new ComponentAttributeRequest();
            componentAttributeRequest.SearchText = searchText;

            // The request was just created, so only the search text decides. A text of spaces
            // still goes to the service.
            if (componentAttributeRequest != null && !string.IsNullOrEmpty(componentAttributeRequest.SearchText))
            {
                AddIsBusy();

                PagedResponse<List<Lookup>> data = null;
                // A cancelled search is swallowed and leaves data null, which yields the empty
                // result.
                try
                {
                    data = await VMService.DataService.VesselPMSService.SearchMakerPaged(new CorePagedRequest<ComponentAttributeRequest>(request, componentAttributeRequest), cancellationToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Runs even when the call throws, so every AddIsBusy above is matched by one
                    // RemoveIsBusy.
                    RemoveIsBusy();
                }

                if (data != null && data.Result != null && data.Result.Any())
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();
                    // The paging figures come straight from the response, so the scroll list can
                    // ask for later pages.
                    return new ScrollResult<List<BaseScrollItem<Lookup>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
                else
                {
                    return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
                }
            }
            else { return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult(); }
        }
        protected override void Lookup()
        {
            if (CanLookup())
            {
                VMService.ModuleNavigationService.Common.NavigateMakerLookup(NavigationContext, new CommonViewNavigationParameter()
                {
                    OnSelectedItemChanged = SelectedItemChanged
                });
            }
        }
        /// <summary>
        /// Decided by the control's own SelectedItem, not by the selectedItem argument.
        /// </summary>
        public override bool CanShowDetails(BaseScrollItem<Lookup> selectedItem)
        {
            return this.SelectedItem != null && this.SelectedItem.Entity != null;
        }

        public override void ShowDetails(BaseScrollItem<Lookup> selectedItem)
        {
            if (this.SelectedItem != null && this.SelectedItem.Entity != null)
            {
                VMService.ModuleNavigationService.Common.NavigateToMakerDetailsView(NavigationContext, this.SelectedItem.Entity.Identifier);
            }
        }
        /// <summary>
        /// A null pick from the lookup view is ignored and the previous selection stays.
        /// </summary>
        private void SelectedItemChanged(BaseScrollItem<Lookup> selectedItem)
        {
            if (selectedItem != null)
            {
                this.SelectedItem = selectedItem;
            }
        }

        /// <summary>
        /// Drops the delegate an owner may have attached before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange = null;
            }

            base.Cleanup();
        }
    }
}
