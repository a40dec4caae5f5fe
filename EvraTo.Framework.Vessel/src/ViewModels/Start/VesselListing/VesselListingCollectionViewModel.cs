/*
 * Loads the vessels for one user menu item, wraps each one as a SearchVesselViewModel in this
 * collection, and tracks which vessel is selected. Refresh starts GetVesselDetails. That method
 * fetches the current user, asks the vessel service for the list, appends the results, selects the
 * first item and then calls OnRefreshComplete. Each change of selection broadcasts a
 * SelectionMessage tagged with the navigation context ID and calls the owner's vessel-changed
 * callback. It then re-evaluates the two context-menu commands, which open the selected vessel's
 * details or its position list.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Vessel.ViewModels.Start.VesselListing
{
    public class VesselListingCollectionViewModel : SpecialisedObservableCollection<SearchVesselViewModel>
    {

        /// <summary>
        /// Current user, filled by GetCurrentUser. Its UserId goes into the vessel search request,
        /// and a null value stops the load before any search.
        /// </summary>
        private User _userDetail;
        /// <summary>
        /// Menu item whose vessels are listed. Its type decides whether the search is for one
        /// vessel or for a group of vessels.
        /// </summary>
        private UserMenuItem _vesselUserMenuItem;
        /// <summary>
        /// Menu type text sent with group searches. When it is blank, the type is mapped from the
        /// menu item instead.
        /// </summary>
        private string _parentMenuItem;
        private SearchVesselViewModel _selectedVessel;
        private SpecialisedObservableCollection<MenuItem> _masterContextMenu;
        private Action _onRefreshComplete;
        private Action _onVesselChanged;
        private RelayCommand _vesselDetailsCommand;
        private RelayCommand _vesselPositionListCommand;

        #region Properties

        public SearchVesselViewModel SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                // Set returns true only when the value actually changes, so picking the same
                // vessel again sends no message and runs no callback.
                if (Set(() => this.SelectedVessel, ref _selectedVessel, value))
                {
                    OnSelectedItemChanged();
                }
            }
        }

        public SpecialisedObservableCollection<MenuItem> MasterContextMenu
        {
            get
            {
                return _masterContextMenu;
            }
            set
            {
                Set(() => this.MasterContextMenu, ref _masterContextMenu, value);
            }
        }

        public Action OnRefreshComplete
        {
            get
            {
                return _onRefreshComplete;
            }

            set
            {
                Set(() => this.OnRefreshComplete, ref _onRefreshComplete, value);
            }
        }

        private bool _isGroupingAllowed = false;
        public bool IsGroupingAllowed
        {
            get
            {
                return _isGroupingAllowed;
            }
            set
            {
                Set(() => this.IsGroupingAllowed, ref _isGroupingAllowed, value);
            }
        }

        #endregion

        #region Command Binding

        public RelayCommand VesselDetailsCommand
        {
            get
            {
                // Created on first read. InitialiseContextMenu in the constructor is normally that
                // first read.
                return _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand(ShowDetails, CanShowDetails));
            }
        }

        public RelayCommand VesselPositionListCommand
        {
            get
            {
                return _vesselPositionListCommand ?? (_vesselPositionListCommand = new RelayCommand(ShowPositionList, CanShowPositionList));
            }
        }

        #endregion

        #region Constructor

        public VesselListingCollectionViewModel(INavigationContext context, UserMenuItem vesselUserMenuItem, Action onVesselChanged, string parentMenuItemType)
            : base(context)
        {
            _parentMenuItem = parentMenuItemType;
            _vesselUserMenuItem = vesselUserMenuItem;
            // Building the menu reads both command properties, so both commands exist from
            // construction on.
            MasterContextMenu = new SpecialisedObservableCollection<MenuItem>(InitialiseContextMenu());
            _onVesselChanged = onVesselChanged;
        }

        #endregion

        #region Public Methods

        public override void Refresh()
        {
            // The task is not awaited. Callers learn that loading has finished through
            // OnRefreshComplete, which GetVesselDetails calls on every path that returns normally.
            Task t = GetVesselDetails(_vesselUserMenuItem);
        }

        #endregion

        #region Private Methods

        private List<MenuItem> InitialiseContextMenu()
        {
            var subMenuList = new List<MenuItem>();
            var menuVesselDetails = new MenuItem()
            {
                Label = "Vessel Details",
                Command = VesselDetailsCommand,
                Icon = new ResourceIcon("ViewGeometry")
            };
            var menuPositionList = new MenuItem()
            {
                Label = "Position List",
                Command = VesselPositionListCommand,
                Icon = new ResourceIcon("LocationGeometry")
            };

            subMenuList.Add(menuVesselDetails);
            subMenuList.Add(menuPositionList);
            return subMenuList;
        }

        private async Task GetVesselDetails(UserMenuItem _vesselUserMenuItem)
        {
            var token = GetCurrentCancellationToken();
            await GetCurrentUser(token);
            // Without a user there is nothing to search for. The completion callback still runs,
            // so the caller is not left waiting.
            if (_userDetail == null)
            {
                if (OnRefreshComplete != null)
                {
                    OnRefreshComplete();
                }
                return;
            }
            List<SearchVessel> result = null;
            AddIsBusy();
            try
            {
                // For a Vessel item only VesselId is set. For any other type, the identifier goes
                // into MenuTypeIdentifier, and MenuType gets the parent menu text or, when that is
                // blank, the mapped type. Example: a non-vessel item with identifier X and an
                // empty parent sends VesselId null, MenuTypeIdentifier X and the type returned by
                // GetMenuType.
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesselList(new EvraTo.Contracts.Custom.Vessel.SearchVesselRequest
                {
                    VesselId = _vesselUserMenuItem.UserMenuItemType == UserMenuItemType.Vessel ? _vesselUserMenuItem.Identifier : null,
                    MenuTypeIdentifier = _vesselUserMenuItem.UserMenuItemType != UserMenuItemType.Vessel ? 
                    _vesselUserMenuItem.Identifier : null,
                    MenuType = _vesselUserMenuItem.UserMenuItemType != UserMenuItemType.Vessel ? !string.IsNullOrWhiteSpace(_parentMenuItem) ?
                    _parentMenuItem : GetMenuType(_vesselUserMenuItem) : null,
                    UserId = _userDetail.UserId
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or empty search adds nothing. Results are appended to the items the
            // collection already holds. The collection's first item then becomes the selection,
            // which broadcasts the selection message.
            if (result != null && result.Any())
            {
                AddRange(result.Select(x => new SearchVesselViewModel(x, this.NavigationContext)).ToList());
                if (Items != null && Items.Any())
                {
                    SelectedVessel = Items.FirstOrDefault();
                }
            }

            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        private string GetMenuType(UserMenuItem _vesselUserMenuItem)
        {
            UserMenuItemType userMenuItemType = _vesselUserMenuItem.UserMenuItemType;
            // Maps the menu item type to its menu type text through the shared mapping.
            var result = SharedFunctions.GetSelectedUserMenuType(userMenuItemType);
            return result;
        }

        private async Task GetCurrentUser(System.Threading.CancellationToken cancellationToken)
        {
            // The busy counter is released in finally even when the call fails. A cancellation
            // leaves _userDetail at its previous value.
            AddIsBusy();
            try
            {
                _userDetail = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #region Events

        private void OnSelectedItemChanged()
        {
            // A cleared selection is broadcast as a null vessel. The message is sent before the
            // owner's callback runs, and the command re-evaluation comes last.
            SearchVessel vessel = SelectedVessel != null
                ? SelectedVessel.Entity
                : null;
            Messenger.Default.Send<SelectionMessage<SearchVessel>>(new SelectionMessage<SearchVessel>(vessel, NavigationContext.ID));
            if (_onVesselChanged != null)
            {
                _onVesselChanged();
            }
            RaiseCommandChanges();
        }
        #endregion

        private void RaiseCommandChanges()
        {
            if (_vesselDetailsCommand != null)
            {
                VesselDetailsCommand.RaiseCanExecuteChanged();
            }
            if (VesselPositionListCommand != null)
            {
                VesselPositionListCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Opens the detail view for the selected vessel's VesselId. A cancellation during
        /// navigation is ignored.
        /// </summary>
        private void ShowDetails()
        {
            if (SelectedVessel != null)
            {
                try
                {
                    VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(SelectedVessel.VesselId);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// Both commands are enabled only while a vessel is selected. RaiseCommandChanges
        /// re-queries them after each change of selection.
        /// </summary>
        private bool CanShowDetails()
        {
            return SelectedVessel != null;
        }

        private bool CanShowPositionList()
        {
            return SelectedVessel != null;
        }

        private void ShowPositionList()
        {
            if (SelectedVessel != null)
            {
                try
                {
                    VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(SelectedVessel.VesselId, SelectedVessel.VesselName);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }
        /// <summary>
        /// Clearing SelectedVessel goes through its setter. That sends one more null selection
        /// message and still runs _onVesselChanged, before that callback is cleared below. The
        /// context menu is emptied before it is dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselDetailsCommand != null)
            {
                _vesselDetailsCommand = null;
            }
            if (_vesselPositionListCommand != null)
            {
                _vesselPositionListCommand = null;
            }
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            if (MasterContextMenu != null)
            {
                MasterContextMenu.Clear();
                MasterContextMenu = null;
            }
            _onVesselChanged = null;
            base.Cleanup();
        }

        #endregion
    }
}
