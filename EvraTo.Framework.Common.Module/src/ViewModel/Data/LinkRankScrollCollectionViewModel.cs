/*
 * Loads pages of crew ranks that match RankFilter and marks the ranks listed in LinkedRanks as
 * selected. In add mode, those linked ranks are also made unselectable. Every item gets the
 * constructor's raiseChanges action as RaiseSelectionChange, so item selections reach the owner.
 * Because AutoPage is on, the base scroll collection calls GetItems for each page. Cleanup clears
 * the filter, the linked list and the action before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;


namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Note : dont collapse it, it might be in use
    /// </summary>
    public class LinkRankScrollCollectionViewModel : BaseScrollCollection<SearchCrewRankResponseViewModel>
    {
        /// <summary>
        /// Action to call when the selection changes so we can let the ui know what to do (propertychange events etc)
        /// </summary>
        private Action RaiseChanges;


        /// <summary>
        /// Rank ids that are already linked. A loaded rank whose RankId matches one of them is
        /// preselected.
        /// </summary>
        private List<string> _linkedRanks;

        public List<string> LinkedRanks
        {
            get { return _linkedRanks; }
            set { _linkedRanks = value; }
        }


        /// <summary>
        /// Filter sent with every page request; it must be set before paging starts.
        /// </summary>
        private SearchCrewRankRequest _rankFilter;

        public SearchCrewRankRequest RankFilter
        {
            get { return _rankFilter; }
            set { _rankFilter = value; }
        }

        /// <summary>
        /// When true, already-linked ranks are made unselectable as well as preselected.
        /// </summary>
        private bool _isAddMode;

        public bool IsAddMode
        {
            get { return _isAddMode; }
        }

        public LinkRankScrollCollectionViewModel(INavigationContext context, Action raiseChanges)
            : base(context, false)
        {
            this.RaiseChanges = raiseChanges;
             AutoPage = true;
           
        }


        protected override async Task<ScrollResult<List<SearchCrewRankResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The service is given a token from CreateCurrentCancelationToken rather than the
            // token argument.
            var cancelToken = CreateCurrentCancelationToken();

            PagedResponse <List<SearchCrewRankResponse>> data = await VMService.DataService.CrewingDataserviceAPI.SearchCrewRankPaged( new CorePagedRequest<SearchCrewRankRequest>(request, RankFilter), cancelToken).ConfigureAwait(true);

            if (data.Result != null)
            {
                List<SearchCrewRankResponseViewModel> vms = data.Result.Select(x => new SearchCrewRankResponseViewModel(x, this.NavigationContext, false) { RaiseSelectionChange = RaiseChanges }).ToList();

                // For example, with LinkedRanks ["R1"] and R1 on this page, R1 gets IsSelected
                // true and, in add mode, IsSelectionEnable false. Linked ranks on later pages are
                // marked when those pages load.
                if (vms != null && vms.Any() && this._linkedRanks != null && this._linkedRanks.Any())
                {
                    foreach (string id in this._linkedRanks)
                    {
                        if (vms.Any(x => x.RankId == id))
                        {
                            SearchCrewRankResponseViewModel item = vms.Where(x => x.RankId == id).FirstOrDefault();
                            if (this._isAddMode)
                            {
                                item.IsSelectionEnable = false;
                            }
                            // Only the first item with a matching RankId is marked.
                            item.IsSelected = true;
                        }
                    }
                }
                // The paging figures come from the server response, so the base collection can
                // tell when the last page has been read.
                return new ScrollResult<List<SearchCrewRankResponseViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);

            }
            return ScrollResult<List<SearchCrewRankResponseViewModel>>.EmptyResult();

        }

        public override void Cleanup()
        {
            if (this.RankFilter is not null)
            {
                this.RankFilter = null;
            }
            this.LinkedRanks = null;
            // The action is dropped so items created earlier no longer reach the owner through
            // this collection.
            this.RaiseChanges = null;
           base.Cleanup();
        }
    }
}
