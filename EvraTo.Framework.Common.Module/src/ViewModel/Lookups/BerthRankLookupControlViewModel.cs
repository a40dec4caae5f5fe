/*
 * Provides a berth rank lookup that searches in memory. The first query loads all berth summary
 * details for the vessel into a cache held by the instance, and later queries filter that cache by
 * a pattern built from the search text. In that pattern, % stands for any run of characters and _
 * for one character. A trailing % is added when the text has none. Rank or rank description
 * matches either as a whole or word by word, and the matches come back as one page of view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class BerthRankLookupControlViewModel : BaseLookupViewModel<BerthSummaryDetailViewModel>
    {
        /// <summary>
        /// Read-only from outside; GetItems returns nothing unless this holds non-blank text.
        /// </summary>
        private string _vesselId;
        public string VesselId => _vesselId;

        /// <summary>
        /// Null means not loaded; LoadPersitentCacheAsync skips the service call while this is
        /// non-null.
        /// </summary>
        private List<BerthSummaryDetail> _persistentLookupCache = null;
        public BerthRankLookupControlViewModel(INavigationContext navigationContext, Action<BerthSummaryDetailViewModel> selectionAction) : base(navigationContext, selectionAction, false)
        {
            AllowLookup = false;
            RestrictedSearchCharacterCount = 0;
        }

        protected override async Task<ScrollResult<List<BerthSummaryDetailViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // A non-blank search text and a non-blank vessel id are both required. Otherwise, and
            // also when the load is cancelled or yields no data, an empty result is returned.
            if (!string.IsNullOrWhiteSpace(searchText) && !string.IsNullOrWhiteSpace(VesselId))
            {
                try
                {
                    var data = await GetBerthSummaryDetails(request, searchText, token);
                    if (data != null && data.Result != null)
                    {
                        return new ScrollResult<List<BerthSummaryDetailViewModel>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                }
                catch (OperationCanceledException o)
                {

                }
            }
           return ScrollResult<List<BerthSummaryDetailViewModel>>.EmptyResult();
        }


        private async Task<PagedResponse<List<BerthSummaryDetailViewModel>>> GetBerthSummaryDetails(PagedRequest request, string searchText, CancellationToken token)
        {
            PagedResponse<List<BerthSummaryDetailViewModel>> result = null;
            await LoadPersitentCacheAsync(VesselId, token);

            if (this._persistentLookupCache != null && this._persistentLookupCache.Any())
            {
                Regex expression = null;
                // Text without any wildcard becomes a prefix search, so "ch" turns into "ch%".
                if (!string.IsNullOrWhiteSpace(searchText) && !searchText.Contains("%"))
                {
                    searchText += "%";
                }
                if (!string.IsNullOrWhiteSpace(searchText))
                {
                    // Regex metacharacters in the text are escaped first, then _ becomes . and %
                    // becomes .*, anchored at both ends with \A and \z. For example, "2_d" gains a
                    // trailing % and becomes \A2.d.*\z, which matches "2nd officer" as a whole. It
                    // matches "a 2nd officer" only through the per-word check on "2nd".
                    expression = new Regex("\\A" + new Regex(@"\.|\$|\^|\{|\[|\(|\||\)|\*|\+|\?|\\", RegexOptions.IgnoreCase).Replace(searchText, (ch => @"\" + ch)).Replace('_', '.').Replace("%", ".*") + "\\z", RegexOptions.IgnoreCase);
                }
                var skipCount = request.PageNumber != 1 ? (request.PageNumber - 1) * request.PageSize : 0;
                var response = await Task.Run(() =>
                {
                    //start- returning the results which are just matching the search string pattern.
                    var queriedDetails = this._persistentLookupCache.Where(item => (expression != null
                                                                                && ((item.Rank != null && IsMatch(expression, item.Rank.ToLower())) || (item.RankDescription != null && IsMatch(expression, item.RankDescription.ToLower())))
                                                                                )).ToList();

                    // The request's total is filled in only while it is unset or zero, so a count
                    // stored earlier on the same request is kept.
                    if (request.TotalRecords.GetValueOrDefault() == 0)
                    {
                        request.TotalRecords = queriedDetails.Count;
                    }

                    // end- returning the results which are just matching the search string pattern.

                    return queriedDetails.ToList().GetClone(); ;
                });

                var data = new PagedResponse<List<BerthSummaryDetailViewModel>>();
                data.Result = response.Select(x => new BerthSummaryDetailViewModel(x, NavigationContext, false)).ToList();
                // All matches are returned as a single page, so page size and total records both
                // equal the match count; for example, 7 matches give one page of 7.
                data.TotalPages = 1;
                data.TotalRecords = response.Count();
                data.PageSize = response.Count();

                result = data;
            }
            return result;

        }

        private bool IsMatch(Regex expression, string sentence)
        {
            // Blank or null text never matches.
            if (string.IsNullOrWhiteSpace(sentence))
            {
                return false;
            }
            // Matching is on the whole text or per space-separated word, so "CH" finds "Second Chief" through "Chief".
            return expression.IsMatch(sentence.ToLower()) || sentence.ToLower().Split(' ').Any(word => expression.IsMatch(word));
        }

        /// <summary>
        /// Loads at most once per instance, so only the vessel id of the first load that returns a
        /// list is used. The assignment sits in finally, so a cancelled call stores null and the
        /// next search tries again.
        /// </summary>
        public async Task LoadPersitentCacheAsync(string vesselId, CancellationToken token)
        {
            if (this._persistentLookupCache != null)
            {
                return;
            }
            var vmService = ServiceLocator.Current.GetInstance<IViewModelService>();
            List<BerthSummaryDetail> response = null;
            try
            {
                response = await vmService.DataService.CrewingDataserviceAPI.GetBerthSummaryDetails(vesselId, null, token);
            }
            catch (OperationCanceledException ex)
            {

            }
            finally
            {
                this._persistentLookupCache = response;
            }
        }

        /// <summary>
        /// Clears the cache list.
        /// </summary>
        private void ClearPersistentLookupCache()
        {
            if (this._persistentLookupCache != null)
            {
                this._persistentLookupCache.Clear();
                this._persistentLookupCache = null;
            }
        }

    }
}
