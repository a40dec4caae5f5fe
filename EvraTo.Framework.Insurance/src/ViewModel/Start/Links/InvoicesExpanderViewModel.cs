/*
 * Shows an expander listing the claim invoice summaries linked to an insurance record. Each
 * Refresh replaces the list with view models built from the given summaries, sets the title count
 * and makes sure the expander is visible. The ledger access flag is fixed at construction and
 * exposed for binding.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Insurance.ViewModel.Start.Data;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Links
{
    public class InvoicesExpanderViewModel : InsuranceLinkExpanderViewModel
    {
        private bool _hasLedgerAccess;
        private SpecialisedObservableCollection<ClaimInvoiceSummaryViewModel> _invoices;
        private string _accountingCompanyId, _auxCode;

        #region Properties
        public bool HasLedgerAccess
        {
            get => _hasLedgerAccess;
            set => Set(() => HasLedgerAccess, ref _hasLedgerAccess, value);
        }

        public SpecialisedObservableCollection<ClaimInvoiceSummaryViewModel> Invoices
        {
            get => _invoices;
            set => Set(() => Invoices, ref _invoices, value);
        }

        public string AccountingCompanyId
        {
            get => _accountingCompanyId;
            set => Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
        }

        public string AuxCode
        {
            get => _auxCode;
            set => Set(() => AuxCode, ref _auxCode, value);
        }

        #endregion Properties

        #region Constructor
        public InvoicesExpanderViewModel(INavigationContext context, string title, bool hasModuleAccess) : base(context, title)
        {
            // Stores the module access flag passed by the caller, unchanged.
            HasLedgerAccess = hasModuleAccess;
            SetInfoIconText(null); // Make the tooltip button for this Expander invisible
            Invoices = new SpecialisedObservableCollection<ClaimInvoiceSummaryViewModel>(context);
        }

        #endregion Constructor

        #region Refresh
        /// <summary>
        /// A null or empty list leaves the collection empty; the title then shows 0 and the
        /// expander is still shown.
        /// </summary>
        public void Refresh(List<ClaimInvoiceSummary> claimInvoices)
        {
            // The collection is recreated if Cleanup has released it, so Refresh still works after
            // Cleanup.
            if (_invoices == null)
                Invoices = new SpecialisedObservableCollection<ClaimInvoiceSummaryViewModel>(NavigationContext);
            // Old items are cleaned up before they are removed from the collection.
            Invoices.CleanupItems();
            Invoices.Clear();

            // Add the Claim Invoice Summary data to the Invoices List
            if (claimInvoices != null && claimInvoices.Any())
                Invoices.AddRange(claimInvoices.Select(x => new ClaimInvoiceSummaryViewModel(x, NavigationContext)).ToList());

            // The count comes from the collection after the new items are added.
            int itemCount = Invoices != null ? Invoices.ItemsCount : 0;

            SetTitle(itemCount);
            if (!IsExpanderVisible)
                ShowExpander();
        }
        #endregion Refresh
        /// <summary>
        /// Cleans up the collection and its items, then drops the reference.
        /// </summary>
        public override void Cleanup()
        {
            if (_invoices != null)
            {
                _invoices.Cleanup();
                _invoices = null;
            }
            base.Cleanup();
        }
    }
}
