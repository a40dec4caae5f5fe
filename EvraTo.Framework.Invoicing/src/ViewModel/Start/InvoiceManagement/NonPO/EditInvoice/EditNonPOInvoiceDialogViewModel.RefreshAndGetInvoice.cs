/*
 * Prepares the non-PO invoice and credit note edit dialog each time it is navigated to, and loads
 * an existing invoice by company and voucher. Refresh first loads departments, allowed extensions
 * and global settings, then turns the navigation parameter into a key/value dictionary. A "Title"
 * key starts a new invoice: either a blank header, a cash invoice from a vessel cash account line,
 * or a preselected vessel. Without it, the company, voucher and flags are stored and the
 * parameterless Refresh is awaited to load an existing invoice. GetInvoice reads those stored
 * fields to rebuild InvoiceHeader. Refresh then wires detail lines, validation, department,
 * currency rates and document access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Model.Marine;
using DevExpress.Mvvm.Native;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public partial class EditNonPOInvoiceDialogViewModel : BaseNavigationViewModel
    {
        #region Public Methods


        /// <summary>
        /// Because this is async void, the caller cannot await it, and base.Refresh runs only after
        /// every await below has finished.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // The department list is fetched only once and reused on later refreshes. It is needed
            // further down to pick a default department.
            if (DepartmentList == null)
            {
                await GetDepartmentList();
            }

            // Extensions and global settings load concurrently, and both must finish first,
            // because GlobalSettings is read below for the supplier and recharge flags.
            await Task.WhenAll(GetAllowedExtension(), GetGlobalSettingsAsync());

          
            var paramType = parameter.GetType();
            Dictionary<string, object> param = new Dictionary<string, object>();

            if (parameter != null)
            {
                // A non-generic parameter, such as JSON text, is parsed into a dictionary. A
                // generic parameter is cast with "as", so any generic type other than
                // Dictionary<string, object> leaves param null.
                if (!paramType.IsGenericType)
                {
                    param = EvraTo.Framework.Common.Module.Model.SharedFunctions.ConvertJsonToObject<Dictionary<string, object>>(parameter.ToString());
                }
                else
                {
                    param = parameter as Dictionary<string, object>;
                }
            }
            // A missing key gives false, but a present key must hold a boxed bool, or the cast
            // throws.
            IsMultiInvoiceNonPo = param != null && param.ContainsKey("IsMultiInvoiceNonPo") ? (bool)param["IsMultiInvoiceNonPo"] : false;
            _isNormalToMultiTypeChangeNonPo = param != null && param.ContainsKey("NormalToMultiInvTypeChangeNonPO") ? (bool)param["NormalToMultiInvTypeChangeNonPO"] : false;
            // Converting a normal invoice to the multi type forces multi-invoice mode even when
            // IsMultiInvoiceNonPo was false.
            if (_isNormalToMultiTypeChangeNonPo)
            {
                IsMultiInvoiceNonPo = _isNormalToMultiTypeChangeNonPo;
            }
            // The flag is false when global settings are not yet available.
            this._clientBasedSupplier = VMService.ModuleService.GlobalSettings != null && VMService.ModuleService.GlobalSettings.ClientBasedSupplier ? true : false;
            // A "Title" key selects the new-invoice path. Any other dictionary is treated as
            // editing an existing invoice.
            if (param != null && param.ContainsKey("Title"))
            {
                // This key has no ContainsKey guard, so it must be present in every new-invoice
                // parameter.
                IsForEntityAccountingCompany = (bool)param["IsCalledForEntitynvoiceManagement"];

                // The new header is built without invoice data and is typed Entity or Vessel from
                // the flag just read.
                InvoiceHeader = new EditInvoiceHeaderViewModel(NavigationContext, RaiseCommandChanges, IsForEntityAccountingCompany ? AccountingCompanyType.Entity : AccountingCompanyType.Vessel,_eGroupINVCurrRestriction,AwaitingApprovalInvoiceTypeEnum.None, IsMultiInvoiceNonPo);

                // Recharges, and recoveries below, need all three conditions: an entity company,
                // the security key's permission and the matching global setting.
                AllowRecharge = IsForEntityAccountingCompany && VMService.ModuleService.GetSecurityKey("Invoicing", "E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission && VMService.ModuleService.GlobalSettings.AccEntityRecharges;

                AllowRecovery = IsForEntityAccountingCompany && VMService.ModuleService.GetSecurityKey("Invoicing", "E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission && VMService.ModuleService.GlobalSettings.AccEntityRecoveries;

                InvoiceHeader.PropertyChanged += InvoiceHeader_PropertyChanged;
                IsCreditNote = false;
                Title = (string)param["Title"];

                // The cash invoice year and id are kept as strings, and stay null when their keys
                // are absent.
                IsGenerateCashInvoice =param.ContainsKey("IsGenerateCashInvoice")? (bool)param["IsGenerateCashInvoice"]:false;
                _cashAccountInvoiceYear = param.ContainsKey("InvoiceYear") ? param["InvoiceYear"].ToString() : null;
                _cashAccountSupRef = param.ContainsKey("InvoiceId") ? param["InvoiceId"].ToString() : null;
                SetDefaultProperties(IsGenerateCashInvoice);

                InitialiseLookups();

                // The cash account line is used only for cash invoices, and then "RefreshList"
                // must also be present and hold an Action.
                if (param.ContainsKey("SelecetdVcaLine") && IsGenerateCashInvoice)
                {
                    this._refreshParent = (Action)param["RefreshList"];
                    _selecetdVcaLine=(VesselCashAccountResponseViewModel)param["SelecetdVcaLine"];
                    await getcashaccountdetails();

                    // The OBCA document check runs only for a non-blank account header id.
                    // Otherwise _isObcaDocumentAvailable keeps its earlier value.
                    if(_selecetdVcaLine!=null&& !string.IsNullOrWhiteSpace(_selecetdVcaLine.AccountHeaderId))
                    {
                        _isObcaDocumentAvailable = await IsOBCADocumentAvailable(_selecetdVcaLine.AccountHeaderId);
                    }

                }

                // For ordinary new invoices a vessel is preselected from CoyId, VesselId and
                // Description, and IsNavigatedWithAccountingCompanyId becomes required.
                if (param.ContainsKey("CoyId") && !IsGenerateCashInvoice)
                {
                    _isNavigatedWithAccountingCompanyId = (bool)param["IsNavigatedWithAccountingCompanyId"];
                    SelectedVessel = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail() { AccountingCompanyId = (string)param["CoyId"], VesselId = (string)param["VesselId"], VesselName = (string)param["Description"] }), this.NavigationContext);
                    if (IsMultiInvoiceNonPo)
                    {
                        // In multi-invoice mode the same values also build the parent company,
                        // with one vessel management entry for the given vessel.
                        SelectedParent = new BaseScrollItem<ParentAccountingCompanyLookupWrapper>(new ParentAccountingCompanyLookupWrapper(new ParentAccountingCompanyResponse() { AccountingCompanyId = (string)param["CoyId"], VesselName = (string)param["Description"], VesselManagements = new List<VesManagementDetail>() { new VesManagementDetail() { VesselId = (string)param["VesselId"]} } }, this.NavigationContext));
                    }
                }
            }
            else
            {
                // The company and voucher stored here are the two values GetInvoice requires
                // before it will fetch anything.
                _accountingCompanyId = (string)param["CoyId"];
                var invoiceNumber = (string)param["InvoiceNumber"];
                _isCopyToCreditNote = (bool)param["IsCopyToCreditNote"];

                IsForEntityAccountingCompany = (bool)param["IsCalledForEntitynvoiceManagement"];
                AllowRecharge = IsForEntityAccountingCompany && VMService.ModuleService.GetSecurityKey("Invoicing", "E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission && VMService.ModuleService.GlobalSettings.AccEntityRecharges;
                AllowRecovery = IsForEntityAccountingCompany && VMService.ModuleService.GetSecurityKey("Invoicing", "E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission && VMService.ModuleService.GlobalSettings.AccEntityRecoveries;
                _isInvoiceCreatedInInvoiceApprovalEnabled = (bool)param["IsInvoiceCreatedInInvoiceApproval"];
                // The backing field is set directly, so the change is raised by hand.
                RaisePropertyChanged(() => IsInvoiceCreatedInInvoiceApprovalEnabled);

                if (!_isCopyToCreditNote)
                {
                    // For example, invoice number "INV1" and company "C01" give "Edit Invoice /
                    // Credit Note - INV1 (C01)".
                    Title = string.Format("Edit Invoice / Credit Note - {0} ({1})", invoiceNumber, _accountingCompanyId);
                }
                else
                {
                    Title = "Register Vessel Invoice / Credit Note";
                }

                _groupApprovalStatus = (InvoiceApprovalStatus)param["InvoiceApprovalStatus"];
                _voucherNumber = (string)param["VoucherNumber"];

                // EttId is optional; without it _docEttId keeps its previous value.
                if (param.ContainsKey("EttId"))
                {
                    this._docEttId=(string)param["EttId"];
                }
                InitialiseLookups();
                // All fields read by the loading step are set above, so this await must stay after
                // them.
                await Refresh();
                invoiceNumber = null;
            }

            // The details control is created on both paths, with the cash flag passed in.
            InvoiceDetailsControlViewModel = new InvoiceDetailsControlViewModel(false, IsForEntityAccountingCompany, true, false,IsGenerateCashInvoice);
            if (InvoiceHeader != null)
            {
                InvoiceDetailsControlViewModel.InvoiceDetails = this._invoiceHeader.InvoiceDetails;
                InvoiceDetailsControlViewModel.IsEntityAndQuickAccountAllocation = IsForEntityAccountingCompany;
                // The PO order number field shows only for vessel invoices that are not new and
                // not cash invoices.
                this.IsPOOrderNumberFieldVisible=!IsForEntityAccountingCompany && this._invoiceHeader.InhStatus.ToString() != EnumsHelper.GetKeyValue(InvoiceStatus.New) && !IsGenerateCashInvoice;
                AddValidationRules();

                // A header with neither an invoice id nor a department defaults to the "TECH"
                // department, or to null when that entry is absent.
                if (string.IsNullOrEmpty(this.InvoiceHeader.InhId) && string.IsNullOrEmpty(this.InvoiceHeader.DepId))
                {
                    // Default Department is Technical
                    if (this.DepartmentList != null && this.DepartmentList.Any())
                    {
                        this._selectedDepartment = this.DepartmentList.Where(x => x.Identifier == "TECH").FirstOrDefault();
                        this._invoiceHeader.Entity.DepId = this._selectedDepartment != null ? this._selectedDepartment.Identifier : null;
                    }
                }
                else if (!string.IsNullOrEmpty(this.InvoiceHeader.DepId))
                {
                    // An existing department is matched by identifier; with no match,
                    // _selectedDepartment becomes null while DepId is left unchanged.
                    if (this.DepartmentList != null && this.DepartmentList.Any())
                    {
                        this._selectedDepartment = this.DepartmentList.Where(x => x.Identifier == this.InvoiceHeader.DepId).FirstOrDefault();
                    }
                }
                // Rates are loaded before the cash invoice amounts are recalculated below.
                await InvoiceHeader.GetCurrencyRates();
                if (IsGenerateCashInvoice)
                {
                    // Cash invoices override any earlier default with the "CREW" department, then
                    // recompute header and per-line currency amounts.
                    this._selectedDepartment = DepartmentList.Where(x => x.Identifier == "CREW").FirstOrDefault();
                    this._invoiceHeader.Entity.DepId = this._selectedDepartment != null ? this._selectedDepartment.Identifier : null;
                    RaisePropertyChanged(() => IsInvoiceDocumentMandatory);
                    InvoiceHeader.OnInvoiceHeaderAmountChanged();
                    if(InvoiceHeader.InvoiceDetails != null)
                    {
                        InvoiceHeader.InvoiceDetails.ToList().ForEach(x => x.CustomTriggerIndAmountCurrChanged());
                    }
                }
                RaisePropertyChanged(() => SelectedDepartment);

                // Documents cannot be viewed for a copy to credit note or for a header that is
                // still new.
                if (_isCopyToCreditNote || (this.InvoiceHeader != null && this.InvoiceHeader.IsNew))
                {
                    this.CanViewDocument = false;
                }
                else
                {
                    this.CanViewDocument = true;
                }
            }
            else
            {
                // Without a header the method leaves early, so base.Refresh is not called and no
                // later setup happens.
                return;
            }

            if(!this._isNavigatedWithAccountingCompanyId)
            {
                // The start dirty mark is skipped when the dialog was opened with an accounting
                // company id.
                this.InvoiceHeader.SetStartMarkDirty();
            }

            // The customer lookup is hidden for entity companies and for multi-invoice mode.
            if (IsForEntityAccountingCompany || IsMultiInvoiceNonPo)
            {
                CustomerLookupVisibility = false;
            }
            else
            {
                CustomerLookupVisibility = true;
            }
            base.Refresh(parameter);
        }

        #endregion

        #region Protected Methods

        protected async Task GetInvoice(CancellationToken token)
        {
            // The header is cleared first, so a cancelled request or a missing invoice leaves
            // InvoiceHeader null.
            InvoiceHeader = null;
            if (_accountingCompanyId != null && _voucherNumber != null)
            {
                try
                {
                    // Only OperationCanceledException is caught; any other failure from the
                    // service call propagates to the caller.
                    var invoiceHeaderDetail = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceByCoyAndVoucher(_accountingCompanyId, _voucherNumber, token);
                    if (invoiceHeaderDetail != null)
                    {
                        if (_isNormalToMultiTypeChangeNonPo)
                        {
                            // The source type is overwritten before the header is built, so the
                            // multi-invoice check on the next line comes out true.
                            invoiceHeaderDetail.AstId = EnumsHelper.GetKeyValue(AccountsSourceType.MultiInvoiceNonPO);
                        }
                        IsMultiInvoiceNonPo = invoiceHeaderDetail.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.MultiInvoiceNonPO);
                        InvoiceHeader = new EditInvoiceHeaderViewModel(invoiceHeaderDetail, NavigationContext, false, RaiseCommandChanges, IsForEntityAccountingCompany ? AccountingCompanyType.Entity : AccountingCompanyType.Vessel, _isCopyToCreditNote, _eGroupINVCurrRestriction, AwaitingApprovalInvoiceTypeEnum.None, IsMultiInvoiceNonPo);
                        // The detail line count is recorded as it was loaded.
                        _originalRecordsCount = InvoiceHeader.InvoiceDetails.Count;
                    }
                }
                catch (OperationCanceledException)
                {
                }

                if (InvoiceHeader != null)
                {
                    if (InvoiceHeader.InhJournalType != null)
                    {
                        // A null journal type is treated as an ordinary invoice.
                        InvoiceTypeToggled(InvoiceHeader.InhJournalType);
                    }
                    else
                    {
                        InvoiceTypeToggled(EnumsHelper.GetKeyValue(JournalType.Invoice));
                    }
                    RaiseInvoiceCommandChanges();
                    InvoiceHeader.PropertyChanged += InvoiceHeader_PropertyChanged;
                    // Each detail line present at this point raises the same handler as the
                    // header; lines added afterwards are not subscribed here.
                    InvoiceHeader.InvoiceDetails.ToList().ForEach(id => id.PropertyChanged += InvoiceHeader_PropertyChanged);
                }

                if (InvoiceHeader != null && InvoiceHeader.Entity.InvoiceHDRExtraInfos.Any())
                {
                    // Only the first extra info record is read. ProjectCode change is raised even
                    // when no project id is set.
                    var extraInfo = InvoiceHeader.Entity.InvoiceHDRExtraInfos.Select(x => x).FirstOrDefault();
                    if (!string.IsNullOrWhiteSpace(extraInfo.PrjId))
                    {
                        _projectCode = new ProjectLookupSearchResponseViewModel(new ProjectLookupSearchResponse() { ProjectId = extraInfo.PrjId, Description = extraInfo.ProjectDescription }, NavigationContext);
                    }
                    RaisePropertyChanged(() => ProjectCode);
                }
            }
        }

        #endregion
    }
}
