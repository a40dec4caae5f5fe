/*
 * Computes voyage speed and fuel consumption figures from sea passages and charter data, turns
 * them into tolerance colours, and exposes bindable properties and lazily created commands for a
 * voyage landing page. Only sea passages whose PlaId is "NN" count toward these figures. The
 * charter-adjusted figures further keep only those passages whose wind force is blank or at most
 * CharterWindForceScale. Consumption values pass through CalculateConsumption and then
 * GetConsumptionToleranceColour, and each background colour reuses its foreground colour with a
 * "#3F" alpha prefix. The entity constructor starts an async load of vessel attributes when the
 * entity has a vessel id.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    using System.Collections.Generic;
    using System.Linq;
    using GalaSoft.MvvmLight.Command;

    using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
    using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
    using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
    using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
    using EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Accounts;
    using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;

    public partial class VoyageLandingPageDetailsViewModel : BaseEntityWrapper<VoyageLandingPageDetails>
    {
        /// <summary>
        /// Threshold below which CharterConsumption treats the summed charter figure as zero and
        /// reports null instead.
        /// </summary>
        private readonly decimal DecimalTolerance = 0.001m;

        /// <summary>
        /// Turns text such as "5" into 5 and text such as "5-6" into null. A null result makes a
        /// lifted comparison like null &lt;= 4 false, so the wind filters below reject that
        /// passage.
        /// </summary>
        private static int? ParseWindForce(string windForce)
        {
            int force;
            return int.TryParse(windForce, out force) ? force : null;
        }

        /// <summary>
        /// Average speed is total distance divided by total steaming time over the qualifying
        /// passages. For example, distances 240 and 360 with steaming times 20 and 30 give 600 / 50
        /// = 12.
        /// </summary>
        public decimal? CPAdjustedAverageSpeed
        {
            get
            {
                // Gives null when no charter wind force is set or when no "NN" passage has a wind
                // force at or below it. A blank wind force counts as within the limit. A value
                // that is not a whole number counts as above the limit.
                if (!(CharterWindForceScale.HasValue && SeaPassages != null && SeaPassages.Any(x => x.PlaId == "NN" && (string.IsNullOrWhiteSpace(x.SpaWindForce) || ParseWindForce(x.SpaWindForce) <= CharterWindForceScale.Value))))
                {
                    return null;
                }
                // Beyond the wind filter from the guard, a passage here also needs a positive
                // distance and steaming time, so every summed term is positive and the divisor
                // cannot be zero.
                var eventPassages = SeaPassages.Where(x => x.PlaId == "NN" && (string.IsNullOrWhiteSpace(x.SpaWindForce) || ParseWindForce(x.SpaWindForce) <= CharterWindForceScale.Value) && x.SpaDisToGr > 0 && x.SpaSteamD > 0);

                // The guard above only proves that some passage is within the wind limit. This
                // check covers the case where none of those passages has both a positive distance
                // and a positive steaming time.
                if (eventPassages == null || !eventPassages.Any())
                {
                    return null;
                }

                // Nullable Sum skips null entries, so a passage only adds to the totals through
                // the values it actually has.
                var DistanceToBeTravelled = eventPassages.Sum(x => x.SpaDisToGr);
                var SailingTime = eventPassages.Sum(x => x.SpaSteamD);
                return (DistanceToBeTravelled.HasValue && SailingTime.HasValue) ? (decimal)(DistanceToBeTravelled.Value / SailingTime.Value) : null;
            }
        }

        /// <summary>
        /// Takes the largest expected consumption and adds every entry below a tenth of it. For
        /// example, 30, 2 and 5 give 30 + 2 = 32, because 5 is not below 3. A missing expected
        /// consumption counts as 0 and adds nothing.
        /// </summary>
        public decimal? CharterConsumption
        {
            get
            {
                if (Entity != null && Entity.FuelConsumptionDetails != null && Entity.FuelConsumptionDetails.Any())
                {
                    var values = Entity.FuelConsumptionDetails.Select(x => x.ExpectedConsumption.GetValueOrDefault()).ToList();
                    var cpConsumption = values.Max();
                    cpConsumption += values.Where(x => x < (cpConsumption /10) ).Sum();
                    // A total under 0.001, as when all expected values are zero or missing, gives
                    // null rather than 0.
                    if (cpConsumption < DecimalTolerance)
                    {
                        return null;
                    }
                    return cpConsumption;
                }
                return null;
            }
        }

        /// <summary>
        /// Feeds every "NN" passage to CalculateConsumption, and gives null when there is none.
        /// </summary>
        public decimal? AverageConsumption
        {
            get
            {
                if (SeaPassages == null || !SeaPassages.Any(x => x.PlaId == "NN"))
                {
                    return null;
                }

                var eventPassages =  SeaPassages.Where(x => x.PlaId == "NN").ToList();
                return CalculateConsumption(eventPassages);
            }
        }

        /// <summary>
        /// Uses only the latest "NN" passage by SpaDate. The Any guard above it ensures that First
        /// finds a match and does not throw.
        /// </summary>
        public decimal? Last24HourConsumption
        {
            get
            {
                if (SeaPassages == null || !SeaPassages.Any(x => x.PlaId == "NN"))
                {
                    return null;
                }

                // Among passages with equal dates, the stable descending sort keeps their original
                // order, so the earliest listed one is picked.
                var eventsPassages = SeaPassages.OrderByDescending(o => o.SpaDate).First(x => x.PlaId == "NN");
                return CalculateConsumption(new List<PosseapassageEntity> { eventsPassages });
            }
        }

        /// <summary>
        /// Uses the same wind filter as CPAdjustedAverageSpeed but no distance or steaming-time
        /// requirement, so passages with zero steaming still reach CalculateConsumption.
        /// </summary>
        public decimal? CPAdjustedConsumption
        {
            get
            {
                if (!(CharterWindForceScale.HasValue && SeaPassages!=null && SeaPassages.Any(x => x.PlaId == "NN" && (string.IsNullOrWhiteSpace(x.SpaWindForce) || ParseWindForce(x.SpaWindForce) <= CharterWindForceScale.Value))))
                {
                    return null;
                }

                var cpAdjustedEventPassages = SeaPassages.Where(x => x.PlaId == "NN"
                    && (string.IsNullOrWhiteSpace(x.SpaWindForce) || ParseWindForce(x.SpaWindForce) <= CharterWindForceScale.Value)).ToList();

                return CalculateConsumption(cpAdjustedEventPassages);
            }
        }

        /// <summary>
        /// Colour for AverageConsumption. It is recomputed on each read, so it follows whatever the
        /// passage data holds at that moment.
        /// </summary>
        public string ConsumptionToleranceColour
        {
            get
            {
                return GetConsumptionToleranceColour(AverageConsumption);
            }
        }

        /// <summary>
        /// Replaces the leading character, expected to be '#', with "#3F" to add a translucent
        /// alpha channel. For example, "#FF0000" becomes "#3FFF0000". This expects the tolerance
        /// colour to be a non-empty string.
        /// </summary>
        public string ConsumptionToleranceBackgroundColour
        {
            get
            {
                return "#3F" + ConsumptionToleranceColour.Substring(1);
            }
        }

        public string Last24HrConsumptionToleranceColour
        {
            get
            {
                return GetConsumptionToleranceColour(Last24HourConsumption);
            }
        }
        /// <summary>
        /// Same alpha-prefix rule as ConsumptionToleranceBackgroundColour, applied to the
        /// last-24-hour colour.
        /// </summary>
        public string Last24HrConsumptionToleranceBackgroundColour
        {
            get
            {
                return "#3F" + Last24HrConsumptionToleranceColour.Substring(1);
            }
        }

        public string CPAdjustedConsumptionToleranceColour
        {
            get
            {
                return GetConsumptionToleranceColour(CPAdjustedConsumption);
            }
        }
        /// <summary>
        /// Same alpha-prefix rule, applied to the charter-adjusted colour.
        /// </summary>
        public string CPAdjustedConsumptionToleranceBackgroundColour
        {
            get
            {
                return "#3F" + CPAdjustedConsumptionToleranceColour.Substring(1);
            }
        }
        public bool ArrowFlag
        {
            get
            {
                return _arrowFlag;
            }
            set
            {
                Set(() => ArrowFlag, ref _arrowFlag, value);
            }
        }

        /// <summary>
        /// Raises SelectedChanged with the new value only when Set reports an actual change, so
        /// assigning the current value again notifies no one.
        /// </summary>
        public bool IsSelected
        {
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (SelectedChanged != null)
                    {
                        SelectedChanged(this, _isSelected);
                    }
                }
            }

            get
            {
                return _isSelected;
            }
        }

        public List<VoyageActivityBadWeatherDetailViewModel> BadWeatherDetails
        {
            get { return _badWeatherDetails; }
            set { Set(() => BadWeatherDetails, ref _badWeatherDetails, value); }
        }

        public double VesselAge
        {
            get { return _vesselAge; }
            set { Set(() => VesselAge, ref _vesselAge, value); }
        }

        /// <summary>
        /// Green only when IsNextPositionAvailable is true. Both false and null give Purple.
        /// </summary>
        public KPI VesselPosition
        {
            get
            {
                return (IsNextPositionAvailable ?? false) ? KPI.Green : KPI.Purple;
            }
        }

        public string VesselProfileTypeIcon
        {
            get { return _vesselProfileTypeIcon; }
            set { Set(() => VesselProfileTypeIcon, ref _vesselProfileTypeIcon, value); }
        }

        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set { Set(() => VesselMasterName, ref _vesselMasterName, value); }
        }

        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set { Set(() => ChiefEnggName, ref _chiefEnggName, value); }
        }

        public List<RobDetailViewModel> FreshWaterDetailList
        {
            get { return _freshWaterDetailList; }
            set { Set(() => FreshWaterDetailList, ref _freshWaterDetailList, value); }
        }

        public List<RobDetailViewModel> WasteDetailList
        {
            get { return _wasteDetailList; }
            set { Set(() => WasteDetailList, ref _wasteDetailList, value); }
        }

        public List<CompanyEntityDetails> Agents
        {
            get { return _agents; }
            set { Set(() => Agents, ref _agents, value); }
        }

        public string EospDateHeader
        {
            get { return _eospDateHeader; }
            set { Set(() => EospDateHeader, ref _eospDateHeader, value); }
        }

        public string FaopDateHeader
        {
            get { return _faopDateHeader; }
            set { Set(() => FaopDateHeader, ref _faopDateHeader, value); }
        }

        public string BerthDateHeader
        {
            get { return _berthDateHeader; }
            set { Set(() => BerthDateHeader, ref _berthDateHeader, value); }
        }

        public string UnBerthDateHeader
        {
            get { return _unBerthDateHeader; }
            set { Set(() => UnBerthDateHeader, ref _unBerthDateHeader, value); }
        }

        public string EospSeapassageHeader
        {
            get { return _eospSeapassageHeader; }
            set { Set(() => EospSeapassageHeader, ref _eospSeapassageHeader, value); }
        }

        /// <summary>
        /// Builds text such as "12°, 30' N 45°, 15' E" from the stored degree, minute and direction
        /// parts.
        /// </summary>
        public string LastEventPosition
        {
            get
            {
               return LantitudeDegree.ToString() + "°, " + LantitudeMinute.ToString() + "' " + LantitudeDirection + " " + LongitudeDegree.ToString() + "°, " + LongitudeMinute.ToString() + "' " + LongitudeDirection; 
            }
        }

        public SpecialisedObservableCollection<VesselInsightInfoViewModel> PolstarDetails
        {
            get
            {
                return _polstarDetails;
            }
            set { Set(() => PolstarDetails, ref _polstarDetails, value); }
        }

        /// <summary>
        /// Each read advances the shared enumerator by one item, so successive reads return
        /// successive items, including reads made by bindings. It gives null when no enumerator is
        /// set or the items are used up.
        /// </summary>
        public VesselInsightInfoViewModel GetCurrentItem
        {
            get
            {
                if (_polstarDetailsEnumerator != null && _polstarDetailsEnumerator.MoveNext())
                {
                    return _polstarDetailsEnumerator.Current;
                }
                else { return null; }
            }
        }

        /// <summary>
        /// Visible when either the to-port or the next-port priority id holds non-blank text.
        /// </summary>
        public bool IsToPortAlertVisible
        {
            get
            {
                return !string.IsNullOrWhiteSpace(ToPortPriorityId) || !string.IsNullOrWhiteSpace(NextPortPriorityId);
            }
        } 

        public bool ShowAwtConfirmationArrowFlag
        {
            get { return _showAwtConfirmationArrowFlag; }

            set { Set(() => ShowAwtConfirmationArrowFlag, ref _showAwtConfirmationArrowFlag, value); }
        }
        
        public bool ShowAvgSpeedArrowFlag
        {
            get { return _showAvgSpeedArrowFlag; }

            set { Set(() => ShowAvgSpeedArrowFlag, ref _showAvgSpeedArrowFlag, value); }
        }
        public List<VoyageFuelConsumptionDetailsViewModel> FuelConsumptionDetails
        {
            get { return _fuelConsumptionDetails; }
            set { Set(() => FuelConsumptionDetails, ref _fuelConsumptionDetails, value); }
        }

        public List<VoyageFuelConsumptionDetailsViewModel> FuelROBList
        {
            get { return _fuelROBList; }
            set { Set(() => FuelROBList, ref _fuelROBList, value); }
        }

        public List<VoyageFuelConsumptionDetailsViewModel> FuelConsumptionList
        {
            get { return _fuelConsumptionList; }
            set { Set(() => FuelConsumptionList, ref _fuelConsumptionList, value); }
        }

        public VesselSentinelScoreResponseViewModel VesselSentinelValue
        {
            get { return _vesselSentinelValue; }
            set { Set(() => VesselSentinelValue, ref _vesselSentinelValue, value); }
        }

        public VoyageDashboardDetailResponseViewModel VoyageDashboardExtraDetails
        {
            get { return _voyageDashboardExtraDetails; }
            set { Set(() => VoyageDashboardExtraDetails, ref _voyageDashboardExtraDetails, value); }
        }

        public VesselHeaderCraftDetailsResponseViewModel CraftDetails
        {
            get { return _craftDetails; }
            set { Set(() => CraftDetails, ref _craftDetails, value); }
        }

        public KPI FromPortAlertStatusKPI
        {
            get { return _fromPortAlertStatusKPI; }
            set { Set(() => FromPortAlertStatusKPI, ref _fromPortAlertStatusKPI, value); }
        }

        public KPI ToPortAlertStatusKPI
        {
            get { return _toPortAlertStatusKPI; }
            set { Set(() => ToPortAlertStatusKPI, ref _toPortAlertStatusKPI, value); }
        }

        public string FromPortAlertStatusTooltip
        {
            get { return _fromPortAlertStatusTooltip; }
            set { Set(() => FromPortAlertStatusTooltip, ref _fromPortAlertStatusTooltip, value); }
        }

        public string ToPortAlertStatusTooltip
        {
            get { return _toPortAlertStatusTooltip; }
            set { Set(() => ToPortAlertStatusTooltip, ref _toPortAlertStatusTooltip, value); }
        }

        public bool IsFromPortAlertIndication
        {
            get { return _isFromPortAlertIndication; }
            set { Set(() => IsFromPortAlertIndication, ref _isFromPortAlertIndication, value); }
        }

        public bool IsToPortAlertIndication
        {
            get { return _isToPortAlertIndication; }
            set { Set(() => IsToPortAlertIndication, ref _isToPortAlertIndication, value); }
        }

        /// <summary>
        /// Each command here is built on its first read and cached in its field, so every later
        /// read returns the same instance. The commands that follow use the same pattern.
        /// </summary>
        public RelayCommand VesselMasterCommand
        {
            get
            {
                return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
            }
        }

        public RelayCommand ShowAgentInformationCommand
        {
            get
            {
                return _showAgentInformationCommand ?? (_showAgentInformationCommand = new RelayCommand(ShowAgentInformation));
            }
        }

        public RelayCommand OpenFromPortServicesCommand
        {
            get
            {
                return _openFromPortServicesCommand ?? (_openFromPortServicesCommand = new RelayCommand(OpenFromPortServices));
            }
        }

        public RelayCommand OpenToPortServicesCommand
        {
            get
            {
                return _openToPortServicesCommand ?? (_openToPortServicesCommand = new RelayCommand(OpenToPortServices));
            }
        }

        public RelayCommand ViewDailySpeedOrdersCommand
        {
            get
            {
                return _viewDailySpeedOrdersCommand ?? (_viewDailySpeedOrdersCommand = new RelayCommand(ViewDailySpeedOrders));
            }
        }

        public RelayCommand ViewVoyageSpeedOrdersCommand
        {
            get
            {
                return _viewVoyageSpeedOrdersCommand ?? (_viewVoyageSpeedOrdersCommand = new RelayCommand(ViewVoyageSpeedOrders));
            }
        }

        public RelayCommand CIIWithCorrectionsCommand
        {
            get
            {
                return _CIIWithCorrectionsCommand ?? (_CIIWithCorrectionsCommand = new RelayCommand(ViewCIIWithCorrections));
            }
        }

        public RelayCommand ViewVOIDetailsCommand
        {
            get
            {
                return _viewVOIDetailsCommand ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));
            }
        }

        public RelayCommand NavigateVoyageReportingCommand
        {
            get
            {
                return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));
            }
        }

        /// <summary>
        /// Read from the application settings once per instance. A missing key leaves it null.
        /// </summary>
        private readonly string SpeedUnderperformance = System.Configuration.ConfigurationManager.AppSettings["SpeedUnderperformance"];
        
        /// <summary>
        /// Read the same way as SpeedUnderperformance, under its own key.
        /// </summary>
        private readonly string ConsumptionUnderperformance = System.Configuration.ConfigurationManager.AppSettings["ConsumptionUnderperformance"];

        #region CTORS

        /// <summary>
        /// Runs OnInitialised first. When the entity has a vessel id, it also starts loading
        /// vessel-specific attributes in the background.
        /// </summary>
        public VoyageLandingPageDetailsViewModel(VoyageLandingPageDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.VES_ID))
            {
                // Releases any earlier token before creating the new one that the attribute load
                // observes.
                ReleaseCurrentCancelationToken();
                var cancellationToken = this.CreateCurrentCancelationToken();
                // The task is not awaited, so the constructor returns before the attributes
                // arrive, and they are filled in later.
                var taskget = this.GetVesselSpecificAttributesAsync(Entity.VES_ID, cancellationToken);
            }
        }

        /// <summary>
        /// Wraps a new empty entity and runs OnCreated before OnInitialised. It passes true where
        /// the entity constructor passes false, and it starts no vessel attribute load.
        /// </summary>
        public VoyageLandingPageDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VoyageLandingPageDetails(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// The entity's view model that starts marking itself dirty, as the first constructor with true.
        /// </summary>
        public VoyageLandingPageDetailsViewModel(VoyageLandingPageDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Runs none of the initialisation hooks and wraps no entity of its own.
        /// </summary>
        public VoyageLandingPageDetailsViewModel()
        {
        }

        #endregion

    }
}
