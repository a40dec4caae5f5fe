/*
 * Drives a payment-terms tab for one company. Refresh loads countries and hold reasons in
 * parallel, then the company's payment terms, supplier administration entries, invoicing methods,
 * account payable groups and discounts, and wraps the terms in a child
 * CompanyPaymentTermsViewModel whose property changes feed back into hold-detail and command
 * state. Three company codes are edited and validated here, copied into the entity and sent with
 * the terms as one CompanyPayment on Save, after which the screen reloads itself. Refresh and Save
 * each release the shared cancellation token and create a new one, and most service calls are
 * wrapped in AddIsBusy/RemoveIsBusy pairs. Discounts, payable groups and supplier invoice entries
 * are edited in dialogs that receive a callback to reload their own collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts.ManageDiscount;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.ProcurementMaintenance.ViewModel.Start.CompanyMaintainer;
using CompanyPaymentTerms = EvraTo.Contracts.DtoClasses.CompanyPaymentTerms;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class CommonPaymentTermsViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        #region Private Variables

        /// <summary>
        /// Flag to check if the screen is fully loaded.
        /// </summary>
        private bool _isInitialLoad = false;
        /// <summary>
        /// Flag to check if the page is readonly or not.
        /// </summary>
        private bool _isReadOnly = false;

        /// <summary>
        /// variable to store Manage Action Parameter.
        /// </summary>
        private CompanyMaintainerParameterWrapper _currentParameter;
        /// <summary>
        /// Set in Initialise from a module security key; Refresh copies it into IsEnableLookup only
        /// when the company has a CmpCoyId.
        /// </summary>
        private bool _isAddEditDefaultHfmApplicable;
        private bool _isEnableLookup;
        /// <summary>
        /// Rebuilt by Refresh for the current CmpCoyId; each lookup's change callback writes the
        /// chosen auxiliary entry back into CompanyPaymentTerms.
        /// </summary>
        private AuxiliaryListLookupControlViewModel _hfmC1Lookup;
        private AuxiliaryListLookupControlViewModel _hfmC3Lookup;
        private CommonEarlyPaymentDiscountCollectionViewModel _discountCollection;
        private AccountPayableGroupDetailsCollectionViewModel _accountPayableGroupsList;
        /// <summary>
        /// Filled once by GetCompanyHoldReasons and reused on later refreshes until Cleanup clears
        /// it.
        /// </summary>
        private List<EvraTo.Contracts.Custom.Purchasing.PurchasingAttributeLookupCodeDetail> _companyHoldReasons;
        /// <summary>
        /// Id of the company on screen; set from the Refresh parameter and used by the loads, the
        /// save and the dialog calls.
        /// </summary>
        private string _companyId;
        private CompanyPaymentTermsViewModel _companyPaymentTerms;
        private List<Lookup> _countryList = null;
        private List<Enumeration.PreferredCommunication> _preferredCommunicationList;
        private Enumeration.PreferredCommunication? _selectedPreferredCommunication;
        private bool _isEmailRequired;
        private bool _isFaxRequired;
        private LocationLookupControlViewModel _locationLookup;
        private bool _hasPermission;
        /// <summary>
        /// Editable copies of the company's codes: loaded from Company in Refresh, checked by the
        /// validations added in the constructor and written back to the entity in Save.
        /// </summary>
        private string _cmpAlternateCode;
        private string _cmpAuxiliaryCode;
        private string _cmpCoyId;
        private string _cmpHoldingCoy;
        /// <summary>
        /// Refresh and CompanyPaymentTerms_PropertyChanged write this field directly and raise the
        /// change notification themselves.
        /// </summary>
        private bool _isHoldDetailsEnabled;
        private List<VettingAttributeDetails> _supplierInvoicingMethodList;
        private VettingAttributeDetails _selectedSupplierInvoice;
        /// <summary>
        /// Null when the service returns no list; edit and delete of supplier invoice entries are
        /// disabled while this or its selection is null.
        /// </summary>
        private SpecialisedObservableCollection<CrewAdministrationSupplierDetails> _administrationSupplierDetails;
        private string _groupCurrency;
        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor for design time support.
        /// </summary>
        public CommonPaymentTermsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "PAYMENT TERMS", false)
        {
            // Both constructors create an empty location lookup and offer Email and Fax, so
            // bindings have values before any load.
            this.LocationLookup = new LocationLookupControlViewModel(this.NavigationContext, null, null);
            this.PreferredCommunicationList = new List<Enumeration.PreferredCommunication>() { Enumeration.PreferredCommunication.Email, Enumeration.PreferredCommunication.Fax };
            // Everything below runs only inside a designer and fills the bindings with sample
            // values; at run time this constructor ends after the two assignments above.
            if (this.IsInDesignMode)
            {
                this.HasPermission = false;
                this.PreferredCommunicationList = new List<Enumeration.PreferredCommunication>() { Enumeration.PreferredCommunication.Email };
                this.SelectedPreferredCommunication = Enumeration.PreferredCommunication.Email;
                this.CountryList = new List<Lookup>() { new Lookup() { Identifier = "IND", Description = "INDIA" } };
                this.CountryList.Add(new Lookup() { Identifier = "ARE", Description = "United Arab Emirates" });

                // Replaces the empty lookup built above with one that carries a sample location
                // and selection.
                LocationLookup = new LocationLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "GLAS00006723", null);
                LocationLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup { Identifier = "GLAS00000001", Description = "Engine Room" });
                this.CompanyPaymentTerms = new CompanyPaymentTermsViewModel(new CompanyPaymentTerms
                {
                    CompanyId = "MONA00000276",
                    CreditDays = 45,
                    PayeeAddress = "PO BOX 00000",
                    PayeeName = "SAMPLE SUPPLIER",
                    PayeeTown = "DUBAI",
                    PayeeState = "Emirate of Sharjah",
                    PayeePostCode = "00000",
                    CountryId = "ARE",
                    PayeeFax = "000000000000",
                    PayeeEmail = "payee@supplier.example",
                    PreferredCommunication = "Email"
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }


        /// <summary>
        /// Controlled/Constructor constructor.
        /// </summary>
        /// <param name="navigationContext">Navigation context provider.</param>
        public CommonPaymentTermsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "PAYMENT TERMS", false)
        {
            this.LocationLookup = new LocationLookupControlViewModel(this.NavigationContext, null, null);
            this.PreferredCommunicationList = new List<Enumeration.PreferredCommunication>() { Enumeration.PreferredCommunication.Email, Enumeration.PreferredCommunication.Fax };

            // Alternate code: blank passes; otherwise it needs at least 4 characters and must
            // differ from both other codes. Example: "AB1" fails on length, and "ABCD" while
            // CmpCoyId is "ABCD" fails as not unique. The comparisons are ordinal string equality,
            // so "abcd" and "ABCD" count as different.
            this.AddPropertyValidation(() => this.CmpAlternateCode, () =>
            {
                if (!string.IsNullOrWhiteSpace(CmpAlternateCode))
                {
                    if (CmpAlternateCode.Length < 4)
                    {
                        return "Code must be greater than 3 characters";
                    }
                    else if (CmpAlternateCode == CmpAuxiliaryCode || CmpAlternateCode == CmpCoyId)
                    {
                        return "All codes must be unique";
                    }
                }
                return null;
            });
            // Auxiliary code follows the same rules: at least 4 characters when filled and
            // different from the alternate code and CmpCoyId.
            this.AddPropertyValidation(() => this.CmpAuxiliaryCode, () =>
            {
                if (!string.IsNullOrWhiteSpace(CmpAuxiliaryCode))
                {
                    if (CmpAuxiliaryCode.Length < 4)
                    {
                        return "Code must be greater than 3 characters";
                    }
                    else if (CmpAlternateCode == CmpAuxiliaryCode || CmpAuxiliaryCode == CmpCoyId)
                    {
                        return "All codes must be unique";
                    }
                }
                return null;
            });
            // CmpCoyId has a lower minimum of 3 characters; "AB" fails, while "ABC" passes as long
            // as it differs from the other two codes.
            this.AddPropertyValidation(() => this.CmpCoyId, () =>
            {
                if (!string.IsNullOrWhiteSpace(CmpCoyId))
                {
                    if (CmpCoyId.Length < 3)
                    {
                        return "Code must be greater than 2 characters";
                    }
                    else if (CmpCoyId == CmpAuxiliaryCode || CmpAlternateCode == CmpCoyId)
                    {
                        return "All codes must be unique";
                    }
                }
                return null;
            });
        }

        /// <summary>
        /// Get Dialog resource data.
        /// </summary>
        /// <param name="token">Cancellation Token.</param>
        private async Task GetDialogSystemData(System.Threading.CancellationToken token)
        {
            // Loads the country list for the address fields. Refresh runs it in parallel with
            // GetCompanyHoldReasons under the same token; a cancellation is swallowed and leaves
            // the previous CountryList in place.
            this.AddIsBusy();
            try
            {
                this.CountryList = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        #endregion

        /// <summary>
        /// Executes when preferred communication changes
        /// </summary>
        private void OnSelectedPreferredCommunicationChanged()
        {
            // Called from the SelectedPreferredCommunication setter. At most one flag ends up
            // true: Email sets only IsEmailRequired, Fax only IsFaxRequired, and null or any other
            // value leaves both false.
            if (this.SelectedPreferredCommunication != null)
            {
                this.IsEmailRequired = this.SelectedPreferredCommunication == Enumeration.PreferredCommunication.Email;
                this.IsFaxRequired = this.SelectedPreferredCommunication == Enumeration.PreferredCommunication.Fax;
            }
            else
            {
                this.IsEmailRequired = false;
                this.IsFaxRequired = false;
            }
        }

        /// <summary>
        /// Raise Change in Hfm number
        /// </summary>
        /// <param name="auxType">Aux Type</param>
        /// <param name="param">Balance Sheet Nominal Account</param>
        private void RaiseHfmC1AuxilaryValueChanged(Auxiliary auxType, AuxiliaryListLookupWrapper param)
        {
            // Callback from HfmC1Lookup: copies the selected entry's identifier to
            // Company.DefaultHfmc1 and its description and short code to the terms, or clears all
            // three when nothing is selected, so Save sends a matching set. Does nothing until
            // Refresh has built CompanyPaymentTerms with a Company.
            if (this.CompanyPaymentTerms != null && this.CompanyPaymentTerms.Company != null)
            {
                if (this.HfmC1Lookup != null && this.HfmC1Lookup.SelectedItem != null && this.HfmC1Lookup.SelectedItem.Entity != null)
                {
                    this.CompanyPaymentTerms.Company.DefaultHfmc1 = this.HfmC1Lookup.SelectedItem.Entity.Identifier;
                    this.CompanyPaymentTerms.Hfmc1Desc = this.HfmC1Lookup.SelectedItem.Entity.Description;
                    this.CompanyPaymentTerms.Hfmc1ShortCode = this.HfmC1Lookup.SelectedItem.Entity.ShortCode;
                }
                else
                {
                    this.CompanyPaymentTerms.Company.DefaultHfmc1 = null;
                    this.CompanyPaymentTerms.Hfmc1Desc = null;
                    this.CompanyPaymentTerms.Hfmc1ShortCode = null;
                }

                // Commands are re-read so Save reflects the changed values.
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Raise Change in Hfm number
        /// </summary>
        /// <param name="auxType">Aux Type</param>
        /// <param name="param">Balance Sheet Nominal Account</param>
        private void RaiseHfmC3AuxilaryValueChanged(Auxiliary auxType, AuxiliaryListLookupWrapper param)
        {
            // Mirror of the C1 handler for HfmC3Lookup, writing DefaultHfmc3, Hfmc3Desc and
            // Hfmc3ShortCode together or clearing all three.
            if (this.CompanyPaymentTerms != null && this.CompanyPaymentTerms.Company != null)
            {
                if (this.HfmC3Lookup != null && this.HfmC3Lookup.SelectedItem != null && this.HfmC3Lookup.SelectedItem.Entity != null)
                {
                    this.CompanyPaymentTerms.Company.DefaultHfmc3 = this.HfmC3Lookup.SelectedItem.Entity.Identifier;
                    this.CompanyPaymentTerms.Hfmc3Desc = this.HfmC3Lookup.SelectedItem.Entity.Description;
                    this.CompanyPaymentTerms.Hfmc3ShortCode = this.HfmC3Lookup.SelectedItem.Entity.ShortCode;
                }
                else
                {
                    this.CompanyPaymentTerms.Company.DefaultHfmc3 = null;
                    this.CompanyPaymentTerms.Hfmc3Desc = null;
                    this.CompanyPaymentTerms.Hfmc3ShortCode = null;
                }
                this.RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Cancel the current operation of this screen.
        /// </summary>
        private void Cancel()
        {
            // Expects CompanyPaymentTerms to have been set by a prior Refresh. With unsaved edits
            // the user must confirm; without them the dirty flag is cleared and the screen
            // reloaded at once. Both paths reload with _currentParameter, so the last parameter
            // Refresh accepted decides what is shown.
            if (this.CompanyPaymentTerms.IsDirty)
            {
                var dialogModel = new DialogParameters()
                {
                    Content = "Do you want to abandon your unsaved changes?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = new Action<bool?>(value =>
                    {
                        // Only an explicit true discards and reloads; No or closing the dialog any
                        // other way keeps the edits.
                        if (!Equals(value, true))
                        {
                            return;
                        }
                        // The dirty flag is dropped before the reload replaces the edited terms.
                        this.NavigationContext.ClearIsDirty();

                        this.Refresh(this._currentParameter);
                    }),
                };

                VMService.DialogService.Confirm(dialogModel);
            }
            else
            {
                this.NavigationContext.ClearIsDirty();

                this.Refresh(this._currentParameter);
            }
        }

        /// <summary>
        /// Checks whether this page's cancel method can execute or not.
        /// </summary>
        /// <returns>True if this page can execute cancel else false.</returns>
        private bool CanCancel()
        {
            // Cancel is unavailable when the tab was opened from the company maintainer, which
            // Refresh records as read-only.
            return (!this._isReadOnly);
        }

        /// <summary>
        /// Check if save command is valid.
        /// </summary>
        /// <returns>Returns true if save command is enabled else false.</returns>
        private bool CanSave()
        {
            // True in two cases: the loaded terms are dirty and the tab is not read-only, or the
            // navigation context itself is dirty, which enables Save even in read-only mode.
            // Example: untouched terms with a dirty context still give true.
            return ((this.CompanyPaymentTerms != null) && this.CompanyPaymentTerms.Entity != null && this.CompanyPaymentTerms.IsDirty
                && !this._isReadOnly) || (this.NavigationContext != null && this.NavigationContext.IsDirty);
        }

        /// <summary>
        /// This save method is responsible to validate the page controls and perform save operation for the company payment terms.
        /// </summary>
        private async void Save()
        {
            // Proceeds only when the child terms and this view model's own validation both pass
            // and an entity is loaded; otherwise nothing is sent and no message is shown here.
            if (this.CompanyPaymentTerms != null && this.CompanyPaymentTerms.Validate() && this.Validate()
                    && this.CompanyPaymentTerms.Entity != null)
            {
                // The edited codes are pushed into the entity so it matches what is sent below.
                if (this.CompanyPaymentTerms.Entity.Company != null)
                {
                    this.CompanyPaymentTerms.Entity.Company.CmpAlternateCode = CmpAlternateCode;
                    this.CompanyPaymentTerms.Entity.Company.CmpAuxiliaryCode = CmpAuxiliaryCode;
                    this.CompanyPaymentTerms.Entity.Company.CmpCoyId = CmpCoyId;
                    this.CompanyPaymentTerms.Entity.Company.CmpHoldingCoy = CmpHoldingCoy;
                }

                // Replaces the shared cancellation token, as Refresh does.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                this.AddIsBusy();
                // Stays null if the call is cancelled, which is then reported as a failed save.
                var saveCompleted = default(CompanyPayment);
                // Flattens the terms, company fields and the four codes into one CompanyPayment
                // request. HFM defaults come from Company while their descriptions and short codes
                // come from the terms, matching how the lookup callbacks store them.
                var companyPayment = new CompanyPayment
                {
                    ChdDesc = this.CompanyPaymentTerms.ChdDesc,
                    ChhId = this.CompanyPaymentTerms.ChhId,
                    CmpAlternateCode = CmpAlternateCode,
                    CmpAuxiliaryCode = CmpAuxiliaryCode,
                    CmpCoyId = CmpCoyId,
                    CmpHoldingAccId = this.CompanyPaymentTerms.Company.CmpHoldingAccId,
                    CmpHoldingCoy = this.CompanyPaymentTerms.Company.CmpHoldingCoy,
                    CompanyId = this.CompanyId,
                    CopCreditLimit = this.CompanyPaymentTerms.CopCreditLimit,
                    CopId = this.CompanyPaymentTerms.CopId,
                    CopIsOnHold = this.CompanyPaymentTerms.CopIsOnHold,
                    CopPaymentDays = this.CompanyPaymentTerms.CopPaymentDays,
                    CopSalesInvoiceEmail = this.CompanyPaymentTerms.CopSalesInvoiceEmail,
                    CopStartDate = this.CompanyPaymentTerms.CopStartDate,
                    CountryId = this.CompanyPaymentTerms.CountryId,
                    CreditDays = this.CompanyPaymentTerms.CreditDays,
                    Hfmc1ShortCode = this.CompanyPaymentTerms.Hfmc1ShortCode,
                    Hfmc3ShortCode = this.CompanyPaymentTerms.Hfmc3ShortCode,
                    Hfmc1Desc = this.CompanyPaymentTerms.Hfmc1Desc,
                    Hfmc3Desc = this.CompanyPaymentTerms.Hfmc3Desc,
                    LocationCode = this.CompanyPaymentTerms.LocationCode,
                    PayeePostCode = this.CompanyPaymentTerms.PayeePostCode,
                    PreferredCommunication = this.CompanyPaymentTerms.PreferredCommunication,
                    ExpectedMonthlyBilling = this.CompanyPaymentTerms.ExpectedMonthlyBilling,
                    PayeeAddress = this.CompanyPaymentTerms.PayeeAddress,
                    PayeeEmail = this.CompanyPaymentTerms.PayeeEmail,
                    PayeeName = this.CompanyPaymentTerms.PayeeName,
                    PayeeState = this.CompanyPaymentTerms.PayeeState,
                    ProjectValue = this.CompanyPaymentTerms.ProjectValue,
                    PatIdHoldReason = this.CompanyPaymentTerms.PatIdHoldReason,
                    PayeeFax = this.CompanyPaymentTerms.PayeeFax,
                    PayeeTown = this.CompanyPaymentTerms.PayeeTown,
                    YearsInBusiness = this.CompanyPaymentTerms.YearsInBusiness,
                    DefaultHfmc1 = this.CompanyPaymentTerms.Company.DefaultHfmc1,
                    DefaultHfmc3 = this.CompanyPaymentTerms.Company.DefaultHfmc3,
                    VesselName = this.CompanyPaymentTerms.Company.VesselName,
                    SupplierInvoiceMethodId = this.CompanyPaymentTerms.SupplierInvoiceMethodId
                };
                try
                {
                    saveCompleted = await this.VMService.DataService.ShipsureMaintainerService.SaveCompanyPaymentTerms(companyPayment);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
                // A non-null result counts as success; its CopId is written back so the entity
                // carries the id returned by the service.
                if (saveCompleted != null)
                {
                    this.CompanyPaymentTerms.Entity.CopId = saveCompleted.CopId;
                    this.VMService.DialogService.AlertOnUI(MessageType.Info, string.Format("{0} saved successfully", "Company Payment Terms"));
                    // The saved terms view model is cleaned up and dropped; Refresh builds a new
                    // one from the reloaded data.
                    if (this.CompanyPaymentTerms != null)
                    {
                        this.CompanyPaymentTerms.ClearIsDirty();
                        this.CompanyPaymentTerms.Cleanup();
                        this.CompanyPaymentTerms = null;
                    }
                    if (this.NavigationContext != null)
                    {
                        this.NavigationContext.ClearIsDirty();
                    }

                    // Reloads by company id with IsFromCompanyMaintainer false, so Refresh
                    // recomputes the tab as editable and rechecks the permission key.
                    var parameter = new CompanyMaintainerParameterWrapper()
                    {
                        Entity = new VettingApproverSummary() { CmpId = CompanyId },
                        IsFromCompanyMaintainer = false
                    };
                    this.Refresh(parameter);
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} save failed", "Company Payment Terms"));
                }
            }
        }

        /// <summary>
        /// Raise command changes
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Re-evaluates CanExecute for the save, cancel, discount, payable-group and
            // supplier-invoice commands so bound buttons follow data and selection changes.
            // Reading SaveCommand and the other command properties creates the command if needed;
            // the cancel command is read through its field, so it is refreshed only after
            // CancelCommand has been requested.
            if (this.SaveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }
            if (this.ManageDiscountsCommand != null)
            {
                this.ManageDiscountsCommand.RaiseCanExecuteChanged();
            }
            if (this._cancelCommand != null)
            {
                this._cancelCommand.RaiseCanExecuteChanged();
            }
            if (this.DeleteAccountPayableGroupCommand != null)
            {
                this.DeleteAccountPayableGroupCommand.RaiseCanExecuteChanged();
            }
            if (this.AddAccountPayableGroupCommand != null)
            {
                this.AddAccountPayableGroupCommand.RaiseCanExecuteChanged();
            }
            if (this.AddSupplierInvoiceGroupCommand != null)
            {
                this.AddSupplierInvoiceGroupCommand.RaiseCanExecuteChanged();
            }
            if (this.EditSupplierInvoiceGroupCommand != null)
            {
                this.EditSupplierInvoiceGroupCommand.RaiseCanExecuteChanged();
            }
            if (this.DeleteSupplierInvoiceGroupCommand != null)
            {
                this.DeleteSupplierInvoiceGroupCommand.RaiseCanExecuteChanged();
            }
        }

        #region Base Abstract Method Implementations

        /// <summary>
        /// Any property change on the child terms recomputes hold-detail editing as HasPermission
        /// and IsCompanyOnHold together: with permission, putting the company on hold enables the
        /// hold details and taking it off disables them. Commands are re-read because CanSave
        /// depends on the child's IsDirty.
        /// </summary>
        private void CompanyPaymentTerms_PropertyChanged(object sender, PropertyChangedEventArgs eventArg)
        {
            this._isHoldDetailsEnabled = HasPermission && CompanyPaymentTerms != null && CompanyPaymentTerms.IsCompanyOnHold;
            RaisePropertyChanged(() => IsHoldDetailsEnabled);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Refresh the data that is required for this screen.
        /// </summary>
        public override async void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            // Stays false until the end of this method.
            this._isInitialLoad = false;

            // Each Refresh works under a fresh token shared by its loads.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            // Countries and hold reasons load in parallel, and both finish before the parameter is
            // read.
            var dialogDataTask = this.GetDialogSystemData(token);

            var getCompanyHoldReasons = this.GetCompanyHoldReasons(token);
            await Task.WhenAll(dialogDataTask, getCompanyHoldReasons);

            // A null parameter or entity keeps the previous company, read-only flag and
            // permission, so Refresh(null) reloads the same company.
            if (parameter != null && parameter.Entity != null)
            {
                this._currentParameter = parameter;
                CallSetURL(parameter);
                this.CompanyId = parameter.Entity.CmpId;
                // Opening from the company maintainer makes the tab read-only, which also forces
                // HasPermission to false whatever the security key says.
                this._isReadOnly = parameter.IsFromCompanyMaintainer;
                this.HasPermission = this._isReadOnly == false && VMService.ModuleService.GetSecurityKey(null, "429909AB-CAB9-4F04-9601-7A0EC8A86CCB").Permission;
            }
            CompanyPaymentTerms companyPaymentTerms = null;
            // With no company id nothing is fetched, and a blank record is created below.
            if (!string.IsNullOrWhiteSpace(CompanyId))
            {
                AddIsBusy();
                try
                {
                    companyPaymentTerms = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyPaymentTermsByCompanyId(CompanyId, token);
                    await GetCrewAdministrationList();
                    SupplierInvoicingMethodList = await VMService.DataService.ShipsureMaintainerService.GetVettingAttributeDetailsByType("CompanyInvoicingMethod");
                }
                catch (OperationCanceledException) { }
                catch (Exception)
                {
                    // Any error other than cancellation alerts the user and returns before any
                    // state below changes, leaving the previous terms on screen and _isInitialLoad
                    // false.
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} could not be loaded", "Company Payment Terms"));
                    return;
                }
                // RemoveIsBusy runs in a finally block, so the busy count is always lowered.
                finally
                {
                    RemoveIsBusy();
                }
            }

            // A missing record, whether from an unknown company or a cancelled load, becomes an
            // empty record for this company. A missing Company gets an empty one, so later code
            // and Save can read Company without null checks.
            if (companyPaymentTerms == null)
            {
                companyPaymentTerms = new CompanyPaymentTerms();
                companyPaymentTerms.CompanyId = CompanyId;
            }

            if (companyPaymentTerms != null && companyPaymentTerms.Company == null)
            {
                companyPaymentTerms.Company = new CompanyPaymentTermsTypes.Company();
            }

            if (companyPaymentTerms.Company != null)
            {
                // The editable codes are reset from the loaded company, discarding any unsaved
                // code edits.
                CmpAlternateCode = companyPaymentTerms.Company.CmpAlternateCode;
                CmpAuxiliaryCode = companyPaymentTerms.Company.CmpAuxiliaryCode;
                CmpCoyId = companyPaymentTerms.Company.CmpCoyId;
                CmpHoldingCoy = companyPaymentTerms.Company.CmpHoldingCoy;

                // HFM lookups are built only for a company with a CmpCoyId and are scoped to it;
                // without one, lookup editing is turned off.
                if (!string.IsNullOrWhiteSpace(CmpCoyId))
                {
                    // Lookup editing follows the key that Initialise read.
                    if (this.IsAddEditDefaultHfmApplicable == true)
                    {
                        this.IsEnableLookup = true;
                    }
                    else
                    {
                        this.IsEnableLookup = false;
                    }

                    // Each lookup receives its change callback, which copies selections into
                    // CompanyPaymentTerms.
                    this.HfmC1Lookup = new AuxiliaryListLookupControlViewModel(this.NavigationContext,
                                        null, Auxiliary.Default8, CmpCoyId, new Action<Auxiliary, AuxiliaryListLookupWrapper>(this.RaiseHfmC1AuxilaryValueChanged)) { IsReadOnly = false };
                    this.HfmC3Lookup = new AuxiliaryListLookupControlViewModel(this.NavigationContext,
                                        null, Auxiliary.Default10, CmpCoyId, new Action<Auxiliary, AuxiliaryListLookupWrapper>(this.RaiseHfmC3AuxilaryValueChanged)) { IsReadOnly = false };
                    // A stored default is shown by building the selection from the saved id,
                    // description and short code rather than fetching it.
                    if (!string.IsNullOrWhiteSpace(companyPaymentTerms.Company.DefaultHfmc1) && this.HfmC1Lookup != null)
                    {
                        this.HfmC1Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse
                        {
                            Description = companyPaymentTerms.Hfmc1Desc,
                            Identifier = companyPaymentTerms.Company.DefaultHfmc1,
                            ShortCode = companyPaymentTerms.Hfmc1ShortCode
                        }, Auxiliary.Default8);
                    }

                    if (!string.IsNullOrWhiteSpace(companyPaymentTerms.Company.DefaultHfmc3) && this.HfmC3Lookup != null)
                    {
                        this.HfmC3Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse
                        {
                            Description = companyPaymentTerms.Hfmc3Desc,
                            Identifier = companyPaymentTerms.Company.DefaultHfmc3,
                            ShortCode = companyPaymentTerms.Hfmc3ShortCode
                        }, Auxiliary.Default10);
                    }
                }
                else
                {
                    this.IsEnableLookup = false;
                }
            }
            // Loading is not an edit, so any earlier dirty flag is cleared before the new terms
            // are wrapped.
            if (this.NavigationContext != null && this.NavigationContext.IsDirty)
            {
                this.NavigationContext.ClearIsDirty();
            }
            this.CompanyPaymentTerms = new CompanyPaymentTermsViewModel(companyPaymentTerms, this.NavigationContext);
            // Keeps hold details and commands in step with edits to the terms; Cleanup detaches
            // this handler.
            this.CompanyPaymentTerms.PropertyChanged += CompanyPaymentTerms_PropertyChanged;
            if(this.CompanyPaymentTerms!=null)
            {
                // Matches the stored string to an enum name; for example "Fax" selects Fax. When
                // nothing matches, FirstOrDefault on this non-nullable enum list returns the
                // enum's default value, not null. The setter then updates the required flags.
                this.SelectedPreferredCommunication = PreferredCommunicationList.FirstOrDefault(x => x.ToString() == CompanyPaymentTerms.Entity.PreferredCommunication);
            }
            // Same rule as CompanyPaymentTerms_PropertyChanged, applied once to the freshly loaded
            // terms.
            _isHoldDetailsEnabled = HasPermission && CompanyPaymentTerms != null && CompanyPaymentTerms.IsCompanyOnHold;
            RaisePropertyChanged(() => IsHoldDetailsEnabled);
            // The discount collection is recreated for the company; its own Refresh runs after the
            // payable groups have loaded.
            this.DiscountCollection = new CommonEarlyPaymentDiscountCollectionViewModel(this.NavigationContext, this.CompanyId, null);
            await this.GetAccountPayableGroupsForCompany();
            this.DiscountCollection.Refresh();
            // Commands are re-read last, once all the collections they depend on are in place.
            this._isInitialLoad = true;
            RaiseCommandChanges();
        }



        /// <summary>
        /// Initialise the parameters for this screen.
        /// </summary>
        public override void Initialise()
        {
            // Reads the HFM edit key and creates the payable-group collection that
            // GetAccountPayableGroupsForCompany and the add and delete CanExecute checks rely on.
            this.IsAddEditDefaultHfmApplicable = VMService.ModuleService.GetSecurityKey(null, "AF747DFF-6AC5-4F14-A3F1-7993E6C0B59C").Permission;
            this.AccountPayableGroupsList = new AccountPayableGroupDetailsCollectionViewModel(this.NavigationContext);
            // Falls back to "USD" when global settings are missing or their group currency is
            // blank.
            this.GroupCurrency = VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency) ? VMService.ModuleService.GlobalSettings.GroupCurrency : "USD";
        }

        protected override void OnSelected()
        {
            // Re-applies the URL for the last accepted parameter each time the tab is selected,
            // once Refresh has stored one.
            if (this._currentParameter != null && this._currentParameter.Entity != null)
            {
                CallSetURL(this._currentParameter);
            }
            base.OnSelected();
        }
        /// <summary>
        /// Calls API,Mapper method  and assigns AccountPayableGroupsList
        /// </summary>
        private async Task GetAccountPayableGroupsForCompany()
        {
            // Existing rows are cleaned up and removed first, so the list holds only the latest
            // results.
            if (this.AccountPayableGroupsList != null)
            {
                this.AccountPayableGroupsList.ForEach(x =>
                {
                    x.Cleanup();
                    x = null;
                });
                this.AccountPayableGroupsList.Clear();
            }

            var data = new List<AccountPayableGroupDetails>();
            this.AddIsBusy();
            try
            {
                // Reads by _companyId; a cancellation leaves data as the empty list.
                data = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyAccountPayableGroups(this._companyId);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            // A null or empty result leaves the list empty, which enables Add and disables Delete.
            if (data != null && data.Any())
            {
                AccountPayableGroupsList.AddRange(data.Select(x => new AccountPayableGroupDetailsViewModel(x, this.NavigationContext)));
            }

            // Only the two payable-group commands depend on the list count, so only they are
            // re-read.
            if (DeleteAccountPayableGroupCommand != null)
            {
                DeleteAccountPayableGroupCommand.RaiseCanExecuteChanged();
            }

            if (AddAccountPayableGroupCommand != null)
            {
                AddAccountPayableGroupCommand.RaiseCanExecuteChanged();
            }


        }
        private async Task GetCompanyHoldReasons(System.Threading.CancellationToken token)
        {
            // Hold reasons are fetched once per instance and skipped on later refreshes. A
            // cancelled load or a null result leaves the cache null, so the next Refresh tries
            // again.
            if (_companyHoldReasons == null)
            {
                this.AddIsBusy();
                try
                {
                    var service = VMService.DataService.PurchasingDataserviceAPI;
                    var request = new GetPurchAttributeByLookupCodeRequest();
                    // Requests only the CompanyHoldReason lookup code.
                    request.LookupCodeList = new List<PurchAttributeLookupCode> { PurchAttributeLookupCode.CompanyHoldReason };
                    this.CompanyHoldReasons = await service.GetPurchAttributeByLookupCode(request, token);

                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }
        #endregion
        #region Discount Tab Functions
        /// <summary>
        /// Method to open Manage Discounts popup
        /// </summary>
        private void OpenManageDiscountsView()
        {
            // Passes RefreshDiscountCollection as the dialog's callback so the discount list can
            // reload afterwards.
            this.VMService.ModuleNavigationService.ProcurementMaintenance.NavigateToManageDiscountsDialogView(this.NavigationContext, this.CompanyId, this.RefreshDiscountCollection);
        }
        /// <summary>
        /// Method to check if user is permitted to open popup
        /// </summary>
        /// <returns></returns>
        private bool CanManageDiscounts()
        {
            // Discounts can be managed only when this screen has no unsaved changes and is not
            // read-only.
            return this.NavigationContext != null && !this.NavigationContext.IsDirty && !_isReadOnly;
        }
        #endregion

        #region Manage Account Payable Group
        /// <summary>
        /// Open the screen to add account payable group
        /// </summary>
        private void OpenManageAccountPayableGroup()
        {
            // Passes RefreshAccountPayableGroupCollection as the dialog's callback so the group
            // list can reload afterwards.
            this.VMService.ModuleNavigationService.Common.NavigateToMapCompanyAccountPayableGroupDialogViewModel(NavigationContext, CompanyId, RefreshAccountPayableGroupCollection);
        }

        private bool CanOpenManageAccountPayableGroup()
        {
            // Relies on the collection created in Initialise. Add is offered only while no group
            // is mapped, and CanDeleteManageAccountPayableGroup is the opposite, so exactly one of
            // the two is enabled.
            return !AccountPayableGroupsList.Any();
        }
        #endregion
        #region Supplier Invoice
        private void OpenSupplierInvoice()
        {
            // The add dialog receives no item; OpenEditSupplierInvoice passes the selected one
            // instead. Both pass RefreshSupplierInvoiceCollection as the callback.
            this.VMService.ModuleNavigationService.Common.NavigateToAddCrewAdministrationSupplierView(NavigationContext, null, CompanyId, RefreshSupplierInvoiceCollection);
        }

        private bool CanOpenEditSupplierInvoice()
        {
            // Shared by edit and delete: both need loaded terms and a selected administration
            // supplier entry.
            return CompanyPaymentTerms != null && AdministrationSupplierDetails != null && AdministrationSupplierDetails.SelectedItem != null;
        }
        private void OpenEditSupplierInvoice()
        {
            this.VMService.ModuleNavigationService.Common.NavigateToAddCrewAdministrationSupplierView(NavigationContext, AdministrationSupplierDetails.SelectedItem, CompanyId, RefreshSupplierInvoiceCollection);
        }

        /// <summary>
        /// to Delete Administration Supplier Invoice
        /// </summary>
        private void DeleteAdministrationSupplierInvoice()
        {
            // Deletion runs only after an explicit Yes. The delete task is started without being
            // awaited, and it reloads the list itself when it finishes.
            var dialogModel = new DialogParameters()
            {
                Content = "Are you sure you want to delete the selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = new Action<bool?>(value =>
                {
                    if (value != true)
                    {
                        return;
                    }
                    else
                    {
                        // Only the currently selected entry is sent, wrapped in a one-item list.
                        var deleteTask = DeleteAdministrationSupplier(new List<CrewAdministrationSupplierDetails>() { AdministrationSupplierDetails.SelectedItem });
                    }
                }),
            };

            VMService.DialogService.Confirm(dialogModel);
        }
        /// <summary>
        /// to Delete Administration Supplier
        /// </summary>
        /// <param name="administrationList"></param>
        private async Task DeleteAdministrationSupplier(List<CrewAdministrationSupplierDetails> administrationList)
        {
            // The list is reloaded whatever the result, so the screen shows the server's state
            // even after a failure or cancellation.
            bool result = false;
            this.AddIsBusy();
            try
            {
                result = await this.VMService.DataService.ShipsureMaintainerService.DeleteAdministrationSupplierInvoice(administrationList);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            if (result == true)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Company account payable group details Unmapped successfully.");
            }

            await GetCrewAdministrationList();


        }
        #endregion
        #region Delete Manage Account Payable Group
        /// <summary>
        /// Method to open Delete account payable group popup
        /// </summary>
        private void DeleteManageAccountPayableGroup()
        {
            // Unmapping runs only after an explicit Yes, through a task that is started without
            // being awaited.
            var dialogModel = new DialogParameters()
            {
                Content = "Do you want to unmapped payment Group?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = new Action<bool?>(value =>
                {
                    if (value != true)
                    {
                        return;
                    }
                    else
                    {
                        // Calls the save with a null list of groups to keep; on success the user
                        // is told the groups were unmapped.
                        var deleteTask = DeleteManageAccount(null);
                    }
                }),
            };

            VMService.DialogService.Confirm(dialogModel);
        }
        /// <summary>
        /// Calls the api to save the account payable groups mapped to the company.
        /// </summary>
        /// <param name="payscalesListForSave">List of account payable groups to keep mapped.</param>
        private async Task DeleteManageAccount(List<AccountPayableGroupDetails> payscalesListForSave)
        {
            // Saves the company's payable-group mapping with the given list and reports success.
            // The groups are then reloaded in every case, so Add and Delete re-evaluate.
            bool result = false;
            this.AddIsBusy();
            try
            {
                result = await this.VMService.DataService.ShipsureMaintainerService
                    .SaveCompanyAccountPayableGroup(new SaveCompanyAccountPayableRequest()
                    {
                        CompanyId = CompanyId,
                        AccountPayableGroupDetailsList = payscalesListForSave
                    });
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }
            if (result == true)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, "Company account payable group details Unmapped successfully.");
            }
            await GetAccountPayableGroupsForCompany();
        }
        /// <summary>
        /// Checks whether user can open
        /// </summary>
        /// <returns></returns>
        private bool CanDeleteManageAccountPayableGroup()
        {
            // Delete is offered only while at least one group is mapped.
            return AccountPayableGroupsList.Any();
        }
        #endregion
        #region Refresh 
        /// <summary>
        /// Method to refresh Discounts collection
        /// </summary>
        private void RefreshDiscountCollection()
        {
            // Does nothing until a discount collection has been created by Refresh.
            if (this.DiscountCollection != null)
            {
                this.DiscountCollection.Refresh();
            }
        }

        /// <summary>
        /// Method to refresh AccountPayableGroup collection
        /// </summary>
        private async void RefreshAccountPayableGroupCollection()
        {
            // Reloads the groups when the mapping dialog calls back; this also re-reads the add
            // and delete commands.
            await GetAccountPayableGroupsForCompany();
        }
        /// <summary>
        /// Method to refresh Company SupplierInvoice collection
        /// </summary>
        private async void RefreshSupplierInvoiceCollection()
        {
            await GetCrewAdministrationList();
        }

        private async Task GetCrewAdministrationList()
        {
            // Starts from an empty list and clears the current collection, so edit and delete see
            // no selection while loading. Any exception is swallowed and leaves the empty list,
            // which still produces an empty collection; only a null result from the service leaves
            // AdministrationSupplierDetails null.
            List<CrewAdministrationSupplierDetails> supplierDetails = new List<CrewAdministrationSupplierDetails>();
            AdministrationSupplierDetails = null;
            try
            {
                supplierDetails = await this.VMService.DataService.ShipsureMaintainerService.GetCrewAdministrationListByCompanyId(this.CompanyId);
            }
            catch
            { }
            if (supplierDetails != null)
            {
                AdministrationSupplierDetails = new SpecialisedObservableCollection<CrewAdministrationSupplierDetails>(supplierDetails);
                // Selection changes re-evaluate the edit and delete commands through
                // OnAdministrationSupplierSelectedItemChanged.
                AdministrationSupplierDetails.OnSelectedItemChanged += OnAdministrationSupplierSelectedItemChanged;
            }
        }
        #endregion

        /// <summary>
        /// To open vessel details
        /// </summary>
        /// <param name="vesselID"></param>
        private void ShowVesselDetails(string vesselID)
        {
            // Blank or null ids are ignored.
            if (!string.IsNullOrWhiteSpace(vesselID))
            {
                this.VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselID);
            }
        }

        #region Commands

        /// <summary>
        /// Commands are created lazily by their getters and cached in these fields; Cleanup nulls
        /// them so a later access builds new ones.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _manageDiscountsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _deleteAccountPayableGroupCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _addAccountPayableGroupCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _cancelCommand;
        /// <summary>
        /// Gets the command to save.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }
        /// <summary>
        /// Gets the command to Cancel.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand CancelCommand
        {
            get
            {
                return this._cancelCommand ?? (this._cancelCommand = new RelayCommand(this.Cancel, this.CanCancel));
            }
        }
        public RelayCommand ManageDiscountsCommand
        {
            get
            {
                return this._manageDiscountsCommand
                    ?? (this._manageDiscountsCommand = new RelayCommand(
                        this.OpenManageDiscountsView,
                        this.CanManageDiscounts));
            }
        }
        public RelayCommand AddAccountPayableGroupCommand
        {
            get
            {
                return this._addAccountPayableGroupCommand
                    ?? (this._addAccountPayableGroupCommand = new RelayCommand(
                        this.OpenManageAccountPayableGroup,
                        this.CanOpenManageAccountPayableGroup));
            }
        }
        private RelayCommand _addSupplierInvoiceGroupCommand;
        public RelayCommand AddSupplierInvoiceGroupCommand
        {
            get
            {
                // Created without a CanExecute, so adding a supplier invoice entry is always
                // enabled.
                return this._addSupplierInvoiceGroupCommand
                    ?? (this._addSupplierInvoiceGroupCommand = new RelayCommand(
                        this.OpenSupplierInvoice));
            }
        }
        private RelayCommand _editSupplierInvoiceGroupCommand;
        public RelayCommand EditSupplierInvoiceGroupCommand
        {
            get
            {
                return this._editSupplierInvoiceGroupCommand
                    ?? (this._editSupplierInvoiceGroupCommand = new RelayCommand(
                        this.OpenEditSupplierInvoice,
                        this.CanOpenEditSupplierInvoice));
            }
        }
        private RelayCommand _deleteSupplierInvoiceGroupCommand;
        public RelayCommand DeleteSupplierInvoiceGroupCommand
        {
            get
            {
                // Delete shares the edit check, so both need a selected entry.
                return this._deleteSupplierInvoiceGroupCommand
                    ?? (this._deleteSupplierInvoiceGroupCommand = new RelayCommand(
                        this.DeleteAdministrationSupplierInvoice,
                        this.CanOpenEditSupplierInvoice));
            }
        }
        public RelayCommand DeleteAccountPayableGroupCommand
        {
            get
            {
                return this._deleteAccountPayableGroupCommand
                    ?? (this._deleteAccountPayableGroupCommand = new RelayCommand(
                        this.DeleteManageAccountPayableGroup,
                        this.CanDeleteManageAccountPayableGroup));
            }
        }

        private RelayCommand<string> _showVesselDetailsCommand;
        public RelayCommand<string> ShowVesselDetailsCommand
        {
            get
            {
                // Bound with the vessel id as its parameter.
                return this._showVesselDetailsCommand
                    ?? (this._showVesselDetailsCommand = new RelayCommand<string>(
                        this.ShowVesselDetails));
            }
        }

        #endregion

        #region Cleanup Method

        /// <summary>
        /// Clean up the properties.
        /// </summary>
        public override void Cleanup()
        {
            // Releases child view models, lookups and lists, and drops cached commands, before
            // calling base.Cleanup last.
            _manageDiscountsCommand = null;
            this._deleteAccountPayableGroupCommand = null;
            this._addAccountPayableGroupCommand = null;
            if (this._discountCollection != null)
            {
                this._discountCollection.Cleanup();
                this._discountCollection = null;
            }

            if (this.CountryList != null)
            {
                this.CountryList.Clear();
                this.CountryList = null;
            }
            if (this._companyHoldReasons != null)
            {
                this._companyHoldReasons.Clear();
                this._companyHoldReasons = null;
            }

            if (this.PreferredCommunicationList != null)
            {
                this.PreferredCommunicationList.Clear();
                this.PreferredCommunicationList = null;
            }

            if (this.CompanyPaymentTerms != null)
            {
                // The handler is detached before cleanup so the child no longer calls back into
                // this instance.
                this.CompanyPaymentTerms.PropertyChanged -= CompanyPaymentTerms_PropertyChanged;
                this.CompanyPaymentTerms.Cleanup();
                this.CompanyPaymentTerms = null;
            }
            if (this._accountPayableGroupsList != null)
            {
                this._accountPayableGroupsList.Cleanup();
                this._accountPayableGroupsList = null;
            }
            // Going through the property also clears both required flags via
            // OnSelectedPreferredCommunicationChanged.
            this.SelectedPreferredCommunication = null;
            this._saveCommand = null;
            this._cancelCommand = null;
            this._showVesselDetailsCommand = null;

            if (this._locationLookup != null)
            {
                this._locationLookup.Cleanup();
                this._locationLookup = null;
            }
            if (this._hfmC1Lookup != null)
            {
                this._hfmC1Lookup.Cleanup();
                this._hfmC1Lookup = null;
            }

            if (this._hfmC3Lookup != null)
            {
                this._hfmC3Lookup.Cleanup();
                this._hfmC3Lookup = null;
            }
            if (SupplierInvoicingMethodList != null)
            {
                SupplierInvoicingMethodList.Clear();
                SupplierInvoicingMethodList = null;
            }

            if (AdministrationSupplierDetails != null)
            {
                AdministrationSupplierDetails.Cleanup();
                AdministrationSupplierDetails = null;
            }
            _addSupplierInvoiceGroupCommand = null;
            _editSupplierInvoiceGroupCommand = null;
            _deleteSupplierInvoiceGroupCommand = null;
            SelectedSupplierInvoice = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Refresh reads this to decide IsEnableLookup.
        /// </summary>
        public bool IsAddEditDefaultHfmApplicable
        {
            get { return _isAddEditDefaultHfmApplicable; }
            set
            {
                _isAddEditDefaultHfmApplicable = value;
                RaisePropertyChanged(() => IsAddEditDefaultHfmApplicable);
            }
        }

        public bool IsEnableLookup
        {
            get { return _isEnableLookup; }
            set
            {
                _isEnableLookup = value;
                RaisePropertyChanged(() => IsEnableLookup);
            }
        }

        public AuxiliaryListLookupControlViewModel HfmC1Lookup
        {
            get { return _hfmC1Lookup; }
            set
            {
                _hfmC1Lookup = value;
                RaisePropertyChanged(() => HfmC1Lookup);
            }
        }

        public AuxiliaryListLookupControlViewModel HfmC3Lookup
        {
            get { return _hfmC3Lookup; }
            set
            {
                _hfmC3Lookup = value;
                RaisePropertyChanged(() => HfmC3Lookup);
            }
        }

        public CommonEarlyPaymentDiscountCollectionViewModel DiscountCollection
        {
            get { return _discountCollection; }
            set
            {
                _discountCollection = value;
                RaisePropertyChanged(() => DiscountCollection);
            }
        }

        public AccountPayableGroupDetailsCollectionViewModel AccountPayableGroupsList
        {
            get { return _accountPayableGroupsList; }
            set
            {
                _accountPayableGroupsList = value;
                RaisePropertyChanged(() => AccountPayableGroupsList);
            }
        }

        public List<EvraTo.Contracts.Custom.Purchasing.PurchasingAttributeLookupCodeDetail> CompanyHoldReasons
        {
            get { return _companyHoldReasons; }
            set
            {
                _companyHoldReasons = value;
                RaisePropertyChanged(() => CompanyHoldReasons);
            }
        }

        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public List<Lookup> CountryList
        {
            get { return _countryList; }
            set
            {
                _countryList = value;
                RaisePropertyChanged(() => CountryList);
            }
        }

        public List<Enumeration.PreferredCommunication> PreferredCommunicationList
        {
            get { return _preferredCommunicationList; }
            set
            {
                _preferredCommunicationList = value;
                RaisePropertyChanged(() => PreferredCommunicationList);
            }
        }

        public Enumeration.PreferredCommunication? SelectedPreferredCommunication
        {
            get { return _selectedPreferredCommunication; }
            // The setter also recomputes IsEmailRequired and IsFaxRequired, so assigning null
            // clears both.
            set
            {
                _selectedPreferredCommunication = value;
                RaisePropertyChanged(() => SelectedPreferredCommunication);
                OnSelectedPreferredCommunicationChanged();
            }
        }

        public bool IsEmailRequired
        {
            get { return _isEmailRequired; }
            set
            {
                _isEmailRequired = value;
                RaisePropertyChanged(() => IsEmailRequired);
            }
        }

        public bool IsFaxRequired
        {
            get { return _isFaxRequired; }
            set
            {
                _isFaxRequired = value;
                RaisePropertyChanged(() => IsFaxRequired);
            }
        }

        public LocationLookupControlViewModel LocationLookup
        {
            get { return _locationLookup; }
            set
            {
                _locationLookup = value;
                RaisePropertyChanged(() => LocationLookup);
            }
        }

        public bool HasPermission
        {
            get { return _hasPermission; }
            set
            {
                _hasPermission = value;
                RaisePropertyChanged(() => HasPermission);
            }
        }

        public string CmpAlternateCode
        {
            get { return _cmpAlternateCode; }
            set
            {
                _cmpAlternateCode = value;
                RaisePropertyChanged(() => CmpAlternateCode);
            }
        }

        public string CmpAuxiliaryCode
        {
            get { return _cmpAuxiliaryCode; }
            set
            {
                _cmpAuxiliaryCode = value;
                RaisePropertyChanged(() => CmpAuxiliaryCode);
            }
        }

        public string CmpCoyId
        {
            get { return _cmpCoyId; }
            set
            {
                _cmpCoyId = value;
                RaisePropertyChanged(() => CmpCoyId);
            }
        }

        public string CmpHoldingCoy
        {
            get { return _cmpHoldingCoy; }
            set
            {
                _cmpHoldingCoy = value;
                RaisePropertyChanged(() => CmpHoldingCoy);
            }
        }

        public bool IsHoldDetailsEnabled
        {
            get { return _isHoldDetailsEnabled; }
            set
            {
                _isHoldDetailsEnabled = value;
                RaisePropertyChanged(() => IsHoldDetailsEnabled);
            }
        }

        public List<VettingAttributeDetails> SupplierInvoicingMethodList
        {
            get { return _supplierInvoicingMethodList; }
            set
            {
                _supplierInvoicingMethodList = value;
                RaisePropertyChanged(() => SupplierInvoicingMethodList);
            }
        }

        public VettingAttributeDetails SelectedSupplierInvoice
        {
            get { return _selectedSupplierInvoice; }
            set
            {
                _selectedSupplierInvoice = value;
                RaisePropertyChanged(() => SelectedSupplierInvoice);
            }
        }

        public SpecialisedObservableCollection<CrewAdministrationSupplierDetails> AdministrationSupplierDetails
        {
            get { return _administrationSupplierDetails; }
            set
            {
                _administrationSupplierDetails = value;
                RaisePropertyChanged(() => AdministrationSupplierDetails);
            }
        }

        /// <summary>
        /// Set once in Initialise.
        /// </summary>
        public string GroupCurrency
        {
            get { return _groupCurrency; }
            set
            {
                _groupCurrency = value;
                RaisePropertyChanged(() => GroupCurrency);
            }
        }

        /// <summary>
        /// Refresh assigns this and then subscribes CompanyPaymentTerms_PropertyChanged; Save and
        /// Cleanup clean up the old instance before setting it to null.
        /// </summary>
        public CompanyPaymentTermsViewModel CompanyPaymentTerms
        {
            get { return _companyPaymentTerms; }
            set
            {
                _companyPaymentTerms = value;
                RaisePropertyChanged(() => CompanyPaymentTerms);
            }
        }

        /// <summary>
        /// Edit and delete of a supplier invoice group follow the selected administration supplier.
        /// </summary>
        private void OnAdministrationSupplierSelectedItemChanged(CrewAdministrationSupplierDetails selectedItem)
        {
            // Only the edit and delete commands depend on the selection. Their fields are read, so
            // commands not yet requested are left alone.
            if (_editSupplierInvoiceGroupCommand != null)
            {
                _editSupplierInvoiceGroupCommand.RaiseCanExecuteChanged();
            }
            if (_deleteSupplierInvoiceGroupCommand != null)
            {
                _deleteSupplierInvoiceGroupCommand.RaiseCanExecuteChanged();
            }
        }
    }
}
