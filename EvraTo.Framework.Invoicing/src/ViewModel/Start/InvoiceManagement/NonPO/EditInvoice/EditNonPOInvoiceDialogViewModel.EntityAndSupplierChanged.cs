/*
 * Reacts to the user picking a parent vessel, an accounting company or a supplier on the non-PO
 * invoice edit dialog, and copies the chosen values onto InvoiceHeader and the shared
 * _invoiceLookupRequest filter. The vessel path checks whether the vessel has left management too
 * long ago, runs the user, vessel-manager and user-detail lookups, alerts and closes the dialog if
 * so, then picks a default department and loads the accounting company. The entity path loads the
 * accounting company without the vessel checks, and the supplier path loads currency and group
 * data before filling supplier fields. Each remote call is bracketed by AddIsBusy/RemoveIsBusy,
 * and a cancelled call leaves its result empty.
 */
using GalaSoft.MvvmLight.CommandWpf;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Marine;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.GlobalSettings;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using System.Dynamic;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public partial class EditNonPOInvoiceDialogViewModel : BaseNavigationViewModel
    {
        #region Accounting Company

        /// <summary>
        /// Runs only when the vessel has at least one management record; everything below reads the
        /// first record. Being async void, the caller does not wait for it.
        /// </summary>
        private async void ParentVesselChanged(BaseScrollItem<ParentAccountingCompanyLookupWrapper> selectedVessel)
        {
            if (selectedVessel != null && selectedVessel.Entity != null && selectedVessel.Entity.Entity != null && selectedVessel.Entity.Entity.VesselManagements != null && selectedVessel.Entity.Entity.VesselManagements.Any())
            {
                // A null ManagementEndDate makes this lifted comparison false, so the expiry check
                // is skipped for vessels with no end date.
                if ((selectedVessel.Entity.Entity.VesselManagements.FirstOrDefault().ManagementEndDate) < DateTime.Now.Date)
                {
                    // GetCurrentUser is started first, so its ReleaseCurrentCancelationToken call
                    // runs before GetVesselResponsibility reads the current token. Both lookups
                    // then complete in parallel.
                    await Task.WhenAll(GetCurrentUser(),
                                       GetVesselResponsibility(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Entity.VesselManagements.FirstOrDefault().VesselId));
                    // The vessel's primary accounting contact is exempt from the expiry check. If
                    // neither lookup produced a value, both strings are null and compare equal, so
                    // the check is skipped.
                    if (_loggedInUser != _priAccContactUser)
                    {
                        DateTime managementEndDateTime = (DateTime)selectedVessel.Entity.Entity.VesselManagements.FirstOrDefault().ManagementEndDate;
                        // Uses the extension days loaded by GetGlobalSettingsAsync. For example, a
                        // vessel that left management 40 days ago with 30 extension days ends up
                        // 10 days before today and triggers the alert; with 45 extension days it
                        // does not.
                        DateTime addManagementEndAndVesselExtDays = managementEndDateTime.AddDays(_vesselExtensionDays);
                        if (addManagementEndAndVesselExtDays < DateTime.Now.Date)
                        {
                            // The contact name is only looked up when a manager was found.
                            // Otherwise the message omits the name.
                            if (!string.IsNullOrWhiteSpace(_priAccContactUser))
                            {
                                await GetUserDetailsAsync(_priAccContactUser);
                            }
                            // The alert does not stop this method, so the company and department
                            // handling below still runs while the dialog is open.
                            VMService.DialogService.Alert(
                                                new DialogParameters
                                                {
                                                    Content = $"The vessel has left management past {_vesselExtensionDays} days. Please contact VFC{(string.IsNullOrEmpty(_priAccContactUserName) ? "" : " " + _priAccContactUserName)} for invoice processing.",
                                                    OkButtonContent = "OK",
                                                    Closed = new Action<bool?>((response) =>
                                                    {
                                                        // Closing the alert, with any response, closes the
                                                        // invoice dialog.
                                                        CloseAfterSave();
                                                    })
                                                });
                        }
                    }
                }

                // Narrows later invoice lookups to the selected vessel's accounting company.
                _invoiceLookupRequest.AccountingCompanyId = selectedVessel.Entity.AccountingCompanyId;

                if (selectedVessel.Entity != null)
                {
                    // The project lookup is rebuilt for the vessel of the first management record,
                    // which drops any project list tied to a previous vessel.
                    ProjectCodeLookupControl = new MarineProjectLookupControlViewModel(NavigationContext,
                        ProjectLookupControl_SelectedItemChanged, selectedVessel.Entity.Entity.VesselManagements.FirstOrDefault().VesselId);
                }
                if (DepartmentList != null && DepartmentList.Any())
                {
                    if (selectedVessel.Entity.Entity != null
                        && !string.IsNullOrEmpty(selectedVessel.Entity.Entity.VesselManagements.FirstOrDefault().ManagementTypeDescription))
                    {
                        // Crew-managed vessels default to the CREW department and every other
                        // management type defaults to TECH.
                        if (selectedVessel.Entity.Entity.VesselManagements.FirstOrDefault().ManagementTypeDescription == "Crew Mgmt")
                        {
                            _selectedDepartment = DepartmentList.Where(x => x.Identifier == "CREW").FirstOrDefault();
                        }
                        else
                        {
                            _selectedDepartment = DepartmentList.Where(x => x.Identifier == "TECH").FirstOrDefault();
                        }
                        // The backing field is set directly, so the selection handler is called
                        // explicitly. If no department has the wanted identifier, the field is
                        // null and the handler is skipped.
                        if (_selectedDepartment != null)
                        {
                            OnDepartmentListSelectionChanged(_selectedDepartment);
                        }
                    }
                    // Raised even when nothing matched, so the bound control reflects the current
                    // field value.
                    RaisePropertyChanged(() => SelectedDepartment);
                }

                // The company is only fetched when it differs from the one already on the header,
                // which avoids a repeat request for the same company.
                if (InvoiceHeader.Acccompany == null || InvoiceHeader.Acccompany.CoyId != selectedVessel.Entity.AccountingCompanyId)
                {
                    // The previous token is released and a fresh one is created for this fetch.
                    ReleaseCurrentCancelationToken();

                    var token = CreateCurrentCancelationToken();

                    AccCompanyDetail accountingCompany = null;

                    AddIsBusy();

                    try
                    {
                        // On cancellation, accountingCompany stays null and nothing below is
                        // applied.
                        accountingCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(selectedVessel.Entity.AccountingCompanyId, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }

                    RemoveIsBusy();

                    // A company with no vessel management details leaves the header unchanged.
                    if (accountingCompany != null && accountingCompany.VesselManagementDetail.Any())
                    {
                        // A missing ChhId means the company has no chart of accounts mapped, and
                        // it is rejected below.
                        if (!string.IsNullOrWhiteSpace(accountingCompany.ChhId))
                        {
                            var vesManagement = accountingCompany.VesselManagementDetail.Where(x =>
                                x.VesId == selectedVessel.Entity.Entity.VesselManagements.FirstOrDefault().VesselId)
                                .FirstOrDefault();

                            // Falls back to the company's first vessel management when none
                            // matches the selected vessel's id.
                            if (vesManagement == null)
                            {
                                vesManagement = accountingCompany.VesselManagementDetail.FirstOrDefault();
                            }

                            InvoiceHeader.Acccompany = accountingCompany;
                            InvoiceHeader.InhVessel = vesManagement.WelnerenAuxcode;
                            InvoiceHeader.CoyId = accountingCompany.CoyId;
                        }
                        else
                        {
                            // Clears the selection and the header fields so the unmapped company
                            // is not kept.
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Selected accounting company does not have chart of accounts mapped.");
                            SelectedParent = null;
                            InvoiceHeader.Acccompany = null;
                            InvoiceHeader.CoyId = null;
                        }

                        // One-time flag: only the first company load after navigating in with an
                        // accounting company id calls SetStartMarkDirty, and later loads do not.
                        if (_isNavigatedWithAccountingCompanyId)
                        {
                            _isNavigatedWithAccountingCompanyId = false;
                            InvoiceHeader.SetStartMarkDirty();
                        }
                    }
                }
            }
            else
            {
                // No usable vessel was chosen, so the company filter, project lookup and header
                // company are all cleared.
                _invoiceLookupRequest.AccountingCompanyId = null;
                ProjectCodeLookupControl = null;
                if (InvoiceHeader != null)
                {
                    InvoiceHeader.Acccompany = null;
                    InvoiceHeader.CoyId = null;
                }
            }
        }

        /// <summary>
        /// Stores the session user's id in _loggedInUser, or null if there is no user. On
        /// cancellation the previous value is kept.
        /// </summary>
        private async Task GetCurrentUser()
        {
            ReleaseCurrentCancelationToken();

            User user = null;

            AddIsBusy();
            try
            {
                user = await VMService.UserSessionData.GetCurrentUser();
                _loggedInUser = user != null ? user.UserId : null;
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
        /// Asks the vessel service for MANAGER responsibilities of this vessel under this company.
        /// </summary>
        private async Task GetVesselResponsibility(string accountingCompanyId, String vesselId)
        {
            VesselResponsibilityRequest request = new VesselResponsibilityRequest();
            request.CoyId = accountingCompanyId;
            request.VesselId = vesselId;
            request.VesselRespTypeId = EnumsHelper.GetKeyValue(VesselResponsibilityType.MANAGER);
            List<VesselResponsibilityResponse> result = new List<VesselResponsibilityResponse>();

            // Uses the existing token rather than creating one, so the call shares cancellation
            // with whatever created it.
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselServiceOMNI.GetVesselReponsibility2(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // The first returned user id becomes the primary accounting contact. An empty or null
            // result keeps the previous _priAccContactUser.
            if (result != null && result.Any())
            {
                _priAccContactUser = result.Select(x => x.UserId).FirstOrDefault();
            }
        }
        /// <summary>
        /// Loads the global settings and stores the vessel invoice extension days used by the
        /// expiry check in ParentVesselChanged.
        /// </summary>
        private async Task GetGlobalSettingsAsync()
        {
            GlobalSettings result = new GlobalSettings();
            var token = GetCurrentCancellationToken();

            AddIsBusy();

            try
            {
                result = await VMService.DataService.GlobalSettingAPI.GetGlobalSetting(token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // The setting value is converted with Convert.ToInt32, so the stored entry must be
                // a value convertible to an integer.
                _vesselExtensionDays = Convert.ToInt32(result.GblSettings["GBL_FN_VesselInvoiceExtensionDays"]);
            }
        }

        /// <summary>
        /// Resolves a user id to a display name for the expiry alert.
        /// </summary>
        private async Task GetUserDetailsAsync(string userId)
        {
            var request = new UserDetailRequest();
            request.userIds = new List<string> { userId };
            List<UserDetailResponse> response = null;
            var token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                response = await VMService.DataService.SSSharedAPI.GetUserDetails(request, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Only the entry whose userId matches is used. With no match,
                // _priAccContactUserName keeps its previous value.
                UserDetailResponse sortedResponse = response.Where(r => r.userId == userId).FirstOrDefault();

                if (sortedResponse != null)
                {
                    _priAccContactUserName = sortedResponse.userName;
                }
            }
        }

        private void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel accountingCompany)
        {
            SelectedAccountingCompany = accountingCompany;
        }

        /// <summary>
        /// Same company load as the vessel path but without the management expiry, department or
        /// project handling. Like that path, it skips the fetch when the header already holds this
        /// company.
        /// </summary>
        private async void EntityChanged(AccountingCompanyPreviewViewModel entityAccountingCompany)
        {
            if (entityAccountingCompany != null)
            {
                _invoiceLookupRequest.AccountingCompanyId = entityAccountingCompany.AccountingCompanyId;

                if (InvoiceHeader.Acccompany == null || InvoiceHeader.Acccompany.CoyId != entityAccountingCompany.AccountingCompanyId)
                {
                    ReleaseCurrentCancelationToken();

                    var token = CreateCurrentCancelationToken();

                    AccCompanyDetail accountingCompany = null;

                    AddIsBusy();

                    try
                    {
                        accountingCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(entityAccountingCompany.AccountingCompanyId, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }

                    RemoveIsBusy();

                    // A cancelled or empty fetch leaves the header as it was.
                    if (accountingCompany != null)
                    {
                        if (!string.IsNullOrWhiteSpace(accountingCompany.ChhId))
                        {
                            InvoiceHeader.Acccompany = accountingCompany;
                            InvoiceHeader.CoyId = accountingCompany.CoyId;
                        }
                        else
                        {
                            // Rejects a company without a chart of accounts by clearing the
                            // selection and the header company.
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Selected accounting company does not have chart of accounts mapped.");
                            SelectedAccountingCompany = null;
                            InvoiceHeader.Acccompany = null;
                            InvoiceHeader.CoyId = null;
                        }
                    }
                }
            }
            else
            {
                // Clearing the entity also clears the lookup filter and the header company.
                _invoiceLookupRequest.AccountingCompanyId = null;
                InvoiceHeader.Acccompany = null;
                InvoiceHeader.CoyId = null;
            }
        }

        /// <summary>
        /// Cash invoices never require a document. Other invoices follow the module-wide global
        /// setting.
        /// </summary>
        public bool IsInvoiceDocumentMandatory
        {
            get
            {
                if (IsGenerateCashInvoice)
                {
                    return false;
                }
                else
                {
                    return VMService.ModuleService.GlobalSettings.IsInvoiceDocumentMandatory;
                }
            }
        }

        #endregion Accounting Company

        #region Supplier

        /// <summary>
        /// Any header property change re-evaluates the dialog's commands, so their enabled state
        /// follows the header's contents.
        /// </summary>
        private void InvoiceHeader_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void SupplierLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            SupplierLookupSelectedItem = selectedItem;
        }

        /// <summary>
        /// The currency list is cleared first so currencies of a previous supplier are not shown
        /// while the new ones load.
        /// </summary>
        private async void SupplierChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            CurrencyList = null;
            // A selection with an empty CompanyId is handled like clearing the supplier.
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                _invoiceLookupRequest.SupplierId = selectedItem.Entity.CompanyId;

                // The group-company check and the currency load run one after the other, both
                // before any header field is changed.
                await SetIsEGroupCompany(selectedItem.Entity.CompanyId);

                await GetCurrencyListByCompany(selectedItem.Entity.CompanyId);

                if (InvoiceHeader != null)
                {
                    // The invoice text defaults to the supplier name only on new invoices, so
                    // existing text is not overwritten.
                    if (InvoiceHeader.IsNew)
                    {
                        InvoiceHeader.InhText = selectedItem.Entity.CompanyName;
                    }
                    // Credit days and the supplier company are copied only while the navigation
                    // context is dirty.
                    if (NavigationContext.IsDirty)
                    {
                        InvoiceHeader.CreditDays = selectedItem.Entity.CreditDays;
                        // Builds the header's company record from the search result, including the
                        // supplier's own accounting company id.
                        InvoiceHeader.Company = new AccountCompanyDetail()
                        {
                            CmpId = selectedItem.Entity.CompanyId,
                            CmpName = selectedItem.Entity.CompanyName,
                            CmpCoyId = selectedItem.Entity.AccountingCompanyId
                        };
                        InvoiceHeader.CmpId = selectedItem.Entity.CompanyId;
                    }
                }
            }
            else
            {
                // Clearing the supplier removes it from the lookup filter and from the header.
                _invoiceLookupRequest.SupplierId = null;
                if (InvoiceHeader != null)
                {
                    InvoiceHeader.CmpId = null;
                    InvoiceHeader.Company = null;
                }
            }
        }

        #endregion Supplier
    }
}
