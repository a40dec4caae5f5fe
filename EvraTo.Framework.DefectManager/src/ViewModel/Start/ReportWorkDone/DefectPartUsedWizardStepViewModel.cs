/*
 * Runs the "Parts Used" step of the defect work-order report wizard. Its working state lives on
 * the shared DefectReportWorkOrderViewModel (SharedData). OnSelected builds SharedData.PartsUsed
 * once: it loads rows through the collection's own Refresh when there is no DrwId, and otherwise
 * rebuilds them from the entity's saved parts. AddCommand opens the spare-part finder, and lists
 * sent on the messenger with the "SelectedSparePartList" token are appended as new rows by
 * AddAddtionalParts. CanGoNext requires every listed row to validate, and GoNext copies the rows
 * that have quantities back onto the entity and into SparePartsUsed. Cleanup releases child view
 * models and drops the cached commands and menu.
 */
namespace EvraTo.Framework.DefectManager.ViewModel.Start.ReportWorkDone
{
    using System.Collections.Generic;
    using System.Linq;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using Framework.Common.Module.Patterns.Wizard;
    using Framework.Common.Module.ViewModel;
    using Framework.Common.Module.ViewModel.Data;
    using Framework.Common.Module.ViewModel.Marine;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.Services;
    using EvraTo.Contracts.Custom.DefectManager;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;

    /// <summary>
    /// Defines the <see cref="DefectPartUsedWizardStepViewModel" />
    /// </summary>
    public class DefectPartUsedWizardStepViewModel : WizardStepViewModel<DefectReportWorkOrderViewModel>
    {
        /// <summary>
        /// Defines the _vesselId
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Defines the _componentId
        /// </summary>
        private string _componentId;

        /// <summary>
        /// Defines the _selectedVessel
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Defines the _vesselHeaderDetail
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Defines the _defectAttribute
        /// </summary>
        private DefectDetail _defectAttribute;

        /// <summary>
        /// Defines the _systemAreaPath
        /// </summary>
        private string _systemAreaPath;

        /// <summary>
        /// Defines the _componentDetails
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;

        /// <summary>
        /// Defines the _partDetailView
        /// </summary>
        private DefectPartDetailsViewModel _partDetailView;

        /// <summary>
        /// Defines the _contextMenu
        /// </summary>
        private List<MenuItem> _contextMenu;

        /// <summary>
        /// Defines the _navigateVesselCommand
        /// </summary>
        private RelayCommand _navigateVesselCommand;

        /// <summary>
        /// Defines the _addCommand
        /// </summary>
        private RelayCommand _addCommand;

        /// <summary>
        /// Defines the _navigateComponentDetailCommand
        /// </summary>
        private RelayCommand _navigateComponentDetailCommand;

        /// <summary>
        /// Gets or sets the VesselHeaderDetail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// Gets or sets the DefectAttribute
        /// </summary>
        public DefectDetail DefectAttribute
        {
            get => _defectAttribute;
            set => Set(() => DefectAttribute, ref _defectAttribute, value);
        }

        /// <summary>
        /// Gets or sets the SystemAreaPath
        /// </summary>
        public string SystemAreaPath
        {
            get => _systemAreaPath;
            set => Set(() => SystemAreaPath, ref _systemAreaPath, value);
        }

        /// <summary>
        /// Gets or sets the ComponentDetails
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get => _componentDetails;
            set => Set(() => ComponentDetails, ref _componentDetails, value);
        }

        /// <summary>
        /// Gets or sets the PartDetailView
        /// </summary>
        public DefectPartDetailsViewModel PartDetailView
        {
            // ContextMenu reads PartDetailView only when it is first built, so replacing this
            // property later does not change a menu that is already cached.
            get => _partDetailView;
            set => Set(() => PartDetailView, ref _partDetailView, value);
        }

        /// <summary>
        /// Gets the ContextMenu
        /// </summary>
        public List<MenuItem> ContextMenu => _contextMenu ?? (_contextMenu = InitialiseContextMenu());

