/*
 * A dialog for picking landed inventory items to map against an ODS gas entry. Refresh stores the
 * navigation parameter, starts loading the ODS category list and registers the part-name check.
 * Search builds or reuses the scroll collection and hands it a new request. Map passes the
 * selected row entities to the parameter's callback and closes. Search depends on _parameter and
 * its MenuItem, so Refresh must have run with an EnvironmentalManagementParameter first. Row
 * selection changes flow back through RaiseSelectedItemsChanged so Map's enabled state follows
 * them.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
namespace EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement
{
    public partial class MapOdsGasLandedItemsViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Set only by Refresh. Its MenuItem supplies the vessel identifier, SharedObject supplies
        /// ids to pre-select and OnMapLandedItemsSelect receives the result.
        /// </summary>
        EnvironmentalManagementParameter _parameter;
        #endregion

        #region Common

        #region Public Properties
        LandedInventoryScrollCollectionViewModel _items;
        /// <summary>
        /// Stays null until the first valid search, and is replaced with null again by Cleanup.
        /// </summary>
        public LandedInventoryScrollCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }


        public string PartName
        {
            get => _partName;
            set { Set(() => PartName, ref _partName, value); }
        }
        public string DrawingPosition
        {
            get => _drawingPosition;
            set { Set(() => DrawingPosition, ref _drawingPosition, value); }
        }
        public string MakerReferenceNumber
        {
            get => _makerReferenceNumber;
            set { Set(() => MakerReferenceNumber, ref _makerReferenceNumber, value); }
        }

        List<CategoriesDetail> _categoryList;
        public List<CategoriesDetail> OdsCategoryList
        {
            get { return _categoryList; }
            set { Set(() => OdsCategoryList, ref _categoryList, value); }
        }

        CategoriesDetail _selectedODSCategory;
        public CategoriesDetail SelectedODSCategory
        {
            get { return _selectedODSCategory; }
            set { Set(() => SelectedODSCategory, ref _selectedODSCategory, value); }
        }

        #endregion
       

        #region Public Methods

        protected override void Refresh(object parameter)
        {
            // Any other parameter type is ignored, leaving the earlier state in place.
            if (parameter != null && parameter is EnvironmentalManagementParameter)
            {
                _parameter = parameter as EnvironmentalManagementParameter;

                // A fresh token is obtained for this refresh, so the category load is tied to it
                // rather than to a token from an earlier refresh.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                // Not awaited. Refresh returns before the categories arrive, and the
                // OdsCategoryList setter notifies the view when they land.
                var t = GetEnvironmentCategoryList(token);
                AddValidaion();
            }
        }

        #endregion

        #region Private Methods

        #region Commands

        RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(ExecuteSearch, CanExecuteSearch));
            }
        }

        RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ExecuteClear));
            }
        }

        RelayCommand _mapCommand;
        public RelayCommand MapCommand
        {
            get
            {
                return _mapCommand ?? (_mapCommand = new RelayCommand(ExecuteMap, CanExecuteMap));
            }
        }

        /// <summary>
        /// Only the map command is raised here; the rest is left to the base.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_mapCommand != null) _mapCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        string _partName;
        string _drawingPosition;
        string _makerReferenceNumber;

        private void ExecuteMap()
        {
            // The callback gets only selected rows already loaded into Items, as their underlying
            // entities. The dialog closes whether or not it was called.
            if (_parameter != null && _parameter.OnMapLandedItemsSelect != null && CanExecuteMap())
            {
                _parameter.OnMapLandedItemsSelect(Items
                    .Where(x => x.IsSelected)
                    .Select(x => x.Entity)
                    .ToList());
            }
            Close();
        }

        /// <summary>
        /// A changed row selection changes whether Map can run.
        /// </summary>
        private void RaiseSelectedItemsChanged(List<LandedInventoryItemForODSResponseViewModel> selectedItems)
        {
            // The list itself is not used; only Map's enabled state depends on it.
            RaiseCommandChanges();
        }

        /// <summary>
        /// A search needs the vessel the dialog was opened for.
        /// </summary>
        private bool CanExecuteSearch()
        {
            return _parameter != null && _parameter.MenuItem != null;
        }

        private bool CanExecuteMap()
        {
            // Only loaded pages are checked, so a pre-selected row on a page not yet fetched does
            // not enable Map.
            return Items != null && Items.Any(x => x.IsSelected);
        }

        private void AddValidaion()
        {
            // The rule returns a message when PartName is blank and null when it is valid. A blank
            // part name therefore makes Validate fail and blocks Search.
            base.AddPropertyValidation(() => PartName, () =>
            {
                if (String.IsNullOrWhiteSpace(PartName))
                {
                    return "Part name cannot be blank.";
                }
                return null;

            });

        }

        private async Task GetEnvironmentCategoryList(CancellationToken cancelToken)
        {
            try
            {
                // Asks only for ODS categories, filtered by the vessel-type-list key.
                EnvironmentCategoryRequest request = new EnvironmentCategoryRequest
                {
                    CategoriesTypeEnum = new List<EnvironmentCategoriesType>
                    {
                        EnvironmentCategoriesType.ODS,

                    },
                    Parameter1List = new List<string>()
                  {
                      EnvironmentCategoryParameter1.VesselTypeList.GetKeyValue()
                  }
                };
                // On cancellation the previous list is kept, because the assignment never runs.
                OdsCategoryList = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(request, cancelToken);

            }
            catch (OperationCanceledException) { }
        }

        private void ExecuteSearch()
        {
            if (Validate())
            {
                // The first search creates the collection for the vessel and wires its selection
                // callback. Later searches reuse it, so pre-selected ids are read from
                // SharedObject only at creation.
                if (Items == null)
                {
                    Items = new LandedInventoryScrollCollectionViewModel(NavigationContext, _parameter.MenuItem.Identifier);
                    Items.RaiseSelectedItemsChanged = RaiseSelectedItemsChanged;

                    //Setting Ids to be Select
                    if (_parameter != null && _parameter.SharedObject != null && _parameter.SharedObject is List<string>)
                    {
                        Items.IdsToBeSelected = _parameter.SharedObject as List<string>;
                    }
                }

                // A new request on every search replaces the previous filters, and a null category
                // sends no gas type filter.
                Items.SearchRequest = new LandedInventoryItemForODSRequest
                {
                    DrawingPosition = DrawingPosition,
                    Maker = MakerReferenceNumber,
                    PartName = PartName,
                    VesselId = _parameter.MenuItem.Identifier,
                    OdsGasTypeId = SelectedODSCategory != null ? SelectedODSCategory.EncId : null
                };
                // Reloads from the first page using the request just set.
                Items.Refresh();
            }
        }

        private void ExecuteClear()
        {
            PartName = null;
            DrawingPosition = null;
            MakerReferenceNumber = null;
            SelectedODSCategory = null;

            // Items is emptied but kept, so the next search reuses the same collection. Its
            // SearchRequest still holds the old filters until that search replaces it.
            if (Items != null && Items.Any())
            {
                Items.Clear();
            }

        }
        #endregion

        /// <summary>
        /// The child collection is cleaned up before its reference is dropped. The nulled command
        /// fields are rebuilt lazily if their properties are read again.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            if (OdsCategoryList != null)
            {
                OdsCategoryList.Clear();
                OdsCategoryList = null;
            }

            SelectedODSCategory = null;

            _searchCommand = null;
            _mapCommand = null;

            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
