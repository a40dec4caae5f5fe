/*
 * Paged, scroll-loaded list of sales invoice rows for consolidated invoicing, fetching each page
 * from the accounts core API with the current SearchRequest as the filter. Each returned invoice
 * is wrapped in a SalesInvoiceSearchDetailViewModel and stamped with the search status description
 * and accounting company. It also gets a signed display amount and a reversal flag taken from its
 * header attributes. Selection changes go through the base class first and then reach the owner
 * through the constructor's callback, and SearchRequest must be set before any page loads.
 */
#region Using Directives

using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using static EvraTo.DataServices.Shared.Enumerations.Accounts.TemporaryInvoiceHeaderAttribute;

#endregion

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class ConsolidatedInvoiceCollectionViewModel : BaseScrollCollection<SalesInvoiceSearchDetailViewModel>
    {

        /// <summary>
        /// This is the owner callback run after each selection change. When it is null, nobody is
        /// notified.
        /// </summary>
        Action _salesInvoiceSelectionChanged;
        private bool _showIssueColumns;


        public SalesInvoiceRequest SearchRequest { get; set; }

        /// <summary>
        /// These attribute definitions are used to read each invoice's header flags. When the list
        /// is null or empty, this class sets no display amount or reversal flag on the rows.
        /// </summary>
        public List<TableAttribute> _attributeList = null;

        #region Properties

        public bool ShowIssueColumns
        {
            set { Set(() => ShowIssueColumns, ref _showIssueColumns, value); }
            get { return _showIssueColumns; }
        }
        #endregion

        #region Constructors

        public ConsolidatedInvoiceCollectionViewModel(INavigationContext context, Action onSalesInvoiceSelectionChanged, List<TableAttribute> tableAttributes)
            : base(context, false)
        {
            // Automatic paging is turned on for this context-bound instance. The parameterless
            // constructor leaves AutoPage, the callback and the attribute list unset.
            AutoPage = true;
            _salesInvoiceSelectionChanged = onSalesInvoiceSelectionChanged;
            _showIssueColumns = false;
            _attributeList = tableAttributes;
        }

        public ConsolidatedInvoiceCollectionViewModel()
            : base(false)
        {
            _showIssueColumns = false;
        }

        #endregion

        #region Methods

        protected override async System.Threading.Tasks.Task<ScrollResult<List<SalesInvoiceSearchDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {

            PagedResponse<List<SalesInvoiceDetail>> invoices = null;

            try
            {

                // The paging values and the search filter travel together in one CorePagedRequest.
                invoices = await VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesInvoicePagedList(new CorePagedRequest<SalesInvoiceRequest>(request, SearchRequest), token);
            }
            catch (OperationCanceledException)
            { }

            // A cancelled request leaves invoices null, so the method falls through to an empty
            // result instead of throwing.
            if (invoices != null && invoices.Result != null)
            {
                // The server's page count, record total, page size and page number are carried
                // alongside the mapped rows.
                return new ScrollResult<List<SalesInvoiceSearchDetailViewModel>>(invoices.Result.Select(x => SetSalesInvoiceSearchDetail(x)).ToList(), invoices.TotalPages, invoices.TotalRecords, invoices.PageSize, invoices.PageNumber);
            }
            return ScrollResult<List<SalesInvoiceSearchDetailViewModel>>.EmptyResult();
        }

        protected override SalesInvoiceSearchDetailViewModel GetMatchingRecordForPreviousSelection()
        {
            // After a reload, the earlier selection is found again by InvoiceId. The method
            // returns null when that invoice is no longer in Items.
            return Items.Where(x => x.InvoiceId == PreviousSelectedItem.InvoiceId).FirstOrDefault();
        }

        protected override void OnSelectedItemsChanged(IEnumerable<SalesInvoiceSearchDetailViewModel> items)
        {
            // The base update runs before the owner callback is invoked.
            base.OnSelectedItemsChanged(items);
            if (_salesInvoiceSelectionChanged != null)
            {
                _salesInvoiceSelectionChanged();
            }
        }

        /// <summary>
        /// Returns sales invoice search detail view model specific to invoice status
        /// </summary>
        private SalesInvoiceSearchDetailViewModel SetSalesInvoiceSearchDetail(SalesInvoiceDetail entity)
        {
            SalesInvoiceSearchDetailViewModel viewModel = new SalesInvoiceSearchDetailViewModel(NavigationContext, entity);
            if (viewModel != null)
            {
                // Every row gets the status of the search, not a status read from the invoice
                // itself.
                viewModel.InvoiceStatusDescription = SearchRequest.Status.GetDescription();
                viewModel.AccountingCompanyId = SearchRequest.AccountingCompanyId;
            }

            if (entity != null && _attributeList != null && _attributeList.Any())
            {
                AttributeManager<TemporaryInvoiceHeaderAttribute> attributeManager = new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeList, entity.Attribute);

                if (viewModel.Entity != null && viewModel.Entity.Amount.HasValue)
                {
                    // Credit invoices are shown as non-positive: an amount of 150 displays as
                    // -150, while -150 stays -150. Without the Credit flag the stored amount is
                    // shown as is, and a null amount leaves DisplayAmount unset.
                    viewModel.DisplayAmount = viewModel.Entity.Amount.Value;
                    if (attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.Credit))
                    {
                        if (viewModel.Entity.Amount.Value > decimal.Zero)
                        {
                            viewModel.DisplayAmount = viewModel.Entity.Amount.Value * decimal.MinusOne;
                        }
                        else
                        {
                            viewModel.DisplayAmount = viewModel.Entity.Amount.Value;
                        }
                    }
                }
                // Only the reversed original invoice is flagged, so a row carrying both
                // ReversedByCreditNote and Credit is not marked. This code never sets the flag
                // back to false.
                if (attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.ReversedByCreditNote) && !attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.Credit))
                {
                    viewModel.IsInvoiceReversedByCreditNote = true;
                }
            }
            return viewModel;
        }

        /// <summary>
        /// Releases managed resource and performs other cleanup operations.
        /// </summary>
        public override void Cleanup()
        {
            // The filter and the owner callback are released so the collection no longer holds
            // references to them.
            SearchRequest = null;
            _salesInvoiceSelectionChanged = null;
            base.Cleanup();
        }
        #endregion
    }
}
