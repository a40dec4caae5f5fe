/*
 * Loads and shows, for a selected purchase-ledger entry, the advances linked to an agent's invoice
 * and a one-row comparison of advance total, invoice total and balance. Refresh makes two service
 * calls one after the other, takes a fresh cancellation token for each, and gives up if the
 * selected entity changes in between. Fields filled by those calls carry results into the
 * comparison row and into ShowInvoiceDetailsCommand, which opens the invoice dialog for a chosen
 * advance. Reset empties both lists, while Cleanup disposes of them and sets them to null.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using CoreApp = EvraTo.Contracts;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AgentsLedger
{
    public class AgentsInvoiceSideViewModel : BaseDetailsViewModel<PurchaseLedgerDetailsViewModel>
    {
        #region Fields
        /// <summary>
        /// Set only when the linked-advances call returns a list, so ShowInvoiceDetail passes null
        /// here until such a refresh has run.
        /// </summary>
        private string _accountingCompanyId;

        /// <summary>
        /// Both totals are overwritten only when their call returns data; otherwise they keep the
        /// value from an earlier refresh.
        /// </summary>
        private decimal _advanceTotal;
        private decimal _invoiceTotal;

        private string _invoiceCurrency;

        private bool _sidePanelVisible;
        private SpecialisedObservableCollection<InvoiceHeaderViewModel> _linkedAdvancesList;
        private SpecialisedObservableCollection<AgentsInvoiceComparisonViewModel> _comparisonList;
        private bool _isopen;

        private RelayCommand<InvoiceHeaderViewModel> _showInvoiceDetailsCommand;
        #endregion
        #region Properties
        public string InvoiceCurrency
        {
            get { return _invoiceCurrency; }
            set { Set(() => InvoiceCurrency, ref _invoiceCurrency, value); }
        }
        public bool SidePanelVisible
        {
            get { return _sidePanelVisible; }
            set { Set(() => SidePanelVisible, ref _sidePanelVisible, value); }
        }
        public SpecialisedObservableCollection<InvoiceHeaderViewModel> LinkedAdvancesList
        {
            get { return _linkedAdvancesList; }
            set { Set(() => LinkedAdvancesList, ref _linkedAdvancesList, value); }
        }

        public SpecialisedObservableCollection<AgentsInvoiceComparisonViewModel> ComparisonList
        {
            get { return _comparisonList; }
            set { Set(() => ComparisonList, ref _comparisonList, value); }
        }
        public bool IsOpen
        {
            get { return _isopen; }
            set { Set(() => IsOpen, ref _isopen, value); }
        }
        /// <summary>
        /// Built on first read and reused afterwards, so bindings always get the same command
        /// instance.
        /// </summary>
        public RelayCommand<InvoiceHeaderViewModel> ShowInvoiceDetailsCommand
        {
            get
            {
                if (_showInvoiceDetailsCommand == null)
                    _showInvoiceDetailsCommand = new RelayCommand<InvoiceHeaderViewModel>(ShowInvoiceDetail);
                return _showInvoiceDetailsCommand;
            }
        }
        #endregion
        #region Constructor
        public AgentsInvoiceSideViewModel()
            : base()
        {
            LinkedAdvancesList = new SpecialisedObservableCollection<InvoiceHeaderViewModel>();
        }

        /// <summary>
        /// A single flag drives both visibility and enablement of this panel.
        /// </summary>
        public AgentsInvoiceSideViewModel(INavigationContext context, bool isDetailIvisible) : base(context)
        {
            LinkedAdvancesList = new SpecialisedObservableCollection<InvoiceHeaderViewModel>();
            IsVisible = isDetailIvisible;
            IsEnabled = isDetailIvisible;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Does nothing for a null invoice or a blank voucher number, because the dialog is located
        /// by company and voucher.
        /// </summary>
        public void ShowInvoiceDetail(InvoiceHeaderViewModel selectedInvoice)
        {
            if (selectedInvoice != null && !string.IsNullOrWhiteSpace(selectedInvoice.VoucherNumber))
            {
                VMService.ModuleNavigationService.Common.InvoiceMainDialogView(this.NavigationContext, _accountingCompanyId, selectedInvoice.VoucherNumber, null, true, false, null, false);
            }
        }
        protected override async Task Refresh(PurchaseLedgerDetailsViewModel entity, CancellationToken token)
        {
            // Releases any earlier token, without cancelling it, and takes a new one. A request
            // still in flight for a previous entity is dropped after each call below.
            ReleaseCurrentCancelationToken();
            // The token passed in is replaced, so only tokens issued by the base class govern
            // these calls.
            token = GetCurrentCancellationToken();
            AddIsBusy();
            // Stays null when the call is cancelled, which skips the totals and leaves an empty
            // advances list.
            List<InvoiceHeader> invoiceList = null;
            List<InvoiceHeaderViewModel> invoiceHeaderList = new List<InvoiceHeaderViewModel>();
            try
            {
                // Advances are looked up by the entry's company and voucher number.
                invoiceList = await VMService.DataService.AccountsServiceCoreAPI.GetLinkedAdvancesForAgentInvoices(new GetLinkedAdvancesForAgentInvoicesRequest()
                {
                    CoyId = entity.AccountingCompanyID,
                    VoucherNo = entity.VoucherNumber
                }, token);
            }
            catch (OperationCanceledException) { }
            RemoveIsBusy();
            // Releasing a token does not cancel it, so a refresh whose entity is no longer the
            // selected one stops here instead of showing that entity's data.
            if (token.IsCancellationRequested || entity != Entity)
                return;
            if (invoiceList != null)
            {
                // Each header is wrapped in a view model that shares this panel's
                // NavigationContext.
                invoiceHeaderList = invoiceList.Select<InvoiceHeader, InvoiceHeaderViewModel>(ba => new InvoiceHeaderViewModel(ba, this.NavigationContext)).ToList();
                // Sum over nullable amounts ignores nulls, so amounts of 100, null and 50 give
                // 150, and an empty list gives 0.
                _advanceTotal = invoiceList.Sum(x => x.Amount).Value;
                InvoiceCurrency = entity.CurrencyID;
                _accountingCompanyId = entity.AccountingCompanyID;
            }
            ReleaseCurrentCancelationToken();
            token = GetCurrentCancellationToken();
            // Starts as an empty object, so a cancelled call leaves a value with no details and
            // the invoice total is not set.
            CoreApp.Custom.Accounts.InvoiceHeaderEntityDetail invoicedetails = new CoreApp.Custom.Accounts.InvoiceHeaderEntityDetail();
            AddIsBusy();
            try
            {
                invoicedetails = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceByCoyAndVoucher(entity.AccountingCompanyID, entity.VoucherNumber, token);
            }
            catch (OperationCanceledException) { }
            RemoveIsBusy();
            if (token.IsCancellationRequested || entity != Entity)
                return;
            if (invoicedetails != null && invoicedetails.InvoiceDetails != null && invoicedetails.InvoiceDetails.Any())
            {
                // Credit lines are excluded, so a 200 debit line and a 30 credit line give an
                // invoice total of 200.
                _invoiceTotal = invoicedetails.InvoiceDetails.Where(x => !x.IsCreditLine).Sum(x => x.IndAmountCurr).Value;
            }

            // A new collection is assigned on every completed refresh, even when it is empty, so
            // views bound to the old instance get a property change.
            LinkedAdvancesList = new SpecialisedObservableCollection<InvoiceHeaderViewModel>(NavigationContext, invoiceHeaderList);

            // The comparison row is built only when advances exist, and Balance comes straight
            // from the entry's Amount rather than being computed from the totals.
            if (LinkedAdvancesList != null && LinkedAdvancesList.Any())
            {
                ComparisonList = new SpecialisedObservableCollection<AgentsInvoiceComparisonViewModel>();
                AgentsInvoiceComparisonViewModel result = new AgentsInvoiceComparisonViewModel();
                result.AdvanceAmount = _advanceTotal;
                result.Balance = entity.Amount;
                result.InvoiceAmount = _invoiceTotal;
                result.InvoiceCurrency = InvoiceCurrency;
                ComparisonList.Add(result);
            }
            else
            {
                // With no advances, the old comparison rows are cleaned up, but the property keeps
                // its instance.
                if (ComparisonList != null)
                {
                    ComparisonList.Cleanup();
                }
            }
        }
        /// <summary>
        /// Empties both lists but keeps their instances, so existing bindings stay attached, unlike
        /// Cleanup.
        /// </summary>
        protected override void Reset()
        {
            if (ComparisonList != null)
            {
                ComparisonList.Clear();
            }
            if (LinkedAdvancesList != null)
            {
                LinkedAdvancesList.Clear();
            }
        }

        /// <summary>
        /// Both collections are cleaned up and set to null before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (ComparisonList != null)
            {
                ComparisonList.Cleanup();
                ComparisonList = null;
            }

            if (LinkedAdvancesList != null)
            {
                LinkedAdvancesList.Cleanup();
                LinkedAdvancesList = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
