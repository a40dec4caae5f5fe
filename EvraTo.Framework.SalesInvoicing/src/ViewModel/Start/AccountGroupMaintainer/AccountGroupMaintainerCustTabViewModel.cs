/*
 * Maintains the list of customers mapped to invoice groups for one accounting company, and the
 * context menu and commands that act on that list. Refresh tears down the previous list,
 * side-details panel and menu, builds fresh ones, and starts an async load keyed by the company id
 * from the parameter. Selection changes on the list drive the side panel's visibility and
 * re-evaluate every command's can-execute state. Add, copy and period-description actions open
 * dialogs that receive RefreshMaintainer as a callback. Deletes confirm first, call the accounts
 * service, then reload through RefreshMaintainer on success.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer
{
    public class AccountGroupMaintainerCustTabViewModel : TabItemViewModel<AccountingCompanyPreviewWrapperViewModel>
    {

        #region PRIVATE FIELDS
        /// <summary>
        /// Set to true by both constructors, then set by each load to whether it returned any rows.
        /// </summary>
        private bool _isFilterSortingAllowed;
        private string _selectedCoyId;
        private SpecialisedObservableCollection<CustGroupMappedResponse> _customerList;
        private CustGroupMappedResponse _selectedCustomer;
        private AccountGroupSideDetailsViewModel _sideDetailsView;
        private SpecialisedObservableCollection<MenuItem> _customerContextMenu;
        #endregion

        #region PUBLIC PROPERTIES
        public bool IsFilterSortingAllowed
        {
            get => _isFilterSortingAllowed;
            set => Set(() => IsFilterSortingAllowed, ref _isFilterSortingAllowed, value);
        }

        public string SelectedCoyId
        {
            get => _selectedCoyId;
            set
            {
                // Raises a change only when the id actually differs, so setting the same company
                // id again does not notify bindings.
                if (_selectedCoyId != value)
                {
                    _selectedCoyId = value;
                    RaisePropertyChanged(() => SelectedCoyId);
                }
            }
        }

        /// <summary>
        /// Each Refresh replaces this instance, and LoadCustomerListAsync compares against it by
        /// reference to detect stale results.
        /// </summary>
        public SpecialisedObservableCollection<CustGroupMappedResponse> CustomerList
        {
            get => _customerList;
            set
            {
                if (_customerList != value)
                {
                    _customerList = value;
                    RaisePropertyChanged(() => CustomerList);
                }
            }
        }
        public CustGroupMappedResponse SelectedCustomer
        {
            get => _selectedCustomer;
            set
            {
                if (_selectedCustomer != value)
                {
                    _selectedCustomer = value;
                    RaisePropertyChanged(() => SelectedCustomer);
                    // Reading DeleteCustomerCommand here creates the command if it does not exist
                    // yet, so the delete button is refreshed even before RaiseCommandChanges has
                    // run.
                    DeleteCustomerCommand.RaiseCanExecuteChanged();
                    // During CleanupCurrentState the panel is nulled before SelectedCustomer is
                    // cleared, so a panel that has been cleaned up is not told about the reset.
                    if (SideDetailsView != null)
                    {
                        SideDetailsView.OnSelectedCustomerChanged(_selectedCustomer);
                    }
                }
            }
        }
        public AccountGroupSideDetailsViewModel SideDetailsView
        {
            get { return _sideDetailsView; }
            set { Set(() => SideDetailsView, ref _sideDetailsView, value); }
        }

        public SpecialisedObservableCollection<MenuItem> CustomerContextMenu
        {
            get { return _customerContextMenu; }
            set
            {
                Set(() => CustomerContextMenu, ref _customerContextMenu, value);
            }
        }
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// The constructor takes a coyId, but the company id is only set on the tab when Refresh
        /// receives a parameter.
        /// </summary>
        public AccountGroupMaintainerCustTabViewModel(INavigationContext navigationContext, string coyId) : base(navigationContext, "INVOICE GROUP", true, false)
        {
            _isFilterSortingAllowed = true;
        }

        /// <summary>
        /// Design-time constructor: builds an empty list and a design-mode side panel without
        /// subscribing to selection changes or loading data.
        /// </summary>
        public AccountGroupMaintainerCustTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "INVOICE GROUP", false)
        {
            this.CustomerList = new SpecialisedObservableCollection<CustGroupMappedResponse>();

            this.SideDetailsView = new AccountGroupSideDetailsViewModel(this.NavigationContext, isInDesignMode: true, onSelectedChanged: null, refreshList: RefreshMaintainer);

            CustomerContextMenu = new SpecialisedObservableCollection<MenuItem>();
            _isFilterSortingAllowed = true;
        }
        #endregion

        #region RELAY COMMAND
        private RelayCommand _addCustomerCommand;
        public RelayCommand AddCustomerCommand
        {
            get
            {
                // Commands are created lazily on first access, and Cleanup nulls these fields so
                // that a later access builds fresh instances.
                return _addCustomerCommand ?? (_addCustomerCommand = new RelayCommand(OnAddCustomer, CanAddCustomer));
            }
        }

        private RelayCommand _deleteCustomerCommand;
        public RelayCommand DeleteCustomerCommand
        {
            get
            {
                return _deleteCustomerCommand ?? (_deleteCustomerCommand = new RelayCommand(OnDeleteCustomer, CanDeleteCustomer));
            }
        }

        private RelayCommand _copyCustomerCommand;
        public RelayCommand CopyCustomerCommand
        {
            get
            {
                return _copyCustomerCommand ?? (_copyCustomerCommand = new RelayCommand(OnCopyCustomer, CanCopyCustomer));
            }
        }

        private RelayCommand _addPeriodDescriptionCommand;
        public RelayCommand AddPeriodDescriptionCommand
        {
            get
            {
                return _addPeriodDescriptionCommand ?? (_addPeriodDescriptionCommand = new RelayCommand(OnAddPeriodDesc, CanAddPeriodDesc));
            }
        }

        private RelayCommand _deletePeriodDescriptionCommand;
        public RelayCommand DeletePeriodDescriptionCommand
        {
            get
            {
                return _deletePeriodDescriptionCommand ?? (_deletePeriodDescriptionCommand = new RelayCommand(OnDeletePeriodDesc, CanDeletePeriodDesc));
            }
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// Rebuilds all per-company state from scratch on every call, including when
        /// RefreshMaintainer re-runs it after a dialog or delete completes.
        /// </summary>
        public override void Refresh(AccountingCompanyPreviewWrapperViewModel parameter)
        {
            // Cleanup must come first so the old list's selection handler is detached before a new
            // list replaces it.
            CleanupCurrentState();
            CustomerList = new SpecialisedObservableCollection<CustGroupMappedResponse>();
            // Subscribing here is what keeps the side panel and command states in step with the
            // list selection.
            CustomerList.OnSelectedItemsChanged += this.OnCustomerSelectionChanged;
            // The side panel gets RefreshMaintainer so that saves made in the panel can reload
            // this tab.
            SideDetailsView = new AccountGroupSideDetailsViewModel(NavigationContext, isInDesignMode: false, onSelectedChanged: null, refreshList: RefreshMaintainer);

            InitialiseContextMenu();

            if (parameter != null)
            {
                this.SelectedCoyId = parameter.AccountingCompanyId;
                SideDetailsView.ChhId = parameter.ChartHeaderId;
                SideDetailsView.CoyId = parameter.AccountingCompanyId;
                // The load is started without being awaited (async void), so Refresh returns
                // before any rows arrive.
                this.LoadCustomerListAsync(this.SelectedCoyId);
            }
            // Re-evaluates only the commands that already exist, because the new list is still
            // empty at this point.
            RaiseCommandChanges();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Each menu entry is added only when its security key grants permission, so the menu can
        /// be empty for a user with no rights.
        /// </summary>
        private void InitialiseContextMenu()
        {
            this.CustomerContextMenu = new SpecialisedObservableCollection<MenuItem>();
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "9E6EDAB1-9A2A-4FDE-A292-6DD675DEBE9F").Permission)
            {
                this.CustomerContextMenu.Add(new MenuItem("Add", null, "PlusGeometry", this.AddCustomerCommand));
            }
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "E14214B6-B43D-4522-9E1C-A5BFA72E4498").Permission)
            {
                this.CustomerContextMenu.Add(new MenuItem("Delete", null, "DeleteGeometry", this.DeleteCustomerCommand));
            }
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "EAA01F0A-8F9E-4D2F-BBE9-F46D61EE8EA7").Permission)
            {
                this.CustomerContextMenu.Add(new MenuItem("Copy", null, "CopyGeometry", this.CopyCustomerCommand));
            }
            // The add and delete period-description entries are gated by the same key, so both
            // appear or neither does.
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "EC9EBF5E-6016-44A7-815D-15A08665B10F").Permission)
            {
                this.CustomerContextMenu.Add(new MenuItem("Add Period Desc.", null, "PlusGeometry", this.AddPeriodDescriptionCommand));
            }
            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "EC9EBF5E-6016-44A7-815D-15A08665B10F").Permission)
            {
                this.CustomerContextMenu.Add(new MenuItem("Delete Period Desc.", null, "DeleteGeometry", this.DeletePeriodDescriptionCommand));
            }
        }

        /// <summary>
        /// Loads the customer mappings for coyId and appends them to the list instance that was
        /// current when the call started.
        /// </summary>
        private async void LoadCustomerListAsync(string coyId)
        {
            List<CustGroupMappedResponse> response = new List<CustGroupMappedResponse>();
            // Captured before the await so that the reference check after it can tell whether
            // Refresh or Cleanup swapped or cleared the list in the meantime; for example, a
            // second Refresh replaces list A with list B, and the first load's result for A is
            // then dropped.
            var targetList = this.CustomerList;

            this.AddIsBusy();
            try
            {
                response = await VMService.DataService.AccountsServiceCoreAPI.GetCustGroupMappedListByCoyId(coyId, GetCurrentCancellationToken());
                // A later refresh has replaced the list, so this result is stale.
                if (!ReferenceEquals(targetList, this.CustomerList))
                {
                    return;
                }
                // Null and empty responses are treated alike: nothing is added and filter/sort is
                // turned off.
                if (response != null && response.Any())
                {
                    this.CustomerList.AddRange(response);
                    IsFilterSortingAllowed = true;
                }
                else
                {
                    IsFilterSortingAllowed = false;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy counter is released on every exit path, including the early
                // stale-result return and cancellation.
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Handler for the list's selected-items event; the side panel is only shown and enabled
        /// when exactly one row is selected.
        /// </summary>
        private void OnCustomerSelectionChanged()
        {
            // Zero or several selected rows, or an empty list, hide and disable the side panel.
            if (this.CustomerList == null || !this.CustomerList.Any() || this.CustomerList.SelectedItems.Count != 1)
            {
                SideDetailsView.IsVisible = false;
                SideDetailsView.IsEnabled = false;
            }
            else
            {
                // Publishes the current SelectedCustomer tagged with this navigation context's ID,
                // so listeners can filter to this tab.
                Messenger.Default.Send(new SelectionMessage<CustGroupMappedResponse>(this.SelectedCustomer, this.NavigationContext.ID));
                SideDetailsView.IsVisible = true;
                SideDetailsView.IsEnabled = true;
            }
            // Selection count feeds every CanExecute check, so all commands are re-evaluated after
            // each change.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Broadcasts true on the invoice-group refresh token to any registered recipients, then
        /// rebuilds this tab with the last parameter.
        /// </summary>
        public void RefreshMaintainer()
        {
            Messenger.Default.Send(true, "HOBInvoiceGroupRefreshToken");
            this.Refresh(this.Parameter);
        }

        /// <summary>
        /// Checks the backing fields instead of the properties so that raising notifications never
        /// creates a command.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_copyCustomerCommand != null)
            {
                _copyCustomerCommand.RaiseCanExecuteChanged();
            }
            if (_deleteCustomerCommand != null)
            {
                _deleteCustomerCommand.RaiseCanExecuteChanged();
            }
            if (_addCustomerCommand != null)
            {
                _addCustomerCommand.RaiseCanExecuteChanged();
            }

            if (this._addPeriodDescriptionCommand != null)
            {
                _addPeriodDescriptionCommand.RaiseCanExecuteChanged();
            }
            if (this._deletePeriodDescriptionCommand != null)
            {
                _deletePeriodDescriptionCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region PRIVATE METHODS
        #region Add Customer related methods
        private bool CanAddCustomer()
        {
            return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "9E6EDAB1-9A2A-4FDE-A292-6DD675DEBE9F").Permission;
        }

        /// <summary>
        /// Does nothing while no company is selected. The dialog receives a snapshot copy of the
        /// current rows (ToList), the chart header id and a refresh callback.
        /// </summary>
        private void OnAddCustomer()
        {
            if (!string.IsNullOrWhiteSpace(this.SelectedCoyId))
            {
                Action refreshList = RefreshMaintainer;
                Dictionary<string,dynamic> parameters = new Dictionary<string,dynamic> 
                { 
                    {"CoyId",this.SelectedCoyId },
                    {"ChartHeaderId",this.Parameter.ChartHeaderId},
                    {"RefreshList",refreshList},
                    {"CustomerList",this.CustomerList.ToList() }
                };
                VMService.ModuleNavigationService.SalesInvoicing.AddCustGroupMaintainerDialogView(this.NavigationContext, parameters);
            }
        }
        #endregion

        #region Delete Customer related methods

        /// <summary>
        /// Enabled when the list has rows and the focused customer has a non-blank GcmId, and the
        /// delete permission is granted; any number of rows may be selected.
        /// </summary>
        private bool CanDeleteCustomer()
        {
            return this.CustomerList != null && this.CustomerList.Any() && this.SelectedCustomer != null && !string.IsNullOrWhiteSpace(this.SelectedCustomer.GcmId) && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "E14214B6-B43D-4522-9E1C-A5BFA72E4498").Permission;
        }

        /// <summary>
        /// Deletion starts only from the confirm dialog's Closed callback, and only when it reports
        /// exactly the boxed value true; false or null leaves the list untouched.
        /// </summary>
        private void OnDeleteCustomer()
        {

            DialogParameters confirmParam = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    if (object.Equals(value, true))
                    {
                        // The task is discarded; DeleteCustomerAsync shows its own success or
                        // error alert.
                        _ = DeleteCustomerAsync();
                    }
                }
            };
            VMService.DialogService.Confirm(confirmParam);
        }
        /// <summary>
        /// Deletes every selected row, not only SelectedCustomer, by sending the mappings through
        /// the save endpoint with IsDelete set.
        /// </summary>
        private async System.Threading.Tasks.Task DeleteCustomerAsync()
        {

            this.AddIsBusy();

            // Replaces the tab's current cancellation token with a new one that is used for this
            // request.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            // Stays false when nothing is selected or the call is cancelled, which leads to the
            // error alert below.
            bool response = false;

            try
            {
                if (CustomerList != null && CustomerList.SelectedItems != null && CustomerList.SelectedItems.Any())
                {
                    // Each mapping combines the tab's company id and chart header id with the
                    // row's customer ids and GcmId; for example, three selected rows produce three
                    // mappings in one request.
                    var mappingsToDelete = CustomerList.SelectedItems.Select(x => new CustCoyGroupMapping { CoyId = SelectedCoyId, ChhId = this.Parameter.ChartHeaderId, CustCmpId = x.CustCmpId, CustCoyId = x.CustCmpCoyId,GcmId = x.GcmId}).ToList();
                    var request = new SaveCustCoyGroupMappingRequest() { CustomerList = mappingsToDelete, IsDelete = true };

                    response = await VMService.DataService.AccountsServiceCoreAPI.SaveCustCoyGroupMappingDetails(request, cancelToken);

                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Alerts are raised after the busy indicator is removed; a successful delete reloads
            // the whole tab through RefreshMaintainer.
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Customer deleted successfully.");
                this.RefreshMaintainer();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Unable to delete Customer.");
            }

        }

        #endregion

        #region Copy Customer related methods

        /// <summary>
        /// Same checks as delete, plus exactly one selected row (SelectedItemCount == 1), since the
        /// copy dialog receives a single SelectedItem.
        /// </summary>
        private bool CanCopyCustomer()
        {
            return this.CustomerList != null && this.CustomerList.Any() && this.CustomerList.SelectedItemCount == 1 && this.SelectedCustomer != null && !string.IsNullOrWhiteSpace(this.SelectedCustomer.GcmId) && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "EAA01F0A-8F9E-4D2F-BBE9-F46D61EE8EA7").Permission;
        }

        private void OnCopyCustomer()
        {
            if (!string.IsNullOrWhiteSpace(this.SelectedCoyId))
            {
                Action refreshList = RefreshMaintainer;
                Dictionary<string,dynamic> parameters = new Dictionary<string,dynamic> {
                    {"CoyId",this.SelectedCoyId },
                    { "SelectedItem",this.SelectedCustomer},
                    {"RefreshList",refreshList}};
                VMService.ModuleNavigationService.SalesInvoicing.CopyCustGroupMaintainerDialogView(this.NavigationContext, parameters);
            }
        }
        #endregion
        #region Add Period Description related methods
        private bool CanAddPeriodDesc()
        {
            return this.CustomerList != null && this.CustomerList.Any() && this.SelectedCustomer != null && !string.IsNullOrWhiteSpace(this.SelectedCustomer.GcmId) && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "EC9EBF5E-6016-44A7-815D-15A08665B10F").Permission;
        }

        /// <summary>
        /// Although CanAddPeriodDesc only checks SelectedCustomer, the dialog receives the GcmIds
        /// of every selected row.
        /// </summary>
        private void OnAddPeriodDesc()
        {
            if (!string.IsNullOrWhiteSpace(this.SelectedCoyId))
            {
                Action refreshList = RefreshMaintainer;
                Dictionary<string,dynamic> parameters = new Dictionary<string,dynamic>
                {
                    {"RefreshList",refreshList},
                {"SelectedCustomers", this.CustomerList.SelectedItems.Select(x => x.GcmId).ToList() }};
                VMService.ModuleNavigationService.SalesInvoicing.AddPeriodDescGroupMaintainerDialogView(this.NavigationContext, parameters);
            }
        }
        #endregion

        #region Delete Period Description related methods

        private bool CanDeletePeriodDesc()
        {
            return this.CustomerList != null && this.CustomerList.Any() && this.SelectedCustomer != null && !string.IsNullOrWhiteSpace(this.SelectedCustomer.GcmId) && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "EC9EBF5E-6016-44A7-815D-15A08665B10F").Permission;
        }

        private void OnDeletePeriodDesc()
        {

            // Uses the same confirm pattern as customer delete: only an explicit true result
            // starts the async delete.
            DialogParameters confirmParam = new DialogParameters
            {
                Content = "Are you sure you want to delete the period description for the selected item(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    if (object.Equals(value, true))
                    {
                        _ = DeletePeriodDescAsync();
                    }
                }
            };
            VMService.DialogService.Confirm(confirmParam);
        }
        /// <summary>
        /// Clears the period description for every selected row's GcmId by sending a null
        /// description with IsDelete set.
        /// </summary>
        private async System.Threading.Tasks.Task DeletePeriodDescAsync()
        {

            this.AddIsBusy();

            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            // Starts as a newly constructed response, so when nothing is selected or the call is
            // cancelled, its initial IsSuccess value decides which alert is shown.
            HOBInvoiceGroupPeriodDescResponse response = new HOBInvoiceGroupPeriodDescResponse();

            try
            {
                if (CustomerList != null && CustomerList.SelectedItems != null && CustomerList.SelectedItems.Any())
                {
                    var mappingsToDelete = CustomerList.SelectedItems.Select(x => x.GcmId).ToList();
                    var request = new PeriodDescriptionHOBInvoiceGroupRequest { GcmIds = mappingsToDelete, IsDelete = true, PeriodDescription = null };

                    response = await VMService.DataService.AccountsServiceCoreAPI.SavePeriodDescriptionHOBInvoiceGroup(request, cancelToken);

                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response.IsSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Period Description deleted successfully.");
                this.RefreshMaintainer();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Unable to delete Period Description.");
            }

        }

        #endregion


        /// <summary>
        /// Releases the per-company state that Refresh rebuilds: detaches the selection handler,
        /// empties and drops the list, cleans up the side panel, drops the menu and clears the
        /// selection.
        /// </summary>
        private void CleanupCurrentState()
        {
            if (this.CustomerList != null)
            {
                this.CustomerList.OnSelectedItemsChanged -= this.OnCustomerSelectionChanged;
                this.CustomerList.Clear();
                this.CustomerList = null;
            }

            if (SideDetailsView != null)
            {
                this.SideDetailsView.Cleanup();
                this.SideDetailsView = null;
            }
            if (this.CustomerContextMenu != null)
            {
                this.CustomerContextMenu.Clear();
                this.CustomerContextMenu = null;
            }
            SelectedCustomer = null;
        }
        /// <summary>
        /// Full teardown: also resets the company id and filter flag and drops the command
        /// instances before base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            this.CleanupCurrentState();
            this.SelectedCoyId = null;
            this.IsFilterSortingAllowed = false;
            this._addCustomerCommand = null;
            this._deleteCustomerCommand = null;
            this._copyCustomerCommand = null;
            this._addPeriodDescriptionCommand = null;
            this._deletePeriodDescriptionCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
