/*
 * Drives the suspense journal side panel, where a selection comes either from an entity company
 * filter tree or from an accounting company lookup. The scrolling list itself stays empty. The
 * tree is rebuilt on each refresh, initialised once and then preselects its first node. A pick in
 * the lookup is broadcast as a selection message. A pick in either source clears the other, and
 * Cleanup detaches both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries.SuspenseJournal
{
    public class SeafarerSuspenseJournalSideListViewModel : SideListViewModel<BaseScrollItem<EntityCompanyFilterItem>>
    {
        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set { Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        }

        private EntityCompanyFilters _entityCompany;
		public EntityCompanyFilters EntityCompany
        {
            get { return _entityCompany; }
        }

        /// <summary>
        /// Open flag for the tree; only a real change of value starts tree initialisation, which
        /// Refresh has to account for.
        /// </summary>
        private bool _isEntityCompanyOpen;
        public bool IsEntityCompanyOpen
        {
            get { return _isEntityCompanyOpen; }
            set
            {
                if (Set(() => IsEntityCompanyOpen, ref _isEntityCompanyOpen, value))
                {
                    OnIsEntityCompanyOpenChanged();
                }
            }
        } 

        public SeafarerSuspenseJournalSideListViewModel(Common.Services.INavigationContext navigationContext)
            : base(navigationContext, string.Empty)
        {
            // The lookup calls AccountingCompanyLookup_SelectedItemChanged whenever its selection
            // changes.
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(navigationContext, AccountingCompanyLookup_SelectedItemChanged);
        }

        protected override async Task<Framework.Common.ViewModel.ScrollResult<List<BaseScrollItem<EntityCompanyFilterItem>>>> GetItems(DataServices.Shared.Contracts.PagedRequest request, object parameter, CancellationToken token)
        {
            // Selections come from the filter tree and the lookup rather than from paging, so
            // every request returns an empty result.
            return Framework.Common.ViewModel.ScrollResult<List<BaseScrollItem<EntityCompanyFilterItem>>>.EmptyResult();                   
        }

        public override void Refresh(object parameter)
        {
            // Each refresh builds a new, uninitialised tree, and the open-state logic below starts
            // its loading.
            _entityCompany = new EntityCompanyFilters(NavigationContext);
            // Set reports a change only when the value differs, so when the flag is already true
            // the initialisation is called directly rather than through the setter.
            if (IsEntityCompanyOpen)
            {
                OnIsEntityCompanyOpenChanged();
            }
            else
            {
                IsEntityCompanyOpen = true;
            }
            EntityCompany.ValueChanged +=EntityCompanys_ValueChanged;
            // The instance behind the read-only property was replaced, so the view must be told to
            // rebind to it.
            RaisePropertyChanged(() => EntityCompany);
            base.Refresh(parameter);
        }

        private void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // A blank or whitespace id counts as no company chosen.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId))
            {

                var otherIdentifiers = new Dictionary<string, object>();
                // The id is already known to be non-blank, so the item gets the text "name - id"
                // and type CrewConnectCNR; for example, name Main with id M1 gives "Main - M1".
                var message = new SelectionMessage<EntityCompanyFilterItem>(new EntityCompanyFilterItem(NavigationContext, null, new UserMenuItem

                {
                    DisplayText = !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId)
                        ? selectedItem.AccountingCompanyName + " - " + selectedItem.AccountingCompanyId
                        : "Responsibilities",
                    Identifier = selectedItem.AccountingCompanyId,
                    UserMenuItemType = !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId)
                        ? UserMenuItemType.CrewConnectCNR
                        : UserMenuItemType.CrewConnectCNRSL,
                    OtherIdentifiers = otherIdentifiers
                }), NavigationContext != null ? NavigationContext.ID : string.Empty, null);
                // The message goes out on the MVVM Light default messenger, tagged with the
                // navigation context id, or an empty string when there is no context.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<SelectionMessage<EntityCompanyFilterItem>>(message);

                // Deselect the tree node so that only the lookup's choice remains active.
                if (EntityCompany != null && EntityCompany.SelectedItem != null)
                {
                    EntityCompany.SelectedItem.IsSelected = false;
                }
            }
            else
            {
                // A non-null item with a blank id is removed from the lookup's selection.
                if (selectedItem != null && AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null)
                {
                    AccountingCompanyLookup.SelectedItem = null;
                }
            }
        }

        private void OnIsEntityCompanyOpenChanged()
        {
            // A tree instance is initialised only once; the handler runs when its loading
            // finishes.
            if (_entityCompany != null && !_entityCompany.IsInitialised)
            {
                _entityCompany.Initialised += OnTreeInitialize;
                _entityCompany.Initialise();
            }
        }

        private void OnTreeInitialize(object sender, EventArgs e)
        {
            // After loading, select and expand the first root node, then select its first child if
            // it has one, so there is a default selection.
            if (_entityCompany != null && _entityCompany.Any())
            {
                _entityCompany.FirstOrDefault().IsSelected = true;
                _entityCompany.FirstOrDefault().IsExpanded = true;
                if (_entityCompany.FirstOrDefault().Items != null && _entityCompany.FirstOrDefault().Items.Any())
                {
                    _entityCompany.FirstOrDefault().Items.FirstOrDefault().IsSelected = true;
                }
            }
        }


        private void EntityCompanys_ValueChanged(object sender, Common.Events.EventArgs<Common.Model.IFilterItem> e)
        {
            // A pick in the tree clears the lookup, the counterpart of deselecting the tree after
            // a pick in the lookup.
            if (AccountingCompanyLookup!=null)
            {
                AccountingCompanyLookup.Clear();
            } 
        }

        public override void Cleanup()
        {
            if (_entityCompany!=null)
            {
                // Detach both handlers before clearing, so the discarded tree no longer calls back
                // into this view model.
                _entityCompany.ValueChanged -= EntityCompanys_ValueChanged;
                _entityCompany.Initialised -= OnTreeInitialize;
                _entityCompany.Clear();
                _entityCompany = null;
            }
            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.CleanupItems();
                AccountingCompanyLookup.Cleanup();
                AccountingCompanyLookup = null;
            }

            base.Cleanup();
        }
    }
}
