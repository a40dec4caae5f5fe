using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Module.ViewModel.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// A collection of <see cref="MarineVesselDetailResponseViewModel"/> representing a specific mapping type.
    /// </summary>
    /// <seealso cref="SpecialisedObservableCollection{MarineVesselDetailResponseViewModel}" />
    public class CommonMappedVesselCollection : SpecialisedObservableCollection<MarineVesselDetailResponseViewModel>
    {
        private string _sourceId;
        private MarineVesselMapping _sourceType;
        private System.Collections.Generic.List<MarineVesselDetailResponse> _localList;

        /// <summary>
        ///   <para>Initializes a new instance of the <see cref="CommonMappedVesselCollection" /> class.</para>
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="sourceId">The source item id.</param>
        /// <param name="sourceType">Type of the mapping.</param>
        public CommonMappedVesselCollection(INavigationContext context, string sourceId, MarineVesselMapping sourceType) : base(context)
        {
            this._sourceId = sourceId;
            this._sourceType = sourceType;
            // The list must exist before the first refresh, because Cleanup sets it to null and
            // the refresh skips collecting when it is null.
            this.InitialiseLocalList();
        }

        /// <summary>
        /// Refreshes the mapped vessels.
        /// </summary>
        public async Task RefreshMappedVesselsAsync()
        {
            // A null page count means the first page has not answered yet, so the loop runs at
            // least once.
            int? totalPages = null;
            // The same request object is reused for every call, so incrementing its page number
            // below moves the next call on one page.
            PagedRequest pageRequest = new PagedRequest() { PageNumber = 1 };
            MarineVesselDetailRequest searchRequest = this.GetMarineVesselDetailRequest(pageRequest);
            CancellationToken token = this.GetCurrentCancellationToken();

            // Earlier results are dropped so each refresh holds only the pages fetched now.
            this._localList?.Clear();
            this.Clear();

            //Add busy
            this.AddIsBusy();
            try
            {
                // Pages are fetched until the count from the first response is passed or
                // cancellation is asked for. For example, three total pages means calls for pages
                // 1, 2 and 3.
                while ((totalPages is null || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
                {
                    var result = await this.VMService.DataService.SSMarineAPI.GetMappedVesselListPaged(searchRequest, token);
                    if (result != null && result.Result != null)
                    {
                        if (this._localList != null)
                        {
                            this._localList.AddRange(result.Result.ToList());
                        }
                        // Only the first response sets the page count and total records, so later
                        // pages cannot change how far the loop goes.
                        if (!totalPages.HasValue)
                        {
                            totalPages = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                    {
                        // A missing response or result stops the loop, since any page number of 1
                        // or more is then greater than zero.
                        totalPages = 0;
                    }

                    pageRequest.PageNumber++;
                }
            }
            catch (OperationCanceledException) { } 
            finally
            {
                this.RemoveIsBusy();
            }

            // The list and collection were cleared at the start, so only this refresh's pages are
            // added.
            if (this._localList != null && this._localList.Any())
            {
                // The view models are added once after all pages arrive, so the collection does
                // not grow page by page while loading.
                this.AddRange(this._localList.Select(i => new MarineVesselDetailResponseViewModel(i, NavigationContext)));
            }
        }

        /// <summary>
        /// Gets the marine vessel detail request.
        /// </summary>
        /// <param name="pageRequest">The page request.</param>
        /// <returns></returns>
        private MarineVesselDetailRequest GetMarineVesselDetailRequest(PagedRequest pageRequest)
        {
            return new MarineVesselDetailRequest()
            {
                SourceId = this._sourceId,
                SourceTypeId = this._sourceType.GetKeyValue(),
                FetchOnlySelected = true,
                PagedRequest = pageRequest
            };
        }

        /// <summary>
        /// Initialises the local vessel list.
        /// </summary>
        private void InitialiseLocalList()
        {
            if (this._localList == null)
            {
                this._localList = new System.Collections.Generic.List<MarineVesselDetailResponse>();
            }
        }

        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this._localList != null)
            {
                this._localList.Clear();
                this._localList = null;
            }
            base.Cleanup();
        }

        public string SourceId
        {
            get { return _sourceId; }
            set
            {
                _sourceId = value;
                RaisePropertyChanged(() => SourceId);
            }
        }
    }
}
