/*
 * Side filter panel for the comparator that offers two mutually exclusive ways to choose scope: an
 * entity-company tree and an accounting-company lookup. Picking a lookup company unticks the tree
 * entry and wraps the company in a synthetic tree item. Picking a tree entry clears the lookup,
 * and clearing the lookup falls back to the tree's all-account-ids entry. The winner is published
 * as SelectedTreeItem, and each of these changes calls RaiseFilterChange, which invokes
 * ApplyFilterAction so the owner can refresh.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator
{
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Module.Patterns;
    public class EntityInvoiceComparatorSideViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Delegate the owner hooks with += and removes with -=; Cleanup drops any handlers still
        /// attached.
        /// </summary>
        public Action ApplyFilterAction;
        private EntityCompanyFilters _entityCompany;
        private bool _isEntityCompanyOpen;
        public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private EntityCompanyFilterItem _selectedTreeItem;
        /// <summary>
        /// True only while CompanyOnValueChanged clears the lookup. If that clearing reports a
        /// selection change, the flag makes the handler skip the fallback to all account ids, so
        /// the tree choice just made is not undone.
        /// </summary>
        private bool _isClearingAccountingCompany;

        public EntityCompanyFilters EntityCompany => _entityCompany;
        /// <summary>
        /// The open handler runs only when Set reports an actual change of value.
        /// </summary>
        public bool IsEntityCompanyOpen { get => _isEntityCompanyOpen; set { if (Set(() => IsEntityCompanyOpen, ref _isEntityCompanyOpen, value)) { OnIsEntityCompanyOpenChanged(); } } }
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup { get => _accountingCompanyLookup; set => Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }

        public EntityCompanyFilterItem SelectedTreeItem { get => _selectedTreeItem; set => Set(() => SelectedTreeItem, ref _selectedTreeItem, value); }


        public EntityInvoiceComparatorSideViewModel(INavigationContext context) : base(context)
        {
            // Only this constructor wires up the tree and the lookup; the design-time constructor
            // leaves EntityCompany and AccountingCompanyLookup null.
            Initialise();
        }
        public EntityInvoiceComparatorSideViewModel() : base(NavigationContext.DesignContext())
        {
        }
        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke();
        }
        private void Initialise()
        {
            _entityCompany = new EntityCompanyFilters(NavigationContext);
            _entityCompany.ValueChanged += CompanyOnValueChanged;
            _entityCompany.CollectionRangeChanged += OnCollectionRangedChanged;
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompanyLookup_SelectedItemChanged);
        }

        /// <summary>
        /// When the tree's items change in bulk, its current selection is adopted only if no lookup
        /// company is chosen, so a lookup pick is not overridden; the owner is notified either way.
        /// </summary>
        private void OnCollectionRangedChanged(object sender, NotifyCollectionRangeChangedEventArgs<FilterItemTree<UserMenuItem>> eventArgs)
        {
            if (_entityCompany != null && _entityCompany.SelectedItem != null && _entityCompany.SelectedItem.Entity != null &&
               AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem == null)
            {
                SelectedTreeItem = (EntityCompanyFilterItem)_entityCompany.SelectedItem;
            }

            RaiseFilterChange();
        }
        /// <summary>
        /// The selectedItem argument is not read; the handler works from
        /// AccountingCompanyLookup.SelectedItem.
        /// </summary>
        private void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            if (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null && AccountingCompanyLookup.SelectedItem.Entity != null)
            {
                if (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null && EntityCompany != null && EntityCompany.SelectedItem != null)
                {
                    // Unticking the tree entry keeps the two selections exclusive.
                    EntityCompany.SelectedItem.IsSelected = false;
                }

                // The synthetic item shows the name and id, so name Y with id 12 displays as "Y -
                // 12". It carries the id as its Identifier, with type AccountIdList.
                SelectedTreeItem = new EntityCompanyFilterItem(NavigationContext, null,
                    new UserMenuItem()
                    {
                        DisplayText = AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyName + " - " +
                                      AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId,
                        Identifier = AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId,
                        UserMenuItemType = UserMenuItemType.AccountIdList
                    }, true);

                RaiseFilterChange();
            }
            else if (!_isClearingAccountingCompany && AccountingCompanyLookup != null && EntityCompany != null)
            {

                // Falls back in two cases: when the lookup was cleared, or when a lookup selection
                // without an entity sits beside an unticked tree entry. In both cases the tree is
                // set to its all-account-ids entry.
                if (AccountingCompanyLookup.SelectedItem == null ||
                   (EntityCompany.SelectedItem != null &&
                    !EntityCompany.SelectedItem.IsSelected))
                {
                    EntityCompany.SelectFilterByMenuItem(new UserMenuItem() { UserMenuItemType = UserMenuItemType.AllAccountIds });
                    SelectedTreeItem = (EntityCompanyFilterItem)EntityCompany.SelectedItem;
                    RaiseFilterChange();
                }
            }
        }
        private void OnIsEntityCompanyOpenChanged()
        {
            // Initialises the tree lazily on the first open; later toggles find it initialised and
            // do nothing.
            if (_entityCompany != null && !_entityCompany.IsInitialised)
            {
                EntityCompany.Initialise();
            }
        }
        private void CompanyOnValueChanged(
            object sender, Common.Events.EventArgs<Framework.Common.Model.IFilterItem> eventArgs)
        {
            if (_entityCompany != null && _entityCompany.SelectedItem != null && _entityCompany.SelectedItem.Entity != null)
            {
                // The try/finally resets the flag even if clearing the lookup throws.
                _isClearingAccountingCompany = true;
                try
                {
                    AccountingCompanyLookup.SelectedItem = null;
                }
                finally
                {
                    _isClearingAccountingCompany = false;
                }
                SelectedTreeItem = (EntityCompanyFilterItem)_entityCompany.SelectedItem;
            }
            RaiseFilterChange();
        }
        /// <summary>
        /// Drops the owner's callback first, then detaches and cleans the tree before the lookup
        /// and the selected item, leaving those fields null.
        /// </summary>
        public override void Cleanup()
        {
            if (ApplyFilterAction != null) { ApplyFilterAction = null; }
            if (_entityCompany != null)
            {
                _entityCompany.ValueChanged -= CompanyOnValueChanged;
                _entityCompany.CollectionRangeChanged -= OnCollectionRangedChanged;
                _entityCompany.Cleanup();
                _entityCompany = null;
            }
            if (_accountingCompanyLookup != null) { _accountingCompanyLookup.Cleanup(); _accountingCompanyLookup = null; }
            if (_selectedTreeItem != null) { _selectedTreeItem.Cleanup(); _selectedTreeItem = null; }
        }

    }
}
