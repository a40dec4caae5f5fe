/*
 * Pages parent accounting companies into a scrolling list, using a filter passed to the
 * constructor. A fetch runs only when the filter has a vessel name or an accounting company id.
 * The current paging data is stored on the filter itself before the filter is sent to the finance
 * service. Each response row is wrapped in a ParentAccountingCompanyLookupWrapper and then in a
 * scroll item. Selection changes go out through OnSelectedItemChange.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using System;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public partial class ParentAccountingCompanyLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<ParentAccountingCompanyLookupWrapper>>
    {
        public ParentAccountingCompanyLookupPreviewViewModel(ParentAccountingCompanyRequest vesselFilter)
        {
            _vesselFilter = vesselFilter;
        }

        private ParentAccountingCompanyRequest _vesselFilter;
        public Action OnSelectedItemChange;
        public ParentAccountingCompanyRequest VesselFilter
        {
            get => _vesselFilter; set => _vesselFilter = value;
        }
        protected override async Task<ScrollResult<List<BaseScrollItem<ParentAccountingCompanyLookupWrapper>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The check uses IsNullOrEmpty, not IsNullOrWhiteSpace, so a vessel name of a single
            // space still counts as present and triggers a call. When both values are null or
            // empty, the method returns an empty result without calling the service.
            if (_vesselFilter != null && (!string.IsNullOrEmpty(_vesselFilter.VesselName)  || !string.IsNullOrEmpty(_vesselFilter.AccountingCompanyId)))
            {

                // Overwrites the paging on the caller's filter object on every call.
                _vesselFilter.PagedRequest = request;

                AddIsBusy();
                try
                {
                    var items = await VMService.DataService.SSFinanceAPI.GetParentAccountingCompany(_vesselFilter, token);
                    if (items != null && items.Result != null && items.Result.Any())
                    {
                        // Wrappers are built with false for isStartMarkingDirty. The true default
                        // of the two-argument wrapper constructor is not used here.
                        var response = new EvraTo.DataServices.Shared.PagedResponse<List<BaseScrollItem<ParentAccountingCompanyLookupWrapper>>>()
                        {
                            Result = items.Result.Select(x => new BaseScrollItem<ParentAccountingCompanyLookupWrapper>(new ParentAccountingCompanyLookupWrapper(x, NavigationContext, false))).ToList(),
                            TotalPages = items.TotalPages,
                            TotalRecords = items.TotalRecords,
                            PageSize = items.PageSize
                        };
                        // Returning from inside try still runs the finally block, so the busy
                        // marker is removed before the result reaches the caller.
                        return new ScrollResult<List<BaseScrollItem<ParentAccountingCompanyLookupWrapper>>>(response.Result, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Reached for a missing or blank filter, a cancelled call, a null response or an empty
            // page.
            return ScrollResult<List<BaseScrollItem<ParentAccountingCompanyLookupWrapper>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {

            if (OnSelectedItemChange != null)
                OnSelectedItemChange();
        }

        public override void Cleanup()
        {
            _vesselFilter = null;
            OnSelectedItemChange = null;

            base.Cleanup();
        }
    }
}
