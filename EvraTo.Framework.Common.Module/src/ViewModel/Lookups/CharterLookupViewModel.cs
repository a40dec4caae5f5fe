/*
 * Drives the inline charter lookup for one vessel. As the user types, GetItems sends the text as a
 * charter number search and turns each returned charter into a scroll item. Lookup opens the
 * advanced charter search with a parameter dictionary, including the SelectedItemChanged callback
 * that the advanced screen invokes on save. A CharterDetailLookupViewModel sent through the
 * messenger with this lookup's ID as token is re-read from the server by charter ID and replaces
 * the selection. Cleanup drops that messenger registration.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class CharterLookupViewModel : BaseLookupViewModel<BaseScrollItem<Module.ViewModelBase.CharterDetailLookupViewModel>>
    {
        private string _vesselId;
        private string _posId;
        /// <summary>
        /// Sent both in the inline search request and in the advanced search parameters.
        /// </summary>
        private bool _isAdvancePortPlanning;
        public CharterLookupViewModel(INavigationContext context, Action<BaseScrollItem<Module.ViewModelBase.CharterDetailLookupViewModel>> selectionAction, string vesId, string posId = null, bool isAdvancePortPlanning = false) : base(context, selectionAction)
        {
            // With ID as token, only charters addressed to this lookup instance trigger
            // SetSelectedItem.
            Messenger.Default.Register<CharterDetailLookupViewModel>(this, ID, SetSelectedItem);
            AllowLookup = true;
            _vesselId = vesId;
            _posId = posId;
            _isAdvancePortPlanning = isAdvancePortPlanning;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<CharterDetailLookupViewModel>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank text skips the server call and returns the empty result.
            if (!String.IsNullOrWhiteSpace(searchText))
            {
                var searchRequest = new CharterSearchRequest();
                searchRequest.CharterNumber = searchText;
                searchRequest.VesselId = _vesselId;
                searchRequest.IsAdvancePortPlanning = _isAdvancePortPlanning;
                EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.VoyageReporting.CharterDetailLookup>> data = null;

                // Busy is raised before the call and lowered in finally, so the count stays
                // balanced on success, cancellation or error.
                AddIsBusy();
                try
                {
                    CorePagedRequest<CharterSearchRequest> corePageRequest = new CorePagedRequest<CharterSearchRequest>(request, searchRequest);

                    //read all from server
                    data = await VMService.DataService.VesselServiceCoreAPI.GetCharterDetailLookupPaged(corePageRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // An empty list, like a null or cancelled response, falls through to EmptyResult.
                if (data != null && data.Result != null && data.Result.Any())
                {
                    // Each charter is wrapped twice, first in a detail view model and then in a
                    // scroll item, both carrying this lookup's navigation context.
                    var response = data.Result.Select(x => new BaseScrollItem<Module.ViewModelBase.CharterDetailLookupViewModel>(new Module.ViewModelBase.CharterDetailLookupViewModel(x, NavigationContext), NavigationContext)).ToList();
                    if(response != null && response.Any())
                    {
                        return new ScrollResult<System.Collections.Generic.List<BaseScrollItem< CharterDetailLookupViewModel>>>(response, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                }
            }
            return ScrollResult<System.Collections.Generic.List<BaseScrollItem<CharterDetailLookupViewModel>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            ///trigger a lookup which will call an external method for more advanced searches, this will vary per module.
            if (CanLookup())
            {
                // The keys match those the advanced search's Refresh reads; ParentId carries this
                // lookup's ID so that screen can pass it on when adding a charter.
                var parameters = new System.Collections.Generic.Dictionary<string, object>();
                parameters.Add("VesselId", _vesselId);
                parameters.Add("SelectedItemChanged", new Action<BaseScrollItem<Module.ViewModelBase.CharterDetailLookupViewModel>>(SelectedItemChanged));
                parameters.Add("ParentId", ID);
                parameters.Add("IsAdvancePortPlanning", _isAdvancePortPlanning);
                parameters.Add("ParentNavigationContext", NavigationContext);

                // Navigation is skipped when CanLookup is false, and nothing else happens in that
                // case.
                VMService.ModuleNavigationService.VoyageReporting.NavigateToCharterAdvancedLookup(NavigationContext, parameters);
            }
        }

        #region CharterDetails

        /// <summary>
        /// A null charter or one without an entity leaves the selection unchanged; otherwise the
        /// full charter is fetched by its charter ID and wrapped as a new selection. Exceptions,
        /// including cancellation, are not caught here.
        /// </summary>
        private async Task GetCharterDetails(CharterDetailLookupViewModel selectedCharterLookup)
        {
            if (selectedCharterLookup != null)
            {
                var cancelToken = GetCurrentCancellationToken();
                if (selectedCharterLookup.Entity != null)
                {
                    var tempLookup = await VMService.DataService.VesselServiceCoreAPI.GetCharterDetailByCharterId(selectedCharterLookup.Entity.CharterId,cancelToken);
                    SelectedItem = new Common.ViewModel.BaseScrollItem<CharterDetailLookupViewModel>(new CharterDetailLookupViewModel(tempLookup, NavigationContext, false));
                }
            }
        }
        /// <summary>
        /// A charter sent to this lookup (with its ID as the token) is loaded in full and becomes
        /// the selection.
        /// </summary>
        private void SetSelectedItem(CharterDetailLookupViewModel charter)
        {
            // The task is not awaited, so the selection changes only when the server call
            // completes.
            var task = GetCharterDetails(charter);
        }

        /// <summary>
        /// A charter picked in the advanced search becomes the selection; a null pick leaves the
        /// existing selection unchanged.
        /// </summary>
        private void SelectedItemChanged(BaseScrollItem<CharterDetailLookupViewModel> selectedItem)
        {
            if (selectedItem != null)
            {
                SelectedItem = selectedItem;
            }
        }

        public override void Cleanup()
        {
            //unregister and cleanup
            Messenger.Default.Unregister<CharterDetailLookupViewModel>(this, ID, SetSelectedItem);
            // Unregistering uses the same ID token as the constructor, so only this instance's
            // registration is removed before base cleanup.
            base.Cleanup();
        }

        #endregion
    }
}
