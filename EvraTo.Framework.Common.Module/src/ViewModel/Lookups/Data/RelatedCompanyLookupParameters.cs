/*
 * Holds the settings and selection of a related-company lookup as bindable properties: company
 * type or types, search text, full-text flag, country, selected company and the
 * client-based-supplier flag. Most properties go through the base Set call, so bound views are
 * notified when they change, while SelectedCompanyId is a plain field-backed property that raises
 * no notification. The two Action fields are hooks for the owner to assign, and nothing in this
 * class invokes them.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class RelatedCompanyLookupParameters : BaseViewModel
    {
        private CompanyTypeEnum? _companyType;
        private RelatedCompanySearchResponse _selectedItem;

        private List<CompanyTypeEnum> _companyTypes;
        private bool _isFullTextSearch;
        private string _searchText;
        private string _countryId;
        /// <summary>
        /// A public field that stays null until a caller assigns it; its argument is the chosen
        /// company search response.
        /// </summary>
        public Action<RelatedCompanySearchResponse> OnSelectedCompanyChange;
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

        public RelatedCompanySearchResponse SelectedItem
        { 
            get { return _selectedItem; }
            set { Set(() => SelectedItem, ref _selectedItem, value); } 
        }
        public List<CompanyTypeEnum> CompanyTypes
        {
            get { return _companyTypes; }
            set { Set(() => CompanyTypes, ref _companyTypes, value); }
        }

        public bool IsFullTextSearch
        {
            get { return _isFullTextSearch; }
            set { Set(() => IsFullTextSearch, ref _isFullTextSearch, value); }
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
        /// Unlike the properties around it, setting this raises no change notification, so bindings
        /// do not see updates to it.
        /// </summary>
        public string SelectedCompanyId { get => _selectedCompanyId; set => _selectedCompanyId = value; }
        /// <summary>
        /// The backing field is declared after the property and starts as false.
        /// </summary>
        public bool IsClientBasedSupplier { get => _isClientBasedSupplier; set => Set(() => IsClientBasedSupplier, ref _isClientBasedSupplier, value); }
        private bool _isClientBasedSupplier;
    }
}
