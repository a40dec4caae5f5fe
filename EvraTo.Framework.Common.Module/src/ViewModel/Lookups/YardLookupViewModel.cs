/*
 * Drives the full shipyard company lookup screen. Refresh takes the caller's
 * ShipyardLookupParameters, keeps its selection callback, builds a YardLookupPreviewViewModel as
 * the result list, fills the company type choices and starts loading countries. Search copies the
 * current type, country, text and full-text flag into that list and reloads it. Save hands the
 * list's selected company to the stored callback and closes the screen. CompanyList and the
 * callback are set only in Refresh, so Refresh must run with parameters before Search or Save can
 * act, and the private RaisePropertyChanged overload re-evaluates both commands whenever filters
 * or the list change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class YardLookupViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Callback supplied by the caller through the parameters; Save invokes it with the chosen
        /// company.
        /// </summary>
        private Action<ShipyardCompanyDetailResponse> _onSelectedCompanyChange;
        private string _searchText;
        private bool _canSelectCompanyType;
        private bool _isFullTextSearch;
        private bool _canSearchAllText;
        private Data.CompanyTypeViewModel _selectedCompanyType;
        private YardLookupPreviewViewModel _companyList;
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _countries;
        private string _countryId;
        #endregion

        #region Properties

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Set returns true only on an actual change, so the follow-up runs only then.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    // Whitespace-only text such as "  " gives false.
                    CanSearchAllText = !string.IsNullOrWhiteSpace(SearchText);
                    // Guarded because the command is created lazily and may not exist yet.
                    if (_searchCommand != null) _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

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

        public Data.CompanyTypeViewModel SelectedCompanyType
        {
            get
            {
                return _selectedCompanyType;
            }
            set
            {
                // Choosing a type immediately pushes the filters into CompanyList through
                // OnSelectedCompanyTypeChanged.
                if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                {
                    OnSelectedCompanyTypeChanged();
                }
            }
        }

        public YardLookupPreviewViewModel CompanyList
        {
            get { return _companyList; }
            set
            {
                if (Set(() => CompanyList, ref _companyList, value))
                {
                    // The parameterless call is the private overload below, which refreshes the
                    // commands' CanExecute state rather than raising a property change.
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Country for lookup
        /// </summary>
        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> Countries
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

        public string CountryId
        {
            get { return _countryId; }
            set
            {
                // A country alone can enable Search, so CanExecute is refreshed on every change.
                if (Set(() => CountryId, ref _countryId, value))
                {
                    if (_searchCommand != null) _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        #region Commands

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Both commands are built on first read; Cleanup nulls them.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }


        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// The design-time branch fills sample data with a fixed ShipyardCompany type and a design
        /// navigation context.
        /// </summary>
        public YardLookupViewModel() : base("Yard Lookup", "Yard Lookup", null)
        {
            if (IsInDesignMode)
            {
                SearchText = "c";
                CompanyList = new YardLookupPreviewViewModel("c", new List<CompanyTypeEnum>() { CompanyTypeEnum.ShipyardCompany }, CompanyTypeEnum.ShipyardCompany);
                SelectedCompanyType = new Data.CompanyTypeViewModel(CompanyTypeEnum.ShipyardCompany, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                CanSelectCompanyType = false;
            }
        }
        #endregion

        #region Public Methods
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The parameter is cast with as, and every value below is read from the result.
                var parameters = (parameter as Data.ShipyardLookupParameters);
                _onSelectedCompanyChange = parameters.OnSelectedCompanyChange;

                CountryId = parameters.CountryId;
                SearchText = parameters.SearchText;
                // Each refresh replaces any earlier result list with one carrying the text and
                // type filters from the parameters; its country is set separately on the next
                // line.
                CompanyList = new YardLookupPreviewViewModel(parameters.SearchText, parameters.CompanyTypes, parameters.CompanyType);
                CompanyList.CountryId = CountryId;
                CompanyList.OnSelectedItemChange += this.OnSelectedItemChanged;
                if (parameters.CompanyTypes != null)
                {
                    CompanyTypeList = parameters.CompanyTypes.Select(x => new Data.CompanyTypeViewModel(x, NavigationContext)).ToList();
                    RaisePropertyChanged(() => CompanyTypeList);

                    // With more than one type offered, a fixed CompanyType found among them is
                    // preselected and locked, one not found lets the user choose, and no fixed
                    // type locks the choice with nothing selected. Example: types {A, B} with
                    // CompanyType B selects B and disables the choice.
                    if (parameters.CompanyTypes.Count > 1)
                    {
                        if (parameters.CompanyType.HasValue)
                        {
                            SelectedCompanyType = CompanyTypeList.FirstOrDefault(campanyType => campanyType.Entity == parameters.CompanyType);
                            if (SelectedCompanyType != null)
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
                        // With one type offered, CanSelectCompanyType is computed from the
                        // selection before it is replaced. The first offered type is then written
                        // to the field directly, so OnSelectedCompanyTypeChanged does not run and
                        // CompanyList keeps the type given at construction.
                        CanSelectCompanyType = SelectedCompanyType == null;
                        _selectedCompanyType = CompanyTypeList.FirstOrDefault();
                        RaisePropertyChanged(() => SelectedCompanyType);
                    }
                }
                else
                {
                    // No offered types gives an empty list rather than null.
                    CompanyTypeList = new List<Data.CompanyTypeViewModel>();
                }
                // Country loading is started and not awaited, with a token that is never
                // cancelled, so Refresh continues while Countries fills in later.
                GetCountriesForDropdown(System.Threading.CancellationToken.None);
            }
            // The base refresh runs even when parameter is null.
            base.Refresh(parameter);
        }
        #endregion

        #region Internal Methods
        #endregion

        #region Private Methods
        private bool CanSearch()
        {
            // True when there is text or a selected type, or when a country is set. Example: empty
            // text, no type and a country id gives true; empty text, no type and no country gives
            // false.
            return !(string.IsNullOrEmpty(SearchText) && SelectedCompanyType == null) || !string.IsNullOrEmpty(CountryId);
        }

        private void OnSelectedCompanyTypeChanged()
        {
            if (this.SelectedCompanyType != null)
            {
                // Filters are copied without reloading; the list reloads only on Search.
                CompanyList.SelectedCompanyType = this.SelectedCompanyType.Entity;
                CompanyList.SearchText = this.SearchText;
                CompanyList.CountryId = CountryId;
            }
            RaisePropertyChanged();
        }

        protected void Search()
        {
            if (CompanyList != null)
            {
                // Without a selected type, the list keeps its existing type filter.
                if (SelectedCompanyType != null)
                {
                    CompanyList.SelectedCompanyType = SelectedCompanyType.Entity;
                }
                CompanyList.CountryId = CountryId;
                CompanyList.SearchText = SearchText;
                CompanyList.IsFullTextSearch = IsFullTextSearch;
                // All four filters are written before Refresh, so the reload uses them together.
                CompanyList.Refresh();
            }
            RaisePropertyChanged();
        }

        private void RaisePropertyChanged()
        {
            // Reading SearchCommand creates it if needed; SaveCommand is refreshed only if it
            // already exists.
            if (SearchCommand != null) { SearchCommand.RaiseCanExecuteChanged(); }
            if (_saveCommand != null) _saveCommand.RaiseCanExecuteChanged();
            this.RaiseCommandChanges();
        }
        #endregion

        #region Async Methods

        /// <summary>
        /// Get countries for dropdown
        /// </summary>
        private async System.Threading.Tasks.Task GetCountriesForDropdown(System.Threading.CancellationToken cancelToken)
        {
            try
            {
                // The service result then replaces the list; a cancelled call is swallowed and
                // leaves the previous value.
                if (Countries == null) { Countries = new List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>(); }
                Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(String.Empty, String.Empty, false, cancelToken);
            }
            catch (OperationCanceledException) { }
        }
        #endregion

        #region Delegates
        #endregion

        #region Lend
        #endregion

        #region ICleanable Members
        /// <summary>
        /// Determine CanSave
        /// </summary>
        private bool CanSave()
        {
            // Save needs a list, a selected row and an entity behind that row.
            return this.CompanyList != null && CompanyList.SelectedItem != null && CompanyList.SelectedItem.Entity != null;
        }

        /// <summary>
        /// Pass the selected company to the caller and close
        /// </summary>
        private void Save()
        {
            // CanSave is checked again, so Save does nothing when called without a usable
            // selection.
            if (CanSave())
            {
                var shipyardCompanyDetailResponse = CompanyList.SelectedItem.Entity;
                if (shipyardCompanyDetailResponse != null)
                {
                    _onSelectedCompanyChange(shipyardCompanyDetailResponse);
                }
                // Close runs after the callback, so the caller has the company before the screen
                // goes away.
                Close();
            }
        }

        public override void Cleanup()
        {
            if (CompanyList != null)
            {
                // The handler is removed before the list is cleaned; then each owned collection
                // and the callback are released, and the commands are dropped so they rebuild if
                // read again.
                CompanyList.OnSelectedItemChange -= OnSelectedItemChanged;
                CompanyList.Cleanup();
                CompanyList = null;
            }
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
            if (Countries != null) { Countries.Clear(); Countries = null; }
            _onSelectedCompanyChange = null;
            _searchCommand = null;
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion

        private List<Data.CompanyTypeViewModel> _companyTypeList;

        public List<Data.CompanyTypeViewModel> CompanyTypeList
        {
            get { return _companyTypeList; }
            set
            {
                // Every assignment raises a change notification, even for the same list.
                _companyTypeList = value;
                RaisePropertyChanged(() => CompanyTypeList);
            }
        }

    }
}
