/*
 * Runs the side panel of the seafarer recoveries screen, where the user picks an entity or company
 * either from a filter tree or from an accounting company lookup. Refresh builds a new
 * EntityCompanyFilters tree, starts its initialisation by opening it, and once it is initialised
 * selects the first node and its first child. Picking a lookup entry sends a SelectionMessage
 * tagged with the navigation context ID and deselects the tree node, and any value change in the
 * tree clears the lookup, so each source resets the other. The paged list itself stays empty, and
 * Cleanup detaches the tree handlers and releases both sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Models;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    public class SeafarerRecoveriesSideViewModel : SideListViewModel<BaseScrollItem<EntityCompanyFilterItem>>
    {
        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private EntityCompanyFilters _entityCompany;
        private bool _isEntityCompanyOpen;

        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set { Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        }
        
        public EntityCompanyFilters EntityCompany
        {
            get { return _entityCompany; }
        }

        public bool IsEntityCompanyOpen
        {
            get { return _isEntityCompanyOpen; }
            set
            {
                // Set returns true only on a real change, so setting the same value does nothing;
                // closing the panel also reaches the handler, which does nothing once the tree is
                // initialised.
                if (Set(() => IsEntityCompanyOpen, ref _isEntityCompanyOpen, value))
                {
                    OnIsEntityCompanyOpenChanged();
                }
            }
        }

        public SeafarerRecoveriesSideViewModel(INavigationContext navigationContext) : base(navigationContext, "")
        {
            // The callback runs whenever the lookup's selection changes.
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(navigationContext, AccountingCompanyLookup_SelectedItemChanged);
        }

        /// <summary>
        /// GetItems always returns an empty result, because the choices come from EntityCompany and
        /// AccountingCompanyLookup instead.
        /// </summary>
        protected override Task<ScrollResult<List<BaseScrollItem<EntityCompanyFilterItem>>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            return Task.FromResult(ScrollResult<List<BaseScrollItem<EntityCompanyFilterItem>>>.EmptyResult());
        }

        public override void Refresh(object parameter)
        {
            _entityCompany = new EntityCompanyFilters(NavigationContext);
            // If the panel is already open, setting true would not count as a change, so the
            // handler is called directly to initialise the new tree.
            if (IsEntityCompanyOpen)
            {
                OnIsEntityCompanyOpenChanged();
            }
            else
            {
                IsEntityCompanyOpen = true;
            }

            _entityCompany.ValueChanged += EntityCompanys_ValueChanged;
            // EntityCompany has no setter, so the change is raised here by hand.
            RaisePropertyChanged(() => EntityCompany);

            base.Refresh(parameter);
        }

        private void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId))
            {
                var otherIdentifiers = new Dictionary<string, object>();
                // For example, name "North" with ID "A1" gives the text "North - A1" and the type
                // AccountingCompany.
                var selectedEntityCompany = new EntityCompanyFilterItem(NavigationContext, null,
                    new UserMenuItem
                    {
                        DisplayText = !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId) ? selectedItem.AccountingCompanyName + " - " + selectedItem.AccountingCompanyId : "Responsibilities",
                        Identifier = selectedItem.AccountingCompanyId,
                        UserMenuItemType = !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId) ? 
                                                    UserMenuItemType.AccountingCompany : UserMenuItemType.Responsibility,
                        OtherIdentifiers = otherIdentifiers
                    });

                // The message carries the navigation context ID, or an empty string when there is
                // no context.
                GalaSoft.MvvmLight.Messaging.Messenger.Default
                    .Send(new SelectionMessage<EntityCompanyFilterItem>(selectedEntityCompany, NavigationContext != null ? NavigationContext.ID : string.Empty, null));

                // Deselects the tree node so the tree does not show a second selection next to the
                // lookup choice.
                if (EntityCompany != null && EntityCompany.SelectedItem != null)
                {
                    EntityCompany.SelectedItem.IsSelected = false;
                }
            }
            else
            {
                // A selection with a blank ID resets the lookup, while a null selection changes
                // nothing.
                if (selectedItem != null && AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null)
                {
                    AccountingCompanyLookup.SelectedItem = null;
                }
            }
        }

        private void OnIsEntityCompanyOpenChanged()
        {
            // Initialises each tree instance once, and subscribes to Initialised before calling
            // Initialise so that an event raised during the call is not missed.
            if (_entityCompany != null && !_entityCompany.IsInitialised)
            {
                _entityCompany.Initialised += OnTreeInitialize;
                _entityCompany.Initialise();
            }
        }

        /// <summary>
        /// Selects and expands the first root node, then selects its first child if it has one; an
        /// empty tree selects nothing.
        /// </summary>
        private void OnTreeInitialize(object sender, EventArgs e)
        {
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

        private void EntityCompanys_ValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Clear();
            }
        }
        
        /// <summary>
        /// The handlers are detached before the tree is cleared, so clearing cannot reach the
        /// lookup through EntityCompanys_ValueChanged; the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_entityCompany != null)
            {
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
