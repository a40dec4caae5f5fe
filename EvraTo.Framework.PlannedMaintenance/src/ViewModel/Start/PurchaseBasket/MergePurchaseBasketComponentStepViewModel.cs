/*
 * Lists the vessel's components in a wizard step so the user can choose one or more, and stores
 * the chosen component ids in the request object shared by the wizard's steps. The constructor
 * takes the vessel and component ids from the navigation parameter and starts an unawaited load,
 * so MainComponentList stays null until the service answers. Each loaded row gets the wizard's
 * raiseCommandChanges callback, so ticking a row makes the wizard re-ask CanGoNext. The header,
 * hierarchy and detail properties are set from outside after construction; only
 * NavigateComponentDetail and Cleanup read them.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PurchaseBasket
{
    /// <summary>
    /// The generic argument is the request type held in SharedData; GoNext writes into it and later
    /// steps read from the same instance.
    /// </summary>
    public class MergePurchaseBasketComponentStepViewModel : WizardStepViewModel<MergePurchaseBasketRequestViewModel>
    {
        string _vesselId;
        string _componentId;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        ComponentSearchResponseViewModel _componentDetail;
        SpecialisedObservableCollection<ComponentSearchResponseViewModel> _mainComponentList;
        /// <summary>
        /// Backing field for NavigateComponentDetailCommand; it stays null until the property is
        /// first read.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }
            set
            {
                Set(() => this.ComponentHierarchy, ref _componentHierarchy, value);
            }
        }

        public ComponentSearchResponseViewModel ComponentDetail
        {
            get
            {
                return _componentDetail;
            }
            set
            {
                Set(() => this.ComponentDetail, ref _componentDetail, value);
            }
        }

        public SpecialisedObservableCollection<ComponentSearchResponseViewModel> MainComponentList
        {
            get
            {
                return _mainComponentList;
            }
            set
            {
                Set(() => this.MainComponentList, ref _mainComponentList, value);
            }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // The command is built on first access and then reused; Cleanup sets the field to
                // null, so a later read builds a new command.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }
        /// <summary>
        /// If navigationParameter is null, both ids stay null and GetComponents makes no service
        /// call, leaving the list null and Next disabled.
        /// </summary>
        public MergePurchaseBasketComponentStepViewModel(INavigationContext navigationContext, PMSNavigationParameter navigationParameter, Action raiseCommandChanges, MergePurchaseBasketRequestViewModel sharedObject)
            : base(navigationContext, "Main Components", raiseCommandChanges, sharedObject)
        {
            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                _componentId = navigationParameter.ComponentId;
            }
            // The task is discarded, so the constructor returns before MainComponentList is
            // filled.
            var _ = GetComponents();
        }

        /// <summary>
        /// Parameterless constructor for design time; it fills sample rows only when IsInDesignMode
        /// is true.
        /// </summary>
        public MergePurchaseBasketComponentStepViewModel() : base(NavigationContext.DesignContext(), "Main Components")
        {
            if (IsInDesignMode)
            {
                INavigationContext _context = NavigationContext.DesignContext();
                this.MainComponentList = new SpecialisedObservableCollection<ComponentSearchResponseViewModel>(_context)
                {
                    new ComponentSearchResponseViewModel(new ComponentSearchResponse{ComponentId="Component1", ComponentName="Main Engine", ComponentPosition="ER", ComponentClassCode="LRS00017", Model="6S70MC6", MakerName="HYUNDAI HEAVY INDUSTRIES CO. Ltd", IsCritical=true, SerialNo="AA2863", Designer="", WarrantyDate=new DateTime(2020,3,10)}, _context),
                    new ComponentSearchResponseViewModel(new ComponentSearchResponse{ComponentId="Component2", ComponentName="Main Generator Set No.1", ComponentPosition="AE1", ComponentClassCode="LRS00017", Model="6S70MC6", MakerName="HYUNDAI HEAVY INDUSTRIES CO. Ltd", SerialNo="AA2863", IsCritical=true, Designer="", WarrantyDate= new DateTime(2025,5,7)}, _context),
                    new ComponentSearchResponseViewModel(new ComponentSearchResponse{ComponentId="Component3", ComponentName="Propeller", ComponentPosition="PR", ComponentClassCode="LRS00017", Model="6S70MC6", MakerName="HYUNDAI HEAVY INDUSTRIES CO. Ltd", SerialNo="AA2863", IsCritical=true, Designer="", WarrantyDate= new DateTime(2019,10,12)}, _context)
                };
            }
        }

        public override bool CanGoNext()
        {
            // False while the list is still loading or null, and also when every row is unticked.
            return MainComponentList != null && MainComponentList.Any(x => x.IsSelected);
        }

        public override void GoNext()
        {
            // With nothing selected, SelectedComponentIds keeps whatever value it had before.
            if (MainComponentList != null && MainComponentList.Any(x => x.IsSelected))
            {
                // The ids are stored in list order and replace any earlier selection; for rows A,
                // B, C with A and C ticked the result is [A, C].
                SharedData.SelectedComponentIds = MainComponentList.Where(x => x.IsSelected).Select(y => y.ComponentId).ToList();
            }
        }

        // get vessel component list
        private async Task GetComponents()
        {
            // A cancelled call is swallowed below and leaves result null, which means the current
            // list is kept.
            CancellationToken token = CreateCurrentCancelationToken();
            List<ComponentSearchResponse> result = null;

            AddIsBusy();
            try
            {
                // A blank vessel id skips the call entirely.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                    result = await VMService.DataService.VesselPMSService.GetComponentList(_vesselId, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result leaves MainComponentList unchanged, which is null on first
            // load.
            if (result != null && result.Any())
            {
                // Only the first row whose id equals the wizard's own component id is removed; for
                // A, B, C with _componentId B the list shown is A, C.
                var component = result.FirstOrDefault(x => x.ComponentId == _componentId);
                if (component != null)
                    result.Remove(component);

                // Setting SelectionChanged lets each row's tick notify the wizard, so the Next
                // button's state follows the selection.
                MainComponentList = new SpecialisedObservableCollection<ComponentSearchResponseViewModel>(NavigationContext, result.Select(x => new ComponentSearchResponseViewModel(x, NavigationContext)
                {
                    SelectionChanged = this.RaiseCommandChanges
                }));
            }              
        }

        void NavigateComponentDetail()
        {
            // When the header or its VesselDetail has not been loaded, both the identifier and the
            // display text are null.
            var vesselDetail = new DataServices.Shared.Contracts.Common.UserMenuItem
            {
                Identifier = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Id : null,
                DisplayText = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null
            };
            // Navigation happens only if a component detail with a non-blank id was assigned;
            // otherwise the command does nothing.
            if (ComponentDetail != null && !string.IsNullOrWhiteSpace(ComponentDetail.ComponentId))
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, ComponentDetail.SystemAreaId, ComponentDetail.ComponentId, null, vesselDetail);
        }

        //Cleanup
        public override void Cleanup()
        {
            // These objects are the same instances the wizard hands to each step, so cleaning them
            // here also affects the wizard and the other step that holds them.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy != null)
            {
                // Clear empties the shared list object itself, not just this step's reference to
                // it.
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_componentDetail != null)
            {
                _componentDetail.Cleanup();
                _componentDetail = null;
            }
            if (_mainComponentList != null)
            {
                _mainComponentList.Cleanup();
                _mainComponentList = null;
            }
            _navigateComponentDetailCommand = null;
            // Fields are released before the base cleanup runs.
            base.Cleanup();
        }
    }
}
