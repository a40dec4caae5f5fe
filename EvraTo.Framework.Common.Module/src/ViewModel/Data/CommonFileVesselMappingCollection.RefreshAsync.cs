/*
 * Reloads the folder-to-vessel mappings for the current request into this collection. When the
 * folder applies to all vessels, it pages through every mapped vessel and converts each page.
 * Otherwise it fetches the folder's own mappings in one call. The busy state is held for the whole
 * fetch, and cancellation exceptions are swallowed. Items are replaced only when the fetch yields
 * at least one mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Module.ViewModel.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// CommonFileVesselMappingCollection class
    /// </summary>
    public partial class CommonFileVesselMappingCollection : BaseEntityCollection<ParentFolderVesselMappingResponseViewModel>
    {

        #region Delegate/events etc
        #endregion
        #region Variables
        #endregion
        #region private variables
        #endregion
        #region Constructors

        #endregion

        #region public Methods

        /// <summary>
        /// RefreshAsync
        /// </summary>
        /// <returns></returns>
        public async Task RefreshAsync(bool folderIsApplicableToAllVessel)
        {
            // The previous call's token is released before a fresh one is created for this run,
            // and the paging loop and API calls check the new token.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            // Paired with RemoveIsBusy in the finally block so the busy state is cleared even when
            // a call throws.
            AddIsBusy();
            // Staying null leaves the existing items untouched at the end.
            List<ParentFolderVesselMappingResponse> result = null;
            try
            {
                // Without a request, SourceId and source type, nothing is fetched and the current
                // items stay as they are.
                if(_request != null && !String.IsNullOrWhiteSpace(_request.SourceId) && !String.IsNullOrWhiteSpace(_request.VlkIdSourceType))
                {
                    if (folderIsApplicableToAllVessel)
                    {
                        var response = default(EvraTo.DataServices.Shared.PagedResponse<List<MarineVesselDetailResponse>>);
                        result = new List<ParentFolderVesselMappingResponse>();
                        // Null until the first successful page, which the loop treats as "keep
                        // fetching".
                        int? totalPages = null;
                        var pagedRequest = new PagedRequest { PageNumber = 1 };
                        var request = new MarineVesselDetailRequest
                        {
                            SourceId = _request.SourceId,
                            SourceTypeId = _request.VlkIdSourceType,
                            FetchOnlySelected = false,
                            PagedRequest = pagedRequest
                        };

                        // Example: a first page reporting TotalPages 3 leads to requests for pages
                        // 1, 2 and 3, then PageNumber 4 exceeds 3 and the loop stops.
                        while ((!totalPages.HasValue || pagedRequest.PageNumber <= totalPages) && !cancellationToken.IsCancellationRequested)
                        {
                            response = await VMService.DataService.SSMarineAPI.GetMappedVesselListPaged(request, cancellationToken);

                            if (response != null && response.Result != null)
                            {
                                result.AddRange(TransformToParentFolderVesselMappingResponse(response.Result.ToList()));
                                if (!totalPages.HasValue)
                                {
                                    // Totals are taken from the first page only and not refreshed
                                    // by later pages.
                                    totalPages = response.TotalPages;
                                    pagedRequest.TotalRecords = response.TotalRecords;
                                }
                            }
                            else
                            {
                                // A missing response or result sets the page count to 0, so after
                                // the increment the loop ends while keeping pages already
                                // gathered.
                                totalPages = 0;
                            }
                            // The request holds this same PagedRequest, so incrementing here moves
                            // the next call to the following page.
                            pagedRequest.PageNumber++;
                        }
                        response = null;
                        totalPages = null;
                        pagedRequest = null;
                        request = null;
                    }
                    else
                    {
                        result = await VMService.DataService.DocumentManagerAPI.GetParentFolderVesselMappings(_request, cancellationToken);
                    }
                }
            }
            catch (OperationCanceledException) 
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An OperationCanceledException lands here with whatever pages were gathered, and an
            // empty list leaves the old items in place.
            if(result != null && result.Any())
            {
                Items.Clear();
                // Each mapping is wrapped with the navigation context, and its ExternalChanges is
                // wired to RaiseCommandChanges.
                AddRange(result.Select(x => new ParentFolderVesselMappingResponseViewModel(x, NavigationContext, false) { ExternalChanges = RaiseCommandChanges }));                    
            }
        }

        #endregion
        #region Private Methods

        #endregion
    }
}
