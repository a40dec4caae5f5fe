/*
 * Pages marine projects into a scrolling list, using a search request supplied from outside
 * through the ProjectLookupSearchRequest property. Each fetch writes the page size and page number
 * from the scroll paging into that same request object before sending it. The object therefore
 * always carries the page of the latest fetch. Results become project view models built with a
 * false flag, and selection changes go out through OnSelectedItemChange.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class MarineProjectLookupPreviewViewModel : BaseScrollCollection<ProjectLookupSearchResponseViewModel>
    {

        #region Public Properties

        public Action OnSelectedItemChange;

        private ProjectLookupSearchRequest _projectLookupSearchRequest;
        public ProjectLookupSearchRequest ProjectLookupSearchRequest
        {
            get { return _projectLookupSearchRequest; }
            set { _projectLookupSearchRequest = value; }
        }
        #endregion Public Properties

        #region Methods

        protected override async Task<ScrollResult<List<ProjectLookupSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            EvraTo.DataServices.Shared.PagedResponse<List<ProjectLookupSearchResponse>> data = null;
            try
            {
                // With no request set, nothing is sent and the method returns an empty result.
                if (ProjectLookupSearchRequest != null)
                {
                    // These writes change the object the caller assigned, through the shared
                    // reference. A caller reading it after scrolling sees the last page requested.
                    ProjectLookupSearchRequest.PageSize = request.PageSize;
                    ProjectLookupSearchRequest.PageNumber = request.PageNumber;
                    // No busy marker is set around this call. A cancellation is swallowed below
                    // and leaves data null.
                    data = await VMService.DataService.VesselServiceCoreAPI.GetProjectLookupSearch(ProjectLookupSearchRequest, token);

                }
            }
            catch (OperationCanceledException)
            { }

            // An empty page is treated the same as no response: it yields EmptyResult rather than
            // a zero-item ScrollResult.
            if (data != null && data.Result != null && data.Result.Any())
            {
                var result = data.Result.Select(x => new ProjectLookupSearchResponseViewModel(x, NavigationContext, false)).ToList();

                return new ScrollResult<List<ProjectLookupSearchResponseViewModel>>(result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<ProjectLookupSearchResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
                OnSelectedItemChange();
        }

        #endregion Methods

        #region ICleanable

        public override void Cleanup()
        {
            OnSelectedItemChange = null;
           
            if (_projectLookupSearchRequest != null)
            {
                // With the request dropped, a later fetch returns an empty result until a new
                // request is assigned.
                _projectLookupSearchRequest = null;
            }
            
            base.Cleanup();
        }

        #endregion ICleanable
    }
}
