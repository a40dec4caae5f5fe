/*
 * Provides a searchable lookup of onboard crew document types that can work in two modes. In the
 * non-cache mode, each search asks the server, passing the search text. In the cache mode, the
 * full list is loaded once into a static cache shared by every instance, and searches filter it in
 * memory. A static load task lets concurrent callers share one request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
	
	public class OnboardDocumentNameLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<OBCrewDocumentTypeLookup>>
	{
        public OnboardDocumentNameLookupControlViewModel(INavigationContext navigationContext, Action<BaseScrollItem<OBCrewDocumentTypeLookup>> selectionAction = null)
            : base(navigationContext)
        {
            _selectionAction = selectionAction;
        }

		/// <summary>
		/// Both statics persist across instances until CleanupPersitentCache or a new load replaces
		/// the list.
		/// </summary>
		private static List<OBCrewDocumentTypeLookup> _persistentLookupCache;
        private static Task<List<OBCrewDocumentTypeLookup>> _loadPersitentCacheTask;
        private System.Action<BaseScrollItem<OBCrewDocumentTypeLookup>> _selectionAction;

        protected override async Task<ScrollResult<List<BaseScrollItem<OBCrewDocumentTypeLookup>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            var response = await GetCrewDocumentTypeLookupResponse(searchText, token);

            if (response != null)
            {
                // The whole result is returned as a single page; for example, 12 documents give
                // TotalPages 1, TotalRecords 12 and PageSize 1, while PageNumber keeps its
                // default.
                var pagedResponse = new PagedResponse<List<OBCrewDocumentTypeLookup>>
                {
                    Result = response,
                    TotalPages = 1,
                    TotalRecords = response.Count(),
                    PageSize = 1
                };

                var items = pagedResponse.Result.Select(x => new BaseScrollItem<OBCrewDocumentTypeLookup>(x)).ToList();
                return new ScrollResult<List<BaseScrollItem<OBCrewDocumentTypeLookup>>>(items, pagedResponse.TotalPages, pagedResponse.TotalRecords, pagedResponse.PageSize, pagedResponse.PageNumber);
            }

            // A null response, such as from a cancelled cache load, produces an empty result.
            return ScrollResult<List<BaseScrollItem<OBCrewDocumentTypeLookup>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // The action is invoked without a null check, so a selection action must be supplied
            // whenever the selection can change.
            _selectionAction(SelectedItem);
            base.OnSelectedItemChanged();
        }

        private async Task<List<OBCrewDocumentTypeLookup>> GetCrewDocumentTypeLookupResponse(string searchText, CancellationToken token)
        {
            List<OBCrewDocumentTypeLookup> response = null;

            // In cache mode, an empty cache triggers a full load that ignores searchText.
            if (UsePersistantCacheMode && (_persistentLookupCache == null || !_persistentLookupCache.Any()))
            {
                await LoadPersitentCacheAsync(token);
            }
            else if (!UsePersistantCacheMode)
            {
                // In the non-cache mode, the server filters by searchText on every call.
                response = await VMService.DataService.CrewOnboardAPI.GetOBCrewDocumentType(new OBCrewDocumentTypeRequest { SearchText = searchText }, token);
            }

            if (UsePersistantCacheMode && _persistentLookupCache != null && _persistentLookupCache.Any())
            {
                // Uses a case-insensitive substring match; for example, "pass" matches "Passport".
                response = _persistentLookupCache.Where(doc => doc.Description.ToLower().Contains(searchText.ToLower())).ToList();
            }

            return response;
        }

        public static async Task LoadPersitentCacheAsync(CancellationToken token)
        {
            // The first caller clears the old cache, starts the request and publishes the task, so
            // concurrent callers await that same task instead of starting another.
            if (_loadPersitentCacheTask == null)
            {
                CleanupPersitentCache();
                // The request uses the first caller's token; cancelling it ends the load for every
                // awaiter and leaves the cache null.
                _loadPersitentCacheTask = ServiceLocator.Current.GetInstance<IViewModelService>().DataService
                    .CrewOnboardAPI.GetOBCrewDocumentType(new OBCrewDocumentTypeRequest { }, token);

                var task = _loadPersitentCacheTask;
                try
                {
                    _persistentLookupCache = await task;
                }
                catch (OperationCanceledException)
                {
                    // Ignore
                }
                finally
                {
                    // The task is cleared after completion, so a later call with an empty cache
                    // starts a new load.
                    _loadPersitentCacheTask = null;
                }
            }
            else
            {
                var task = _loadPersitentCacheTask;
                try
                {
                    // Waiters only await completion; the first caller is the one that stores the
                    // result.
                    await task;
                }
                catch (OperationCanceledException)
                {
                    // Ignore
                }
            }
        }

        public static void CleanupPersitentCache()
        {
            if (_persistentLookupCache != null)
            {
                // The shared list is emptied in place before the reference is dropped; filtered
                // results returned earlier are separate lists created by ToList.
                _persistentLookupCache.Clear();
                _persistentLookupCache = null;
            }
        }
    }
}
