/*
 * Runs the side panel for a selected invoice awaiting approval: it loads the advances linked to an
 * agent invoice and compares their total with the invoice's own line total. Refresh makes two
 * service calls in sequence. Each call runs under a fresh token from the base class, and its
 * result is dropped if another entity has been selected in the meantime. Refresh then rebuilds
 * LinkedAdvancesList and, only when advances exist, a one-row ComparisonList.
 * ShowInvoiceDetailsCommand opens one advance in the invoice dialog. Reset empties both lists,
 * while Cleanup disposes them and sets them to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.AgentsAdvancesOrInvoice
{
    public class AgentsInvoiceSidePanelViewModel : BaseDetailsViewModel<NonPOInvoiceForApprovalViewModel>
    {
        #region Variables
        /// <summary>
        /// Set only when the advances request returns a list, and passed to the dialog by
        /// ShowInvoiceDetail; until then it is null.
        /// </summary>
        private string _accountingCompanyId;
        private decimal _invoiceTotal;
        private decimal _advanceTotal;
        private string _invoiceCurrency;
        private bool _sidePanelVisible;
        private SpecialisedObservableCollection<InvoiceHeaderViewModel> _linkedAdvancesList;
        private SpecialisedObservableCollection<AgentsInvoiceComparisonDummyViewModel> _comparisonList;
        private bool _isopen;
        #endregion

        #region Public Properties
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
        public SpecialisedObservableCollection<AgentsInvoiceComparisonDummyViewModel> ComparisonList
        {
            get { return _comparisonList; }
            set { Set(() => ComparisonList, ref _comparisonList, value); }
        }

        public bool IsOpen
        {
            get { return _isopen; }
            set { Set(() => IsOpen, ref _isopen, value); }
        }

        private RelayCommand<InvoiceHeaderViewModel> _showInvoiceDetailsCommand;
        public RelayCommand<InvoiceHeaderViewModel> ShowInvoiceDetailsCommand => _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<InvoiceHeaderViewModel>(ShowInvoiceDetail));

        #endregion
        /// <summary>
        /// Only the advances list is created here; ComparisonList stays null until a refresh finds
        /// advances.
        /// </summary>
        public AgentsInvoiceSidePanelViewModel()
        {
            LinkedAdvancesList = new SpecialisedObservableCollection<InvoiceHeaderViewModel>();
        }

        /// <summary>
        /// The one flag sets both IsVisible and IsEnabled, so a hidden panel is also disabled.
        /// </summary>
        public AgentsInvoiceSidePanelViewModel(INavigationContext context, bool isDetailIvisible)
            : base(context)
        {
            LinkedAdvancesList = new SpecialisedObservableCollection<InvoiceHeaderViewModel>();
            IsVisible = isDetailIvisible;
            IsEnabled = isDetailIvisible;
        }
        public void ShowInvoiceDetail(InvoiceHeaderViewModel selectedInvoice)
        {
            // The permission from this module security key is passed to the dialog as its edit
            // permission. It is read before the null check, so it is looked up even when no dialog
            // opens.
            var editPermision = VMService.ModuleService.GetSecurityKey("Invoicing", "A28D2982-9644-42C4-983B-0D71C5EC8ADB").Permission;
            // A null selection or a blank voucher number opens nothing.
            if (selectedInvoice != null && !string.IsNullOrWhiteSpace(selectedInvoice.VoucherNumber))
                VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, _accountingCompanyId,
                                                                             selectedInvoice.VoucherNumber, null, editPermision, false, null, false);
        }
        protected override async Task Refresh(NonPOInvoiceForApprovalViewModel entity, CancellationToken token)
        {
            // The incoming token is replaced by a fresh one from the base class. Releasing does not
            // cancel an earlier refresh still in flight, so each step below stops once another
            // invoice has been selected.
            ReleaseCurrentCancelationToken();
            token = GetCurrentCancellationToken();
            AddIsBusy();
            List<InvoiceHeader> invoiceList = null;
            List<InvoiceHeaderViewModel> invoiceHeaderList = new List<InvoiceHeaderViewModel>();
            try
            {
                invoiceList = await VMService.DataService.AccountsServiceCoreAPI.GetLinkedAdvancesForAgentInvoices(new GetLinkedAdvancesForAgentInvoicesRequest { CoyId = entity.AccountingCompanyId, VoucherNo = entity.InvoiceVoucherNumber }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Sits in finally, so the busy count is decremented even if the call throws an
                // error other than cancellation.
                RemoveIsBusy();
            }
            // A cancelled call leaves invoiceList null. This check also discards results that
            // arrive after Entity has changed.
            if (token.IsCancellationRequested || entity != Entity)
                return;
            // When the list is null, currency, company id and _advanceTotal keep their values from
            // an earlier refresh, but the comparison row is not built because invoiceHeaderList
            // stays empty.
            if (invoiceList != null)
            {
                invoiceHeaderList = invoiceList.Select(ba => new InvoiceHeaderViewModel(ba, NavigationContext)).ToList();
                // Null amounts are skipped; for example, advances of 100, null and 50 give 150.
                _advanceTotal = invoiceList.Sum(x => x.Amount) ?? 0;
                InvoiceCurrency = entity.InvoiceCurrency;
                _accountingCompanyId = entity.AccountingCompanyId;
            }

            // The second call gets its own token, so its cancellation is tracked separately from
            // the first call.
            ReleaseCurrentCancelationToken();
            token = GetCurrentCancellationToken();

            InvoiceHeaderEntityDetail invoicedetails = new InvoiceHeaderEntityDetail();
            // Zeroed first, so a cancelled or empty detail fetch cannot carry over the previous
            // invoice's total.
            _invoiceTotal = 0;
            AddIsBusy();
            try
            {
                invoicedetails = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceByCoyAndVoucher(entity.AccountingCompanyId, entity.InvoiceVoucherNumber, token);
            }
            catch (OperationCanceledException) { }
            RemoveIsBusy();
            if (token.IsCancellationRequested || entity != Entity)
                return;
            if (invoicedetails != null && invoicedetails.InvoiceDetails != null && invoicedetails.InvoiceDetails.Any())
            {
                // Credit lines are excluded; for example, lines of 200 and 300 plus a credit line
                // of 50 give 500.
                _invoiceTotal = invoicedetails.InvoiceDetails.Where(x => !x.IsCreditLine).Sum(x => x.IndAmountCurr) ?? 0;
            }

            // The list is replaced even when no advances were returned; it then becomes an empty list
            // rather than keeping stale rows.
            LinkedAdvancesList = new SpecialisedObservableCollection<InvoiceHeaderViewModel>(NavigationContext, invoiceHeaderList);

            // The property was just assigned, so in practice only the Any test decides which
            // branch runs.
            if (LinkedAdvancesList != null && LinkedAdvancesList.Any())
            {
                ComparisonList = new SpecialisedObservableCollection<AgentsInvoiceComparisonDummyViewModel>();
                AgentsInvoiceComparisonDummyViewModel result = new AgentsInvoiceComparisonDummyViewModel();
                result.AdvanceAmount = _advanceTotal;
                // Balance is the entity's invoice amount as given, not a difference computed from
                // the two totals.
                result.Balance = entity.InvoiceAmount;
                result.InvoiceAmount = _invoiceTotal;
                result.InvoiceCurrency = InvoiceCurrency;
                ComparisonList.Add(result);
            }
            else
            {
                if (ComparisonList != null)
                {
                    // The old comparison row is cleaned up, but the property still refers to that
                    // collection.
                    ComparisonList.Cleanup();
                }
            }
        }

        /// <summary>
        /// Empties the collections but keeps the instances, so bindings to them stay attached.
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

        public override void Cleanup()
        {
            // Each list is cleaned up and then set to null before base.Cleanup runs, so Reset or
            // Refresh afterwards must cope with null lists.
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
    }
}
