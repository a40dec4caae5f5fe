/*
 * Drives the commitments tab of invoice management. On Refresh it reads one-shot options from the
 * menu item's OtherIdentifiers dictionary, loads the user's authority limits and, for entity
 * menus, vessel-management details, then builds a new TreeDetailNonPOViewModel from those values
 * and refreshes it. Dashboard and all-invoices menu types hide the tab and load nothing. The two
 * loads share one current cancellation token, and Refresh checks it after each await so a
 * superseded run stops before building the tree. Cleanup releases the child tree and the cached
 * lists.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Resource;
#endregion

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Commitments
{
    /// <summary>
    /// Keeps the loaded lists in fields between the data-loading methods and the point where
    /// Refresh builds the input for the child tree.
    /// </summary>
    public class CommitmentsTabViewModel : TabItemViewModel<VesselFilterItem>
    {
        /// <summary>
        /// Backing field for the child tree; each visible Refresh clears and replaces it.
        /// </summary>
        private TreeDetailNonPOViewModel _commitmentCollection;
        /// <summary>
        /// Set to null at the start of every Refresh, and filled only for EntityAllInvoices with a
        /// non-blank company id, so other menu types pass null to the tree.
        /// </summary>
        private List<AccountVesselManagementDetail> _vesManagementDetails;
        /// <summary>
        /// Filled by GetAuthLevelOfUser; if that call is cancelled, the list from the previous load
        /// stays.
        /// </summary>
        private List<int> _userLimitList;
        /// <summary>
        /// Refresh writes this field directly rather than through the setter, so applying the
        /// option does not start a second Refresh.
        /// </summary>
        private bool _isShowAllDepartment = false;
        private bool _commitmentsIsVisible;
        public TreeDetailNonPOViewModel CommitmentCollection
        {
            get { return _commitmentCollection; }
            set
            {
                Set(() => CommitmentCollection, ref _commitmentCollection, value);
            }
        }
        public bool IsShowAllDepartment
        {
            get { return _isShowAllDepartment; }
            set
            {
                // Set returns true only when the value changes, so setting the same value again
                // does not reload; a change reruns the full load with the current filter.
                if (Set(() => IsShowAllDepartment, ref _isShowAllDepartment, value))
                {
                    Refresh(Parameter);
                }
            }
        }
        /// <summary>
        /// False for the dashboard and all-invoices menu types, true for every other type Refresh
        /// handles.
        /// </summary>
        public bool CommitmentsIsVisible
        {
            get
            {
                return _commitmentsIsVisible;
            }
            set
            {
                Set(nameof(CommitmentsIsVisible), ref _commitmentsIsVisible, value);
            }
        }

        public CommitmentsTabViewModel(INavigationContext context) : base(context, "COMMITMENTS", false)
        {

        }

        /// <summary>
        /// Parameterless constructor that uses a design-time navigation context.
        /// </summary>
        public CommitmentsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "COMMITMENTS", false)
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; Refresh returns at the first await
        /// while loading continues in the background.
        /// </summary>
        public async override void Refresh(VesselFilterItem parameter)
        {
            if (_vesManagementDetails != null)
            {
                // The previous vessel list is dropped first, so details for an earlier company
                // never reach the new tree.
                _vesManagementDetails.Clear();
                _vesManagementDetails = null;
            }
            if (parameter != null)
            {
                string selectedInvoiceVoucher = null;
                string coyId = null;
                // These menu types show no commitments: the base is refreshed with null and the
                // tab is hidden.
                if (parameter.Entity.UserMenuItemType == UserMenuItemType.DashboardModuleAllInvoices
                    || parameter.Entity.UserMenuItemType == UserMenuItemType.DashboardModuleAllInvoicesEntity
                    || parameter.Entity.UserMenuItemType == UserMenuItemType.DashboardModuleAllInvoicesSelectedEntity
                    || parameter.Entity.UserMenuItemType == UserMenuItemType.DashboardModuleMyInvoices 
                    || parameter.Entity.UserMenuItemType == UserMenuItemType.MyVesselsAllInvoices)
                {
                    base.Refresh(null);
                    CommitmentsIsVisible = false;
                }
                else
                {

                    if (parameter != null)
                    {
                        var showAgedInvoices = false;
                        List<InvoiceApprovalStatus> invoiceStatus = null;
                        UserMenuItem menuItem = null;
                        if (parameter.Entity != null)
                        {
                            // Each recognised option is removed after reading, so a later Refresh
                            // of the same entity, such as the one the IsShowAllDepartment setter
                            // starts, does not apply it again.
                            if (parameter.Entity.OtherIdentifiers != null && parameter.Entity.OtherIdentifiers.Any())
                            {
                                if (parameter != null && parameter.Entity.OtherIdentifiers.ContainsKey("InvoiceApprovalStatus"))
                                {
                                    invoiceStatus = (List<InvoiceApprovalStatus>)(parameter.Entity.OtherIdentifiers["InvoiceApprovalStatus"] ?? null);
                                    parameter.Entity.OtherIdentifiers.Remove("InvoiceApprovalStatus");
                                }
                                if (parameter != null && parameter.Entity.OtherIdentifiers.ContainsKey("ShowAllDepartments"))
                                {
                                    // Sets the field and raises the change by hand, which skips
                                    // the setter's reload.
                                    _isShowAllDepartment = (bool)(parameter.Entity.OtherIdentifiers["ShowAllDepartments"] ?? null);
                                    RaisePropertyChanged(() => IsShowAllDepartment);
                                    parameter.Entity.OtherIdentifiers.Remove("ShowAllDepartments");
                                }
                                if (parameter != null && parameter.Entity.OtherIdentifiers.ContainsKey("ShowAgedInvoices"))
                                {
                                    showAgedInvoices = (bool)(parameter.Entity.OtherIdentifiers["ShowAgedInvoices"] ?? null);
                                    parameter.Entity.OtherIdentifiers.Remove("ShowAgedInvoices");
                                }
                                if (parameter.Entity.OtherIdentifiers.ContainsKey("Invoice") && parameter.Entity.OtherIdentifiers.FirstOrDefault().Value != null && !string.IsNullOrEmpty(parameter.Entity.OtherIdentifiers.FirstOrDefault().Value.ToString()))
                                {
                                    // Becomes DefaultSelectedVoucher and is matched against rows
                                    // once the tree has loaded.
                                    selectedInvoiceVoucher = (parameter.Entity.OtherIdentifiers["Invoice"] ?? string.Empty).ToString();
                                    parameter.Entity.OtherIdentifiers.Remove("Invoice");
                                }
                                // CoyId is read but not removed, so it stays for later refreshes
                                // of the same entity.
                                if (parameter.Entity.OtherIdentifiers.ContainsKey("CoyId"))
                                    coyId = (string)(parameter.Entity.OtherIdentifiers["CoyId"] ?? null);
                            }
                            // Creating the token cancels any load still running from an earlier
                            // Refresh, so a stale result does not overwrite this one.
                            // reset and get the current cancellation token
                            var token = CreateCurrentCancelationToken();
                            // Authority limits load before the tree is built; a cancelled run
                            // returns here and leaves the current tree alone.
                            await GetAuthLevelOfUser(token);
                            if (token.IsCancellationRequested)
                                return;

                            if (parameter.Entity.UserMenuItemType == UserMenuItemType.EntityAllInvoices)
                            {
                                // The first token is released and a new one created for the
                                // vessel-management load, which has its own cancellation check.
                                ReleaseCurrentCancelationToken();
                                // reset and get the current cancellation token
                                var newtoken = CreateCurrentCancelationToken();
                                await GetVesManagementDetails(coyId, newtoken);
                                if (newtoken.IsCancellationRequested)
                                    return;

                            }
                        }
                        // menuItem is never assigned above, so this always builds a copy of five
                        // entity fields; OtherIdentifiers is not copied.
                        if (menuItem == null)
                            menuItem = new UserMenuItem()
                            {
                                UserMenuItemType = parameter.Entity.UserMenuItemType,
                                Children = parameter.Entity.Children,
                                DisplayText = parameter.Entity.DisplayText,
                                HasChildren = parameter.Entity.HasChildren,
                                Identifier = parameter.Entity.Identifier
                            };
                        // The old tree is cleared and detached before a new one replaces it.
                        if (CommitmentCollection != null)
                        {
                            CommitmentCollection.Clear();
                            CommitmentCollection = null;
                        }
                        var nonPOInput = new TreeDetailNonPOInputParameterViewModel();

                        nonPOInput.AccountingCompanyId = coyId;
                        // The vessel name comes from the first vessel-management entry, or is
                        // empty when none were loaded.
                        nonPOInput.VesselEntityName = _vesManagementDetails != null && _vesManagementDetails.Any() ? _vesManagementDetails.First().WelnerenVesselName : string.Empty;
                        nonPOInput.IsForEntityAccountingCompany = false;
                        nonPOInput.MenuItem = menuItem;
                        nonPOInput.UserLimitList = _userLimitList;
                        nonPOInput.VesManagementDetailsList = _vesManagementDetails;
                        nonPOInput.DefaultSelectedVoucher = selectedInvoiceVoucher;
                        // The type values below are fixed, so this tab always asks the tree for
                        // vessel commitments.
                        nonPOInput.CoyType = VesselEntityType.Vessel;
                        nonPOInput.Status = invoiceStatus;
                        nonPOInput.ShowAgedInvoices = showAgedInvoices;
                        nonPOInput.AwaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Commitment;
                        nonPOInput.ShowVChatOnView = true;
                        CommitmentCollection = new TreeDetailNonPOViewModel(NavigationContext, nonPOInput);
                        // The show-all flag is passed on before the tree's Refresh, so its first
                        // load already uses it.
                        CommitmentCollection.IsShowAllDepartment = _isShowAllDepartment;
                        RaisePropertyChanged(() => CommitmentCollection.IsShowAllDepartment);
                        CommitmentCollection.Refresh();
                        // selectedInvoiceVoucher is non-null only when an Invoice option was read.
                        if (selectedInvoiceVoucher != null && parameter != null)
                        {
                            // Once the tree finishes loading, it selects the row with the matching
                            // voucher; for example, with rows for vouchers A and B and B
                            // requested, row B is selected, and if none match, SelectedItem
                            // becomes null.
                            CommitmentCollection.OnRefreshComplete = () =>
                            {
                                if (CommitmentCollection != null && CommitmentCollection.Any())
                                {
                                    CommitmentCollection.SelectedItem = CommitmentCollection.Where(x => x.InvoiceVoucherNumber == selectedInvoiceVoucher).FirstOrDefault();
                                    // After the first match the handler replaces itself with
                                    // SetSelectedItem, so the requested voucher is selected only
                                    // once; an empty result keeps the handler for the next load.
                                    CommitmentCollection.OnRefreshComplete = CommitmentCollection.SetSelectedItem;
                                }
                            };
                        }
                    }
                    // Runs once the option reading and any loads have finished and the new tree's
                    // Refresh has been called.
                    base.Refresh(parameter);
                    CommitmentsIsVisible = true;
                }


            }

        }
        #region Data Loading Methods
        /// <summary>
        /// Keeps the busy indicator raised during the call; cancellation is swallowed, so Refresh
        /// must check the token itself.
        /// </summary>
        private async System.Threading.Tasks.Task GetAuthLevelOfUser(System.Threading.CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _userLimitList = await VMService.DataService.AccountsServiceCoreAPI.GetAuthLevelOfUser(token);

            }
            catch (OperationCanceledException)
            {
                // allow the task to be cancelled by another thread
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// A blank company id does nothing and raises no busy state; a null result leaves the list
        /// null, as Refresh cleared it.
        /// </summary>
        private async Task GetVesManagementDetails(string coyId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(coyId))
            {
                AddIsBusy();

                try
                {
                    var result = await VMService.DataService.AccountsServiceCoreAPI.GetVesselManagementByAccId(coyId, token);

                    if (result != null)
                    {
                        _vesManagementDetails = result.ToList();
                    }

                }
                catch (OperationCanceledException)
                {
                    // allow the task to be cancelled by another thread
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        #endregion
        /// <summary>
        /// Cleans up the child tree first, then drops the cached lists, and finally calls the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_commitmentCollection != null)
            {
                _commitmentCollection.Cleanup();
                _commitmentCollection = null;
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
            base.Cleanup();
        }
    }




}
