/*
 * Drives the "Parts Used" step of the report-work-done wizard. When the step is selected, it
 * builds a PartCollectionViewModel once, from the selected vessel and the work order ids held in
 * the shared ReportWorkOrderViewModel. It then loads the parts and creates a hidden
 * PartDetailsViewModel. CanGoNext gates advancing on required spares and on validation of reorder
 * rows. GoNext copies the rows that have a used quantity or a reorder quantity back into
 * SharedData. The part list's RaiseCommandChanged event is forwarded to RaiseCommandChanges, and
 * Cleanup unhooks it and releases each child view model.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// Class that inherits WizardStepViewModel
    /// </summary>
    public class PartUsedWizardStepViewModel : WizardStepViewModel<ReportWorkOrderViewModel>
    {
        #region Variables

        private bool _isEditReportWorkDone;
        private UserMenuItem _selectedVessel;
        private PartCollectionViewModel _partList;
        private PartDetailsViewModel _partDetailView;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;
        private List<MenuItem> _contextMenu;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public RelayCommand _navigateComponentDetailCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Supplies the Identifier and DisplayText that GetParts passes to the part list.
        /// </summary>
        public UserMenuItem SelectedVessel { get => _selectedVessel; set => Set(() => SelectedVessel, ref _selectedVessel, value); }

        public PartCollectionViewModel PartList { get => _partList; set => Set(() => PartList, ref _partList, value); }

        public PartDetailsViewModel PartDetailView { get => _partDetailView; set => Set(() => PartDetailView, ref _partDetailView, value); }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy { get => _componentHierarchy; set => Set(() => ComponentHierarchy, ref _componentHierarchy, value); }

        public ComponentSearchResponseViewModel ComponentDetail { get => _componentDetail; set => Set(() => ComponentDetail, ref _componentDetail, value); }

        /// <summary>
        /// Built on first read and then cached. Its items depend on whether PartList and
        /// PartDetailView exist at that moment, so a read before GetParts finishes gives a menu
        /// without them until Cleanup clears the cache.
        /// </summary>
        public List<MenuItem> ContextMenu { get => _contextMenu ?? (_contextMenu = InitialiseContextMenu()); }

        public VesselHeaderDetailViewModel VesselHeaderDetail { get => _vesselHeaderDetail; set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }

        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // The command is created on first access and kept until Cleanup drops it.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Custom constructor
        /// </summary>
        public PartUsedWizardStepViewModel(INavigationContext context, System.Action raiseCommandChangesAction, ReportWorkOrderViewModel sharedData,
            UserMenuItem selectedVessel, bool isEditReportWorkDone) :
            base(context, "Parts Used", raiseCommandChangesAction,  sharedData, 3)
        {
            SelectedVessel = selectedVessel;
            _isEditReportWorkDone = isEditReportWorkDone;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public PartUsedWizardStepViewModel() : base(NavigationContext.DesignContext(), "Parts Used", null, null, 3)
        {
            // Designer-only path. The base gets null for the command action and the shared data,
            // and sample data is created only when IsInDesignMode is true.
            if (IsInDesignMode)
            {
                PartList = new PartCollectionViewModel();
                PartDetailView = new PartDetailsViewModel();
                SelectedVessel = new UserMenuItem() { DisplayText = "SAMPLE VESSEL - 3486", Identifier = "GLAS000001", UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel };
                var context = NavigationContext.DesignContext();
                
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name = "MAIN PROPULSION & MANVOURING SYSTEM",
                    }, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name = "Main Propulsion Engine (Slow Speed)",
                    }, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name = "Main Engine",
                    }, context),
                };

                ComponentDetail = new ComponentSearchResponseViewModel(context)
                {
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8",
                };

                // Sample shared data replaces the null passed to the base constructor, so the
                // designer has work order fields to show.
                SharedData = new ReportWorkOrderViewModel(new ReportWorkOrder() 
                {
                    JobName = "Check Length and Remarks",
                    ComponentName = "Main Engine",
                    DueDate = System.DateTime.Now,
                    DueInterval = 6,
                    DueDateIntervalType = "Months",
                    JobType = "Adjust",
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true
                }, context);
            }
        }

        #endregion

        /// <summary>
        /// This Method Passes the Required data to parent SharedData on navigating to next step.
        /// </summary>
        public override void GoNext()
        {
            // Without shared data, or with a null or empty part list, SharedData is left
            // unchanged.
            if (SharedData != null)
            {
                if (PartList != null && PartList.Any())
                {
                    // PartsUsed gets the entities of dirty rows that have a used quantity, or that
                    // are marked for reorder with a reorder quantity.
                    SharedData.Entity.PartsUsed = PartList.Where(x => x.IsDirty && (x.QuantityUsed.HasValue || (x.IsMarkedForReorder && x.ReorderQuantity.HasValue))).Select(x => x.Entity).ToList();

                    // SparePartsUsed takes the same rows as view models but without the IsDirty
                    // check. For example, an unchanged row with QuantityUsed 2 lands here but not
                    // in PartsUsed.
                    SharedData.SparePartsUsed = new SpecialisedObservableCollection<SearchPartResponseViewModel>(NavigationContext, PartList.Where(x => x.QuantityUsed.HasValue || (x.IsMarkedForReorder && x.ReorderQuantity.HasValue)).Select(y => y));
                }
            }
        }

        /// <summary>
        /// This Method checks whether atleast 'part(s)' or 'sparesrequired' is mentioned then only we can go to next tab in wizard
        /// </summary>
        /// <returns>
        /// Returns a Boolean
        /// </returns>
        public override bool CanGoNext()
        {
            // Starts true, so when spares are not required and nothing is marked for reorder, the
            // step can always advance.
            var canGoNext = true;

            if (SharedData?.SparesRequired == true)
            {
                // At least one row needs QuantityUsed above 0. A row with a null QuantityUsed
                // compares false, and a null or empty list blocks the step.
                canGoNext = PartList != null && PartList.Any(x => x.QuantityUsed > 0);
            }

            if (PartList != null && PartList.Any(x => x.IsMarkedForReorder))
            {
                // Every row marked for reorder must pass Validate. Because of the short-circuit,
                // Validate is not called once canGoNext is already false.
                canGoNext = canGoNext && PartList != null && PartList.Where(x => x.IsMarkedForReorder).All(x => x.Validate());
            }

            return canGoNext;
        }

        /// <summary>
        /// Base Method to be executed in child class whenever user opens/ at this Page
        /// </summary>
        protected override void OnSelected()
        {
            // The task is discarded, so OnSelected returns before the parts are loaded, and
            // exceptions from GetParts are not observed here.
            Task _ = GetParts();
        }

        /// <summary>
        /// It fetches Parts List.
        /// </summary>
        private async Task GetParts()
        {
            // The PartList == null check makes the load run once. Later selections of the step
            // reuse the loaded list until Cleanup clears it.
            if (SelectedVessel != null && SharedData != null && PartList == null)
            {
                PartList = new PartCollectionViewModel(NavigationContext, SelectedVessel.Identifier, SharedData.PstId, SharedData.PtrId, SharedData.PwhId, SharedData.PwoId);
                // The handler is subscribed before loading, and Cleanup removes the same handler.
                PartList.RaiseCommandChanged += RaiseCommandChanges;
                PartList.SetVesselName(SelectedVessel.DisplayText, SharedData.ComponentName);
                await PartList.GetPartsForWorkOrderReportWorkDone();

                // The detail view is created only after the parts load completes, and it starts
                // with its visibility set to false.
                PartDetailView = new PartDetailsViewModel(NavigationContext, false);
            }
        }

        /// <summary>
        /// Navigate to Component editing page of selected component
        /// </summary>
        private void NavigateComponentDetail()
        {
            // Navigation needs both a component detail and shared data; otherwise the command does
            // nothing.
            if (ComponentDetail != null && SharedData != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance
                    .NavigateAddOrEditComponent(ID, ComponentDetail.SystemAreaId, SharedData.PtrId, null, _selectedVessel, null, true, false, false, null, false);
            }
        }

        /// <summary>
        /// Prepare components context menu
        /// </summary>
        /// <returns>collection of menu items</returns>
        private List<MenuItem> InitialiseContextMenu()
        {
            // The menu items depend on which child view models exist when the menu is first built.
            List<MenuItem> items = new List<MenuItem>();

            if(PartList != null)
            {
                // Adjust Stock reuses the part list's own command, so its enabled state follows
                // that command.
                items.Add(new MenuItem()
                {
                    Label = "Adjust Stock",
                    Command = PartList.AdjustStockCommand,
                    Icon = new ResourceIcon("AdjustStockGeometry")
                });
            }

            if(PartDetailView != null && PartDetailView.ShowDetailsMenu != null)
            {
                // Only the first entry of the detail view's ShowDetailsMenu is taken.
                items.Add(PartDetailView.ShowDetailsMenu.FirstOrDefault());
            }

            return items;
        }

        /// <summary>
        /// Clean up managed resources
        /// </summary>
        public override void Cleanup()
        {
            // The handler is removed before the list is cleaned up and dropped, so the list can no
            // longer reach this step.
            if (_partList != null)
            {
                _partList.RaiseCommandChanged -= RaiseCommandChanges;
                _partList.Cleanup();
                _partList = null;
            }

            if (_partDetailView != null)
            {
                _partDetailView.Cleanup();
                _partDetailView = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_componentDetail != null)
            {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }

            if (_contextMenu != null)
            {
                // Clearing the cache lets ContextMenu rebuild from the current children on its
                // next read.
                _contextMenu.Clear();
                _contextMenu = null;
            }

            if(_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if(_navigateComponentDetailCommand != null)
            {
                // Dropping the command makes the next access to NavigateComponentDetailCommand
                // create a new one.
                _navigateComponentDetailCommand = null;
            }

            // Base cleanup runs after all child view models have been released.
            base.Cleanup();
        }
    }
}
