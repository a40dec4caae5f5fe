/*
 * Holds the child companies mapped to a parent company and brings companies in from lookup rows,
 * either by call or by drag and drop. Dropped lookup rows are first checked for a third-party
 * company type, then copied into new mapping wrappers, added to this collection and handed to the
 * TransferMapping callback. GetMapping works the other way, collecting wrappers whose company id
 * matches given lookup rows and removing them from the collection. Selection changes are forwarded
 * to OnSelectedItemChange.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.View.CompanyMaintainer;
using EvraTo.Framework.Common.Module.View.CompanyMaintainer.RelatedCompanies;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies
{
    /// <summary>
    /// View model for the CompanyMapping control which allows for users to map a collection of 
    /// related companies with the parent company.
    /// </summary>
    public partial class CompanyMappingViewModel : SpecialisedObservableCollection<RelatedCompanyMappingWrapper>, IDropTarget
    {
        /// <summary>
        /// Receives each batch of newly mapped wrappers; it is invoked without a null check, so it
        /// must be set before MapSelectedItems or Drop runs.
        /// </summary>
        public Action<System.Collections.IEnumerable> TransferMapping;
        public Action OnSelectedItemChange;

        /// <summary>
        /// Wrappers picked out by GetMapping; nothing there clears it, so it keeps growing across
        /// calls until Cleanup.
        /// </summary>
        private List<RelatedCompanyMappingWrapper> _selectedMappingCompany = new List<RelatedCompanyMappingWrapper>();
        private List<RelatedCompanyResponse> _allRelatedCompanies = new List<RelatedCompanyResponse>();

        public CompanyMappingViewModel(List<RelatedCompanyResponse> allRelatedCompanies, INavigationContext navigationContext)
            : base(navigationContext)

        {
            AllRelatedcompanies = allRelatedCompanies;
        }
        public void MapSelectedItems(System.Collections.IEnumerable selectedItems)
        {
            // Only lookup rows with a company id become mappings, and items of other types are
            // dropped by OfType. CoyId is filled from the accounting company id and Type from the
            // assigned type string.
            var RelatedCompanies = selectedItems.OfType<CompanyLookupWrapper>()
            .Where(x => x.CompanyId != null)
        .Select(x => new RelatedCompanyMappingWrapper(
             new RelatedCompanyResponse
             { CompanyId = x.CompanyId, CompanyName = x.CompanyName, Address = x.Address, Country = x.Country, Type = x.CompanyTypeAssigned, CoyId = x.AccountingCompanyId }, base.NavigationContext))
         .ToList();
            AddRange(RelatedCompanies);
            TransferMapping(RelatedCompanies);
        }
        public void GetMapping(System.Collections.IEnumerable Mappedlist)
        {
            // The argument must really be a List of CompanyLookupWrapper, since it is cast rather
            // than filtered. For each row the first wrapper with the same company id is taken, so
            // if the collection holds duplicate ids the later copies stay in place.
            foreach (var item in (List<CompanyLookupWrapper>)Mappedlist)
            {
                RelatedCompanyMappingWrapper listitem = this.FirstOrDefault(x => x.Entity.CompanyId == item.CompanyId);
                if (listitem != null)
                {
                    SelectedMappingCompany.Add(listitem);
                }
            }
            // Removes every wrapper gathered so far, including those collected by earlier calls.
            foreach (RelatedCompanyMappingWrapper SelectedData in SelectedMappingCompany)
            {
                this.Remove(SelectedData);
            }


        }
        public bool IsNotECGThenAllowMapping(System.Collections.IEnumerable selectedItems)
        {
            var RelatedCompanies = selectedItems.OfType<CompanyLookupWrapper>()
                                            .Select(x => x);
            // CompanyTypeAssigned holds comma-separated type keys; with "A,B" the row is rejected
            // if either A or B equals the third-party key, and one such row blocks the whole
            // batch.
            bool isAllowed = !RelatedCompanies.Any(x => x.CompanyTypeAssigned.Split(',').Any(type => type == EnumsHelper.GetKeyValue(CompanyTypeEnum.ThirdParty)));
            if (!isAllowed)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot map EGC company as a child");
            }
            return isAllowed;
        }
        #region IDropTarget Members

        public bool CanDrop(System.Collections.Generic.IEnumerable<IDragData> data)
        {
            // Dragged data that is not a CompanyLookupWrapper is ignored by the check, so a drop
            // made only of such data is allowed.
            return IsNotECGThenAllowMapping(data);
        }

        /// <summary>
        /// Dropped lookup rows are mapped as new children.
        /// </summary>
        public void Drop(System.Collections.Generic.IEnumerable<IDragData> data)
        {
            MapSelectedItems(data);
        }

        #endregion
        /// <summary>
        /// The selected items are not passed on; the callback has to read the selection itself.
        /// </summary>
        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<RelatedCompanyMappingWrapper> selectedItems)
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }
        public override void Cleanup()
        {
            // Releases the callback and the owned wrappers before the base cleanup.
            // AllRelatedcompanies is cleared in place, which also empties the list that was passed
            // to the constructor.
            TransferMapping = null;
            if (SelectedMappingCompany != null)
            {
                foreach (var item in SelectedMappingCompany)
                {
                    item.Cleanup();
                }
                SelectedMappingCompany.Clear();
                SelectedMappingCompany = null;
            }
            if (AllRelatedcompanies != null)
            {
                AllRelatedcompanies.Clear();
                AllRelatedcompanies = null;
            }
            base.Cleanup();
        }

        public List<RelatedCompanyMappingWrapper> SelectedMappingCompany
        {
            get { return _selectedMappingCompany; }
            set
            {
                _selectedMappingCompany = value;
                RaisePropertyChanged(() => SelectedMappingCompany);
            }
        }

        public List<RelatedCompanyResponse> AllRelatedcompanies
        {
            get { return _allRelatedCompanies; }
            set { Set(() => AllRelatedcompanies, ref _allRelatedCompanies, value); }
        }
    }
}
