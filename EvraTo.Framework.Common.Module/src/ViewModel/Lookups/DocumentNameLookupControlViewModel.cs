/*
 * Backs a lookup of crew document type names. GetItems fetches the matches either from the
 * persistent lookup cache, filtered locally by description, or from the crewing API, which is also
 * given the type, waiver and document filters. The whole match list is returned as a single page
 * of scroll items. Changes to the selected item are passed to the optional selection action.
 * LoadPersitentCacheAsync preloads the cache that cache mode reads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Factories;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class DocumentNameLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<CrewDocumentTypeLookup>>
    {
        public DocumentNameLookupControlViewModel(Services.INavigationContext navigationContext, System.Action<BaseScrollItem<CrewDocumentTypeLookup>> selectionAction = null)
            : base(navigationContext)
        {
            // Stored for OnSelectedItemChanged; it defaults to null when the caller omits it.
            _selectionAction = selectionAction;
        }

        #region Members

        private System.Action<BaseScrollItem<CrewDocumentTypeLookup>> _selectionAction;

        #endregion

        #region Properties

        /// <summary>
        /// Limits the names to these document types; null lists every type.
        /// </summary>
        public System.Collections.Generic.List<string> DocumentTypeIdList { get; set; }

        /// <summary>
        /// Lists only the documents that can be waived.
        /// </summary>
        public bool FetchOnlyWaiverDocs { get; set; }

        /// <summary>
        /// Limits the names to these documents; null lists every document.
        /// </summary>
        public System.Collections.Generic.List<string> DocumentIds { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Get list of items to be shown in the list
        /// </summary>
        /// <param name="request"><see cref="PagedRequest"/></param>
        /// <param name="searchText"><see cref="string"/></param>
        /// <param name="token"><see cref="CancellationToken"/></param>
        /// <returns><see cref="ScrollResult"/></returns>
        protected override async Task<ScrollResult<List<BaseScrollItem<CrewDocumentTypeLookup>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // The paging request is not forwarded; every match comes back in one call.
            var response = await GetCrewDocumentTypeLookupResponse(searchText, token);

            if (response != null)
            {
                // Reports everything as one page: for 25 matches it gives TotalPages 1 and
                // TotalRecords 25, with PageSize set to 1.
                var pagedResponse = new PagedResponse<List<CrewDocumentTypeLookup>> { Result = response, TotalPages = 1, TotalRecords = response.Count(), PageSize = 1 };

                var vms = pagedResponse.Result.Select(x => new BaseScrollItem<CrewDocumentTypeLookup>(x)).ToList();

                return new ScrollResult<List<BaseScrollItem<CrewDocumentTypeLookup>>>(vms, pagedResponse.TotalPages, pagedResponse.TotalRecords, pagedResponse.PageSize, pagedResponse.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<CrewDocumentTypeLookup>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // The action runs before the base class handles the change.
            _selectionAction(SelectedItem);
            base.OnSelectedItemChanged();
        }

        private async Task<List<CrewDocumentTypeLookup>> GetCrewDocumentTypeLookupResponse(string searchText, CancellationToken token)
        {
            List<CrewDocumentTypeLookup> response = null;
            // Only the API path passes DocumentTypeIdList, FetchOnlyWaiverDocs and DocumentIds on;
            // cache mode filters on the description alone.
            if (UsePersistantCacheMode)
            {
               
                response = await ApiLookupCache.Instance.SSCrewing.CrewDocumentType.GetAsync(token);
                // Lower-casing both sides makes this a case-insensitive substring match, so "pass"
                // matches "Passport".
                response = response.Where(doc => doc.Description.ToLower().Contains(searchText.ToLower())).ToList();
            }
            else if (!UsePersistantCacheMode)
            {
                // The server applies the search text and all three optional filters.
                response = await VMService.DataService.SSCrewingAPI.GetCrewDocumentType(new CrewDocumentTypeRequest
                {
                    SearchText = searchText,
                    CdtIds = DocumentTypeIdList,
                    FetchOnlyWaiverDocs = FetchOnlyWaiverDocs,
                    DocIds = DocumentIds
                }, token);
            }
            return response;
        }

        /// <summary>
        /// Fills the shared cache that GetCrewDocumentTypeLookupResponse reads when
        /// UsePersistantCacheMode is on.
        /// </summary>
        public static async Task LoadPersitentCacheAsync(CancellationToken token)
        {
           await ApiLookupCache.Instance.SSCrewing.CrewDocumentType.LoadAsync(token);
        }
        #endregion
    }
}
