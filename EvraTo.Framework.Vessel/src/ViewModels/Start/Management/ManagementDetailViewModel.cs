/*
 * Backs a management details tab for a vessel management record. It holds the record's view model,
 * the list of management types, country and currency lookups, and three child view models that
 * describe a company to generate alongside the record. The constructor reads the contract setup to
 * build the management types and the child view models, then subscribes to their changes and
 * starts loading both lookups in the background. Any property change on the record or a child
 * calls the owner's callback. IsGenerateCompany makes the company section either editable with
 * validation or cleared without it, and changing the management type can turn it off.
 * GetVessacCompEntity yields a company entity only while generation is on, and Cleanup detaches
 * handlers and releases every reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using VesselManagementDetail = EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class ManagementDetailViewModel : Common.Module.Patterns.Tabs.TabItemViewModel<VesselManagementAddEditViewModel>
    {
        #region Private Members & Properties

        /// <summary>
        /// Callback from the owner, run by RaiseExternalChanges whenever the record or a child view
        /// model raises PropertyChanged or the generate flag changes. Cleanup sets it to null,
        /// after which changes reach no one.
        /// </summary>
        private Action _raise;

        private VesselManagementAddEditViewModel _vesselManagementDetail;
        public VesselManagementAddEditViewModel VesselManagementDetail
        {
            get => _vesselManagementDetail;
            set => Set(() => VesselManagementDetail, ref _vesselManagementDetail, value);
        }

        private VessaccompDetailsViewModel _companyDetails;
        public VessaccompDetailsViewModel CompanyDetails
        {
            get => _companyDetails;
            set => Set(() => CompanyDetails, ref _companyDetails, value);
        }

        private CompanyDetailsViewModel _companyEntityDetails;
        public CompanyDetailsViewModel CompanyEntityDetails
        {
            get => _companyEntityDetails;
            set => Set(() => CompanyEntityDetails, ref _companyEntityDetails, value);
        }

        private CmpcurrDetailsViewModel _currencyDetails;
        public CmpcurrDetailsViewModel CurrencyDetails
        {
            get => _currencyDetails;
            set => Set(() => CurrencyDetails, ref _currencyDetails, value);
        }

        /// <summary>
        /// Management types from the contract setup. It stays null when no setup was passed to the
        /// constructor.
        /// </summary>
        private SpecialisedObservableCollection<VesselManagementOfficeTypeEntityDetails> _managementType;
        public SpecialisedObservableCollection<VesselManagementOfficeTypeEntityDetails> ManagementType
        {
            get => _managementType;
            set => Set(() => ManagementType, ref _managementType, value);
        }

        private VesselManagementDetailResponseViewModel _managementCopyOwnerDetail;
        public VesselManagementDetailResponseViewModel ManagementCopyOwnerDetail
        {
            get => _managementCopyOwnerDetail;
            set => Set(() => ManagementCopyOwnerDetail, ref _managementCopyOwnerDetail, value);
        }

        private List<Lookup> _countries;
        public List<Lookup> Countries
        {
            get => _countries;
            set => Set(() => Countries, ref _countries, value);
        }

        private List<Lookup> _currencies;
        public List<Lookup> Currencies
        {
            get => _currencies;
            set => Set(() => Currencies, ref _currencies, value);
        }

        private Lookup _selectedCountry;
        public Lookup SelectedCountry
        {
            get => _selectedCountry;
            set => Set(() => SelectedCountry, ref _selectedCountry, value);
        }

        private Lookup _selectedCurrency;
        public Lookup SelectedCurrency
        {
            get => _selectedCurrency;
            set => Set(() => SelectedCurrency, ref _selectedCurrency, value);
        }

        /// <summary>
        /// Raising the change through Set runs OnIsGenerateCompanyChanged only when the value
        /// really differs. ExtractVesselManagementContractSetup writes the backing field directly
        /// so that the side effects do not run during construction.
        /// </summary>
        private bool _isGenerateCompany;
        public bool IsGenerateCompany
        {
            get => _isGenerateCompany;
            set
            {
                if (Set(() => IsGenerateCompany, ref _isGenerateCompany, value))
                {
                    OnIsGenerateCompanyChanged();
                }
            }
        }


        private bool _canEditCompanyDetails;
        public bool CanEditCompanyDetails
        {
            get => _canEditCompanyDetails;
            set => Set(() => CanEditCompanyDetails, ref _canEditCompanyDetails, value);
        }

        /// <summary>
        /// Whether the user may toggle IsGenerateCompany. RaiseVmoIdChanged sets it from the
        /// selected management type, and so does the setup code for a record without a management
        /// company when the type list is read-only.
        /// </summary>
        private bool _canChangeGenerateCompany;
        public bool CanChangeGenerateCompany
        {
            get => _canChangeGenerateCompany;
            set => Set(() => CanChangeGenerateCompany, ref _canChangeGenerateCompany, value);
        }

        /// <summary>
        /// Taken from the constructor's isInAddMode argument, so the management type can only be
        /// chosen while adding.
        /// </summary>
        private bool _isManagementTypeEnabled;
        public bool IsManagementTypeEnabled
        {
            get => _isManagementTypeEnabled;
            set => Set(() => IsManagementTypeEnabled, ref _isManagementTypeEnabled, value);
        }

        private bool _canEditAuxCode;
        public bool CanEditAuxCode
        {
            get => _canEditAuxCode;
            set => Set(() => CanEditAuxCode, ref _canEditAuxCode, value);
        }

        private VesselManagementOfficeTypeEntityDetails _selectedManagementType;
        public VesselManagementOfficeTypeEntityDetails SelectedManagementType
        {
            get => _selectedManagementType;
            set => Set(() => SelectedManagementType, ref _selectedManagementType, value);
        }

        private RelayCommand _copyOwnerDetailCommand;
        /// <summary>
        /// Created on first read. It can run only while CanCopy finds at least one owner to copy.
        /// </summary>
        public RelayCommand CopyOwnerDetailCommand => _copyOwnerDetailCommand ?? (_copyOwnerDetailCommand = new RelayCommand(GetPreviousOwnerDetails, CanCopy));

        #endregion

        #region Constructor
        /// <summary>
        /// The order matters: the setup extraction creates the three child view models before
        /// RegisterPropertyChangedEvents subscribes to them. The lookup load is started and
        /// discarded, so the constructor returns before the countries and currencies arrive.
        /// </summary>
        public ManagementDetailViewModel(INavigationContext context, VesselManagementAddEditViewModel managementDetails, VesselManagementContractDetailsResponseViewModel vesselManagementContractSetup, VesselManagementDetailResponseViewModel copyOwnerDetail, Action raiseCommandChange, bool isInAddMode) : base(context, "MANAGEMENT DETAILS", true, true)
        {
            _raise = raiseCommandChange;
            VesselManagementDetail = managementDetails;
            ManagementCopyOwnerDetail = copyOwnerDetail;
            IsManagementTypeEnabled = isInAddMode;

            ExtractVesselManagementContractSetup(vesselManagementContractSetup);
            RegisterPropertyChangedEvents();
            _ = GetCompanyDetailsDropDowns();
        }


        /// <summary>
        /// Design-time constructor. It fills sample data only when IsInDesignMode is true.
        /// Otherwise every child view model stays null.
        /// </summary>
        public ManagementDetailViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "MANAGEMENT DETAILS", false)
        {
            if (IsInDesignMode)
            {
                ManagementType = new SpecialisedObservableCollection<VesselManagementOfficeTypeEntityDetails>();
                ManagementType.Add(new VesselManagementOfficeTypeEntityDetails { VmoId = "GLAS000001", VmoDesc = "Full Management" });

                VesselManagementDetail = new VesselManagementAddEditViewModel(new VesselManagementDetail
                {
                    WelnerenId = "vmdid",
                    WelnerenManageStart = DateTime.Now,
                    WelnerenManageEnd = DateTime.Now,
                    WelnerenPurchEnd = DateTime.Now,
                    WelnerenPurchStart = DateTime.Now,
                    VesselManagementOfficeType = new Common.Model.Marine.VesselDetails.VesselManagementOfficeTypeDetails { VmoDesc = "Full Management" },
                    VmoId = "GLAS000001",
                    WelnerenVesselName = "Sample Vessel",
                    WelnerenManEstdateStart = DateTime.Now.AddYears(1),
                    WelnerenManEstdateEnd = DateTime.Now
                },
                NavigationContext);

                VesselManagementDetail.BeneficiaryOwnerLookup = new CompanyLookupControlViewModel(NavigationContext,new CompanyLookupParameters() { SelectedItem = new CompanySearchResponse { CompanyName = "Northwind Bulk Carriers" }, CompanyTypes = new List<DataServices.Shared.Enumerations.Common.CompanyTypeEnum> { DataServices.Shared.Enumerations.Common.CompanyTypeEnum.BeneficiaryOwner } }, null, false);
                VesselManagementDetail.OwnerLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters() { SelectedItem = new CompanySearchResponse { CompanyName = "Harbor Line Owners Ltd" }, CompanyTypes = new List<DataServices.Shared.Enumerations.Common.CompanyTypeEnum> { DataServices.Shared.Enumerations.Common.CompanyTypeEnum.Owner } }, null, false);
                
                VesselManagementDetail.RegisteredOwnerLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters() { SelectedItem = new CompanySearchResponse { CompanyName = "SAMPLE REGISTERED OWNER INC." }, CompanyTypes = new List<DataServices.Shared.Enumerations.Common.CompanyTypeEnum> { DataServices.Shared.Enumerations.Common.CompanyTypeEnum.RegisteredOwner } }, null, false);
                ManagementCopyOwnerDetail = new VesselManagementDetailResponseViewModel(new Common.Model.Marine.VesselDetails.VesselManagementDetail() { VesselOwner = new EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails(), VesselBeneficiaryOwner = new EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails(), VesselRegisteredOwner = new EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails() }, NavigationContext);
                ManagementCopyOwnerDetail.VesselOwner.CmpName = "Harbor Line Owners Ltd";
                ManagementCopyOwnerDetail.VesselBeneficiaryOwner.CmpName = "Northwind Bulk Carriers";
                ManagementCopyOwnerDetail.VesselRegisteredOwner.CmpName = "SAMPLE REGISTERED OWNER INC.";
            }
        }

        #endregion

        #region Override Methods
        /// <summary>
        /// Every child is validated, because each child call sits on the left of &amp;&amp; and is
        /// never skipped. All three can therefore show their errors at once. For example, if
        /// CompanyDetails fails and the other two pass, isValid is false after the first step and
        /// stays false; base.Validate still decides the final result.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            isValid = CompanyDetails.Validate();
            isValid = CompanyEntityDetails.Validate() && isValid;
            isValid = CurrencyDetails.Validate() && isValid;

            return base.Validate() && isValid;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Turning generation on makes the company fields and aux code editable and attaches
        /// validation rules. Turning it off first clears the entered values and then removes the
        /// rules, so hidden empty fields cannot fail Validate. The form is marked dirty either way.
        /// </summary>
        private void OnIsGenerateCompanyChanged()
        {
            AddIsDirty();
            CanEditCompanyDetails = _isGenerateCompany;
            CanEditAuxCode = _isGenerateCompany;
            if (!_isGenerateCompany)
            {
                ClearCompanyDetails();
                CompanyEntityDetails.RemoveValidations();
                CompanyDetails.RemoveValidations();
                CurrencyDetails.RemoveValidations();
            }
            else
            {
                CompanyEntityDetails.CreateValidations();
                CompanyDetails.CreateValidations();
                CurrencyDetails.CreateValidations();
            }

            CompanyDetails.CanUserUpdateDetails = _isGenerateCompany;
            CompanyEntityDetails.CanUserUpdateDetails = _isGenerateCompany;
            CurrencyDetails.CanUserUpdateDetails = _isGenerateCompany;

            RaiseExternalChanges();
        }

        /// <summary>
        /// Set as the record's VmoIdChanged callback. A management type that does not allow
        /// generating a company, or no type at all, locks the toggle and forces generation off.
        /// Through the setter, that clears the company data if it was on.
        /// </summary>
        private void RaiseVmoIdChanged()
        {
            if (SelectedManagementType != null && SelectedManagementType.VmoApplicableForGeneratingCompany)
            {
                CanChangeGenerateCompany = true;
            }
            else
            {
                CanChangeGenerateCompany = false;
                IsGenerateCompany = false;
            }
        }

        /// <summary>
        /// Empties the address lines, codes, company name, country and currency. Both selected
        /// lookups are set to null so the combo boxes show no selection.
        /// </summary>
        private void ClearCompanyDetails()
        {
            CompanyDetails.InvAddr1 = string.Empty;
            CompanyDetails.InvAddr2 = string.Empty;
            CompanyDetails.InvAddr3 = string.Empty;
            CompanyDetails.InvAddr4 = string.Empty;
            CompanyDetails.VccVcode = string.Empty;
            CompanyDetails.VccShortCode = string.Empty;
            CompanyEntityDetails.CmpName = string.Empty;
            CompanyEntityDetails.CntId = string.Empty;
            CurrencyDetails.CurId = string.Empty;
            SelectedCountry = null;
            SelectedCurrency = null;
        }

        /// <summary>
        /// Called from outside when saving. While generation is on, the company's short code and
        /// code are first copied onto the record as its aux and alternative codes. When it is off,
        /// null is returned and no company entity is built.
        /// </summary>
        public VessaccompDetails GetVessacCompEntity()
        {
            if (IsGenerateCompany)
            {
                VesselManagementDetail.WelnerenAuxcode = CompanyDetails.VccShortCode;
                VesselManagementDetail.WelnerenAlternativeCode = CompanyDetails.VccVcode;

                return SaveDataInCompanyDetails();
            }
            return null;
        }

        /// <summary>
        /// Links the company entity into the details and creates an empty company if none was
        /// linked. It copies the codes onto the company, appends the selected currency entity to
        /// the company's currency list, and stamps the vessel id, vessel name and management start
        /// date from the record before returning the details entity.
        /// </summary>
        private VessaccompDetails SaveDataInCompanyDetails()
        {
            if (CompanyEntityDetails != null)
                CompanyDetails.Company = CompanyEntityDetails.Entity;

            if (CompanyDetails != null && CompanyDetails.Company == null)
                CompanyDetails.Company = new EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails();

            CompanyDetails.Company.CmpAuxiliaryCode = CompanyDetails.VccShortCode;
            CompanyDetails.Company.CmpAlternateCode = CompanyDetails.VccVcode;

            if (CurrencyDetails != null && CurrencyDetails.Entity != null)
                CompanyDetails.Company.Cmpcurrs.Add(CurrencyDetails.Entity);

            CompanyDetails.VesId = VesselManagementDetail.VesId;
            CompanyDetails.VccVesName = VesselManagementDetail.WelnerenVesselName;
            CompanyDetails.VccMgmtStart = VesselManagementDetail.WelnerenManageStart;

            return CompanyDetails.Entity;
        }

        /// <summary>
        /// One shared handler covers all four sources, so a change anywhere simply tells the owner
        /// to refresh. The VmoIdChanged delegate is assigned rather than added, which replaces any
        /// earlier callback on the record.
        /// </summary>
        private void RegisterPropertyChangedEvents()
        {
            CompanyDetails.PropertyChanged += VesselManagementDetail_PropertyChanged;
            CompanyEntityDetails.PropertyChanged += VesselManagementDetail_PropertyChanged;
            CurrencyDetails.PropertyChanged += VesselManagementDetail_PropertyChanged;
            VesselManagementDetail.PropertyChanged += VesselManagementDetail_PropertyChanged;
            VesselManagementDetail.VmoIdChanged = RaiseVmoIdChanged;
        }

        /// <summary>
        /// With no setup, nothing is built here and every child view model stays null. The selected
        /// management type is matched by VmoId against the record, so a record whose VmoId is not
        /// in the list ends up with no selection.
        /// </summary>
        private void ExtractVesselManagementContractSetup(VesselManagementContractDetailsResponseViewModel vesselManagementContractSetup)
        {
            if (vesselManagementContractSetup != null)
            {
                ManagementType = new SpecialisedObservableCollection<VesselManagementOfficeTypeEntityDetails>(NavigationContext, vesselManagementContractSetup.Entity.ManagementTypes.ToList());

                if (VesselManagementDetail != null && ManagementType != null && ManagementType.Any())
                    SelectedManagementType = ManagementType.FirstOrDefault(management => management.VmoId == VesselManagementDetail.VmoId);

                if (vesselManagementContractSetup.Entity.ManagementCompany != null)
                {
                    // CompanyDetails is created here before it is read below. The setup's management
                    // company carries no company fields, so the company view-model starts empty.
                    CompanyDetails = new VessaccompDetailsViewModel(NavigationContext);
                    // The company view model wraps the company held inside the new details entity,
                    // so edits to it land in the same object that SaveDataInCompanyDetails later
                    // links.
                    CompanyEntityDetails = new CompanyDetailsViewModel(CompanyDetails.Entity.Company, NavigationContext);

                    // The first currency of the company seeds the currency view model. Otherwise
                    // it starts empty.
                    if (CompanyEntityDetails != null && CompanyEntityDetails.Entity != null && CompanyEntityDetails.Entity.Cmpcurrs.Any())
                        CurrencyDetails = new CmpcurrDetailsViewModel(CompanyEntityDetails.Entity.Cmpcurrs.ToList().FirstOrDefault(), NavigationContext);
                    else
                        CurrencyDetails = new CmpcurrDetailsViewModel(NavigationContext);

                    // The backing field is written so that OnIsGenerateCompanyChanged does not
                    // run. The form is not marked dirty, and the aux code stays read-only
                    // (CanEditAuxCode false) instead of becoming editable. The change is then
                    // raised by hand so the bindings still show it.
                    _isGenerateCompany = true;
                    CanEditCompanyDetails = true;
                    CanEditAuxCode = false;

                    RaisePropertyChanged(() => IsGenerateCompany);
                }
                else
                {
                    CompanyDetails = new VessaccompDetailsViewModel(NavigationContext);
                    CompanyEntityDetails = new CompanyDetailsViewModel(NavigationContext);
                    CurrencyDetails = new CmpcurrDetailsViewModel(NavigationContext);

                    // Check whether Company can be created for this Management Type.
                    if (!IsManagementTypeEnabled)
                        CanChangeGenerateCompany = SelectedManagementType != null && SelectedManagementType.VmoApplicableForGeneratingCompany;
                }
            }
        }

        /// <summary>
        /// Cancels any load still running before starting a new one under a fresh token. Both
        /// lookups load in parallel. The busy marker added here is always removed in finally, even
        /// on cancellation or failure.
        /// </summary>
        private async Task GetCompanyDetailsDropDowns()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                await Task.WhenAll(
                    GetCurrenciesDropdown(token),
                    GetCountriesDropdown(token)
                );
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Fetched only while the backing field is null, so a second call keeps the cached list. A
        /// cancellation leaves the field null.
        /// </summary>
        private async Task GetCurrenciesDropdown(CancellationToken token)
        {
            try
            {
                if (_currencies == null)
                    Currencies = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Same caching rule as the currencies. The service is called with two empty strings and
        /// false, as shown.
        /// </summary>
        private async Task GetCountriesDropdown(CancellationToken token)
        {
            try
            {
                if (_countries == null)
                    Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Ignores which property changed or who sent it. Every change just forwards to the owner's
        /// callback.
        /// </summary>
        private void VesselManagementDetail_PropertyChanged(object sender, PropertyChangedEventArgs EventArgs)
        {
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            _raise?.Invoke();
        }

        /// <summary>
        /// Fills each of the three owner lookups from the matching owner in the copied detail,
        /// skipping owners that are null. Each value is wrapped in a BaseScrollItem, which is the
        /// selected item type the lookups take.
        /// </summary>
        private void CopyBindLookup()
        {
            if (ManagementCopyOwnerDetail != null)
            {
                if (ManagementCopyOwnerDetail.VesselOwner != null)
                {
                    VesselManagementDetail.OwnerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(CopyCompanySearchResponse(ManagementCopyOwnerDetail.VesselOwner));
                }
                if (ManagementCopyOwnerDetail.VesselBeneficiaryOwner != null)
                {
                    VesselManagementDetail.BeneficiaryOwnerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(CopyCompanySearchResponse(ManagementCopyOwnerDetail.VesselBeneficiaryOwner));
                }
                if (ManagementCopyOwnerDetail.VesselRegisteredOwner != null)
                {
                    VesselManagementDetail.RegisteredOwnerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(CopyCompanySearchResponse(ManagementCopyOwnerDetail.VesselRegisteredOwner));
                }
            }
        }
        /// <summary>
        /// Copies only the id, name, address and country from the company into a new search
        /// response. The source must not be null, and the callers check that before calling.
        /// </summary>
        private CompanySearchResponse CopyCompanySearchResponse(EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails source)
        {
            return new CompanySearchResponse
            {
                CompanyId = source.CmpId,
                CompanyName = source.CmpName,
                Address = source.CmpAddr,
                CountryId = source.CntId
            };
        }
        /// <summary>
        /// True when a copy source exists and at least one of its three owners is set. With all
        /// three null, the command stays disabled.
        /// </summary>
        private bool CanCopy()
        {
            return ManagementCopyOwnerDetail != null && (ManagementCopyOwnerDetail.VesselOwner != null || ManagementCopyOwnerDetail.VesselBeneficiaryOwner != null || ManagementCopyOwnerDetail.VesselRegisteredOwner != null);
        }
        private void GetPreviousOwnerDetails()
        {
            if (ManagementCopyOwnerDetail != null)
            {
                CopyBindLookup();
            }
        }

        #endregion

        /// <summary>
        /// Each handler is detached before its object is cleaned up and released, so a child that
        /// outlives this tab no longer calls into it. Several fields are cleared through the
        /// backing fields, so no change notifications are raised during teardown. The base cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselManagementDetail != null)
            {
                VesselManagementDetail.PropertyChanged -= VesselManagementDetail_PropertyChanged;
                VesselManagementDetail.Cleanup();
                VesselManagementDetail = null;
            }

            if (ManagementType != null)
            {
                ManagementType.CleanupItems();
                ManagementType.Clear();
                ManagementType.Cleanup();
                ManagementType = null;
            }
            if (ManagementCopyOwnerDetail != null)
            {
                ManagementCopyOwnerDetail.Cleanup();
                ManagementCopyOwnerDetail = null;
            }
            if (_raise != null)
            {
                _raise = null;
            }
            if (_copyOwnerDetailCommand != null)
            {
                _copyOwnerDetailCommand = null;
            }

            if (_countries != null)
            {
                _countries.Clear();
                _countries = null;
            }

            if (_currencies != null)
            {
                _currencies.Clear();
                _currencies = null;
            }

            if (_selectedCountry != null)
            {
                _selectedCountry = null;
            }

            if (_selectedCurrency != null)
            {
                _selectedCurrency = null;
            }

            if (_companyDetails != null)
            {
                _companyDetails.PropertyChanged -= VesselManagementDetail_PropertyChanged;
                _companyDetails.Cleanup();
                _companyDetails = null;
            }

            if (_companyEntityDetails != null)
            {
                _companyEntityDetails.PropertyChanged -= VesselManagementDetail_PropertyChanged;
                _companyEntityDetails.Cleanup();
                _companyEntityDetails = null;
            }

            if (_currencyDetails != null)
            {
                _currencyDetails.PropertyChanged -= VesselManagementDetail_PropertyChanged;
                _currencyDetails.Cleanup();
                _currencyDetails = null;
            }

            if (_selectedManagementType != null)
            {
                _selectedManagementType = null;
            }
            base.Cleanup();
        }
    }
}
