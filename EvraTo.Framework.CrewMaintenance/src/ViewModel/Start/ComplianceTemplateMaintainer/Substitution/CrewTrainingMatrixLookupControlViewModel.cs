/*
 * Lookup control view model that searches crew training matrix templates in memory. The first
 * search loads every template from the crew compliance API into a static cache shared by all
 * instances. Later searches filter that cache with a SQL LIKE-style pattern turned into a regular
 * expression, and the matches come back as one page of wrapped items. CleanupPersitentCache
 * empties the cache so the next search loads it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper.Generated;
using CommonServiceLocator;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ComplianceTemplateMaintainer.Substitution
{
    public class CrewTrainingMatrixLookupControlViewModel : BaseLookupViewModel<CrewTrainingMatrixTemplateDetailsResponseViewModel>
    {
        #region properties
        /// <summary>
        /// Static, so the cache outlives any one lookup and is shared by all of them; null means it
        /// has not been loaded.
        /// </summary>
        private static List<CrewTrainingMatrixTemplateDetailsResponse> _persistentLookupCache;
        private bool _isFetchAllData = false;
        /// <summary>
        /// When true, a blank search matches every cached template. When false, a blank search
        /// builds no expression and matches none.
        /// </summary>
        public bool IsFetchAllData
        {
            get { return _isFetchAllData; }
            set { Set(() => IsFetchAllData, ref _isFetchAllData, value); }
        }

        /// <summary>
        /// True only when the cache is loaded and holds at least one item.
        /// </summary>
        public static bool IsDataInCache
        {
            get
            {
                return _persistentLookupCache != null && _persistentLookupCache.Any();
            }
        }
        #endregion

        #region constructor
        public CrewTrainingMatrixLookupControlViewModel(INavigationContext navigationContext, Action<CrewTrainingMatrixTemplateDetailsResponseViewModel> selectionAction = null)
           : base(navigationContext, selectionAction, false)
        {
            AutoPage = true;
        }
        #endregion

        #region methods
        protected async override Task<ScrollResult<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, CancellationToken token)
        {
            // With a blank search and nothing cached yet, no load happens and an empty result is
            // returned. A cancelled load also falls through to the empty result.
            if (!string.IsNullOrWhiteSpace(searchText) || (_persistentLookupCache != null && _persistentLookupCache.Any()))
            {
                try
                {
                    var data = await GetCrewTrainingMatrixTemplateDetailsAsync(request, searchText, token);
                    if (data != null && data.Result != null)
                    {
                        return new ScrollResult<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                {

                }
            }
            return ScrollResult<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>>.EmptyResult();
        }

        Boolean IsMatch(Regex expression, string sentence)
        {
            if (string.IsNullOrWhiteSpace(sentence))
            {
                return false;
            }

            // Matches the whole description, then word by word, so a pattern anchored at the start
            // can match any word in the description. For example, "fire%" matches "basic fire safety".
            return expression.IsMatch(sentence.ToLower()) || sentence.ToLower().Split(' ').Any(word => expression.IsMatch(word));
        }

        /// <summary>
        /// Does nothing once the cache is non-null, even if it holds an empty list, until
        /// CleanupPersitentCache resets it. With isFetchAllData the passed request is replaced by
        /// one whose description is %%.
        /// </summary>
        public static async Task LoadPersitentCacheAsync(CrewTrainingMatrixTemplateRequest templateRequest, CancellationToken token, bool isFetchAllData = false)
        {
            if(_persistentLookupCache != null)
            {
                return;
            }

            if (isFetchAllData)
            {
                templateRequest = new CrewTrainingMatrixTemplateRequest()
                {
                    TemplateDesc = "%%"
                };
            }
            List<CrewTrainingMatrixTemplateDetailsResponse> response = null;
            IViewModelService vmService = ServiceLocator.Current.GetInstance<IViewModelService>();

            try
            {
                response = await vmService.DataService.CrewComplianceAPI.GetCrewTrainingMatrixTemplateDetails(templateRequest, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Assigned in finally, so a cancelled or failed call leaves the cache null and the
                // next search tries again.
                _persistentLookupCache = response;
            }
        }
        async Task<PagedResponse<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>>> GetCrewTrainingMatrixTemplateDetailsAsync(EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, CancellationToken token)
        {
            PagedResponse<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>> result = null;

            CrewTrainingMatrixTemplateRequest templateRequest = new CrewTrainingMatrixTemplateRequest
            {
                TemplateDesc = searchText
            };

            // Always asks for all data, so the cache holds the full list whatever the search text.
            await LoadPersitentCacheAsync(templateRequest, token, true);

            if(_persistentLookupCache != null && _persistentLookupCache.Any())
            {
                Regex expression = null;
                // A search without % becomes a prefix search: "fire" turns into "fire%".
                if (!string.IsNullOrWhiteSpace(searchText) && !searchText.Contains("%"))
                {
                    searchText += '%';
                }

                if (string.IsNullOrWhiteSpace(searchText) && IsFetchAllData)
                {
                    searchText = "%%";
                }

                if (!string.IsNullOrWhiteSpace(searchText))
                {
                    // Regex metacharacters are escaped first, then _ becomes any single character
                    // and % any run of characters; the anchors force a whole-string match. For
                    // example, "a.b_" becomes "a.b_%" and then \Aa\.b..*\z.
                    expression = new Regex(@"\A" + new Regex(@"\.|\$|\^|\{|\[|\(|\||\)|\*|\+|\?|\\", RegexOptions.IgnoreCase).Replace(searchText, ch => @"\" + ch).Replace('_', '.').Replace("%", ".*") + @"\z", RegexOptions.IgnoreCase);
                }

                var response = await Task.Run(() =>
                {
                    // With no expression, as for a blank search without IsFetchAllData, nothing
                    // matches.
                    var items = _persistentLookupCache.Where(item => expression != null && item.TemplateDesc != null && IsMatch(expression, item.TemplateDesc.ToLower())).ToList();

                    // The request's total is filled in only when it is unset or zero.
                    if (request.TotalRecords.GetValueOrDefault() == 0)
                    {
                        request.TotalRecords = items.Count;
                    }

                    // The wrappers are built from the result of GetClone rather than directly from
                    // the cached list.
                    var clonedResponse = items.ToList().GetClone();
                    return clonedResponse;
                });

                PagedResponse<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>> data = new PagedResponse<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>>();
                data.Result = response.Select(x => new CrewTrainingMatrixTemplateDetailsResponseViewModel(x, NavigationContext)).ToList();
                // All matches are returned as one page whose size equals the match count.
                data.TotalPages = 1;
                data.TotalRecords = response.Count();
                data.PageSize = response.Count();
                result = data;

            }

            return result;
        }

        /// <summary>
        /// Clears and drops the shared cache, so the next search in any instance loads it from the
        /// API again.
        /// </summary>
        public static void CleanupPersitentCache()
        {
            if (_persistentLookupCache != null)
            {
                _persistentLookupCache.Clear();
                _persistentLookupCache = null;
            }
        }
        #endregion
    }
}
