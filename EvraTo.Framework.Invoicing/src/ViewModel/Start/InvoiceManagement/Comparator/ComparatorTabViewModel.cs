/*
 * Drives a comparator tab whose content switches between a summary view and an invoice comparator
 * list, based on a vessel filter item. Each refresh first asks the accounts service whether the
 * item's accounting company is inactive. It then picks and configures the detail view from the
 * item's menu type, its identifiers and the pending-authorisation flag, refreshes that view, and
 * only then runs the base refresh. The two child view models are created lazily, kept for reuse
 * and released in Cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel;
using EvraTo.Framework.Common.NavigationArguments;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Comparator
{
    public class ComparatorTabViewModel : TabItemViewModel<VesselFilterItem>
    {

        #region Private Member

        /// <summary>
        /// Holds whichever child is currently shown: the comparator list or the summary.
        /// </summary>
        private DetailViewModel _detailView;

        private bool _showAuthorisationPendingInvoiceOnly;

        /// <summary>
        /// Toggle button kept in step with ShowAuthorisationPendingInvoiceOnly on each detail
        /// refresh, when it has been set.
        /// </summary>
        public MenuItemToggleButton AuthorisedPending;

        /// <summary>
        /// One-shot filter: when set, the next detail refresh takes its pending flag from it and
        /// then clears it.
        /// </summary>
        private InvoiceComparatorFilter _invoiceComparatorFilter;

        private ComparatorSummaryViewModel _comparatorSummaryView;

        private InvoiceComparatorListViewModel _invoiceComparatorList;

        /// <summary>
        /// Callback run on both selection and unselection of the tab; it may be null.
        /// </summary>
        private Action _comparatorTabSeleted;

        /// <summary>
        /// Written by the company check and copied into the list on each detail refresh; if a
        /// lookup returns no result, the previous value stays.
        /// </summary>
        public bool IsCoyInactive = false;
        #endregion Private Member

        #region Public Properties


        public DetailViewModel DetailView
        {
            get { return _detailView; }
            set { Set(() => DetailView, ref _detailView, value); }
        }

        public bool ShowAuthorisationPendingInvoiceOnly
        {
            get { return _showAuthorisationPendingInvoiceOnly; }
            set
            {
                Set(() => ShowAuthorisationPendingInvoiceOnly, ref _showAuthorisationPendingInvoiceOnly, value);
            }
        }

        #endregion Public Properties
        

        #region Constructor
        /// <summary>
        /// The callback may be null, since every call to it goes through the null-conditional
        /// operator.
        /// </summary>
        public ComparatorTabViewModel(INavigationContext context, Action comparatorTabSeleted)
            : base(context, "COMPARATOR (PO)",false)
        {
            _comparatorTabSeleted = comparatorTabSeleted;
        }

        /// <summary>
        /// designer only
        /// </summary>
        public ComparatorTabViewModel() : base(NavigationContext.DesignContext(), "COMPARATOR (PO)",false)
        {

        }
        #endregion Constructor

        #region Public Method

        /// <summary>
        /// The company check is awaited first so that IsCoyInactive is current before
        /// RefreshSummaryView copies it into the list. Because the method is async void, callers
        /// continue without waiting, and base.Refresh runs only after the lookup finishes.
        /// </summary>
        public override async void Refresh(VesselFilterItem parameter)
        {
            await CheckCoyIsActiveOrInactive(parameter);

            RefreshSummaryView(parameter);

            base.Refresh(parameter);
        }

        /// <summary>
        /// Only a non-blank CoyId entry triggers the service lookup; any missing piece resets
        /// IsCoyInactive to false.
        /// </summary>
        private async Task CheckCoyIsActiveOrInactive(VesselFilterItem parameter)
        {
            // Checks the incoming parameter, since base.Refresh has not yet stored it in Parameter.
            if (parameter != null && parameter.Entity != null
                  && parameter.Entity.OtherIdentifiers != null && parameter.Entity.OtherIdentifiers.Any()
                  && parameter.Entity.OtherIdentifiers.ContainsKey("CoyId") && !string.IsNullOrWhiteSpace(Convert.ToString(parameter.Entity.OtherIdentifiers["CoyId"])))
            {
                 // The blank test accepts any value through Convert.ToString, but this cast needs
                 // the entry to actually be a string.
                 await GetAccCompanyAdditionalInfo((string)parameter.Entity.OtherIdentifiers["CoyId"]);

            }
            else
            {
                IsCoyInactive = false;
            }
        }

        /// <summary>
        /// Cancellation leaves result null, so IsCoyInactive keeps its last value; exceptions other
        /// than cancellation propagate to Refresh.
        /// </summary>
        private async Task GetAccCompanyAdditionalInfo(string coyId)
        {
            AccountingCompanyDetail result = null;

            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, GetCurrentCancellationToken());

            }
            catch (OperationCanceledException) { }
            finally
            {
            }
           
            if (result != null)
            {
                IsCoyInactive = result.IsInactive;
            }
        }

        protected override void OnSelected()
        {
            _comparatorTabSeleted?.Invoke();
            base.OnSelected();
        }

        protected override void OnUnSelected()
        {
            _comparatorTabSeleted?.Invoke();
            base.OnUnSelected();
        }
        /// <summary>
        /// Looks up management vessels for an accounting company and wraps the first one, with the
        /// busy counter raised during the call. Cancellation yields an empty scroll item with no
        /// entity, and an empty list passes FirstOrDefault's default into the wrapper.
        /// </summary>
        private async Task<BaseScrollItem<VesselLookupWrapper>> GetVesselFromAccoutingCompany(string accoutingCompanyId)
        {
            var vesselFilter = new ManagementVesselFilter { AccountingCompanyId = accoutingCompanyId };

            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            List<ManagementVesselDetail> items = null;
            try
            {
                items = await VMService.DataService.VesselServiceCoreAPI.GetManagementVesselLookup(vesselFilter, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Busy is removed however the lookup ends.
                RemoveIsBusy();
            }
            if (items != null)
            {
                var item = new BaseScrollItem<VesselLookupWrapper>();
                item.Entity = new VesselLookupWrapper(items.FirstOrDefault());
                return item;
            }

            return new BaseScrollItem<VesselLookupWrapper>();
        }

        /// <summary>
        /// Chooses and configures the detail view. For example, with the flag true and no pending
        /// filter, a Vessel item clears the flag (its type is not AwaitingPayment) yet still shows
        /// the list, because Vessel items always get the list. A null parameter changes nothing.
        /// </summary>
        private void RefreshSummaryView(VesselFilterItem parameter)
        {
            if (parameter != null)
            {
                if (_invoiceComparatorFilter != null)
                {
                    // The filter's request is honoured only when the module security key grants
                    // permission.
                    ShowAuthorisationPendingInvoiceOnly = _invoiceComparatorFilter.ShowAuthorisationPendingInvoiceOnly &&
                        VMService.ModuleService.GetSecurityKey("Invoicing", "8BAE1B1A-C5BA-4BBB-9E2F-77E865F9D3BC").Permission;

                    if (ShowAuthorisationPendingInvoiceOnly)
                    {
                        GetAuthorisationPendingInvoices();
                    }
                }
                else
                {
                    // Without a filter, the flag survives only for AwaitingPayment items, such as
                    // the one SwtichAuthorisationPendingInvoices sends.
                    ShowAuthorisationPendingInvoiceOnly = ShowAuthorisationPendingInvoiceOnly && parameter.Entity.UserMenuItemType == UserMenuItemType.AwaitingPayment;
                }

                if (AuthorisedPending != null)
                {
                    AuthorisedPending.IsChecked = ShowAuthorisationPendingInvoiceOnly;
                }

                // The list is shown for Vessel items or while the flag is on; every other case
                // gets the summary.
                if (ShowAuthorisationPendingInvoiceOnly || parameter.Entity.UserMenuItemType == UserMenuItemType.Vessel)
                {

                    if (_invoiceComparatorList == null)
                    {
                        _invoiceComparatorList = new InvoiceComparatorListViewModel(NavigationContext);
                    }

                    _invoiceComparatorList.InvoiceComparatorList.VesselId = parameter.Entity.Identifier;
                    _invoiceComparatorList.InvoiceComparatorList.DisplayText = parameter.Entity.DisplayText;
                    // CoyId must hold a string here, because a cast of any other type throws.
                    _invoiceComparatorList.InvoiceComparatorList.AccountingCompanyId = parameter.Entity.OtherIdentifiers != null && parameter.Entity.OtherIdentifiers.Any() && parameter.Entity.OtherIdentifiers.ContainsKey("CoyId") ? (string)parameter.Entity.OtherIdentifiers["CoyId"] : null;
                    _invoiceComparatorList.InvoiceComparatorList.IsCoyInactive = IsCoyInactive;

                    var incId = parameter.Entity.OtherIdentifiers != null && parameter.Entity.OtherIdentifiers.Any() && parameter.Entity.OtherIdentifiers.ContainsKey("Invoice") ? (string)parameter.Entity.OtherIdentifiers["Invoice"] : null;

                    _invoiceComparatorList.InvoiceComparatorList.IncId = incId;

                    // The aged and disputed requests on the summary are one-shot. They are moved
                    // to the list and reset on the summary, so the next refresh clears them on the
                    // list unless they are set again.
                    if (_comparatorSummaryView != null)
                    {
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

                    // Pending-authorisation mode overrides the aged and disputed filters.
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
                    if (_comparatorSummaryView == null)
                    {
                        _comparatorSummaryView = new ComparatorSummaryViewModel(NavigationContext);
                    }

                    DetailView = _comparatorSummaryView;

                }

                // Clearing the filter after the refresh means its settings apply to one refresh
                // only.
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

        /// <summary>
        /// Flips the flag, asks for pending invoices when turning it on, and redraws the detail
        /// with a synthetic AwaitingPayment item so that the flag is kept. Flag on shows the list;
        /// flag off shows the summary. This path skips the company check, so the list gets the last
        /// IsCoyInactive value.
        /// </summary>
        public void SwtichAuthorisationPendingInvoices()
        {
            ShowAuthorisationPendingInvoiceOnly = !ShowAuthorisationPendingInvoiceOnly;
            if (ShowAuthorisationPendingInvoiceOnly)
            {
                GetAuthorisationPendingInvoices();
            }

            RefreshSummaryView(new VesselFilterItem(NavigationContext, null, new UserMenuItem { UserMenuItemType = UserMenuItemType.AwaitingPayment }, false));
        }

        private void GetAuthorisationPendingInvoices()
        {
            // Through the MVVM Light messenger, only recipients registered for UserMenuItemType
            // with this exact token receive the message.
            Messenger.Default.Send<UserMenuItemType>(UserMenuItemType.AwaitingPayment, "Get Authorisation Pending Invoices");
        }

        #endregion

        /// <summary>
        /// Releases both child view models and the shown detail, and drops references to the toggle
        /// button and filter before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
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
            if (DetailView != null)
            {
                DetailView.Cleanup();
                DetailView = null;
            }
            if (AuthorisedPending != null)
            {
                AuthorisedPending = null;
            }
            if (_invoiceComparatorFilter != null)
            {
                _invoiceComparatorFilter = null;
            }
            base.Cleanup();
        }
    }
    /// <summary>
    /// Carries no members beyond a parameterless constructor.
    /// </summary>
    class TreeDetailComparatorViewModel
    {
        public TreeDetailComparatorViewModel() { }

    }

    /// <summary>
    /// Likewise has only a parameterless constructor and no state.
    /// </summary>
    class TreeHeaderComparatorViewModel
    {
        public TreeHeaderComparatorViewModel() { }
    }
}
