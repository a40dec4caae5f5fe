/*
 * Backs a tab that lists billing inputs for the accounting company passed in as the tab parameter,
 * and starts invoice generation or schedule-date changes for the rows the user selects. Refresh
 * stores the company id in _coyId and builds a customer lookup. FetchBillingInputDetails then
 * replaces the list view model with one built from a summary request, and hands it
 * OnSalesInvoiceSelectionChanged as its selection callback. Each selection change sends a
 * selection message, shows or hides the side details panel and re-evaluates every created command.
 * The actions call SSFinanceAPI under a fresh cancellation token and the busy counter, then reload
 * the list when the call succeeds.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels;
using EvraTo.Framework.Common.Model;
using System.Threading;
using System.Windows;
using EvraTo.Framework.SalesInvoicing.Model;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    /// <summary>
    /// Tab view model whose Parameter is the accounting company preview; the company id is read
    /// from that parameter only in Refresh.
    /// </summary>
    public class GenerateBillingInputTabViewModel : TabItemViewModel<AccountingCompanyPreviewViewModel>
    {
        #region Variables
        /// <summary>
        /// Side panel created by the constructor with RefreshBillingRate as its reload callback;
        /// its visibility follows the selection count.
        /// </summary>
        private BillingInputSideDetailsViewModel _sideDetailsView;
        /// <summary>
        /// Rebuilt on every fetch, after the previous instance is cleaned up; it stays null while
        /// _coyId is blank, and every command predicate checks for that.
        /// </summary>
        private BillingInputsSalesInvCollectionViewModel _salesInvoiceList;
        /// <summary>
        /// Holds the result of the last batch call; if that call is cancelled, the previous value
        /// remains.
        /// </summary>
        private bool _isHOBBatchProcessed;
        private CompanyLookupControlViewModel _companyLookup;
        /// <summary>
        /// Written only by Refresh, when the parameter and its Entity are non-null; a blank value
        /// stops FetchBillingInputDetails from building any list.
        /// </summary>
        private string _coyId;

        private RelayCommand _scheduleDateInputCommand;
        private RelayCommand _clearScheduleDateCommand;
        private RelayCommand _generateSalesInvoiceCommand;
        private RelayCommand _generateSalesInvoiceWithTaxCommand;
        private RelayCommand _generateCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _addCustomerCommand;
        private RelayCommand _searchCommand;
        #endregion Variables
        #region Accessors

        public BillingInputSideDetailsViewModel SideDetailsView
        {
            get
            {
                return _sideDetailsView;
            }
            set
            {
                Set(() => SideDetailsView, ref _sideDetailsView, value);
            }
        }

        public BillingInputsSalesInvCollectionViewModel SalesInvoiceList
        {
            get
            {
                return _salesInvoiceList;
            }
            set
            {
                Set(() => SalesInvoiceList, ref _salesInvoiceList, value);
            }
        }
        public bool IsHOBBatchProcessed
        {
            get
            {
                return _isHOBBatchProcessed;
            }
            set
            {
                Set(() => IsHOBBatchProcessed, ref _isHOBBatchProcessed, value);
            }
        }
        #region Search Panel
        public CompanyLookupControlViewModel CompanyLookup
        {
            get
            {
                return _companyLookup;
            }
            set
            {
                Set(() => CompanyLookup, ref _companyLookup, value);
            }
        }
        #endregion Search Panel
        public RelayCommand ScheduleDateInputCommand
        {
            get
            {
                // Commands are created lazily on first read, so RaiseCommandChanges can refresh
                // only the ones that already exist.
                return _scheduleDateInputCommand ?? (_scheduleDateInputCommand = new RelayCommand(OnScheduleDateList, CanOnScheduleDateList));    
            }
        }
        public RelayCommand ClearScheduleDateCommand
        {
            get
            {
                return _clearScheduleDateCommand ?? (_clearScheduleDateCommand = new RelayCommand(ClearScheduleDate, CanClearScheduleDate));
            }
        }
        public RelayCommand GenerateSalesInvoiceCommand
        {
            get
            {
                return _generateSalesInvoiceCommand ?? (_generateSalesInvoiceCommand = new RelayCommand(OnGenerateSalesInvoice, CanGenerateSalesInvoice));
            }
        }

        public RelayCommand GenerateSalesInvoiceWithTaxCommand
        {
            get
            {
                return _generateSalesInvoiceWithTaxCommand ?? (_generateSalesInvoiceWithTaxCommand = new RelayCommand(OnGenerateSalesInvoiceWithTax, CanGenerateSalesInvoiceWithTax));
            }
        }
        public RelayCommand GenerateCommand
        {
            get
            {
                return _generateCommand ?? (_generateCommand = new RelayCommand(GenerateInvoice,CanGenerateInvoice));
            }
        }
        public RelayCommand RefreshCommand
        {
            get
            {
                // No predicate is passed, so this command is always executable.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshBillingRate));
            }
        }

        public RelayCommand AddCustomerCommand
        {
            get
            {
                return _addCustomerCommand ?? (_addCustomerCommand = new RelayCommand(OnAddCustomer, CanAddCustomer));
            }
        }
        public RelayCommand SearchCommand
        {
            get
            {
                // Search has no predicate either; it refetches with the current lookup selection
                // as a filter.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }
        #endregion Accessors
        #region Constructors
        public GenerateBillingInputTabViewModel(INavigationContext context) : base(context, "GENERATE BILLING INPUTS", false)
        {
            // Passing RefreshBillingRate lets the side panel trigger a full reload of this tab.
            SideDetailsView = new BillingInputSideDetailsViewModel(context, false, RefreshBillingRate);
        }

        /// <summary>
        /// This constructor leaves SideDetailsView null, which is why the methods below null-check
        /// it.
        /// </summary>
        public GenerateBillingInputTabViewModel() : base()
        {

        }
        #endregion Constructors
        #region Methods

        /// <summary>
        /// Re-runs Refresh with the current parameter, which creates a new CompanyLookup, so any
        /// customer chosen in the search panel is dropped from the next fetch.
        /// </summary>
        public void RefreshBillingRate()
        {
            this.Refresh(this.Parameter);
        }
        private bool CanAddCustomer()
        {
            return SalesInvoiceList != null;
        }
        /// <summary>
        /// Opens the add-customer dialog with only the rows that have no RNR and no HOB lines; rows
        /// with counts (0,0) and (2,0) pass just the first. RefreshList lets the dialog reload this
        /// tab once it is done.
        /// </summary>
        private void OnAddCustomer()
        {

            Action RefreshList = RefreshMaintainer;

            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "CoyId", _coyId},
                { "RefreshList", RefreshList },
                { "CustomerList",  SalesInvoiceList.Where(x => x.RnrlineCount == 0 && x.HoblineCount == 0).ToList()}
            };

            VMService.ModuleNavigationService.SalesInvoicing.AddCustGenerateBillingDialogView(NavigationContext, parameters);
        }

        public void RefreshMaintainer()
        {
            this.Refresh(this.Parameter);
        }
        /// <summary>
        /// Enables scheduling when at least one row is selected.
        /// </summary>
        public bool CanOnScheduleDateList()
        {
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count() > 0  ;
        }

        public void OnScheduleDateList()
        {
            // SupplierCoyID comes from the single SelectedItem, while the customers passed in come
            // from the whole multi-selection.
            Action<DateTime?> GetScheduleDateVM = GetScheduleDateVMSave;

            Dictionary<string, object> parameters = new Dictionary<string, object>()
            {
                { "SupplierCoyID", SalesInvoiceList.SelectedItem.CoyId},
                { "GetScheduleDateAction", GetScheduleDateVM },
                { "SelectedHOBCustomer", SalesInvoiceList.SelectedItems.Select(x=>x.Entity).ToList() }
            };

            VMService.ModuleNavigationService.SalesInvoicing.ScheduleDateInvoiceDialog(NavigationContext, parameters);
        }

        /// <summary>
        /// Callback from the schedule-date dialog; the date itself is ignored. The list is reloaded
        /// only if something is still selected, and the property change is raised on the same
        /// instance so bindings read it again.
        /// </summary>
        private void GetScheduleDateVMSave(DateTime? date)
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count() > 0 )
            {
                _salesInvoiceList.Refresh();
                this.RaisePropertyChanged(() => SalesInvoiceList);
            }
        }
        private bool CanGenerateSalesInvoice()
        {
            return SalesInvoiceList != null && SalesInvoiceList.Count() > 0;
        }
        private void OnGenerateSalesInvoice()
        {

        }

        public bool CanGenerateSalesInvoiceWithTax()
        {
            return SalesInvoiceList != null && SalesInvoiceList.Count() > 0;
        }
        private void OnGenerateSalesInvoiceWithTax()
        {

        }

        /// <summary>
        /// Selection callback given to the list view model. The current item is stamped with the
        /// parameter's company id before the selection message, tagged with this tab's
        /// NavigationContext.ID, is sent.
        /// </summary>
        private void OnSalesInvoiceSelectionChanged()
        {
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count > 0 && SideDetailsView != null)
            {
                if (SalesInvoiceList.SelectedItem != null)
                {
                    if (Parameter != null && Parameter != null)
                    {
                        SalesInvoiceList.SelectedItem.CoyId = Parameter.AccountingCompanyId;
                    }
                    Messenger.Default.Send(new SelectionMessage<BillInputsSalesInvResponseViewModel>(SalesInvoiceList.SelectedItem, NavigationContext.ID));
                }

            }

            if (SideDetailsView != null)
            {

                // The side panel is shown only for exactly one selected row; selecting two rows,
                // or none, hides and disables it.
                if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count == 1)
                {
                    SideDetailsView.IsEnabled = true;
                    SideDetailsView.IsVisible = true;
                }
                else
                {
                    SideDetailsView.IsVisible = false;
                    SideDetailsView.IsEnabled = false;
                }
            }

            // Selection drives every predicate, so the created commands are re-evaluated after
            // each change.
            RaiseCommandChanges();
        }

        /// <summary>
        /// True only when every selected row already has a schedule date; three rows selected with
        /// one date missing give false.
        /// </summary>
        private bool CanClearScheduleDate()
        {
            bool canClear = false;

            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count > 0 && SalesInvoiceList.SelectedItems.All(x=>x.ScheduleDate != null))
            {
                return true;
            }

            return canClear;
        }

        private async void ClearScheduleDate()
        {
            // The previous token is released before a new one is taken, so this request gets its
            // own token.
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            bool result = true;
            // Selected HbsIds and their default-customer flags are captured before the
            // confirmation dialog, so a selection change while it is open does not alter the
            // request.
            Dictionary<string, bool?> HbsIdsList = GetHbsIdListRequest();
            List<string> request = HbsIdsList.Keys.ToList();
            // If any selected row is a default customer, the whole clear is refused.
            if (HbsIdsList.Any(x=>x.Value == true))
            {
                base.VMService.DialogService.AlertOnUI(MessageType: MessageType.Information, Content: "Schedule date cannot be cleared for Default Customers.");
                return;
            }
            // Closed runs after the user answers; only a Yes answer with a value reaches the API
            // call.
            base.VMService.DialogService.Confirm(new DialogParameters()
            {
                Content = String.Format("Are you sure you want to clear selected Item?"),
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async (response) =>
                {
                    if (response.HasValue && response.Value)
                    {
                        if (request != null)
                        {
                            // The busy count goes up before the await and down in finally, so the
                            // indicator clears even if the call throws.
                            base.AddIsBusy();
                            try
                            {
                                result = await base.VMService.DataService.SSFinanceAPI.ClearHOBScheduleDate(request, token);
                            }
                            catch (OperationCanceledException)
                            {

                            }
                            finally
                            {
                                base.RemoveIsBusy();
                            }


                            // On success the list is reloaded and true is sent with the
                            // "RefreshLogsTab" token; otherwise a failure notice is shown.
                            if (result)
                            {

                                VMService.DialogService.AlertOnUI(MessageType.Success, Messages.ScheduleDateClearedSuccessfully);
                                SalesInvoiceList.Refresh();
                                Messenger.Default.Send(true, "RefreshLogsTab");
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Information, Messages.ScheduleDateClearFailed);
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Maps each selected row's HbsId to its IsDefaultCustomer flag. Dictionary.Add throws if
        /// two selected rows share an HbsId or if an HbsId is null.
        /// </summary>
        private Dictionary<string, bool?> GetHbsIdListRequest()
        {
            Dictionary<string, bool?> hbsIds = new Dictionary<string, bool?>();

            if (_salesInvoiceList != null && _salesInvoiceList.SelectedItems != null)
            {
                foreach (var item in _salesInvoiceList.SelectedItems)
                {
                    hbsIds.Add(item.HbsId, item.IsDefaultCustomer);
                }
            }

            return hbsIds;
        }

        /// <summary>
        /// Calls RaiseCanExecuteChanged only on commands already created; the refresh and search
        /// commands have no predicate to re-evaluate.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_scheduleDateInputCommand != null)
            {
                _scheduleDateInputCommand.RaiseCanExecuteChanged();
            }

            if (_generateSalesInvoiceCommand != null)
            {
                _generateSalesInvoiceCommand.RaiseCanExecuteChanged();
            }

            if (_generateSalesInvoiceWithTaxCommand != null)
            {
                _generateSalesInvoiceWithTaxCommand.RaiseCanExecuteChanged();
            }
            if (_clearScheduleDateCommand != null)
            {
                ClearScheduleDateCommand.RaiseCanExecuteChanged();
            }
            if (_generateCommand != null)
            {
                GenerateCommand.RaiseCanExecuteChanged();
            }
            if (_addCustomerCommand != null)
            {
                _addCustomerCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Generation needs at least one selected row.
        /// </summary>
        public bool CanGenerateInvoice()
        {
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count > 0;
        }
        /// <summary>
        /// Rejects the request if any selected row has a schedule date. It then asks the server
        /// whether _coyId, sent as a lookup Description, maps to the home server; an empty result
        /// means it does. Only then does it send the batch request for the selected customers.
        /// </summary>
        private async void GenerateInvoice()
        {
            List<APILookup> request = new List<APILookup>();
            request.Add(new APILookup()
            {
                Description = _coyId
            });
            // Stays null if the check is cancelled, which sends the flow to the "not mapped"
            // message.
            DataServices.Shared.Contracts.UpdateResponse<string> serverCheck = null;
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count > 0 && SalesInvoiceList.SelectedItems.ToList().Where(x => x.ScheduleDate != null).Count() > 0)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Information, "Selected items have schedule date assigned.");
                return;
            }
            else
            {
                base.ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                base.AddIsBusy();
                try
                {
                    serverCheck = await base.VMService.DataService.SSFinanceAPI.ValidateHomeServer(request, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    // When the check passes, the busy count is left up so the indicator covers the
                    // batch call too. The second finally then removes it, so each path removes the
                    // busy count exactly once.
                    if (serverCheck == null || !string.IsNullOrEmpty(serverCheck.Result))
                    {
                        base.RemoveIsBusy();
                    }
                }

                if (serverCheck != null && string.IsNullOrEmpty(serverCheck.Result))
                {
                    // A fresh token is taken for the batch call, separate from the one used for
                    // the server check.
                    base.ReleaseCurrentCancelationToken();
                    CancellationToken token1 = GetCurrentCancellationToken();
                    GenerateInvForSplitRNRRequest hOBBatchProcReq = new GenerateInvForSplitRNRRequest()
                    {
                        SRC_CoyID = _coyId,
                        CustomerData = SalesInvoiceList.SelectedItems.Select(item => new CustomerData
                        {
                            HBSID = string.IsNullOrEmpty(item.HbsId) ? null : item.HbsId,
                            CmpId = item.CustomerCompanyId,
                            CustCoyId = item.CustomerCoyId
                        }).ToList(),
                        IsCreateAllHOB = true,
                        IsCreateAllRNR = true
                    };
                    try
                    {
                        IsHOBBatchProcessed = await base.VMService.DataService.SSFinanceAPI.GetGenerateInvForSplitRNR(hOBBatchProcReq, token1);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        base.RemoveIsBusy();
                    }

                    // The selection is checked again after the awaits, since it can change while
                    // they run; the outcome is reported only if a selected row still has no
                    // schedule date.
                    if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count > 0 && SalesInvoiceList.SelectedItems.ToList().Where(x => x.ScheduleDate == null).Count() > 0)
                    {
                        if (IsHOBBatchProcessed)
                        {
                            base.VMService.DialogService.AlertOnUI(MessageType.Success, "Hob Invoice Creation Batch Process Initaited Successfully.");
                            SalesInvoiceList.Refresh();
                        }
                        else
                        {
                            base.VMService.DialogService.AlertOnUI(MessageType.Information, "Hob Invoice Creation Batch Process Cannot Be Initaited.");
                        }
                    }
                }
                else
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Information, "The selected Coy is not mapped to your Home Server.");
                }
            }
        }


        /// <summary>
        /// Reads the company id and builds a customer lookup limited to CA, SH and AR company
        /// types. It then refetches the list even when the parameter is null, using whatever _coyId
        /// was stored earlier.
        /// </summary>
        public override void Refresh(AccountingCompanyPreviewViewModel parameter)
        {
            if (parameter != null)
            {
                if (parameter != null && parameter.Entity != null)
                {
                    _coyId = parameter.AccountingCompanyId;
                    // A new lookup instance is created on every refresh, replacing the earlier one
                    // and its selection.
                    CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters()
                    {
                        CompanyTypes = new List<DataServices.Shared.Enumerations.Common.CompanyTypeEnum>()
                                            {
                                                DataServices.Shared.Enumerations.Common.CompanyTypeEnum.CA,
                                                DataServices.Shared.Enumerations.Common.CompanyTypeEnum.SH,
                                                DataServices.Shared.Enumerations.Common.CompanyTypeEnum.AR
                                            },
                        FetchAPValid = true,
                        FetchOnlyActivatedAccountingCompanies = true,
                        ShowCredit = true,
                        FetchInterCompany = true
                    });
                }
            }
            FetchBillingInputDetails();
            base.Refresh(parameter);
        }

        private void Search()
        {
            FetchBillingInputDetails();
        }

        /// <summary>
        /// Resets the side panel and sends a null selection so listeners clear their details. It
        /// then cleans up and drops the old list before building a new one.
        /// </summary>
        private void FetchBillingInputDetails()
        {
            if (SideDetailsView != null)
            {
                SideDetailsView.CleanRequest();

                SideDetailsView.RaiseCommandChanges();
                SideDetailsView.IsVisible = true;
                SideDetailsView.IsEnabled = true;

                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new SelectionMessage<BillInputsSalesInvResponseViewModel>(null, NavigationContext.ID));
            }

            if (SalesInvoiceList != null)
            {
                SalesInvoiceList.Cleanup();
                SalesInvoiceList = null;
            }

            // No list is built without a company id, so the predicates see a null list and disable
            // their commands.
            if (!string.IsNullOrWhiteSpace(_coyId))
            {
                // Customer filters are sent only when the lookup has a selected entity with
                // non-blank ids; for example, a selected customer with AccountingCompanyId set but
                // a blank CompanyId sends CustomerCoyId and a null CustomerCmpId.
                RNRAndHOBSummaryRequest request = new RNRAndHOBSummaryRequest()
                {
                    CoyId = _coyId,
                    CustomerCoyId = CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.AccountingCompanyId) ? CompanyLookup.SelectedItem.Entity.AccountingCompanyId : null,
                    CustomerCmpId = CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(CompanyLookup.SelectedItem.Entity.CompanyId) ? CompanyLookup.SelectedItem.Entity.CompanyId : null
                };

                // OnSalesInvoiceSelectionChanged is handed to the new list, so selection changes
                // flow back into this tab.
                SalesInvoiceList = new BillingInputsSalesInvCollectionViewModel(NavigationContext, request, OnSalesInvoiceSelectionChanged);
                SalesInvoiceList.Refresh();
            }

            // The list reference has just changed, and may now be null, so the command states are
            // re-evaluated.
            RaiseCommandChanges();
        }
        #endregion Methods
        #region Cleanup

        /// <summary>
        /// Cleans up the child view models and nulls them before the base cleanup; the command
        /// fields are cleared so they are rebuilt lazily if read again.
        /// </summary>
        public override void Cleanup()
        {
            if (_companyLookup != null)
            {
                _companyLookup.Cleanup();
                _companyLookup = null;
            }
            if (_salesInvoiceList != null)
            {
                _salesInvoiceList.Cleanup();
                _salesInvoiceList = null;
            }
            if (_sideDetailsView != null)
            {
                _sideDetailsView.Cleanup();
                _sideDetailsView = null;
            }
            _scheduleDateInputCommand = null;
            _generateSalesInvoiceCommand = null;
            _generateSalesInvoiceWithTaxCommand = null;
            _clearScheduleDateCommand = null;
            _generateCommand = null;
            _searchCommand = null;
            base.Cleanup();
        }

        #endregion Cleanup
    }
}
