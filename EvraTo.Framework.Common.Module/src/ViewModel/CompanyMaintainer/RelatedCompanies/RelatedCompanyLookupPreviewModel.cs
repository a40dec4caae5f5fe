/*
 * Supplies the paged company search list on the source side of the related-company mapping screen,
 * hiding companies the mapping view model already lists as related. Rows dragged to the mapping
 * side are removed here and parked in SelectedMappingCompany by GetMapping. Rows dropped back are
 * rebuilt from that parked list by MapSelectedItems and handed to TransferMapping so the other
 * side can drop them. Owners connect through the three Action fields for selection, busy and
 * transfer events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies
{
    public partial class RelatedCompanyLookupPreviewModel : BaseScrollCollection<CompanyLookupWrapper>, IDropTarget
    {
        private string _searchText;

        private bool _isFullTextSearch;

        private string _selectedCompanyType;
        private string _countryId;

        /// <summary>
        /// Mapping view model whose AllRelatedcompanies are left out of every search page.
        /// </summary>
        private CompanyMappingViewModel _mappedComapnyList;
        /// <summary>
        /// Rows moved to the mapping side, kept so they can be restored when dropped back.
        /// </summary>
        private List<CompanyLookupWrapper> _selectedMappingCompany = new List<CompanyLookupWrapper>();

        #region Constructors
        public RelatedCompanyLookupPreviewModel(CompanyMappingViewModel mappedCompanyList)
            : base(false)
        {
            this._mappedComapnyList = mappedCompanyList;
            // Searches start in full-text mode.
            _isFullTextSearch = true;
        }
        #endregion
        #region Methods
        #region Protected Methods
        /// <summary>
        /// Builds a company search from the search text, country, full-text flag and selected type,
        /// then wraps each result that is not already related.
        /// </summary>
        protected override async Task<ScrollResult<List<CompanyLookupWrapper>>> GetItems(PagedRequest request, CancellationToken cancellationToken)
        {
            var companySearchRequest = new CompanySearchRequest();
            companySearchRequest.CompanyName = !string.IsNullOrEmpty(SearchText) ?SearchText : "";
            companySearchRequest.CountryId = CountryId;
            companySearchRequest.IsFullTextSearch = IsFullTextSearch;
            companySearchRequest.ExcludeDeleteTypeCompanies = true;
            if (companySearchRequest.CompanyTypeIds == null)
            {
                companySearchRequest.CompanyTypeIds = new List<string>();
            }
            // The Delete type is always excluded; a selected delete type only clears the
            // ExcludeDeleteTypeCompanies flag.
            companySearchRequest.ExcludedCompanyTypeIds = new List<string>() { EnumsHelper.GetKeyValue(CompanyTypeEnum.Delete) };
            if (SelectedCompanyType != null)
            {
                // Choosing deletecontact or deletecompany allows delete-type companies in the
                // results for that search.
                if (EnumsHelper.GetKeyValue(CompanyTypeEnum.deletecontact) == SelectedCompanyType ||
                    EnumsHelper.GetKeyValue(CompanyTypeEnum.deletecompany) == SelectedCompanyType)
                {
                    companySearchRequest.ExcludeDeleteTypeCompanies = false;
                }
                companySearchRequest.CompanyTypeIds = new List<string>() { SelectedCompanyType};
            }

            var data = await VMService.DataService.ShipsureMaintainerService.SearchCompaniesPaged( new SearchCompaniesPagedRequest{SearchRequest = companySearchRequest, PageRequest = request }, cancellationToken);

            if(data != null && data.Result != null)
            { 
                List<CompanyLookupWrapper> vms = new List<CompanyLookupWrapper>();
            
                if (this._mappedComapnyList != null && _mappedComapnyList.AllRelatedcompanies != null && _mappedComapnyList.AllRelatedcompanies.Any())
                {
                    // Drops results whose CompanyId matches a company already in the mapping list.
                    vms = data.Result.Where(result => !_mappedComapnyList.AllRelatedcompanies.Any(x => x.CompanyId == result.CompanyId))
                        .Select(x => new CompanyLookupWrapper(NavigationContext, x)).ToList();
                }
                else
                {
                    vms = data.Result.Select(x => new CompanyLookupWrapper(NavigationContext, x)).ToList();
                }
                // If every row on a page is already related, for example all 20 of 20, the empty
                // result is returned instead of that page's paging totals.
                if (vms.Count > 0)
                    return new ScrollResult<List<CompanyLookupWrapper>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<CompanyLookupWrapper>>.EmptyResult();
        }
        #endregion

        #region public Methods

        /// <summary>
        /// Only forwards the event; the owner reads the selection itself.
        /// </summary>
        public override void SelectedItemsChanged(ObservableCollection<CompanyLookupWrapper> companyLookupWrappers)
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            if (OnIsBusyChange != null)
            {
                OnIsBusyChange();
            }
        }

        /// <summary>
        /// Parks every visible row whose CompanyId matches a mapped row, then removes those rows
        /// from this list. The argument must be a List of RelatedCompanyMappingWrapper, or the cast
        /// throws.
        /// </summary>
        public void GetMapping(IEnumerable Mappedlist)
        {
                foreach (var item in (List<RelatedCompanyMappingWrapper>)Mappedlist)
                {
                    var SelectedCompany = this.FirstOrDefault(x => x.CompanyId == item.Entity.CompanyId);

                    if(SelectedCompany!=null)
                    {
                        SelectedMappingCompany.Add(SelectedCompany);
                    }
            }
            this.RemoveRange(SelectedMappingCompany);
        }
        /// <summary>
        /// Restores rows dropped back from the mapping side: pre-mapped rows are skipped, and each
        /// other row must already be parked, or First throws.
        /// </summary>
        public void MapSelectedItems(IEnumerable selectedItems)
        {
            var allSelectedCompanies = selectedItems.OfType<RelatedCompanyMappingWrapper>().Select(x => x);  

            // New wrappers are built from the parked rows' entities, so the restored rows carry
            // the original search data.
            var categories = allSelectedCompanies.Where(x => !x.IsPreMapped).Select(x => new CompanyLookupWrapper(NavigationContext, SelectedMappingCompany.First(selectedCompany => selectedCompany.CompanyId == x.Entity.CompanyId).Entity)).ToList();

            this.AddRange(categories);

            // Unparks the restored companies so a later drop cannot restore them twice.
            SelectedMappingCompany.RemoveAll(x => categories.Any(category => category.CompanyId == x.CompanyId));

            // TransferMapping is called without a null check, so it must be assigned before any
            // drop.
            TransferMapping(categories);
        }
        #endregion
        #region IDropTarget Members

        /// <summary>
        /// Only rows mapped in this session can go back; the company's existing children stay.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return data != null && data.OfType<RelatedCompanyMappingWrapper>().All(x => !x.IsPreMapped);
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            MapSelectedItems(data);
        }

        #endregion
        #region Actions
        public Action OnSelectedItemChange;

        /// <summary>
        /// Receives the restored rows so the mapping side can remove them.
        /// </summary>
        public Action<IEnumerable> TransferMapping;

        public Action OnIsBusyChange;

        #endregion
        /// <summary>
        /// Cleans parked rows and clears the callbacks, so this list no longer keeps the owner's
        /// handlers.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedMappingCompany != null)
            {
                foreach (var item in _selectedMappingCompany)
                {
                    item.Cleanup();
                }
                _selectedMappingCompany.Clear();
                _selectedMappingCompany = null;
            }
            OnSelectedItemChange = null;
            SelectedCompanyType = null;
            TransferMapping = null;
            OnIsBusyChange = null;
            
            base.Cleanup();
        }
        #endregion

        public bool IsFullTextSearch
        {
            get { return _isFullTextSearch; }
            set
            {
                _isFullTextSearch = value;
                RaisePropertyChanged(() => IsFullTextSearch);
            }
        }

        public string SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                _selectedCompanyType = value;
                RaisePropertyChanged(() => SelectedCompanyType);
            }
        }

        public string CountryId
        {
            get { return _countryId; }
            set
            {
                _countryId = value;
                RaisePropertyChanged(() => CountryId);
            }
        }

        public List<CompanyLookupWrapper> SelectedMappingCompany
        {
            get { return _selectedMappingCompany; }
            set
            {
                _selectedMappingCompany = value;
                RaisePropertyChanged(() => SelectedMappingCompany);
            }
        }
    }
}
