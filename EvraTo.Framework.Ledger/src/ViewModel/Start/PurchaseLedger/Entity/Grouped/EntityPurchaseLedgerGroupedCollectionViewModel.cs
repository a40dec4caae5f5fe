/*
 * Loads grouped purchase ledger rows for an entity in pages of 3000 and opens a dialog listing the
 * invoices behind one chosen row. GetItems sends the public PurchaseLedgerSearchRequest with the
 * page request to the finance API and wraps each returned record in a row view model. Two commands
 * open the dialog: DisplayInvoicesListCommand acts on the current selection and is enabled only
 * when exactly one row is selected, while InvoicesListCommand acts on the row passed to it. The
 * dialog's request copies the shared filters but narrows them to that row's supplier and currency.
 * PurchaseLedgerSearchRequest must be assigned before loading or opening the dialog, and Cleanup
 * clears it.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity.Grouped
{
    public class EntityPurchaseLedgerGroupedCollectionViewModel : BaseScrollCollection<PurchaseLedgerGroupInvoiceDetailViewModel>
    {
        /// <summary>
        /// Set only by the constructor and passed unchanged to the invoice dialog as BaseCurrency,
        /// IsTravelType and IsAsAtDateAmount; the nullable flag is passed even when null.
        /// </summary>
        private string _functionalCurrency;
        private bool _isTravelType;
        private bool? _isAsAtDateAmount;

        /// <summary>
        /// Shared filter set by the owner. It is both sent as-is to the grouped query and copied,
        /// field by field, into each dialog request, so it must be non-null before either runs.
        /// </summary>
        public PurchaseLedgerInvoiceSearchRequest PurchaseLedgerSearchRequest;
        private RelayCommand _displayInvoicesListCommand;
        private RelayCommand<PurchaseLedgerGroupInvoiceDetailViewModel> _invoicesListCommand;

        /// <summary>
        /// Gets the listing command.
        /// </summary>
        /// <value>
        /// The listing command.
        /// </value>
        public RelayCommand DisplayInvoicesListCommand
        {
            get
            {
                // Created lazily and cached, so RaiseCommandChanges has nothing to refresh until a
                // binding first reads this property.
                return _displayInvoicesListCommand
                    ?? (_displayInvoicesListCommand = new RelayCommand(DisplayInvoiceList, CanDisplayInvoiceList));
            }
        }

        public RelayCommand<PurchaseLedgerGroupInvoiceDetailViewModel> InvoicesListCommand
        {
            get
            {
                // No CanExecute predicate, so the command is always enabled; it expects a non-null
                // row as its parameter because OpenInvoiceListPopUp reads SupplierId and Currency
                // from it.
                return _invoicesListCommand
                    ?? (_invoicesListCommand = new RelayCommand<PurchaseLedgerGroupInvoiceDetailViewModel>(InvoiceList));
            }
        }

        public EntityPurchaseLedgerGroupedCollectionViewModel(INavigationContext navigationContext, string functionalCurrency, bool isTravelType,
            bool? isAsAtDateAmount)
            : base(navigationContext, false)
        {
            _functionalCurrency = functionalCurrency;
            _isTravelType = isTravelType;
            _isAsAtDateAmount = isAsAtDateAmount;
        }

        /// <summary>
        /// Determines whether this instance [can display invoice list].
        /// </summary>
        /// <returns></returns>
        private bool CanDisplayInvoiceList()
        {
            // Example: with two rows selected, Count is 2, so this returns false and the command
            // is disabled; with none selected, SelectedItem is null and it also returns false.
            return this.SelectedItem != null && this.SelectedItems != null && this.SelectedItems.Count == 1;
        }

        private void DisplayInvoiceList()
        {
            // Checked again at execution, so a stale enabled state cannot open the dialog for a
            // multi-row selection.
            if (CanDisplayInvoiceList())
            {
                OpenInvoiceListPopUp(this.SelectedItem);
            }
        }

        private void InvoiceList(PurchaseLedgerGroupInvoiceDetailViewModel item)
        {
            OpenInvoiceListPopUp(item);
        }

        private void OpenInvoiceListPopUp(PurchaseLedgerGroupInvoiceDetailViewModel seletedGroup)
        {
            // A new request is built for each dialog, so the shared filter is never changed.
            // CompanyId comes from the group's SupplierId and InvoiceCurrency from the group's
            // Currency; every other field is copied from PurchaseLedgerSearchRequest.
            PurchaseLedgerInvoiceSearchRequest pLrequest = new PurchaseLedgerInvoiceSearchRequest
            {
                AccountingCompanyId = this.PurchaseLedgerSearchRequest.AccountingCompanyId,
                AgentStatusCategory = this.PurchaseLedgerSearchRequest.AgentStatusCategory,
                AsAtDate = this.PurchaseLedgerSearchRequest.AsAtDate,
                CompanyId = seletedGroup.SupplierId,
                FromAccountCode = this.PurchaseLedgerSearchRequest.FromAccountCode,
                FromEffectiveDate = this.PurchaseLedgerSearchRequest.FromEffectiveDate,
                InvoiceCurrency = seletedGroup.Currency,
                InvoiceFromDate = this.PurchaseLedgerSearchRequest.InvoiceFromDate,
                InvoiceNumber = this.PurchaseLedgerSearchRequest.InvoiceNumber,
                InvoiceToDate = this.PurchaseLedgerSearchRequest.InvoiceToDate,
                InvPayDueDate = this.PurchaseLedgerSearchRequest.InvPayDueDate,
                InvTotalFrom = this.PurchaseLedgerSearchRequest.InvTotalFrom,
                InvTotalTo = this.PurchaseLedgerSearchRequest.InvTotalTo,
                IsAgentView = this.PurchaseLedgerSearchRequest.IsAgentView,
                IsFetchAccount = this.PurchaseLedgerSearchRequest.IsFetchAccount,
                IsFetchInvoiceText = this.PurchaseLedgerSearchRequest.IsFetchInvoiceText,
                IsFetchPort = this.PurchaseLedgerSearchRequest.IsFetchPort,
                IsFetchVoyageNo = this.PurchaseLedgerSearchRequest.IsFetchVoyageNo,
                IsForAdvances = this.PurchaseLedgerSearchRequest.IsForAdvances,
                IsForEntityAccountingCompany = this.PurchaseLedgerSearchRequest.IsForEntityAccountingCompany,
                StatusCategory = this.PurchaseLedgerSearchRequest.StatusCategory,
                SupplierName = this.PurchaseLedgerSearchRequest.SupplierName,
                ToAccountCode = this.PurchaseLedgerSearchRequest.ToAccountCode,
                ToEffectiveDate = this.PurchaseLedgerSearchRequest.ToEffectiveDate,
            };

            // The dialog reads these values by their string keys, so the key names must match what
            // the dialog view model expects.
            Dictionary<string, object> parameter = new Dictionary<string, object>();
            parameter.Add("BaseCurrency", _functionalCurrency);
            parameter.Add("IsTravelType", _isTravelType);
            parameter.Add("IsAsAtDateAmount", _isAsAtDateAmount);
            parameter.Add("GroupInvoiceRequest", pLrequest);
            this.VMService.ModuleNavigationService.Ledger.EntityPurchaseLedgerInvoicesListDialogView(this.NavigationContext, parameter);

        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Skipped when the command has not been created yet, because nothing is bound to it at
            // that point.
            if (this._displayInvoicesListCommand != null)
            {
                this._displayInvoicesListCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<PurchaseLedgerGroupInvoiceDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Both values are set on every fetch. Any page size chosen by the caller is replaced
            // with 3000 before the request is wrapped.
            this.AutoPage = true;
            request.PageSize = 3000;
            PurchLedgerInvSearchPagedRequest pagedRequest = new PurchLedgerInvSearchPagedRequest
            {
                SearchRequest = PurchaseLedgerSearchRequest,
                PageRequest = request
            };

            // The token is passed through, so a cancelled load ends inside the API call.
            var data = await this.VMService.DataService.SSFinanceAPI.GetEntPurchLedgerGroup(pagedRequest
                                        , token);

            // A null response, a null Result and an empty Result are all treated alike and produce
            // an empty result.
            if (data != null && data.Result != null && data.Result.Any())
            {
                var vms = data.Result.Select(x => new PurchaseLedgerGroupInvoiceDetailViewModel(x, this.NavigationContext)).ToList();

                // The paging figures come from the server response, not from the request sent.
                return new ScrollResult<List<PurchaseLedgerGroupInvoiceDetailViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<PurchaseLedgerGroupInvoiceDetailViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Called when selected item [changed s].
        /// </summary>
        /// <param name="items">The items.</param>
        protected override void OnSelectedItemsChanged(IEnumerable<PurchaseLedgerGroupInvoiceDetailViewModel> items)
        {
            // Refreshes the enabled state of DisplayInvoicesListCommand before the base handling
            // runs, because CanDisplayInvoiceList depends on the selection count.
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the filter means loading or opening the dialog after Cleanup needs a new
            // PurchaseLedgerSearchRequest first.
            if (this.PurchaseLedgerSearchRequest != null)
            {
                this.PurchaseLedgerSearchRequest = null;
            }

            // Clearing the cached command makes the DisplayInvoicesListCommand getter build a new
            // one if it is read again.
            _displayInvoicesListCommand = null;
            base.Cleanup();
        }
    }
}
