/*
 * Backs a component grouping screen: the constructor builds a tree of groups and vessels, and
 * picking a vessel or a category loads component data through helper methods of this partial
 * class. Every bindable property goes through Set, so bound views are notified, and the
 * SelectedVessel and SelectedCategoryComponent setters act only when the value really changes.
 * Choosing a vessel that has a SerialNo sets IsOpen to false, loads service and tree data, then
 * binds lookups. Choosing a category then loads data picked by the selected vessel's Name. Four
 * commands toggle view flags, run a search gated by CanSearchComponent, or clear it.
 */
using GalaSoft.MvvmLight.Command;
using System.Diagnostics.CodeAnalysis;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentGrouping
{
    /// <summary>
    /// Represents Component Grouping ViewModel
    /// </summary>
    public partial class ComponentGroupingViewModel : BaseNavigationViewModel
    {
       
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponse1> _vesselComponentsList;
        /// <summary>
        /// Top-level tree of groups and vessels offered for selection. It is filled once in the
        /// constructor, and only the two vessel entries under Responsibilities carry a SerialNo.
        /// </summary>
        private SpecialisedObservableCollection<ComponentCategoryTreeResponse1> _vesselList;
        private ComponentCategoryTreeResponse1 _selectedVessel;
        private ComponentScrollCollectionViewModel _componentDetailsList;
        private bool _isAdvancedSearch;
        private bool _isOpen;
        private bool _isViewChanged;
        private SpecialisedObservableCollection<ComponentCategoryTreeResponse1> _listData;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private ComponentLookupControlViewModel _componentNameLookup;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private RelayCommand _advancedFiltersCommand;
        private RelayCommand _changeViewCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        /// <summary>
        /// Gets or sets the Component.
        /// </summary>
        /// <value>The CategoryComponent.</value>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        /// <summary>
        /// Gets or sets the VesselComponentsList.
        /// </summary>
        /// <value>The VesselComponentsList.</value>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponse1> VesselComponentsList
        {
            get { return _vesselComponentsList; }
            set { Set(() => VesselComponentsList, ref _vesselComponentsList, value); }
        }

        /// <summary>
        /// Gets or sets the Vessel List.
        /// </summary>
        /// <value>The Vessel List.</value>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponse1> VesselList
        {
            get { return _vesselList; }
            set { Set(() => VesselList, ref _vesselList, value); }
        }

        /// <summary>
        /// Gets or sets the selected Vessel.
        /// </summary>
        /// <value>The selected Vessel.</value>
        public ComponentCategoryTreeResponse1 SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Set returns true only when the new value differs from the stored one, so
                // assigning the same vessel again does not reload data. A change raises the
                // property notification before the reload starts.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    VesselOnSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the vessel Component List.
        /// </summary>
        /// <value>The vessel Component List.</value>
        public ComponentScrollCollectionViewModel ComponentDetailsList
        {
            get { return _componentDetailsList; }
            set { Set(() => ComponentDetailsList, ref _componentDetailsList, value); }
        }


        /// <summary>
        /// Gets or sets the IsAdvancedSearch.
        /// </summary>
        /// <value>The IsAdvancedSearch.</value>
        public bool IsAdvancedSearch
        {
            get { return _isAdvancedSearch; }
            set { Set(() => IsAdvancedSearch, ref _isAdvancedSearch, value); }
        }

        /// <summary>
        /// Gets or sets the IsOpen.
        /// </summary>
        /// <value>The IsOpen.</value>
        public bool IsOpen
        {
            get { return _isOpen; }
            set { Set(() => IsOpen, ref _isOpen, value); }
        }

        /// <summary>
        /// Gets or sets the IsViewChanged.
        /// </summary>
        /// <value>The IsViewChanged.</value>
        public bool IsViewChanged
        {
            get { return _isViewChanged; }
            set { Set(() => IsViewChanged, ref _isViewChanged, value); }
        }

        /// <summary>
        /// Gets or sets the SelectedCategoryComponent.
        /// </summary>
        /// <value>The SelectedCategoryComponent.</value>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Reacts only to a real change; clearing the selection to null updates the binding
                // but loads nothing.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    if(null != SelectedCategoryComponent)
                    {
                        // The == comparison is exact and case-sensitive, trailing space included,
                        // so it must match the Name given to the first vessel in the constructor.
                        // Any other vessel, including the one without a ClassId, goes to the else
                        // branch.
                        if (SelectedVessel.Name == "NORTHERN STAR ")
                        {
                            GetChampionPrincessData();
                        }
                        else
                        {
                            GetEdenBayData();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the ComponentNameLookup.
        /// </summary>
        /// <value>The ComponentNameLookup.</value>
        public ComponentLookupControlViewModel ComponentNameLookup
        {
            get { return _componentNameLookup; }
            set { Set(() => ComponentNameLookup, ref _componentNameLookup, value); }
        }

        /// <summary>
        /// Gets or sets the VesselHeaderDetail.
        /// </summary>
        /// <value>The VesselHeaderDetail.</value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets the AdvancedFiltersCommand.
        /// </summary>
        public RelayCommand AdvancedFiltersCommand
        {
            get
            {
                // Created on first access and then cached, so every binding gets the same command
                // instance. Each run flips IsAdvancedSearch, for example from false to true on the
                // first click after construction.
                return _advancedFiltersCommand ?? (_advancedFiltersCommand = new RelayCommand(() => IsAdvancedSearch = !IsAdvancedSearch));
            }
        }

        /// <summary>
        /// Gets the ChangeViewCommand.
        /// </summary>
        public RelayCommand ChangeViewCommand
        {
            get
            {
                // Same lazy caching; each run flips IsViewChanged, which starts as true outside
                // design mode.
                return _changeViewCommand ?? (_changeViewCommand = new RelayCommand(() => IsViewChanged = !IsViewChanged));
            }
        }

        /// <summary>
        /// Gets the SearchCommand.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // GetSelectedComponents runs on execute, and CanSearchComponent decides whether
                // the command can run.
                return _searchCommand ?? (_searchCommand = new RelayCommand(GetSelectedComponents, CanSearchComponent));
            }
        }

        /// <summary>
        /// Gets the ClearCommand.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                // No CanExecute delegate is given, so the command is always enabled.
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="ComponentGroupingViewModel" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public ComponentGroupingViewModel()
            : base("Component Grouping", "Component Grouping", new Common.Model.Icons.ResourceIcon("ComponentGeometry"))
        {
            // These assignments go through the setters and raise notifications; the design-mode
            // branch below overrides all three.
            IsAdvancedSearch = false;
            IsOpen = true;
            IsViewChanged = true;


            // The field is written directly rather than through VesselList, so no change
            // notification is raised for it here.
            _vesselList = new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>();

            // splist is only a second reference to the same collection, so adding to it fills
            // _vesselList.
            SpecialisedObservableCollection<ComponentCategoryTreeResponse1> splist = _vesselList;

            // Child vessel entries placed under the Responsibilities node. Both carry a SerialNo,
            // which is what lets VesselOnSelectedChanged load data when one is picked.
            SpecialisedObservableCollection<ComponentCategoryTreeResponse1> childVsel = new SpecialisedObservableCollection<ComponentCategoryTreeResponse1>
            {
                new ComponentCategoryTreeResponse1()
                {
                    Name = "NORTHERN STAR ",
                    Type = "- 3225",
                    CategoryId ="VesselGeometry",
                    Active = "#FF2499CE",
                    ClassId = "12.5",
                    SerialNo = "GLAS00008683"

                },

                new ComponentCategoryTreeResponse1()
                {
                    Name = "SILVER COVE ",
                    Type = "- 3931",
                    CategoryId ="VesselGeometry",
                    Active = "#FF2499CE",
                    SerialNo = "GLAS00013613"
                }
            };



            ComponentCategoryTreeResponse1 csp = new ComponentCategoryTreeResponse1()
            {
                Name = "Responsibilities",
                CategoryId ="VesselGeometry",
                Active = "#FF000000",
                ClassId = "14.5",
                ChildCategoryComponent = childVsel

            };


            // Responsibilities is added first, so after the four adds below the top level holds
            // five entries in this order: Responsibilities, Favourites, Fleets, Offices, Clients.
            splist.Add(csp);

            // These group entries have no SerialNo and no children, so selecting one changes
            // SelectedVessel but starts no loading.
            _vesselList.Add(new ComponentCategoryTreeResponse1()
            {
                Name = "Favourites",
                CategoryId ="FleetGeometry",
                Active = "#FF000000",
                ClassId = "14.5",
            });
            _vesselList.Add(new ComponentCategoryTreeResponse1()
            {
                Name = "Fleets",
                CategoryId ="FleetGeometry",
                Active = "#FF000000",
                ClassId = "14.5",
            });
            _vesselList.Add(new ComponentCategoryTreeResponse1()
            {
                Name = "Offices",
                CategoryId ="OfficesGeometry",
                Active = "#FF000000",
                ClassId = "14.5",
            });
            _vesselList.Add(new ComponentCategoryTreeResponse1()
            {
                Name = "Clients",
                CategoryId ="ClientsGeometry",
                Active = "#FF000000",
                ClassId = "14.5",
            });

            // Design-time preview path. Assigning SelectedVessel runs its setter, since the value
            // changes from null. Its SerialNo is set and its Name is not the one tested in
            // VesselOnSelectedChanged, so that call sets IsOpen to false (already false here) and
            // calls ServiceTreeData, GetTreeData2 and BindLookups. ServiceTreeData and GetTreeData
            // then run again after it.
            if (IsInDesignMode)
            {
                IsAdvancedSearch = true;
                IsViewChanged = false;
                IsOpen = false;
                SelectedVessel = new ComponentCategoryTreeResponse1()
                {
                    Name = "SILVER COVE ",
                    Type = "- 3931",
                    CategoryId ="VesselGeometry",
                    Active = "#FF2499CE",
                    SerialNo = "GLAS00013613"
                };
                ServiceTreeData();
                GetTreeData();
            }
        }

        /// <summary>
        /// Vessels the on selected changed.
        /// </summary>
        private void VesselOnSelectedChanged()
        {
            // Group nodes such as Favourites have no SerialNo, so selecting them leaves IsOpen and
            // all loaded data unchanged; only vessel entries pass this check.
            if (SelectedVessel.SerialNo != null)
            {
                // The steps run in a fixed order: IsOpen is cleared, service data is loaded, one
                // of the two tree loaders runs, and BindLookups runs last, after both loads.
                IsOpen = false;
                ServiceTreeData();
                // Same exact name test as in SelectedCategoryComponent. The first vessel uses
                // GetTreeData, and every other vessel with a SerialNo uses GetTreeData2.
                if (SelectedVessel.Name == "NORTHERN STAR ")
                {
                    GetTreeData();
                }
                else
                {
                    GetTreeData2();
                }
                BindLookups();
            }
        }
    }
}
