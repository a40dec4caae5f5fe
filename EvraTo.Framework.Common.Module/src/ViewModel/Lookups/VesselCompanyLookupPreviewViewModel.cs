/*
 * Loads pages of vessel company search results for a scrolling preview list, using criteria that a
 * caller places in SearchRequest before loading. Each page request from BaseScrollCollection is
 * combined with those criteria and sent to the accounts service. Each reply becomes a scroll
 * result of wrapped view models. Selection changes are forwarded to the OnSelectedItemChange
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class VesselCompanyLookupPreviewViewModel : BaseScrollCollection<VesselCompanySearchResponseViewModel>
    {
        private VesselCompanySearchRequest _searchRequest;
        /// <summary>
        /// Set by the caller before items are requested; GetItems reads the field as it stands at
        /// that moment.
        /// </summary>
        public VesselCompanySearchRequest SearchRequest { get { return _searchRequest; } set { _searchRequest = value; } }

        /// <summary>
        /// Public field, invoked with no arguments whenever the base reports a selection change.
        /// Null means no notification.
        /// </summary>
        public Action OnSelectedItemChange;

        protected override async Task<ScrollResult<List<VesselCompanySearchResponseViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            // Needs a request with a non-blank company name or company id. For example, a request
            // with only whitespace in both returns an empty result without a service call.
            if (_searchRequest != null && (!string.IsNullOrWhiteSpace(_searchRequest.VesselCompanyName) || !string.IsNullOrWhiteSpace(_searchRequest.CompanyCoyId)))
            {
                PagedResponse<List<VesselCompanySearchResponse>> data = null;

                AddIsBusy();
                try
                {
                    // The page request from the base is wrapped together with the stored criteria.
                    data = await VMService.DataService.AccountsServiceCoreAPI.SearchVesselCompaniesPaged
                        (new CorePagedRequest<VesselCompanySearchRequest>(request, _searchRequest), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                
                // A cancelled call leaves data null, so the empty result below is returned.
                if (data != null && data.Result!=null)
                 {
                        return new ScrollResult<List<VesselCompanySearchResponseViewModel>>(data.Result.Select(x => 
                                        new VesselCompanySearchResponseViewModel(x, NavigationContext)).ToList(),
                                            data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }

            return ScrollResult<List<VesselCompanySearchResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }
        public override void Cleanup()
        {
            // The criteria and the callback are dropped before base.Cleanup runs.
            SearchRequest = null;

            OnSelectedItemChange = null;

            base.Cleanup();
        }
    }
}
