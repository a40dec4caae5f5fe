/*
 * Loads everything an invoice header screen needs when its entity changes, in two awaited batches
 * of service calls run in parallel, and then copies the results into header properties and the
 * invoice line collection. The first batch differs by mode: adding an invoice fetches the supplier
 * template and company services, while editing also refreshes the saved detail lines and loads
 * client, customer, outstanding amount and project data. The second batch depends on the first,
 * since it uses the supplier company string, the sorted routing list and the detail data to fetch
 * tax codes, currency rates and routing exceptions. PrepareInvoiceCollection then builds the
 * lines, and mode-specific defaults are applied. _isDetailsLoaded stays false for the whole load
 * and becomes true only at the end.
 */
using System;
using EvraTo.Framework.Common.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
    {
        #region LOAD ENTITY ON ENTITY CHANGE

        /// <summary>
        /// Each awaited batch is wrapped in its own busy marker and token, and every later read of
        /// a task result is guarded, because a task that the current mode never started stays null.
        /// </summary>
        protected override async Task LoadEntiyOnEntityIdChange(bool isCreateCreditNote)
        {
            // Resets load state first, so the intercompany flag can only become true again from
            // this run's service results and the customer and client guards below see a load in
            // progress.
            _isDetailsLoaded = false;
            _isSupplierInterCompany = false;
            Task<EvraTo.Contracts.DtoClasses.InvoiceAccCompanyApinhOriginMain> templateTask = null;
            Task<List<CompanyService>> serviceTask = null;
            Task<List<Lookup>> routingTask = null;
            Task<List<Lookup>> currencyTask = null;
            Task<List<CmpCurrDetail>> supplierCurrenciesTask = null;
            Task<List<AccountingCompanyBankDetail>> supplierBanksTask = null;
            Task<string> supplierCompanyTask = null;
            Task<List<TableAttribute>> headerTableAttributesTask = null;
            Task<List<TableAttribute>> detailTableAttributesTask = null;
            Task<List<CompanySearchResponse>> customerTask = null;
            Task<List<CompanySearchResponse>> clientTask = null;
            Task<List<UnitOfMeasureMain>> unitOfMeasureListTask = null;
            // For a copy, lines come from CopyInvoiceId, so the new invoice starts from the source
            // invoice's lines; this object is refreshed only in edit mode but is passed to the
            // rate fetch and PrepareInvoiceCollection in both modes.
            InvoiceDetailLinesCollectionViewModel? detailData = new InvoiceDetailLinesCollectionViewModel(this.NavigationContext, IsCopy ? CopyInvoiceId : InvoiceId);

            // The project lookup is created once, and only when a supplier accounting company is
            // known, because it is scoped to that company id.
            if (!string.IsNullOrWhiteSpace(SupplierAccountingCompanyId) && ProjectLookupControl == null)
            {
                // Set Project Look Up Drop Down 

                ProjectLookupControl = new EntityProjectLookupControlViewModel(this.NavigationContext, ProjectLookupControl_SelectedItemChanged, SupplierAccountingCompanyId);
            }

            // In add mode the template is looked up by CoyId, and only this branch requests the
            // company services used for the intercompany check.
            if (IsAdd)
            {
                // The busy marker is removed in finally, so it is released on cancellation and
                // also when another exception escapes the await.
                AddIsBusy();

                try
                {
                    CancellationToken token = CreateCurrentCancelationToken();

                    // All calls share one token; a cancelled batch is swallowed by the empty catch
                    // and the code after it still runs against the tasks that were assigned.
                    await
                        Task.WhenAll(
                            templateTask = GetTemplateApinhOrigin(CoyId, token),
                            routingTask = GetInvoiceRoutingList(token),
                            currencyTask = GetCurrencyLookup(token),
                            supplierCurrenciesTask = GetSupplierCurrencies(SupplierCompanyId, token),
                            supplierBanksTask = GetSupplierBanks(SupplierCompanyId, token),
                            supplierCompanyTask = GetSupplierCompany(SupplierCompanyId, token),
                            headerTableAttributesTask = GetHeaderTableAttributeList(token),
                            detailTableAttributesTask = GetDetailTableAttributeList(token),
                            unitOfMeasureListTask = GetUnitOfMeasureListList(token),
                            serviceTask = VMService.DataService.ShipsureMaintainerService.GetCompanyServices(SupplierCompanyId, token),
                            GetDeferredIncomeMappedAccount(token)).WithCatchCancellation();
                    token = new CancellationToken();
                }
                catch (OperationCanceledException){}
                finally
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                // In edit mode the template is looked up by the supplier accounting company, and
                // the client, customer, outstanding amount and project calls run only here.
                AddIsBusy();

                try
                {
                    CancellationToken token = CreateCurrentCancelationToken();

                    await
                        Task.WhenAll(
                            templateTask = GetTemplateApinhOrigin(SupplierAccountingCompanyId, token),
                            routingTask = GetInvoiceRoutingList(token),
                            currencyTask = GetCurrencyLookup(token),
                            supplierCurrenciesTask = GetSupplierCurrencies(SupplierCompanyId, token),
                            supplierBanksTask = GetSupplierBanks(SupplierCompanyId, token),
                            supplierCompanyTask = GetSupplierCompany(SupplierCompanyId, token),
                            headerTableAttributesTask = GetHeaderTableAttributeList(token),
                            detailTableAttributesTask = GetDetailTableAttributeList(token),
                            detailData.RefreshAsync(),
                            clientTask = GetClientCompany(ClientCompanyId, token),
                            CalculateOutStandingAmount(InvoiceId, TotalAmount.GetValueOrDefault(), token),
                            customerTask = GetSelectedCustomerCompanyDetails(token, CustomerCompanyId, _customerTypesForSearch),
                            unitOfMeasureListTask = GetUnitOfMeasureListList(token),
                            GetDeferredIncomeMappedAccount(token),
                            GetSOProjectDetails(token)).WithCatchCancellation();

                    token = new CancellationToken();
                }
                catch (OperationCanceledException){}
                finally
                {
                    RemoveIsBusy();
                }
            }

            // The property pattern checks that the task exists and that its result is not null;
            // the supplier counts as intercompany when any of its services has the type id mapped
            // from ESMSupplier.
            if (serviceTask is
                {
                    Result: not null
                } &&
                serviceTask.Result.Any(x => x.CmtId == EnumsHelper.GetKeyValue(CompanyTypeEnum.ESMSupplier)))
            {
                _isSupplierInterCompany = true;
            }

            if (templateTask is
                {
                    Result: not null
                })
            {
                _defaultTaxAccount = templateTask.Result.DefaultTaxAccount;
            }

            if (routingTask is
                {
                    Result: not null
                } &&
                routingTask.Result.Any())
            {
                // Routing entries are sorted by description for display, and an empty list
                // replaces a null or empty result so later Any and Union calls always have a list
                // to work on.
                InvoiceRouting = routingTask.Result.OrderBy(x => x.Description).ToList();
            }
            else
            {
                InvoiceRouting = [];
            }

            // customerTask is only started in edit mode, so in add mode this always falls to the
            // else branch.
            if (customerTask is
                {
                    Result: not null
                } &&
                customerTask.Result.Any() && CustomerLookup != null)
            {
                #region Supplier Lookup

                // _isDetailsLoaded was reset at the start, so during this load the stored customer
                // is selected instead of being kept from earlier state.
                if (!_isDetailsLoaded)
                {
                    CompanySearchResponse? supplier =
                        customerTask.Result.Where(x => x.CompanyId == CustomerCompanyId).FirstOrDefault();

                    if (supplier != null)
                    {
                        // The selected customer is also kept in _oldCustomer, so both refer to the
                        // same wrapper instance.
                        _oldCustomer = new BaseScrollItem<CompanySearchResponse>(supplier, NavigationContext);

                        CustomerLookup.SelectedItem = _oldCustomer;
                    }
                }

                #endregion
            }
            else
            {
                // When no matching customer is found and a master record is not required, all
                // customer fields are cleared together so the name, ids and AP flag stay
                // consistent.
                if (!_isMasterRequired)
                {
                    CustomerCompanyId = null;
                    CustomerCompanyName = null;
                    CustomerAccountingCompanyId = null;
                    IsCustomerAPEnabled = false;
                }
            }

            // Same lookup selection as for the customer, but for the client, and with no clearing
            // of fields when nothing is found.
            if (clientTask is
                {
                    Result: not null
                } &&
                clientTask.Result.Any() && ClientLookup != null)
            {
                #region Supplier Lookup

                if (!_isDetailsLoaded)
                {
                    CompanySearchResponse? supplier =
                        clientTask.Result.Where(x => x.CompanyId == ClientCompanyId).FirstOrDefault();

                    if (supplier != null)
                    {
                        ClientLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(supplier, NavigationContext);
                    }
                }

                #endregion
            }

            // The empty property pattern only checks that the task exists, so a null result is
            // still assigned as it is.
            if (detailTableAttributesTask is
                {
                })
            {
                AttributeDefinitionsForInvoiceDetail = detailTableAttributesTask.Result;
            }

            if (currencyTask is
                {
                })
            {
                FullCurrencyList = currencyTask.Result;
            }

            Task<List<CurrencyHistoryDetail>>? taxTask = null;
            Task<List<Lookup>?>? routingExceptionTask = null;
            // The supplier company string from the first batch is what the tax code lookup below
            // is keyed on.
            string supplierCompany = supplierCompanyTask == null ? null : supplierCompanyTask.Result;
            Task<List<TaxCodeAndRateViewModel>>? taxCodeTask = null;

            AddIsBusy();

            try
            {
                CancellationToken token = CreateCurrentCancelationToken();

                // The routing exception call gets true when DepartmentId is absent from the sorted
                // routing list; for example with routing ids A and B and a DepartmentId of C it is
                // called with true.
                await
                    Task.WhenAll(taxCodeTask = BindTaxCode(supplierCompany, token),
                        taxTask = GetCurrencyRate(detailData, token),
                        routingExceptionTask =
                            GetAllInvoiceRouting(
                                !InvoiceRouting.Any(x => x.Identifier == DepartmentId), token)).WithCatchCancellation();

                token = new CancellationToken();
            }
            catch (OperationCanceledException){}
            finally
            {
                RemoveIsBusy();
            }

            if (taxCodeTask != null)
            {
                TaxCodeList = taxCodeTask.Result;
            }

            // Only the exception entry that matches DepartmentId is merged in, so the invoice's
            // saved department stays selectable even when the normal routing list omits it.
            if (routingExceptionTask is
                {
                    Result: not null
                } && routingExceptionTask.Result.Any(x => x.Identifier == DepartmentId) &&
                InvoiceRouting != null)
            {
                InvoiceRouting = InvoiceRouting.Union(
                    routingExceptionTask.Result.Where(x => x.Identifier == DepartmentId)).ToList();
            }

            // The rate list is passed as null when no rate task was created, and the list settings
            // that follow are applied to InvoiceLinesCollection after this call.
            PrepareInvoiceCollection(detailData, taxTask == null ? null : taxTask.Result, AttributeDefinitionsForInvoiceDetail, isCreateCreditNote);

            if (currencyTask != null)
            {
                InvoiceLinesCollection.CurrencyList = currencyTask.Result;
            }

            if (unitOfMeasureListTask != null)
            {
                InvoiceLinesCollection.UnitOfMeasureList = unitOfMeasureListTask.Result;
            }

            if (detailTableAttributesTask != null)
            {
                InvoiceLinesCollection.SetInvoiceDetailTableAttributeList(detailTableAttributesTask.Result);
            }

            // The header attribute task is passed through unchanged, so it may be null when its
            // batch never assigned it.
            SetInitialAttribute(isCreateCreditNote, headerTableAttributesTask);

            if (IsAdd)
            {
                if (templateTask is
                    {
                        Result: not null
                    })
                {
                    //As the Lookup From Supplier Root is setting Invoice Template Type Id   
                    if (!string.IsNullOrWhiteSpace(templateTask.Result.ItlId))
                    {
                        // A template id that does not map to a known InvoiceTemplateTypes value
                        // falls back to ESM; for example an unrecognised id gives ESM, while a
                        // blank id leaves the current selection unchanged.
                        SelectedInvoiceTemplateValue =
                            EnumsHelper.HasValidEnumById<InvoiceTemplateTypes>(templateTask.Result.ItlId)
                                ? EnumsHelper.GetEnumById<InvoiceTemplateTypes>(templateTask.Result.ItlId)
                                : InvoiceTemplateTypes.ESM;
                    }

                    //As the Lookup From Supplier Root is setting Invoice Category Id   
                    DepartmentId = templateTask.Result.DepId;

                    //As the Lookup From Supplier Root is setting Invoice Default Tax Code Id   
                    DefaultTaxCode = templateTask.Result.TaxId;

                    //As the Lookup From Supplier Root is setting Invoice Reference    
                    RemoveCoverInvoice = (templateTask.Result.Attribute.HasValue && templateTask.Result.Attribute.Value == 1);
                    HideReference = templateTask.Result.IsDefaultHideReference;
                    ShowZeroTotalLines = templateTask.Result.IsDefaultShowZeroTotalLines;
                }

                // In add mode the current currency is added to the supplier's currencies only when
                // it is not blank, so an empty currency id never enters the list.
                if (supplierCurrenciesTask is
                    {
                        Result: not null
                    })
                {
                    #region Bind Lookup

                    // If there was no match, add the missing currency into the list
                    if (!supplierCurrenciesTask.Result.Any(x => x.CurId == CurrencyId))
                    {
                        // If there is no match and a new  currency value is being added, 
                        if (!string.IsNullOrWhiteSpace(CurrencyId))
                        {
                            // add it to the list
                            supplierCurrenciesTask.Result.Add(new CmpCurrDetail { CurId = CurrencyId });
                        }
                    }

                    // curList puts entries with the highest CmcDefault first, but the Where below
                    // keeps FullCurrencyList's own order, so curList only decides which currencies
                    // are included.
                    List<String> curList =
                        supplierCurrenciesTask.Result.OrderByDescending(x => x.CmcDefault).Select(x => x.CurId).ToList();

                    CurrencyList =
                        FullCurrencyList.Where(item => curList.Contains(item.Identifier)).ToList();

                    // In add mode the lines get the same restricted currency list as the header.
                    InvoiceLinesCollection.CurrencyList = CurrencyList;

                    #endregion
                }

                if (supplierBanksTask is
                    {
                        Result: not null
                    } && supplierBanksTask.Result.Count > 0)
                {
                    // The bank list is bound only when the supplier has at least one bank, and it
                    // is filtered by the currency selected at this point.
                    SetandBindSupplierBankList(CurrencyId, supplierBanksTask.Result);
                }
            }
            else
            {
                if (supplierCurrenciesTask is
                    {
                        Result: not null
                    })
                {
                    #region Bind Lookup

                    // Check if there is any match for the selected currency id in the returned list
                    // so that if it is not available for the selection, it can be added in the list
                    bool any = supplierCurrenciesTask.Result.Any(x => x.CurId == CurrencyId);

                    // If there was no match, add the missing currency into the list
                    if (!any)
                    {
                        supplierCurrenciesTask.Result.Add(new CmpCurrDetail { CurId = CurrencyId });
                    }

                    if (!supplierCurrenciesTask.Result.Any(x => x.CurId == CurrencyId))
                    {
                        SelectedInvoiceCurrency = null;
                    }
                    else
                    {
                        // Sets the backing field and raises the change notification directly,
                        // which skips the SelectedInvoiceCurrency setter.
                        _selectedInvoiceCurrency = CurrencyId;
                        RaisePropertyChanged(() => SelectedInvoiceCurrency);
                    }

                    // The edit list is filtered from the freshly fetched currency lookup and is
                    // not pushed to the lines, which keep the full list assigned earlier.
                    if (currencyTask is
                        {
                            Result: not null
                        } && currencyTask.Result.Any())
                    {
                        List<String> curList =
                            supplierCurrenciesTask.Result.OrderByDescending(x => x.CmcDefault).Select(x => x.CurId)
                                .ToList();

                        CurrencyList =
                            currencyTask.Result.Where(item => curList.Contains(item.Identifier)).ToList();
                    }

                    #endregion
                }

                if (supplierBanksTask is
                    {
                        Result: not null
                    } && supplierBanksTask.Result.Any())
                {
                    SetandBindSupplierBankList(CurrencyId, supplierBanksTask.Result);
                }

                #region Populating Values for Invoice Detail

                //So that it saves tax only for tax code present  
                if (TaxCodeList != null && TaxCodeList.Any() && InvoiceLinesCollection != null)
                {
                    // Each line gets the tax entry matching its own tax code, or null when that
                    // code is not in the list.
                    foreach (InvoiceDetailTemporaryMainWrapperViewModel line in InvoiceLinesCollection)
                    {
                        TaxCodeAndRateViewModel? taxLine =
                            TaxCodeList.Where(x => x.TaxCodeId == line.TaxCode).FirstOrDefault();

                        line.SetTaxCode(taxLine);
                    }
                }

                // In edit mode the template comes from the saved TemplateId and uses the same ESM
                // fallback as the add path.
                if (!string.IsNullOrWhiteSpace(TemplateId))
                {
                    SelectedInvoiceTemplateValue = EnumsHelper.HasValidEnumById<InvoiceTemplateTypes>(TemplateId)
                        ? EnumsHelper.GetEnumById<InvoiceTemplateTypes>(TemplateId)
                        : InvoiceTemplateTypes.ESM;
                }

                #endregion
            }

            // A department that is still missing after the exception merge is cleared; for example
            // with routing ids A and B, a DepartmentId of C becomes null.
            if (!string.IsNullOrWhiteSpace(DepartmentId) && InvoiceRouting != null && !InvoiceRouting.Any(x => x.Identifier == DepartmentId))
            {
                DepartmentId = null;
            }

            if (InvoiceLinesCollection != null)
            {
                // The header tax code is pushed to the lines only when DefaultTaxCode is set and
                // present in the tax list, so First cannot fail here.
                if (!string.IsNullOrWhiteSpace(DefaultTaxCode) && TaxCodeList != null && TaxCodeList.Any() &&
                    TaxCodeList.Any(x => x.TaxCodeId == DefaultTaxCode))
                {
                    TaxCodeAndRateViewModel? taxcode =
                        TaxCodeList.Where(x => x.TaxCodeId == DefaultTaxCode).First();

                    InvoiceLinesCollection.SetHeaderTaxCode(taxcode);
                }

                InvoiceLinesCollection.IsMultiPart = IsMultiPart;

                // The header currency is set on the lines without a new rate request, because the
                // rates were already loaded in the second batch.
                InvoiceLinesCollection.SetHeaderCurrencyWithoutFetchingRate(CurrencyId, false);

                foreach (InvoiceDetailTemporaryMainWrapperViewModel line in InvoiceLinesCollection)
                {
                    line.IsMultiPart = IsMultiPart;
                }
            }

            // Only one notification is raised, chosen by IsHOB, so the matching permission is
            // re-evaluated after the load.
            if (IsHOB)
            {
                RaisePropertyChanged(() => AllowHOB);
            }
            else
            {
                RaisePropertyChanged(() => AllowRechargeRecovery);
            }

            // Lines are given their starting dirty state for every load except a copy.
            if (InvoiceLinesCollection != null && !IsCopy)
            {
                foreach (InvoiceDetailTemporaryMainWrapperViewModel line in InvoiceLinesCollection)
                {
                    line.SetStartMarkDirty();
                }
            }

            if (!_isMasterRequired)
            {
                // The default routing for the entity is applied only when a master record is not
                // required, the same condition that guards clearing the customer.
                GetDefaultInvoiceRoutingForEntity();
            }

            // Set only after every property above is assigned, so code that checks this flag sees
            // a fully loaded header.
            _isDetailsLoaded = true;

            if (CustomerLookup is not null)
            {
                if (CustomerLookup.SelectedItem is not null)
                {
                    // The AP flag is refreshed from whichever customer is selected once loading is
                    // complete.
                    UpdateCreateAPFlag(CustomerLookup.SelectedItem);
                }
            }
        }

        #endregion
    }
}
