/*
 * Supplies paged, scrolling rows of sales invoices for the current search status. GetItems puts
 * the paging request and SearchRequest into a request and fetches from one of two services,
 * depending on whether the status is ReadyForIssue. It loads the "INVHeader" table attributes
 * once, then turns each returned detail into a row whose flags and signed display amounts come
 * from those attributes. Column visibility flags are recomputed on every fetch. Selection changes
 * call a caller-supplied callback, except while SetSelectedItem is setting the selection itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Query;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations
{
    public class SalesInvoiceCollectionViewModel : BaseScrollCollection<SalesInvoiceSearchDetailViewModel>
    {
        private string _functionalCurrency;
        public SalesInvoiceRequest SearchRequest { get; set; }
        private Action _salesInvoiceSelectionChanged;

        private bool _showIssueColumns;
        public bool ShowIssueColumns { get { return _showIssueColumns; } }
        private bool _showAttacmentColumns;
        public bool ShowAttacmentColumns { get { return _showAttacmentColumns; } }

        /// <summary>
        /// When true, the next fetch forgets the previous selection; GetItems sets it back to true
        /// after every fetch, so it must be set false before each fetch that should keep the
        /// selection.
        /// </summary>
        public bool ClearPreviousItem = true;
        private List<TableAttribute> _attributeList;
        private bool _isCalledExternally;

        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); }
        }

        /// <summary>
        /// Status of the last fetch; a change of status also drops the previous selection.
        /// </summary>
        private SalesInvoiceStatus _searchStatus = SalesInvoiceStatus.Active;
        private AcccompanyextraInfoResponse _authLimits;

        /// <summary>
        /// authLimits may be null; it is handed to each row's SetRequiredAuthLevel.
        /// </summary>
        public SalesInvoiceCollectionViewModel(INavigationContext context, Action onSalesInvoiceSelectionChanged, AcccompanyextraInfoResponse authLimits = null) : base(context, false)
        {
            AutoPage = true;
            _salesInvoiceSelectionChanged = onSalesInvoiceSelectionChanged;
            _authLimits = authLimits;
        }

        /// <summary>
        /// Reused across fetches; only its paging and request parts are replaced each time.
        /// </summary>
        public SalesInvoiceDetailPagedRequest _PagedRequest;
        protected override async System.Threading.Tasks.Task<ScrollResult<List<SalesInvoiceSearchDetailViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            // The previous selection survives only when the status is unchanged and
            // ClearPreviousItem was false.
            if (SearchRequest.Status != _searchStatus || ClearPreviousItem)
            {
                _searchStatus = SearchRequest.Status;
                _previousSelectedItem = null;
            }


            ClearPreviousItem = true;
            // Issue columns show only for ReadyForIssue, and attachment columns show for every
            // other status except PendingForApproval; for example, Active shows attachments but
            // not issue columns.
            _showIssueColumns = SearchRequest.Status == SalesInvoiceStatus.ReadyForIssue;
            _showAttacmentColumns = SearchRequest.Status != SalesInvoiceStatus.ReadyForIssue && SearchRequest.Status != SalesInvoiceStatus.PendingForApproval;
            RaisePropertyChanged(() => ShowIssueColumns);
            RaisePropertyChanged(() => ShowAttacmentColumns);


            PagedResponse<List<SalesInvoiceDetail>> invoices = null;
            if (_PagedRequest == null)
            {
                _PagedRequest = new SalesInvoiceDetailPagedRequest();
            }
            if (SearchRequest == null)
            {
                SearchRequest = new SalesInvoiceRequest();
            }
            _PagedRequest.PagedRequest = request;
            _PagedRequest.Request = SearchRequest;

            try
            {
                // ReadyForIssue rows come from the finance API with the reused paged request;
                // other statuses go to the accounts core API with a new request wrapping the same
                // paging and search values.
                if (SearchRequest.Status == SalesInvoiceStatus.ReadyForIssue)
                {
                    invoices = await VMService.DataService.SSFinanceAPI.GetSalesInvoiceDetail(_PagedRequest, token);
                }
                else
                {
                    invoices = await VMService.DataService.AccountsServiceCoreAPI.GetSalesInvoiceDetailPaged(new Common.Model.Common.CorePagedRequest<SalesInvoiceRequest>(request, SearchRequest), token);
                }

                // Attribute definitions are fetched once per instance and kept until Cleanup.
                if (_attributeList == null)
                {
                    _attributeList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("INVHeader", token);
                }
            }
            catch (OperationCanceledException)
            {

            }

            // A cancelled fetch leaves invoices null, so an empty result is returned.
            if (invoices != null && invoices.Result != null)
            {
                var vms = new ScrollResult<List<SalesInvoiceSearchDetailViewModel>>(
                    invoices.Result.Select(x => SetSalesInvoiceSearchDetail(x)).ToList(),
                    invoices.TotalPages,
                    invoices.TotalRecords,
                    invoices.PageSize,
                    invoices.PageNumber);
                return vms;
            }

            return ScrollResult<List<SalesInvoiceSearchDetailViewModel>>.EmptyResult();
        }

        protected override SalesInvoiceSearchDetailViewModel GetMatchingRecordForPreviousSelection()
        {
            if (Items != null && Items.Any() && PreviousSelectedItem != null)
            {
                // Matches by InvoiceId after a reload; yields null when there are no items, no
                // previous selection or no match.
                return Items.Where(x => x.InvoiceId == PreviousSelectedItem.InvoiceId).FirstOrDefault();
            }
            return null;
        }

        protected override void OnSelectedItemsChanged(IEnumerable<SalesInvoiceSearchDetailViewModel> items)
        {

            // Skipped while SetSelectedItem is notifying, so a programmatic selection triggers
            // neither the base handling nor the callback.
            if (!_isCalledExternally)
            {
                base.OnSelectedItemsChanged(items);
                if (_salesInvoiceSelectionChanged != null)
                {
                    _salesInvoiceSelectionChanged();
                }
            }
        }

        private SalesInvoiceSearchDetailViewModel SetSalesInvoiceSearchDetail(SalesInvoiceDetail entity)
        {

            var invoiceSearchDetail = new SalesInvoiceSearchDetailViewModel(this.NavigationContext, entity);
            // Without the attribute list, for example when the fetch was cancelled before it
            // loaded, rows keep their default flags and amounts.
            if (entity != null && _attributeList != null)
            {
                var manager = new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeList, entity.Attribute);
                if (manager.AttributeExists(TemporaryInvoiceHeaderAttribute.CreateAPFromSVUpdate))
                {
                    invoiceSearchDetail.IsCreateAPEnabled = true;
                }

                // Only invoices that are not themselves credit notes are marked as reversed.
                if (manager.AttributeExists(TemporaryInvoiceHeaderAttribute.ReversedByCreditNote) && !manager.AttributeExists(TemporaryInvoiceHeaderAttribute.IsCreditNote))
                {
                    invoiceSearchDetail.IsInvoiceReversedByCreditNote = true;
                }

                // Display amounts are set only when Amount has a value; a missing USD amount
                // becomes 0.
                if (invoiceSearchDetail.Entity != null && invoiceSearchDetail.Entity.Amount.HasValue)
                {
                    invoiceSearchDetail.DisplayAmount = invoiceSearchDetail.Entity.Amount.Value;
                    invoiceSearchDetail.DisplayAmountUSD = invoiceSearchDetail.Entity.AmountUSD.GetValueOrDefault();
                    invoiceSearchDetail.IsCreditInvoice = manager.AttributeExists(TemporaryInvoiceHeaderAttribute.IsCreditNote);
                    invoiceSearchDetail.SetRequiredAuthLevel(_authLimits);
                    // Credit notes display as negative: an Amount of 150 becomes -150, and -150
                    // stays -150.
                    if (manager.AttributeExists(TemporaryInvoiceHeaderAttribute.IsCreditNote))
                    {
                        if (invoiceSearchDetail.Entity.Amount.Value > 0)
                        {
                            invoiceSearchDetail.DisplayAmount = invoiceSearchDetail.Entity.Amount.Value * -1;

                        }
                        else
                        {
                            invoiceSearchDetail.DisplayAmount = invoiceSearchDetail.Entity.Amount.Value;
                        }

                        // USD is negated only when it is positive; otherwise the value set above
                        // is kept.
                        if (invoiceSearchDetail.Entity.AmountUSD.HasValue && invoiceSearchDetail.Entity.AmountUSD.Value > 0)
                        {
                            invoiceSearchDetail.DisplayAmountUSD = invoiceSearchDetail.Entity.AmountUSD.Value * -1;
                        }
                    }

                }
            }


            return invoiceSearchDetail;
        }

        public void SetSelectedItem(SalesInvoiceSearchDetailViewModel salesInvoiceSearchDetailViewModel)
        {
            // Writes the backing field directly and raises the notification with the flag set, so
            // OnSelectedItemsChanged ignores it.
            _isCalledExternally = true;
            _selectedItem = salesInvoiceSearchDetailViewModel;
            RaisePropertyChanged(() => SelectedItem);
            _isCalledExternally = false;
        }

        public override void Cleanup()
        {
            // Releases the callback, search request, attribute list and limits before the base
            // cleanup.
            _salesInvoiceSelectionChanged = null;
            SearchRequest = null;

            if (_attributeList != null)
            {
                _attributeList.Clear();
                _attributeList = null;
            }
            if (_authLimits != null)
            {
                _authLimits = null;
            }


            base.Cleanup();
        }



    }
}