        /// <summary>
        /// Gets the NavigateVesselCommand
        /// </summary>
        public RelayCommand NavigateVesselCommand => _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));

        /// <summary>
        /// Gets the AddCommand
        /// </summary>
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddPart));

        /// <summary>
        /// Gets the NavigateComponentDetailCommand
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectPartUsedWizardStepViewModel"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="INavigationContext"/></param>
        /// <param name="raiseCommandChangesAction">The raiseCommandChangesAction<see cref="System.Action"/></param>
        /// <param name="sharedObject">The sharedObject<see cref="DefectReportWorkOrderViewModel"/></param>
        /// <param name="vesselHeaderDetail">The vesselHeaderDetail<see cref="VesselHeaderDetailViewModel"/></param>
        /// <param name="systemAreaPath">The systemAreaPath<see cref="string"/></param>
        /// <param name="componentDetails">The componentDetails<see cref="ComponentSearchResponseViewModel"/></param>
        /// <param name="defectAttribute">The defectAttribute<see cref="DefectDetail"/></param>
        /// <param name="selectedVessel">The selectedVessel<see cref="UserMenuItem"/></param>
        public DefectPartUsedWizardStepViewModel(INavigationContext context, System.Action raiseCommandChangesAction, DefectReportWorkOrderViewModel sharedObject, VesselHeaderDetailViewModel vesselHeaderDetail, string systemAreaPath, ComponentSearchResponseViewModel componentDetails, DefectDetail defectAttribute , UserMenuItem selectedVessel) : base(context, "Parts Used", raiseCommandChangesAction, sharedObject, 4)
        {
            // Any List<SearchPartResponse> sent with the "SelectedSparePartList" token is appended
            // to the parts list by AddAddtionalParts.
            Messenger.Default.Register<List<SearchPartResponse>>(this, "SelectedSparePartList", AddAddtionalParts);

            VesselHeaderDetail = vesselHeaderDetail;
            SystemAreaPath = systemAreaPath;
            ComponentDetails = componentDetails;
            DefectAttribute = defectAttribute;

            // This is used only by NavigateComponentDetail.
            _selectedVessel = selectedVessel;


            // The vessel id is captured once, so NavigateVessel, AddPart and new rows all use the
            // value SharedData had at construction.
            if (SharedData != null)
            {
                _vesselId = SharedData.VesselId;
            }
            // _componentId stays null when the header has no PtrId, and AddPart then passes null
            // to the finder.
            if (DefectAttribute != null && DefectAttribute.HeaderDetail != null && !string.IsNullOrWhiteSpace(DefectAttribute.HeaderDetail.PtrId))
            {
                _componentId = DefectAttribute.HeaderDetail.PtrId;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectPartUsedWizardStepViewModel"/> class.
        /// </summary>
        public DefectPartUsedWizardStepViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "Parts Used", null, null, 4)
        {
            if (IsInDesignMode)
            {
                SystemAreaPath = "ACCOMODATION INTERIOR STRUCTURE & FITTING > Alleyways, Internal Doors, Stairs, etc. > Component test 1";
                ComponentDetails = new ComponentSearchResponseViewModel(new Contracts.Custom.PlannedMaintenance.ComponentSearchResponse()
                {
                    ComponentName = "Component test 1",
                    ComponentPosition = "Test position",
                    MakerName = "A & P APPLEDORE"
                }, Framework.Common.Services.Default.NavigationContext.DesignContext());

                DefectAttribute = new DefectDetail();
                DefectAttribute.HeaderDetail.DefectName = "Main Engine Overhaul";
                DefectAttribute.HeaderDetail.StaffType = "Shore Staff";
                DefectAttribute.HeaderDetail.SiteType = "Layover";
                DefectAttribute.HeaderDetail.Priority = "Recommended Done";
                DefectAttribute.HeaderDetail.DefectNumber = "O/2018/002";

                // These sample rows let the designer render the parts grid; the collection gets a
                // null request because it is never refreshed here.
                SharedData.PartsUsed = new DefectSparePartCollectionViewModel(Framework.Common.Services.Default.NavigationContext.DesignContext(), null);
                PartDetailView = new DefectPartDetailsViewModel(Framework.Common.Services.Default.NavigationContext.DesignContext(), false) { IsVisible = true };

                SharedData.PartsUsed.Add(new DefectReportWorkOrderPartsUsedViewModel()
                {
                    PartName = "Overhaul Kit",
                    MakerReferenceNumber = "563679-02",
                    PlateSheetNumber = "133364",
                    DrawingPositionNumber = "dp01",
                    Location = "Estimated Price",
                    Condition = "New",
                    Stock = 10,
                    QuantityUsed = 5
                });
                SharedData.PartsUsed.Add(new DefectReportWorkOrderPartsUsedViewModel()
                {
                    PartName = "Nail common wire",
                    MakerReferenceNumber = "mr01",
                    PlateSheetNumber = "133364",
                    DrawingPositionNumber = "dp01",
                    Location = "ACCOM,EROOM",
                    Condition = "Reconditioned",
                    Stock = 10,
                    QuantityUsed = 5
                });
            }
        }

        /// <summary>
        /// The OnSelected
        /// </summary>
        protected override void OnSelected()
        {
            // The collection is built only while it is null, so selecting the step again keeps
            // rows already edited, and a collection already made by AddAddtionalParts is kept as
            // it is.
            if (SharedData != null && SharedData.PartsUsed == null)
            {
                SharedData.PartsUsed = new DefectSparePartCollectionViewModel(NavigationContext, new DefectReportWorkDonePartsRequest
                {
                    DefectWorkOrderId = SharedData.DwoId,
                    VesselId = _vesselId,
                    MlaIdSource = EnumsHelper.GetKeyValue(RequiredSpareSource.RequiredSpare)
                });
                // The collection's RaiseCommandChanged event is wired to the inherited
                // RaiseCommandChanges and to the local RaiseCommandChanged, whose body is empty.
                SharedData.PartsUsed.RaiseCommandChanged += RaiseCommandChanges;
                SharedData.PartsUsed.RaiseCommandChanged += RaiseCommandChanged;

                // Without a DrwId the collection loads itself using the request above. With a
                // DrwId, rows are rebuilt from SharedData.Entity.PartsUsed and no fetch is started
                // here.
                if(string.IsNullOrWhiteSpace(SharedData.DrwId))
                {
                    SharedData.PartsUsed.Refresh();
                }
                else
                {
                    if (SharedData.Entity.PartsUsed != null && SharedData.Entity.PartsUsed.Any())
                    {
                        // Each restored row is tagged with the vessel, the working-bench source
                        // and the work order id. Its reorder callback is the local
                        // RaiseCommandChanged, whereas rows added by AddAddtionalParts call
                        // RaiseCommandChanges.
                        SharedData.PartsUsed.AddRange(SharedData.Entity.PartsUsed.Select(x => new DefectReportWorkOrderPartsUsedViewModel(x, NavigationContext)
                        {
                            VesselId = SharedData.VesselId,
                            SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.WorkingBench),
                            SourceId = SharedData.DwoId,
                            OnReorderAction = RaiseCommandChanged
                        }));
                    }
                }

                // The detail panel is created hidden, and only in this branch, so it is built
                // together with the collection.
                PartDetailView = new DefectPartDetailsViewModel(NavigationContext, false);
            }
        }

        /// <summary>
        /// The CanGoNext
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public override bool CanGoNext()
        {
            // A missing or empty list lets the wizard advance; otherwise every row must pass
            // Validate. For example, three rows with one failing give false.
            var canGoNext = true;
            if (SharedData.PartsUsed != null && SharedData.PartsUsed.Any())
            {
                canGoNext = canGoNext &&
                            SharedData.PartsUsed != null && SharedData.PartsUsed.All(x => x.Validate());
            }

            return canGoNext;
        }

        /// <summary>
        /// The GoNext
        /// </summary>
        public override void GoNext()
        {
            if (SharedData != null)
            {
                if (SharedData.PartsUsed != null)
                {
                    // The entity receives only dirty rows that have a used quantity, or that are
                    // marked for reorder with a reorder quantity. SparePartsUsed applies the same
                    // filter without IsDirty. With row A dirty with QuantityUsed 5, row B
                    // untouched with QuantityUsed 2, and row C dirty with no quantities,
                    // Entity.PartsUsed is [A] and SparePartsUsed is [A, B].
                    SharedData.Entity.PartsUsed = SharedData.PartsUsed.Where(x => x.IsDirty && (x.QuantityUsed.HasValue || (x.IsMarkedForReorder && x.ReorderQuantity.HasValue))).Select(x => x.Entity).ToList();
                    SharedData.SparePartsUsed = new SpecialisedObservableCollection<DefectReportWorkOrderPartsUsed>(NavigationContext, SharedData.PartsUsed.Where(x => x.QuantityUsed.HasValue || (x.IsMarkedForReorder && x.ReorderQuantity.HasValue)).Select(y => y.Entity));
                }
            }
        }

        /// <summary>
        /// The InitialiseContextMenu
        /// </summary>
        /// <returns>The <see cref="List{MenuItem}"/></returns>
        private List<MenuItem> InitialiseContextMenu()
        {
            // "Adjust Stock" needs PartsUsed. Because the menu is cached on first read, reading it
            // before OnSelected builds the collection gives a menu without that item until Cleanup
            // clears the cache.
            var menuList = new List<MenuItem>();
            if(SharedData != null && SharedData.PartsUsed != null)
            {
                menuList.Add(new MenuItem
                {
                    Label = "Adjust Stock",
                    Command = SharedData.PartsUsed.AdjustStockCommand,
                    Icon = new ResourceIcon("AdjustStockGeometry")
                });
            }

            if (PartDetailView != null && PartDetailView.ShowDetailsMenu != null)
            {
                // Only the first entry of the detail view's ShowDetailsMenu is added.
                menuList.Add(PartDetailView.ShowDetailsMenu.FirstOrDefault());
            }
            return menuList;
        }

        /// <summary>
        /// The NavigateVessel
        /// </summary>
        private void NavigateVessel()
        {
            // With no vessel id captured, the command does nothing.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        /// <summary>
        /// The RaiseCommandChanged
        /// </summary>
        private void RaiseCommandChanged()
        {

        }

        /// <summary>
        /// The AddAddtionalParts
        /// </summary>
        /// <param name="partsList">The partsList<see cref="List{SearchPartResponse}"/></param>
        private void AddAddtionalParts(List<SearchPartResponse> partsList)
        {
            // The collection is built the same way as in OnSelected, so parts can arrive before
            // the step is selected; no Refresh is called and no PartDetailView is made here.
            if (SharedData.PartsUsed == null)
            {
                SharedData.PartsUsed = new DefectSparePartCollectionViewModel(NavigationContext, new DefectReportWorkDonePartsRequest
                {
                    DefectWorkOrderId = SharedData.DwoId,
                    VesselId = _vesselId,
                    MlaIdSource = EnumsHelper.GetKeyValue(RequiredSpareSource.RequiredSpare)
                });
                SharedData.PartsUsed.RaiseCommandChanged += RaiseCommandChanges;
                SharedData.PartsUsed.RaiseCommandChanged += RaiseCommandChanged;
            }

            // A null or empty list adds nothing, but the collection above has still been created.
            if (partsList != null && partsList.Any())
            {
                // Each search result becomes a new row mapped field by field, for example
                // VesselInventoryId to VivId, LocationId to PltId and AvailableStock to Stock.
                // QuantityUsed is not set here, and no check is made for a part already in the
                // list.
                partsList.ForEach(x => SharedData.PartsUsed.Add(new DefectReportWorkOrderPartsUsedViewModel(NavigationContext)
                {
                    VivId = x.VesselInventoryId,
                    PartName = x.PartName,
                    MakerReferenceNumber = x.MakerReferenceNumber,
                    PlateSheetNumber = x.PlateSheetNumber,
                    DrawingPositionNumber = x.DrawingPosition,
                    PilId = x.PilId,
                    PltId = x.LocationId,
                    Location = x.Location,
                    MlaId = x.MlaId,
                    Condition = x.Condition,
                    Stock = x.AvailableStock,
                    VesselId = _vesselId,
                    SourceTypeId = EnumsHelper.GetKeyValue(AllocateSpareSource.WorkingBench),
                    SourceId = SharedData.DwoId,
                    OnReorderAction = RaiseCommandChanges
                }));
            }
        }

        /// <summary>
        /// The AddPart
        /// </summary>
        private void AddPart()
        {
            // vmList stays null when there are no parts, so the finder then receives null rather
            // than an empty list.
            List<SearchPartResponseViewModel> vmList = null;
            if (SharedData != null && SharedData.PartsUsed != null && SharedData.PartsUsed.Any())
            {
                vmList = new List<SearchPartResponseViewModel>();
                foreach (var pu in SharedData.PartsUsed)
                {
                    // Only the inventory, location and MlaId of each current row are passed on,
                    // wrapped as SearchPartResponseViewModel objects.
                    vmList.Add(new SearchPartResponseViewModel(NavigationContext, false) { VesselInventoryId = pu.VivId, LocationId = pu.PltId, MlaId = pu.MlaId });
                }
            }

            VMService.ModuleNavigationService.DefectManager.NavigateFindSparePart(NavigationContext, _vesselId, _componentId, ID, vmList);
        }

        /// <summary>
        /// The NavigateComponentDetail
        /// </summary>
        private void NavigateComponentDetail()
        {
            // The component ids are read from DefectAttribute.HeaderDetail when the command runs;
            // all the remaining arguments are fixed.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, DefectAttribute.HeaderDetail.PtrId, DefectAttribute.HeaderDetail.PgrId, DefectAttribute.HeaderDetail.ParentComponentId, _selectedVessel, null, true, false, false, null, false);
        }

        /// <summary>
        /// The Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The commands are only dropped, so reading a command property afterwards creates a
            // fresh RelayCommand.
            if (_navigateVesselCommand != null)
            {
                _navigateVesselCommand = null;
            }

            if (_addCommand != null)
            {
                _addCommand = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }

            // Only the reference is dropped here; unlike the view models above, no Cleanup is
            // called on it.
            if (DefectAttribute != null)
            {
                DefectAttribute = null;
            }

            if (PartDetailView != null)
            {
                PartDetailView.Cleanup();
                PartDetailView = null;
            }

            if (_contextMenu != null)
            {
                // The list is emptied before the reference is dropped, so a later read of
                // ContextMenu rebuilds it from the current state.
                _contextMenu.Clear();
                _contextMenu = null;
            }

            _navigateComponentDetailCommand = null;

            // The base cleanup runs last, after this step's own children are released.
            base.Cleanup();
        }
    }
}
