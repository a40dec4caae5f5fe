/*
 * Loads and shows the details of one sales invoice, chosen by the invoice id that Refresh
 * receives. Refresh fetches the invoice header from one of two services, depending on a flag fixed
 * at construction. It then fills in a company name on each detail line, sums the lines' base
 * amounts, and loads the customer's entity details and the invoice's bank details. InitialiseAsync
 * only sets the flag that grants procurement maintenance rights. Every load is wrapped in
 * AddIsBusy/RemoveIsBusy pairs and swallows its exceptions. Cleanup releases the child view
 * models.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.VesselSalesInvoiceDetail
{
    public class VesselSalesInvoiceDetailTabViewModel : TabItemViewModel<SalesInvoiceSearchDetailViewModel>
    {
        #region Field
        private InvoiceTemporaryHeaderViewModel _invoiceSummary;
        private CompanyEntityDetailsViewModel _customerDetail;
        private decimal? _totalFunctionalCurrency;
        private AccountingCompanyBankDetail _selectedBank;
        private bool _isMasterInvoice;
        private bool _isConsolidated;
        private RelayCommand<string> _customerDetailCommand;
        private bool _hasProcumentMaintenanceRights;
        #endregion
        #region viewmodel

        public InvoiceTemporaryHeaderViewModel InvoiceSummary { get => _invoiceSummary; set => Set(() => InvoiceSummary, ref _invoiceSummary, value); }

        public CompanyEntityDetailsViewModel CustomerDetail { get => _customerDetail; set => Set(() => CustomerDetail, ref _customerDetail, value); }

        public decimal? TotalFunctionalCurrency { get => _totalFunctionalCurrency; set => Set(() => TotalFunctionalCurrency, ref _totalFunctionalCurrency, value); }

        public AccountingCompanyBankDetail SelectedBank { get => _selectedBank; set => Set(() => SelectedBank, ref _selectedBank, value); }
        #endregion

        #region Properties       
        public bool IsMasterInvoice { get => _isMasterInvoice; set => Set(() => IsMasterInvoice, ref _isMasterInvoice, value); }
        public bool IsConsolidated { get => _isConsolidated; set => Set(() => IsConsolidated, ref _isConsolidated, value); }

        public bool HasProcumentMaintenanceRights { get => _hasProcumentMaintenanceRights; set => Set(() => HasProcumentMaintenanceRights, ref _hasProcumentMaintenanceRights, value); }
        #endregion
        #region Command
        /// <summary>
        /// Built lazily on first access and then cached, so bindings always get the same instance
        /// until Cleanup clears it.
        /// </summary>
        public RelayCommand<string> CustomerDetailCommand => _customerDetailCommand ?? (_customerDetailCommand = new RelayCommand<string>(ViewCustomerDetail));
        #endregion

        #region Contructor
        /// <summary>
        /// Uses a design-time navigation context, so this constructor gives a tab that is not wired
        /// to live navigation.
        /// </summary>
        public VesselSalesInvoiceDetailTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS",false)
        {
        }

        public VesselSalesInvoiceDetailTabViewModel(INavigationContext context) : base(context, "DETAILS",false)
        {
        }

        /// <summary>
        /// IsConsolidated is set only here and otherwise stays false; Refresh uses it to pick the
        /// service that supplies the invoice header.
        /// </summary>
        public VesselSalesInvoiceDetailTabViewModel(INavigationContext context, bool isConsolidated) : base(context, "DETAILS",false)
        {
            IsConsolidated = isConsolidated;
        }

        #endregion


        /// <summary>
        /// Invoice data is not loaded here; it waits until Refresh is given a parameter.
        /// </summary>
        public override async Task InitialiseAsync()
        {
            await GetModuleRights();
        }

        /// <summary>
        /// The method is async void, so callers cannot await it, and any failure is caught inside.
        /// base.Refresh runs only after the whole load has finished, or at once when the parameter
        /// is null.
        /// </summary>
        public override async void Refresh(SalesInvoiceSearchDetailViewModel parameter)
        {
            if (parameter != null)
            {
                try
                {
                    IsMasterInvoice = parameter.IsMasterInvoice;
                    // Paired with the RemoveIsBusy in the outer finally, so the busy count is
                    // balanced even when the load throws or is cancelled.
                    AddIsBusy();
                    // This token is shared by the header fetch and the customer entity fetch;
                    // GetBankDetails later releases it and makes its own.
                    var token = CreateCurrentCancelationToken();

                    InvoiceTemporaryHeader header;
                    // The consolidated path queries the finance API and the other path queries the
                    // core accounts API, both by the same invoice id.
                    if (IsConsolidated)
                    {
                        header = await VMService.DataService.SSFinanceAPI.GetConsolidatedSalesInvoiceDetailByInvId(parameter.InvoiceId, token);
                    }
                    else
                    {
                        header = await VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesInvoiceDetailByInvId(parameter.InvoiceId, token);
                    }

                    if (header != null)
                    {
                        if (header != null && header.InvoiceDetails != null)
                        {
                            // Distinct company ids from the lines, plus the header's company,
                            // deduplicated again in the request. For example, lines A, null and A
                            // with header B give the request [A, B].
                            List<string> coyIds = header.InvoiceDetails
                                .Where(x => x.IndCoyId != null)
                                .Select(x => x.IndCoyId).Distinct().ToList();
                            coyIds.Add(header.CoyId);

                            List<CoyDetailsResponse> coyDetails = null;
                            CoyDetailsRequest request = new CoyDetailsRequest
                            {
                                coyIds = coyIds.Distinct().ToList()
                            };
                            AddIsBusy();
                            try
                            {
                                // A cancellation here is ignored and coyDetails stays null, so the
                                // lines keep no names, but the header is still shown below.
                                coyDetails = await VMService.DataService.AccountServiceOMNI.GetCoyDetailsByCoyIds(request, GetCurrentCancellationToken());
                            }
                            catch (OperationCanceledException)
                            {
                            }
                            finally
                            {
                                RemoveIsBusy();
                            }
                            if (coyDetails != null && coyDetails.Any())
                            {
                                // A line with no company of its own takes the header's CoyId
                                // before the name lookup, so after this loop every line has a
                                // company id. The name is null when the response has no matching
                                // CoyId.
                                foreach (var item in header.InvoiceDetails)
                                {
                                    if (item.IndCoyId != null)
                                    {
                                        item.IndCoyIdName = coyDetails.Where(x => x.CoyId == item.IndCoyId)
                                           .Select(x => x.CoyName)
                                           .FirstOrDefault();
                                    }
                                    else
                                    {
                                        item.IndCoyId = header.CoyId;
                                        item.IndCoyIdName = coyDetails.Where(x => x.CoyId == item.IndCoyId)
                                            .Select(x => x.CoyName)
                                            .FirstOrDefault();
                                    }

                                }
                            }
                        }
                        // The summary is built even when the company name lookup was skipped or
                        // failed.
                        InvoiceSummary = new InvoiceTemporaryHeaderViewModel(header,NavigationContext);
                        if (InvoiceSummary.Entity != null && InvoiceSummary.Entity.InvoiceDetails != null && InvoiceSummary.Entity.InvoiceDetails.Any())
                        {
                            // The total in functional currency is the sum of BaseAmount over all
                            // detail lines.
                            TotalFunctionalCurrency = InvoiceSummary.Entity.InvoiceDetails.Select(x => x.BaseAmount).Sum();
                        }
                    }


                    // The customer and bank lookups run only when a summary exists, so they can
                    // safely read CustomerId and BankId.
                    if (InvoiceSummary != null)
                    {
                        // A blank customer id skips the entity lookup and leaves CustomerDetail as
                        // it was.
                        if (!string.IsNullOrWhiteSpace(InvoiceSummary.CustomerId))
                        {
                            CompanyEntityDetails companyEntity = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(InvoiceSummary.CustomerId, token);
                            if (companyEntity != null)
                            {
                                CustomerDetail = new CompanyEntityDetailsViewModel(companyEntity, NavigationContext);
                            }
                        }

                        await GetBankDetails();
                    }
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Releases the current token and creates a new one, then loads the bank record for the
        /// summary's BankId. On failure SelectedBank keeps its previous value.
        /// </summary>
        private async Task GetBankDetails()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                AddIsBusy();
                SelectedBank = await VMService.DataService.AccountsServiceCoreAPI.GetCompanyBankDetailsByBankID(InvoiceSummary.BankId, token);
            }
            catch (Exception ex)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// The flag becomes true only when the module list is non-null and has an entry named
        /// exactly "ProcurementMaintenance".
        /// </summary>
        private async Task GetModuleRights()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                List<Module> moduleList = await VMService.ModuleService.GetModules();
                HasProcumentMaintenanceRights = moduleList != null && moduleList.Any(x => x.ModuleName == "ProcurementMaintenance");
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
        /// Blank company ids are ignored; otherwise the id is handed to the procurement maintenance
        /// navigation.
        /// </summary>
        private void ViewCustomerDetail(string cmpId)
        {
            if (!string.IsNullOrWhiteSpace(cmpId))
                VMService.ModuleNavigationService.ProcurementMaintenance.ProcurementMaintenanceNavigationNavItem(cmpId);
        }
        /// <summary>
        /// The backing fields are cleared directly rather than through Set, so no property change
        /// notifications are raised while the tab is torn down.
        /// </summary>
        public override void Cleanup()
        {
            if (_invoiceSummary != null)
            {
                _invoiceSummary.Cleanup();
                _invoiceSummary = null;
            }
            if (_customerDetail != null)
            {
                _customerDetail.Cleanup();
                _customerDetail = null;
            }            
            if (_selectedBank != null)
            {
                _selectedBank = null;
            }
            // Clearing the cached command means a later read of CustomerDetailCommand builds a new
            // one.
            _customerDetailCommand = null;
            base.Cleanup();
        }
    }
}
