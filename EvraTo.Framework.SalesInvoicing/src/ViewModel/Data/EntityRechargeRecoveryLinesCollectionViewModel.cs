/*
 * Supplies pages of recharge recovery lines for a scrolling list. The base scroll collection calls
 * GetItems with paging details, which are copied with the company and recharge filters into one
 * request object reused across calls, sent to the finance service, and wrapped as row view models.
 * Rows matching the lookups given at construction are dropped from each page, and the total count
 * is lowered to match. Selection changes go to the caller's callback. The two public recharge
 * filters are read afresh on each fetch, so set them before a page is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class EntityRechargeRecoveryLinesCollectionViewModel : BaseScrollCollection<EntityRechargeRecoveryLinesResultViewModel>
    {
        /// <summary>
        /// Sent to the service as the recharge company filter exactly as set, including null or
        /// blank.
        /// </summary>
        public string RechargeRecoveryCmpId { get; set; }

        public string RechargeRecoveryCoyId { get; set; }

        private string _coyId;
        /// <summary>
        /// Lookups whose Identifier marks rows to hide from every fetched page; null or empty turns
        /// the filtering off.
        /// </summary>
        private List<Lookup> _itemsToBeRemoved;
        private Action _onSelectedItemChanged;
        /// <summary>
        /// One request object shared by all pages; its paging and filter fields are overwritten on
        /// each GetItems call.
        /// </summary>
        private EntRechargeRecoveryLinesPagedRequest _entRechargeRecoveryLinesRequest;

        public EntityRechargeRecoveryLinesCollectionViewModel(string coyId, List<Lookup> itemToBeRemoved, Action onSelectedItemChanged)
            : base(false)
        {
            if (_entRechargeRecoveryLinesRequest == null)
            {
                _entRechargeRecoveryLinesRequest = new EntRechargeRecoveryLinesPagedRequest();
            }

            _coyId = coyId;
            _itemsToBeRemoved = itemToBeRemoved;
            _onSelectedItemChanged = onSelectedItemChanged;

            AutoPage = true;
        }

        protected async override Task<ScrollResult<List<EntityRechargeRecoveryLinesResultViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (_entRechargeRecoveryLinesRequest.FilterRequest == null)
            {
                _entRechargeRecoveryLinesRequest.FilterRequest = new EntityRechargeRecoveryLinesRequest();   
            }

            // Without paging details or a supplier company id, no service call is made and an
            // empty page is returned.
            if (request != null && !string.IsNullOrWhiteSpace(_coyId))
            {
                DataServices.Shared.PagedResponse<List<EntityRechargeRecoveryLinesResult>> data = null;

                try
                {
                    _entRechargeRecoveryLinesRequest.PagedRequest = request;
                    _entRechargeRecoveryLinesRequest.FilterRequest.SupplierCoy = _coyId;
                    // A blank or whitespace recharge company id is sent as null rather than as an
                    // empty filter.
                    _entRechargeRecoveryLinesRequest.FilterRequest.RechargeCoyId = !string.IsNullOrWhiteSpace(RechargeRecoveryCoyId) ? RechargeRecoveryCoyId : null;
                    _entRechargeRecoveryLinesRequest.FilterRequest.RechargeCompanyId = RechargeRecoveryCmpId;

                    data = await VMService.DataService.SSFinanceAPI.GetEntRechargeRecoveryLines(_entRechargeRecoveryLinesRequest, token);
                }
                catch (OperationCanceledException)
                {

                }

                if (data != null && data.Result != null)
                {
                    int removedCount = 0;

                    var vms = data.Result.Select(x => new EntityRechargeRecoveryLinesResultViewModel(x, NavigationContext)).ToList();
                    if (_itemsToBeRemoved != null && _itemsToBeRemoved.Any())
                    {
                        // Each lookup removes at most one row, matched first on GltId, then IdrId,
                        // then GlrId; for example, a page of 20 rows with 2 matching lookups comes
                        // back with 18 rows.
                        _itemsToBeRemoved.ForEach(x =>
                        {
                            if (vms.Any(y => y.GltId == x.Identifier))
                            {
                                var selSi = vms.First(y => y.GltId == x.Identifier);
                                vms.Remove(selSi);
                                removedCount++;
                            }
                            else if (vms.Any(z => z.IdrId == x.Identifier))
                            {
                                var selSi = vms.First(z => z.IdrId == x.Identifier);
                                vms.Remove(selSi);
                                removedCount++;
                            }
                            else if (vms.Any(z => z.GlrId == x.Identifier))
                            {
                                var selSi = vms.First(z => z.GlrId == x.Identifier);
                                vms.Remove(selSi);
                                removedCount++;
                            }
                        });

                        // Counts only rows removed from this page; for example, 100 records with 2
                        // removed here reports 98.
                        data.TotalRecords = data.TotalRecords - removedCount;
                    }

                    return new ScrollResult<List<EntityRechargeRecoveryLinesResultViewModel>>(vms,
                        data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }

                return ScrollResult<List<EntityRechargeRecoveryLinesResultViewModel>>.EmptyResult();
            }

            return ScrollResult<List<EntityRechargeRecoveryLinesResultViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The items passed in are ignored, so the callback has to read the current selection
        /// itself.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<EntityRechargeRecoveryLinesResultViewModel> items)
        {
            if (_onSelectedItemChanged != null)
            {
                _onSelectedItemChanged();
            }
        }

        /// <summary>
        /// GetItems relies on the shared request, so cleanup belongs after the last fetch.
        /// </summary>
        public override void Cleanup()
        {
            _entRechargeRecoveryLinesRequest = null;

            base.Cleanup();
        }
    }



}
