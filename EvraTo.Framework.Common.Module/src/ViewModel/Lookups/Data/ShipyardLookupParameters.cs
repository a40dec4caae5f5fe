/*
 * Holds the settings and selection of a shipyard lookup as bindable properties: company type or
 * types, ShowCurrency, ShowCredit, FetchAPValid, FetchOnlyApValid, the full-text flag, search
 * text, country and selected company. Every one of them except SelectedCompanyId goes through the
 * base Set call, so bound views are notified when it changes. The class only stores values, and
 * its two Action fields are left for the owner to assign; nothing here invokes them.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class ShipyardLookupParameters : BaseViewModel
    {
        private CompanyTypeEnum? _companyType;
        private ShipyardCompanyDetailResponse _selectedItem;

        private List<CompanyTypeEnum> _companyTypes;
        private bool _showCurrency;
        private bool _showCredit;
        private bool _fetchAPValid;
        private bool _isFullTextSearch;
        private bool _fetchOnlyApValid;
        private string _searchText;
        private string _countryId;
        /// <summary>
        /// A public field hook that stays null until a caller assigns it; its argument is the
        /// chosen shipyard company detail.
        /// </summary>
        public Action<ShipyardCompanyDetailResponse> OnSelectedCompanyChange;
        private string _selectedCompanyId;

        public Action OnCompanyRelationChange;

        /// <summary>
        /// Nullable, so having no single company type is a state of its own, distinct from every
        /// enum value.
        /// </summary>
        public CompanyTypeEnum? CompanyType
        {
            get { return _companyType; }
            set { Set(() => CompanyType, ref _companyType, value); }
        }

        /// <summary>
        /// A change goes through Set, so a view bound to SelectedItem is notified of the new
        /// selection.
        /// </summary>
        public ShipyardCompanyDetailResponse SelectedItem
        { 
            get { return _selectedItem; }
            set { Set(() => SelectedItem, ref _selectedItem, value); } 
        }
        public List<CompanyTypeEnum> CompanyTypes
        {
            get { return _companyTypes; }
            set { Set(() => CompanyTypes, ref _companyTypes, value); }
        }

        public bool ShowCurrency
        {
            get { return _showCurrency; }
            set { Set(() => ShowCurrency, ref _showCurrency, value); } 
        }
        public bool ShowCredit
        {
            get { return _showCredit; }
            set { Set(() => ShowCredit, ref _showCredit, value); }
        }
        public bool FetchAPValid
        {
            get { return _fetchAPValid; }
            set { Set(() => FetchAPValid, ref _fetchAPValid, value); }
        }
        public bool IsFullTextSearch
        {
            get { return _isFullTextSearch; }
            set { Set(() => IsFullTextSearch, ref _isFullTextSearch, value); }
        }

        public bool FetchOnlyApValid
        {
            get { return _fetchOnlyApValid; }
            set { Set(() => FetchOnlyApValid, ref _fetchOnlyApValid, value); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set { Set(() => SearchText, ref _searchText, value); }
        }

        public string CountryId
        {
            get { return _countryId; }
            set { Set(() => CountryId, ref _countryId, value); }
        }
        /// <summary>
        /// A plain field-backed property with no change notification, unlike every other property
        /// in this class.
        /// </summary>
        public string SelectedCompanyId { get => _selectedCompanyId; set => _selectedCompanyId = value; }
    }
}
