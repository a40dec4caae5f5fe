/*
 * Tab labelled "PENDING (PO)" whose DetailView shows either an entity comparator summary or an
 * invoice comparator list. On each Refresh, RefreshSummaryView picks the child from the menu item
 * type and the authorisation-pending flag, creates it on first use, copies filters into it and
 * refreshes it. The aged and disputed flags set on the summary are handed to the list once and
 * then cleared on the summary. The pending toggle requests data over the MvvmLight messenger. A
 * callback fires on both selection and deselection. Cleanup releases all children.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
    public class EntityComparatorTabViewModel : TabItemViewModel<EntityCompanyFilterItem>
    {
        #region Fields

        private string _eicId;
        private DetailViewModel _detailView;
        private bool _showAuthorisationPendingInvoiceOnly;
        /// <summary>
        /// Callback supplied by the owner; OnSelected and OnUnSelected both invoke it.
        /// </summary>
        private Action _comparatorTabSeleted;

        #endregion

        #region Properties
        public string EicId
        {
            get { return _eicId; }
            set { Set(() => EicId, ref _eicId, value); }
        }

        public DetailViewModel DetailView
        {
            get { return _detailView; }
            set { Set(() => DetailView, ref _detailView, value); }
        }

        public bool ShowAuthorisationPendingInvoiceOnly
        {
            get { return _showAuthorisationPendingInvoiceOnly; }
            set { Set(() => ShowAuthorisationPendingInvoiceOnly, ref _showAuthorisationPendingInvoiceOnly, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Passes the string "PENDING (PO)" and false to the base and keeps the selection callback.
        /// </summary>
        public EntityComparatorTabViewModel(EvraTo.Framework.Common.Services.INavigationContext context, Action comparatorTabSeleted) : base(context, "PENDING (PO)", false)
        {
            _comparatorTabSeleted = comparatorTabSeleted;
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and no callback, so the
        /// selection handlers invoke nothing.
        /// </summary>
        public EntityComparatorTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "PENDING (PO)", false) { }

        #endregion

        #region Commands

        /// <summary>
        /// A public field rather than a property, so assigning it raises no notification. It may
        /// stay null; RefreshSummaryView copies the pending flag into its IsChecked only when it is
        /// set.
        /// </summary>
        public Common.ViewModel.Menu.MenuItemToggleButton AuthorisedPending;

        #endregion

        #region Methods

        /// <summary>
        /// The tab's own detail view is refreshed before the base refresh runs.
        /// </summary>
        public override void Refresh(EntityCompanyFilterItem parameter)
        {
            RefreshSummaryView(parameter);
            base.Refresh(parameter);
        }

        protected override void OnSelected()
        {
            // The same callback runs for selection and deselection, so the receiver cannot tell
            // from the call which one happened.
            _comparatorTabSeleted?.Invoke();
            base.OnSelected();
        }

        protected override void OnUnSelected()
        {
            _comparatorTabSeleted?.Invoke();
            base.OnUnSelected();
        }

        #endregion

        #region Misc

        /// <summary>
        /// Flips the pending flag, sends the pending-invoice request only when the flag turns on,
        /// and then always refreshes with a new filter item of the authorisation-pending type.
        /// Turning on with no held filter keeps the flag true and shows the list. Turning off
        /// yields false, and because that type is not the non-PO invoice type, the summary is
        /// shown.
        /// </summary>
        public void SwtichAuthorisationPendingInvoices()
        {
            ShowAuthorisationPendingInvoiceOnly = !ShowAuthorisationPendingInvoiceOnly;

            if (ShowAuthorisationPendingInvoiceOnly)
            {
                GetAuthorisationPendingInvoices();
            }

            // Refresh
            RefreshSummaryView(new EntityCompanyFilterItem(NavigationContext, null, new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.PeriodEntityOperatingNonPOAuthorisationPending
            }, false));
        }

        private void GetAuthorisationPendingInvoices()
        {
            // Sends the authorisation-pending type as the message with a string token, so only
            // recipients registered with that exact token receive it.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(UserMenuItemType.PeriodEntityOperatingNonPOAuthorisationPending, "Get Entity Authorisation Pending Invoices");
        }

        /// <summary>
        /// Child views are created on first use and then reused by later refreshes; Cleanup
        /// releases them.
        /// </summary>
        private EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.EntityComparatorSummaryViewModel _comparatorSummaryView;
        private EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.EntityInvoiceComparatorListViewModel _invoiceComparatorList;
        private Common.ModuleNavigation.Invoicing.EntityInvoiceComparatorFilter _invoiceComparatorFilter;

        private void RefreshSummaryView(EntityCompanyFilterItem parameter)
        {
            // With a null parameter nothing happens: the flag, the toggle and DetailView all stay
            // as they were.
            if (parameter != null)
            {
                // When a filter object is held, its pending flag wins and, if set, pending
                // invoices are requested again. The held filter is dropped once a child has been
                // refreshed.
                if (_invoiceComparatorFilter != null)
                {
                    // Keep the filters
                    ShowAuthorisationPendingInvoiceOnly = _invoiceComparatorFilter.ShowAuthorisationPendingInvoiceOnly;

                    // Refresh Authorisation Pending Invoice
                    if (ShowAuthorisationPendingInvoiceOnly)
                    {
                        GetAuthorisationPendingInvoices();
                    }
                }
                else
                {
                    // Without a held filter the flag survives only while the menu item is the
                    // authorisation-pending type. Picking any other menu item clears it.
                    ShowAuthorisationPendingInvoiceOnly = ShowAuthorisationPendingInvoiceOnly && parameter.Entity.UserMenuItemType == UserMenuItemType.PeriodEntityOperatingNonPOAuthorisationPending;
                }

                // Refresh Authorisation Pending invoice toggle setting
                if (AuthorisedPending != null)
                {
                    AuthorisedPending.IsChecked = ShowAuthorisationPendingInvoiceOnly;
                }

                // The list is shown when the pending flag is on or the item is the non-PO invoice
                // type; otherwise the summary is shown.
                if (ShowAuthorisationPendingInvoiceOnly || parameter.Entity.UserMenuItemType == UserMenuItemType.PeriodEntityOperatingNonPOInvoice)
                {
                    // Instantiate View Invoice Comparator Detail View
                    if (_invoiceComparatorList == null)
                    {
                        _invoiceComparatorList = new EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.EntityInvoiceComparatorListViewModel(NavigationContext);
                    }

                    // A blank identifier is passed as null rather than as an empty string.
                    _invoiceComparatorList.InvoiceComparatorList.AccountingCompanyId = !string.IsNullOrWhiteSpace(parameter.Entity.Identifier) ? parameter.Entity.Identifier : null;
                    _invoiceComparatorList.InvoiceComparatorList.EicId = EicId;


                    if (_comparatorSummaryView != null)
                    {
                        // One-shot handoff: an aged filter chosen on the summary turns on the
                        // list's aged filter and is cleared on the summary, so the next refresh
                        // does not apply it again.
                        if (_comparatorSummaryView.ShowAgedInvoiceOnly)
                        {
                            _invoiceComparatorList.ShowAgedInvoiceOnly = true;
                            _comparatorSummaryView.ShowAgedInvoiceOnly = false;
                        }
                        else
                        {
                            _invoiceComparatorList.ShowAgedInvoiceOnly = false;
                        }

                        if (_comparatorSummaryView.ShowDisputedInvoiceOnly)
                        {
                            _invoiceComparatorList.ShowDisputedInvoiceOnly = true;
                            _comparatorSummaryView.ShowDisputedInvoiceOnly = false;
                        }
                        else
                        {
                            _invoiceComparatorList.ShowDisputedInvoiceOnly = false;
                        }
                    }

                    // The pending-authorisation view overrides the aged and disputed filters that
                    // were just copied.
                    if (ShowAuthorisationPendingInvoiceOnly)
                    {
                        _invoiceComparatorList.ShowAgedInvoiceOnly = false;
                        _invoiceComparatorList.ShowDisputedInvoiceOnly = false;
                    }

                    _invoiceComparatorList.ShowAuthorisationPendingInvoiceOnly = ShowAuthorisationPendingInvoiceOnly;

                    DetailView = _invoiceComparatorList;
                }
                else
                {
                    // Instantiate Summary View
                    if (_comparatorSummaryView == null)
                    {
                        _comparatorSummaryView = new EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.EntityComparatorSummaryViewModel(NavigationContext);
                    }

                    DetailView = _comparatorSummaryView;
                }

                // Refreshes the chosen child with the same parameter, then drops any held filter
                // so its values apply only once.
                if (DetailView != null)
                {
                    DetailView.Refresh(parameter);

                    if (_invoiceComparatorFilter != null)
                    {
                        _invoiceComparatorFilter = null;
                    }
                }
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// The child views, the toggle and the held filter are each cleaned up and dropped, the
        /// callback is released, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_detailView != null)
            {
                _detailView.Cleanup();
                _detailView = null;
            }

            _comparatorTabSeleted = null;

            if (AuthorisedPending != null)
            {
                AuthorisedPending.Cleanup();
                AuthorisedPending = null;
            }

            if (_invoiceComparatorFilter != null)
            {
                _invoiceComparatorFilter.Cleanup();
                _invoiceComparatorFilter = null;
            }

            if (_comparatorSummaryView != null)
            {
                _comparatorSummaryView.Cleanup();
                _comparatorSummaryView = null;
            }

            if (_invoiceComparatorList != null)
            {
                _invoiceComparatorList.Cleanup();
                _invoiceComparatorList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
