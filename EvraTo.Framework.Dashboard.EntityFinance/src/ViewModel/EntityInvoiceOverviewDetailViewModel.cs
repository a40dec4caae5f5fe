/*
 * Lists an accounting company's invoices for a set of statuses and lets the user open a supplier's
 * contact details or jump to the cost-approval or accounts-payable screen for an invoice. The
 * constructor builds a request from the company id, priority type and comma-separated status list,
 * and reads two page permissions that decide which navigation template the view shows.
 * RefreshAsync fetches with that request, stamps the company name on each record and wraps each
 * record in InvoiceDetailsCollectionViewModel. The navigation commands route an invoice by
 * permission and status, and Cleanup releases the collection, the supplier detail and the cached
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.EntityFinance.Data;
using ControlPermission = EvraTo.DataServices.Shared.Contracts.Common.ControlPermission;

namespace EvraTo.Framework.Dashboard.EntityFinance.ViewModel
{
    public class EntityInvoiceOverviewDetailViewModel : BaseNavigationViewModel
    {

        #region PRIVATE VARIABLES

        private string _vesId;
        private string _coyName;
        /// <summary>
        /// Built once in the constructor and reused unchanged by every refresh.
        /// </summary>
        private InvoiceRequestParameters _invoiceDetailsRequestParameters;
        private SpecialisedObservableCollection<InvoiceDetailsCollectionViewModel> _invoiceCollection = null;
        private InvoiceDetailsCollectionViewModel _selectedInvoice;
        /// <summary>
        /// Replaced on every supplier lookup, and null when the supplier has no contact data.
        /// </summary>
        private CompanyEntityDetailsViewModel _supplierDetail = null;

        /// <summary>
        /// The first two flags are page permissions read once at construction; the two template
        /// flags are derived from them and the invoice status.
        /// </summary>
        private bool _isNavigateVesselCostApprovalVisible;
        private bool _isNavigateToAccountsPayableVisible;
        private bool _isNavigateToCostApprovalTemplateVisible;
        private bool _isNavigateToAccountsPayableTemplateVisible;

        private RelayCommand<InvoiceDetailsCollectionViewModel> _navigateCostApprovalByVoucherCommand = null;
        private RelayCommand<InvoiceDetailsCollectionViewModel> _navigateToAccountsPayableByVoucherCommand = null;
        private RelayCommand<string> _getSupplierDetailCommand;
        #endregion

        #region Get Set

        public SpecialisedObservableCollection<InvoiceDetailsCollectionViewModel> InvoiceCollection
        {
            get { return _invoiceCollection; }
            set
            {
                Set(() => InvoiceCollection, ref _invoiceCollection, value);
            }
        }
        public InvoiceDetailsCollectionViewModel SelectedInvoice
        {
            get { return _selectedInvoice; }
            set
            {
                Set(() => SelectedInvoice, ref _selectedInvoice, value);
            }
        }
        public CompanyEntityDetailsViewModel SupplierDetail
        {
            get
            {
                return _supplierDetail;
            }

            set
            {
                Set(() => SupplierDetail, ref _supplierDetail, value);
            }
        }
        public bool IsNavigateVesselCostApprovalVisible
        {
            get { return _isNavigateVesselCostApprovalVisible; }
            set
            {
                Set(() => IsNavigateVesselCostApprovalVisible, ref _isNavigateVesselCostApprovalVisible, value);
            }
        }
        public bool IsNavigateToAccountsPayableVisible
        {
            get { return _isNavigateToAccountsPayableVisible; }
            set
            {
                Set(() => IsNavigateToAccountsPayableVisible, ref _isNavigateToAccountsPayableVisible, value);
            }
        }
        public bool IsNavigateToCostApprovalTemplateVisible
        {
            get { return _isNavigateToCostApprovalTemplateVisible; }
            set
            {
                Set(() => IsNavigateToCostApprovalTemplateVisible, ref _isNavigateToCostApprovalTemplateVisible, value);
            }
        }
        public bool IsNavigateToAccountsPayableTemplateVisible
        {
            get { return _isNavigateToAccountsPayableTemplateVisible; }
            set
            {
                Set(() => IsNavigateToAccountsPayableTemplateVisible, ref _isNavigateToAccountsPayableTemplateVisible, value);
            }
        }

        public RelayCommand<InvoiceDetailsCollectionViewModel> NavigateCostApprovalByVoucherCommand
        {
            get
            {
                // Commands are created on first read and cached until Cleanup clears them.
                return _navigateCostApprovalByVoucherCommand ?? (_navigateCostApprovalByVoucherCommand = new RelayCommand<InvoiceDetailsCollectionViewModel>(ExecuteNavigateCostApprovalByVoucher));
            }
        }

        public RelayCommand<InvoiceDetailsCollectionViewModel> NavigateToAccountsPayableByVoucherCommand
        {
            get
            {
                return _navigateToAccountsPayableByVoucherCommand ?? (_navigateToAccountsPayableByVoucherCommand = new RelayCommand<InvoiceDetailsCollectionViewModel>(ExecuteNavigateToAccountsPayableByVoucher));
            }
        }
        public RelayCommand<string> GetSupplierCommand
        {
            get { return _getSupplierDetailCommand ?? (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail)); }
        }

        #endregion

        public EntityInvoiceOverviewDetailViewModel(string coyId, string coyName, string vesId, string commaSeparatedInvoices, int? companyPriorityType, InvoiceStatus invoiceStatus, string moduleName) : base(null, null, null)
        {
            this._vesId = vesId;
            this._coyName = coyName;
            _invoiceDetailsRequestParameters = new InvoiceRequestParameters();
            _invoiceDetailsRequestParameters.CoyId = coyId;
            _invoiceDetailsRequestParameters.CompanyPriorityType = companyPriorityType;
            // The comma-separated list, not the invoiceStatus enum, is what filters the fetch; the
            // enum only picks the template.
            _invoiceDetailsRequestParameters.InvoiceStatus = commaSeparatedInvoices;
            // Each security key is looked up for the calling module; a missing entry counts as no
            // permission.
            ControlPermission vesselCostApprovalPageSecurity = VMService.ModuleService.GetSecurityKey(moduleName, "20A9E7CC-D278-42C3-AA0A-E3058A1874D8");
            ControlPermission accountsPayablePageSecurity = VMService.ModuleService.GetSecurityKey(moduleName, "018B60F4-E9A5-4823-B8A9-B8EA8E1A3DE2");
            IsNavigateVesselCostApprovalVisible = vesselCostApprovalPageSecurity != null && vesselCostApprovalPageSecurity.Permission;
            IsNavigateToAccountsPayableVisible = accountsPayablePageSecurity != null && accountsPayablePageSecurity.Permission;
            // At most one template flag is set: Unapproved or Query with cost-approval permission
            // gives the cost-approval template, and any other status with payables permission
            // gives the payables template. For example, Unapproved without cost-approval
            // permission sets neither, even when payables permission is granted.
            if ((invoiceStatus == InvoiceStatus.Unapproved || invoiceStatus == InvoiceStatus.Query) && IsNavigateVesselCostApprovalVisible) { IsNavigateToCostApprovalTemplateVisible = true; }
            else if (invoiceStatus != InvoiceStatus.Unapproved && invoiceStatus != InvoiceStatus.Query && IsNavigateToAccountsPayableVisible) { IsNavigateToAccountsPayableTemplateVisible = true; }

        }

        public async override Task RefreshAsync(object parameter)
        {
            List<InvoiceDetailsOverviewModel> result = new List<InvoiceDetailsOverviewModel>();
            // A new empty collection is assigned before the fetch, so its busy indicator shows
            // while loading and the old rows disappear at once.
            InvoiceCollection = new SpecialisedObservableCollection<InvoiceDetailsCollectionViewModel>(NavigationContext);
            // Like the other fetch in this class, it releases the current token before creating
            // its own.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            InvoiceCollection.AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetEntityInvoiceDetailsByStatus(_invoiceDetailsRequestParameters, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Removed in finally, so the collection's busy state clears even when the fetch is
                // cancelled or fails.
                InvoiceCollection.RemoveIsBusy();
            }
            // On cancellation or an empty result the collection stays empty.
            if (result != null && result.Any())
            {

                // Overwrites each record's company name with the name given to the constructor
                // before wrapping.
                result.ForEach(x => x.CoyName = _coyName);
                InvoiceCollection.AddRange(result.Select(x => new InvoiceDetailsCollectionViewModel(x)));
            }
        }
        /// <summary>
        /// Runs as the GetSupplierCommand target; being async void, its result reaches the view
        /// only through SupplierDetail change notifications.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            // A null id does nothing and leaves the previous detail in place.
            if (selectedSupplierId != null)
            {
                if (_supplierDetail != null)
                {
                    _supplierDetail.Cleanup();
                }
                // An empty placeholder is assigned first so the busy indicator has something to
                // show during the lookup.
                SupplierDetail = new CompanyEntityDetailsViewModel(NavigationContext);
                // Like RefreshAsync, releases the current token before creating its own for this
                // lookup.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                CompanyEntityDetails response = null;
                SupplierDetail.AddIsBusy();
                try
                {
                    response = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    SupplierDetail.RemoveIsBusy();
                }

                // A null response, from cancellation or no data, leaves the empty placeholder
                // shown.
                if (response != null)
                {
                    // When all nine address and contact fields are empty the detail is set to
                    // null; any one filled field, such as only an email, keeps a full detail.
                    if (string.IsNullOrEmpty(response.CmpAddr) && string.IsNullOrEmpty(response.CmpTown) &&
                                    string.IsNullOrEmpty(response.CmpState) && string.IsNullOrEmpty(response.CmpPostCode) &&
                                    string.IsNullOrEmpty(response.CmpTelephone) && string.IsNullOrEmpty(response.CmpMobile) &&
                                    string.IsNullOrEmpty(response.CmpFax) && string.IsNullOrEmpty(response.CmpEmail) &&
                                    string.IsNullOrEmpty(response.CmpWww))
                    {
                        SupplierDetail = null;
                    }
                    else
                    {
                        SupplierDetail = new CompanyEntityDetailsViewModel(response, NavigationContext);
                    }
                }
            }
        }

        /// <summary>
        /// Null, empty or whitespace-only voucher numbers cannot be navigated.
        /// </summary>
        private bool CanExecuteNavigateByVoucher(string voucherNumber)
        {
            return !string.IsNullOrWhiteSpace(voucherNumber);
        }
        private void ExecuteNavigateCostApprovalByVoucher(InvoiceDetailsCollectionViewModel selecteditem)
        {
            // Navigation needs a row, a voucher number, a company id and cost-approval permission;
            // if any check fails, nothing happens.
            if (selecteditem != null && CanExecuteNavigateByVoucher(selecteditem.InvoiceVoucherNumber) && !string.IsNullOrWhiteSpace(selecteditem.CoyId) && IsNavigateVesselCostApprovalVisible)
            {
                // Opens invoice management in query-review status across all departments, narrowed
                // to this voucher, with the entity name taken from the constructor.
                var req = new EntityAccountingCompanyPreviewViewModel();
                req.IsShowAllDepartment = true;
                req.Status = EntityInvoiceApprovalStatus.QueryReview;
                req.AccountingCompanyId = selecteditem.CoyId;
                req.EntityCompanyName = _coyName;
                req.VoucherNumber = selecteditem.InvoiceVoucherNumber;
                var parameters = new Dictionary<string, object>();
                parameters.Add("EntityAccountingCompanyPreview", req);
                parameters.Add("AwaitingApprovalInvoiceType", AwaitingApprovalInvoiceTypeEnum.InvoiceRequest);
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(parameters);

            }
        }
        private void ExecuteNavigateToAccountsPayableByVoucher(InvoiceDetailsCollectionViewModel selecteditem)
        {
            // Checks the voucher number, then routes by the parsed invoice status; statuses not
            // listed in the switch do nothing.
            if (CanExecuteNavigateByVoucher(selecteditem.InvoiceVoucherNumber))
            {
                var shipData = new EvraTo.DataServices.Shared.Contracts.Common.ManagementVesselDetail();
                switch (selecteditem.InvStatus)
                {
                    case InvoiceStatus.Approved:
                    case InvoiceStatus.InvoiceAvailableforPosting:
                    case InvoiceStatus.PostPartial:
                    case InvoiceStatus.Posted:
                    case InvoiceStatus.InvoicePosted:
                    case InvoiceStatus.PaidPartial:
                    case InvoiceStatus.PartialPayment:
                        // Approved, posted and partly paid invoices open the entity payables
                        // screen; the last argument is true only for a negative amount, so -250
                        // gives true and 250 gives false.
                        shipData.AccountingCompanyId = selecteditem.CoyId;
                        shipData.VesselName = string.Empty;
                        VMService.ModuleNavigationService.AccountsPayable.CreateEntityPayableAccounts(shipData, selecteditem.InvoiceVoucherNumber, selecteditem.InvoiceAmount < default(decimal));
                        break;
                    case InvoiceStatus.Paid:
                    case InvoiceStatus.InvoicePaid:
                    case InvoiceStatus.Cleared:
                        // A post date after today routes to prepayment invoices; a null post date
                        // compares false and falls through.
                        if (selecteditem.InvoicePostDate > DateTime.Today)
                        {
                            VMService.ModuleNavigationService.AccountsPayable.CreatePrePaymentInvoices(selecteditem.CoyId, selecteditem.InvoiceVoucherNumber, true);
                        }
                        else if (selecteditem.InhStatus.Value.ToString() == EnumsHelper.GetKeyValue(InvoiceStatusCategory.ApprovedDeferred))
                        {
                            VMService.ModuleNavigationService.AccountsPayable.CreateDeferredInvoicePayments(selecteditem.CoyId, null, true, false);
                        }
                        else
                        {
                            // Every other paid or cleared invoice opens the payables screen in the
                            // same way as the approved branch.
                            shipData.AccountingCompanyId = selecteditem.CoyId;
                            shipData.VesselName = string.Empty;
                            VMService.ModuleNavigationService.AccountsPayable.CreateEntityPayableAccounts(shipData, selecteditem.InvoiceVoucherNumber, selecteditem.InvoiceAmount < default(decimal));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Maps the record's source-type id to an approval invoice type by comparing it with each
        /// AccountsSourceType key; a blank or unmatched id falls back to InvoiceRequest, and the
        /// PAV key gives Payment.
        /// </summary>
        private AwaitingApprovalInvoiceTypeEnum GetApprovalInvoiceType(InvoiceDetailsCollectionViewModel selectedItem)
        {
            if (!string.IsNullOrWhiteSpace(selectedItem.AstId))
            {
                if (selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.AR) || selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.AP) ||
                   selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.APD) || selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.ARD) ||
                   selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.EPD) || selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.ERD) ||
                   selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.OthersInvoiceRequisition))
                {
                    return AwaitingApprovalInvoiceTypeEnum.InvoiceRequest;
                }
                else if (selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.APR) || selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.ARR) ||
                        selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.AP3) || selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.AR3) ||
                        selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.ERR) || selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.EPR))
                {
                    return AwaitingApprovalInvoiceTypeEnum.InvoicePostingRequest;
                }
                else if (selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.EPRR))
                {
                    return AwaitingApprovalInvoiceTypeEnum.RepProcessing;
                }
                else if (selectedItem.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.PAV))
                {
                    return AwaitingApprovalInvoiceTypeEnum.Payment;
                }
            }
            return AwaitingApprovalInvoiceTypeEnum.InvoiceRequest;
        }
        public override void Cleanup()
        {
            if (_invoiceCollection != null)
            {
                _invoiceCollection.Cleanup(); _invoiceCollection = null;
            }

            if (_selectedInvoice != null) { _selectedInvoice = null; }
            if (_supplierDetail != null)
            {
                _supplierDetail.Cleanup();
                _supplierDetail = null;
            }
            // Clearing the cached commands makes their getters build fresh ones if they are read
            // again.
            _navigateCostApprovalByVoucherCommand = null;
            _navigateToAccountsPayableByVoucherCommand = null;
            _getSupplierDetailCommand = null;
            base.Cleanup();
        }
    }
}
