using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper.Generated;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Substitution
{
    public class NewCrewTrainingMatrixLookupControlViewModel : BaseLookupViewModel<CrewTrainingMatrixTemplateDetailsResponseViewModel>
    {
        /// <summary>
        /// Static, so one cached list is shared by every instance of this lookup until
        /// CleanupPersitentCache is called.
        /// </summary>
        private static List<CrewTrainingMatrixTemplateDetailsResponse> _persistentLookupCache;
        private bool _isFetchAllData = false;

        public bool IsFetchAllData
        {
            get => _isFetchAllData;
            set
            {
                Set(() => IsFetchAllData, ref _isFetchAllData, value);
            }
        }
        /// <summary>
        /// Checks if lookup cache persists
        /// </summary>
        public static bool IsDataInCache { get { return _persistentLookupCache != null && _persistentLookupCache.Any(); } }

        public NewCrewTrainingMatrixLookupControlViewModel(INavigationContext navigationContext, Action<CrewTrainingMatrixTemplateDetailsResponseViewModel> selectionAction) : base(navigationContext, selectionAction, false)
        {
            AutoPage = true;
        }
        protected override async Task<ScrollResult<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>>> GetItems(PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            //until the code search is empty we can't fetch data.
            if (!string.IsNullOrWhiteSpace(searchText) || (_persistentLookupCache != null && _persistentLookupCache.Any()))
            {
                try
                {
                    //finally the view model result received.
                    var data = await GetCrewTrainingMatrixTemplateDetailsAsync(request, searchText, token);
                    if (data != null && data.Result != null)
                    {
                        // Results come back as a single page holding all matches, because
                        // filtering is done locally over the cache.
                        return new ScrollResult<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
            return ScrollResult<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// when the new keystrokes are provide then new keystrokes are converted into regex pattern for check the word is an exist or not in the persistent cache . 
        /// </summary>
        /// <param name="expression">New keystrokes</param>
        /// <param name="sentence">new word need to check with new keystrokes</param>
        /// <returns>if word is match with keystroks then return true else return false</returns>
        private bool IsMatch(Regex expression, string sentence)
        {
            if (string.IsNullOrWhiteSpace(sentence))
            {
                return false;
            }
            // Matches when the whole text or any space-separated word fits the pattern; with "\A...\z" anchors, the
            // search "ab" becomes "ab.*" and matches the word "abc" in "x abc" but not the word
            // "cab".
            return expression.IsMatch(sentence.ToLower()) || sentence.ToLower().Split(' ').Any(word => expression.IsMatch(word));
        }
        public static async Task LoadPersitentCacheAsync(CrewTrainingMatrixTemplateRequest templateRequest, System.Threading.CancellationToken token, bool isFetchAllData = false)
        {
            // Once set, even to an empty list, the cache is never reloaded until
            // CleanupPersitentCache runs; a later request with different criteria is ignored.
            if (_persistentLookupCache != null)
            {
                return;
            }

            if (isFetchAllData)
            {
                templateRequest = new CrewTrainingMatrixTemplateRequest();
                // "%%" is sent as the description, so the request is not narrowed by the caller's
                // search text.
                templateRequest.TemplateDesc = "%%";
            }

            List<CrewTrainingMatrixTemplateDetailsResponse> response = null;
            var vmService = CommonServiceLocator.ServiceLocator.Current.GetInstance<IViewModelService>();

            try
            {
                //API called to get data for persistent cache
                response = await vmService.DataService.ComplianceAPI.GetTemplatesByIds(templateRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                //sets the response to persistent cache.
                _persistentLookupCache = response;
            }
        }

        private async Task<PagedResponse<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>>> GetCrewTrainingMatrixTemplateDetailsAsync(PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            PagedResponse<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>> result = null;
            // This first search text shapes the one API request that fills the cache; later
            // searches only filter locally.
            CrewTrainingMatrixTemplateRequest templateRequest = new CrewTrainingMatrixTemplateRequest { TemplateDesc = searchText };

            await LoadPersitentCacheAsync(templateRequest, token);

            //at least one character in code search(custom code or standard code) then only filter the records otherwise fetch all data.
            if (_persistentLookupCache != null && _persistentLookupCache.Any())
            {
                Regex expression = null;
                // A trailing "%" turns plain text into a prefix match; text already holding "%" is
                // used as typed.
                if (!string.IsNullOrWhiteSpace(searchText) && !searchText.Contains("%"))
                {
                    searchText += "%";
                }

                // An empty search only lists everything when IsFetchAllData is set; otherwise
                // expression stays null and nothing matches.
                if (string.IsNullOrWhiteSpace(searchText) && IsFetchAllData)
                {
                    searchText = "%%";
                }
                if (!string.IsNullOrWhiteSpace(searchText))
                {
                    //escapes the regex characters of the search text, then '_' matches any single character and '%' matches any sequence of characters
                    expression = new Regex(@"\A" + new Regex(@"\.|\$|\^|\{|\[|\(|\||\)|\*|\+|\?|\\", RegexOptions.IgnoreCase).Replace(searchText, ch => @"\" + ch).Replace('_', '.').Replace("%", ".*") + @"\z", RegexOptions.IgnoreCase);
                }
                var response = await Task.Run(() =>
                {
                    //filter the records with previously created regex expression and covert responce result to clone of persistent cache
                    var matches = _persistentLookupCache.Where(item => expression != null && item.TemplateDesc != null && IsMatch(expression, item.TemplateDesc.ToLower())).ToList();
                    // The total is set only on the first page request, when no earlier count is
                    // known.
                    if (request.TotalRecords.GetValueOrDefault() == 0)
                    {
                        request.TotalRecords = matches.Count;
                    }
                    // Clones are returned so the view models never hold the cached objects
                    // themselves.
                    return matches.ToList().GetClone<List<CrewTrainingMatrixTemplateDetailsResponse>>();
                });

                var data = new PagedResponse<List<CrewTrainingMatrixTemplateDetailsResponseViewModel>>();
                //convert all responce to view model clones
                data.Result = response.Select(x => new CrewTrainingMatrixTemplateDetailsResponseViewModel(x, NavigationContext, false)).ToList();
                data.TotalPages = 1;
                // Page size equals the match count, so every match fits on the one page.
                data.TotalRecords = response.Count();
                data.PageSize = response.Count();
                result = data;
            }
            return result;
        }
        /// <summary>
        /// Check if cache is not null then clear values and set to null
        /// </summary>
        public static void CleanupPersitentCache()
        {
            if (_persistentLookupCache != null)
            {
                _persistentLookupCache.Clear();
                _persistentLookupCache = null;
            }
        }
    }
}
