/*
 * Loads pages of vessel sales invoices from the accounts service for a scrolling list, wrapping
 * each invoice in a search-detail view model. GetItems reads SearchRequest, which must be set
 * before the base collection asks for a page. It also fetches the header attribute definitions
 * once and caches them in _attributeList, which SetSalesInvoiceSearchDetail then uses to flag
 * AP-creation and credit-note invoices. The remembered previous selection is dropped when the
 * status filter changes or when ClearPreviousItem is true. Selection changes are forwarded to the
 * callback given at construction, and Cleanup drops that callback.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using System.Linq;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing
{
    public class VesselInvoiceCollectionViewModel : BaseScrollCollection<SalesInvoiceSearchDetailViewModel>
    {
        private string _functionalCurrency;
        private System.Action _salesInvoiceSelectionChanged;

        private bool _showIssueColumns;
        private List<TableAttribute> _attributeList;

        /// <summary>
        /// Set to true only for the duration of the property-changed notification raised by
        /// SetSelectedItem.
        /// </summary>
        private bool _isCalledExternally = false;

        public string FunctionalCurrency
        {
            get => _functionalCurrency;
            set => Set(() => FunctionalCurrency, ref _functionalCurrency, value);
        }

        public SalesInvoiceRequest SearchRequest { get; set; }


        public bool ShowIssueColumns { get { return _showIssueColumns; } }

        /// <summary>
        /// Starts at Posted, so a first request with any other status is treated as a status change
        /// and clears the remembered selection.
        /// </summary>
        private SalesInvoiceStatus _searchStatus = SalesInvoiceStatus.Posted;

        /// <summary>
        /// Opt-out that lasts for one fetch only: setting it to false keeps the previous selection
        /// through the next GetItems call, after which it is set back to true.
        /// </summary>
        public bool ClearPreviousItem = true; 
       
        public VesselInvoiceCollectionViewModel(INavigationContext context, System.Action onSalesInvoiceSelectionChanged) : base(context, false)
        {
            AutoPage = true;
            _salesInvoiceSelectionChanged = onSalesInvoiceSelectionChanged;
        }

        /// <summary>
        /// Built without a callback, so selection changes from this instance are not forwarded
        /// anywhere.
        /// </summary>
        public VesselInvoiceCollectionViewModel() : base(false)
        {

        }

        protected override async Task<ScrollResult<List<SalesInvoiceSearchDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // For example, switching the search from Posted to Issued forgets the previously
            // selected invoice, since it is unlikely to appear in the new list.
            if (SearchRequest.Status != _searchStatus || ClearPreviousItem)
            {
                _searchStatus = SearchRequest.Status;
                _previousSelectedItem = null;
            }
            // Re-armed so that only the fetch immediately after a caller set it to false keeps the
            // selection.
            ClearPreviousItem = true;

            // The issue-specific columns appear only while searching Issued invoices, and the view
            // is told each time a page is loaded.
            _showIssueColumns = SearchRequest.Status == SalesInvoiceStatus.Issued;
            RaisePropertyChanged(() => ShowIssueColumns);
            PagedResponse<List<SalesInvoiceDetail>> invoices = null;
            try
            {
                invoices = await VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesInvoicePagedList(new Framework.Common.Model.Common.CorePagedRequest<SalesInvoiceRequest>(request, SearchRequest), token);
                // The attribute definitions are fetched once, on the first call, and reused for
                // every later page. If that fetch is cancelled, the field stays null and the fetch
                // runs again on the next call.
                if (_attributeList == null)
                {
                    _attributeList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("VesInvHeader", token);

                }
            }
            catch (System.OperationCanceledException) { }

            // A cancelled request is swallowed above and leaves invoices null, so the caller gets
            // an empty page rather than an exception. Invoices that arrived before a cancelled
            // attribute fetch are still returned, without attribute flags.
            if (invoices != null && invoices.Result != null)
            {
                ScrollResult<List<SalesInvoiceSearchDetailViewModel>> vms = new ScrollResult<List<SalesInvoiceSearchDetailViewModel>>(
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
            // Matches by InvoiceId because each fetch builds new wrapper objects, so the old
            // instance itself is never in Items. Returns null when that invoice is not among the
            // loaded items.
            return Items.Where(x => x.InvoiceId == PreviousSelectedItem.InvoiceId).FirstOrDefault();
        }

        protected override void OnSelectedItemsChanged(IEnumerable<SalesInvoiceSearchDetailViewModel> items)
        {
            base.OnSelectedItemsChanged(items);
            if (_salesInvoiceSelectionChanged != null)
            {
                _salesInvoiceSelectionChanged();
            }
        }

        /// <summary>
        /// Always returns a wrapper, even for a null entity. The AP flag and DisplayAmount are set
        /// only when both the entity and the cached attribute definitions exist.
        /// </summary>
        private SalesInvoiceSearchDetailViewModel SetSalesInvoiceSearchDetail(SalesInvoiceDetail entity)
        {
            SalesInvoiceSearchDetailViewModel result = new SalesInvoiceSearchDetailViewModel(NavigationContext, entity);
            if (entity != null && _attributeList != null)
            {

                var myAttribute = new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeList, entity.Attribute);
                if (myAttribute.AttributeExists(TemporaryInvoiceHeaderAttribute.IsCreateAPEnabled))
                {
                    result.IsCreateAPEnabled = true;
                }

                if (result.Entity != null && result.Entity.Amount != null)
                {
                    // The stored amount is shown as is unless the IsCN attribute is present. In
                    // that case a stored 150 displays as -150, while 0 or -150 stays unchanged.
                    result.DisplayAmount = result.Entity.Amount.Value;

                    if(myAttribute.AttributeExists(TemporaryInvoiceHeaderAttribute.IsCN))
                    {
                        if(result.Entity.Amount.Value > 0) // if its credit note, the stored value in the DB is saved as positive, it should be a negative value
                        {
                            result.DisplayAmount = result.Entity.Amount.Value * -1; 
                        }
                        else
                        {
                            result.DisplayAmount = result.Entity.Amount.Value;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the backing field instead of going through the SelectedItem setter and raises the
        /// change notification itself. _isCalledExternally is true only while that notification
        /// runs.
        /// </summary>
        public void SetSelectedItem(SalesInvoiceSearchDetailViewModel salesInvoiceSearchDetailViewModel)
        {
            _isCalledExternally = true;
            _selectedItem = salesInvoiceSearchDetailViewModel;
            RaisePropertyChanged(() => SelectedItem);
            _isCalledExternally = false;
        }

        

        public override void Cleanup()
        {
            // The callback is dropped before base cleanup so a late selection change does not
            // reach the owner.
            _salesInvoiceSelectionChanged = null;
            base.Cleanup();
        }
    }
}
