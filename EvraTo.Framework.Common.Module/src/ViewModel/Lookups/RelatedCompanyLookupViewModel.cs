/*
 * Drives the full company lookup screen. Refresh receives RelatedCompanyLookupParameters, builds a
 * RelatedCompanyLookupPreviewViewModel that holds and loads the result list, fills the company
 * type choices and starts loading countries. Search copies the filter properties held here (search
 * text, company type, country, company id, full-text flag) into that preview list and then
 * refreshes it. Save hands the chosen company to the OnSelectedCompanyChange callback taken from
 * the parameters and closes the screen, which is how the inline lookup control learns the
 * selection. Commands are requeried through the private parameterless RaisePropertyChanged
 * whenever their inputs change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class RelatedCompanyLookupViewModel : BaseNavigationViewModel
    {
        private RelayCommand _searchCommand;
        private RelayCommand _saveCommand;
    
        /// <summary>
        /// Callback copied from the parameters in Refresh and called by Save. It is null until
        /// Refresh runs with parameters.
        /// </summary>
        private Action<RelatedCompanySearchResponse> _onSelectedCompanyChange;
        private bool _isAccountingCompanyOf;
        private string _searchText;
        private bool _canSelectCompanyType;
        private bool _isFullTextSearch;
        
        /// <summary>
        /// True whenever SearchText has non-whitespace content; the SearchText setter keeps it in
        /// step.
        /// </summary>
        private bool _canSearchAllText;
        private CompanyTypeViewModel _selectedCompanyType;
        private RelatedCompanyLookupPreviewViewModel _companyList;
       
        private List<Lookup> _countries;
        private string _countryId;
        private string _companyId;

        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        public string SearchText
        {
            get => _searchText;
            set
            {
                // Set returns false when the value is unchanged, so the flag update and command
                // requery only run on real edits.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    CanSearchAllText = !string.IsNullOrWhiteSpace(SearchText);
                    if (_searchCommand != null)
                    {
                        _searchCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }
        public bool CanSelectCompanyType
        {
            get => _canSelectCompanyType;
            set => Set(() => CanSelectCompanyType, ref _canSelectCompanyType, value);
        }

        public bool IsFullTextSearch
        {
            get => _isFullTextSearch;
            set => Set(() => IsFullTextSearch, ref _isFullTextSearch, value);
        }

        public bool CanSearchAllText
        {
            get => _canSearchAllText;
            set => Set(() => CanSearchAllText, ref _canSearchAllText, value);
        }
        
        public CompanyTypeViewModel SelectedCompanyType
        {
            get => _selectedCompanyType;
            set
            {
                if(Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                {
                    OnSelectedCompanyTypeChanged();
                }
            }
        }
        public RelatedCompanyLookupPreviewViewModel CompanyList
        {
            get => _companyList;
            set
            {
                // This calls the private parameterless RaisePropertyChanged, which requeries the
                // commands rather than notifying a property, so Save's availability follows the
                // new list.
                if(Set(() => CompanyList, ref _companyList, value))
                {
                    RaisePropertyChanged();
                }
            }
        }
      
        public List<Lookup> Countries
        {
            get => _countries;
            set => Set(() => Countries, ref _countries, value);
        }
        public string CountryId
        {
            get => _countryId;
            set
            {
                // A country alone is enough to search, so changing it requeries SearchCommand.
                if (Set(() => CountryId, ref _countryId, value))
                {
                    if (_searchCommand != null)
                    {
                        _searchCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        } 

        public string CompanyId
        {
            get => _companyId;
            set => Set(() => CompanyId, ref _companyId, value);
        }
        
        public RelatedCompanyLookupViewModel() : base("Company Lookup", "Company Lookup")
        {
            // Design-time sample data. CompanyList is set before SelectedCompanyType because the
            // type setter writes into CompanyList.
            if (IsInDesignMode)
            {
                SearchText = "c";
                CompanyList = new RelatedCompanyLookupPreviewViewModel();
                SelectedCompanyType = new CompanyTypeViewModel(CompanyTypeEnum.UNKNOWN, NavigationContext.DesignContext());
                CanSelectCompanyType = false;
            }
        }
        private bool CanSearch()
        {
            // Searching is allowed when there is search text or a company type, or when a country
            // is chosen. For example, empty text with no type makes the first part false, but a
            // set CountryId still makes the result true.
            return !(string.IsNullOrEmpty(SearchText) && SelectedCompanyType == null) || !string.IsNullOrEmpty(CountryId);
        }

        private void OnSelectedCompanyTypeChanged()
        {
            // Pushes the current filters into the list without refreshing it, so a new search only
            // runs through Search. CompanyList must already exist whenever a non-null type is set.
            if (SelectedCompanyType != null)
            {
                CompanyList.SelectedCompanyType = SelectedCompanyType.Entity;
                CompanyList.SearchText = SearchText;
                CompanyList.CountryId = CountryId;
                CompanyList.CompanyId = CompanyId;
            }
            RaisePropertyChanged();
        }
        protected void Search()
        {
            if (CompanyList != null)
            {
                // A cleared type is passed on as null so the list searches without a type filter.
                if (SelectedCompanyType != null)
                {
                    CompanyList.SelectedCompanyType = SelectedCompanyType.Entity;
                }
                else
                {
                    CompanyList.SelectedCompanyType = null;
                }

                CompanyList.CountryId = CountryId;
                CompanyList.SearchText = SearchText;
                CompanyList.IsFullTextSearch = IsFullTextSearch;
                CompanyList.CompanyId = CompanyId;
                // Every filter is copied before Refresh so the list reloads with the complete
                // current state.
                CompanyList.Refresh();
            
            }
            RaisePropertyChanged();
        }

        private void RaisePropertyChanged()
        {
            // Reading SearchCommand creates the command if needed, while the save command is only
            // requeried once something has created it.
            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanges();
        }

        private async Task GetCountriesForDropdown(CancellationToken cancelToken)
        {
            try
            {
                // Countries is replaced by the service result right after. A cancelled call is
                // swallowed, which leaves either the empty list or the previous list in place.
                if (Countries == null)
                {
                    Countries = new List<Lookup>();
                }
                Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
        }
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The cast throws if a parameter of any other type is passed.
                var parameters = (RelatedCompanyLookupParameters)parameter;
                _onSelectedCompanyChange = parameters.OnSelectedCompanyChange;
                CountryId = parameters.CountryId;
                CompanyId = parameters.SelectedCompanyId;
                // The preview list receives the initial text, company id, type choices and
                // supplier flag at construction. Country and company id are set on it again
                // afterwards.
                CompanyList = new RelatedCompanyLookupPreviewViewModel(parameters.SearchText, parameters.SelectedCompanyId, parameters.CompanyTypes, parameters.CompanyType, parameters.IsClientBasedSupplier);
                CompanyList.CountryId = CountryId;
                CompanyList.CompanyId = CompanyId;
                // Cleanup detaches this handler before cleaning up the list.
                CompanyList.OnSelectedItemChange += OnSelectedItemChanged;
                // SearchText is set only after CompanyList exists. Its setter also updates
                // CanSearchAllText and the search command.
                SearchText = parameters.SearchText;

                if (parameters.CompanyTypes != null)
                {
                    CompanyTypeList = parameters.CompanyTypes.Select(x => new CompanyTypeViewModel(x, NavigationContext)).ToList();

                    RaisePropertyChanged(() => CompanyTypeList);

                    // With several types, a preselected CompanyType is matched and the user may
                    // change it; without one, no type is chosen and the choice is locked. For
                    // example, types OWNER and SUPPLIER with CompanyType SUPPLIER select the
                    // supplier entry and enable the choice.
                    if (parameters.CompanyTypes.Count > 1)
                    {
                        if (parameters.CompanyType.HasValue)
                        {
                            SelectedCompanyType = CompanyTypeList.FirstOrDefault(campanyType => campanyType.Entity == parameters.CompanyType);
                            CanSelectCompanyType = true;
                        }
                        else
                        {
                            CanSelectCompanyType = false;
                        }

                    }
                    else
                    {
                        // With one type or none, choosing is allowed only if nothing was selected
                        // before. The first entry, or null for an empty list, is written to the
                        // backing field so OnSelectedCompanyTypeChanged does not run, and the
                        // notification is raised by hand instead.
                        CanSelectCompanyType = SelectedCompanyType == null;

                        _selectedCompanyType = CompanyTypeList.FirstOrDefault();
                        RaisePropertyChanged(() => SelectedCompanyType);
                    }
                }
                else
                {
                    CompanyTypeList = new List<CompanyTypeViewModel>();
                }
                

                // Countries load in the background with a token that cannot be cancelled, so the
                // screen does not wait for them.
                var c = GetCountriesForDropdown(new CancellationToken());
            }
            // Runs even when no parameters were passed.
            base.Refresh(parameter);
        }


        private bool CanSave()
        {
            // Save needs a selected row whose entity is present.
            return CompanyList != null
                    && CompanyList.SelectedItem != null
                    && CompanyList.SelectedItem.Entity != null;
        }

        private void Save()
        {
            if (CanSave())
            {
                var searchResponse = CompanyList.SelectedItem.Entity;
                if (searchResponse != null)
                {
                    // Hands the company to the caller that supplied the callback, such as the
                    // inline lookup control, before the screen closes.
                    _onSelectedCompanyChange(searchResponse);
                }
                Close();
            }
        }

        public override void Cleanup()
        {
            if (_companyList != null)
            {
                // The handler is detached before the list is cleaned up, so the list keeps no
                // reference back to this screen.
                _companyList.OnSelectedItemChange -= OnSelectedItemChanged;
                _companyList.Cleanup();
                _companyList = null;
            }
            if(_selectedCompanyType != null)
            {
                _selectedCompanyType.Cleanup();
                _selectedCompanyType = null;
            }
            if (CompanyTypeList != null)
            {
                CompanyTypeList.Clear();
                CompanyTypeList = null;
            }
            if (_countries != null)
            {
                _countries.Clear();
                _countries = null;
            }
            
            // The callback and commands are dropped so nothing held by the caller stays reachable
            // from this screen.
            _onSelectedCompanyChange = null;
            _searchCommand = null;
            _saveCommand = null;
            base.Cleanup();
        }

        private List<CompanyTypeViewModel> _companyTypeList;

        public List<CompanyTypeViewModel> CompanyTypeList
        {
            get { return _companyTypeList; }
            set
            {
                // The setter raises a change notification every time, even when the same list is
                // assigned again.
                _companyTypeList = value;
                RaisePropertyChanged(() => CompanyTypeList);
            }
        }

    }
}
