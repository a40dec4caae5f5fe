/*
 * Drives a non-PO invoice tab for a vessel filter entry. Refresh reads one-shot options from the
 * entity's OtherIdentifiers dictionary and removes them once read. It then loads the user's
 * authorisation limits and, for a vessel entry with a company id, its vessel management details.
 * From these it builds and refreshes a TreeDetailNonPOViewModel. Branch, company, fleet, all and
 * accounting-company-type entries take a different path that hides the detail grid. Cleanup
 * releases the child view models, the cached lists and the vessel-changed callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO;
using EvraTo.Framework.Common.Module.Patterns.Tabs;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselInvoiceManagement
{

    public class VesselNonPOTabViewModel : TabItemViewModel<VesselFilterItem>
    {
        #region VARIABLE

        /// <summary>
        /// Refresh does its loading only while this is false, and resets it to false when it
        /// finishes.
        /// </summary>
        bool isDataLoaded = default(bool);
        bool _isInitialLoad = true;
        bool _nonPODetailGridIsVisible;
        bool _nonPOHeaderGridIsVisible;
        bool _isShowAllDepartment = false;
        
        NonPO.TreeHeaderNonPOViewModel _treeHeaderNonPOData;
        TreeDetailNonPOViewModel _treeDetailNonPOInvoice;

        private List<int> _userLimitList;

        private List<AccountVesselManagementDetail> _vesManagementDetails;

        private Action<UserMenuItem> _vesselChanged;

        #endregion

        #region PROPERTIES
        /// <summary>
        /// True when the entity type is Fleet, Company, AccountingCompanyType or Branch; the
        /// negated inequalities reduce to membership in those four types. A null Parameter or
        /// Entity gives false.
        /// </summary>
        public bool IsFleetColumnVisible
        {
            get
            {
                return Parameter != null && Parameter.Entity != null && (
                    !(Parameter.Entity.UserMenuItemType != UserMenuItemType.Fleet &&
                    Parameter.Entity.UserMenuItemType != UserMenuItemType.Company &&
                    Parameter.Entity.UserMenuItemType != UserMenuItemType.AccountingCompanyType) ||
                    Parameter.Entity.UserMenuItemType == UserMenuItemType.Branch);
            }
        }

        /// <summary>
        /// Uses the same four-type test as IsFleetColumnVisible. For example, a Fleet entry shows
        /// its own DisplayText as the title, while a Vessel entry gets "Vessels".
        /// </summary>
        public string FleetColumnTitle
        {
            get
            {
                return Parameter != null && Parameter.Entity != null && (
                    !(Parameter.Entity.UserMenuItemType != UserMenuItemType.Fleet &&
                    Parameter.Entity.UserMenuItemType != UserMenuItemType.Company &&
                    Parameter.Entity.UserMenuItemType != UserMenuItemType.AccountingCompanyType) ||
                    Parameter.Entity.UserMenuItemType == UserMenuItemType.Branch) ?
                        Parameter.Entity.DisplayText : "Vessels";
            }
        }

        public bool IsInitialLoad
        {
            get
            {
                return _isInitialLoad;
            }
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        public bool NonPODetailGridIsVisible
        {
            get
            {
                return _nonPODetailGridIsVisible;
            }
            set
            {
                Set(() => NonPODetailGridIsVisible, ref _nonPODetailGridIsVisible, value);
            }
        }

        public bool NonPOHeaderGridIsVisible
        {
            get
            {
                return _nonPOHeaderGridIsVisible;
            }
            set
            {
                Set(() => NonPOHeaderGridIsVisible, ref _nonPOHeaderGridIsVisible, value);
            }
        }
        public NonPO.TreeHeaderNonPOViewModel TreeHeaderNonPOData
        {
            get
            {
                return _treeHeaderNonPOData;
            }
            set
            {
                Set(() => TreeHeaderNonPOData, ref _treeHeaderNonPOData, value);
            }
        }
        public TreeDetailNonPOViewModel TreeDetailNonPOInvoice
        {
            get
            {
                return _treeDetailNonPOInvoice;
            }
            set
            {
                Set(() => TreeDetailNonPOInvoice, ref _treeDetailNonPOInvoice, value);
            }
        }

        /// <summary>
        /// Set returns true only when the value really changes, so Refresh runs again only on an
        /// actual toggle. Refresh itself writes the backing field directly, so it does not re-enter
        /// this setter.
        /// </summary>
        public bool IsShowAllDepartment
        {
            get
            {
                return _isShowAllDepartment;
            }
            set
            {
                if (Set(() => IsShowAllDepartment, ref _isShowAllDepartment, value))
                {
                    Refresh(Parameter);
                }
            }
        }
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Keeps the vessel-changed callback until Cleanup drops it; the tab title is fixed.
        /// </summary>
        public VesselNonPOTabViewModel(INavigationContext context, Action<UserMenuItem> vesselChanged) : base(context, "NON PO INVOICE", false)
        {
            _vesselChanged = vesselChanged;
        }

        /// <summary>
        /// Parameterless constructor for the designer; header data is only created when running in
        /// design mode.
        /// </summary>
        public VesselNonPOTabViewModel() : base(NavigationContext.DesignContext(), "NON PO INVOICE", false)
        {
            if (IsInDesignMode)
            {
                TreeHeaderNonPOData = new Start.InvoiceManagement.NonPO.TreeHeaderNonPOViewModel();
            }
        }
        #endregion

        #region OVERRIDES
        /// <summary>
        /// Rebuilds the detail view model from the filter entry. Results from awaited service calls
        /// are discarded if their token has been cancelled by the time they return.
        /// </summary>
        public async override void Refresh(VesselFilterItem parameter)
        {
            // Drops the previous vessel's management details first, so a new entry never inherits
            // an old vessel name or list.
            if (_vesManagementDetails != null)
            {
                _vesManagementDetails.Clear();
                _vesManagementDetails = null;
            }
            if (!isDataLoaded)
            {
                // The previous detail view model is cleared and released before a new one is
                // built.
                if (TreeDetailNonPOInvoice != null)
                {
                    TreeDetailNonPOInvoice.Clear();
                    TreeDetailNonPOInvoice = null;
                }

                if (parameter != null)
                {
                    string selectedInvoiceVoucher = null;
                    string coyId = null;

                    // Branch, Company, Fleet, All and AccountingCompanyType entries take this
                    // branch and show no detail grid; other types, such as Vessel, load invoices.
                    // Entity is read here before any null check, so callers must supply one.
                    if (parameter != null && !(parameter.Entity.UserMenuItemType != UserMenuItemType.Branch && 
                        parameter.Entity.UserMenuItemType != UserMenuItemType.Company && 
                        parameter.Entity.UserMenuItemType != UserMenuItemType.Fleet && 
                        parameter.Entity.UserMenuItemType != UserMenuItemType.All) || parameter.Entity.UserMenuItemType == UserMenuItemType.AccountingCompanyType)
                    {
                        base.Refresh(null);
                        NonPODetailGridIsVisible = false;
                    }
                    else
                    {
                        bool showAgedInvoices = default(bool);
                        List<InvoiceApprovalStatus> invoiceStatus = null;
                        UserMenuItem menuItem = null;
                        if (parameter.Entity != null)
                        {
                            // Each recognised key is read and then removed, so the option applies
                            // to this refresh only. A later refresh, such as one from toggling
                            // IsShowAllDepartment, runs without it. The casts expect the stored
                            // values to have exactly these types.
                            if (parameter.Entity.OtherIdentifiers != null && parameter.Entity.OtherIdentifiers.Any())
                            {
                                if (parameter != null && parameter.Entity.OtherIdentifiers.ContainsKey("InvoiceApprovalStatus"))
                                {
                                    invoiceStatus = (List<InvoiceApprovalStatus>)parameter.Entity.OtherIdentifiers["InvoiceApprovalStatus"];
                                    parameter.Entity.OtherIdentifiers.Remove("InvoiceApprovalStatus");
                                }

                                if (parameter != null && parameter.Entity.OtherIdentifiers.ContainsKey("ShowAllDepartments"))
                                {
                                    // The backing field and a manual change notification are used
                                    // instead of the property setter, which would start a nested
                                    // Refresh.
                                    _isShowAllDepartment = (bool)parameter.Entity.OtherIdentifiers["ShowAllDepartments"];
                                    RaisePropertyChanged(() => IsShowAllDepartment);

                                    parameter.Entity.OtherIdentifiers.Remove("ShowAllDepartments");
                                }

                                if (parameter != null && parameter.Entity.OtherIdentifiers.ContainsKey("ShowAgedInvoices"))
                                {
                                    showAgedInvoices = (bool)parameter.Entity.OtherIdentifiers["ShowAgedInvoices"];
                                    parameter.Entity.OtherIdentifiers.Remove("ShowAgedInvoices");
                                }

                                // A non-empty voucher number becomes the default selection in the
                                // detail list.
                                if (parameter.Entity.OtherIdentifiers.ContainsKey("Invoice") && parameter.Entity.OtherIdentifiers.FirstOrDefault().Value != null &&
                                    !string.IsNullOrEmpty(parameter.Entity.OtherIdentifiers.FirstOrDefault().Value.ToString()))
                                {
                                    selectedInvoiceVoucher = (parameter.Entity.OtherIdentifiers["Invoice"] ?? string.Empty).ToString();
                                    parameter.Entity.OtherIdentifiers.Remove("Invoice");
                                }
                                // CoyId is not removed, so later refreshes of the same entry keep
                                // the same company id.
                                if (parameter.Entity.OtherIdentifiers.ContainsKey("CoyId"))
                                    coyId = (string)(parameter.Entity.OtherIdentifiers["CoyId"] ?? null);
                            }

                            // If this token is cancelled while the limits are loading, the refresh
                            // stops before any view model is built.
                            var token = CreateCurrentCancelationToken();

                            await Task.WhenAll(new[] { GetAuthLevelOfUser(token) });
                            if (token.IsCancellationRequested)
                                return;

                            // Vessel entries release the first token and use a fresh one for the
                            // management-details lookup.
                            if (parameter.Entity.UserMenuItemType == UserMenuItemType.Vessel)
                            {
                                ReleaseCurrentCancelationToken();
                                var newtoken = CreateCurrentCancelationToken();
                                await GetVesManagementDetails(coyId, newtoken);
                                if (newtoken.IsCancellationRequested)
                                    return;
                            }

                        }

                        // Copies type, children, display text, child flag and identifier from the
                        // entity into the menu item given to the detail view model.
                        if (menuItem == null)
                            menuItem = new UserMenuItem
                            {
                                UserMenuItemType = parameter.Entity.UserMenuItemType,
                                Children = parameter.Entity.Children,
                                DisplayText = parameter.Entity.DisplayText,
                                HasChildren = parameter.Entity.HasChildren,
                                Identifier = parameter.Entity.Identifier,
                            };
                        var nonPOInput = new TreeDetailNonPOInputParameterViewModel();
                        nonPOInput.AccountingCompanyId = coyId;
                        // Takes the vessel name from the first management detail, or an empty
                        // string when there is no company id or no details came back.
                        nonPOInput.VesselEntityName = _vesManagementDetails != null && _vesManagementDetails.Any() ? _vesManagementDetails.First().WelnerenVesselName : String.Empty;
                        nonPOInput.IsForEntityAccountingCompany = false;
                        nonPOInput.MenuItem = menuItem;
                        nonPOInput.UserLimitList = _userLimitList;
                        nonPOInput.VesManagementDetailsList = _vesManagementDetails;
                        nonPOInput.DefaultSelectedVoucher = selectedInvoiceVoucher;
                        // Owner company type, non-PO invoice type and the chat display are fixed
                        // for this tab.
                        nonPOInput.CoyType = VesselEntityType.Owner;
                        nonPOInput.Status = invoiceStatus;
                        nonPOInput.ShowAgedInvoices = showAgedInvoices;
                        nonPOInput.AwaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.NonPO;
                        nonPOInput.ShowVChatOnView = true;

                        TreeDetailNonPOInvoice = new TreeDetailNonPOViewModel(NavigationContext, nonPOInput);
                        // The flag is copied before the child's Refresh, so the child's first load
                        // already honours it.
                        TreeDetailNonPOInvoice.IsShowAllDepartment = _isShowAllDepartment;
                        RaisePropertyChanged(() => TreeDetailNonPOInvoice.IsShowAllDepartment);
                        TreeDetailNonPOInvoice.Refresh();
                        // select voucher in list
                        if (selectedInvoiceVoucher != null && parameter != null)
                        {
                            // One-shot handler that selects the row whose voucher matches; if none
                            // matches, SelectedItem becomes null. It then replaces itself with
                            // SetSelectedItem. For example, voucher "V1" is selected after the
                            // first load only, and later reloads use the child's own selection
                            // logic.
                            TreeDetailNonPOInvoice.OnRefreshComplete = () =>
                            {

                                if (TreeDetailNonPOInvoice != null && TreeDetailNonPOInvoice.Any())
                                {
                                    TreeDetailNonPOInvoice.SelectedItem = TreeDetailNonPOInvoice.Where(x =>
                                        x.InvoiceVoucherNumber == selectedInvoiceVoucher).FirstOrDefault();

                                    TreeDetailNonPOInvoice.OnRefreshComplete = TreeDetailNonPOInvoice.SetSelectedItem;

                                }
                            };
                        }

                        // The base refresh receives the parameter only after the detail view model
                        // has been built.
                        base.Refresh(parameter);

                        NonPOHeaderGridIsVisible = false;
                        NonPODetailGridIsVisible = true;

                        // Both fleet column properties depend on Parameter, which the base refresh
                        // has just updated, so bindings are told to re-read them.
                        RaisePropertyChanged(() => IsFleetColumnVisible);
                        RaisePropertyChanged(() => FleetColumnTitle);

                    }

                    // Raised on both paths so the view picks up the grid visibility.
                    RaisePropertyChanged(() => NonPODetailGridIsVisible);
                }
            }

            // Resets the flag so the next call loads again.
            isDataLoaded = false;
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Loads the user's authorisation limits into _userLimitList. The busy counter is always
        /// balanced in finally. If the call is cancelled, the exception is swallowed and the
        /// previous list stays in place.
        /// </summary>
        private async Task GetAuthLevelOfUser(CancellationToken token)
        {

            AddIsBusy();

            try
            {
                _userLimitList = await VMService.DataService.AccountsServiceCoreAPI.GetAuthLevelOfUser(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {

                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Looks up management details only for a non-blank company id. Otherwise
        /// _vesManagementDetails stays null after the reset at the start of Refresh. A null result
        /// also leaves it unchanged, and cancellation is swallowed.
        /// </summary>
        private async Task GetVesManagementDetails(string coyId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(coyId))
            {

                AddIsBusy();

                try
                {
                    List<AccountVesselManagementDetail> result = await VMService.DataService.AccountsServiceCoreAPI.GetVesselManagementByAccId(coyId, token);

                    if (result != null)
                    {
                        // Keeps a separate list built from the service result.
                        _vesManagementDetails = result.ToList();
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Clears and releases the header and detail view models and both cached lists, drops the
        /// callback, then runs the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            CleanupTreeHeaderNonPOData();
            if (TreeDetailNonPOInvoice != null)
            {
                TreeDetailNonPOInvoice.Clear();
                TreeDetailNonPOInvoice = null;
            }

            if (_vesManagementDetails != null)
            {
                _vesManagementDetails.Clear();
                _vesManagementDetails = null;
            }

            if (_userLimitList != null)
            {
                _userLimitList.Clear();
                _userLimitList = null;
            }

            if (_vesselChanged != null)
            {
                _vesselChanged = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Lets the header view model clean itself up before releasing the reference.
        /// </summary>
        private void CleanupTreeHeaderNonPOData()
        {
            if (TreeHeaderNonPOData != null)
            {
                TreeHeaderNonPOData.Cleanup();
                TreeHeaderNonPOData = null;
            }
        }
        #endregion
    }
}
