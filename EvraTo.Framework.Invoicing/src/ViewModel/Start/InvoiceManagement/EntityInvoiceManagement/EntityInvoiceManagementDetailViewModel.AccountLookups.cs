/*
 * Account-service lookups and teardown for the invoice detail view model. Each lookup wraps a call
 * to VMService.DataService.AccountsServiceCoreAPI or VMService.UserSessionData between AddIsBusy
 * and RemoveIsBusy. Each swallows OperationCanceledException and returns an empty list or zero
 * instead of null. Large key lists are split into batches that are requested one after another,
 * and the results are appended to a single list. Cleanup detaches the messenger handler and child
 * view models before calling the base cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Accounts.V2;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ModuleNavigation.Invoicing;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;


namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{

    /// <summary>
    /// Implements  the detail view model for entity InvoiceManagement. <see cref="DetailViewModel"/>
    /// </summary>
    public partial class EntityInvoiceManagementDetailViewModel :DetailViewModel
    {
        private async Task<List<AtcCodeDetail>> GetAtcCodeListAsync(CancellationToken token, AtcCodeSearchReq searchRequest)
        {
            List<AtcCodeDetail> response = null;

            // A null request, a null ATCCodes list or an empty one skips the service call, so the
            // method returns an empty list.
            if (searchRequest != null && searchRequest.ATCCodes != null && searchRequest.ATCCodes.Any())
            {
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.AccountsServiceCoreAPI.GetAtcCodeDetails(searchRequest, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { /*Operation Canceled*/ }
                finally
                {
                    // This runs in finally so every AddIsBusy is matched even when the call
                    // throws; exceptions other than cancellation still propagate after it.
                    RemoveIsBusy();
                }
            }

            // Cancellation leaves response null, so callers get an empty list rather than null.
            return response ?? new List<AtcCodeDetail>();
        }

        private async Task<List<ChartAccountDetailResponse>> GetChartAccountDetailList(
          CancellationToken token,
          List<ChartDetailFilter> filters,
          ChartAccountDetailRequestV2 request)
        {
            // Each request carries at most 500 account ids.
            int maxParams = 500;

            List<ChartDetailFilter> expandedFilters = new List<ChartDetailFilter>();

            // Step 1: Expand filters.AccountIds into batches of <= 500
            foreach (var filter in filters)
            {
                // Duplicates are removed per filter before batching, so the batch count depends on
                // the distinct ids. For example, 1200 distinct ids become batches of 500, 500 and
                // 200. A filter with no ids adds no batch.
                var distinctAccountIds = filter.AccountIds.Distinct().ToList();

                for (int i = 0; i < distinctAccountIds.Count; i += maxParams)
                {
                    var batchCodes = distinctAccountIds.Skip(i).Take(maxParams).ToList();

                    // Each batch copies the currency and chart header of its source filter, so the
                    // batches of one filter differ only in their ids.
                    var newFilter = new ChartDetailFilter
                    {
                        BaseCurrencyId = filter.BaseCurrencyId,
                        ChartHeaderId = filter.ChartHeaderId,
                        CurrencyId = filter.CurrencyId,
                        AccountIds = batchCodes
                    };

                    expandedFilters.Add(newFilter);
                }
            }

            // Step 2: Process each batch
            List<ChartAccountDetailResponse> chartAccountDetailList = new List<ChartAccountDetailResponse>();

            // Batches are awaited one at a time. They all reuse the same request object, whose
            // Filters is overwritten on every call, so running them at once would mix filters.
            foreach (var expFilter in expandedFilters)
            {
                // Each batch appends its rows to the shared chartAccountDetailList rather than
                // returning its own list.
                await GetAccountListBatchAsync(new List<ChartDetailFilter> { expFilter }, chartAccountDetailList, request, token);
            }

            return chartAccountDetailList;
        }


        private async Task GetAccountListBatchAsync(
            List<ChartDetailFilter> batch,
            List<ChartAccountDetailResponse> chartAccountDetailList,
            ChartAccountDetailRequestV2 request,
            CancellationToken token)
        {
            // This mutates the caller's request. After the last batch it still holds that batch's
            // filter.
            request.Filters = batch;

            AddIsBusy();
            try
            {
                // Only page 1, with up to 1500 rows, is requested for each batch.
                CorePagedRequest<ChartAccountDetailRequestV2> pagedRequest = new CorePagedRequest<ChartAccountDetailRequestV2>(
                    new PagedRequest { PageNumber = 1, PageSize = 1500 },
                    request);

                var chartDetailList = await VMService.DataService.AccountsServiceCoreAPI.GetChartAccountDetailListPagedV2(pagedRequest, token);

                // A null response or an empty result adds nothing, and rows from earlier batches
                // are kept.
                if (chartDetailList?.Result != null && chartDetailList.Result.Any())
                {
                    chartAccountDetailList.AddRange(chartDetailList.Result);
                }
            }
            catch (OperationCanceledException)
            {
         
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task<List<AcccompanyAuxMain>> GetAccCompanyEntityAuxDetailList(CancellationToken token,
           AccCompanyEntityAuxDetailRequest request)
        {
            // This value is used as the page size, not as a limit on request parameters.
            int maxParams = 1500;
            // This sets a flag on the caller's request object before it is wrapped in the paged
            // request.
            request.IsPagingNotRequire = true;
            PagedResponse<List<AcccompanyAuxMain>> pagedResponse = null;

            AddIsBusy();
            try
            {
                CorePagedRequest<AccCompanyEntityAuxDetailRequest> accCompanyEntityAuxDetailPagedRequest = new CorePagedRequest<AccCompanyEntityAuxDetailRequest>(
                    new PagedRequest { PageNumber = 1, PageSize = maxParams },
                    request);

                pagedResponse = await VMService.DataService.AccountsServiceCoreAPI.GetEntityApplicableAuxPaged(accCompanyEntityAuxDetailPagedRequest, token);
            }
            catch (OperationCanceledException) { /*Operation Canceled*/ }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, a null Result or an empty one all produce a new empty list.
            if (pagedResponse != null && pagedResponse.Result != null && pagedResponse.Result.Any())
            {
                return pagedResponse.Result;
            }

            return new List<AcccompanyAuxMain>();
        }

        private async Task<List<AuxiliaryResponse>> GetMultipleAuxByCodes(
         CancellationToken token,
         List<string> codes,
         AuxCodeType auxCodeType)
        {
            List<AuxiliaryResponse> result = new List<AuxiliaryResponse>();
            // Null or empty input returns immediately without touching the busy counter.
            if (codes == null || codes.Count == 0) return result;

            const int maxParams = 1500;

            // The batching step counts raw codes, including duplicates. For example, 3200 codes
            // give slices starting at 0, 1500 and 3000, with sizes 1500, 1500 and 200.
            for (int i = 0; i < codes.Count; i += maxParams)
            {
                // Distinct is applied after slicing, so a code repeated in two slices is sent in
                // both and may return duplicate rows.
                var codeBatch = codes.Skip(i).Take(maxParams).Distinct().ToList();

                MultiAuxiliarySearchReq request = new MultiAuxiliarySearchReq
                {
                    AuxCodeType = EnumsHelper.GetKeyValue(auxCodeType),
                    ShortCodes = codeBatch
                };

                // Busy is raised and cleared once per batch, not once for the whole loop.
                AddIsBusy();
                try
                {
                    var res = await VMService.DataService.AccountsServiceCoreAPI.GetMultipleAuxByCodes(request, token);

                    if (res != null && res.Any())
                    {
                        result.AddRange(res);
                    }
                }
                catch (OperationCanceledException) { /* Ignore cancel */ }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return result;
        }

        private async Task<List<AuxiliaryResponse>> GetEntityMultiVesselAuxList(CancellationToken token, List<string> codes)
        {
            List<AuxiliaryResponse> result = new List<AuxiliaryResponse>();
            if (codes == null || codes.Count == 0) return result;

            // Batching is the same as in GetMultipleAuxByCodes, but no AuxCodeType is set on the
            // request.
            const int maxParams = 1500;

            for (int i = 0; i < codes.Count; i += maxParams)
            {
                // As above, duplicates are removed only within each 1500-code slice.
                var codeBatch = codes.Skip(i).Take(maxParams).Distinct().ToList();

                MultiAuxiliarySearchReq request = new MultiAuxiliarySearchReq
                {
                    ShortCodes = codeBatch
                };

                AddIsBusy();
                try
                {
                    var res = await VMService.DataService.AccountsServiceCoreAPI.GetEntityMultiVesselAuxList(request, token);

                    if (res != null && res.Any())
                    {
                        result.AddRange(res);
                    }
                }
                catch (OperationCanceledException) { /* Ignore cancel */ }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return result;
        }

        private async Task<int> GetGlobalSettingsAsync(CancellationToken token)
        {
            EvraTo.DataServices.Shared.Contracts.Common.GlobalSettings result = null;
            AddIsBusy();
            try
            {
                // The session settings call does not receive the token.
                result = await VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException) { /*Operation Canceled*/ }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Only PaymentTerms is taken from the global settings.
                return result.PaymentTerms;
            }
            // Zero is returned when the settings are null or the call was cancelled.
            return 0;
        }

        /// <summary>
        /// The unregister call uses the same message type, token and handler as the registration.
        /// Without it, a later "Invoice Comparator" message could call RefreshDetail on a
        /// cleaned-up instance.
        /// </summary>
        public override void Cleanup()
        {
            // Unregister the DetailViewModel so that it can't refresh itself after cleanup
            Messenger.Default.Unregister<EntityInvoiceComparatorFilter>(
               this,
               "Invoice Comparator",
               RefreshDetail);

            // Clear up the breadcrumbs
            if (_selectedEntityCompany != null)
            {
                _selectedEntityCompany.Cleanup();
                // Each field is nulled after its Cleanup, so calling this method a second time
                // skips those objects.
                _selectedEntityCompany = null;
            }

            if (_myResponsibilityMenuItem != null)
            {
                _myResponsibilityMenuItem.Cleanup();
                _myResponsibilityMenuItem = null;
            }

            // Clear the list of available actions
            if (Actions != null)
            {
                // Actions is cleaned but not set to null, so it stays reachable after cleanup.
                Actions.Cleanup();
            }

            // Clear up the tab view models
            if (_nonPOTabViewModel != null)
            {
                _nonPOTabViewModel.Cleanup();
                _nonPOTabViewModel = null;
            }
            if (_comparatorTabViewModel != null)
            {
                _comparatorTabViewModel.Cleanup();
                _comparatorTabViewModel = null;
            }
            if (_comparatorActions != null)
            {
                _comparatorActions.Cleanup();
                _comparatorActions = null;
            }
            if (_showActions != null)
            {
                _showActions.Cleanup();
                _showActions = null;
            }

            // Nullify the reference to the preview view model
            _entityAccountingCompanyPreviewViewModel = null;
            // The base cleanup runs last, after the dependent objects of this class are released.
            _selectedMenu = null;

            // Let the base class cleanup itself as well
            base.Cleanup();
        }
    }
}
