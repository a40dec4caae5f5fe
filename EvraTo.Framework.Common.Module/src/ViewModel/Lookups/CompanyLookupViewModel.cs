/*
 * Drives a dialog for picking one company. Refresh takes a CompanyLookupParameters object, builds
 * a CompanyLookupPreviewViewModel that holds the results and the selection, and fills either the
 * vessel management types or the country list. Search text, country, company type and the
 * full-text flag are kept here and copied into that preview model, which Search then refreshes.
 * Save passes the preview's selected CompanySearchResponse to the callback taken from the
 * parameters and closes the view. The private RaisePropertyChanged overload re-evaluates CanSearch
 * and CanSave whenever their inputs change, and Cleanup detaches the selection handler and
 * releases the lists and commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class CompanyLookupViewModel : BaseNavigationViewModel
    {
        private RelayCommand _searchCommand;
        private RelayCommand _saveCommand;
        /// <summary>
        /// Set by Refresh from the parameters and called by Save with the chosen company; Cleanup
        /// sets it back to null.
        /// </summary>
        private Action<CompanySearchResponse> _onSelectedCompanyChange;
        /// <summary>
        /// Taken from the parameters; while true, Search restricts the preview to exclude the
        /// accounting company type key.
        /// </summary>
        private bool _isAccountingCompanyOf;

        public RelayCommand SearchCommand
        {
            get
            {
                // Created on first access; CanSearch is its can-execute predicate, so the button
                // state follows the filters.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private string _searchText;
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Set returns true only when the value actually changes, so the follow-up work
                // runs once per edit. A text of "  " makes CanSearchAllText false. The command is
                // only notified if it already exists, so this setter never creates it.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    CanSearchAllText = !String.IsNullOrWhiteSpace(SearchText);

                    if (_searchCommand != null)
                        _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private bool _canSelectCompanyType;
        public bool CanSelectCompanyType
        {
            get
            {
                return _canSelectCompanyType;
            }
            set
            {
                Set(() => CanSelectCompanyType, ref _canSelectCompanyType, value);
            }
        }

        private bool _isFullTextSearch;
        public bool IsFullTextSearch
        {
            get
            {
                return _isFullTextSearch;
            }
            set
            {
                Set(() => IsFullTextSearch, ref _isFullTextSearch, value);
            }
        }

        private bool _canSearchAllText;
        public bool CanSearchAllText
        {
            get
            {
                return _canSearchAllText;
            }
            set
            {
                Set(() => CanSearchAllText, ref _canSearchAllText, value);
            }
        }

        private CompanyTypeViewModel _selectedCompanyType;
        public CompanyTypeViewModel SelectedCompanyType
        {
            get
            {
                return _selectedCompanyType;
            }
            set
            {
                // Runs the follow-up only on a real change, which copies the new type into the
                // preview and toggles the management type picker.
                if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                    OnSelectedCompanyTypeChanged();
            }
        }

        private CompanyLookupPreviewViewModel _companyList;
        public CompanyLookupPreviewViewModel CompanyList
        {
            get
            {
                return _companyList;
            }
            set
            {
                // The parameterless private overload refreshes both commands, because CanSave
                // depends on the preview model.
                if (Set(() => CompanyList, ref _companyList, value))
                    RaisePropertyChanged();
            }
        }

        private List<Lookup> _countries;
        public List<Lookup> Countries
        {
            get
            {
                return _countries;
            }
            set
            {
                Set(() => Countries, ref _countries, value);
            }
        }

        private string _countryId;
        public string CountryId
        {
            get
            {
                return _countryId;
            }
            set
            {
                if (Set(() => CountryId, ref _countryId, value))
                {
                    // CountryId is one of the CanSearch conditions, so the search button state is
                    // re-evaluated here.
                    if (_searchCommand != null)
                        _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }


        private List<VesselManOffType> _vesselManagementTypes;
        public List<VesselManOffType> VesselManagementTypes
        {
            get { return _vesselManagementTypes; }
            set
            {
                Set(() => VesselManagementTypes, ref _vesselManagementTypes, value);
            }
        }

        private VesselManOffType? _selectedVesselManagementType;
        public VesselManOffType? SelectedVesselManagementType
        {
            get { return _selectedVesselManagementType; }
            set
            {
                // On a change, the new value is copied into the preview model.
                if (Set(() => SelectedVesselManagementType, ref _selectedVesselManagementType, value))
                    OnSelectedVesselTypeChanged();
            }
        }

        private bool _isAgent;
        public bool IsAgent
        {
            get { return _isAgent; }
            set
            {
                Set(() => IsAgent, ref _isAgent, value);
            }
        }

        private bool _canSelectManagemnetType;
        public bool CanSelectManagementType
        {
            get { return _canSelectManagemnetType; }
            set
            {
                Set(() => CanSelectManagementType, ref _canSelectManagemnetType, value);
            }
        }

        private bool _showVesselDetails;
        public bool ShowVesselDetails
        {
            get { return _showVesselDetails; }
            set
            {
                Set(() => ShowVesselDetails, ref _showVesselDetails, value);
            }
        }

        /// <summary>
        /// Read from the parameters in Refresh and passed to the preview constructor when
        /// FetchActiveCompServType is false.
        /// </summary>
        private bool _isClientBasedSupplier;

        /// <summary>
        /// Both title strings go to the base class. In the designer, sample data is loaded instead:
        /// the text "c" and a preview limited to the Client type.
        /// </summary>
        public CompanyLookupViewModel() : base("Company Lookup", "Company Lookup", null)
        {
            if (IsInDesignMode)
            {
                SearchText = "c";
                CompanyList = new CompanyLookupPreviewViewModel("c", new List<CompanyTypeEnum>() { CompanyTypeEnum.Client }, CompanyTypeEnum.Client, false, false, false, false, false);
                SelectedCompanyType = new CompanyTypeViewModel(CompanyTypeEnum.Client, NavigationContext.DesignContext());
                CanSelectCompanyType = false;
            }

        }

        /// <summary>
        /// A fixed two-entry list, loaded by Refresh when FetchAPValid is set.
        /// </summary>
        private List<VesselManOffType> BindVesselTypes()
        {
            var types = new List<VesselManOffType> { VesselManOffType.CrewVessel, VesselManOffType.TechVessel };
            return types;
        }

        private void OnSelectedVesselTypeChanged()
        {
            // Clearing the selection to null leaves the preview's earlier vessel management type
            // unchanged.
            if (SelectedVesselManagementType.HasValue)
            {
                CompanyList.VesselManagementType = SelectedVesselManagementType;
            }

            RaisePropertyChanged();
        }

        private bool CanSearch()
        {
            // Search is enabled when any filter is present, or whenever FetchAPValid is true. For
            // example, empty text, no type and no country with FetchAPValid false disable it.
            // IsNullOrEmpty treats "  " as text, so whitespace enables the command even though
            // CanSearchAllText is false.
            return (!string.IsNullOrEmpty(SearchText) || SelectedCompanyType != null || !string.IsNullOrEmpty(CountryId)) || FetchAPValid;
        }

        private void OnSelectedCompanyTypeChanged()
        {
            // A null selection pushes nothing to the preview and only refreshes the command
            // states.
            if (SelectedCompanyType != null)
            {
                CompanyList.SelectedCompanyType = SelectedCompanyType.Entity;
                CompanyList.SearchText = SearchText;
                CompanyList.CountryId = CountryId;

                // The management type picker is enabled only for VesselManagementOffice and is
                // disabled for every other type.
                if (SelectedCompanyType.Entity == CompanyTypeEnum.VesselManagementOffice)
                {
                    CanSelectManagementType = true;
                }
                else
                {
                    CanSelectManagementType = false;
                }
            }

            RaisePropertyChanged();
        }

        /// <summary>
        /// Copies the current filters into the preview and reloads it. ShowVesselDetails becomes
        /// true only when VesselManagementOffice is chosen without a management type. When no
        /// company type is chosen, ShowVesselDetails follows FetchAPValid.
        /// </summary>
        protected void Search()
        {
            if (CompanyList != null)
            {
                if (SelectedCompanyType != null)
                {
                    CompanyList.SelectedCompanyType = SelectedCompanyType.Entity;

                    if (SelectedCompanyType.Entity == CompanyTypeEnum.VesselManagementOffice && !SelectedVesselManagementType.HasValue)
                    {
                        ShowVesselDetails = true;
                    }
                    else
                    {
                        ShowVesselDetails = false;
                    }
                }
                else
                {
                    ShowVesselDetails = FetchAPValid;
                }

                // The exclusion list is set only in this case, and this method never resets it to
                // empty.
                if (_isAccountingCompanyOf)
                {
                    CompanyList.ExcludeCompanyTypes = new List<string> { EnumsHelper.GetKeyValue(CompanyTypeEnum.AccountingCompany) };
                }

                // The filters are assigned before Refresh so that the reload uses the values the
                // user just entered.
                CompanyList.CountryId = CountryId;
                CompanyList.SearchText = SearchText;
                CompanyList.IsFullTextSearch = IsFullTextSearch;
                CompanyList.Refresh();
            }

            RaisePropertyChanged();
        }


        /// <summary>
        /// Refreshes the can-execute state of both commands and then the base command changes. The
        /// SearchCommand getter creates the command when needed, while the save command is only
        /// notified if it already exists.
        /// </summary>
        private void RaisePropertyChanged()
        {
            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();

            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads countries from the shared API with empty filters. Countries is first set to an
        /// empty list so bindings have a list while the request runs. Cancellation is swallowed;
        /// other exceptions stay in the returned task.
        /// </summary>
        private async Task GetCountriesForDropdown(CancellationToken cancelToken)
        {
            try
            {
                if (Countries == null)
                    Countries = new List<Lookup>();

                Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, cancelToken);
            }
            catch(OperationCanceledException) { }
        }

        /// <summary>
        /// A non-null parameter is cast to CompanyLookupParameters, so any other type throws
        /// InvalidCastException. A null parameter skips straight to base.Refresh.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                CompanyLookupParameters parameters = (CompanyLookupParameters)parameter;
                _onSelectedCompanyChange = parameters.OnSelectedCompanyChange;
                FetchAPValid = parameters.FetchAPValid;
                CountryId = parameters.CountryId;
                IsAgent = parameters.IsAgent;
                _isAccountingCompanyOf = parameters.IsAccountingCompanyOf;
                _isClientBasedSupplier = parameters.ClientBasedSupplier;
                RaisePropertyChanged(() => FetchAPValid);

                // The two constructor calls differ only in that this branch also passes
                // FetchActiveCompServType.
                if (parameters.FetchActiveCompServType)
                {
                    CompanyList = new CompanyLookupPreviewViewModel(parameters.SearchText,
                                                                                    parameters.CompanyTypes,
                                                                                    parameters.CompanyType,
                                                                                    parameters.ShowCurrency,
                                                                                    parameters.ShowCredit,
                                                                                    parameters.FetchAPValid,
                                                                                    null,
                                                                                    null,
                                                                                    parameters.FetchOnlyApValid,
                                                                                    parameters.FetchOnlyActivatedAccountingCompanies,
                                                                                    parameters.IsAgent,
                                                                                    parameters.FetchActiveCompServType,
                                                                                    parameters.ClientBasedSupplier);
                }
                else
                {
                    CompanyList = new CompanyLookupPreviewViewModel(parameters.SearchText,
                                                                                    parameters.CompanyTypes,
                                                                                    parameters.CompanyType,
                                                                                    parameters.ShowCurrency,
                                                                                    parameters.ShowCredit,
                                                                                    parameters.FetchAPValid,
                                                                                    null,
                                                                                    null,
                                                                                    parameters.FetchOnlyApValid,
                                                                                    parameters.FetchOnlyActivatedAccountingCompanies,
                                                                                    parameters.IsAgent,
                                                                                    _isClientBasedSupplier);
                }

                // The handler subscribed here is removed again in Cleanup before the preview is
                // released.
                CompanyList.CountryId = CountryId;
                CompanyList.OnSelectedItemChange += OnSelectedItemChanged;
                // Setting this after the preview exists re-evaluates CanSearchAllText and the
                // search command for the incoming text.
                SearchText = parameters.SearchText;

                if (parameters.CompanyTypes != null)
                {
                    CompanyTypeList = parameters.CompanyTypes.Select(x => new CompanyTypeViewModel(x, NavigationContext)).ToList();
                    RaisePropertyChanged(() => CompanyTypeList);

                    // With several types, the requested type is preselected if one was given. If
                    // it is found and is VesselNamedForSSOPurpose, the picker is locked; otherwise
                    // it stays open, including when the type is not in the list. With no requested
                    // type, the picker is locked.
                    if (parameters.CompanyTypes.Count > 1)
                    {
                        if (parameters.CompanyType != null)
                        {
                            // CompanyType is nullable, so the ?? 0 fallback is used for the
                            // comparison; when nothing matches, FirstOrDefault gives null.
                            SelectedCompanyType = CompanyTypeList.FirstOrDefault(campanyType => campanyType.Entity == (parameters.CompanyType ?? 0));

                            if (SelectedCompanyType != null && parameters.CompanyType.Equals(CompanyTypeEnum.VesselNamedForSSOPurpose))
                            {
                                CanSelectCompanyType = false;
                            }
                            else
                            {
                                CanSelectCompanyType = true;
                            }
                        }
                        else
                        {
                            CanSelectCompanyType = false;
                        }
                    }
                    else
                    {
                        // With one or zero types, CanSelectCompanyType is decided from the
                        // selection before it is replaced. The first type, or null for an empty
                        // list, is written to the backing field, so OnSelectedCompanyTypeChanged
                        // does not run and the preview's type is not updated here; only the
                        // notification is raised.
                        CanSelectCompanyType = SelectedCompanyType == null;
                        _selectedCompanyType = CompanyTypeList.FirstOrDefault();
                        RaisePropertyChanged(() => SelectedCompanyType);
                    }
                }
                else
                {
                    CompanyTypeList = new List<CompanyTypeViewModel>();
                }

                // The FetchAPValid path shows vessel details and loads the vessel management types
                // instead of countries. The other path starts the country load without awaiting
                // it, using a token that is never cancelled.
                if (parameters.FetchAPValid)
                {
                    ShowVesselDetails = true;
                    VesselManagementTypes = BindVesselTypes();
                }
                else
                {
                    _ = GetCountriesForDropdown(new CancellationToken());
                }
            }

            base.Refresh(parameter);
        }
        /// <summary>
        /// Saving requires a preview whose selected item has a non-null Entity.
        /// </summary>
        private bool CanSave()
        {
            return CompanyList != null && CompanyList.SelectedItem != null && CompanyList.SelectedItem.Entity != null;
        }

        private void Save()
        {
            // Save checks CanSave again so that a direct Execute call with no selection does
            // nothing. Otherwise it hands the entity to the callback and closes the view.
            if (CanSave())
            {
                CompanySearchResponse data = CompanyList.SelectedItem.Entity;

                if (data != null)
                    _onSelectedCompanyChange(data);

                Close();
            }
        }

        public override void Cleanup()
        {
            // The handler is detached before the preview is cleaned up. Assigning null through the
            // setter also refreshes the command states.
            if (CompanyList != null)
            {
                CompanyList.OnSelectedItemChange -= OnSelectedItemChanged;
                CompanyList.Cleanup(); ;
                CompanyList = null;
            }

            // Setting the type to null through the setter runs OnSelectedCompanyTypeChanged, which
            // with null only refreshes the commands.
            if (SelectedCompanyType != null)
            {
                SelectedCompanyType.Cleanup();
                SelectedCompanyType = null;
            }

            if (CompanyTypeList != null)
            {
                CompanyTypeList.Clear();
                CompanyTypeList = null;
            }

            if (Countries != null)
            {
                Countries.Clear();
                Countries = null;
            }

            if (_vesselManagementTypes != null)
            {
                _vesselManagementTypes.Clear();
                _vesselManagementTypes = null;
            }


            // The commands are nulled after the lists, so the setter calls above could still
            // notify them.
            _onSelectedCompanyChange = null;
            _searchCommand = null;
            _saveCommand = null;
            base.Cleanup();
        }

        private List<CompanyTypeViewModel> _companyTypeList;

        /// <summary>
        /// Unlike most properties here, the setter raises the notification on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        public List<CompanyTypeViewModel> CompanyTypeList
        {
            get { return _companyTypeList; }
            set
            {
                _companyTypeList = value;
                RaisePropertyChanged(() => CompanyTypeList);
            }
        }

        private bool _fetchAPValid;

        /// <summary>
        /// Read by CanSearch and by Search to decide ShowVesselDetails. The setter raises its own
        /// notification on every assignment but does not re-evaluate the search command.
        /// </summary>
        public bool FetchAPValid
        {
            get { return _fetchAPValid; }
            set
            {
                _fetchAPValid = value;
                RaisePropertyChanged(() => FetchAPValid);
            }
        }

    }
}
