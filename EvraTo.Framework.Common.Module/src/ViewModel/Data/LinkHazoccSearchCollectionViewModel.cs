/*
 * Loads pages of hazocc link results for the vessel named in SearchRequest and wraps each result
 * in a HazoccLinkResponseViewModel. Because AutoPage is on, the base scroll collection calls
 * GetItems for each page, so SearchRequest and LinkHazoccs must be set before loading starts. Each
 * item is made selectable only when its identifier is not already in LinkHazoccs. Each item also
 * gets the constructor's raiseChanges action as its selection callback. Cleanup drops the request
 * and the linked list before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.Common;


namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Note : dont collapse it, it might be in use
    /// </summary>
    public class LinkHazoccSearchCollectionViewModel : BaseScrollCollection<HazoccLinkResponseViewModel>
    {
        /// <summary>
        /// Action to call when the selection changes so we can let the ui know what to do (propertychange events etc)
        /// </summary>
        private Action RaiseChanges;

        /// <summary>
        /// Identifiers of hazoccs that are already linked. A result whose Identifier matches one of
        /// them is created with selection disabled, and a null list leaves every result selectable.
        /// </summary>
        private List<string> _linkHazoccs;

        public List<string> LinkHazoccs
        {
            get { return _linkHazoccs; }
            set { _linkHazoccs = value; }
        }

        /// <summary>
        /// Filter sent to the hazocc service. When it is null or its VesselId is blank, GetItems
        /// makes no call and returns an empty result.
        /// </summary>
        private HazoccLinkRequest _searchRequest;

        public HazoccLinkRequest SearchRequest
        {
            get { return _searchRequest; }
            set { _searchRequest = value; }
        }

        /// <summary>
        /// The raiseChanges action is kept and handed to every created item as OnIsSelected, so any
        /// item's selection change reaches the owner.
        /// </summary>
        public LinkHazoccSearchCollectionViewModel(INavigationContext context,Action raiseChanges )
            : base(context, false)
        {
            this.RaiseChanges = raiseChanges;
            AutoPage = true;
        }

        protected override async Task<ScrollResult<List<HazoccLinkResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<HazoccLinkResponse>> response = null;

            if (SearchRequest != null && !string.IsNullOrWhiteSpace(SearchRequest.VesselId))
            {
                // The page size is set to 500, overriding whatever size the base collection put in
                // the request.
                request.PageSize = 500;
                // A cancelled call is swallowed and leaves response null, which falls through to
                // the empty result.
                try
                {
                    response = await VMService.DataService.VesselHazoccService.GetHazOccLinkPaged(new CorePagedRequest<HazoccLinkRequest>(request, (SearchRequest)), token);
                }
                catch (OperationCanceledException)
                {
                    //expected behavior from a cancelled task
                }
                if (response != null && response.Result != null)
                {
                    // For example, with LinkHazoccs ["A"], a result with Identifier "A" gets
                    // IsHazoccSelectionEnable false and a result "B" gets true.
                    var baseScrollItemList = response.Result.Select(x => new HazoccLinkResponseViewModel(x, NavigationContext, false)
                    {
                        IsHazoccSelectionEnable = !(_linkHazoccs != null && _linkHazoccs.Any(linkId => {return x.Identifier == linkId; })),
                        OnIsSelected = RaiseChanges,
                           
                    }).ToList();
                    // The paging figures are copied from the server response, so the base
                    // collection knows how many pages remain.
                    return new ScrollResult<List<HazoccLinkResponseViewModel>>(baseScrollItemList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);

                }
                
            }
            return ScrollResult<List<HazoccLinkResponseViewModel>>.EmptyResult();

        }
        public override void Cleanup()
        {
            if (this.SearchRequest is not null)
            {
                this.SearchRequest = null;
            }
           // The linked list is cleared unconditionally, while the request is only cleared when it
           // is set.
           this.LinkHazoccs = null;
           base.Cleanup();
        }


    }
}
