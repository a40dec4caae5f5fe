/*
 * Backs a paged, scrollable list of vessel cash account lines and the actions that run on the
 * selected line. GetItems loads each page from the finance service using SearchRequest and wraps
 * the results in row view models. Each selection change calls RaiseCommandChange, so every command
 * re-evaluates its guard. The constructor builds a per-user action menu once from security keys,
 * and the command guards check those keys again. The review and invoice dialogs receive callbacks,
 * RefreshSelectedItem and Refresh, that reload rows after the dialog acts, and every service call
 * is wrapped in paired AddIsBusy and RemoveIsBusy calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.Invoicing.Model.Enumerations;
using EvraTo.Framework.Invoicing.Model;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountOverview
{
    public partial class VesselCashAccountOverviewCollectionViewModel :
        BaseScrollCollection<VesselCashAccountResponseViewModel>

    {
        /// <summary>
        /// Search criteria set from outside. GetItems and RefreshSelectedItem both overwrite its
        /// PagedRequest, and GetItems returns nothing while it or its
        /// VesselCashAccountSearchRequest is null.
        /// </summary>
        private VesselCashAccountRequest _searchRequest;

        public VesselCashAccountRequest SearchRequest
        {
            get => _searchRequest;
            set => Set(() => SearchRequest, ref _searchRequest, value);
        }

        private MenuItem _vesselCashAccountDetailsMenu;

        public MenuItem VesselCashAccountDetailsMenu
        {
            get => _vesselCashAccountDetailsMenu;
            set => Set(() => VesselCashAccountDetailsMenu, ref _vesselCashAccountDetailsMenu, value);
        }

        /// <summary>
        /// Set only by GetChartId, from the first chart id returned for an accounting company.
        /// </summary>
        private string _chhId;

        public string ChhId
        {
            get => _chhId;
            set => Set(() => ChhId, ref _chhId, value);
        }

        /// <summary>
        /// Each command is created on the first read of its property and cached in its field;
        /// Cleanup nulls these fields, so a later read builds a new command.
        /// </summary>
        private RelayCommand _viewVCACommand;

        public RelayCommand ViewVCACommand =>
            _viewVCACommand ?? (_viewVCACommand =
                new RelayCommand(ViewVCA, CanViewVCA));

        private RelayCommand _reviewSubmittedVCACommand;

        public RelayCommand ReviewSubmittedVCACommand =>
            _reviewSubmittedVCACommand ?? (_reviewSubmittedVCACommand =
                new RelayCommand(ReviewSubmittedVCA, CanReviewSubmittedVCA));

        private RelayCommand _generateCashInvoiceCommand;

        public RelayCommand GenerateCashInvoiceCommand =>
            _generateCashInvoiceCommand ?? (_generateCashInvoiceCommand =
                new RelayCommand(GenerateCashInvoice, CanGenerateCashInvoice));

        private RelayCommand _navigateLogsCommand;

        public RelayCommand NavigateLogsCommand =>
            _navigateLogsCommand ?? (_navigateLogsCommand =
                new RelayCommand(NavigateToLogsDilogView, CanNavigateToLogsDilogView));

        /// <summary>
        /// Takes its row as the command parameter instead of reading SelectedItem, so it acts on
        /// whichever row invokes it; it has no CanExecute guard.
        /// </summary>
        private RelayCommand<VesselCashAccountResponseViewModel> _showInvoiceDetailByVoucherCommand;

        public RelayCommand<VesselCashAccountResponseViewModel> ShowInvoiceDetailByVoucherCommand =>
            _showInvoiceDetailByVoucherCommand ?? (_showInvoiceDetailByVoucherCommand =
                new RelayCommand<VesselCashAccountResponseViewModel>(ShowInvoiceDetailsByVoucher));

        /// <summary>
        /// CreateVcaActions runs once here, so the menu reflects the permissions held when the
        /// collection was constructed.
        /// </summary>
        public VesselCashAccountOverviewCollectionViewModel(INavigationContext navigationContext) :
            base(navigationContext, false)
        {
            CreateVcaActions();
        }

        /// <summary>
        /// Called by the base collection for each page. The paging request is copied into
        /// SearchRequest before the call, so the service gets both the filters and the paging.
        /// Missing criteria, a null response or a cancellation all end in EmptyResult rather than
        /// an exception.
        /// </summary>
        protected override async Task<ScrollResult<List<VesselCashAccountResponseViewModel>>> GetItems(
            PagedRequest request, CancellationToken token)
        {
            if (SearchRequest != null && SearchRequest.VesselCashAccountSearchRequest != null)
            {
                SearchRequest.PagedRequest = request;
                AddIsBusy();
                try
                {
                    var data = await this.VMService.DataService.SSFinanceAPI.GetVesselCashAccountOverviewDetailsPaged(
                        SearchRequest, token);

                    if (data != null && data.Result != null)
                    {
                        var vms = data.Result.Select(item => new VesselCashAccountResponseViewModel(item,
                                this.NavigationContext, false))
                            .ToList();

                        return new ScrollResult<List<VesselCashAccountResponseViewModel>>(vms.ToList(),
                            data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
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

            return ScrollResult<List<VesselCashAccountResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Callback given to the review dialog with the account header id it acted on. It
        /// re-queries for the selected row's vessel and month with OahId cleared, adds Opened to an
        /// existing status filter, and replaces each loaded row whose AccountHeaderId matches a
        /// returned line. A blank id does nothing.
        /// </summary>
        private async void RefreshSelectedItem(string oahId)
        {
            if (!string.IsNullOrWhiteSpace(oahId))
            {
                // Replaces the page settings that GetItems last stored in SearchRequest.
                var pagedRequest = new PagedRequest();

                if (SearchRequest != null)
                {
                    SearchRequest.PagedRequest = pagedRequest;
                }

                if (SearchRequest != null && SearchRequest.VesselCashAccountSearchRequest != null &&
                    SelectedItem != null)
                {
                    SearchRequest.VesselCashAccountSearchRequest.OahId = null;
                    SearchRequest.VesselCashAccountSearchRequest.VesselIds = new List<string>()
                        { SelectedItem.VesselId };

                    // Builds text of the form 01/<MonthDesc>/<YearDesc> and parses it with the
                    // current culture, which gives the first day of the row's month. ViewVCA and
                    // ReviewSubmittedVCA build the month the same way.
                    var transactionMonth = DateTime.Parse("01/" + SelectedItem.MonthDesc + "/" + SelectedItem.YearDesc);

                    SearchRequest.VesselCashAccountSearchRequest.Month = transactionMonth;
                }

                if (SearchRequest != null && SearchRequest.VesselCashAccountSearchRequest != null &&
                    SearchRequest.VesselCashAccountSearchRequest.CashAccountStatusList != null)
                {
                    SearchRequest.VesselCashAccountSearchRequest.CashAccountStatusList.Add(
                        EnumsHelper.GetKeyValue(OBAccountStatus.Opened)
                    );
                }

                // Stays null when SearchRequest is null or the call is cancelled, and the row
                // update below is then skipped.
                PagedResponse<List<VesselCashAccountResponse>> data = null;
                AddIsBusy();
                try
                {
                    if (SearchRequest != null)
                    {
                        data = await this.VMService.DataService.SSFinanceAPI.GetVesselCashAccountOverviewDetailsPaged(
                            SearchRequest, GetCurrentCancellationToken());
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (data != null && data.Result != null && data.Result.Any())
                {
                    foreach (var item in data.Result)
                    {
                        var mappedItem = Items
                            .Where(x => x.AccountHeaderId == item.AccountHeaderId).FirstOrDefault();
                        if (mappedItem != null)
                        {
                            // The old row view model is cleaned up before its slot is overwritten
                            // by one built from the fresh data, so the row keeps its index.
                            var oldIndex = Items.IndexOf(mappedItem);
                            mappedItem.Cleanup();
                            this[oldIndex] = new VesselCashAccountResponseViewModel(item,
                                this.NavigationContext, false);
                        }
                    }

                    // Selection is set again because the selected instance may just have been
                    // replaced; it becomes the row whose AccountHeaderId equals oahId, or null if
                    // no such row is loaded.
                    SelectedItem = Items
                        .Where(x => x.AccountHeaderId == oahId).FirstOrDefault();
                }

                // Runs even when nothing came back, so the command states follow any selection
                // change made above.
                RaiseCommandChange();
            }
        }

        /// <summary>
        /// Adds an entry only for each action whose security key grants permission, so a user with
        /// none of the three gets an empty menu. The logs command is not part of this menu.
        /// </summary>
        public void CreateVcaActions()
        {
            var combinedActions = new MenuItem();

            var vcaKey = this.VMService.ModuleService.GetSecurityKey("Invoicing",
                "B142A715-B575-40C0-8EC4-E7B253AC9C2E");

            if (vcaKey.Permission)
            {
                combinedActions.Items.Add(new MenuItem()
                {
                    Label = "View VCA",
                    Command = ViewVCACommand,
                    Icon = new ResourceIcon("ViewGeometry"),
                    EllipseSize = 15
                });
            }

            var reviewKey = this.VMService.ModuleService.GetSecurityKey("Invoicing",
                "F760F93F-6756-44D3-831F-27DC3989C398");

            if (reviewKey.Permission)
            {
                combinedActions.Items.Add(new MenuItem()
                {
                    Label = "Review Submitted VCA",
                    Command = ReviewSubmittedVCACommand,
                    Icon = new ResourceIcon("EditGeometry"),
                    EllipseSize = 15
                });
            }

            var generateCashInvoiceKey = this.VMService.ModuleService.GetSecurityKey("Invoicing",
                "50E0E0AF-8F58-4374-B62E-A5DD3BF92099");

            if (generateCashInvoiceKey.Permission)
            {
                combinedActions.Items.Add(new MenuItem()
                {
                    Label = "Generate Cash Invoice",
                    Command = GenerateCashInvoiceCommand,
                    Icon = new ResourceIcon("CreateInvoiceGeometry"),
                    EllipseSize = 15
                });
            }

            this.VesselCashAccountDetailsMenu = combinedActions;
        }

        /// <summary>
        /// Checks the same key as the menu entry, so the command stays disabled without that
        /// permission wherever it is bound.
        /// </summary>
        private bool CanViewVCA()
        {
            return this.VMService.ModuleService.GetSecurityKey("Invoicing",
                       "B142A715-B575-40C0-8EC4-E7B253AC9C2E")
                       .Permission && SelectedItem != null;
        }

        /// <summary>
        /// Passes the selected row's vessel, currency, account type and first-of-month date to the
        /// onboard crewing cash account view, with IsNavigationFromOverviewScreen set to true.
        /// </summary>
        private void ViewVCA()
        {
            var parameters = new Dictionary<string, object>
            {
                { "VesselId", SelectedItem?.VesselId },
                { "CurrencyId", SelectedItem?.CurrencyDescription },
                { "IsNavigationFromOverviewScreen", true },
                {
                    "TransactionMonth",
                    DateTime.Parse("01/" + SelectedItem.MonthDesc + "/" + SelectedItem.YearDesc)
                },
                {
                    "AccountType", SelectedItem?.AccountType
                }
            };

            this.VMService.ModuleNavigationService.OnboardCrewing.NavigateVesselCashAccountView(NavigationContext,
                parameters);
        }

        /// <summary>
        /// Enabled only with the review permission and a selected row whose ApprovalStatusId equals
        /// the key of AwaitingApproval.
        /// </summary>
        private bool CanReviewSubmittedVCA()
        {
            return this.VMService.ModuleService.GetSecurityKey("Invoicing",
                       "F760F93F-6756-44D3-831F-27DC3989C398").Permission
                   && SelectedItem != null
                   && !string.IsNullOrWhiteSpace(SelectedItem.ApprovalStatusId)
                   && SelectedItem.ApprovalStatusId == EnumsHelper.GetKeyValue(
                       OnboardApprovalStatus.AwaitingApproval);
        }

        /// <summary>
        /// A row whose AccountStatus differs from the New description and that has no
        /// OpeningBalance gets an alert instead of the dialog; rows whose status is New pass
        /// without an opening balance. Otherwise the dialog opens with RefreshSelectedItem as the
        /// callback that reloads the reviewed row.
        /// </summary>
        private void ReviewSubmittedVCA()
        {
            if (SelectedItem != null && SelectedItem.AccountStatus !=
                EnumsHelper.GetDescription(OBAccountStatus.New) && !SelectedItem.OpeningBalance.HasValue)
            {
                this.VMService.DialogService.Alert("Account Opening balance was not set for this currency.");
            }
            else if (SelectedItem != null)
            {
                var transactionMonth = SelectedItem == null
                    ? (DateTime?)null
                    : DateTime.Parse("01/" + SelectedItem.MonthDesc + "/" + SelectedItem.YearDesc);

                this.VMService.ModuleNavigationService.Invoicing.NavigateReviewSubmittedVcaDialog(NavigationContext,
                    SelectedItem.AccountHeaderId, SelectedItem.VesselId, SelectedItem.CurrencyDescription,
                    transactionMonth, SelectedItem?.Period,
                    new Action<string>(RefreshSelectedItem));
            }
        }

        /// <summary>
        /// Every selection change re-evaluates all four command guards.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChange();
        }

        /// <summary>
        /// Reads the fields for the first two commands, so any not yet created are skipped. It
        /// reads the properties for the last two, which creates those commands on the first call.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_reviewSubmittedVCACommand != null)
            {
                _reviewSubmittedVCACommand.RaiseCanExecuteChanged();
            }

            if (_viewVCACommand != null)
            {
                _viewVCACommand.RaiseCanExecuteChanged();
            }

            if (GenerateCashInvoiceCommand != null)
            {
                GenerateCashInvoiceCommand.RaiseCanExecuteChanged();
            }

            if (NavigateLogsCommand != null)
            {
                NavigateLogsCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Enabled for an approved row that has no voucher number yet and does have an accounting
        /// company. A row that already has a voucher can be opened through
        /// ShowInvoiceDetailsByVoucher.
        /// </summary>
        private bool CanGenerateCashInvoice()
        {
            return SelectedItem != null
                   && !string.IsNullOrWhiteSpace(SelectedItem.ApprovalStatusId)
                   && SelectedItem.ApprovalStatusId ==
                   EnumsHelper.GetKeyValue(OnboardApprovalStatus.Approved)
                   && string.IsNullOrEmpty(SelectedItem.VoucherNumber)
                   && !string.IsNullOrEmpty(SelectedItem.AccountingCompanyId)
                ;
        }

        /// <summary>
        /// Opens the invoice dialog in cash invoice mode for the selected approved account line; the list
        /// reloads after the invoice is saved. A line whose transaction types lack account codes shows
        /// them instead.
        /// </summary>
        private async void GenerateCashInvoice()
        {
            if (!CanGenerateCashInvoice())
            {
                return;
            }

            // The row is captured before the await, so the validation call, InvoiceYear and
            // SelecetdVcaLine all use the row that was selected when the action started.
            var selectedLine = SelectedItem;
            var validation = await GenerateInvoiceValidaition(selectedLine.AccountHeaderId, selectedLine.AccountingCompanyId);
            // A non-empty AccCodes list from the validation is shown in the code validation
            // dialog, and no invoice dialog opens. A null response, which includes a skipped or
            // cancelled check, lets the invoice dialog open.
            if (validation != null && validation.AccCodes != null && validation.AccCodes.Any())
            {
                VMService.DialogService.ShowInContext("Invoicing", "VesselCashAccountCodeValidationDialog", validation.AccCodes, NavigationContext);
                return;
            }
            // RefreshList gives the invoice dialog the collection's parameterless Refresh, so the
            // whole list reloads after the save. InvoiceId receives only the prefix built by
            // GetInvoiceNumber.
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "Title", "Generate Cash Invoice" },
                { "IsCalledForEntitynvoiceManagement", false },
                { "IsGenerateCashInvoice", true },
                { "InvoiceYear", selectedLine.YearDesc },
                { "InvoiceId", GetInvoiceNumber() },
                { "SelecetdVcaLine", selectedLine },
                { "RefreshList", new Action(Refresh) }
            };
            VMService.DialogService.ShowInContext("Invoicing", "EditNonPOInvoiceDialogView", parameters, NavigationContext);
        }

        /// <summary>
        /// Reads SelectedItem rather than a captured row and appends a suffix chosen by the account
        /// type key. A cash account gives VOBA/CA and a petty cash account gives VOBA/PCA; any type
        /// not listed leaves plain VOBA.
        /// </summary>
        private string GetInvoiceNumber()
        {
            string invoiceNumberPrefix = "VOBA";

            if (SelectedItem.AccountType == EnumsHelper.GetKeyValue(OBAccountType.CashAccount))
            {
                invoiceNumberPrefix += "/CA";
            }
            else if (SelectedItem.AccountType == EnumsHelper.GetKeyValue(OBAccountType.WageAccount))
            {
                invoiceNumberPrefix += "/WA";
            }
            else if (SelectedItem.AccountType == EnumsHelper.GetKeyValue(OBAccountType.SubsistenceAccount))
            {
                invoiceNumberPrefix += "/SA";
            }
            else if (SelectedItem.AccountType == EnumsHelper.GetKeyValue(OBAccountType.PettyCash))
            {
                invoiceNumberPrefix += "/PCA";
            }
            else if (SelectedItem.AccountType == EnumsHelper.GetKeyValue(OBAccountType.CurrencyManagement))
            {
                invoiceNumberPrefix += "/CMA";
            }

            return invoiceNumberPrefix;
        }

        /// <summary>
        /// Looks up the accounting company and stores the first returned chart id in ChhId. ChhId
        /// keeps its old value when the lookup is cancelled or returns nothing.
        /// </summary>
        private async Task GetChartId(string accountingCompanyId)
        {
            var request = new AccountCompanyDetailsRequest { COY_IDs = accountingCompanyId };
            var result = new List<AccountCompanyRes>();
            AddIsBusy();
            try
            {
                result = await this.VMService.DataService.AccountServiceOMNI.getAccountCompany(request,
                    CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }


            if (result != null && result.Any())
            {
                ChhId = result.Select(x => x.ChartId).FirstOrDefault();
            }
        }

        /// <summary>
        /// Relies on the checks in CanNavigateToLogsDilogView. The title embeds the currency, so a
        /// currency of USD gives "Cash Account Logs (USD)".
        /// </summary>
        private void NavigateToLogsDilogView()
        {
            var parameters = new Dictionary<string, object>
            {
                { "SelectedAccountDetails", SelectedItem.AccountHeaderId },
                { "VesselId", SelectedItem.VesselId },
                { "Title", $"Cash Account Logs ({SelectedItem.CurrencyDescription})" }
            };

            this.VMService.ModuleNavigationService.Invoicing.NavigateCashAccountApprovedLogDetailsDialogView(
                NavigationContext, parameters);
        }

        private bool CanNavigateToLogsDilogView()
        {
            return SelectedItem != null
                   && !string.IsNullOrWhiteSpace(SelectedItem.AccountHeaderId)
                   && !string.IsNullOrWhiteSpace(SelectedItem.VesselId)
                   && !string.IsNullOrWhiteSpace(SelectedItem.CurrencyDescription)
                ;
        }

        /// <summary>
        /// Returns null without calling the service when either id is blank, and also returns null
        /// when the call is cancelled. GenerateCashInvoice treats null as meaning no missing codes.
        /// </summary>
        private async Task<ValidateVCAErrorResponse> GenerateInvoiceValidaition(string oahId, string coyId)
        {
            ValidateVCAErrorResponse errorMeg = null;
            if (!string.IsNullOrWhiteSpace(oahId) && !string.IsNullOrWhiteSpace(coyId))
            {
                AddIsBusy();
                try
                {
                    errorMeg =
                        await this.VMService.DataService.SSFinanceAPI.ValidateVCAInvoiceGenerationV2(oahId, coyId,
                            GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return errorMeg;
        }

        /// <summary>
        /// Does nothing unless the row's entity has both a voucher number and an accounting
        /// company, the two keys the invoice dialog is opened with.
        /// </summary>
        private void ShowInvoiceDetailsByVoucher(VesselCashAccountResponseViewModel selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null
                                     && !string.IsNullOrWhiteSpace(selectedItem.Entity.VoucherNumber)
                                     && !string.IsNullOrWhiteSpace(selectedItem.Entity.AccountingCompanyId)
               )
            {
                this.VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext,
                    selectedItem.Entity.AccountingCompanyId,
                    selectedItem.Entity.VoucherNumber, null, false,
                    false,
                    null);
            }
        }

        /// <summary>
        /// Drops the search criteria, runs the menu's own Cleanup before releasing it, and clears
        /// the cached commands before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (SearchRequest != null)
            {
                SearchRequest = null;
            }

            if (VesselCashAccountDetailsMenu != null)
            {
                VesselCashAccountDetailsMenu.Cleanup();
                VesselCashAccountDetailsMenu = null;
            }

            _viewVCACommand = null;
            _reviewSubmittedVCACommand = null;
            _generateCashInvoiceCommand = null;
            _navigateLogsCommand = null;

            base.Cleanup();
        }
    }
}
