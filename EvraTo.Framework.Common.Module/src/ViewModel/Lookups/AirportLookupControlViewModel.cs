/*
 * Finds airports for a lookup control in one of two ways, chosen by UsePersistantCacheMode from
 * the base class: it calls the paged airport search service for each request, or it filters one
 * in-memory list of every airport. That list is static, so all instances share it.
 * LoadPersitentCacheAsync fills it, and callers that arrive while a load is running wait on that
 * same load. GetItems turns each page of matches into AirportLookupWrapper items for the scrolling
 * list. Lookup opens the full airport dialog, and the airport picked there comes back through
 * SelectedItemChanged into SelectedItem.
 */
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class AirportLookupControlViewModel : BaseLookupViewModel<AirportLookupWrapper>
    {
        /// <summary>
        /// Shared by every instance. It is null until a load completes, and CleanupPersitentCache
        /// empties it and sets it back to null.
        /// </summary>
        static List<SearchAirportResponse> _persistentLookupCache;
        public static bool IsDataInCache { get { return _persistentLookupCache != null && _persistentLookupCache.Any(); } }


        /// <summary>
        /// Holds the load in progress and is non-null only while a load runs, so a second caller
        /// awaits it instead of starting another fetch.
        /// </summary>
        static Task<List<SearchAirportResponse>> _loadPersitentCacheTask;
        public static async Task LoadPersitentCacheAsync(CancellationToken token)
        {
            if (_loadPersitentCacheTask == null)
            {
                // Try loading Cached Items into memory(Only once)
                var vmService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IViewModelService>();
                // Drops any earlier list before reloading, so IsDataInCache stays false until the
                // new load finishes.
                CleanupPersitentCache();
                // Gathers every page of SearchAirportsPaged using an empty SearchAirportsInput, so
                // the cache holds airports of all countries and the country filter is applied
                // later in memory.
                _loadPersitentCacheTask = SharedFunctions.GetTotalItemsByPagedServiceAsync<SearchAirportResponse>(3500,
                     pageRequest => vmService.DataService.CrewingDataserviceAPI.SearchAirportsPaged(new CorePagedRequest<SearchAirportsInput>(pageRequest, new SearchAirportsInput()), token)
                    );
                try
                {
                    // If the load is cancelled, the cache stays null and the next cache-mode
                    // search tries to load again.
                    _persistentLookupCache = await _loadPersitentCacheTask;
                }
                catch (OperationCanceledException)
                {
                    //Handle request cancellation
                }
                finally
                {
                    // Clearing the task in finally, even after a failure, lets a later call start
                    // a fresh load.
                    _loadPersitentCacheTask = null;
                }
            }
            else
            {
                try
                {
                    // Waits for the load another caller started; the result is then read from
                    // _persistentLookupCache, not from this await. Cancellation is swallowed here
                    // too.
                    await _loadPersitentCacheTask;
                }
                catch (OperationCanceledException)
                {
                    //Handle request cancellation
                }
            }
        }

        public static void CleanupPersitentCache()
        {
            if (_persistentLookupCache != null)
            {
                _persistentLookupCache.Clear();
                _persistentLookupCache = null;
            }
        }



        private string _countryId;

        /// <summary>
        /// Limits the search and the dialog to the airports of one country; null searches all.
        /// </summary>
        public string CountryId
        {
            get { return _countryId; }
            set { Set(() => CountryId, ref _countryId, value); }
        }

        #region Constructor
        /// <summary>
        /// A null airport leaves the selection as the base constructor set it.
        /// </summary>
        public AirportLookupControlViewModel(INavigationContext context, AirportLookupWrapper airport, Action<AirportLookupWrapper> selectionAction)
            : base(context, selectionAction, false)
        {
            AllowLookup = true;

            if (airport != null)
            {
                _selectedItem = airport;
            }
        }
        #endregion



        #region Public Methods
        /// <summary>
        /// Blank or whitespace text returns an empty result without any service call. A cancelled
        /// search and a null response also end in the empty result.
        /// </summary>
        protected override async Task<ScrollResult<List<AirportLookupWrapper>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                try
                {
                    PagedResponse<List<SearchAirportResponse>> data = await GetSearchAirportResponse(request, searchText, token);
                    if (data != null && data.Result != null)
                    {
                        List<AirportLookupWrapper> vms = data.Result.Select(x => new AirportLookupWrapper(x)).ToList();
                        return new ScrollResult<List<AirportLookupWrapper>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
            return ScrollResult<List<AirportLookupWrapper>>.EmptyResult();
        }

        /// <summary>
        /// Passes the current selection, the preferred-countries flag and CountryId to the dialog;
        /// the airport chosen there arrives through the SelectedAirport callback.
        /// </summary>
        protected override void Lookup()
        {
            if (CanLookup())
            {
                AirportLookupViewModel viewModel = new AirportLookupViewModel(NavigationContext, SelectedItem, ShowPreferredCountriesOnTop, CountryId);
                viewModel.SelectedAirport += SelectedItemChanged;
                VMService.DialogService.ShowInContext("Common", "AirportLookupDialog", viewModel, NavigationContext);
            }
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Returns null when cache mode is on but the cache could not be loaded, so GetItems falls
        /// back to its empty result.
        /// </summary>
        private async Task<PagedResponse<List<SearchAirportResponse>>> GetSearchAirportResponse(PagedRequest request, string searchText, CancellationToken token)
        {
            PagedResponse<List<SearchAirportResponse>> result = null;

            SearchAirportsInput inputParams = new SearchAirportsInput()
            {
                AirportSearchText = searchText
            };

            if (!string.IsNullOrWhiteSpace(CountryId))
            {
                inputParams.CountryId = CountryId;
            }

            // In cache mode the service is not searched at all; a missing or empty cache is only
            // loaded here, and the filtering happens below.
            if (UsePersistantCacheMode && (_persistentLookupCache == null || !_persistentLookupCache.Any()))
            {
                await LoadPersitentCacheAsync(token);
            }
            else if (!UsePersistantCacheMode)
            {
                result = await VMService.DataService.CrewingDataserviceAPI.SearchAirportsPaged(new CorePagedRequest<SearchAirportsInput>(request, inputParams), token);
            }

            List<SearchAirportResponse> response = null;
            if (UsePersistantCacheMode && _persistentLookupCache != null && _persistentLookupCache.Any())
            {
                // These defaults are written into the caller's request object, so the request
                // keeps page size 1000 and page 1 afterwards.
                if (request.PageSize == 0)
                {
                    request.PageSize = 1000;
                }

                if (request.PageNumber == 0)
                {
                    request.PageNumber = 1;
                }

                Regex expression = null;
                // Turns the text into a LIKE-style pattern: a trailing % is added unless the text
                // already has one, regex special characters are escaped, _ matches any single
                // character and % matches any run. The pattern is anchored at both ends. For
                // example, "lon" becomes \Alon.*\z and matches "london", while "a_c" becomes
                // \Aa.c.*\z.
                if (!string.IsNullOrWhiteSpace(searchText) && !searchText.Contains("%"))
                    searchText += "%";
                if (!string.IsNullOrWhiteSpace(searchText))
                {
                    expression = new Regex(@"\A" + new Regex(@"\.|\$|\^|\{|\[|\(|\||\)|\*|\+|\?|\\", RegexOptions.IgnoreCase)
                    .Replace(searchText, ch => @"\" + ch).Replace('_', '.').Replace("%", ".*") + @"\z"
                    , RegexOptions.IgnoreCase);
                }

                // For example, page 3 with a page size of 1000 skips 2000 matches.
                int skipCount = request.PageNumber != 1 ? (request.PageNumber - 1) * request.PageSize : 0;

                response = await Task.Run(() => {
                    // Matching runs off the UI thread. The code and the name are lowercased and
                    // tested word by word, so "heath" also finds names that contain that word
                    // later on. A set CountryId keeps only that country's airports, as the service
                    // search does.
                    List<SearchAirportResponse> filteredResult = _persistentLookupCache.Where(doc => expression != null && (string.IsNullOrWhiteSpace(CountryId) || doc.CountryId == CountryId) && (IsMatch(expression, doc.AirportCode.ToLower()) || IsMatch(expression, doc.AirportName.ToLower()))).ToList();
                    // A count already on the request is kept rather than recomputed.
                    if (request.TotalRecords.GetValueOrDefault() == 0)
                    {
                        request.TotalRecords = filteredResult.Count;
                    }
                    return filteredResult.Skip(skipCount).Take(request.PageSize).ToList().GetClone();
                });


                result = new PagedResponse<List<SearchAirportResponse>>()
                {
                    PageNumber = request.PageNumber,
                    PageSize = request.PageSize,
                    TotalRecords = request.TotalRecords.GetValueOrDefault(),
                    Result = response
                };

                // PageSize is never zero on this path because of the default above. For example,
                // 2500 records at 1000 per page gives 3 pages.
                result.TotalPages = (int)Math.Ceiling((double)result.TotalRecords / result.PageSize);
            }
            return result;
        }

        private bool IsMatch(Regex expression, string sentence)
        {
            if (string.IsNullOrWhiteSpace(sentence))
                return false;

            // The whole string matches, or, split on single spaces, any word that matches the pattern
            // counts as a match for the whole string.
            return expression.IsMatch(sentence.ToLower()) || sentence.ToLower().Split(' ').Any(word => expression.IsMatch(word));
        }

        /// <summary>
        /// A null selection is ignored, so the current SelectedItem stays as it is.
        /// </summary>
        private void SelectedItemChanged(AirportLookupWrapper selectedAirport)
        {
            if (selectedAirport != null)
            {
                SelectedItem = selectedAirport;
            }
        }

        #endregion
    }
}
