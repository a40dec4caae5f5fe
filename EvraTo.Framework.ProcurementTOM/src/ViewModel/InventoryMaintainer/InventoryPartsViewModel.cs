/*
 * Drives a part search screen. Initialise creates a result collection and four lookups (vessel,
 * system area, category, type), each wired to a handler here, while four free-text fields hold
 * further criteria. Each criterion change calls RaiseCommandChanges so the search button
 * re-evaluates, and search is possible only once a vessel or a system area is selected. Changing
 * the vessel or system area also refreshes IsAllowFilter and, when both end up unselected, resets
 * the text fields, category and type. SearchParts packs the current selections into a
 * PTOMPartFilter, hands it to the result collection and refreshes it; ClearCommand resets
 * everything, and Cleanup tears the children down.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.InventoryMaintainer
{
    /// <summary>
    /// Inventory module view model to handle PTOM and TOM Parts data.
    /// </summary>
    public class InventoryPartsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Free-text criteria; a blank or whitespace value is sent to the search as null rather
        /// than as an empty string.
        /// </summary>
        private string _partName;
        private string _makersReferenceNumber;
        private string _sheetNumber;
        private string _maker;

        /// <summary>
        /// The lookup view models are created in Initialise and are null before it and after
        /// Cleanup, hence the null checks around them.
        /// </summary>
        private TOMSystemAreaLookupControlViewModel _systemAreaLookup;

        private string _vesselHeader;
        private string _vesselId;

        private TOMCategoryLookupControlViewModel _categoryLookup;
        private TOMTypeLookupControlViewModel _typeLookup;
        private VesselLookupControlViewModel _vesselLookup;

        /// <summary>
        /// Result collection; it receives the filter through SearchRequest and reloads when Refresh
        /// is called.
        /// </summary>
        private InventoryPartSearchCollectionViewModel _partList;

        /// <summary>
        /// Created lazily by the command getters; RaiseCommandChanges reads the field directly so
        /// that raising notifications never creates the command.
        /// </summary>
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;


        /// <summary>
        /// Part Name.
        /// </summary>
        public string PartName
        {
            get { return _partName; }
            set
            {
                Set(() => PartName, ref _partName, value);

                // Each text criterion setter stores the value and then re-evaluates SearchCommand.
                // With the current CanSearchParts, the text fields alone never enable search.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Makers Reference Number.
        /// </summary>
        public string MakersReferenceNumber
        {
            get { return _makersReferenceNumber; }
            set
            {
                Set(() => MakersReferenceNumber, ref _makersReferenceNumber, value);

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// SheetNumber.
        /// </summary>
        public string SheetNumber
        {
            get { return _sheetNumber; }
            set
            {
                Set(() => SheetNumber, ref _sheetNumber, value);

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Maker.
        /// </summary>
        public string Maker
        {
            get { return _maker; }
            set
            {
                Set(() => Maker, ref _maker, value);

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets or sets the system area lookup view model.
        /// </summary>
        public TOMSystemAreaLookupControlViewModel SystemAreaLookup
        {
            get { return _systemAreaLookup; }
            set
            {
                Set(() => SystemAreaLookup, ref _systemAreaLookup, value);
            }
        }

        /// <summary>
        /// Vessel Header.
        /// </summary>
        public string VesselHeader
        {
            get { return _vesselHeader; }
            set { Set(() => VesselHeader, ref _vesselHeader, value); }
        }

        /// <summary>
        /// Vessel Id.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// Gets or sets the category lookup view model.
        /// </summary>
        public TOMCategoryLookupControlViewModel CategoryLookup
        {
            get { return _categoryLookup; }
            set
            {
                Set(() => CategoryLookup, ref _categoryLookup, value);
            }
        }

        /// <summary>
        /// Gets or sets the type lookup view model.
        /// </summary>
        public TOMTypeLookupControlViewModel TypeLookup
        {
            get { return _typeLookup; }
            set
            {
                Set(() => TypeLookup, ref _typeLookup, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel lookup view model.
        /// </summary>
        public VesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set
            {
                Set(() => VesselLookup, ref _vesselLookup, value);
            }
        }

        /// <summary>
        /// List of Maker Smaster Part Search Result.
        /// </summary>
        public InventoryPartSearchCollectionViewModel PartList
        {
            get { return _partList; }
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }

        /// <summary>
        /// Check if any of the inputs are entered for filter
        /// </summary>
        public bool IsAllowFilter
        {
            get
            {
                // Computed from the two lookups, so it raises no change notification of its own;
                // the vessel and system area handlers raise it explicitly.
                return (VesselLookup != null && VesselLookup.SelectedItem != null) || (SystemAreaLookup != null && SystemAreaLookup.SelectedItem != null);
            }
        }

        /// <summary>
        /// The search command
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // CanSearchParts is the predicate, so the search button is re-queried whenever
                // RaiseCommandChanges fires.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchParts, CanSearchParts));
            }
        }

        /// <summary>
        /// The clear command
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                // Clear has no CanExecute predicate, so it is always enabled and
                // RaiseCommandChanges never needs to notify it.
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearchFilter));
            }
        }
        
        /// <summary>
        /// Create an instance of <see cref="InventoryPartsViewModel"/>.
        /// </summary>
        public InventoryPartsViewModel()
            : base("Part Maintainer", "Part Maintainer", new ResourceIcon("PartsGeometry"))
        {
            if (IsInDesignMode)
            {
                
            }
        }
        /// <summary>
        /// Type lookup SelectedItemChanged Datachange Event
        /// </summary>
        /// <param name="selectedItem">Selected iotem</param>
        private void TypeLookup_SelectedItemChanged(PTOMTypeDetailViewModel selectedItem)
        {
            // Type and category changes only refresh the search button's state; they clear
            // nothing.
            RaiseCommandChanges();
        }


        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // Refreshes the derived IsAllowFilter flag, then the command state, then calls
            // ClearFilters. ClearFilters acts only if neither vessel nor system area remains
            // selected. For example, deselecting the vessel while a system area is still chosen
            // keeps the text criteria.
            RaisePropertyChanged(() => IsAllowFilter);

            RaiseCommandChanges();

            ClearFilters();
        }

        /// <summary>
        /// Category Lookup Event
        /// </summary>
        /// <param name="selectedItem">Selected Item</param>
        private void CategoryLookup_SelectedItemChanged(PtomcategoryDetailMainViewModel selectedItem)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// System Area Changed Event
        /// </summary>
        /// <param name="obj">selected item</param>
        private void SystemArea_SelectedItemChanged(LookupViewModel obj)
        {
            // Uses the same sequence as a vessel change, since either lookup on its own satisfies
            // the search precondition.
            RaisePropertyChanged(() => IsAllowFilter);

            RaiseCommandChanges();

            ClearFilters();
        }

        private void SearchParts()
        {
            // Guards again on the predicate and on PartList, which is null before Initialise and
            // after Cleanup.
            if (CanSearchParts() && PartList != null)
            {
                AddIsBusy();
                
                // Each unselected lookup maps to a null id and each blank text field maps to null,
                // so only the chosen criteria filter the results. For example, a selected vessel
                // plus a whitespace Maker yields a filter with only VesselId set.
                PartList.SearchRequest = new PTOMPartFilter
                {
                    VesselId = VesselLookup.SelectedItem == null ? null : VesselLookup.SelectedItem.Entity.Entity.VesselId,
                    CategoryId = CategoryLookup.SelectedItem == null ? null : CategoryLookup.SelectedItem.CatId,
                    TypeId = TypeLookup.SelectedItem == null ? null : TypeLookup.SelectedItem.TypeId,
                    SystemAreaId = SystemAreaLookup.SelectedItem == null ? null : SystemAreaLookup.SelectedItem.Identifier,
                    MakerReferenceNumber = string.IsNullOrWhiteSpace(MakersReferenceNumber) ? null : MakersReferenceNumber,
                    PartName = string.IsNullOrWhiteSpace(PartName) ? null : PartName,
                    PlateSheetNumber = string.IsNullOrWhiteSpace(SheetNumber) ? null : SheetNumber,
                    Maker = string.IsNullOrWhiteSpace(Maker) ? null : Maker
                };
                // The call is not awaited, so the busy state is removed as soon as Refresh
                // returns.
                PartList.Refresh();
                RemoveIsBusy();
            }
        }

        private bool CanSearchParts()
        {

            // Search requires a vessel or a system area selection. Inside this branch, the first
            // disjunct below repeats that test, so the method returns true exactly when one of the
            // two is selected and false otherwise.
            if ((VesselLookup != null && VesselLookup.SelectedItem != null) ||(SystemAreaLookup != null && SystemAreaLookup.SelectedItem != null))
            {
                bool isRemainingPartSearchCriteriaValid = (VesselLookup != null && VesselLookup.SelectedItem != null) || (SystemAreaLookup != null && SystemAreaLookup.SelectedItem != null)
                            || !(string.IsNullOrWhiteSpace(PartName) && string.IsNullOrWhiteSpace(MakersReferenceNumber)
                            && string.IsNullOrWhiteSpace(SheetNumber) && string.IsNullOrWhiteSpace(Maker) && 
                            (CategoryLookup == null || CategoryLookup.SelectedItem == null)) || (TypeLookup != null && TypeLookup.SelectedItem != null);

                return isRemainingPartSearchCriteriaValid;
            }
            return false;
        }

        private void ClearSearchFilter()
        {

            // Each primary lookup's items are cleared and its selection is reset first.
            // ClearFilters, which runs afterwards, then finds both unselected and also resets the
            // text fields, category and type.
            if (VesselLookup != null)
            {
                VesselLookup.Clear();
                VesselLookup.SelectedItem = null;
            }
            if (SystemAreaLookup != null)
            {
                SystemAreaLookup.Clear();
                SystemAreaLookup.SelectedItem = null;
            }


            // Results are emptied only when present; CleanupItems runs before Clear, while the
            // collection still holds the items.
            if (PartList != null && PartList.Any())
            {
                PartList.CleanupItems();
                PartList.Clear();
            }
            ClearFilters();

            // Command state is refreshed last, after every criterion is reset, so search ends up
            // disabled.
            RaiseCommandChanges();
        }

        private void ClearFilters()
        {
            // Acts only when both primary lookups exist and neither has a selection; if either
            // lookup is null, nothing is cleared.
            if (VesselLookup != null && VesselLookup.SelectedItem == null
    && SystemAreaLookup != null && SystemAreaLookup.SelectedItem == null)
            {
                // Going through the property setters raises a change notification and
                // RaiseCommandChanges for each field.
                PartName = null;
                MakersReferenceNumber = null;
                SheetNumber = null;
                Maker = null;

                if (CategoryLookup != null)
                {
                    CategoryLookup.Clear();
                    CategoryLookup.SelectedItem = null;
                }

                if (TypeLookup != null)
                {
                    TypeLookup.Clear();
                    TypeLookup.SelectedItem = null;
                }
            }

        }


        #region Base Members

        /// <summary>
        /// Initialise.
        /// </summary>
        protected override void Initialise()
        {
            // call base method.
            base.Initialise();
            // Children are created here, after base.Initialise. Each lookup is given
            // NavigationContext plus the handler it invokes when its selection changes.
            PartList = new InventoryPartSearchCollectionViewModel(NavigationContext);
            CategoryLookup = new TOMCategoryLookupControlViewModel(NavigationContext, CategoryLookup_SelectedItemChanged,hasDefault:null,defaultTypeId:3);
            TypeLookup = new TOMTypeLookupControlViewModel(NavigationContext, TypeLookup_SelectedItemChanged, loadEmptyRecord:true);
            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged,
                new VesselLookupParameter() { IsFetchActiveUserResVessel = true, IsVesselsCurrentlyInManagement = true });
            SystemAreaLookup = new TOMSystemAreaLookupControlViewModel(NavigationContext, SystemArea_SelectedItemChanged);


        }

        /// <summary>
        /// Raise Can Execute Changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Checks the field so that raising changes before the command is first requested does
            // not create it. After Cleanup the field is null and nothing is raised.
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanup and dispose objects.
        /// </summary>
        public override void Cleanup()
        {

            // Commands are dropped by nulling the fields; a later read of SearchCommand or
            // ClearCommand would create fresh ones.
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }

            if (_clearCommand != null)
            {
                _clearCommand = null;
            }

            // Each child is cleaned up before its property is set to null, and all children are
            // released before base.Cleanup runs.
            if (PartList != null)
            {
                PartList.Cleanup();
                PartList.Clear();
                PartList = null;
            }

            if (CategoryLookup != null)
            {
                CategoryLookup.Cleanup();
                CategoryLookup = null;
            }

            if (TypeLookup != null)
            {
                TypeLookup.Cleanup();
                TypeLookup = null;
            }

            if (VesselLookup != null)
            {
                VesselLookup.Cleanup();
                VesselLookup = null;
            }

            if (SystemAreaLookup != null)
            {
                SystemAreaLookup.Cleanup();
                SystemAreaLookup = null;
            }
            
        base.Cleanup();
           
        }

            #endregion
        }
}
