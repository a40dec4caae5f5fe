/*
 * Drives a lookup control for models filtered by a system area. Typed searches go through GetItems
 * to the planned-maintenance service's paged model search. The Lookup command opens the full model
 * lookup view instead, passing the system area id and SelectedItemChanged as a callback. A model
 * picked in that view comes back through the callback and becomes this control's SelectedItem.
 * Busy state is raised around each search and released in a finally block, and a cancelled search
 * yields an empty result rather than an exception.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class ModelLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<Lookup>>
    {
        /// <summary>
        /// Cleanup sets this to null so the owner's handler is no longer referenced by the control.
        /// </summary>
        public Action OnSelectedItemChange;
        private string _systemAreaId;

        public string SystemAreaId
        {
            get => _systemAreaId;
            private set => _systemAreaId = value;
        }

        /// <summary>
        /// systemAreaId is fixed at construction, because the setter is private. It is sent with
        /// every search and handed to the full lookup view.
        /// </summary>
        public ModelLookupControlViewModel(INavigationContext navigationContext, string systemAreaId, Action<BaseScrollItem<Lookup>> selectionAction) : base(navigationContext, selectionAction)
        {
            AllowLookup = true;
            SystemAreaId = systemAreaId;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<Lookup>>>> GetItems(PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            var searchRequest = new ComponentAttributeRequest()
            {
                SearchText = searchText,
                SystemAreaId = SystemAreaId
            };
            PagedResponse<List<Lookup>> response = null;
            // Busy is added before the call and removed in finally, so the indicator is released
            // even when the search is cancelled or throws.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselPMSService.SearchModelPaged(new CorePagedRequest<ComponentAttributeRequest>(request, searchRequest), token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled search leaves response null, and a response without a Result is treated
            // the same way: both fall through to the empty result.
            if (response != null && response.Result != null)
            {
                var data = response.Result.Select(x => new BaseScrollItem<Lookup>(x)).ToList();
                // The paging figures are passed on unchanged from the service response.
                return new ScrollResult<List<BaseScrollItem<Lookup>>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            return ScrollResult<List<BaseScrollItem<Lookup>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                VMService.ModuleNavigationService.Common.NavigateModelLookup(NavigationContext, new CommonViewNavigationParameter()
                {
                    SystemAreaId = _systemAreaId,
                    OnSelectedItemChanged = SelectedItemChanged
                });
            }
        }

        /// <summary>
        /// This is the callback handed to the full lookup view. A null selection keeps the current
        /// SelectedItem rather than clearing it.
        /// </summary>
        private void SelectedItemChanged(BaseScrollItem<Lookup> selectedItem)
        {
            if (selectedItem != null)
            {
                SelectedItem = selectedItem;
            }
        }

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
