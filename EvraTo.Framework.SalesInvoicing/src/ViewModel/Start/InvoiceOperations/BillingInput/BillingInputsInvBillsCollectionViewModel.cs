/*
 * Loads, page by page, the invoice and bill lines for one company and customer pairing into a
 * scrolling list. Each page comes from a paged finance-service query, and each result becomes a
 * row view model. Every row receives a callback for selecting itself and an optional tax-code
 * list. When rows arrive, their document-presence flag is computed. Selection changes are passed
 * on to the owner through two hooks: one for the single selected item and one for the set of
 * selected items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    public class BillingInputsInvBillsCollectionViewModel : BaseScrollCollection<BillingInputsInvBillLinesResponseViewModel>
    {
        #region Fields
        private RNRAndHOBDetailsPagedRequest _rnrHobRequest;
        private CompleteAuxCodeRequest _auxRequest;
        /// <summary>
        /// Public hook that the owning view model assigns; it is invoked on every single-item
        /// selection change so the owner can refresh its commands.
        /// </summary>
        public Action RaiseParentCommandChanges;
        private List<TaxCodeAndRateViewModel> _taxCodeList;
        /// <summary>
        /// Callback for changes to the selected-items set; only the three-argument constructor
        /// taking an Action sets it.
        /// </summary>
        private Action _onSelected;

        #endregion Fields

        #region Properties

        public RNRAndHOBDetailsPagedRequest RnrHobRequest
        {
            get { return _rnrHobRequest; }
            set { Set(() => RnrHobRequest, ref _rnrHobRequest, value); }
        }

        public CompleteAuxCodeRequest AuxRequest
        {
            get { return _auxRequest; }
            set { Set(() => AuxRequest, ref _auxRequest, value); }
        }

        #endregion Properties

        public BillingInputsInvBillsCollectionViewModel(INavigationContext context, RNRAndHOBDetailsPagedRequest rnrHobRequest, Action selectionChangeAction)
            : base(context, false)
        {
            // Lets the base collection fetch further pages automatically.
            AutoPage = true;
            _rnrHobRequest = rnrHobRequest;
            _onSelected = selectionChangeAction;
        }
        public BillingInputsInvBillsCollectionViewModel(INavigationContext context, RNRAndHOBDetailsPagedRequest rnrHobRequest)
            : base(context, false)
        {
            AutoPage = true;
            _rnrHobRequest = rnrHobRequest;
        }
        /// <summary>
        /// Chains to the two-argument constructor, so this instance has no selection-set callback,
        /// only the tax-code list for its rows.
        /// </summary>
        public BillingInputsInvBillsCollectionViewModel(INavigationContext context, RNRAndHOBDetailsPagedRequest rnrHobRequest, List<TaxCodeAndRateViewModel> taxCodeList)
            : this(context, rnrHobRequest)
        {
            _taxCodeList = taxCodeList;
        }
        protected override async Task<ScrollResult<List<BillingInputsInvBillLinesResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // All three ids must be set, or no call is made and an empty page is returned.
            if (RnrHobRequest != null && RnrHobRequest.CoyId != null && RnrHobRequest.CustomerCoyId != null && RnrHobRequest.CustomerCompId != null)
            {
                // The current page request is written into the shared request object, so the
                // object always carries the page last asked for.
                RnrHobRequest.PagedRequest = request;
                try
                {
                    var data = await VMService.DataService.SSFinanceAPI.GetRNRAndHOBDetailsPaged(RnrHobRequest, token);
                    if (data != null && data.Result != null)
                    {
                        // Each row gets SetSelectedItem so it can make itself the collection's
                        // selected item, plus the tax codes, which may be null.
                        var vms = data.Result.Select(item => new BillingInputsInvBillLinesResponseViewModel(item, NavigationContext, SetSelectedItem,_taxCodeList)).ToList();
                        return new ScrollResult<List<BillingInputsInvBillLinesResponseViewModel>>(
                            vms.ToList(), data.TotalPages, data.TotalRecords,
                            data.PageSize, data.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
            return ScrollResult<List<BillingInputsInvBillLinesResponseViewModel>>.EmptyResult();
        }
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<BillingInputsInvBillLinesResponseViewModel> items)
        {
            if (items != null && items.Any())
            {
                foreach (BillingInputsInvBillLinesResponseViewModel item in items)
                {
                    // A row counts as having no document only when HBIId is null or empty and
                    // DocCount is null or 0. Otherwise DocCount grows by one: HBIId set with
                    // DocCount null gives 1, HBIId empty with DocCount 2 gives 3.
                    if (string.IsNullOrEmpty(item.HBIId) && (item.DocCount == null || item.DocCount != null && item.DocCount== 0))
                        item.IsDocPresent = false;
                    else
                    {
                        item.DocCount = (item.DocCount ?? 0) + 1;
                        item.IsDocPresent = true;
                    }
                }
            }
            // The flags are set before the base handler receives the rows.
            base.OnCollectionRangeChanged(action, items);
        }
        public void SetSelectedItem(BillingInputsInvBillLinesResponseViewModel selectedItem)
        {
            SelectedItem = selectedItem;
        }

        protected override void OnSelectedItemChanged()
        {
            if (RaiseParentCommandChanges != null)
            {
                // The owner is told before the base selection handling runs.
                RaiseParentCommandChanges();
            }
            base.OnSelectedItemChanged();
        }

        public override void SelectedItemsChanged(ObservableCollection<BillingInputsInvBillLinesResponseViewModel> selectedItems)
        {
            base.SelectedItemsChanged(selectedItems);
            if (_onSelected != null)
            {
                // Invoked after the base has taken in the new selected items.
                _onSelected();
            }
        }

        public override void Cleanup()
        {
            if (_rnrHobRequest != null)
            {
                _rnrHobRequest = null;
            }
            if (_auxRequest != null)
            {
                _auxRequest = null;
            }
            // Turned off so a cleaned-up collection stops requesting pages.
            AutoPage = false;
            base.Cleanup();
        }
    }
}
