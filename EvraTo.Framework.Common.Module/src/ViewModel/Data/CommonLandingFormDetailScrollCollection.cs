using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Landing Form Detail scroll collection
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseScrollCollection&lt;EvraTo.Framework.Common.Module.ViewModelBase.LandingFormDetailResponseViewModel&gt;" />
    public class CommonLandingFormDetailScrollCollection : BaseScrollCollection<LandingFormDetailResponseViewModel>
    {
        /// <summary>
        /// The selected item changed
        /// </summary>
        private Action _selectedItemChanged;
        /// <summary>
        /// The search request
        /// </summary>
        private LandingFormDetailRequest _searchRequest;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonLandingFormDetailScrollCollection"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="selectionChanged">The selection changed.</param>
        public CommonLandingFormDetailScrollCollection(INavigationContext context, Action selectionChanged) : base(context, false)
        {
            this.AutoPage = true;
            this._selectedItemChanged = selectionChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonLandingFormDetailScrollCollection"/> class.
        /// </summary>
        public CommonLandingFormDetailScrollCollection() : base(Services.Default.NavigationContext.DesignContext(), false)
        {
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The cancellation token.</param>
        /// <returns>
        /// Items or empty.
        /// </returns>
        protected override async Task<ScrollResult<System.Collections.Generic.List<LandingFormDetailResponseViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            //Add busy
            this.AddIsBusy();

            EvraTo.DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.LandingForm.LandingFormDetailResponse>> result = null;
            try
            {
                // With no search request, or one without a vessel id, the service is never called
                // and the result stays null, so an empty page is returned.
                if (_searchRequest != null && !string.IsNullOrWhiteSpace(_searchRequest.VesselId))
                {
                    // The shared paged request is copied through JSON into the typed request, so
                    // the paging fields carry over by name; fields with no matching name are
                    // dropped.
                    var pageRequest = Newtonsoft.Json.JsonConvert.DeserializeObject<CorePagedRequest<LandingFormDetailRequest>>(Newtonsoft.Json.JsonConvert.SerializeObject(request));
                    pageRequest.RequestEntity = this._searchRequest;
                    // Cancelling through the token is swallowed below, leaving the result null, so
                    // a cancelled load also ends as an empty page.
                    result = await VMService.DataService.VesselPMSService.GetLandingFormPreviewPaged(pageRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Busy is removed in finally so each AddIsBusy is paired with exactly one removal,
                // even on a cancel or a failing call.
                this.RemoveIsBusy();
            }

            // A missing response or a null result list both map to the empty result rather than an
            // error.
            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new LandingFormDetailResponseViewModel(x, NavigationContext, false)).ToList();
                return new ScrollResult<System.Collections.Generic.List<LandingFormDetailResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<System.Collections.Generic.List<LandingFormDetailResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Called when [selected item changed].
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // The callback is null for the design-time instance and after Cleanup, so it is
            // checked before each call.
            if (this._selectedItemChanged != null)
            {
                this._selectedItemChanged();
            }
        }

        /// <summary>
        /// Sets the search the next loads send; the caller refreshes to load with it.
        /// </summary>
        /// <param name="searchRequest">The search request.</param>
        public void SetSearchRequest(LandingFormDetailRequest searchRequest)
        {
            this._searchRequest = searchRequest;
        }

        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the callback stops a late selection change from reaching the owner after
            // cleanup.
            this._searchRequest = null;

            this._selectedItemChanged = null;

            base.Cleanup();
        }
    }
}
