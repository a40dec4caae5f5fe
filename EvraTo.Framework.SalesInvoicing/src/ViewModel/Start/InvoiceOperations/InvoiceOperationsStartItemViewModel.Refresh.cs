/*
 * Reloads the invoice operations detail view for the accounting company passed as the refresh
 * parameter. Refresh first tears down the previous invoice list. When the parameter is a company
 * preview with an entity, it cancels earlier loads and fetches authorisation details and the
 * user's invoice and credit note limits at the same time, then fetches the company record. If the
 * company comes back, it builds a new invoice list, applies the status filter, searches and
 * adjusts the service-period column. Selection changes forward the chosen invoice to the side
 * details view, and the save and memo callbacks rerun Refresh with the current Parameter.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using static EvraTo.Framework.SalesInvoicing.ViewModel.Data.Enumerations;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations
{
    public partial class InvoiceOperationsStartItemViewModel: DetailViewModel
    {
        /// <summary>
        /// Declared async void, so callers cannot await it; base.Refresh runs only after every
        /// awaited step below has finished.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            await GetGlobalSettingsAsync();
            // Runs before any new data loads, so the old list stops raising refresh-complete
            // callbacks into this view model before it is replaced.
            ResetInvoiceDetails();
            GetStatusActions();
            SetupPeriodFilter();

            // If the parameter is another type or has no Entity, only the resets run, and
            // base.Refresh receives null because the failed cast leaves viewModel null.
            var viewModel = parameter as SalesInvoicingAccountingCompanyPreviewViewModel;
            if (viewModel != null && viewModel.Entity != null)
            {
                _coyIdShortName = viewModel.CoyAndCoyNameDisplay;
                if (SalesInvoiceSearchRequest != null)
                {
                    SalesInvoiceSearchRequest.AccountingCompanyId = viewModel.AccountingCompanyId;
                }
                // Declared outside the try so the code after it can read them; both stay null if
                // loading is cancelled before they are assigned.
                Task<AcccompanyextraInfoResponse> acccompanyExtraInfoForlimits = null;
                AccCompanyDetail getAccountigCompany = null;
                // Paired with RemoveIsBusy in the finally block, so the busy counter is released
                // even when the loads are cancelled.
                AddIsBusy();
                try
                {
                    // Cancel currently running tasks.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();

                    // The three requests run in parallel. Assigning the first task inside the call
                    // keeps it for reading later, while the two limit methods write their results
                    // to fields instead of returning them.
                    await Task.WhenAll(
                        acccompanyExtraInfoForlimits = GetEntityAuthorisationDetails(viewModel.Entity.AccountingCompanyId, token),
                        GetUsersMaxAuthLimitForInvoice(token),
                        GetUsersMaxAuthLimitsForCreditNote(token)
                   );

                    // Starts only after all three parallel requests have completed; the helper
                    // returns null rather than throwing when the token is cancelled.
                    getAccountigCompany = await GetAccountingCompanyById(viewModel.Entity.AccountingCompanyId, token);


                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A null company, from cancellation or an empty response, skips the rebuild, so
                // SalesInvoiceList stays null after the reset.
                if (getAccountigCompany != null)
                {
                    if (SideDetailsView != null)
                    {
                        SideDetailsView.IsVisible = false;
                        SideDetailsView.IsEnabled = false;
                    }

                    GetAttributeValue();

                    viewModel.SalesLedgerCutOffDate = getAccountigCompany.CoySalesLedgerCutoffDate;
                    if (getAccountigCompany.Company != null)
                    {
                        viewModel.SupplierCompanyId = getAccountigCompany.Company.CmpId;
                    }

                    // WhenAll has already completed this task, so reading Result does not block.
                    // Null is passed when the task was never assigned or returned nothing.
                    SalesInvoiceList = new SalesInvoiceCollectionViewModel(NavigationContext, OnSalesInvoiceSelectionChanged, ((acccompanyExtraInfoForlimits != null && acccompanyExtraInfoForlimits.Result != null) ? acccompanyExtraInfoForlimits.Result : null));
                    // This handler is detached again by ResetInvoiceDetails on the next refresh.
                    SalesInvoiceList.OnRefreshComplete += OnSalesInvoiceRefreshComplete;
                    SalesInvoiceList.SearchRequest = SalesInvoiceSearchRequest.Entity;
                    // Turns the chosen status description back into its enum member name and
                    // parses that name. Enum.Parse throws if no member matches the description.
                    SalesInvoiceSearchRequest.Entity.Status = (SalesInvoiceStatus)Enum.Parse(typeof(SalesInvoiceStatus), EnumsHelper.GetEnumItemFromDescription(typeof(SalesInvoiceStatus), SalesInvoiceSearchRequest.SelectedInvoiceStatusDescription));

                    Search();

                    //To show/hide extra 2 columns ServicePeriodStartDate and ServicePeriodEndDate
                    var item = AdditionalColumnsWrapper.FirstOrDefault(x => x.AdditionalColumn == EntitySalesInvoiceListAdditionalColumnsEnum.ServicePeriodStartandEndDate);
                    // A company whose service-period flag is false or null loses the start/end
                    // date column, and the search stops fetching service-period dates.
                    if (getAccountigCompany != null && !getAccountigCompany.CoySalesInvServicePeriodDates.GetValueOrDefault() && AdditionalColumnsWrapper != null && AdditionalColumnsWrapper.Any())
                    {
                        AdditionalColumnsWrapper.Remove(item);
                        SalesInvoiceSearchRequest.FetchServicePeriodFromDate = false;
                        SetSelectedColumnsNumber();
                    }
                    else if (getAccountigCompany != null && getAccountigCompany.CoySalesInvServicePeriodDates == true && AdditionalColumnsWrapper != null && !AdditionalColumnsWrapper.Any(x => x.AdditionalColumn == EntitySalesInvoiceListAdditionalColumnsEnum.ServicePeriodStartandEndDate))
                    {
                        // The column is added unselected, and only when it is absent, so repeated
                        // refreshes do not add it twice.
                        AdditionalColumnsWrapper.Add(new EntitySalesInvoiceListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = EntitySalesInvoiceListAdditionalColumnsEnum.ServicePeriodStartandEndDate });
                    }
                }
            }
            base.Refresh(viewModel);
        }

        /// <summary>
        /// Returning null on cancellation lets Refresh treat a cancelled fetch the same as a
        /// missing company.
        /// </summary>
        private async Task<AccCompanyDetail> GetAccountingCompanyById(string coyId, CancellationToken token)
        {
            try
            {
                return await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same null-on-cancel pattern, so the list can be built without limit details.
        /// </summary>
        private async Task<AcccompanyextraInfoResponse> GetEntityAuthorisationDetails(string coyId, CancellationToken token)
        {
            try
            {
                return await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuthorisationDetails(coyId, token);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// Cancellation is not caught here, so it surfaces through Task.WhenAll into the
        /// OperationCanceledException catch in Refresh.
        /// </summary>
        private async Task GetUsersMaxAuthLimitForInvoice(CancellationToken token)
        {
            _usersMaxLimitForAuthInvoice = await VMService.DataService.SSSharedAPI.GetMaxAuthLevelOfUserByWorkFlow(new GetMaxAuthLevelOfUserByWorkRequest { Module = ModuleEnum.SalesInvoice, Functionality = WorkFlowFunctionalityEnum.AddOrEditSalesInvoice }, token);
        }

        /// <summary>
        /// Same request as for invoices, but for the credit note add/edit workflow, stored in its
        /// own field.
        /// </summary>
        private async Task GetUsersMaxAuthLimitsForCreditNote(CancellationToken token)
        {
            _usersMaxLimitForAuthCreditNote = await VMService.DataService.SSSharedAPI.GetMaxAuthLevelOfUserByWorkFlow(new GetMaxAuthLevelOfUserByWorkRequest { Module = ModuleEnum.SalesInvoice, Functionality = WorkFlowFunctionalityEnum.AddOrEditSalesCreditNote }, token);
        }

        /// <summary>
        /// Detaches the handler before Cleanup and clears the reference, so no stale list remains
        /// if the refresh stops early.
        /// </summary>
        private void ResetInvoiceDetails()
        {
            if (SalesInvoiceList != null)
            {
                SalesInvoiceList.OnRefreshComplete -= OnSalesInvoiceRefreshComplete;
                SalesInvoiceList.Cleanup();
                SalesInvoiceList = null;
            }

            if (SideDetailsView != null)
            {
                SideDetailsView.IsVisible = false;
            }
        }


        /// <summary>
        /// The saved invoice is ignored; the whole view reloads from the last Parameter.
        /// </summary>
        private void RefreshAfterSaveInvoice(SalesInvoiceHeaderWrapperViewModel savedInvoice)
        {
            Refresh(Parameter);
        }

        private void RefreshAfterMemoCreated(string message)
        {
            // Only these two exact message strings trigger a reload; any other message is ignored.
            if (message == "RefreshEntityMemo" || message == "Refresh Sales Invoice Memo Tab Token")
            {
                Refresh(Parameter);
            }
        }

        private void OnSalesInvoiceSelectionChanged()
        {
            // The selected item is forwarded only when at least one row is selected and a side
            // details view exists.
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count > 0)
            {
                if (SideDetailsView != null)
                {
                    if (SalesInvoiceList.SelectedItem != null)
                    {
                        // Stamps the description of the list's current status filter onto the
                        // selected row before it is sent.
                        SalesInvoiceList.SelectedItem.InvoiceStatusDescription = EnumsHelper.GetDescription(SalesInvoiceList.SearchRequest.Status);
                        if (Parameter != null && Parameter is SalesInvoicingAccountingCompanyPreviewViewModel)
                        {
                            SalesInvoiceList.SelectedItem.AccountingCompanyId = (Parameter as SalesInvoicingAccountingCompanyPreviewViewModel).AccountingCompanyId;
                        }
                        // The message carries the item together with this view's
                        // NavigationContext.ID.
                        Messenger.Default.Send(new SelectionMessage<SalesInvoiceSearchDetailViewModel>(SalesInvoiceList.SelectedItem, NavigationContext.ID));
                    }
                }
            }

            if (SideDetailsView != null)
            {
                // Enabled only for exactly one selected row when the filter status is neither
                // Cancelled nor Deleted. This branch leaves IsVisible as it is, whereas the else
                // branch hides and disables the view.
                if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count == 1
                    && _salesInvoiceSearchRequest != null && _salesInvoiceSearchRequest.Status != SalesInvoiceStatus.Cancelled && _salesInvoiceSearchRequest.Status != SalesInvoiceStatus.Deleted)
                    {
                    SideDetailsView.IsEnabled = true;
                }
                else
                {
                    SideDetailsView.IsVisible = false;
                    SideDetailsView.IsEnabled = false;
                }
            }

            // Called on every selection change, whichever branch ran above.
            RaiseCommandChanges();
        }

    }
}
