/*
 * Provides paged lookup of inspection reference questions. For each page the base lookup asks for,
 * GetItems builds a request from the search text and the stored vessel type id and calls the
 * vessel service. It wraps each returned question in a scroll item and passes along the server's
 * paging figures. Lookup is allowed, and the first result is not selected by default.
 */
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;

using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class InspectionQuestionLookupViewModel : BaseLookupViewModel<BaseScrollItem<InspectionReferenceQuestionResponseViewModel>>
    {
        /// <summary>
        /// Read on every GetItems call, so a change through VesselTypeId affects later fetches but
        /// not rows already loaded.
        /// </summary>
        private string _vesselTypeId;
        public InspectionQuestionLookupViewModel(INavigationContext context, Action<BaseScrollItem<InspectionReferenceQuestionResponseViewModel>> selectionAction, string vesselTypeId) : base(context, selectionAction, false)
        {
            AllowLookup = true;
            _vesselTypeId = vesselTypeId;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<InspectionReferenceQuestionResponseViewModel>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            var searchRequest = new InspectionReferenceQuestionRequest()
            {
                InspectionReferenceNumber = !string.IsNullOrEmpty(searchText) ? searchText : "",
                VesselTypeId = _vesselTypeId
            };

            PagedResponse<List<InspectionReferenceQuestionResponse>> response = null;

            AddIsBusy();

            try
            {
                var corePagedRequest = new CorePagedRequest<InspectionReferenceQuestionRequest>(request, searchRequest);
                response = await VMService.DataService.VesselServiceCoreAPI.SearchInspectionQuestionDetail(corePagedRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // This sits in a finally block. The busy count is released after a cancellation,
                // and also if the call throws any other exception.
                RemoveIsBusy();
            }

            // A cancelled call leaves the response null, and a null response or null Result yields
            // an empty result.
            if (response != null && response.Result != null)
            {
                var baseScrollItemList = response.Result
                                   .Select(x => new BaseScrollItem<InspectionReferenceQuestionResponseViewModel>(new InspectionReferenceQuestionResponseViewModel(x, NavigationContext, false)))
                                   .ToList();

                // Total pages, total records, page size and page number come from the server's
                // response.
                return new ScrollResult<List<BaseScrollItem<InspectionReferenceQuestionResponseViewModel>>>(baseScrollItemList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<InspectionReferenceQuestionResponseViewModel>>>.EmptyResult();
        }

        public string VesselTypeId
        {
            get { return _vesselTypeId; }
            set
            {
                // Raises the change notification on every assignment, even when the value is
                // unchanged.
                _vesselTypeId = value;
                RaisePropertyChanged(() => VesselTypeId);
            }
        }
    }
}
