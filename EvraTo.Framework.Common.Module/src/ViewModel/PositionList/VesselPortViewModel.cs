/*
 * Wraps one vessel port call for a scrolling list and its map. The constructor fixes the from and
 * to map points, though the owning collection can later move FromLocation. Selecting the item
 * loads its agents once and asks the shared centring callback to show the port. The expand command
 * loads expected orders for a selected item, and the size commands store the window size and
 * re-centre when it changed. Both loads use the busy counter and replace the item's current
 * cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.Common;
using Telerik.Windows.Controls.Map;

namespace EvraTo.Framework.Common.Module.ViewModel.PositionList
{
    public class VesselPortViewModel : BaseScrollItem<VesselPosition>
    {
        #region Private members

        // Action do show an location in the Map
        private Action<Location, int, int> _centreAction;
        private bool _isSelected;
        #endregion

        #region Public properties

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // OnIsSelectedChanged runs only when Set reports a real change, so assigning the
                // same value loads and centres nothing.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        // Location of the port (for the map)
        private bool _agentsLoaded;
        private Location _fromLocation;
        public Location FromLocation
        {
            get { return _fromLocation; }
            // Plain setter with no change notification; the collection view model overwrites this
            // after construction to spread out repeated ports.
            set
            {
                _fromLocation = value;
            }
        }

        private Location _toLocation;
        public Location ToLocation
        {
            get { return _toLocation; }
        }

        private ExpectedOrderDetail _selectedOrder;

        public ExpectedOrderDetail SelectedOrder
        {
            get { return _selectedOrder; }
            set { Set(() => SelectedOrder, ref _selectedOrder, value); }
        }

        private List<ExpectedOrderDetail> _expectedOrderList;

        public List<ExpectedOrderDetail> ExpectedOrderList  
        {
            get { return _expectedOrderList; }
            set { Set(() => ExpectedOrderList, ref _expectedOrderList, value); }
        }


        private int _WindowWidth;
        public int WindowWidth
        {
            get
            {
                return _WindowWidth;
            }
            set
            {
                // The change flag is taken before Set stores the value and stays as it is until
                // the next width assignment.
                _IsWindowWidthChanged = (_WindowWidth != value);
                Set(() => WindowWidth, ref _WindowWidth, value);
            }
        }

        private int _WindowHeight;
        public int WindowHeight
        {
            get
            {
                return _WindowHeight;
            }
            set
            {
                _IsWindowHeightChanged = (_WindowHeight != value);
                Set(() => WindowHeight, ref _WindowHeight, value);
            }
        }

        private bool _IsWindowWidthChanged = false;
        private bool _IsWindowHeightChanged = false;

        private SpecialisedObservableCollection<VesselAgentViewModel> _agents;
        public SpecialisedObservableCollection<VesselAgentViewModel> Agents
        {
            get
            {
                return _agents;
            }
            set
            {
                Set(() => Agents, ref _agents, value);
            }
        }

        /// <summary>
        /// Get days remaining for arrival
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                // Zero or negative days read Arrived, exactly 1 reads "1 Day to go" and 3 reads "3
                // Days to go"; a null Entity gives an empty string.
                if (Entity != null)
                    return Entity.RemainingDaysforArrival <= 0 ? "Arrived" : Entity.RemainingDaysforArrival == 1 ? string.Format("{0} Day to go", Entity.RemainingDaysforArrival) : string.Format("{0} Days to go", Entity.RemainingDaysforArrival);
                else return "";
            }
        }

        public int Number
        {
            get
            {
                // One-based position for display; OnIndexChanged raises its change so that it
                // follows Index.
                return Index + 1;
            }
        }

        #endregion

        #region Commands

        private ICommand _ExpandPortOrders;
        private ICommand _WindowHeightChanged;
        private ICommand _WindowWidthChanged;

        public ICommand ExpandPortOrdersCommand
        {
            get
            {
                // Commands are built on first read and cached, so bindings get the same instance
                // each time.
                if (_ExpandPortOrders == null) _ExpandPortOrders = new RelayCommand(() => GetOrderList());
                return _ExpandPortOrders;
            }
        }

        public ICommand WindowHeightChangedCommand
        {
            get
            {
                if (_WindowHeightChanged == null) _WindowHeightChanged = new RelayCommand<object>(WindowHeightChanged);
                return _WindowHeightChanged;
            }
        }

        public ICommand WindowWidthChangedCommand
        {
            get
            {
                if (_WindowWidthChanged == null) _WindowWidthChanged = new RelayCommand<object>(WindowWidthChanged);
                return _WindowWidthChanged;
            }
        }

        #endregion

        #region Constructor

        public VesselPortViewModel(VesselPosition entity, INavigationContext context, Action<Location, int, int> centreAction) : base(entity, context)
        {
            _centreAction = centreAction;
            FromLocation = new Location(entity.FromLatitudeCoordinate, entity.FromLongitudeCoordinate);
            _toLocation = new Location(entity.ToLatitudeCoordinate, entity.ToLongitudeCoordinate);
        }

        #endregion

        #region Private methods

        private async void GetOrderList()
        {
            AddIsBusy();
            // Orders are fetched only for a selected item with a non-blank PosId; otherwise the
            // list is replaced by an empty one.
            VesselPosition position = IsSelected ? Entity : null;
            if (position != null && !string.IsNullOrWhiteSpace(position.PosId))
            {
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                try
                {
                    // A cancelled call leaves the previous list in place, and any other failure is
                    // written to debug output and also leaves it unchanged, while the busy count
                    // is still released below.
                    ExpectedOrderList = await VMService.DataService.PurchasingDataserviceAPI.GetExpectedOrdersByPosition(position.PosId, cancelToken);
                }
                catch (OperationCanceledException) { }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex);
                }
            }
            else
            {
                ExpectedOrderList = new List<ExpectedOrderDetail>();
            }
            RemoveIsBusy();
        }

        private void WindowHeightChanged(object param)
        {
            // A null parameter leaves the height unchanged. Height changes never centre here; they
            // only set the flag that the next width change reads.
            if (param == null) return;
            this.WindowHeight = Convert.ToInt32(param);
        }

        private void WindowWidthChanged(object param)
        {
            if (param == null) return;
            this.WindowWidth = Convert.ToInt32(param);

            // Centre the location only when the window width/height has changed
            if (_centreAction != null && (_IsWindowWidthChanged || _IsWindowHeightChanged))
            {
                // Each flag persists until its own next assignment, so a height change from 400 to
                // 500 followed by the same width of 800 still centres, because the height flag is
                // still true.
                _centreAction.Invoke(FromLocation, WindowHeight, WindowWidth);
            }
        }

        private async void OnIsSelectedChanged()
        {
            VesselPosition entity = Entity;
            // Deselecting does nothing here: a running agent load is not cancelled and no centring
            // happens.
            if (IsSelected)
            {
                if (entity != null)
                {
                    if (!_agentsLoaded)
                    {
                        // The flag is set before the await, so a quick deselect and reselect does
                        // not start a second load. If the call fails or returns null without being
                        // cancelled, agents are not tried again for this item.
                        _agentsLoaded = true;
                        AddIsBusy();
                        ReleaseCurrentCancelationToken();
                        CancellationToken token = CreateCurrentCancelationToken();

                        var agents = await VMService.DataService.VesselServiceCoreAPI.GetVesselAgentsByPositionList(new GetVesselAgentsByPositionListRequest() { VesselId = entity.VesId, VesselPositionId = entity.PosId }, token).WithCatchCancellation();
                        if (agents != null)
                        {
                            // A non-null reply replaces Agents with a new collection that wraps
                            // each agent.
                            Agents = new SpecialisedObservableCollection<VesselAgentViewModel>(agents.Select(x => new VesselAgentViewModel(x, this.NavigationContext)));
                        }
                        else if (token.IsCancellationRequested)
                        {
                            // Only a cancelled, empty load clears the flag, so the next selection
                            // tries again.
                            _agentsLoaded = false;
                        }

                        RemoveIsBusy();

                    }
                }

                // Center the location when port details expand on function load
                if (_centreAction != null)
                {
                    // Runs on every selection, whether or not agents were loaded, with the last
                    // stored window size, which is 0 until a size command runs.
                    _centreAction.Invoke(FromLocation, WindowHeight, WindowWidth);
                }
            }
        }

        #endregion

        protected override void OnIndexChanged()
        {
            // Number is derived from Index, so its change is raised before the base handling.
            this.RaisePropertyChanged(() => Number);
            base.OnIndexChanged();
        }

        public override void Cleanup()
        {
            // Orders are cleared through their setters, which raise change notifications. Agents
            // are cleaned item by item, then the collection itself, and the field is nulled
            // directly without a notification.
            if (SelectedOrder != null) SelectedOrder = null;
            if (ExpectedOrderList != null) ExpectedOrderList = null;
            if (Agents != null)
            {
                Agents.CleanupItems();
                Agents.Cleanup();
                _agents = null;
            }

            // Dropping the callback stops this item from calling into the map after cleanup, since
            // both callers check it for null.
            _centreAction = null;
            base.Cleanup();
        }
    }
}
