/*
 * Loads the defects related to a component page by page into a scrolling collection.
 * RefreshCollection stores the filter request and starts a reload. Each GetItems call copies the
 * paging values into that stored request, queries the defect manager service and wraps each result
 * row in a view model. Until a request has been supplied, every page comes back empty.
 */
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ComponentRelatedDefectsCollectionViewModel : BaseScrollCollection<RelatedDefectListResponseViewModel>
    {
        #region Variables

        /// <summary>
        /// Filter supplied by RefreshCollection. It is reused, and its paging fields are
        /// overwritten, on every page load.
        /// </summary>
        private RelatedDefectListRequest _request;

        #endregion

        #region Constructor

        public ComponentRelatedDefectsCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext, false)
        {
            this.AutoPage = true;
        }

        #endregion
        protected async override Task<ScrollResult<List<RelatedDefectListResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (_request != null)
            {
                // The busy count is raised here and lowered in finally, so it stays balanced even
                // when the call is cancelled or throws.
                this.AddIsBusy();

                EvraTo.DataServices.Shared.PagedResponse<List<RelatedDefectListResponse>> response = null;

                _request.PageNumber = request.PageNumber;
                _request.PageSize = request.PageSize;
                // A null total from the paging request becomes 0.
                _request.TotalRecords = request.TotalRecords.GetValueOrDefault();

                // A cancelled load leaves response null and falls through to the empty result.
                // Other exceptions propagate after the busy count has been removed.
                try
                {
                    response = await VMService.DataService.SSDefectManagerAPI.GetRelatedDefectList(_request, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (response != null && response.Result != null)
                {

                    var data = response.Result.Select(x => new RelatedDefectListResponseViewModel(x, NavigationContext,false)).ToList();

                    // The paging metadata for the result comes from the service response, not from
                    // the request.
                    return new ScrollResult<List<RelatedDefectListResponseViewModel>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }

            return ScrollResult<List<RelatedDefectListResponseViewModel>>.EmptyResult();
        }

        public void RefreshCollection(RelatedDefectListRequest request)
        {
            // A null request is ignored, leaving the previous filter and the current contents in
            // place.
            if (request != null)
            {
                this._request = request;
                this.Refresh();
            }
        }
    }
}
