/*
 * Loads and holds everything the invoice details tab shows for one sales invoice. Refresh takes a
 * header that needs only the invoice and company ids, and fetches the full header and the
 * accounting company. Only when the header is found does it build the status attribute list,
 * create and load the line collection, and look up the customer and client company. Each result
 * goes into a bindable property. Cleanup tears down the line collection and the attribute list and
 * drops the other references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    public class EntitySalesInvoiceDetailTabViewModel : TabItemViewModel<EntitySalesInvoiceHeader>
    {
        private EntitySalesInvoiceHeader _invoiceSummary;
        public EntitySalesInvoiceHeader InvoiceSummary { get => _invoiceSummary; set => Set(() => InvoiceSummary, ref _invoiceSummary, value); }

        private EntitySalesInvoiceDetailsLinesCollectionViewModel _invoiceDetails;
        public EntitySalesInvoiceDetailsLinesCollectionViewModel InvoiceDetails { get => _invoiceDetails; set => Set(ref _invoiceDetails, value); }

        private CompanyEntityDetails _customerDetail;
        public CompanyEntityDetails CustomerDetail { get => _customerDetail; set => Set(() => CustomerDetail, ref _customerDetail, value); }

        private CompanyEntityDetails _clientCompany;
        public CompanyEntityDetails ClientCompany { get => _clientCompany; set => Set(() => ClientCompany, ref _clientCompany, value); }

        /// <summary>
        /// Only a PendingPayment status assigns this in Refresh, so any other status leaves
        /// whatever value it already had.
        /// </summary>
        private bool _isMasterInvoice;
        public bool IsMasterInvoice { get => _isMasterInvoice; set => Set(() => IsMasterInvoice, ref _isMasterInvoice, value); }

        private SpecialisedObservableCollection<TableAttributeViewModel> _salesInvoiceHeaderAttributeList;
        public SpecialisedObservableCollection<TableAttributeViewModel> SalesInvoiceHeaderAttributeList { get => _salesInvoiceHeaderAttributeList; set => Set(() => SalesInvoiceHeaderAttributeList, ref _salesInvoiceHeaderAttributeList, value); }

        /// <summary>
        /// Follows the accounting company's service-period setting, and a null setting counts as
        /// hidden.
        /// </summary>
        private bool _isServicePeriodFieldVisible;
        public bool IsServicePeriodFieldVisible { get => _isServicePeriodFieldVisible; set => Set(() => IsServicePeriodFieldVisible, ref _isServicePeriodFieldVisible, value); }

        /// <summary>
        /// Design-time constructor: it runs on a design navigation context and loads nothing.
        /// </summary>
        public EntitySalesInvoiceDetailTabViewModel()
            : base(NavigationContext.DesignContext(), "DETAILS", false)
        {
        }

        public EntitySalesInvoiceDetailTabViewModel(INavigationContext context)
            : base(context, "DETAILS", false)
        {
        }

        /// <summary>
        /// Does nothing for a null parameter. Only InvoiceId and CoyId are read from it, so a
        /// header carrying just those two ids is enough.
        /// </summary>
        public override async void Refresh(EntitySalesInvoiceHeader parameter)
        {
            if (parameter != null)
            {
                try
                {
                    // The busy mark taken here is released in the finally block, whether the loads
                    // finish, are cancelled or throw.
                    AddIsBusy();
                    // Every fetch in this refresh shares one token, so cancelling it stops the
                    // rest of the sequence. The OperationCanceledException is swallowed below, and
                    // properties already set keep their values.
                    var token = CreateCurrentCancelationToken();
                    InvoiceSummary = await VMService.DataService.AccountsServiceCoreAPI.GetEntitySalesInvoiceHeaderByInvId(parameter.InvoiceId, token);
                    // The company is looked up by the parameter's CoyId, not the fetched header's,
                    // and this happens even when the header lookup returns null.
                    var servicePeriodDate = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(parameter.CoyId, token);
                    // A missing header stops here. The attribute list, lines, customer and client
                    // company are not loaded, and properties from an earlier refresh are kept.
                    if (InvoiceSummary != null)
                    {
                        // The header's StatusAttribute decides which flags the attribute list
                        // shows.
                        await GetSalesInvoiceHeaderAttributeList(token, InvoiceSummary.StatusAttribute);
                        // Each refresh builds a new line collection from the fetched header's ids
                        // and loads it before the customer lookups run.
                        InvoiceDetails = new EntitySalesInvoiceDetailsLinesCollectionViewModel(NavigationContext, InvoiceSummary.CoyId, InvoiceSummary.InvoiceId);
                        await InvoiceDetails.RefreshAsync();

                        // A blank or null id skips the lookup, so the previous CustomerDetail
                        // stays in place. The same holds for ClientCompany below.
                        if (!string.IsNullOrWhiteSpace(InvoiceSummary.CustomerId))
                        {
                            CustomerDetail = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(InvoiceSummary.CustomerId, token);
                        }

                        if (!string.IsNullOrWhiteSpace(InvoiceSummary.ClientCompanyId))
                        {
                            ClientCompany = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(InvoiceSummary.ClientCompanyId, token);
                        }

                        if (InvoiceSummary.InvoiceStatus == SalesInvoiceStatus.PendingPayment)
                        {
                            IsMasterInvoice = true;
                        }

                        if (servicePeriodDate != null)
                        {
                            // Example: a company whose CoySalesInvServicePeriodDates is null hides
                            // the field, just as false does. A null company leaves the visibility
                            // unchanged.
                            IsServicePeriodFieldVisible = servicePeriodDate.CoySalesInvServicePeriodDates ?? false;
                        }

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
        /// Runs on a worker thread and assigns the bound list from there. The token cancels the
        /// fetch of the header attribute definitions.
        /// </summary>
        private Task GetSalesInvoiceHeaderAttributeList(System.Threading.CancellationToken cancelToken, int statusAttribute)
        {
            return Task.Run(async () =>
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> tableAttributeTypeList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(EvraTo.Framework.SalesInvoicing.Model.Constant.invHeader, cancelToken);
                // ToList makes a separate list. The row added below goes only into this copy, and
                // the AttributeManager is built from the fetched definitions alone.
                List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> tableAttributeTypeAccountList = tableAttributeTypeList.ToList();

                // add Temporary Invoice Credit Notes
                tableAttributeTypeAccountList.Add(new EvraTo.DataServices.Shared.Contracts.Common.TableAttribute()
                {
                    BitValue = 0x20000000,
                    DisplayName = "Temporary Credit Note (Final Inv not yet approved)"
                });

                // The header definitions give each flag its bit. Only the rows of these three
                // flags are kept from the account attributes.
                AttributeManager<EvraTo.DataServices.Shared.Enumerations.Accounts.TemporaryInvoiceHeaderAttribute> tempInvAttributes = new AttributeManager<EvraTo.DataServices.Shared.Enumerations.Accounts.TemporaryInvoiceHeaderAttribute>(tableAttributeTypeList);
                List<long> requiredAttributeValues = new List<long> { tempInvAttributes[TemporaryInvoiceHeaderAttribute.VSCAPPROVAL], tempInvAttributes[TemporaryInvoiceHeaderAttribute.CUSTOMERAPPROVAL], tempInvAttributes[TemporaryInvoiceHeaderAttribute.FINAL_INV_CREATED] };

                // Rows whose BitValue matches none of the three flag bits are dropped here.
                List<EvraTo.DataServices.Shared.Contracts.Common.TableAttribute> attributes = tableAttributeTypeAccountList.Where(x => requiredAttributeValues.Contains(x.BitValue)).ToList();

                // Of the three kept flags, only VSCAPPROVAL and FINAL_INV_CREATED are listed by
                // default. The CUSTOMERAPPROVAL row passes the first filter but never reaches the
                // bound list.
                List<long> values = new List<long> { tempInvAttributes[TemporaryInvoiceHeaderAttribute.VSCAPPROVAL], tempInvAttributes[TemporaryInvoiceHeaderAttribute.FINAL_INV_CREATED] };

                // Don't show Temporary Invoice Credit Notes after Remove Dates
                if (statusAttribute == tempInvAttributes[TemporaryInvoiceHeaderAttribute.FINAL_INV_CREATED] + 0x20000000)
                {
                    // This branch runs only when statusAttribute equals exactly the
                    // FINAL_INV_CREATED bit plus 0x20000000. For example, with a FINAL_INV_CREATED
                    // bit of 8, only a status of 0x20000008 matches. Any further set bit changes
                    // the sum, and the two-flag list stays.
                    values = new List<long> { tempInvAttributes[TemporaryInvoiceHeaderAttribute.FINAL_INV_CREATED] };
                }

                // Each kept row becomes a selected TableAttributeViewModel. Rows sharing an
                // AttributeName collapse to the first one in list order, so duplicate definitions
                // show once.
                SalesInvoiceHeaderAttributeList = new SpecialisedObservableCollection<TableAttributeViewModel>(NavigationContext, attributes.Where(x => values.Contains(x.BitValue)).Select(x => new TableAttributeViewModel(x, NavigationContext, false)
                {
                    IsSelected = true
                })
                    .GroupBy(g => g.AttributeName)
                    .Select(o => o.First())
                    .ToList());
            });
        }

        /// <summary>
        /// Fields are cleared directly rather than through the properties, so no change
        /// notifications are raised during teardown. The line collection's items are cleaned up
        /// before the collection itself.
        /// </summary>
        public override void Cleanup()
        {
            if (_invoiceDetails != null)
            {
                _invoiceDetails.CleanupItems();
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }
            if (_invoiceSummary != null)
            {
                _invoiceSummary = null;
            }

            if (_customerDetail != null)
            {
                _customerDetail = null;
            }
            if (_clientCompany != null)
            {
                _clientCompany = null;
            }
            if (_salesInvoiceHeaderAttributeList != null)
            {
                _salesInvoiceHeaderAttributeList.Cleanup();
                _salesInvoiceHeaderAttributeList = null;
            }
        }
    }
}
