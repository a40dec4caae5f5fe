using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    /// <summary>
    /// One fleet's row in the health dashboard. It holds the fleet's vessels, colour counts, its
    /// lowest and highest values with their KPI colours, and links to neighbouring rows.
    /// </summary>
    public class SentinelDashboardFleetHealthDataViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// The _fleet identifier
        /// </summary>
        private string _fleetId;

        /// <summary>
        /// The _fleet name
        /// </summary>
        private string _fleetName;

        /// <summary>
        /// The _vessel health data
        /// </summary>
        private SpecialisedObservableCollection<SentinelDashboardVesselDetailViewModel> _vesselHealthData;

        /// <summary>
        /// The _vessel health count
        /// </summary>
        private SpecialisedObservableCollection<SentinelDashboardSummaryDataViewModel> _vesselHealthCount;

        /// <summary>
        /// The lowest value
        /// </summary>
        private decimal? _lowestValue;

        /// <summary>
        /// The lowest value color kpi
        /// </summary>
        private KPI _lowestValueColorKPI;

        /// <summary>
        /// The highest value
        /// </summary>
        private decimal? _highestValue;

        /// <summary>
        /// The highest value color kpi
        /// </summary>
        private KPI _highestValueColorKPI;

        /// <summary>
        /// The is clickable
        /// </summary>
        private bool _isClickable;

        /// <summary>
        /// The has vessel with red
        /// </summary>
        private bool _hasVesselsWithRed;

        /// <summary>
        /// The has vessel with amber
        /// </summary>
        private bool _hasVesselsWithAmber;

        /// <summary>
        /// The has vessel with green
        /// </summary>
        private bool _hasVesselsWithGreen;

        /// <summary>
        /// The _userMenuItemtype
        /// </summary>
        private UserMenuItemType _userMenuItemtype;

        /// <summary>
        /// NextNode and ParentNode link rows of the same type into a chain or tree. Cleanup only
        /// drops these references and does not clean up the linked rows.
        /// </summary>
        private SentinelDashboardFleetHealthDataViewModel _nextNode;

        private SentinelDashboardFleetHealthDataViewModel _parentNode;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the fleet identifier.
        /// </summary>
        /// <value>
        /// The fleet identifier.
        /// </value>
        public string FleetId
        {
            get { return _fleetId; }
            set { Set(() => FleetId, ref _fleetId, value); }
        }

        /// <summary>
        /// Gets or sets the name of the fleet.
        /// </summary>
        /// <value>
        /// The name of the fleet.
        /// </value>
        public string FleetName
        {
            get { return _fleetName; }
            set { Set(() => FleetName, ref _fleetName, value); }
        }

        /// <summary>
        /// Gets or sets the vessel health data.
        /// </summary>
        /// <value>
        /// The vessel health data.
        /// </value>
        public SpecialisedObservableCollection<SentinelDashboardVesselDetailViewModel> VesselHealthData
        {
            get { return _vesselHealthData; }
            set { Set(() => VesselHealthData, ref _vesselHealthData, value); }
        }

        /// <summary>
        /// Gets or sets the vessel health count.
        /// </summary>
        /// <value>
        /// The vessel health count.
        /// </value>
        public SpecialisedObservableCollection<SentinelDashboardSummaryDataViewModel> VesselHealthCount
        {
            get { return _vesselHealthCount; }
            set { Set(() => VesselHealthCount, ref _vesselHealthCount, value); }
        }

        /// <summary>
        /// Gets or sets the lowest value.
        /// </summary>
        /// <value>
        /// The lowest value.
        /// </value>
        public decimal? LowestValue
        {
            get { return _lowestValue; }
            set { Set(() => LowestValue, ref _lowestValue, value); }
        }

        /// <summary>
        /// Gets or sets the lowest value color kpi.
        /// </summary>
        /// <value>
        /// The lowest value color kpi.
        /// </value>
        public KPI LowestValueColorKPI
        {
            get { return _lowestValueColorKPI; }
            set { Set(() => LowestValueColorKPI, ref _lowestValueColorKPI, value); }
        }

        /// <summary>
        /// Gets or sets the highest value.
        /// </summary>
        /// <value>
        /// The highest value.
        /// </value>
        public decimal? HighestValue
        {
            get { return _highestValue; }
            set { Set(() => HighestValue, ref _highestValue, value); }
        }

        /// <summary>
        /// Gets or sets the highest value color kpi.
        /// </summary>
        /// <value>
        /// The highest value color kpi.
        /// </value>
        public KPI HighestValueColorKPI
        {
            get { return _highestValueColorKPI; }
            set { Set(() => HighestValueColorKPI, ref _highestValueColorKPI, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is clickable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is clickable; otherwise, <c>false</c>.
        /// </value>
        public bool IsClickable
        {
            get { return _isClickable; }
            set { Set(() => IsClickable, ref _isClickable, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has vessels with red.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has vessels with red; otherwise, <c>false</c>.
        /// </value>
        public bool HasVesselsWithRed
        {
            // The three colour flags are read-only. They change only in SetVesselsCombinedFlag,
            // which also raises their notifications.
            get { return _hasVesselsWithRed; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has vessels with amber.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has vessels with amber; otherwise, <c>false</c>.
        /// </value>
        public bool HasVesselsWithAmber
        {
            get { return _hasVesselsWithAmber; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has vessels with green.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has vessels with green; otherwise, <c>false</c>.
        /// </value>
        public bool HasVesselsWithGreen
        {
            get { return _hasVesselsWithGreen; }
        }

        /// <summary>
        /// Gets or sets the type of the user menu item.
        /// </summary>
        /// <value>
        /// The type of the user menu item.
        /// </value>
        public UserMenuItemType UserMenuItemType
        {
            get { return _userMenuItemtype; }
            set { Set(() => UserMenuItemType, ref _userMenuItemtype, value); }
        }

        /// <summary>
        /// Gets or sets the next node.
        /// </summary>
        /// <value>
        /// The next node.
        /// </value>
        public SentinelDashboardFleetHealthDataViewModel NextNode
        {
            get { return _nextNode; }
            set { Set(() => NextNode, ref _nextNode, value); }
        }

        /// <summary>
        /// Gets or sets the parent node.
        /// </summary>
        /// <value>
        /// The parent node.
        /// </value>
        public SentinelDashboardFleetHealthDataViewModel ParentNode
        {
            get { return _parentNode; }
            set { Set(() => ParentNode, ref _parentNode, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sets the vessels combined flag.
        /// </summary>
        public void SetVesselsCombinedFlag()
        {
            // When VesselHealthData is null or empty the flags are not reset, so they keep their
            // previous values.
            if (VesselHealthData != null && VesselHealthData.Any())
            {
                // A vessel's total colour is compared against each colour's key string. The flags
                // are independent, so a fleet holding red and green vessels sets both flags. A
                // colour matching none of the three keys sets no flag.
                _hasVesselsWithRed = VesselHealthData.Any(x => x.VesselModelTotalValueColor == SentinelDashboardColor.Red.GetKeyValue());
                RaisePropertyChanged(() => HasVesselsWithRed);
                _hasVesselsWithAmber = VesselHealthData.Any(x => x.VesselModelTotalValueColor == SentinelDashboardColor.Amber.GetKeyValue());
                RaisePropertyChanged(() => HasVesselsWithAmber);
                _hasVesselsWithGreen = VesselHealthData.Any(x => x.VesselModelTotalValueColor == SentinelDashboardColor.Green.GetKeyValue());
                RaisePropertyChanged(() => HasVesselsWithGreen);
            }
        }

        /// <summary>
        /// Only the link references are released here. The vessel collections are left to the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_nextNode != null)
            {
                _nextNode = null;
            }
            if (_parentNode != null)
            {
                _parentNode = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
