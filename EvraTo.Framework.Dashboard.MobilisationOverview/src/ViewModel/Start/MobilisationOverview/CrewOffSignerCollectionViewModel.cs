/*
 * Loads off-signer detail rows page by page for a scrolling collection and wraps each response in
 * a row view model. The base collection calls GetItems with a paged request. GetItems combines
 * that request with SearchRequest, calls the crewing data service, and shows the busy indicator
 * while the call runs. Cleanup clears SearchRequest before the base cleanup runs.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview
{
    public class CrewOffSignerCollectionViewModel : BaseScrollCollection<CrewMOOffSignerDetailResponseViewModel>
    {
        CrewMOOffSignerDetailRequest _searchRequest;
        /// <summary>
        /// Filter criteria sent with every page request. Set raises a change notification when the
        /// value changes.
        /// </summary>
        public CrewMOOffSignerDetailRequest SearchRequest
        {
            get
            {
                return _searchRequest;
            }
            set
            {
                Set(() => SearchRequest, ref _searchRequest, value);
            }

        }      

        public CrewOffSignerCollectionViewModel() : base(false) { }

        public CrewOffSignerCollectionViewModel(INavigationContext navigationContext)
           : base(navigationContext, false)
        {
            // Only this constructor turns on AutoPage. The parameterless one leaves the base
            // setting unchanged.
            this.AutoPage = true;                   
        }

        protected override async Task<ScrollResult<List<CrewMOOffSignerDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Overrides whatever page size the caller asked for, so each call requests up to 1000
            // rows.
            request.PageSize = 1000;
            PagedResponse<List<CrewMOOffSignerDetailResponse>> result = null;
            AddIsBusy();
            try
            {                
                var MOOffSeignerRequest = new CorePagedRequest<CrewMOOffSignerDetailRequest>(request, SearchRequest);
                result = await VMService.DataService.CrewingDataserviceAPI.GetMOOffsignerDetailsByPoolId(MOOffSeignerRequest, token);                                
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Sits in finally so every AddIsBusy is matched, even when the call throws.
                RemoveIsBusy();
            }
            // A null response, a null list or an empty list all end in EmptyResult. This includes
            // a cancelled call, which leaves result null.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var _OffSignerList = new List<CrewMOOffSignerDetailResponseViewModel>();
                _OffSignerList.AddRange(result.Result.Select(x => new CrewMOOffSignerDetailResponseViewModel(x , NavigationContext)));              

                // Paging totals come straight from the service response, not from the local list
                // count.
                return new ScrollResult<List<CrewMOOffSignerDetailResponseViewModel>>(_OffSignerList, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<CrewMOOffSignerDetailResponseViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            if (this.SearchRequest != null)
            {
                this.SearchRequest = null;
            }
            base.Cleanup();
        }

    }
}
