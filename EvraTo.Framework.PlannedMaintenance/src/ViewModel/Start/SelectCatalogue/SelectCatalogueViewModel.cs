/*
 * Lets the user pick a catalogue available to a vessel, browse its sections and parts, enter
 * required quantities and pass the chosen lines on to requisition creation. RefreshAsync reads the
 * vessel id and currency from OrderLineParameters, loads the vessel's catalogue rows, merges them
 * by catalogue id into AvailableCatalogueList and creates PartList with two callbacks. Choosing a
 * catalogue drops any selected lines, then loads the catalogue header, its mapped components and
 * its section tree in that order. Choosing a section, or finding that the catalogue has none,
 * loads items into PartList. Quantity edits on items flow through QuantityRequiredChanged into
 * SelectedPartList, which outlives PartList reloads and supplies the lines handed to the
 * requisition view.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Catalogue;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.SelectCatalogue
{
    /// <summary>
    /// Navigation view model with the title "Select Catalogue". Its busy counter, cancellation
    /// token, validation and dirty tracking come from BaseNavigationViewModel. Every service load
    /// here is wrapped in AddIsBusy and RemoveIsBusy, and each load swallows only
    /// OperationCanceledException.
    /// </summary>
    internal class SelectCatalogueViewModel : BaseNavigationViewModel
    {
        #region Member Variables

        /// <summary>
        /// Assigned only in ExtractParameters. Used in the available-catalogue request, the
        /// mapped-component request, the PartList constructor and the requisition parameters.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Incremented only when an item gets its first order line number, so line numbers follow
        /// the order in which quantities were first entered. For example, the first part given a
        /// quantity gets 1 and the next gets 2. The counter is never decreased.
        /// </summary>
        private int _orderSequenceCount = 0;

        /// <summary>
        /// Raw rows from the service. Several rows can share a CatId, one per component or system
        /// area mapping, and SetCatalogueList merges them into one entry per catalogue.
        /// </summary>
        private List<AvailableCatalogResponse> _availableCatalogues;

        private CatalogueItemScrollCollectionViewModel _partList;

        /// <summary>
        /// Loaded per selected catalogue. Its GoToMarketPlace flag is copied to SelectedCatalogue,
        /// and NavigateToCreateRequisition reads its CatType to choose the order type.
        /// </summary>
        private CatalogueHeaderDetail _catalogueHeaderDetail;

        /// <summary>
        /// There is no setter, so ExtractParameters raises the CurrencyName change itself after
        /// writing this field.
        /// </summary>
        private string _currencyName;
        /// <summary>
        /// When not blank, GetCatalogueMappedComponent prefers the mapped component with this id
        /// before it falls back to the first component flagged as mapped to the catalogue.
        /// </summary>
        private string _componentId;

        #endregion Member Variables

        #region Binding Properties

        /// <summary>
        /// Parts with an entered quantity, matched by CidId. It is kept while PartList is cleared
        /// and reloaded for another section, so quantities can be restored onto reloaded items. It
        /// is emptied when the catalogue changes.
        /// </summary>
        private SpecialisedObservableCollection<CatalogueItemDetailsResponseViewModel> _selectedPartList;

        /// <summary>
        /// The system-area tree starts open.
        /// </summary>
        private bool _isSystemAreaTreeOpen = true;

        /// <summary>
        /// Created on first use in MaintainSelectedPartList, so it is null until the first quantity
        /// change.
        /// </summary>
        public SpecialisedObservableCollection<CatalogueItemDetailsResponseViewModel> SelectedPartList
        {
            get { return _selectedPartList; }
            set
            {
                Set(() => SelectedPartList, ref _selectedPartList, value);
            }
        }

        public CatalogueItemScrollCollectionViewModel PartList
        {
            get { return _partList; }
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }

        public string CurrencyName
        {
            get { return _currencyName; }
        }

        private List<AvailableCatalogResponseViewModel> _availableCatalogueList;

        /// <summary>
        /// Rebuilt as a new list by SetCatalogueList on each refresh that returns catalogues.
        /// </summary>
        public List<AvailableCatalogResponseViewModel> AvailableCatalogueList
        {
            get { return _availableCatalogueList; }
            set
            {
                Set(() => AvailableCatalogueList, ref _availableCatalogueList, value);
            }
        }

        private AvailableCatalogResponseViewModel _selectedCatalogue;

        /// <summary>
        /// The MvvmLight Set returns true only when the value actually changes. Choosing the same
        /// catalogue again therefore does not clear the selected lines or reload anything.
        /// </summary>
        public AvailableCatalogResponseViewModel SelectedCatalogue
        {
            get { return _selectedCatalogue; }
            set
            {
                if (Set(() => SelectedCatalogue, ref _selectedCatalogue, value))
                {
                    OnSelectedCatalogueChanged();
                }
            }
        }

        /// <summary>
        /// Holds a single root node named after the catalogue. Its children are the parent
        /// sections, each holding its own sub-sections, as built in GetCatalogueSectionDetail.
        /// </summary>
        private SpecialisedObservableCollection<CatalogueSectionDetailViewModel> _sectionsGroupTree;

        public SpecialisedObservableCollection<CatalogueSectionDetailViewModel> SectionsGroupTree
        {
            get { return _sectionsGroupTree; }
            set
            {
                Set(() => SectionsGroupTree, ref _sectionsGroupTree, value);
            }
        }

        CatalogueSectionDetailViewModel _selectedSectionGroup;

        /// <summary>
        /// A real change starts an item load for the new section through
        /// OnSelectionSectionGroupChanged. The load is not awaited.
        /// </summary>
        public CatalogueSectionDetailViewModel SelectedSectionGroup
        {
            get { return _selectedSectionGroup; }
            set
            {
                if (Set(() => SelectedSectionGroup, ref _selectedSectionGroup, value))
                {
                    OnSelectionSectionGroupChanged();
                }
            }
        }

        bool _isSectionGroupBoxVisible;

        /// <summary>
        /// True when the selected catalogue has sections. It is false when items are loaded for the
        /// whole catalogue without a section.
        /// </summary>
        public bool IsSectionGroupBoxVisible
        {
            get { return _isSectionGroupBoxVisible; }
            set
            {
                Set(() => IsSectionGroupBoxVisible, ref _isSectionGroupBoxVisible, value);
            }
        }

        bool _isSectionImagePreviewVisible;

        /// <summary>
        /// Shown only for a section with a non-blank id that is not the "Unassigned" group.
        /// </summary>
        public bool IsSectionImagePreviewVisible
        {
            get { return _isSectionImagePreviewVisible; }
            set { Set(() => IsSectionImagePreviewVisible, ref _isSectionImagePreviewVisible, value); }
        }

        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }

        bool _isCatalogueImagePreviewVisible;

        /// <summary>
        /// Set by CatalogueItemsChanged from whether the selected item has an EttId.
        /// </summary>
        public bool IsCatalogueImagePreviewVisible
        {
            get { return _isCatalogueImagePreviewVisible; }
            set { Set(() => IsCatalogueImagePreviewVisible, ref _isCatalogueImagePreviewVisible, value); }
        }

        private SpecialisedObservableCollection<CatalogueMappedComponentResponse> _mappedComponents;

        /// <summary>
        /// Null when the selected catalogue returned no mapped components.
        /// </summary>
        public SpecialisedObservableCollection<CatalogueMappedComponentResponse> MappedComponents
        {
            get { return _mappedComponents; }
            set
            {
                Set(() => MappedComponents, ref _mappedComponents, value);
            }
        }

        CatalogueMappedComponentResponse _selectedComponent;

        /// <summary>
        /// The create command's can-execute is re-queried on each change. The Validate call in
        /// NavigateToCreateRequisition requires a value here, and its component fields are copied
        /// onto every requisition line.
        /// </summary>
        public CatalogueMappedComponentResponse SelectedComponent
        {
            get { return _selectedComponent; }
            set
            {
                if (Set(() => SelectedComponent, ref _selectedComponent, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        int _linesSelectedCount = 0;

        /// <summary>
        /// Count of selected lines whose quantity is neither null nor zero, recomputed by
        /// RefreshOrderLineSelected.
        /// </summary>
        public int LinesSelectedCount
        {
            get { return _linesSelectedCount; }
            set
            {
                Set(() => LinesSelectedCount, ref _linesSelectedCount, value);
            }
        }

        bool _showSelectedLinesParts = false;

        /// <summary>
        /// Flipped by ViewHideSelectedCatalogItems. It also switches which test
        /// CanViewHideSelectedCatalogItems applies.
        /// </summary>
        public bool ShowSelectedLinesParts
        {
            get { return _showSelectedLinesParts; }
            set
            {
                Set(() => ShowSelectedLinesParts, ref _showSelectedLinesParts, value);
            }
        }
        /// <summary>
        /// Each command is created lazily on first read and then cached. Cleanup nulls the fields,
        /// so a later read would create a fresh command.
        /// </summary>
        private RelayCommand _navigateURLCommand;

        public RelayCommand NavigateURLCommand
        {
            get
            {
                return _navigateURLCommand = _navigateURLCommand ?? new RelayCommand(NavigateURL);
            }
        }

        private RelayCommand _showSectionImagePreviewCommand;

        public RelayCommand ShowSectionImagePreviewCommand
        {
            get
            {
                return _showSectionImagePreviewCommand = _showSectionImagePreviewCommand ?? new RelayCommand(ShowSectionImagePreview, CanShowSectionImagePreview);
            }
        }

        private RelayCommand _showCatalogueImagePreviewCommand;

        public RelayCommand ShowCatalogueImagePreviewCommand
        {
            get
            {
                return _showCatalogueImagePreviewCommand = _showCatalogueImagePreviewCommand ?? new RelayCommand(ShowCatalogueImagePreview, CanShowCatalogueImagePreview);
            }
        }

        private RelayCommand _createRequisitionCommand;

        public RelayCommand CreateRequisitionCommand
        {
            get
            {
                return _createRequisitionCommand = _createRequisitionCommand ?? new RelayCommand(NavigateToCreateRequisition, CanCreateRequisition);
            }
        }

        private RelayCommand _viewHideSelectedCatalogItemsCommand;

        public RelayCommand ViewHideSelectedCatalogItemsCommand
        {
            get
            {
                return _viewHideSelectedCatalogItemsCommand = _viewHideSelectedCatalogItemsCommand ?? new RelayCommand(ViewHideSelectedCatalogItems, CanViewHideSelectedCatalogItems);
            }
        }

        #endregion Binding Properties

        #region Constructor

        /// <summary>
        /// In design mode an empty PartList is created here. At run time PartList exists only after
        /// SetCatalogueList has found catalogues.
        /// </summary>
        public SelectCatalogueViewModel()
               : base("Select Catalogue", "Select Catalogue")
        {
            if (IsInDesignMode)
            {
                PartList = new CatalogueItemScrollCollectionViewModel();
            }
        }

        #endregion Constructor

        #region Virtual Methods

        /// <summary>
        /// Runs before any refresh. The tree must exist because GetCatalogueSectionDetail clears it
        /// and adds to it rather than creating it.
        /// </summary>
        protected override void Initialise()
        {
            CreateValidation();
            SectionsGroupTree = new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>(NavigationContext);
        }

        /// <summary>
        /// The order matters: parameters first, because the catalogue request uses _vesselId.
        /// SetCatalogueList runs only after the awaited load has filled _availableCatalogues.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetAvailableCatalogues();
            SetCatalogueList();
        }

        /// <summary>
        /// Re-queries the four commands that have a can-execute predicate. NavigateURLCommand has
        /// none and is not included. The base class is then given its turn.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (ShowSectionImagePreviewCommand != null)
            {
                ShowSectionImagePreviewCommand.RaiseCanExecuteChanged();
            }

            if (CreateRequisitionCommand != null)
            {
                CreateRequisitionCommand.RaiseCanExecuteChanged();
            }

            if (ShowCatalogueImagePreviewCommand != null)
            {
                ShowCatalogueImagePreviewCommand.RaiseCanExecuteChanged();
            }

            if (ViewHideSelectedCatalogItemsCommand != null)
            {
                ViewHideSelectedCatalogItemsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion Virtual Methods

        #region Private Methods

        /// <summary>
        /// Any other parameter type is ignored, and the earlier vessel id and currency stay in
        /// place.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is OrderLineParameters param)
            {
                _vesselId = param.VesselId;
                _currencyName = param.CurrencyName;
                RaisePropertyChanged(() => CurrencyName);
            }
        }

        /// <summary>
        /// Get Available Catalogues
        /// </summary>
        private async Task GetAvailableCatalogues()
        {
            // The busy counter is always balanced by RemoveIsBusy in the finally block, even when
            // the call throws.
            AddIsBusy();

            // The previous token is released before a new one is created. This same token slot is
            // shared with GetCatalogSectionAndMappedComponent.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            var request = new AvailableCatalogRequest()
            {
                VesselId = _vesselId
            };

            try
            {
                // On cancellation the exception is swallowed and _availableCatalogues keeps its
                // earlier value. Other exceptions reach RefreshAsync after the busy counter is
                // decremented.
                _availableCatalogues = await VMService.DataService.VesselPMSService.GetAvailableCatalogsForVessel(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Does nothing on a null or empty result. AvailableCatalogueList and PartList then keep
        /// whatever they held before.
        /// </summary>
        private void SetCatalogueList()
        {
            if (_availableCatalogues != null && _availableCatalogues.Any())
            {
                AvailableCatalogueList = new List<AvailableCatalogResponseViewModel>();
                // One group per distinct CatId. Each group becomes one list entry, in the order
                // the ids first appear.
                var CatalogueIds = _availableCatalogues.GroupBy(x => x.CatId).ToList();

                foreach (var record in CatalogueIds)
                {
                    if (record.Any())
                    {
                        // The first row with this CatId supplies the catalogue data. The lists
                        // below gather names from every row with the same CatId.
                        AvailableCatalogueList.Add(new AvailableCatalogResponseViewModel(_availableCatalogues.FirstOrDefault(x => x.CatId == record.FirstOrDefault().CatId), NavigationContext, false)
                        {
                            // For example, rows for one CatId of (component "Pump", no area), (no
                            // component, no area) and (component "Valve", area "Deck") give
                            // MappedComponents [Pump, Valve], SystemAreas [Deck], and both flags
                            // true. Duplicate names are kept. Blank names are skipped.
                            MappedComponents = _availableCatalogues.Any(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record.FirstOrDefault().CatId) ? _availableCatalogues.Where(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record.FirstOrDefault().CatId).Select(a => a.ComponentName).ToList() : new List<string>(),
                            SystemAreas = _availableCatalogues.Any(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record.FirstOrDefault().CatId) ? _availableCatalogues.Where(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record.FirstOrDefault().CatId).Select(a => a.SystemAreaName).ToList() : new List<string>(),
                            AreComponentMapped = _availableCatalogues.Any(z => !string.IsNullOrWhiteSpace(z.ComponentName) && z.CatId == record.FirstOrDefault().CatId),
                            AreSystemAreasMapped = _availableCatalogues.Any(z => !string.IsNullOrWhiteSpace(z.SystemAreaName) && z.CatId == record.FirstOrDefault().CatId)
                        });
                    }
                }

                // A new PartList is created on each refresh that finds catalogues. Item selection
                // is routed to CatalogueItemsChanged, and completion of each item load is routed
                // to PartListLoaded.
                PartList = new CatalogueItemScrollCollectionViewModel(NavigationContext, _vesselId)
                {
                    SelectedItemChanged = CatalogueItemsChanged,
                    OnRefreshComplete = PartListLoaded
                };
            }
        }

        /// <summary>
        /// Runs after each PartList load. It hooks every item's quantity callback, restores
        /// quantities and line numbers from SelectedPartList by CidId, moves the restored items to
        /// the top and selects the first item.
        /// </summary>
        private void PartListLoaded()
        {
            PartList.SelectedCatalog = SelectedCatalogue;
            if (PartList != null && PartList.Any())
            {
                PartList.ToList().ForEach(x =>
                {
                    // Called on each loaded item here, and again on every item after the list is
                    // reordered below.
                    x.SetStartMarkDirty();
                    x.RaiseQuantityRequiredChanged = QuantityRequiredChanged;
                });

                if (_selectedPartList != null && _selectedPartList.Any())
                {
                    _selectedPartList.ToList().ForEach(x =>
                    {
                        // Items are matched by CidId, because loaded items and stored selections
                        // are compared by id rather than by reference.
                        var part = PartList.FirstOrDefault(y => y.CidId == x.CidId);
                        if (part != null)
                        {
                            part.RequiredQuantity = x.RequiredQuantity;
                            part.OrderLineNumber = x.OrderLineNumber;
                            // Flags the item so the reorder below moves it ahead of the unselected
                            // parts.
                            part.IsSorted = true;
                        }
                    });
                }
            }

            if (PartList != null)
            {
                // Sorting on a bool in descending order puts true first. LINQ ordering is stable,
                // so each half keeps its loaded order. For example, [A, B*, C, D*] becomes [B*,
                // D*, A, C].
                var tempList = PartList.OrderByDescending(part => part.IsSorted).ToList();
                // The sorted copy is taken before the collection is emptied, so the same items are
                // added back in the new order.
                PartList.RemoveRange(PartList.ToList());
                if (tempList != null && tempList.Any())
                    PartList.AddRange(tempList);

                PartList.ToList().ForEach(x => x.SetStartMarkDirty());
                PartList.SelectedItem = PartList.FirstOrDefault();
            }

            // Recounts the selected lines after the quantities have been restored.
            RefreshOrderLineSelected();
        }

        /// <summary>
        /// The selected lines belong to the previous catalogue, so they are dropped and the count
        /// falls to 0. PartList is emptied and pointed at the new catalogue.
        /// </summary>
        private void OnSelectedCatalogueChanged()
        {
            if (_selectedPartList != null)
                _selectedPartList.Clear();

            RefreshOrderLineSelected();

            if (PartList != null)
            {
                PartList.Clear();
                PartList.TotalCatalogItems = 0;
                PartList.SelectedCatalog = SelectedCatalogue;
            }

            // The load is started but not awaited. RaiseCommandChanges below therefore runs before
            // the header, components and sections have arrived.
            if (SelectedCatalogue != null)
                _ = GetCatalogSectionAndMappedComponent();

            RaiseCommandChanges();
        }

        /// <summary>
        /// One token is shared by the three loads, and they run in order. The header comes first
        /// for GoToMarketPlace and the catalogue type, then the components, and last the sections,
        /// which may start an item load themselves.
        /// </summary>
        private async Task GetCatalogSectionAndMappedComponent()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();

            var cancellationToken = CreateCurrentCancelationToken();

            try
            {
                await GetCatalogueHeaderDetail(cancellationToken);

                await GetCatalogueMappedComponent(cancellationToken);

                await GetCatalogueSectionDetail(cancellationToken);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetCatalogueHeaderDetail(CancellationToken cancellationToken)
        {
            try
            {
                // Skipped when no catalogue is selected or its CatId is blank.
                if (SelectedCatalogue != null && !string.IsNullOrWhiteSpace(SelectedCatalogue.CatId))
                {
                    var service = VMService.DataService.PurchasingDataserviceAPI;

                    _catalogueHeaderDetail = await service.GetCatalogueDetailById(new GetCatalogueDetailByIdRequest() { CatalogueId = SelectedCatalogue.CatId }, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }

            // Reached also when the call was skipped or cancelled. The flag is copied onto the
            // selected catalogue view model, where NavigateToCreateRequisition reads it.
            if (_catalogueHeaderDetail != null)
            {
                SelectedCatalogue.GoToMarketPlace = _catalogueHeaderDetail.CatGoToMarketPlace;
            }
        }

        private async Task GetCatalogueMappedComponent(CancellationToken cancellationToken)
        {
            List<CatalogueMappedComponentResponse> result = null;

            var request = new CatalogueMappedComponentRequest()
            {
                VesId = _vesselId,
                CatId = SelectedCatalogue.CatId
            };

            try
            {
                // Requires a selected catalogue, a CatId and a vessel id. Otherwise result stays
                // null and the else branch below runs.
                if (SelectedCatalogue != null && !string.IsNullOrWhiteSpace(SelectedCatalogue.CatId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    result = await VMService.DataService.SSCatalogueAPI.GetCatalogueMappedComponents(request, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            // Cleared first so that a component from the previous catalogue does not stay
            // selected. The order of preference is the _componentId match, then the first
            // component flagged as mapped. Otherwise it stays null, and validation then stops
            // requisition creation.
            SelectedComponent = null;
            if (result != null && result.Any())
            {
                MappedComponents = new SpecialisedObservableCollection<CatalogueMappedComponentResponse>(NavigationContext, result);

                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    SelectedComponent = MappedComponents.FirstOrDefault(x => x.ComponentId == _componentId);
                }

                if (SelectedComponent == null)
                {
                    SelectedComponent = MappedComponents.FirstOrDefault(x => x.IsMappedToCatalogue);
                }
            }
            else
            {
                // Also reached when the call was skipped or cancelled, so the alert is shown in
                // those cases too.
                MappedComponents = null;
                VMService.DialogService.Alert("Selected catalogue has no mapped components.");
            }

            if (SelectedCatalogue != null)
            {
                // Overwrites the flag computed in SetCatalogueList with the outcome of this call.
                SelectedCatalogue.AreComponentMapped = MappedComponents != null && MappedComponents.Any();
            }
        }

        private async Task GetCatalogueSectionDetail(CancellationToken cancellationToken)
        {
            List<CatalogueSectionDetail> result = null;

            try
            {
                if (SelectedCatalogue != null && !string.IsNullOrWhiteSpace(SelectedCatalogue.CatId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetCatalogueSectionDetail(SelectedCatalogue.CatId, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }

            // A null or empty result, including after cancellation, goes to the else branch. There
            // the box is hidden and items are loaded for the whole catalogue.
            if (result != null && result.Any())
            {
                SectionsGroupTree.Clear();
                // The root node wraps an empty CatalogueSectionDetail and shows only the catalogue
                // name. Every parent section is added beneath it.
                SectionsGroupTree.Add(new CatalogueSectionDetailViewModel(new CatalogueSectionDetail(), NavigationContext, RaiseCommandChanges)
                {
                    SectionsName = SelectedCatalogue.CatalogName,
                    IsExpanded = true
                });
                IsSectionGroupBoxVisible = true;

                // Groups are keyed by parent id. GroupBy keeps the order of first appearance, so
                // sorting by name first orders the groups by name. For example, parents "Hull" and
                // "Engine" give Engine first.
                var newGroup = result.OrderBy(y => y.ParentSectionName).GroupBy(x => x.ParentSectionId).ToList();

                if (SectionsGroupTree.FirstOrDefault().ChildSectionGroup == null)
                {
                    SectionsGroupTree.FirstOrDefault().ChildSectionGroup = new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>();
                }

                foreach (var record in newGroup)
                {
                    // Rows with a blank parent id are left out of the tree.
                    if (record.Any() && !string.IsNullOrWhiteSpace(record.Key) && result.Any(x => x.ParentSectionId == record.Key))
                    {
                        var parentSection = result.FirstOrDefault(x => x.ParentSectionId == record.Key);

                        // Each parent node takes its data from the first row of its group.
                        SectionsGroupTree.FirstOrDefault().ChildSectionGroup.Add(new CatalogueSectionDetailViewModel(parentSection, NavigationContext, RaiseCommandChanges, parentSection.ParentSectionId)
                        {
                            SectionsName = parentSection.ParentSectionName,
                            SectionsId = parentSection.ParentSectionId,
                            IsRootNode = true,
                            ParentSectionId = parentSection.ParentSectionId,
                            ParentSectionName = parentSection.ParentSectionName,
                            SectionDocumentId = parentSection.SectionDocumentId,
                            SectionCloudDocumentStatus = parentSection.SectionCloudDocumentStatus,

                            ChildSectionGroup = record.Key == "Unassigned" ? new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>() : new SpecialisedObservableCollection<CatalogueSectionDetailViewModel>(GetSubSectionCategory(result.Where(x => x.ParentSectionId == record.Key).ToList()))
                        });
                    }
                }

                if (SectionsGroupTree != null && SectionsGroupTree.Any())
                {
                    // Selecting the root goes through the SelectedSectionGroup setter, which
                    // starts the item load for the root.
                    SelectedSectionGroup = SectionsGroupTree.FirstOrDefault();
                }
            }
            else
            {
                IsSectionGroupBoxVisible = false;

                await GetCatalogItems();
            }
        }

        /// <summary>
        /// Builds one node per distinct SectionId among the given rows of one parent. Groups come
        /// in section-name order, and each node takes its data from the first row with that id.
        /// </summary>
        private List<CatalogueSectionDetailViewModel> GetSubSectionCategory(List<CatalogueSectionDetail> sections)
        {
            List<CatalogueSectionDetailViewModel> category = new List<CatalogueSectionDetailViewModel>();
            var newGroup = sections.OrderBy(y => y.SectionName).GroupBy(x => x.SectionId).ToList();

            foreach (var record in newGroup)
            {
                if (record.Any() && sections.Any(x => x.SectionId == record.Key))
                {
                    var section = sections.FirstOrDefault(x => x.SectionId == record.Key);
                    category.Add(new CatalogueSectionDetailViewModel(section, NavigationContext, RaiseCommandChanges, section.SectionId)
                    {
                        SectionsName = section.SectionName,
                        SectionsId = section.SectionId,
                        SectionsParentId = record.Key,
                        ParentSectionId = section.ParentSectionId,
                        ParentSectionName = section.ParentSectionName,
                        SectionDocumentId = section.SectionDocumentId,
                        SectionCloudDocumentStatus = section.SectionCloudDocumentStatus
                    });
                }
            }

            return category;
        }

        /// <summary>
        /// Property setters cannot await, so the asynchronous load is started and its task
        /// discarded.
        /// </summary>
        private void OnSelectionSectionGroupChanged()
        {
            _ = OnSelectionSectionGroupChangedAsync();
        }

        private async Task OnSelectionSectionGroupChangedAsync()
        {
            // The old section's items are removed before the new section id is set.
            if (PartList != null)
                PartList.Clear();

            if (SelectedSectionGroup != null)
            {
                PartList.SelectedCatalog = SelectedCatalogue;
                // The section id is set before GetCatalogItems, so the load fetches that section's
                // items.
                PartList.SectionId = SelectedSectionGroup.SectionsId;

                if (!string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId))
                {
                    // Attachments are refreshed only for nodes with an id. The root node is
                    // skipped.
                    SelectedSectionGroup.Attachments.Refresh();
                }

                IsSectionImagePreviewVisible = !string.IsNullOrWhiteSpace(SelectedSectionGroup.SectionsId) && SelectedSectionGroup.SectionsId != "Unassigned";

                await GetCatalogItems();
            }
        }

        /// <summary>
        /// No-op when PartList is null, which happens when no catalogues were found. The busy
        /// counter is balanced in the finally block.
        /// </summary>
        private async Task GetCatalogItems()
        {
            if (PartList != null)
            {
                AddIsBusy();

                try
                {
                    await PartList.GetCatalogItems();
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Runs whenever the PartList selection changes. An item's attachments collection is
        /// created and refreshed once, on its first selection with a non-blank EttId. Later
        /// selections reuse the collection.
        /// </summary>
        private void CatalogueItemsChanged()
        {
            if (PartList != null && PartList.SelectedItem != null && !string.IsNullOrWhiteSpace(PartList.SelectedItem.EttId))
            {
                if (PartList.SelectedItem.Attachments == null)
                {
                    // The item's pictures are loaded using its CidId as the source id.
                    PartList.SelectedItem.Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                    {
                        SourceId = PartList.SelectedItem.CidId,
                        IsFinalSave = true,
                        IsInlineEditing = false,
                        DocumentSubModule = SubModule.CatalogueItem,
                        Category = DocumentCategory.CatalogueItemPictures,
                        EtxId = "GLAS00000106"
                    })
                    {
                        OnRefreshComplete = OnCatalogueDocumentLoaded
                    };

                    PartList.SelectedItem.Attachments.Refresh();
                }

                // Set as soon as the item has an EttId, before any image has loaded. The preview
                // command additionally requires ImageAttachment.
                IsCatalogueImagePreviewVisible = true;
            }
            else
            {
                IsCatalogueImagePreviewVisible = false;
            }
        }

        private void OnCatalogueDocumentLoaded()
        {
            // The selection may have moved since the load started, so every item whose
            // attachments are loaded and that has no image yet gets its first attachment.
            if (PartList != null)
            {
                // FirstOrDefault gives null for an item with no attachments, so that item stays
                // without an image and is checked again on the next load callback.
                foreach (var item in PartList.Where(x => x != null && x.Attachments != null && x.ImageAttachment == null))
                {
                    item.ImageAttachment = item.Attachments.FirstOrDefault();
                }
            }
        }

        private void NavigateURL()
        {
            if (SelectedCatalogue != null && !string.IsNullOrWhiteSpace(SelectedCatalogue.CatalogURL))
            {
                string weblink = SelectedCatalogue.CatalogURL;
                if (!(weblink.StartsWith("http") || weblink.StartsWith("\\")))
                {
                    weblink = "http://" + weblink;
                }
                _ = StartProcessInBackground(weblink);
            }
        }

        /// <summary>
        /// Process.Start runs on a pool thread so the caller does not wait for it. A Win32Exception
        /// is swallowed and yields a null process. The caller discards the task.
        /// </summary>
        private Task<Process> StartProcessInBackground(string weblink)
        {
            return Task<Process>.Factory.StartNew(() =>
            {
                Process browsers = null;
                try
                {
                    browsers = Process.Start(weblink);
                }
                catch (Win32Exception)
                {
                }

                return browsers;
            });
        }

        /// <summary>
        /// Requires at least one attachment, so the FirstOrDefault calls in ShowSectionImagePreview
        /// return an item when the command runs.
        /// </summary>
        private bool CanShowSectionImagePreview()
        {
            return SelectedSectionGroup != null && SelectedSectionGroup.Attachments != null && SelectedSectionGroup.Attachments.Any();
        }

        private void ShowSectionImagePreview()
        {
            _ = ShowImagePreviewAsync(SelectedSectionGroup.Attachments.FirstOrDefault().EttId, DocumentCategory.FullView, SelectedSectionGroup.Attachments.FirstOrDefault().CloudFileName, SelectedSectionGroup.SectionsName);
        }

        private bool CanShowCatalogueImagePreview()
        {
            // Requires ImageAttachment, which OnCatalogueDocumentLoaded sets, because
            // ShowCatalogueImagePreview reads its CloudFileName.
            return PartList != null && PartList.SelectedItem != null && PartList.SelectedItem.ImageAttachment != null && !string.IsNullOrWhiteSpace(PartList.SelectedItem.EttId);
        }

        private void ShowCatalogueImagePreview()
        {
            _ = ShowImagePreviewAsync(PartList.SelectedItem.EttId, DocumentCategory.FullView,
                PartList.SelectedItem.ImageAttachment.CloudFileName, PartList.SelectedItem.PartName);
        }

        /// <summary>
        /// Does nothing for a blank ettId. The image editor view opens only when an image came
        /// back. A cancellation leaves imageSource null, and nothing is shown.
        /// </summary>
        private async Task ShowImagePreviewAsync(string ettId, DocumentCategory docCategory, string cloudFileName, string title)
        {
            if (!string.IsNullOrWhiteSpace(ettId))
            {
                ImageSource imageSource = null;

                // The file type is the enum value whose key value equals the extension of the
                // cloud file name, dot included; "pic.png" gives ".png". If no value matches,
                // FirstOrDefault gives the enum's default value.
                var request = new CloudDocumentDownloadRequest()
                {
                    Identifier = ettId,
                    DocumentCategory = docCategory,
                    DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(cloudFileName)).FirstOrDefault()
                };


                AddIsBusy();

                try
                {
                    imageSource = await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (imageSource != null)
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, imageSource, "CategoryId", title, true);
                }
            }
        }
        /// <summary>
        /// Needs only a selected catalogue. The component requirement is checked by Validate when
        /// the command runs.
        /// </summary>
        private bool CanCreateRequisition()
        {
            var result = SelectedCatalogue != null;

            return result;
        }

        /// <summary>
        /// Runs only when both validation rules pass. It builds one order line per selected part,
        /// fills in the order parameters, clears the dirty flags, opens requisition creation and
        /// closes this view.
        /// </summary>
        private void NavigateToCreateRequisition()
        {
            if (this.Validate())
            {
                // Kept when there is no header detail or when CatType matches none of the three
                // descriptions below.
                var type = PurchaseOrderType.BELVITO;

                if (_catalogueHeaderDetail != null)
                {
                    if (_catalogueHeaderDetail.CatType == PurchaseOrderType.AMOS.GetDescription())
                    {
                        type = PurchaseOrderType.AMOS;
                    }
                    else if (_catalogueHeaderDetail.CatType == PurchaseOrderType.SHIP_TECH.GetDescription())
                    {
                        type = PurchaseOrderType.SHIP_TECH;
                    }
                    else if (_catalogueHeaderDetail.CatType == PurchaseOrderType.BELVITO.GetDescription())
                    {
                        type = PurchaseOrderType.BELVITO;
                    }
                }

                var orderLinesRequest = new List<VesselInventoryResponse> { };
                // When at least one selected entry has a quantity above zero, every entry in the
                // selected list is copied. Otherwise an empty line list is sent.
                if (_selectedPartList != null && _selectedPartList.Any(x => x.RequiredQuantity > 0))
                {
                    _selectedPartList.ToList().ForEach(x =>
                    {
                        orderLinesRequest.Add(new VesselInventoryResponse
                        {
                            CatalogueId = x.CatId,
                            CatalogueItemId = x.CidId,
                            CatalogueName = x.CatalogueName,
                            DrawingPosition = x.DrawingPosition,
                            MakerReferenceNumber = x.MakerReferenceNumber,
                            MeasurUnit = x.UnitOfMeasurement,
                            OrderLineNumber = x.OrderLineNumber,
                            PartName = x.PartName,
                            PlateSheetNumber = x.PlateSheetNumber,
                            QuantityRequired = x.RequiredQuantity,
                            UnitCost = x.UnitCost,
                            VesselInventoryId = x.VivId,
                            OrderLineId = x.OrderLineId,
                            ComponentName = SelectedComponent != null ? SelectedComponent.ComponentName : null,
                            ComponentId = SelectedComponent != null ? SelectedComponent.ComponentId : null,
                            ComponentMaker = SelectedComponent != null ? SelectedComponent.MakerName : null,
                            ComponentPostion = SelectedComponent != null ? SelectedComponent.ComponentPosition : null,
                            ModelName = SelectedComponent != null ? SelectedComponent.Model : null,
                            IsDangerousGood = x.IsDangerousGoods,
                            BelvitoCategoryId = x.InternalReferenceNumber,
                            CatalogItemSourceId = x.InternalReferenceNumber
                        });
                    });
                }

                // DefectSparesList is sorted by OrderLineNumber, which is the order in which
                // quantities were first entered.
                var parameters = new OrderLineParameters(NavigationContext)
                {
                    VesselId = _vesselId,
                    OrderType = type,
                    OrderNumber = null,
                    IsEditMode = false,
                    NavigateToOrderLine = false,
                    IsCataloguePreSelected = true,
                    DefectSparesList = orderLinesRequest.OrderBy(x => x.OrderLineNumber).ToList()
                };

                if (SelectedComponent != null)
                {
                    parameters.ComponentId = SelectedComponent.ComponentId;
                    parameters.SystemAreaId = SelectedComponent.SystemAreaId;
                }
                else
                {
                    parameters.ComponentId = null;
                    parameters.SystemAreaId = null;
                }

                if (SelectedCatalogue != null)
                {
                    parameters.CatalogueId = SelectedCatalogue.CatId;
                    // A null GoToMarketPlace counts as false.
                    parameters.IsBelvitoCatalogAvailable = SelectedCatalogue.GoToMarketPlace ?? false;
                }
                else
                {
                    parameters.CatalogueId = null;
                    parameters.IsBelvitoCatalogAvailable = false;
                }

                // Dirty flags are cleared on this view model and on its own and parent navigation
                // contexts before the navigation call and CloseAfterSave.
                ClearIsDirty();
                if (NavigationContext != null)
                {
                    if (NavigationContext.ParentNavigationContext != null)
                    {
                        NavigationContext.ParentNavigationContext.ClearIsDirty();
                    }
                    NavigationContext.ClearIsDirty();
                }
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(parameters);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Called by each PartList item when its quantity changes. A non-zero quantity marks the
        /// item for the top of the list on the next reorder. An order line number is assigned only
        /// once, on the first change, so later edits keep it.
        /// </summary>
        private void QuantityRequiredChanged(CatalogueItemDetailsResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                selectedItem.IsSorted = selectedItem.RequiredQuantity != null && selectedItem.RequiredQuantity != 0;

                if (selectedItem.OrderLineNumber == 0)
                    selectedItem.OrderLineNumber = ++_orderSequenceCount;
            }

            MaintainSelectedPartList(selectedItem);
            RefreshOrderLineSelected();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Matches entries by CidId. For an existing entry, a null or zero quantity removes it and
        /// any other value is copied over. Only the quantity is copied; the entry's other fields
        /// stay as when it was added. An item not yet in the list is added as the same object. For
        /// example, 3 adds the part, 5 updates it and 0 removes it.
        /// </summary>
        private void MaintainSelectedPartList(CatalogueItemDetailsResponseViewModel selectedItem)
        {
            if (SelectedPartList == null)
            {
                SelectedPartList = new SpecialisedObservableCollection<CatalogueItemDetailsResponseViewModel>(NavigationContext);
            }

            if (SelectedPartList != null)
            {
                if (SelectedPartList.Any(x => x.CidId == selectedItem.CidId))
                {
                    var existItem = SelectedPartList.FirstOrDefault(x => x.CidId == selectedItem.CidId);
                    if (existItem != null)
                    {
                        if (selectedItem.RequiredQuantity == null || selectedItem.RequiredQuantity == 0)
                        {
                            SelectedPartList.Remove(existItem);
                        }
                        else
                        {
                            existItem.RequiredQuantity = selectedItem.RequiredQuantity;
                        }
                    }
                }
                else
                {
                    SelectedPartList.Add(selectedItem);
                }
            }
        }

        private bool CanViewHideSelectedCatalogItems()
        {
            // While the selected lines are shown, it needs a selected entry with a non-zero
            // quantity. Otherwise it needs any dirty item in PartList.
            var result = ShowSelectedLinesParts ? _selectedPartList != null && _selectedPartList.Any(x => x.RequiredQuantity != null && x.RequiredQuantity != 0) : PartList != null && PartList.Any(x => x.IsDirty);

            return result;
        }

        private void ViewHideSelectedCatalogItems()
        {
            // Command availability depends on this flag, so the commands are re-queried after the
            // flip.
            ShowSelectedLinesParts = !ShowSelectedLinesParts;
            RaisePropertyChanged(() => ShowSelectedLinesParts);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Only entries with a quantity other than null or zero are counted. A missing or empty
        /// list gives 0.
        /// </summary>
        private void RefreshOrderLineSelected()
        {
            if (_selectedPartList != null && _selectedPartList.Any())
            {
                LinesSelectedCount = _selectedPartList.Count(x => x.RequiredQuantity != null && x.RequiredQuantity != 0);
            }
            else
            {
                LinesSelectedCount = 0;
            }
        }

        #endregion Private Methods

        #region Validation Methods

        /// <summary>
        /// Two rules, each returning a message when its property is null. Validate in
        /// NavigateToCreateRequisition therefore needs both a catalogue and a component.
        /// </summary>
        private void CreateValidation()
        {
            AddPropertyValidation(() => SelectedCatalogue, () =>
            {
                if (SelectedCatalogue == null)
                {
                    return "Please select Catalogue.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => SelectedComponent, () =>
            {
                if (SelectedComponent == null)
                {
                    return "Please select Component.";
                }
                return string.Empty;
            });
        }

        #endregion Validation Methods

        /// <summary>
        /// Cleanup all variable and other data before closing.
        /// </summary>
        public override void Cleanup()
        {
            // Only the references to the part list, section tree and header are dropped. The
            // catalogue view models are given their own Cleanup first.
            if (_partList != null)
                _partList = null;

            if (_availableCatalogueList != null)
            {
                _availableCatalogueList.ForEach(x => x.Cleanup());
                _availableCatalogueList.Clear();
                _availableCatalogueList = null;
            }
            if (_selectedCatalogue != null)
            {
                _selectedCatalogue.Cleanup();
                _selectedCatalogue = null;
            }

            if (_selectedSectionGroup != null)
                _selectedSectionGroup = null;

            if (_sectionsGroupTree != null)
                _sectionsGroupTree = null;

            if (_catalogueHeaderDetail != null)
                _catalogueHeaderDetail = null;

            // With the cached commands nulled, any later read of a command property would build a
            // new instance.
            _navigateURLCommand = null;
            _showCatalogueImagePreviewCommand = null;
            _showSectionImagePreviewCommand = null;
            _createRequisitionCommand = null;
            _viewHideSelectedCatalogItemsCommand = null;

            // Runs last, after this class's own references have been released.
            base.Cleanup();
        }
    }
}
