using System;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Framework.Common.Extensions;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls.Map;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.PositionList.ViewModel.Start.Wrappers
{
    /// <summary>
    /// The vessel port view model.
    /// </summary>
    public class VesselPortViewModel : BaseScrollItem<VesselPosition>
    {
        #region Fields

        /// <summary>
        /// Receives the map location and current window height and width so the owner can centre
        /// the map on this port; it is cleared in Cleanup.
        /// </summary>
        private Action<Location, int, int> _centreAction;

        /// <summary>
        /// Set before the agent request is awaited, so selecting the pin again never starts a
        /// second load, even if the first request failed or was cancelled.
        /// </summary>
        private bool _agentsLoaded;

        #region Map Pin Properties
        /// <summary>
        /// The is Window Width Changed.
        /// </summary>
        private bool _IsWindowWidthChanged;

        /// <summary>
        /// The is Window Height Changed.
        /// </summary>
        private bool _IsWindowHeightChanged;

        /// <summary>
        /// The is Pin Selected.
        /// </summary>
        private bool _isPinSelected;

        /// <summary>
        /// The is Selected.
        /// </summary>
		private bool _isSelected;

        /// <summary>
        /// The Pin Location.
        /// </summary>
		private Location _fromLocation;

        /// <summary>
        /// The Pin Location.
        /// </summary>
        private readonly Location _toLocation;

        /// <summary>
        /// The Selected Order.
        /// </summary>
        private ExpectedOrderDetail _selectedOrder;

        /// <summary>
        /// The Expected Order List.
        /// </summary>
        private List<ExpectedOrderDetail> _expectedOrderList;

        /// <summary>
        /// The Window Width.
        /// </summary>
        private int _WindowWidth;

        /// <summary>
        /// The Window Height.
        /// </summary>
        private int _WindowHeight;

        private SpecialisedObservableCollection<VesselAgentViewModel> _agents;

        #endregion

        #region Commands

        /// <summary>
        /// Expand Port Command
        /// </summary>
        private ICommand _ExpandPortOrders;

        private ICommand _WindowHeightChanged;
        private ICommand _WindowWidthChanged;

        #endregion Commands

        private RelayCommand _openPortServicesCommand;

        #endregion

        #region Properties

        #region Map

        /// <summary>
        /// Gets or sets the value indicating whether pin is selected.
        /// </summary>
        public bool IsPinSelected
        {
            get
            {
                return _isPinSelected;
            }
            set
            {
                if (Set(() => IsPinSelected, ref _isPinSelected, value))
                {
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether pin is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Gets the value of From Location
        /// </summary>
        public Location FromLocation
        {
            get
            {
                return _fromLocation;
            }
            set
            {
                _fromLocation = value;
            }
        }

        /// <summary>
        /// Gets the value of To Location
        /// </summary>
        public Location ToLocation
        {
            get
            {
                return _toLocation;
            }
        }

        /// <summary>
        /// Gets the value of SelectedOrder
        /// </summary>
        public ExpectedOrderDetail SelectedOrder
        {
            get
            {
                return _selectedOrder;
            }
            set
            {
                Set(() => SelectedOrder, ref _selectedOrder, value);
            }
        }

        /// <summary>
        /// Gets the value of Expected Order List
        /// </summary>
        public List<ExpectedOrderDetail> ExpectedOrderList
        {
            get
            {
                return _expectedOrderList;
            }
            set
            {
                Set(() => ExpectedOrderList, ref _expectedOrderList, value);
            }
        }

        /// <summary>
        /// Gets the value WindowWidthChanged
        /// </summary>
        public int WindowWidth
        {
            get
            {
                return _WindowWidth;
            }
            set
            {
                // The flag is computed before Set because Set stores the new value, after which
                // the comparison would always be equal.
                _IsWindowWidthChanged = _WindowWidth != value;
                Set(() => WindowWidth, ref _WindowWidth, value);
            }
        }

        /// <summary>
        /// Gets the value of WindowHeightChanged
        /// </summary>
        public int WindowHeight
        {
            get
            {
                return _WindowHeight;
            }
            set
            {
                // As with the width, the change flag must be taken before Set overwrites the
                // stored height.
                _IsWindowHeightChanged = _WindowHeight != value;
                Set(() => WindowHeight, ref _WindowHeight, value);
            }
        }

        /// <summary>
        /// Gets the value of the Collection of Agents
        /// </summary>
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
        #endregion

        /// <summary>
        /// Gets the remaining days status.
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                if (Entity != null)
                {
                    // Zero or negative days read as arrived; exactly one uses the singular, e.g. 1
                    // gives "1 Day to go" and 3 gives "3 Days to go".
                    return Entity.RemainingDaysforArrival <= 0 ? "Arrived" : (Entity.RemainingDaysforArrival == 1 ? string.Format("{0} Day to go", Entity.RemainingDaysforArrival) : string.Format("{0} Days to go", Entity.RemainingDaysforArrival));
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// Gets the number
        /// </summary>
        public int Number
        {
            get
            {
                // Index is zero-based, so the first item shows as number 1.
                return Index + 1;
            }
        }

        /// <summary>
        /// Gets the Expand Port Orders Command.
        /// </summary>
        public ICommand ExpandPortOrdersCommand
        {
            get
            {
                return _ExpandPortOrders ?? (_ExpandPortOrders = new RelayCommand(GetOrderList));
            }
        }

        /// <summary>
        /// Gets the WindowHeightChanged Command.
        /// </summary>
        public ICommand WindowHeightChangedCommand
        {
            get
            {
                return _WindowHeightChanged ?? (_WindowHeightChanged = new RelayCommand<object>(WindowHeightChanged));
            }
        }

        /// <summary>
        /// Gets the WindowWidthChanged Command.
        /// </summary>
        public ICommand WindowWidthChangedCommand
        {
            get
            {
                return _WindowWidthChanged ?? (_WindowWidthChanged = new RelayCommand<object>(WindowWidthChanged));
            }
        }

        /// <summary>
        /// Command to open the Port Services tab
        /// </summary>
        public RelayCommand OpenPortServicesCommand
        {
            get
            {
                return _openPortServicesCommand ?? (_openPortServicesCommand = new RelayCommand(OpenPortServices, CanOpenPortServices));
            }
        }

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Initialises a new instance of the <see cref="VesselPortViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="centreAction">The centre action.</param>
        public VesselPortViewModel(VesselPosition entity, INavigationContext context, Action<Location, int, int> centreAction)
            : base(entity, context)
        {
            _centreAction = centreAction;
            // Only the constructor that takes an entity fills the locations; the parameterless
            // constructor leaves both null and the centre action unset.
            _fromLocation = new Location(entity.FromLatitudeCoordinate, entity.FromLongitudeCoordinate);
            _toLocation = new Location(entity.ToLatitudeCoordinate, entity.ToLongitudeCoordinate);
		}

        /// <summary>
        /// Initialises a new instance of the <see cref="VesselPortViewModel"/> class.
        /// </summary>
        public VesselPortViewModel()
        {
        }

        #endregion Constructor/Destructor

        #region Methods

        /// <summary>
        /// Gets the order list.
        /// </summary>
        private async void GetOrderList()
        {
            // Indicator if window is busy
            AddIsBusy();

            // Update data for IsSelected VM
            var position = IsSelected ? Entity : null;

            // Orders are fetched only for the selected pin with a usable position id; otherwise
            // the list is reset to empty rather than left holding older results.
            if (position != null && !string.IsNullOrWhiteSpace(position.PosId))
            {
                // Cancel existing call if any
                ReleaseCurrentCancelationToken();

                // Create cancel token
				var cancelToken = CreateCurrentCancelationToken();

                // A cancelled request leaves the previous list untouched, and execution still
                // reaches RemoveIsBusy.
                try
				{
					// Request Details
					ExpectedOrderList = await VMService.DataService.PurchasingDataserviceAPI.GetExpectedOrdersByPosition(position.PosId, cancelToken);
				}
				catch (OperationCanceledException)
				{
				}
            }
            else
            {
                ExpectedOrderList = new List<ExpectedOrderDetail>();
            }

            // Indicator if window is busy
            RemoveIsBusy();
        }

        /// <summary>
        /// Windows the height changed.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void WindowHeightChanged(object param)
        {
            if (param == null) return;
            // Convert.ToInt32 throws if the parameter is not numeric.
            WindowHeight = Convert.ToInt32(param);
        }

        /// <summary>
        /// Windows the width changed.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void WindowWidthChanged(object param)
        {
            if (param == null) return;
            WindowWidth = Convert.ToInt32(param);
            // Centring runs only on width notifications, although either a width or a height
            // change can trigger it; a height change alone waits for the next width notification.
            if (_centreAction != null && (_IsWindowWidthChanged || _IsWindowHeightChanged))
            {
                _centreAction.Invoke(FromLocation, WindowHeight, WindowWidth);
            }
        }

        /// <summary>
        /// Load data related to vessel pins
        /// </summary>
        private async void OnIsSelectedChanged()
		{
			VesselPosition entity = Entity;

			// Deselecting does nothing, so agents already loaded stay in place.
			if (IsSelected)
			{
				if (entity != null && !_agentsLoaded)
				{
					_agentsLoaded = true;

					AddIsBusy();

					// Releasing the current token cancels any request still running on this item,
					// including an expected-orders fetch, because both share the same current
					// token.
					ReleaseCurrentCancelationToken();

					var token = CreateCurrentCancelationToken();

					// Request Details
					List<VesselAgent> agents = await VMService.DataService.VesselServiceCoreAPI.GetVesselAgentsByPositionList(new Framework.Common.Model.VesselDetails.GetVesselAgentsByPositionListRequest { VesselId = entity.VesId, VesselPositionId = entity.PosId }, token).WithCatchCancellation();

					// Process
					if (agents != null)
					{
						// A null result, for example after a cancellation, leaves Agents
						// unchanged.
						Agents = new SpecialisedObservableCollection<VesselAgentViewModel>(agents.Select(x => new VesselAgentViewModel(x, NavigationContext)));
					}



					RemoveIsBusy();
				}

				// The map is centred on the departure location each time the pin is selected, not
				// only on the first load.
				if(_centreAction != null)
				{
					_centreAction.Invoke(FromLocation, WindowHeight, WindowWidth);
				}

			}
		}




        /// <summary>
        /// Check whether port operations can be opened.
        /// </summary>
        /// <returns>
        /// True if it can be opened else false.
        /// </returns>
        private bool CanOpenPortServices()
        {
            return true;
        }

        /// <summary>
        /// Open the Port tab.
        /// </summary>
        private void OpenPortServices()
        {
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog());
        }

        /// <summary>
        /// Map the parameter for usercontrol to open in dialog.
        /// </summary>
        /// <returns>
        /// Dictionary with the parameter to pass.
        /// </returns>
        private Dictionary<string, object> GetPortServicesDialog()
		{
			// Entity is dereferenced for PortId before the null check in HasAlertTab, so that
			// check never protects this method; a missing alert flag counts as false.
			return new Dictionary<string, object>
			{
				{ "ParentId", ID },
				{ "PortId", Entity.FromPortId },
				{ "VesselId", Entity.VesId },
				{ "HasAlertTab", Entity != null ? Entity.HasPortAlerts.HasValue ? Entity.HasPortAlerts.Value : false : false },
                { "IsInViewMode", true },
                { "HasCompaniesTab",false},
                { "HasAgentTab",false},
                { "HasServiceTab",false},
                { "IsVesselView",IsVesselView},
                { "PosIdList", new List<string>(){ Entity.PosId} }    
            };
        }

        /// <summary>
        /// Calls when index property is changed.
        /// </summary>
        protected override void OnIndexChanged()
        {
            // Number is derived from Index, so its change must be raised here or the shown number
            // would go stale.
            this.RaisePropertyChanged(() => Number);

            base.OnIndexChanged();
        }

        /// <summary>
        /// Cleans the up.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedOrder != null)
                SelectedOrder = null;

            if (ExpectedOrderList != null)
                ExpectedOrderList = null;

			if (Agents != null)
			{
				// The agent items are cleaned up before the collection, and the field is cleared
				// directly so no property-changed event is raised during teardown.
				Agents.CleanupItems();
				Agents.Cleanup();
				_agents = null;
			}

			_centreAction = null;

            _openPortServicesCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
