/*
 * Drives the component rotation listing for one vessel. Refresh works out the vessel from
 * dashboard parameters, the module's current vessel, or a menu item passed in. It builds the side
 * filter once and, when a vessel is known, starts a load. The load cancels the previous token and
 * runs the vessel header, rotation list and landing basket count concurrently. The selected row is
 * broadcast through Messenger on the NavigationContext ID. The constructor registers for
 * new-rotation and landing-basket messages, and Cleanup unregisters them and tears down the child
 * view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentRotation
{
    public class ComponentRotationListingViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The dictionary passed to Refresh; the "VesselId" and "UserMenuItemParam" keys are read
        /// from it.
        /// </summary>
        private Dictionary<string, object> _parameter = null;
        private string _vesselId = null;
        /// <summary>
        /// Created on the first Refresh only, with its ApplyFilterAction wired to
        /// GetVesselComponentRotation, so applying the filter reloads the listing.
        /// </summary>
        private ComponentRotationSideFilterViewModel _componentRotationFilterView;
        public ComponentRotationSideFilterViewModel ComponentRotationFilterView
        {
            get { return _componentRotationFilterView; }
            set { Set(() => ComponentRotationFilterView, ref _componentRotationFilterView, value); }
        }

        /// <summary>
        /// Vessel Header Detail
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        /// <summary>
        /// List of Component Rotations
        /// </summary>
        private EvraTo.Framework.PlannedMaintenance.ViewModel.Data.ComponentRotationScrollCollection _rotationList;
        public EvraTo.Framework.PlannedMaintenance.ViewModel.Data.ComponentRotationScrollCollection RotationList
        {
            get
            {
                return _rotationList;
            }
            set
            {
                Set(() => RotationList, ref _rotationList, value);
            }
        }

        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                // Set returns true only on a real change, so the commands are re-evaluated only
                // then; Refresh writes _selectedVessel directly and bypasses this.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        ///  Component Rotation Selected Item 
        /// </summary>
        private ComponentRotationResponseViewModel _rotationSelectedItem;
        public ComponentRotationResponseViewModel RotationSelectedItem
        {
            get
            {
                return _rotationSelectedItem;
            }
            set
            {
                // A null selection is also sent, so listeners can clear themselves. The token is
                // NavigationContext.ID, or an empty string when there is no context.
                if (Set(() => RotationSelectedItem, ref _rotationSelectedItem, value))
                {
                    if (RotationSelectedItem != null)
                        Messenger.Default.Send(new SelectionMessage<ComponentRotationResponse>(RotationSelectedItem.Entity, NavigationContext != null ? NavigationContext.ID : string.Empty, null));
                    else
                        Messenger.Default.Send(new SelectionMessage<ComponentRotationResponse>(null, NavigationContext != null ? NavigationContext.ID : string.Empty, null));
                }
            }
        }

        private int _landingBasketCount;
        public int LandingBasketCount
        {
            get { return _landingBasketCount; }
            set { Set(() => LandingBasketCount, ref _landingBasketCount, value); }
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                // Created lazily; RaiseCommandChanges checks the backing field so it never creates
                // a command just to notify it.
                return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }

        private RelayCommand _navigateLandingBasketCommand;
        public RelayCommand NavigateLandingBasketCommand
        {
            get
            {
                return _navigateLandingBasketCommand ?? ( _navigateLandingBasketCommand= new RelayCommand(NavigateLandingBasket, CanNavigateLandingBasket));
            }
        }

        public ComponentRotationListingViewModel()
            : base("Component Rotation", "Component Rotation", new ResourceIcon("ComponentRotationGeometry"))
        {
            // A bool message on token ID reloads the list when true. The second registration uses
            // ID plus a fixed suffix as its own token.
            Messenger.Default.Register<bool>(this, ID, NewRotationAdded);
            Messenger.Default.Register<PMSNavigationParameter>(this, ID + "RefreshLandingBasketCountAndMoveToBasketToken", NavigateAddToLandingBasket);
            if (IsInDesignMode)
            {                
                var context = NavigationContext.DesignContext();
                RotationList = new EvraTo.Framework.PlannedMaintenance.ViewModel.Data.ComponentRotationScrollCollection(context) 
                { 
                    new ComponentRotationResponseViewModel(new ComponentRotationResponse()
                    {
                        RotatedDate = new System.DateTime(2018, 02, 20),
                        Position = "Position 2",
                        DismountedComponent = "ME Exhaust Valve \"F\"",
                        DismountingComponentTotalRunningHrs = 22850,
                        MountedComponent = "ME Exhaust Valve \"G\"",
                        MountingComponentTotalRunningHrs = 15000,
                        ParentComponentName = "Main Generator Set No. 3",
                        DismountedComponentModel = "Model 04291",
                        MountedComponentModel = "Model d-op043-0ow",
                        ParentComponentTotalRunningHrs = 30000
                    }, context, false)
                };
            }
        }

        /// <summary>
        /// Loads the main details of the View and Filter 
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // filter stays null until one of the branches below creates or reuses it.
            PlannedMaintenanceStartParameter filter = null;
            UserMenuItem menuItem = null;
            _parameter = parameter as Dictionary<string, object>;
            if (IsVesselView)
            {
                // A missing "VesselId" key still produces a non-null menu item, only with a null
                // Identifier, so the load below still starts.
                if (IsDaughterCraftApplicable && _parameter != null) //When it is used in VC and MC Dashboard
                {
                    _vesselId = _parameter.ContainsKey("VesselId") ? _parameter["VesselId"] as string : null;
                    // The field is written directly, so no change notification or command refresh
                    // happens here; the load re-raises the commands when it finishes.
                    _selectedVessel = new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    menuItem = _selectedVessel;
                }
                else if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId)) //Not used in VC and MC Dashboard
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    _selectedVessel = new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    menuItem = SelectedVessel;
                }
            }
            else
            {                
                // Outside the vessel view, the vessel comes from "UserMenuItemParam"; a missing
                // key or an object of the wrong type gives null.
                if (_parameter != null)
                {
                    menuItem = _parameter.ContainsKey("UserMenuItemParam") ? _parameter["UserMenuItemParam"] as UserMenuItem : null;
                }
            }

            // The first Refresh starts from a fresh parameter. Later ones reuse the filter's
            // existing parameter, so the user's filter settings survive.
            if (ComponentRotationFilterView == null)
            {
                if (filter == null)
                {
                    filter = new PlannedMaintenanceStartParameter();
                }

                ComponentRotationFilterView = new ComponentRotationSideFilterViewModel(filter, NavigationContext);
                ComponentRotationFilterView.ApplyFilterAction += GetVesselComponentRotation;
            }
            else
            {
                filter = ComponentRotationFilterView.Filter;
            }

            // The chosen menu item is stamped onto the filter because GetVesselComponentRotation
            // copies Filter.MenuItem into SelectedVessel.
            if (filter != null)
            {
                filter.MenuItem = menuItem;
            }

            // With a known vessel the listing loads at once. Without one, the vessel picker is
            // opened, unless this is the vessel view.
            if (menuItem != null)
            {
                GetVesselComponentRotation(null);
            }
            else
            {
                ComponentRotationFilterView.IsVesselsOpen = !IsVesselView;
            }
            ComponentRotationFilterView.Refresh(filter);
        }

        public override void RaiseCommandChanges()
        {
            // Only commands that already exist are notified.
            if (_addCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }
            if (_navigateLandingBasketCommand != null)
            {
                NavigateLandingBasketCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// As per Selected Vessel gets the Vessel Details
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused; its vessel, flags and callback are
            // reassigned on every call.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            VesselHeaderDetail.ShowCraftDetails = true;
            VesselHeaderDetail.SelectedVesselChanged = OnSelectedCraftChanged;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
            // DisplayText is filled only when blank. A menu item built in Refresh, with just an
            // Identifier, gets the vessel's name here.
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                SelectedVessel.DisplayText = VesselHeaderDetail.VesselDetail.Name;
            }
        }

        private void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel vessel)
        {
            // Craft changes from the header are forwarded to the filter; a null vessel is ignored.
            if (ComponentRotationFilterView != null && vessel != null)
            {
                ComponentRotationFilterView.OnSelectedCraftChanged(vessel);
            }
        }

        /// <summary>
        /// Gets the Component Rotation request for the Vessel
        /// </summary>
        /// <param name="parameter"></param>
        private void GetVesselComponentRotation(object parameter)
        {
            // Does nothing until the filter has Vessels or a DaughterTree. When it proceeds, it
            // closes the vessel panel and adopts the filter's menu item as SelectedVessel.
            if (ComponentRotationFilterView != null && (ComponentRotationFilterView.Vessels != null || ComponentRotationFilterView.DaughterTree != null))
            {
                ComponentRotationFilterView.IsVesselsOpen = false;
                if (ComponentRotationFilterView.Filter != null)
                {
                    SelectedVessel = ComponentRotationFilterView.Filter.MenuItem;
                }
                // Not awaited, so the filter callback returns immediately; the busy indicator
                // covers the running load.
                Task GetVesselComponentRotationTask = GetVesselComponentRotationAsync(parameter);
            }
        }

        private async Task GetVesselComponentRotationAsync(object parameter)
        {
            AddIsBusy();
            // Cancels any load still running before making a new token. An older landing basket
            // request then ends quietly through its cancellation catch.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {

                // SelectedVessel.Identifier is read here and in GetRotationlist, so a selected
                // vessel is required. Only the list and count calls receive the token.
                await Task.WhenAll(GetVesselHeaderDetail(SelectedVessel.Identifier),
                                        GetRotationlist(token),
                                        GetLandingBasketCount(token));
            }
            finally
            {
                RemoveIsBusy();
            }
            // The commands are re-evaluated after the load, which covers the direct field write in
            // Refresh.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Navigates to the Add component Rotation Dialog on the View
        /// </summary>
        private void Add()
        {
            // Passes ID, the same token NewRotationAdded is registered on.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddComponentRotation(NavigationContext, SelectedVessel.Identifier, ID);
        }

        /// <summary>
        /// Add reads SelectedVessel.Identifier, so it is allowed only with a selected vessel.
        /// </summary>
        private bool CanAdd()
        {
            return SelectedVessel != null;
        }
        /// <summary>
        /// Retrieve the Component Rotation List
        /// </summary>
        private async Task GetRotationlist(CancellationToken cancelToken)
        {
            // A blank identifier leaves the previous list in place.
            if (!string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
            {
                RotationList = new EvraTo.Framework.PlannedMaintenance.ViewModel.Data.ComponentRotationScrollCollection(NavigationContext);
                // The handler is attached before Refresh so that first-row selection runs when
                // this load completes.
                RotationList.OnRefreshComplete += OnRotationListRefresh;
                RotationList.GetRequestForComponetListing(SelectedVessel.Identifier, null);
                RotationList.Refresh();
            }

        }
        /// <summary>
        /// To select automatically the first item after Get Request Response
        /// </summary>
        public void OnRotationListRefresh()
        {
            if (RotationList != null && RotationList.Any())
            {
                // Assigning through the property also broadcasts the selection, so the details
                // panel follows the first row.
                RotationSelectedItem = RotationList.FirstOrDefault();
            }
        }
        /// <summary>
        /// On Add new Rotation Complete Refresh the List
        /// </summary>
        /// <param name="response"></param>
        private void NewRotationAdded(bool response)
        {
            // False is ignored. The reload uses the current token, so the next vessel load cancels
            // it.
            if (response)
            {
                Task GetRotationTask = GetRotationlist(GetCurrentCancellationToken());
            }
        }

        private void NavigateAddToLandingBasket(PMSNavigationParameter parameters)
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddComponentToLandingBasketDialog(NavigationContext, parameters);
        }

        private bool CanNavigateLandingBasket()
        {
            // Stricter than CanAdd: it also requires a non-blank Identifier.
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }
        private void NavigateLandingBasket()
        {
            LandingBasketNavigationParameter parameter = new LandingBasketNavigationParameter()
            {
                VesselId = SelectedVessel != null ? SelectedVessel.Identifier : null,
                ParentId = base.ID,
                CreateLandingFormFlag = true
            };

            VMService.ModuleNavigationService.Common.NavigateToLandingBasketView(this.NavigationContext, parameter);
        }

        private async Task GetLandingBasketCount(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Checks the backing field, then reads the property, which returns the same value.
                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    LandingBasketCount = await VMService.DataService.VesselPMSService.GetLandingBasketCount(SelectedVessel.Identifier, token);
                }
            }
            catch (System.OperationCanceledException)
            {
                //No need to do anything.
                //As the user might have cancelled the request.
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cleanup this instance. Releases instance resources of this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Unregisters with the same tokens used in the constructor, so no further messages
            // reach this instance.
            Messenger.Default.Unregister<bool>(this, ID, NewRotationAdded);
            Messenger.Default.Unregister<PMSNavigationParameter>(this, ID + "RefreshLandingBasketCountAndMoveToBasketToken", NavigateAddToLandingBasket);
            if (ComponentRotationFilterView != null)
            {
                ComponentRotationFilterView.Cleanup();
                ComponentRotationFilterView = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            if (RotationList != null)
            {
                RotationList.Cleanup();
                RotationList = null;
            }
            // Clearing through the property sends a null selection message to listeners in this
            // context.
            if (RotationSelectedItem != null)
            {
                RotationSelectedItem = null;
            }
            if (_addCommand != null)
            {
                _addCommand = null;
            }
            if (_navigateLandingBasketCommand != null)
            {
                _navigateLandingBasketCommand = null;
            }
            if (_parameter != null)
            {
                // _parameter is the caller's dictionary itself, so Clear also empties it for the
                // caller.
                _parameter.Clear();
                _parameter = null;
            }
            base.Cleanup();
        }
    }
}
