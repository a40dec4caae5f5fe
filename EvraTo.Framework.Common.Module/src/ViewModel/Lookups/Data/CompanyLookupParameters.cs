/*
 * Holds the filter options and the current choice for a company lookup as one bindable object.
 * Every property except SelectedCompanyId writes its backing field through the base class Set
 * helper. Each call passes a lambda that names the property, so every change goes through the same
 * path the base view model uses for bound properties. The class runs no search and calls neither
 * of its two callback fields. It only carries state that other code fills in and reads.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class CompanyLookupParameters : BaseViewModel
    {
        /// <summary>
        /// Nullable, so "no single company type chosen" is distinct from every enum value. The
        /// plural CompanyTypes list is kept in a separate field beside it.
        /// </summary>
        private CompanyTypeEnum? _companyType;
        public CompanyTypeEnum? CompanyType
        {
            get { return _companyType; }
            // Each setter pairs its own property in the lambda with its own field. A setter copied
            // without changing both ties the field to the wrong property name.
            set { Set(() => CompanyType, ref _companyType, value); }
        }

        private CompanySearchResponse _selectedItem;
        /// <summary>
        /// Holds the chosen search response object itself, while SelectedCompanyId holds an id
        /// string. Nothing in this class keeps the two in step.
        /// </summary>
        public CompanySearchResponse SelectedItem
        {
            get { return _selectedItem; }
            set { Set(() => SelectedItem, ref _selectedItem, value); }
        }

        /// <summary>
        /// Only replacing the whole list goes through Set. Adding to or removing from the same list
        /// instance never reaches this setter.
        /// </summary>
        private List<CompanyTypeEnum> _companyTypes;
        public List<CompanyTypeEnum> CompanyTypes
        {
            get { return _companyTypes; }
            set { Set(() => CompanyTypes, ref _companyTypes, value); }
        }
        private bool _showCurrency;
        public bool ShowCurrency
        {
            get { return _showCurrency; }
            set { Set(() => ShowCurrency, ref _showCurrency, value); }
        }

        private bool _showCredit;
        public bool ShowCredit
        {
            get { return _showCredit; }
            set { Set(() => ShowCredit, ref _showCredit, value); }
        }

        private bool _fetchOnlyActivatedAccountingCompanies;
        public bool FetchOnlyActivatedAccountingCompanies
        {
            get { return _fetchOnlyActivatedAccountingCompanies; }
            set { Set(() => FetchOnlyActivatedAccountingCompanies, ref _fetchOnlyActivatedAccountingCompanies, value); }
        }

        private bool _fetchInterCompany;
        public bool FetchInterCompany
        {
            get { return _fetchInterCompany; }
            set { Set(() => FetchInterCompany, ref _fetchInterCompany, value); }
        }

        private bool _fetchAPValid;
        public bool FetchAPValid
        {
            get { return _fetchAPValid; }
            set { Set(() => FetchAPValid, ref _fetchAPValid, value); }
        }

        private bool _isFullTextSearch;
        public bool IsFullTextSearch
        {
            get { return _isFullTextSearch; }
            set { Set(() => IsFullTextSearch, ref _isFullTextSearch, value); }
        }

        private bool _fetchOnlyApValid;
        public bool FetchOnlyApValid
        {
            get { return _fetchOnlyApValid; }
            set { Set(() => FetchOnlyApValid, ref _fetchOnlyApValid, value); }
        }

        /// <summary>
        /// Free text for the search. Null and empty are both possible values, and nothing here
        /// trims or checks it.
        /// </summary>
        private string _searchText;
        public string SearchText
        {
            get { return _searchText; }
            set { Set(() => SearchText, ref _searchText, value); }
        }

        private string _countryId;
        public string CountryId
        {
            get { return _countryId; }
            set { Set(() => CountryId, ref _countryId, value); }
        }

        private string _selectedCompanyId;

        /// <summary>
        /// Unlike every other property in this class, the setter assigns the field directly instead
        /// of calling Set. Whatever Set does on a change is therefore skipped for this value.
        /// </summary>
        public string SelectedCompanyId
        {
            get { return _selectedCompanyId; }
            set { _selectedCompanyId = value; }
        }

        /// <summary>
        /// These are public delegate fields rather than events, so any holder can overwrite or
        /// clear them with plain assignment. Nothing in this class calls them, and both stay null
        /// until set from outside.
        /// </summary>
        public Action<CompanySearchResponse> OnSelectedCompanyChange;
        public Action OnCompanyRelationChange;

        private bool _isAgent;
        public bool IsAgent
        {
            get { return _isAgent; }
            set { Set(() => IsAgent, ref _isAgent, value); }
        }

        private bool _isDlAgent;
        public bool IsDlAgent
        {
            get { return _isDlAgent; }
            set { Set(() => IsDlAgent, ref _isDlAgent, value); }
        }

        private bool _clientBasedSupplier;
        public bool ClientBasedSupplier
        {
            get { return _clientBasedSupplier; }
            set { Set(() => ClientBasedSupplier, ref _clientBasedSupplier, value); }
        }

        private bool _fetchActiveCompServType;
        public bool FetchActiveCompServType
        {
            get { return _fetchActiveCompServType; }
            set { Set(() => FetchActiveCompServType, ref _fetchActiveCompServType, value); }
        }

        private bool _isAccountingCompanyOf;
        public bool IsAccountingCompanyOf
        {
            get { return _isAccountingCompanyOf; }
            set { Set(() => IsAccountingCompanyOf, ref _isAccountingCompanyOf, value); }
        }

    }
}
