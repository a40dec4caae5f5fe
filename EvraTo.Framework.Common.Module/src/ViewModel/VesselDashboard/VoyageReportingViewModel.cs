/*
 * Wraps one voyage reporting record for a vessel dashboard entry, exposing its fields as
 * change-notifying properties and building read-only display state from them. Every constructor
 * path runs OnCreated and then OnInitialised. OnInitialised fixes the sea-passage flag, builds the
 * bad-weather, fresh-water, waste and fuel row lists, sets the date captions and alert KPIs, and
 * starts an attribute lookup without awaiting it. That lookup chain fills the shared
 * _alertAcknowledgementStartDate and ends in SetVisibilityForAlertIndication, which sets the two
 * alert indicators. Commands open port-service, speed-order and CII dialogs or fetch agent
 * details, and Cleanup drops commands and child lists before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VoyageReporting = EvraTo.Contracts.Custom.VesselDashboard.VoyageReporting;
using VoyageActivityBadWeatherDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.VoyageActivityBadWeatherDetailViewModel;

using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;
namespace EvraTo.Framework.Common.Module.ViewModel.VesselDashboard
{
    public partial class VoyageReportingViewModel : BaseEntityWrapper<VoyageReporting>
    {
        #region Private properties
        /// <summary>
        /// Read by ShowAgentInformation. Agent lookup needs it to be non-blank.
        /// </summary>
        private String _vesselId;
        /// <summary>
        /// The date after which port alerts count for acknowledgement. A vessel-specific attribute
        /// has priority over the global lookup, and null means no indicator is shown.
        /// </summary>
        private DateTime? _alertAcknowledgementStartDate;
        #endregion

        #region Observable Properties
        /// <summary>
        /// Assigned through MVVM Light's Set, which raises PropertyChanged only when a different
        /// value is stored. For a list that means a different instance, so adding or removing items
        /// in place does not refresh bindings. Cleanup empties the backing field and then drops it
        /// directly, without a notification.
        /// </summary>
        private List<EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP.SeempAttributeLookup> _robSortingList;
        public List<EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP.SeempAttributeLookup> RobSortingList
        {
            get { return _robSortingList; }
            set { Set(() => this.RobSortingList, ref _robSortingList, value); }
        }

        /// <summary>
        /// Reads the priority ids directly and has no backing field. It raises no change event of
        /// its own, so bindings refresh only when something else notifies for this name.
        /// </summary>
        public bool IsToPortAlertVisible => !string.IsNullOrWhiteSpace(this.ToPortPriorityId) || !string.IsNullOrWhiteSpace(this.NextPortPriorityId);

        /// <summary>
        /// Filled once during initialisation from EospStatus, and not recomputed there when
        /// EospStatus is set later. The caption is "E.O.S.P." when the status parses to Actual. It
        /// is "ETA" for Estimated, for a blank status, and for any other member.
        /// </summary>
        private String _eospDateHeader;
        public String EospDateHeader
        {
            get { return _eospDateHeader; }
            set { Set(() => EospDateHeader, ref _eospDateHeader, value); }
        }

        /// <summary>
        /// Filled once during initialisation from FaopStatus: "F.A.O.P." for Actual and "ETS" for
        /// everything else, a blank status included.
        /// </summary>
        private String _faopDateHeader;
        public String FaopDateHeader
        {
            get { return _faopDateHeader; }
            set { Set(() => FaopDateHeader, ref _faopDateHeader, value); }
        }

        /// <summary>
        /// Filled once during initialisation from BerthStatus: "BTHD" for Actual and "ETB" for an
        /// estimated, blank or other status.
        /// </summary>
        private String _berthDateHeader;
        public String BerthDateHeader
        {
            get { return _berthDateHeader; }
            set { Set(() => BerthDateHeader, ref _berthDateHeader, value); }
        }

        /// <summary>
        /// Filled once during initialisation from UnBerthStatus: "UNBTHD" for Actual and "ETD BRTH"
        /// for an estimated, blank or other status.
        /// </summary>
        private String _unBerthDateHeader;
        public String UnBerthDateHeader
        {
            get { return _unBerthDateHeader; }
            set { Set(() => UnBerthDateHeader, ref _unBerthDateHeader, value); }
        }

        /// <summary>
        /// Assigned only when the activity is a sea passage. It holds the member name "EOSP" for an
        /// actual EOSP status and "ETA" for an estimated or blank one. A status that parses to
        /// neither Actual nor Estimated leaves it unassigned.
        /// </summary>
        private String _eospSeapassageHeader;
        public String EospSeapassageHeader
        {
            get { return _eospSeapassageHeader; }
            set { Set(() => EospSeapassageHeader, ref _eospSeapassageHeader, value); }
        }

        /// <summary>
        /// Set once during initialisation to the display description of the VesselProfileType
        /// member matching the stored profile key. A blank profile falls back to the Tanker
        /// description.
        /// </summary>
        private String _vesselProfileTypeIcon;
        public String VesselProfileTypeIcon
        {
            get { return _vesselProfileTypeIcon; }
            set { Set(() => VesselProfileTypeIcon, ref _vesselProfileTypeIcon, value); }
        }

        /// <summary>
        /// A null value is how ShowAgentInformation knows that no fetch has produced results.
        /// Assigning any list here, even an empty one, stops later fetches, while null lets them
        /// run. Cleanup puts the field back to null without raising a notification.
        /// </summary>
        private List<CompanyEntityDetails> _agents;
        public List<CompanyEntityDetails> Agents
        {
            get { return _agents; }
            set { Set(() => Agents, ref _agents, value); }
        }

        /// <summary>
        /// Holds null for a sea passage whose entity has no weather rows. It also holds null when
        /// POS_ID is blank, because neither initialisation branch assigns it then. A port activity
        /// with an id always gets a list, possibly an empty one. Cleanup calls Cleanup on each row
        /// before dropping the list.
        /// </summary>
        private List<VoyageActivityBadWeatherDetailViewModel> _badWeatherDetails;
        public List<VoyageActivityBadWeatherDetailViewModel> BadWeatherDetails
        {
            get { return _badWeatherDetails; }
            set { Set(() => BadWeatherDetails, ref _badWeatherDetails, value); }
        }

        /// <summary>
        /// Cleanup calls Cleanup on each item, then clears and drops the list, so every item placed
        /// here must be a view model that supports that call.
        /// </summary>
        private List<RobDetailViewModel> _currentRobList;
        public List<RobDetailViewModel> CurrentRobList
        {
            get { return _currentRobList; }
            set { Set(() => CurrentRobList, ref _currentRobList, value); }
        }

        /// <summary>
        /// Initialisation always assigns exactly two rows here, domestic first and technical
        /// second, so a view can bind to fixed positions.
        /// </summary>
        private List<RobDetailViewModel> _freshWaterList;
        public List<RobDetailViewModel> FreshWaterList
        {
            get { return _freshWaterList; }
            set { Set(() => FreshWaterList, ref _freshWaterList, value); }
        }

        /// <summary>
        /// The property name and its backing field are spelled differently. Cleanup works on the
        /// field _wastList. Initialisation assigns a single sludge row.
        /// </summary>
        private List<RobDetailViewModel> _wastList;
        public List<RobDetailViewModel> WasteList
        {
            get { return _wastList; }
            set { Set(() => WasteList, ref _wastList, value); }
        }

        private decimal? _fuelTypeFirstComsumption;
        public decimal? FuelTypeFirstComsumption
        {
            get { return _fuelTypeFirstComsumption; }
            set { Set(() => FuelTypeFirstComsumption, ref _fuelTypeFirstComsumption, value); }
        }

        private decimal? _chtFuelTypeFirstComsumption;
        public decimal? ChtFuelTypeFirstComsumption
        {
            get { return _chtFuelTypeFirstComsumption; }
            set { Set(() => ChtFuelTypeFirstComsumption, ref _chtFuelTypeFirstComsumption, value); }
        }

        private string _fuelTypeFirstLabel;
        public string FuelTypeFirstLabel
        {
            get { return _fuelTypeFirstLabel; }
            set { Set(() => FuelTypeFirstLabel, ref _fuelTypeFirstLabel, value); }
        }

        private decimal? _fuelTypeSecondComsumption;
        public decimal? FuelTypeSecondComsumption
        {
            get { return _fuelTypeSecondComsumption; }
            set { Set(() => FuelTypeSecondComsumption, ref _fuelTypeSecondComsumption, value); }
        }

        private decimal? _chtFuelTypeSecondComsumption;
        public decimal? ChtFuelTypeSecondComsumption
        {
            get { return _chtFuelTypeSecondComsumption; }
            set { Set(() => ChtFuelTypeSecondComsumption, ref _chtFuelTypeSecondComsumption, value); }
        }

        private string _fuelTypeSecondLabel;
        public string FuelTypeSecondLabel
        {
            get { return _fuelTypeSecondLabel; }
            set { Set(() => FuelTypeSecondLabel, ref _fuelTypeSecondLabel, value); }
        }

        /// <summary>
        /// Written only by OnInitialised. SetVisibilityForAlertIndication does its own PLA_ID test
        /// instead of reading this field, and that test does not require POS_ID. The two can
        /// therefore disagree when POS_ID is blank and PLA_ID is "SP".
        /// </summary>
        private bool _isSeaPassageActivity;
        /// <summary>
        /// Read-only and set once in OnInitialised, which raises the change notification by hand.
        /// </summary>
        public bool IsSeaPassageActivity => _isSeaPassageActivity;

        /// <summary>
        /// The complete fuel row list built by InitialiseFuelDetailList. FuelROBList and
        /// FuelConsumptionList are filtered views holding the same row instances, so a change to a
        /// row's values shows in every list that contains it. Assigning a new list here through
        /// this setter does not rebuild those views.
        /// </summary>
        private List<VoyageFuelConsumptionDetailsViewModel> _fuelConsumptionDetails;
        public List<VoyageFuelConsumptionDetailsViewModel> FuelConsumptionDetails
        {
            get => _fuelConsumptionDetails;
            set => Set(() => FuelConsumptionDetails, ref _fuelConsumptionDetails, value);
        }

        /// <summary>
        /// Up to three non-cargo rows with the highest Consumption, taken from
        /// FuelConsumptionDetails. With no stored rows, all four padded rows have zero consumption,
        /// so this holds the first three non-cargo rows in SortOrder.
        /// </summary>
        private List<VoyageFuelConsumptionDetailsViewModel> _fuelROBList;
        public List<VoyageFuelConsumptionDetailsViewModel> FuelROBList
        {
            get => _fuelROBList;
            set => Set(() => FuelROBList, ref _fuelROBList, value);
        }

        /// <summary>
        /// The two rows with the highest Consumption, cargo included. Example: stored consumptions
        /// of 12, 30 and 5 give the rows with 30 and 12, in that order, and the padded zero rows
        /// are left out.
        /// </summary>
        private List<VoyageFuelConsumptionDetailsViewModel> _fuelConsumptionList;
        public List<VoyageFuelConsumptionDetailsViewModel> FuelConsumptionList
        {
            get => _fuelConsumptionList;
            set => Set(() => FuelConsumptionList, ref _fuelConsumptionList, value);
        }

        /// <summary>
        /// Set only by SetAlertPriorityStatus. Low and Medium give MediumPriority, and High and
        /// Critical give HighPriority. A blank or unmatched FromPortPriorityId leaves it unchanged,
        /// which on a new view model is the default value of KPI.
        /// </summary>
        private KPI _fromPortAlertStatusKPI;
        public KPI FromPortAlertStatusKPI
        {
            get => _fromPortAlertStatusKPI;
            set => Set(() => FromPortAlertStatusKPI, ref _fromPortAlertStatusKPI, value);
        }

        /// <summary>
        /// Set by SetAlertPriorityStatus from ToPortPriorityId and NextPortPriorityId together. It
        /// uses the same grouping as the from-port KPI: Low and Medium give medium, and High and
        /// Critical give high.
        /// </summary>
        private KPI _toPortAlertStatusKPI;
        public KPI ToPortAlertStatusKPI
        {
            get => _toPortAlertStatusKPI;
            set => Set(() => ToPortAlertStatusKPI, ref _toPortAlertStatusKPI, value);
        }

        /// <summary>
        /// Carries the label that tells Low from Medium and High from Critical, which the KPI alone
        /// cannot. Examples are "Low-Routine" and "Critical-Immediate Action". It stays null when
        /// no from-port priority matched.
        /// </summary>
        private string _fromPortAlertStatusTooltip;
        public string FromPortAlertStatusTooltip
        {
            get => _fromPortAlertStatusTooltip;
            set => Set(() => FromPortAlertStatusTooltip, ref _fromPortAlertStatusTooltip, value);
        }

        /// <summary>
        /// Set together with ToPortAlertStatusKPI. When the two priority ids match different
        /// levels, this names the lower of the two.
        /// </summary>
        private string _toPortAlertStatusTooltip;
        public string ToPortAlertStatusTooltip
        {
            get => _toPortAlertStatusTooltip;
            set => Set(() => ToPortAlertStatusTooltip, ref _toPortAlertStatusTooltip, value);
        }

        /// <summary>
        /// False from construction until the unawaited attribute lookup finishes and calls
        /// SetVisibilityForAlertIndication. Set already raises PropertyChanged when the value
        /// changes, and that method then raises it once more.
        /// </summary>
        private bool _isFromPortAlertIndication;
        public bool IsFromPortAlertIndication
        {
            get => _isFromPortAlertIndication;
            set => Set(() => IsFromPortAlertIndication, ref _isFromPortAlertIndication, value);
        }

        /// <summary>
        /// Like the from-port indicator, this is false until the lookup chain completes. On a sea
        /// passage it follows ToDate and ToPortPriorityId. For other activities it follows
        /// NextPortDate and NextPortPriorityId.
        /// </summary>
        private bool _isToPortAlertIndication;
        public bool IsToPortAlertIndication
        {
            get => _isToPortAlertIndication;
            set => Set(() => IsToPortAlertIndication, ref _isToPortAlertIndication, value);
        }
        #endregion

        #region Entity properties Observers
        /// <summary>
        /// Each entity-backed property below follows the same pattern. The getter gives the type's
        /// default when there is no entity. The setter ignores writes while there is no entity. The
        /// Changing hook may replace the value by ref before it is compared. Dirty marking and the
        /// Changed hook run only when the value really differs, but PropertyChanged is raised on
        /// every write, including one with the same value.
        /// </summary>
        public string VES_ID
        {
            // Every dialog command sends this id as VesselId, while the agent lookup sends the
            // separate _vesselId. OnInitialised reads Entity.VES_ID directly to decide whether the
            // alert lookup starts.
            get { return this.Entity?.VES_ID; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVES_IDChanging(ref value);
                    // object.Equals compares boxed values, so for nullable types null equals null,
                    // and 1.0m equals 1.00m because decimal equality ignores scale.
                    if (!object.Equals(this.Entity.VES_ID, value))
                    {
                        this.Entity.VES_ID = value;
                        // Runs after the new value is already on the entity and before the Changed
                        // hook, so both the dirty marking and the hook see the stored value.
                        this.AddConditionalIsDirty();
                        OnVES_IDChanged();
                    }
                    // Sits inside the entity check, so when there is no entity no notification
                    // fires at all, not even for a new value.
                    this.RaisePropertyChanged(() => VES_ID);
                }
            }
        }
        /// <summary>
        /// Serves as the activity id. A blank value stops OnInitialised from building any
        /// bad-weather rows, and it also blocks the agent fetch and the CII dialog. The two
        /// speed-order dialogs still open and send the value as it is.
        /// </summary>
        public string POS_ID
        {
            get { return this.Entity?.POS_ID; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPOS_IDChanging(ref value);
                    if (!object.Equals(this.Entity.POS_ID, value))
                    {
                        this.Entity.POS_ID = value;
                        this.AddConditionalIsDirty();
                        OnPOS_IDChanged();
                    }
                    this.RaisePropertyChanged(() => POS_ID);
                }
            }
        }
        /// <summary>
        /// Compared with "SP" exactly and case-sensitively to detect a sea passage. Its value is
        /// also copied into each padded fuel row and each synthetic port weather row, so those rows
        /// keep the value it had at initialisation.
        /// </summary>
        public string PLA_ID
        {
            get { return this.Entity?.PLA_ID; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPLA_IDChanging(ref value);
                    if (!object.Equals(this.Entity.PLA_ID, value))
                    {
                        this.Entity.PLA_ID = value;
                        this.AddConditionalIsDirty();
                        OnPLA_IDChanged();
                    }
                    this.RaisePropertyChanged(() => PLA_ID);
                }
            }
        }
        public string ActivityName
        {
            get { return this.Entity?.ActivityName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnActivityNameChanging(ref value);
                    if (!object.Equals(this.Entity.ActivityName, value))
                    {
                        this.Entity.ActivityName = value;
                        this.AddConditionalIsDirty();
                        OnActivityNameChanged();
                    }
                    this.RaisePropertyChanged(() => ActivityName);
                }
            }
        }
        public string PosType
        {
            get { return this.Entity?.PosType; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPosTypeChanging(ref value);
                    if (!object.Equals(this.Entity.PosType, value))
                    {
                        this.Entity.PosType = value;
                        this.AddConditionalIsDirty();
                        OnPosTypeChanged();
                    }
                    this.RaisePropertyChanged(() => PosType);
                }
            }
        }
        /// <summary>
        /// Compared with _alertAcknowledgementStartDate to set the from-port indicator. DateTime
        /// equality compares ticks only and ignores Kind, so a local and a UTC value with the same
        /// ticks count as unchanged here.
        /// </summary>
        public DateTime? FromDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.FromDate; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromDateChanging(ref value);
                    if (!object.Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                        OnFromDateChanged();
                    }
                    this.RaisePropertyChanged(() => FromDate);
                }
            }
        }
        /// <summary>
        /// Used for the to-port indicator only on sea passages. Other activities use NextPortDate
        /// instead.
        /// </summary>
        public DateTime? ToDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.ToDate; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToDateChanging(ref value);
                    if (!object.Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                        OnToDateChanged();
                    }
                    this.RaisePropertyChanged(() => ToDate);
                }
            }
        }
        public string FromPortName
        {
            get { return this.Entity?.FromPortName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromPortNameChanging(ref value);
                    if (!object.Equals(this.Entity.FromPortName, value))
                    {
                        this.Entity.FromPortName = value;
                        this.AddConditionalIsDirty();
                        OnFromPortNameChanged();
                    }
                    this.RaisePropertyChanged(() => FromPortName);
                }
            }
        }
        public string FromCntCode
        {
            get { return this.Entity?.FromCntCode; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromCntCodeChanging(ref value);
                    if (!object.Equals(this.Entity.FromCntCode, value))
                    {
                        this.Entity.FromCntCode = value;
                        this.AddConditionalIsDirty();
                        OnFromCntCodeChanged();
                    }
                    this.RaisePropertyChanged(() => FromCntCode);
                }
            }
        }
        public string ToPortName
        {
            get { return this.Entity?.ToPortName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToPortNameChanging(ref value);
                    if (!object.Equals(this.Entity.ToPortName, value))
                    {
                        this.Entity.ToPortName = value;
                        this.AddConditionalIsDirty();
                        OnToPortNameChanged();
                    }
                    this.RaisePropertyChanged(() => ToPortName);
                }
            }
        }
        public string ToCntCode
        {
            get { return this.Entity?.ToCntCode; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToCntCodeChanging(ref value);
                    if (!object.Equals(this.Entity.ToCntCode, value))
                    {
                        this.Entity.ToCntCode = value;
                        this.AddConditionalIsDirty();
                        OnToCntCodeChanged();
                    }
                    this.RaisePropertyChanged(() => ToCntCode);
                }
            }
        }
        /// <summary>
        /// Non-nullable, zero without an entity. On sea passages it may be overwritten directly on
        /// the entity during initialisation, without going through this setter.
        /// </summary>
        public decimal TotalDistance
        {
            get { return this.Entity == null ? decimal.Zero : this.Entity.TotalDistance; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTotalDistanceChanging(ref value);
                    if (!object.Equals(this.Entity.TotalDistance, value))
                    {
                        this.Entity.TotalDistance = value;
                        this.AddConditionalIsDirty();
                        OnTotalDistanceChanged();
                    }
                    this.RaisePropertyChanged(() => TotalDistance);
                }
            }
        }
        public string CharterCompany
        {
            get { return this.Entity?.CharterCompany; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterCompanyChanging(ref value);
                    if (!object.Equals(this.Entity.CharterCompany, value))
                    {
                        this.Entity.CharterCompany = value;
                        this.AddConditionalIsDirty();
                        OnCharterCompanyChanged();
                    }
                    this.RaisePropertyChanged(() => CharterCompany);
                }
            }
        }
        public string CharterVesselCode
        {
            get { return this.Entity?.CharterVesselCode; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterVesselCodeChanging(ref value);
                    if (!object.Equals(this.Entity.CharterVesselCode, value))
                    {
                        this.Entity.CharterVesselCode = value;
                        this.AddConditionalIsDirty();
                        OnCharterVesselCodeChanged();
                    }
                    this.RaisePropertyChanged(() => CharterVesselCode);
                }
            }
        }
        public string CharterNumber
        {
            get { return this.Entity?.CharterNumber; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterNumberChanging(ref value);
                    if (!object.Equals(this.Entity.CharterNumber, value))
                    {
                        this.Entity.CharterNumber = value;
                        this.AddConditionalIsDirty();
                        OnCharterNumberChanged();
                    }
                    this.RaisePropertyChanged(() => CharterNumber);
                }
            }
        }
        public string CharterType
        {
            get { return this.Entity?.CharterType; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterTypeChanging(ref value);
                    if (!object.Equals(this.Entity.CharterType, value))
                    {
                        this.Entity.CharterType = value;
                        this.AddConditionalIsDirty();
                        OnCharterTypeChanged();
                    }
                    this.RaisePropertyChanged(() => CharterType);
                }
            }
        }
        public int? CharterVoyage
        {
            get { return this.Entity == null ? default(int?) : this.Entity.CharterVoyage; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterVoyageChanging(ref value);
                    if (!object.Equals(this.Entity.CharterVoyage, value))
                    {
                        this.Entity.CharterVoyage = value;
                        this.AddConditionalIsDirty();
                        OnCharterVoyageChanged();
                    }
                    this.RaisePropertyChanged(() => CharterVoyage);
                }
            }
        }
        public decimal? CharterSpeed
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.CharterSpeed; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterSpeedChanging(ref value);
                    if (!object.Equals(this.Entity.CharterSpeed, value))
                    {
                        this.Entity.CharterSpeed = value;
                        this.AddConditionalIsDirty();
                        OnCharterSpeedChanged();
                    }
                    this.RaisePropertyChanged(() => CharterSpeed);
                }
            }
        }
        public decimal? CharterestFoCons
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.CharterestFoCons; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterestFoConsChanging(ref value);
                    if (!object.Equals(this.Entity.CharterestFoCons, value))
                    {
                        this.Entity.CharterestFoCons = value;
                        this.AddConditionalIsDirty();
                        OnCharterestFoConsChanged();
                    }
                    this.RaisePropertyChanged(() => CharterestFoCons);
                }
            }
        }
        public decimal? CharterestLsFoCons
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.CharterestLsFoCons; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterestLsFoConsChanging(ref value);
                    if (!object.Equals(this.Entity.CharterestLsFoCons, value))
                    {
                        this.Entity.CharterestLsFoCons = value;
                        this.AddConditionalIsDirty();
                        OnCharterestLsFoConsChanged();
                    }
                    this.RaisePropertyChanged(() => CharterestLsFoCons);
                }
            }
        }
        public decimal? CharterestDoCons
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.CharterestDoCons; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterestDoConsChanging(ref value);
                    if (!object.Equals(this.Entity.CharterestDoCons, value))
                    {
                        this.Entity.CharterestDoCons = value;
                        this.AddConditionalIsDirty();
                        OnCharterestDoConsChanged();
                    }
                    this.RaisePropertyChanged(() => CharterestDoCons);
                }
            }
        }
        public decimal? CharterestGoCons
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.CharterestGoCons; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterestGoConsChanging(ref value);
                    if (!object.Equals(this.Entity.CharterestGoCons, value))
                    {
                        this.Entity.CharterestGoCons = value;
                        this.AddConditionalIsDirty();
                        OnCharterestGoConsChanged();
                    }
                    this.RaisePropertyChanged(() => CharterestGoCons);
                }
            }
        }
        public decimal? CharterestLNGCons
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.CharterestLNGCons; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterestLNGConsChanging(ref value);
                    if (!object.Equals(this.Entity.CharterestLNGCons, value))
                    {
                        this.Entity.CharterestLNGCons = value;
                        this.AddConditionalIsDirty();
                        OnCharterestLNGConsChanged();
                    }
                    this.RaisePropertyChanged(() => CharterestLNGCons);
                }
            }
        }
        public string CharterSwellLengthDesc
        {
            get { return this.Entity?.CharterSwellLengthDesc; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterSwellLengthDescChanging(ref value);
                    if (!object.Equals(this.Entity.CharterSwellLengthDesc, value))
                    {
                        this.Entity.CharterSwellLengthDesc = value;
                        this.AddConditionalIsDirty();
                        OnCharterSwellLengthDescChanged();
                    }
                    this.RaisePropertyChanged(() => CharterSwellLengthDesc);
                }
            }
        }
        public string CharterWindForceDesc
        {
            get { return this.Entity?.CharterWindForceDesc; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterWindForceDescChanging(ref value);
                    if (!object.Equals(this.Entity.CharterWindForceDesc, value))
                    {
                        this.Entity.CharterWindForceDesc = value;
                        this.AddConditionalIsDirty();
                        OnCharterWindForceDescChanged();
                    }
                    this.RaisePropertyChanged(() => CharterWindForceDesc);
                }
            }
        }
        public int? CharterWindForceScale
        {
            get { return this.Entity == null ? default(int?) : this.Entity.CharterWindForceScale; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterWindForceScaleChanging(ref value);
                    if (!object.Equals(this.Entity.CharterWindForceScale, value))
                    {
                        this.Entity.CharterWindForceScale = value;
                        this.AddConditionalIsDirty();
                        OnCharterWindForceScaleChanged();
                    }
                    this.RaisePropertyChanged(() => CharterWindForceScale);
                }
            }
        }
        public string CharterSwellLengthId
        {
            get { return this.Entity?.CharterSwellLengthId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterSwellLengthIdChanging(ref value);
                    if (!object.Equals(this.Entity.CharterSwellLengthId, value))
                    {
                        this.Entity.CharterSwellLengthId = value;
                        this.AddConditionalIsDirty();
                        OnCharterSwellLengthIdChanged();
                    }
                    this.RaisePropertyChanged(() => CharterSwellLengthId);
                }
            }
        }
        public DateTime? EospDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.EospDate; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnEospDateChanging(ref value);
                    if (!object.Equals(this.Entity.EospDate, value))
                    {
                        this.Entity.EospDate = value;
                        this.AddConditionalIsDirty();
                        OnEospDateChanged();
                    }
                    this.RaisePropertyChanged(() => EospDate);
                }
            }
        }
        public DateTime? BerthDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.BerthDate; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnBerthDateChanging(ref value);
                    if (!object.Equals(this.Entity.BerthDate, value))
                    {
                        this.Entity.BerthDate = value;
                        this.AddConditionalIsDirty();
                        OnBerthDateChanged();
                    }
                    this.RaisePropertyChanged(() => BerthDate);
                }
            }
        }
        public DateTime? UnBerthDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.UnBerthDate; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnUnBerthDateChanging(ref value);
                    if (!object.Equals(this.Entity.UnBerthDate, value))
                    {
                        this.Entity.UnBerthDate = value;
                        this.AddConditionalIsDirty();
                        OnUnBerthDateChanged();
                    }
                    this.RaisePropertyChanged(() => UnBerthDate);
                }
            }
        }
        public DateTime? FaopDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.FaopDate; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFaopDateChanging(ref value);
                    if (!object.Equals(this.Entity.FaopDate, value))
                    {
                        this.Entity.FaopDate = value;
                        this.AddConditionalIsDirty();
                        OnFaopDateChanged();
                    }
                    this.RaisePropertyChanged(() => FaopDate);
                }
            }
        }
        /// <summary>
        /// Read twice during initialisation. It is parsed into a status for the captions, and it is
        /// also compared as a raw key with the Actual key to choose the sea-passage distance. Both
        /// uses happen only at that point.
        /// </summary>
        public string EospStatus
        {
            get { return this.Entity?.EospStatus; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnEospStatusChanging(ref value);
                    if (!object.Equals(this.Entity.EospStatus, value))
                    {
                        this.Entity.EospStatus = value;
                        this.AddConditionalIsDirty();
                        OnEospStatusChanged();
                    }
                    this.RaisePropertyChanged(() => EospStatus);
                }
            }
        }
        public string BerthStatus
        {
            get { return this.Entity?.BerthStatus; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnBerthStatusChanging(ref value);
                    if (!object.Equals(this.Entity.BerthStatus, value))
                    {
                        this.Entity.BerthStatus = value;
                        this.AddConditionalIsDirty();
                        OnBerthStatusChanged();
                    }
                    this.RaisePropertyChanged(() => BerthStatus);
                }
            }
        }
        public string UnBerthStatus
        {
            get { return this.Entity?.UnBerthStatus; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnUnBerthStatusChanging(ref value);
                    if (!object.Equals(this.Entity.UnBerthStatus, value))
                    {
                        this.Entity.UnBerthStatus = value;
                        this.AddConditionalIsDirty();
                        OnUnBerthStatusChanged();
                    }
                    this.RaisePropertyChanged(() => UnBerthStatus);
                }
            }
        }
        public string FaopStatus
        {
            get { return this.Entity?.FaopStatus; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFaopStatusChanging(ref value);
                    if (!object.Equals(this.Entity.FaopStatus, value))
                    {
                        this.Entity.FaopStatus = value;
                        this.AddConditionalIsDirty();
                        OnFaopStatusChanged();
                    }
                    this.RaisePropertyChanged(() => FaopStatus);
                }
            }
        }
        public decimal? FOConsumption
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.FOConsumption; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFOConsumptionChanging(ref value);
                    if (!object.Equals(this.Entity.FOConsumption, value))
                    {
                        this.Entity.FOConsumption = value;
                        this.AddConditionalIsDirty();
                        OnFOConsumptionChanged();
                    }
                    this.RaisePropertyChanged(() => FOConsumption);
                }
            }
        }
        /// <summary>
        /// These per-fuel consumption totals are separate from the rows in FuelConsumptionDetails,
        /// and InitialiseFuelDetailList does not read them.
        /// </summary>
        public decimal? LSFOConsumption
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.LSFOConsumption; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLSFOConsumptionChanging(ref value);
                    if (!object.Equals(this.Entity.LSFOConsumption, value))
                    {
                        this.Entity.LSFOConsumption = value;
                        this.AddConditionalIsDirty();
                        OnLSFOConsumptionChanged();
                    }
                    this.RaisePropertyChanged(() => LSFOConsumption);
                }
            }
        }
        public decimal? DOConsumption
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.DOConsumption; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDOConsumptionChanging(ref value);
                    if (!object.Equals(this.Entity.DOConsumption, value))
                    {
                        this.Entity.DOConsumption = value;
                        this.AddConditionalIsDirty();
                        OnDOConsumptionChanged();
                    }
                    this.RaisePropertyChanged(() => DOConsumption);
                }
            }
        }
        public decimal? GOConsumption
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.GOConsumption; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnGOConsumptionChanging(ref value);
                    if (!object.Equals(this.Entity.GOConsumption, value))
                    {
                        this.Entity.GOConsumption = value;
                        this.AddConditionalIsDirty();
                        OnGOConsumptionChanged();
                    }
                    this.RaisePropertyChanged(() => GOConsumption);
                }
            }
        }
        public decimal? LNGConsumption
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.LNGConsumption; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLNGConsumptionChanging(ref value);
                    if (!object.Equals(this.Entity.LNGConsumption, value))
                    {
                        this.Entity.LNGConsumption = value;
                        this.AddConditionalIsDirty();
                        OnLNGConsumptionChanged();
                    }
                    this.RaisePropertyChanged(() => LNGConsumption);
                }
            }
        }
        public decimal? LNGCargoConsumption
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.LNGCargoConsumption; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLNGCargoConsumptionChanging(ref value);
                    if (!object.Equals(this.Entity.LNGCargoConsumption, value))
                    {
                        this.Entity.LNGCargoConsumption = value;
                        this.AddConditionalIsDirty();
                        OnLNGCargoConsumptionChanged();
                    }
                    this.RaisePropertyChanged(() => LNGCargoConsumption);
                }
            }
        }
        public decimal? AvgSpeed
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.AvgSpeed; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnAvgSpeedChanging(ref value);
                    if (!object.Equals(this.Entity.AvgSpeed, value))
                    {
                        this.Entity.AvgSpeed = value;
                        this.AddConditionalIsDirty();
                        OnAvgSpeedChanged();
                    }
                    this.RaisePropertyChanged(() => AvgSpeed);
                }
            }
        }
        /// <summary>
        /// Engine counts are nullable ints and their running hours nullable decimals, so a null
        /// count stays distinct from zero and compares unequal to it in the setter.
        /// </summary>
        public int? MECount
        {
            get { return this.Entity == null ? default(int?) : this.Entity.MECount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnMECountChanging(ref value);
                    if (!object.Equals(this.Entity.MECount, value))
                    {
                        this.Entity.MECount = value;
                        this.AddConditionalIsDirty();
                        OnMECountChanged();
                    }
                    this.RaisePropertyChanged(() => MECount);
                }
            }
        }
        public int? DGCount
        {
            get { return this.Entity == null ? default(int?) : this.Entity.DGCount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDGCountChanging(ref value);
                    if (!object.Equals(this.Entity.DGCount, value))
                    {
                        this.Entity.DGCount = value;
                        this.AddConditionalIsDirty();
                        OnDGCountChanged();
                    }
                    this.RaisePropertyChanged(() => DGCount);
                }
            }
        }
        public int? TGCount
        {
            get { return this.Entity == null ? default(int?) : this.Entity.TGCount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTGCountChanging(ref value);
                    if (!object.Equals(this.Entity.TGCount, value))
                    {
                        this.Entity.TGCount = value;
                        this.AddConditionalIsDirty();
                        OnTGCountChanged();
                    }
                    this.RaisePropertyChanged(() => TGCount);
                }
            }
        }
        public int? FWGCount
        {
            get { return this.Entity == null ? default(int?) : this.Entity.FWGCount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFWGCountChanging(ref value);
                    if (!object.Equals(this.Entity.FWGCount, value))
                    {
                        this.Entity.FWGCount = value;
                        this.AddConditionalIsDirty();
                        OnFWGCountChanged();
                    }
                    this.RaisePropertyChanged(() => FWGCount);
                }
            }
        }
        public int? SGCount
        {
            get { return this.Entity == null ? default(int?) : this.Entity.SGCount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSGCountChanging(ref value);
                    if (!object.Equals(this.Entity.SGCount, value))
                    {
                        this.Entity.SGCount = value;
                        this.AddConditionalIsDirty();
                        OnSGCountChanged();
                    }
                    this.RaisePropertyChanged(() => SGCount);
                }
            }
        }
        public decimal? MERunningHour
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.MERunningHour; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnMERunningHourChanging(ref value);
                    if (!object.Equals(this.Entity.MERunningHour, value))
                    {
                        this.Entity.MERunningHour = value;
                        this.AddConditionalIsDirty();
                        OnMERunningHourChanged();
                    }
                    this.RaisePropertyChanged(() => MERunningHour);
                }
            }
        }
        public decimal? DGRunningHour
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.DGRunningHour; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDGRunningHourChanging(ref value);
                    if (!object.Equals(this.Entity.DGRunningHour, value))
                    {
                        this.Entity.DGRunningHour = value;
                        this.AddConditionalIsDirty();
                        OnDGRunningHourChanged();
                    }
                    this.RaisePropertyChanged(() => DGRunningHour);
                }
            }
        }
        public decimal? TGRunningHour
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.TGRunningHour; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTGRunningHourChanging(ref value);
                    if (!object.Equals(this.Entity.TGRunningHour, value))
                    {
                        this.Entity.TGRunningHour = value;
                        this.AddConditionalIsDirty();
                        OnTGRunningHourChanged();
                    }
                    this.RaisePropertyChanged(() => TGRunningHour);
                }
            }
        }
        public decimal? FWGRunningHour
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.FWGRunningHour; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFWGRunningHourChanging(ref value);
                    if (!object.Equals(this.Entity.FWGRunningHour, value))
                    {
                        this.Entity.FWGRunningHour = value;
                        this.AddConditionalIsDirty();
                        OnFWGRunningHourChanged();
                    }
                    this.RaisePropertyChanged(() => FWGRunningHour);
                }
            }
        }
        public decimal? SGRunningHour
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.SGRunningHour; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSGRunningHourChanging(ref value);
                    if (!object.Equals(this.Entity.SGRunningHour, value))
                    {
                        this.Entity.SGRunningHour = value;
                        this.AddConditionalIsDirty();
                        OnSGRunningHourChanged();
                    }
                    this.RaisePropertyChanged(() => SGRunningHour);
                }
            }
        }
        public decimal? FORob
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.FORob; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFORobChanging(ref value);
                    if (!object.Equals(this.Entity.FORob, value))
                    {
                        this.Entity.FORob = value;
                        this.AddConditionalIsDirty();
                        OnFORobChanged();
                    }
                    this.RaisePropertyChanged(() => FORob);
                }
            }
        }
        public decimal? LSFORob
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.LSFORob; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLSFORobChanging(ref value);
                    if (!object.Equals(this.Entity.LSFORob, value))
                    {
                        this.Entity.LSFORob = value;
                        this.AddConditionalIsDirty();
                        OnLSFORobChanged();
                    }
                    this.RaisePropertyChanged(() => LSFORob);
                }
            }
        }
        public decimal? DORob
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.DORob; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDORobChanging(ref value);
                    if (!object.Equals(this.Entity.DORob, value))
                    {
                        this.Entity.DORob = value;
                        this.AddConditionalIsDirty();
                        OnDORobChanged();
                    }
                    this.RaisePropertyChanged(() => DORob);
                }
            }
        }
        public decimal? GORob
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.GORob; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnGORobChanging(ref value);
                    if (!object.Equals(this.Entity.GORob, value))
                    {
                        this.Entity.GORob = value;
                        this.AddConditionalIsDirty();
                        OnGORobChanged();
                    }
                    this.RaisePropertyChanged(() => GORob);
                }
            }
        }
        public decimal? LNGRob
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.LNGRob; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLNGRobChanging(ref value);
                    if (!object.Equals(this.Entity.LNGRob, value))
                    {
                        this.Entity.LNGRob = value;
                        this.AddConditionalIsDirty();
                        OnLNGRobChanged();
                    }
                    this.RaisePropertyChanged(() => LNGRob);
                }
            }
        }
        public decimal? LNGCargoRob
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.LNGCargoRob; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLNGCargoRobChanging(ref value);
                    if (!object.Equals(this.Entity.LNGCargoRob, value))
                    {
                        this.Entity.LNGCargoRob = value;
                        this.AddConditionalIsDirty();
                        OnLNGCargoRobChanged();
                    }
                    this.RaisePropertyChanged(() => LNGCargoRob);
                }
            }
        }
        public decimal? DomesticFWRob
        {
            // Paired with FWDomesticCapacity as the "Dom." row of FreshWaterList. The row receives
            // the value read at initialisation, and the list is not rebuilt when this changes.
            get { return this.Entity == null ? default(decimal?) : this.Entity.DomesticFWRob; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDomesticFWRobChanging(ref value);
                    if (!object.Equals(this.Entity.DomesticFWRob, value))
                    {
                        this.Entity.DomesticFWRob = value;
                        this.AddConditionalIsDirty();
                        OnDomesticFWRobChanged();
                    }
                    this.RaisePropertyChanged(() => DomesticFWRob);
                }
            }
        }
        public decimal? TechnicalFWRob
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.TechnicalFWRob; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTechnicalFWRobChanging(ref value);
                    if (!object.Equals(this.Entity.TechnicalFWRob, value))
                    {
                        this.Entity.TechnicalFWRob = value;
                        this.AddConditionalIsDirty();
                        OnTechnicalFWRobChanged();
                    }
                    this.RaisePropertyChanged(() => TechnicalFWRob);
                }
            }
        }
        public decimal? SludgeRob
        {
            // Paired with SludgeCapacity as the only row of WasteList, read once at
            // initialisation.
            get { return this.Entity == null ? default(decimal?) : this.Entity.SludgeRob; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSludgeRobChanging(ref value);
                    if (!object.Equals(this.Entity.SludgeRob, value))
                    {
                        this.Entity.SludgeRob = value;
                        this.AddConditionalIsDirty();
                        OnSludgeRobChanged();
                    }
                    this.RaisePropertyChanged(() => SludgeRob);
                }
            }
        }
        public decimal? BilgeRob
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.BilgeRob; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnBilgeRobChanging(ref value);
                    if (!object.Equals(this.Entity.BilgeRob, value))
                    {
                        this.Entity.BilgeRob = value;
                        this.AddConditionalIsDirty();
                        OnBilgeRobChanged();
                    }
                    this.RaisePropertyChanged(() => BilgeRob);
                }
            }
        }
        public decimal? SlopsRob
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.SlopsRob; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSlopsRobChanging(ref value);
                    if (!object.Equals(this.Entity.SlopsRob, value))
                    {
                        this.Entity.SlopsRob = value;
                        this.AddConditionalIsDirty();
                        OnSlopsRobChanged();
                    }
                    this.RaisePropertyChanged(() => SlopsRob);
                }
            }
        }
        public decimal? SewageRob
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.SewageRob; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSewageRobChanging(ref value);
                    if (!object.Equals(this.Entity.SewageRob, value))
                    {
                        this.Entity.SewageRob = value;
                        this.AddConditionalIsDirty();
                        OnSewageRobChanged();
                    }
                    this.RaisePropertyChanged(() => SewageRob);
                }
            }
        }
        public decimal? RemainingDistance
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.RemainingDistance; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnRemainingDistanceChanging(ref value);
                    if (!object.Equals(this.Entity.RemainingDistance, value))
                    {
                        this.Entity.RemainingDistance = value;
                        this.AddConditionalIsDirty();
                        OnRemainingDistanceChanged();
                    }
                    this.RaisePropertyChanged(() => RemainingDistance);
                }
            }
        }
        /// <summary>
        /// Unlike most numeric properties here, this one is not nullable and gives zero when there
        /// is no entity. Initialisation copies it into TotalDistance once EOSP is actual.
        /// </summary>
        public decimal DistanceTravelled
        {
            get { return this.Entity == null ? decimal.Zero : this.Entity.DistanceTravelled; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDistanceTravelledChanging(ref value);
                    if (!object.Equals(this.Entity.DistanceTravelled, value))
                    {
                        this.Entity.DistanceTravelled = value;
                        this.AddConditionalIsDirty();
                        OnDistanceTravelledChanged();
                    }
                    this.RaisePropertyChanged(() => DistanceTravelled);
                }
            }
        }
        public decimal? FoCapacity
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.FoCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFoCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.FoCapacity, value))
                    {
                        this.Entity.FoCapacity = value;
                        this.AddConditionalIsDirty();
                        OnFoCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => FoCapacity);
                }
            }
        }
        public decimal? LSFOCapacity
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.LSFOCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLSFOCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.LSFOCapacity, value))
                    {
                        this.Entity.LSFOCapacity = value;
                        this.AddConditionalIsDirty();
                        OnLSFOCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => LSFOCapacity);
                }
            }
        }
        public decimal? DOCapacity
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.DOCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDOCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.DOCapacity, value))
                    {
                        this.Entity.DOCapacity = value;
                        this.AddConditionalIsDirty();
                        OnDOCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => DOCapacity);
                }
            }
        }
        public decimal? GOCapacity
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.GOCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnGOCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.GOCapacity, value))
                    {
                        this.Entity.GOCapacity = value;
                        this.AddConditionalIsDirty();
                        OnGOCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => GOCapacity);
                }
            }
        }
        public decimal? LNGCapacity
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.LNGCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLNGCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.LNGCapacity, value))
                    {
                        this.Entity.LNGCapacity = value;
                        this.AddConditionalIsDirty();
                        OnLNGCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => LNGCapacity);
                }
            }
        }
        public decimal? LNGCargoCapacity
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.LNGCargoCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLNGCargoCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.LNGCargoCapacity, value))
                    {
                        this.Entity.LNGCargoCapacity = value;
                        this.AddConditionalIsDirty();
                        OnLNGCargoCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => LNGCargoCapacity);
                }
            }
        }
        public decimal? FWDomesticCapacity
        {
            // Used only as the capacity of the domestic fresh-water row, together with
            // DomesticFWRob.
            get { return this.Entity == null ? default(decimal?) : this.Entity.FWDomesticCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFWDomesticCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.FWDomesticCapacity, value))
                    {
                        this.Entity.FWDomesticCapacity = value;
                        this.AddConditionalIsDirty();
                        OnFWDomesticCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => FWDomesticCapacity);
                }
            }
        }
        public decimal? FWTechnicalCapacity
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.FWTechnicalCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFWTechnicalCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.FWTechnicalCapacity, value))
                    {
                        this.Entity.FWTechnicalCapacity = value;
                        this.AddConditionalIsDirty();
                        OnFWTechnicalCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => FWTechnicalCapacity);
                }
            }
        }
        public decimal? BilgeCapacity
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.BilgeCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnBilgeCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.BilgeCapacity, value))
                    {
                        this.Entity.BilgeCapacity = value;
                        this.AddConditionalIsDirty();
                        OnBilgeCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => BilgeCapacity);
                }
            }
        }
        public decimal? SludgeCapacity
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.SludgeCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSludgeCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.SludgeCapacity, value))
                    {
                        this.Entity.SludgeCapacity = value;
                        this.AddConditionalIsDirty();
                        OnSludgeCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => SludgeCapacity);
                }
            }
        }
        public decimal? SlopCapacity
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.SlopCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSlopCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.SlopCapacity, value))
                    {
                        this.Entity.SlopCapacity = value;
                        this.AddConditionalIsDirty();
                        OnSlopCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => SlopCapacity);
                }
            }
        }
        public decimal? SewageCapacity
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.SewageCapacity; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSewageCapacityChanging(ref value);
                    if (!object.Equals(this.Entity.SewageCapacity, value))
                    {
                        this.Entity.SewageCapacity = value;
                        this.AddConditionalIsDirty();
                        OnSewageCapacityChanged();
                    }
                    this.RaisePropertyChanged(() => SewageCapacity);
                }
            }
        }
        public string SecurityLevel
        {
            // After initialisation, a stored "Level-2" reads back as "2", because OnInitialised
            // writes the shortened value through the setter.
            get { return this.Entity?.SecurityLevel; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSecurityLevelChanging(ref value);
                    if (!object.Equals(this.Entity.SecurityLevel, value))
                    {
                        this.Entity.SecurityLevel = value;
                        this.AddConditionalIsDirty();
                        OnSecurityLevelChanged();
                    }
                    this.RaisePropertyChanged(() => SecurityLevel);
                }
            }
        }
        public string VesselName
        {
            get { return this.Entity?.VesselName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselNameChanging(ref value);
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    this.RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string VesselDescription
        {
            get { return this.Entity?.VesselDescription; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselDescriptionChanging(ref value);
                    if (!object.Equals(this.Entity.VesselDescription, value))
                    {
                        this.Entity.VesselDescription = value;
                        this.AddConditionalIsDirty();
                        OnVesselDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => VesselDescription);
                }
            }
        }
        public DateTime? VesselBuiltDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.VesselBuiltDate; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselBuiltDateChanging(ref value);
                    if (!object.Equals(this.Entity.VesselBuiltDate, value))
                    {
                        this.Entity.VesselBuiltDate = value;
                        this.AddConditionalIsDirty();
                        OnVesselBuiltDateChanged();
                    }
                    this.RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }
        public string VesselProfileType
        {
            // Read once during initialisation to choose the profile icon. A blank value gives the
            // Tanker icon.
            get { return this.Entity?.VesselProfileType; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselProfileTypeChanging(ref value);
                    if (!object.Equals(this.Entity.VesselProfileType, value))
                    {
                        this.Entity.VesselProfileType = value;
                        this.AddConditionalIsDirty();
                        OnVesselProfileTypeChanged();
                    }
                    this.RaisePropertyChanged(() => VesselProfileType);
                }
            }
        }
        /// <summary>
        /// Non-nullable, so a missing entity reads as false rather than unknown.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            get { return this.Entity == null ? false : this.Entity.IsNextPositionAvailable; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsNextPositionAvailableChanging(ref value);
                    if (!object.Equals(this.Entity.IsNextPositionAvailable, value))
                    {
                        this.Entity.IsNextPositionAvailable = value;
                        this.AddConditionalIsDirty();
                        OnIsNextPositionAvailableChanged();
                    }
                    this.RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }
        public bool IsOffHire
        {
            get { return this.Entity == null ? false : this.Entity.IsOffHire; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsOffHireChanging(ref value);
                    if (!object.Equals(this.Entity.IsOffHire, value))
                    {
                        this.Entity.IsOffHire = value;
                        this.AddConditionalIsDirty();
                        OnIsOffHireChanged();
                    }
                    this.RaisePropertyChanged(() => IsOffHire);
                }
            }
        }
        public string NextPortName
        {
            get { return this.Entity?.NextPortName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortNameChanging(ref value);
                    if (!object.Equals(this.Entity.NextPortName, value))
                    {
                        this.Entity.NextPortName = value;
                        this.AddConditionalIsDirty();
                        OnNextPortNameChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortName);
                }
            }
        }
        public string NextCntCode
        {
            get { return this.Entity?.NextCntCode; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextCntCodeChanging(ref value);
                    if (!object.Equals(this.Entity.NextCntCode, value))
                    {
                        this.Entity.NextCntCode = value;
                        this.AddConditionalIsDirty();
                        OnNextCntCodeChanged();
                    }
                    this.RaisePropertyChanged(() => NextCntCode);
                }
            }
        }
        public DateTime? LastestEventDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.LastestEventDate; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLastestEventDateChanging(ref value);
                    if (!object.Equals(this.Entity.LastestEventDate, value))
                    {
                        this.Entity.LastestEventDate = value;
                        this.AddConditionalIsDirty();
                        OnLastestEventDateChanged();
                    }
                    this.RaisePropertyChanged(() => LastestEventDate);
                }
            }
        }
        public bool? IsAgentAvailable
        {
            // Not consulted by ShowAgentInformation, which decides only on Agents, POS_ID and
            // _vesselId.
            get { return this.Entity == null ? default(bool?) : this.Entity.IsAgentAvailable; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsAgentAvailableChanging(ref value);
                    if (!object.Equals(this.Entity.IsAgentAvailable, value))
                    {
                        this.Entity.IsAgentAvailable = value;
                        this.AddConditionalIsDirty();
                        OnIsAgentAvailableChanged();
                    }
                    this.RaisePropertyChanged(() => IsAgentAvailable);
                }
            }
        }
        public int? LantitudeDegree
        {
            // Position coordinates are split into an int degree, an int minute and a direction
            // string. The from, to and next port coordinates below use decimal parts and an
            // indicator string.
            get { return this.Entity == null ? default(int?) : this.Entity.LantitudeDegree; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLantitudeDegreeChanging(ref value);
                    if (!object.Equals(this.Entity.LantitudeDegree, value))
                    {
                        this.Entity.LantitudeDegree = value;
                        this.AddConditionalIsDirty();
                        OnLantitudeDegreeChanged();
                    }
                    this.RaisePropertyChanged(() => LantitudeDegree);
                }
            }
        }
        public int? LantitudeMinute
        {
            get { return this.Entity == null ? default(int?) : this.Entity.LantitudeMinute; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLantitudeMinuteChanging(ref value);
                    if (!object.Equals(this.Entity.LantitudeMinute, value))
                    {
                        this.Entity.LantitudeMinute = value;
                        this.AddConditionalIsDirty();
                        OnLantitudeMinuteChanged();
                    }
                    this.RaisePropertyChanged(() => LantitudeMinute);
                }
            }
        }
        public string LantitudeDirection
        {
            get { return this.Entity?.LantitudeDirection; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLantitudeDirectionChanging(ref value);
                    if (!object.Equals(this.Entity.LantitudeDirection, value))
                    {
                        this.Entity.LantitudeDirection = value;
                        this.AddConditionalIsDirty();
                        OnLantitudeDirectionChanged();
                    }
                    this.RaisePropertyChanged(() => LantitudeDirection);
                }
            }
        }
        public int? LongitudeDegree
        {
            get { return this.Entity == null ? default(int?) : this.Entity.LongitudeDegree; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLongitudeDegreeChanging(ref value);
                    if (!object.Equals(this.Entity.LongitudeDegree, value))
                    {
                        this.Entity.LongitudeDegree = value;
                        this.AddConditionalIsDirty();
                        OnLongitudeDegreeChanged();
                    }
                    this.RaisePropertyChanged(() => LongitudeDegree);
                }
            }
        }
        public int? LongitudeMinute
        {
            get { return this.Entity == null ? default(int?) : this.Entity.LongitudeMinute; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLongitudeMinuteChanging(ref value);
                    if (!object.Equals(this.Entity.LongitudeMinute, value))
                    {
                        this.Entity.LongitudeMinute = value;
                        this.AddConditionalIsDirty();
                        OnLongitudeMinuteChanged();
                    }
                    this.RaisePropertyChanged(() => LongitudeMinute);
                }
            }
        }
        public string LongitudeDirection
        {
            get { return this.Entity?.LongitudeDirection; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLongitudeDirectionChanging(ref value);
                    if (!object.Equals(this.Entity.LongitudeDirection, value))
                    {
                        this.Entity.LongitudeDirection = value;
                        this.AddConditionalIsDirty();
                        OnLongitudeDirectionChanged();
                    }
                    this.RaisePropertyChanged(() => LongitudeDirection);
                }
            }
        }
        /// <summary>
        /// Nullable. Only an explicit true adds the synthetic delay row and moves the port
        /// bad-weather row's DistanceLog to 5.
        /// </summary>
        public bool? IsDelay
        {
            // Without an entity this reads null, so no delay row is added during initialisation.
            get { return this.Entity == null ? default(bool?) : this.Entity.IsDelay; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsDelayChanging(ref value);
                    if (!object.Equals(this.Entity.IsDelay, value))
                    {
                        this.Entity.IsDelay = value;
                        this.AddConditionalIsDirty();
                        OnIsDelayChanged();
                    }
                    this.RaisePropertyChanged(() => IsDelay);
                }
            }
        }
        public DateTime? NextPortDate
        {
            // For activities that are not sea passages, this date is compared with the
            // acknowledgement start date for the to-port indicator. The comparison is strict, so
            // an equal date and time gives false.
            get { return this.Entity == null ? default(DateTime?) : this.Entity.NextPortDate; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortDateChanging(ref value);
                    if (!object.Equals(this.Entity.NextPortDate, value))
                    {
                        this.Entity.NextPortDate = value;
                        this.AddConditionalIsDirty();
                        OnNextPortDateChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortDate);
                }
            }
        }
        public decimal? DivisionFactor
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.DivisionFactor; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDivisionFactorChanging(ref value);
                    if (!object.Equals(this.Entity.DivisionFactor, value))
                    {
                        this.Entity.DivisionFactor = value;
                        this.AddConditionalIsDirty();
                        OnDivisionFactorChanged();
                    }
                    this.RaisePropertyChanged(() => DivisionFactor);
                }
            }
        }
        public string VesselImoNumber
        {
            get { return this.Entity?.VesselImoNumber; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVesselImoNumberChanging(ref value);
                    if (!object.Equals(this.Entity.VesselImoNumber, value))
                    {
                        this.Entity.VesselImoNumber = value;
                        this.AddConditionalIsDirty();
                        OnVesselImoNumberChanged();
                    }
                    this.RaisePropertyChanged(() => VesselImoNumber);
                }
            }
        }
        /// <summary>
        /// Nullable. Only an explicit true adds the port bad-weather row.
        /// </summary>
        public bool? IsPortBadWeather
        {
            get { return this.Entity == null ? default(bool?) : this.Entity.IsPortBadWeather; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnIsPortBadWeatherChanging(ref value);
                    if (!object.Equals(this.Entity.IsPortBadWeather, value))
                    {
                        this.Entity.IsPortBadWeather = value;
                        this.AddConditionalIsDirty();
                        OnIsPortBadWeatherChanged();
                    }
                    this.RaisePropertyChanged(() => IsPortBadWeather);
                }
            }
        }
        public string FromPortId
        {
            // Sent as PortId to the from-port services dialog without a blank check, so the dialog
            // can open with a null port id.
            get { return this.Entity?.FromPortId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromPortIdChanging(ref value);
                    if (!object.Equals(this.Entity.FromPortId, value))
                    {
                        this.Entity.FromPortId = value;
                        this.AddConditionalIsDirty();
                        OnFromPortIdChanged();
                    }
                    this.RaisePropertyChanged(() => FromPortId);
                }
            }
        }
        /// <summary>
        /// Nullable. Null is treated as false when the services dialog decides whether to show the
        /// alert tab.
        /// </summary>
        public bool? HasFromPortAlert
        {
            get { return this.Entity == null ? default(bool?) : this.Entity.HasFromPortAlert; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnHasFromPortAlertChanging(ref value);
                    if (!object.Equals(this.Entity.HasFromPortAlert, value))
                    {
                        this.Entity.HasFromPortAlert = value;
                        this.AddConditionalIsDirty();
                        OnHasFromPortAlertChanged();
                    }
                    this.RaisePropertyChanged(() => HasFromPortAlert);
                }
            }
        }
        public string ToPortId
        {
            // A blank or whitespace value, not only null, makes the to-port dialog send NextPortId
            // instead.
            get { return this.Entity?.ToPortId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToPortIdChanging(ref value);
                    if (!object.Equals(this.Entity.ToPortId, value))
                    {
                        this.Entity.ToPortId = value;
                        this.AddConditionalIsDirty();
                        OnToPortIdChanged();
                    }
                    this.RaisePropertyChanged(() => ToPortId);
                }
            }
        }
        /// <summary>
        /// Nullable. Null is treated as false for the to-port services dialog's alert tab.
        /// </summary>
        public bool? HasToPortAlert
        {
            get { return this.Entity == null ? default(bool?) : this.Entity.HasToPortAlert; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnHasToPortAlertChanging(ref value);
                    if (!object.Equals(this.Entity.HasToPortAlert, value))
                    {
                        this.Entity.HasToPortAlert = value;
                        this.AddConditionalIsDirty();
                        OnHasToPortAlertChanged();
                    }
                    this.RaisePropertyChanged(() => HasToPortAlert);
                }
            }
        }
        public string NextPortId
        {
            // Stands in for ToPortId in the to-port dialog when ToPortId is blank, and it is sent
            // as it is, null included.
            get { return this.Entity?.NextPortId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortIdChanging(ref value);
                    if (!object.Equals(this.Entity.NextPortId, value))
                    {
                        this.Entity.NextPortId = value;
                        this.AddConditionalIsDirty();
                        OnNextPortIdChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortId);
                }
            }
        }
        public bool? HasNextPortAlert
        {
            get { return this.Entity == null ? default(bool?) : this.Entity.HasNextPortAlert; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnHasNextPortAlertChanging(ref value);
                    if (!object.Equals(this.Entity.HasNextPortAlert, value))
                    {
                        this.Entity.HasNextPortAlert = value;
                        this.AddConditionalIsDirty();
                        OnHasNextPortAlertChanged();
                    }
                    this.RaisePropertyChanged(() => HasNextPortAlert);
                }
            }
        }
        public decimal? FromPortLatDegree
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.FromPortLatDegree; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromPortLatDegreeChanging(ref value);
                    if (!object.Equals(this.Entity.FromPortLatDegree, value))
                    {
                        this.Entity.FromPortLatDegree = value;
                        this.AddConditionalIsDirty();
                        OnFromPortLatDegreeChanged();
                    }
                    this.RaisePropertyChanged(() => FromPortLatDegree);
                }
            }
        }
        public decimal? FromPortLatMinute
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.FromPortLatMinute; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromPortLatMinuteChanging(ref value);
                    if (!object.Equals(this.Entity.FromPortLatMinute, value))
                    {
                        this.Entity.FromPortLatMinute = value;
                        this.AddConditionalIsDirty();
                        OnFromPortLatMinuteChanged();
                    }
                    this.RaisePropertyChanged(() => FromPortLatMinute);
                }
            }
        }
        public string FromPortLatIndicator
        {
            get { return this.Entity?.FromPortLatIndicator; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromPortLatIndicatorChanging(ref value);
                    if (!object.Equals(this.Entity.FromPortLatIndicator, value))
                    {
                        this.Entity.FromPortLatIndicator = value;
                        this.AddConditionalIsDirty();
                        OnFromPortLatIndicatorChanged();
                    }
                    this.RaisePropertyChanged(() => FromPortLatIndicator);
                }
            }
        }
        public decimal? FromPortLongDegree
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.FromPortLongDegree; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromPortLongDegreeChanging(ref value);
                    if (!object.Equals(this.Entity.FromPortLongDegree, value))
                    {
                        this.Entity.FromPortLongDegree = value;
                        this.AddConditionalIsDirty();
                        OnFromPortLongDegreeChanged();
                    }
                    this.RaisePropertyChanged(() => FromPortLongDegree);
                }
            }
        }
        public decimal? FromPortLongMinute
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.FromPortLongMinute; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromPortLongMinuteChanging(ref value);
                    if (!object.Equals(this.Entity.FromPortLongMinute, value))
                    {
                        this.Entity.FromPortLongMinute = value;
                        this.AddConditionalIsDirty();
                        OnFromPortLongMinuteChanged();
                    }
                    this.RaisePropertyChanged(() => FromPortLongMinute);
                }
            }
        }
        public string FromPortLongIndicator
        {
            get { return this.Entity?.FromPortLongIndicator; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromPortLongIndicatorChanging(ref value);
                    if (!object.Equals(this.Entity.FromPortLongIndicator, value))
                    {
                        this.Entity.FromPortLongIndicator = value;
                        this.AddConditionalIsDirty();
                        OnFromPortLongIndicatorChanged();
                    }
                    this.RaisePropertyChanged(() => FromPortLongIndicator);
                }
            }
        }
        public decimal? ToPortLatDegree
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.ToPortLatDegree; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToPortLatDegreeChanging(ref value);
                    if (!object.Equals(this.Entity.ToPortLatDegree, value))
                    {
                        this.Entity.ToPortLatDegree = value;
                        this.AddConditionalIsDirty();
                        OnToPortLatDegreeChanged();
                    }
                    this.RaisePropertyChanged(() => ToPortLatDegree);
                }
            }
        }
        public decimal? ToPortLatMinute
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.ToPortLatMinute; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToPortLatMinuteChanging(ref value);
                    if (!object.Equals(this.Entity.ToPortLatMinute, value))
                    {
                        this.Entity.ToPortLatMinute = value;
                        this.AddConditionalIsDirty();
                        OnToPortLatMinuteChanged();
                    }
                    this.RaisePropertyChanged(() => ToPortLatMinute);
                }
            }
        }
        public string ToPortLatIndicator
        {
            get { return this.Entity?.ToPortLatIndicator; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToPortLatIndicatorChanging(ref value);
                    if (!object.Equals(this.Entity.ToPortLatIndicator, value))
                    {
                        this.Entity.ToPortLatIndicator = value;
                        this.AddConditionalIsDirty();
                        OnToPortLatIndicatorChanged();
                    }
                    this.RaisePropertyChanged(() => ToPortLatIndicator);
                }
            }
        }
        public decimal? ToPortLongDegree
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.ToPortLongDegree; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToPortLongDegreeChanging(ref value);
                    if (!object.Equals(this.Entity.ToPortLongDegree, value))
                    {
                        this.Entity.ToPortLongDegree = value;
                        this.AddConditionalIsDirty();
                        OnToPortLongDegreeChanged();
                    }
                    this.RaisePropertyChanged(() => ToPortLongDegree);
                }
            }
        }
        public decimal? ToPortLongMinute
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.ToPortLongMinute; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToPortLongMinuteChanging(ref value);
                    if (!object.Equals(this.Entity.ToPortLongMinute, value))
                    {
                        this.Entity.ToPortLongMinute = value;
                        this.AddConditionalIsDirty();
                        OnToPortLongMinuteChanged();
                    }
                    this.RaisePropertyChanged(() => ToPortLongMinute);
                }
            }
        }
        public string ToPortLongIndicator
        {
            get { return this.Entity?.ToPortLongIndicator; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToPortLongIndicatorChanging(ref value);
                    if (!object.Equals(this.Entity.ToPortLongIndicator, value))
                    {
                        this.Entity.ToPortLongIndicator = value;
                        this.AddConditionalIsDirty();
                        OnToPortLongIndicatorChanged();
                    }
                    this.RaisePropertyChanged(() => ToPortLongIndicator);
                }
            }
        }
        public decimal? NextPortLatDegree
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.NextPortLatDegree; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortLatDegreeChanging(ref value);
                    if (!object.Equals(this.Entity.NextPortLatDegree, value))
                    {
                        this.Entity.NextPortLatDegree = value;
                        this.AddConditionalIsDirty();
                        OnNextPortLatDegreeChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortLatDegree);
                }
            }
        }
        public decimal? NextPortLatMinute
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.NextPortLatMinute; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortLatMinuteChanging(ref value);
                    if (!object.Equals(this.Entity.NextPortLatMinute, value))
                    {
                        this.Entity.NextPortLatMinute = value;
                        this.AddConditionalIsDirty();
                        OnNextPortLatMinuteChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortLatMinute);
                }
            }
        }
        public string NextPortLatIndicator
        {
            get { return this.Entity?.NextPortLatIndicator; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortLatIndicatorChanging(ref value);
                    if (!object.Equals(this.Entity.NextPortLatIndicator, value))
                    {
                        this.Entity.NextPortLatIndicator = value;
                        this.AddConditionalIsDirty();
                        OnNextPortLatIndicatorChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortLatIndicator);
                }
            }
        }
        public decimal? NextPortLongDegree
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.NextPortLongDegree; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortLongDegreeChanging(ref value);
                    if (!object.Equals(this.Entity.NextPortLongDegree, value))
                    {
                        this.Entity.NextPortLongDegree = value;
                        this.AddConditionalIsDirty();
                        OnNextPortLongDegreeChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortLongDegree);
                }
            }
        }
        public decimal? NextPortLongMinute
        {
            get { return this.Entity == null ? default(decimal?) : this.Entity.NextPortLongMinute; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortLongMinuteChanging(ref value);
                    if (!object.Equals(this.Entity.NextPortLongMinute, value))
                    {
                        this.Entity.NextPortLongMinute = value;
                        this.AddConditionalIsDirty();
                        OnNextPortLongMinuteChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortLongMinute);
                }
            }
        }
        public string NextPortLongIndicator
        {
            get { return this.Entity?.NextPortLongIndicator; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortLongIndicatorChanging(ref value);
                    if (!object.Equals(this.Entity.NextPortLongIndicator, value))
                    {
                        this.Entity.NextPortLongIndicator = value;
                        this.AddConditionalIsDirty();
                        OnNextPortLongIndicatorChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortLongIndicator);
                }
            }
        }
        public string VoyId
        {
            // Sent only by the voyage speed-order dialog, under the key "VoyId".
            get { return this.Entity?.VoyId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnVoyIdChanging(ref value);
                    if (!object.Equals(this.Entity.VoyId, value))
                    {
                        this.Entity.VoyId = value;
                        this.AddConditionalIsDirty();
                        OnVoyIdChanged();
                    }
                    this.RaisePropertyChanged(() => VoyId);
                }
            }
        }
        public string CharterId
        {
            // Sent only by the daily speed-order dialog, and it may be null.
            get { return this.Entity?.CharterId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterIdChanging(ref value);
                    if (!object.Equals(this.Entity.CharterId, value))
                    {
                        this.Entity.CharterId = value;
                        this.AddConditionalIsDirty();
                        OnCharterIdChanged();
                    }
                    this.RaisePropertyChanged(() => CharterId);
                }
            }
        }
        /// <summary>
        /// Controls the daily speed-order entry point. Non-nullable, false without an entity.
        /// </summary>
        public bool HasDailyOrder
        {
            // The daily speed-order command does not test this flag itself. It opens the dialog
            // whenever it runs.
            get { return this.Entity == null ? false : this.Entity.HasDailyOrder; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnHasDailyOrderChanging(ref value);
                    if (!object.Equals(this.Entity.HasDailyOrder, value))
                    {
                        this.Entity.HasDailyOrder = value;
                        this.AddConditionalIsDirty();
                        OnHasDailyOrderChanged();
                    }
                    this.RaisePropertyChanged(() => HasDailyOrder);
                }
            }
        }
        /// <summary>
        /// Copied into every fuel row when the fuel lists are built. Changing it later does not
        /// update rows that already exist.
        /// </summary>
        public bool HasVoyageOrder
        {
            get { return this.Entity == null ? false : this.Entity.HasVoyageOrder; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnHasVoyageOrderChanging(ref value);
                    if (!object.Equals(this.Entity.HasVoyageOrder, value))
                    {
                        this.Entity.HasVoyageOrder = value;
                        this.AddConditionalIsDirty();
                        OnHasVoyageOrderChanged();
                    }
                    this.RaisePropertyChanged(() => HasVoyageOrder);
                }
            }
        }
        public bool CIIWithCorrection
        {
            // ViewCIIWithCorrections does not read this flag. It checks only VES_ID and POS_ID.
            get { return this.Entity == null ? false : this.Entity.CIIWithCorrection; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCIIWithCorrectionChanging(ref value);
                    if (!object.Equals(this.Entity.CIIWithCorrection, value))
                    {
                        this.Entity.CIIWithCorrection = value;
                        this.AddConditionalIsDirty();
                        OnCIIWithCorrectionChanged();
                    }
                    this.RaisePropertyChanged(() => CIIWithCorrection);
                }
            }
        }
        public int AwtVesselConfirmationCount
        {
            // Non-nullable, so a missing entity and a count of zero both read as 0.
            get { return this.Entity == null ? 0 : this.Entity.AwtVesselConfirmationCount; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnAwtVesselConfirmationCountChanging(ref value);
                    if (!object.Equals(this.Entity.AwtVesselConfirmationCount, value))
                    {
                        this.Entity.AwtVesselConfirmationCount = value;
                        this.AddConditionalIsDirty();
                        OnAwtVesselConfirmationCountChanged();
                    }
                    this.RaisePropertyChanged(() => AwtVesselConfirmationCount);
                }
            }
        }
        public string PortCallSourceName
        {
            get { return this.Entity?.PortCallSourceName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPortCallSourceNameChanging(ref value);
                    if (!object.Equals(this.Entity.PortCallSourceName, value))
                    {
                        this.Entity.PortCallSourceName = value;
                        this.AddConditionalIsDirty();
                        OnPortCallSourceNameChanged();
                    }
                    this.RaisePropertyChanged(() => PortCallSourceName);
                }
            }
        }
        public string NextPortCallSourceName
        {
            get { return this.Entity?.NextPortCallSourceName; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortCallSourceNameChanging(ref value);
                    if (!object.Equals(this.Entity.NextPortCallSourceName, value))
                    {
                        this.Entity.NextPortCallSourceName = value;
                        this.AddConditionalIsDirty();
                        OnNextPortCallSourceNameChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortCallSourceName);
                }
            }
        }
        /// <summary>
        /// A blank value hides the from-port alert KPI and its indicator. Non-blank values that
        /// match no priority leave the KPI unset.
        /// </summary>
        public string FromPortPriorityId
        {
            // Compared as an exact string against the key of each AlertPriority member. A key that
            // differs only in case or whitespace matches none of them and leaves the from-port KPI
            // unset.
            get { return this.Entity?.FromPortPriorityId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromPortPriorityIdChanging(ref value);
                    if (!object.Equals(this.Entity.FromPortPriorityId, value))
                    {
                        this.Entity.FromPortPriorityId = value;
                        this.AddConditionalIsDirty();
                        OnFromPortPriorityIdChanged();
                    }
                    this.RaisePropertyChanged(() => FromPortPriorityId);
                }
            }
        }
        /// <summary>
        /// Checked together with NextPortPriorityId. Either one being non-blank makes the to-port
        /// alert visible.
        /// </summary>
        public string ToPortPriorityId
        {
            // When both this and NextPortPriorityId hold known keys, SetAlertPriorityStatus shows
            // the lower of the two levels, not the one for the destination port.
            get { return this.Entity?.ToPortPriorityId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToPortPriorityIdChanging(ref value);
                    if (!object.Equals(this.Entity.ToPortPriorityId, value))
                    {
                        this.Entity.ToPortPriorityId = value;
                        this.AddConditionalIsDirty();
                        OnToPortPriorityIdChanged();
                    }
                    this.RaisePropertyChanged(() => ToPortPriorityId);
                }
            }
        }
        /// <summary>
        /// Used for the to-port indicator on non-sea-passage activities, and combined with
        /// ToPortPriorityId for the KPI.
        /// </summary>
        public string NextPortPriorityId
        {
            get { return this.Entity?.NextPortPriorityId; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnNextPortPriorityIdChanging(ref value);
                    if (!object.Equals(this.Entity.NextPortPriorityId, value))
                    {
                        this.Entity.NextPortPriorityId = value;
                        this.AddConditionalIsDirty();
                        OnNextPortPriorityIdChanged();
                    }
                    this.RaisePropertyChanged(() => NextPortPriorityId);
                }
            }
        }
        #endregion
        #region Commands

        private RelayCommand _showAgentInformationCommand;
        public RelayCommand ShowAgentInformationCommand
        {
            // Commands are created lazily and nulled in Cleanup. A getter called after Cleanup
            // builds a fresh command.
            get { return _showAgentInformationCommand ?? (_showAgentInformationCommand = new RelayCommand(this.ShowAgentInformation)); }
        }

        /// <summary>
        /// RelayCommand built from an Action alone has no CanExecute condition, so this stays
        /// enabled. The dialog opens even when FromPortId is blank, because nothing on the path
        /// checks it.
        /// </summary>
        private RelayCommand _openFromPortServicesCommand;
        public RelayCommand OpenFromPortServicesCommand
        {
            get { return _openFromPortServicesCommand ?? (_openFromPortServicesCommand = new RelayCommand(this.OpenFromPortServices)); }
        }

        /// <summary>
        /// Sends ToPortId, or NextPortId when ToPortId is blank. Like the other commands, it is
        /// always executable.
        /// </summary>
        private RelayCommand _openToPortServicesCommand;
        public RelayCommand OpenToPortServicesCommand
        {
            get { return _openToPortServicesCommand ?? (_openToPortServicesCommand = new RelayCommand(this.OpenToPortServices)); }
        }

        /// <summary>
        /// Always executable, since HasDailyOrder is not consulted by the command or by the method
        /// it runs.
        /// </summary>
        private RelayCommand _viewDailySpeedOrdersCommand;
        public RelayCommand ViewDailySpeedOrdersCommand
        {
            get { return _viewDailySpeedOrdersCommand ?? (_viewDailySpeedOrdersCommand = new RelayCommand(this.ViewDailySpeedOrders)); }
        }

        /// <summary>
        /// Always executable. VoyId and POS_ID may be null and are passed as they are.
        /// </summary>
        private RelayCommand _viewVoyageSpeedOrdersCommand;
        public RelayCommand ViewVoyageSpeedOrdersCommand
        {
            get { return _viewVoyageSpeedOrdersCommand ?? (_viewVoyageSpeedOrdersCommand = new RelayCommand(this.ViewVoyageSpeedOrders)); }
        }

        /// <summary>
        /// Always executable, but running it does nothing unless VES_ID and POS_ID are both set.
        /// Cleanup nulls this field under its own spelling.
        /// </summary>
        private RelayCommand _CIIWithCorrectionsCommand;
        public RelayCommand CIIWithCorrectionsCommand
        {
            get { return _CIIWithCorrectionsCommand ?? (_CIIWithCorrectionsCommand = new RelayCommand(this.ViewCIIWithCorrections)); }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// The view model starts from a new empty VoyageReporting. OnCreated runs before
        /// OnInitialised, so any state OnCreated sets is visible to the initialisation.
        /// </summary>
        public VoyageReportingViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VoyageReporting(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            // If the fresh record leaves its ids blank, initialisation makes no sea passage and
            // leaves BadWeatherDetails null. It builds the two fresh-water rows and one waste row
            // and pads the fuel list to four default rows. Neither the attribute lookup nor the
            // priority KPIs run. _vesselId is null on this path, so the agent fetch stays blocked
            // until VesselId is set.
            this.OnInitialised();
        }

        /// <summary>
        /// Chains to the main constructor with dirty marking started, so a caller needs only the
        /// context.
        /// </summary>
        public VoyageReportingViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a loaded voyage report of the given vessel; the vessel id is what the agent
        /// lookup sends.
        /// </summary>
        public VoyageReportingViewModel(VoyageReporting entity, INavigationContext context, string vesselId)
            : base(entity, context, false, true, true)
        {
            // Stored before OnInitialised, although initialisation reads Entity.VES_ID rather than
            // this value for the attribute lookup. The two ids are never compared with each other.
            _vesselId = vesselId;
            this.OnCreated();
            this.OnInitialised();
        }
        #endregion
        #region Protected(initialise and handle property changed)
        /// <summary>
        /// Runs once per constructor call, after OnCreated. The steps depend on each other only
        /// through the entity and the flags set earlier in the method. The sea-passage flag must
        /// exist before the weather rows, the distance swap and the sea-passage caption, and the
        /// parsed EOSP status feeds two captions. The fuel lists and the KPIs are built
        /// synchronously. Only the alert indicators wait on the asynchronous lookup.
        /// </summary>
        private void OnInitialised()
        {
            //set Vessel profile type icon
            VesselProfileTypeIcon = string.IsNullOrWhiteSpace(VesselProfileType) ?
                                    EnumsHelper.GetDescription(Data.Enumerations.VesselProfileType.Tanker) :
                                    EnumsHelper.GetDescription((VesselProfileType)Enum.Parse(typeof(VesselProfileType), EnumsHelper.GetEnumItemFromKeyValue(typeof(VesselProfileType), VesselProfileType)));

            // A sea passage is recognised only when an activity id is present and PLA_ID equals
            // "SP". This flag is worked out once here and is not recomputed if POS_ID or PLA_ID
            // change later, so anything that depends on it is fixed at initialisation.
            _isSeaPassageActivity = !string.IsNullOrWhiteSpace(POS_ID) && PLA_ID == "SP";
            // IsSeaPassageActivity has no setter that could raise this itself, so the notification
            // is raised right after the field is written.
            RaisePropertyChanged(() => IsSeaPassageActivity);
            // Example: POS_ID set and PLA_ID "SP" take this branch. POS_ID set with any other
            // PLA_ID takes the port branch below. A blank POS_ID takes neither branch, whatever
            // PLA_ID holds.
            if (_isSeaPassageActivity)
            {
                // Keeps only the weather rows flagged as a break in passage or a bad-weather
                // alert. When the entity has no weather rows, the list is null rather than empty,
                // so bindings and Cleanup must allow for null.
                this.BadWeatherDetails = (this.Entity != null && this.Entity.WeatherDetail != null && this.Entity.WeatherDetail.Any()) ?
                                    this.Entity.WeatherDetail.Where(obj => obj.IsBreakInPassage || obj.BadWeatherAlert).Select(obj => new VoyageActivityBadWeatherDetailViewModel(obj, this.NavigationContext)).ToList() : null;
                // Repeats the entity check used for BadWeatherDetails, so the direct field write
                // below never runs against a missing entity.
                if (this.Entity != null)
                {
                    // Writes straight to the entity field, so this skips the Changing and Changed
                    // hooks, the dirty marking and the property-changed event that the
                    // TotalDistance setter would raise. Once the EOSP date is actual, the distance
                    // shown becomes the distance travelled. While it is still estimated, the
                    // planned total is kept.
                    this.Entity.TotalDistance = EospStatus == EnumsHelper.GetKeyValue(PositionListDateStatus.Actual) ? this.DistanceTravelled : this.Entity.TotalDistance;
                }
            }
            else if (!string.IsNullOrWhiteSpace(POS_ID))
            {
                // For port activities there are no weather rows, so up to two synthetic rows are
                // built from the IsDelay and IsPortBadWeather flags. Both flags are nullable and
                // only an explicit true adds a row. With neither set, the list is empty but not
                // null.
                var badWeatherDetails = new List<VoyageActivityBadWeatherDetailViewModel>();
                // Compared with == true so that a null flag counts as not set. Example: IsDelay
                // and IsPortBadWeather both true give two rows. The delay row comes first with
                // DistanceLog 0, and the bad-weather row follows with DistanceLog 5.
                if (IsDelay == true)
                {
                    // The delay row always comes first. Both distances are zero, and
                    // IsBreakInPassage carries the flag. The cast is safe because this branch runs
                    // only when IsDelay is true.
                    badWeatherDetails.Add(new VoyageActivityBadWeatherDetailViewModel(new VoyageActivityBadWeatherDetail { DistanceOnPassage = decimal.Zero, DistanceLog = decimal.Zero, IsBreakInPassage = (bool)IsDelay }, this.NavigationContext, false)
                    { PosId = POS_ID, PlaId = PLA_ID });
                }

                // Example: IsPortBadWeather true with IsDelay null or false gives a single row,
                // with DistanceLog 0 and BadWeatherAlert true.
                if (IsPortBadWeather == true)
                {
                    // DistanceLog is 5 only when a delay row was added just before this one, and 0
                    // otherwise. The value changes with IsDelay, so keep it tied to that flag if
                    // the row order is changed.
                    badWeatherDetails.Add(new VoyageActivityBadWeatherDetailViewModel(new VoyageActivityBadWeatherDetail { DistanceOnPassage = decimal.Zero, DistanceLog = IsDelay == true ? 5 : 0, BadWeatherAlert = (bool)IsPortBadWeather }, this.NavigationContext, false)
                    { PosId = POS_ID, PlaId = PLA_ID });
                }
                // Assigned once, after both rows are decided, so bindings receive a single
                // notification carrying the finished list.
                this.BadWeatherDetails = badWeatherDetails;
            }
            // Fresh water always shows exactly two rows, domestic then technical, each pairing a
            // remaining quantity with its capacity. Null values are passed through as they are.
            this.FreshWaterList = new List<RobDetailViewModel>() { new RobDetailViewModel("Dom.", this.DomesticFWRob, this.FWDomesticCapacity),
                                                                        new RobDetailViewModel("Tech.", this.TechnicalFWRob, this.FWTechnicalCapacity)};
            // Waste shows only the sludge row, although bilge, slops and sewage values are also
            // exposed on this view model.
            this.WasteList = new List<RobDetailViewModel>() { new RobDetailViewModel("Sludge", this.SludgeRob, this.SludgeCapacity) };

            // Security levels stored as "Level-1" to "Level-3" are cut down to the bare digit. Any
            // other value, including null or one that is already a digit, is left unchanged. The
            // assignment goes through the property setter, so the Changing and Changed hooks and
            // conditional dirty marking run as they would for a user edit.
            switch (this.SecurityLevel)
            {
                // Matching is exact and case-sensitive. "Level-1" becomes "1", while "level-1",
                // "Level-1 " or "Level-4" pass through unchanged.
                case "Level-1":
                    this.SecurityLevel = "1"; break;
                case "Level-2":
                    this.SecurityLevel = "2"; break;
                case "Level-3":
                    this.SecurityLevel = "3"; break;
            }

            // The EOSP status is parsed once and reused below for the sea-passage header. An empty
            // or whitespace status gives null, and GetDateHeader treats null the same as
            // estimated.
            var eospStatus = GetPositionListDateStatus(this.EospStatus);
            // Example: the stored key for Actual gives "E.O.S.P.", and a blank status parses to
            // null and gives "ETA".
            EospDateHeader = GetDateHeader(eospStatus, PortEventType.EOSP);
            // The other three statuses are parsed separately here, and unlike the EOSP status
            // their parsed values are not kept for later steps.
            FaopDateHeader = GetDateHeader(GetPositionListDateStatus(this.FaopStatus), PortEventType.FAOP);
            BerthDateHeader = GetDateHeader(GetPositionListDateStatus(this.BerthStatus), PortEventType.Berth);
            UnBerthDateHeader = GetDateHeader(GetPositionListDateStatus(this.UnBerthStatus), PortEventType.UnBerth);

            // The sea-passage header is set only for sea passages. For port activities it stays at
            // whatever it held before, which is null on a freshly built view model.
            if (_isSeaPassageActivity && eospStatus.HasValue && eospStatus.Value == PositionListDateStatus.Actual)
            {
                // ToString gives the member name, so this caption is "EOSP" without dots, unlike
                // the "E.O.S.P." that GetDateHeader returns for the same actual status.
                EospSeapassageHeader = PortEventType.EOSP.ToString();
            }
            else if(_isSeaPassageActivity && (!eospStatus.HasValue || eospStatus.Value == PositionListDateStatus.Estimated))
            {
                // Covers both an estimated and a blank EOSP status on a sea passage, so the
                // sea-passage header and the EOSP date header agree on "ETA".
                EospSeapassageHeader = "ETA";
            }

            // The fuel lists must be built after PLA_ID and HasVoyageOrder are available, because
            // each padded fuel row copies them.
            InitialiseFuelDetailList();

            // The attribute lookup runs only when the entity carries a vessel id. It is started
            // without being awaited, so the alert indicators are filled in later, when the async
            // chain finishes.
            if(this.Entity != null && !string.IsNullOrWhiteSpace(this.Entity.VES_ID))
            {
                // Any request still running under the current token is released before a new token
                // is taken. SetAgentInformationAsync uses the same release and create pair.
                ReleaseCurrentCancelationToken();
                // Both the vessel-specific request and the global fallback later receive this
                // single token.
                var sameToken = CreateCurrentCancelationToken();
                // The lookup raises the busy counter before its first await, so the counter is
                // already up when control returns here and the constructor carries on.
                _ = this.GetVesselSpecificAttributesAsync(this.Entity.VES_ID, sameToken);
            }

            // The alert KPIs and tooltips are set only when at least one priority id is present.
            // Otherwise they keep their default values.
            if(!string.IsNullOrWhiteSpace(this.FromPortPriorityId) || !string.IsNullOrWhiteSpace(this.ToPortPriorityId) || !string.IsNullOrWhiteSpace(this.NextPortPriorityId))
            {
                // This runs synchronously, so the KPIs and tooltips are ready as soon as the
                // constructor returns. The indicators that depend on the asynchronous lookup may
                // still be false at that point.
                this.SetAlertPriorityStatus();
            }
        }

        /// <summary>
        /// Builds the full fuel row list plus two trimmed views of it. The full list always ends up
        /// with at least four rows. Rows from the entity come first, in their stored order,
        /// numbered 1..n. Padding rows follow, taken in enum declaration order, for fuel types not
        /// yet present. For example, with 2 stored rows (sort 1 and 2), the first two missing fuel
        /// types are added as sort 3 and 4.
        /// </summary>
        public void InitialiseFuelDetailList()
        {
            // This is the minimum number of rows. Padding stops as soon as the list reaches this
            // count. If the entity already supplies four or more rows, nothing is added.
            var fuelCount = 4;
            // A single running counter is shared by stored and padded rows, so SortOrder is unique
            // and contiguous across the whole list.
            int sortIndex = 0;

            //Initialise fuel details
            if (this.Entity != null && this.Entity.FuelConsumptionDetails != null)
            {
                // Each stored row is wrapped with the current HasVoyageOrder flag and the next
                // sort number. The pre-increment makes numbering start at 1.
                FuelConsumptionDetails = new List<VoyageFuelConsumptionDetailsViewModel>(this.Entity.FuelConsumptionDetails.Select(x => new VoyageFuelConsumptionDetailsViewModel(x, NavigationContext, false) { HasVoyageOrders = HasVoyageOrder, SortOrder = ++sortIndex }));
            }
            else
            {
                // When the entity has no fuel details, an empty list is used so the padding step
                // can still add every default row.
                FuelConsumptionDetails = new List<VoyageFuelConsumptionDetailsViewModel>();
            }

            // Example: one stored row of the second fuel type gives padding of the first, third
            // and fourth fuel types, with SortOrder 2, 3 and 4. Stored rows are kept as they are,
            // so two stored rows of one fuel type both stay, and only padding avoids duplicates.
            // The method is public. Each call rebuilds all three lists from the entity, restarts
            // numbering at 1 and replaces the row instances.
            if (FuelConsumptionDetails.Count < fuelCount)
            {
                //Set up Default list of VoyageFuelConsumptionDetails
                var index = FuelConsumptionDetails.Count;
                // The enum is walked in the order Enum.GetValues returns, which is ascending by
                // underlying value. That order decides which fuel types fill the gaps.
                foreach (var fuelType in GetEnumKeyDescription<FuelType>())
                {
                    // Types already present, whether stored or added earlier in this loop, are
                    // skipped, so no fuel type appears twice.
                    if (!FuelConsumptionDetails.Select(x => x.FuelTypeId).Contains(fuelType.Identifier))
                    {
                        // Padded rows have zero consumption, expected consumption and capacity.
                        // This places them last in the descending sorts below, unless stored rows
                        // also have zero.
                        FuelConsumptionDetails.Add(new VoyageFuelConsumptionDetailsViewModel(NavigationContext, false)
                        {
                            FuelTypeId = fuelType.Identifier,
                            FuelTypeName = fuelType.Description,
                            PlaId = PLA_ID,
                            Consumption = decimal.Zero,
                            ExpectedConsumption = decimal.Zero,
                            FuelCapacity = decimal.Zero,
                            HasVoyageOrders = HasVoyageOrder,
                            SortOrder = ++sortIndex
                        });
                        // index starts at the stored row count and grows only with added rows, so
                        // it always equals FuelConsumptionDetails.Count inside the loop.
                        index++;
                    }
                    // This check runs after every enum value, including skipped ones, so the loop
                    // ends as soon as four rows exist.
                    if (index >= fuelCount) break;
                }
            }

            // After padding the list is never empty, so in practice this check only guards the
            // shape of the code.
            if (FuelConsumptionDetails != null && FuelConsumptionDetails.Any())
            {
                // KPIs are set on every row before the trimmed views are taken, so the views share
                // the same row instances with their KPIs in place.
                FuelConsumptionDetails.ForEach(x => x.SetSortOrderKPI());
                // The ROB view leaves out the cargo fuel type and keeps the three highest
                // consumers. OrderByDescending is a stable sort, so ties, such as several zero
                // rows, keep their SortOrder sequence.
                FuelROBList = FuelConsumptionDetails.Where(x => x.FuelTypeId != EnumsHelper.GetKeyValue(FuelType.Cargo)).OrderByDescending(x => x.Consumption).Take(3).ToList();
                // The consumption view keeps the two highest consumers and, unlike the ROB view,
                // may include cargo.
                FuelConsumptionList = FuelConsumptionDetails.OrderByDescending(x => x.Consumption).Take(2).ToList();
            }
        }

        /// <summary>
        /// Turns every member of an enum into a lookup that pairs its stored key with its display
        /// description, in declaration-value order.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> GetEnumKeyDescription<T>() where T : struct, IConvertible
        {
            // A new list is built on each call, so the caller may change the result without
            // affecting later calls.
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> results = new List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>();

            // The constraint lets any struct that implements IConvertible compile. At run time
            // Enum.GetValues throws ArgumentException when T is not an enum.
            foreach (T enumValue in Enum.GetValues(typeof(T)))
            {
                // Identifier holds the stored key and Description the display text. Padded fuel
                // rows copy both, and the padding check compares FuelTypeId with Identifier.
                results.Add(new EvraTo.DataServices.Shared.Contracts.Common.Lookup { Identifier = EnumsHelper.GetKeyValue(enumValue), Description = EnumsHelper.GetDescription(enumValue) });
            }

            return results;
        }
        private void OpenToPortServices()
        {
            // Both port commands use the same dialog navigation and differ only in the parameter
            // dictionary they build.
            this.VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(this.NavigationContext, GetToPortServicesDialog());
        }
        private void OpenFromPortServices()
        {
            this.VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(this.NavigationContext, GetFromPortServicesDialog());
        }

        /// <summary>
        /// Builds the parameters for the from-port services dialog, always in view mode. The alert
        /// tab appears only when HasFromPortAlert is explicitly true. Null counts as false.
        /// </summary>
        private Dictionary<String, Object> GetFromPortServicesDialog()
        {
            // ParentId carries the ID supplied by the base wrapper. PortId is sent without a blank
            // check, unlike the to-port variant, which can fall back to another id.
            return new Dictionary<String, Object>() {
                    { "ParentId", this.ID },
                    { "PortId", FromPortId },
                    { "VesselId", VES_ID },
                    { "HasAlertTab", this.HasFromPortAlert.HasValue && this.HasFromPortAlert.Value },
                    { "IsInViewMode", true }
                };
        }

        /// <summary>
        /// When no destination port id is set, the next port id is used instead. This lets the
        /// to-port button work for activities that only know the next port.
        /// </summary>
        private Dictionary<String, Object> GetToPortServicesDialog()
        {
            // Example: ToPortId blank and NextPortId set sends NextPortId. If both are blank,
            // NextPortId's value, possibly null, is sent and the dialog still opens.
            return new Dictionary<String, Object>() {
                    { "ParentId", this.ID },
                    { "PortId", (string.IsNullOrWhiteSpace(ToPortId) ? NextPortId : ToPortId) },
                    { "VesselId", VES_ID },
                    { "HasAlertTab", this.HasToPortAlert.HasValue && this.HasToPortAlert.Value },
                    { "IsInViewMode", true }
                };
        }
        /// <summary>
        /// Agents are fetched at most once per view model. After a fetch that produced any agent
        /// tasks, Agents is non-null, even if the list is empty, and later calls do nothing. If the
        /// fetch produced no tasks, Agents stays null and a later call tries again. The call also
        /// needs both an activity id and a vessel id.
        /// </summary>
        private void ShowAgentInformation()
        {
            // _vesselId must already be filled. This method never sets it.
            if (Agents == null && !string.IsNullOrWhiteSpace(POS_ID) && !string.IsNullOrWhiteSpace(_vesselId))
            {
                // The fetch is not awaited, so Agents is still null while it runs. Running the
                // command again in that time starts a second fetch, which takes over the token.
                _ = SetAgentInformationAsync();
            }
        }

        /// <summary>
        /// Loads the position-list record for this activity, then fetches up to three agents'
        /// company details at the same time.
        /// </summary>
        private async Task SetAgentInformationAsync()
        {
            // Releases the current token and takes a new one, so an earlier agent or attribute
            // request sharing the same pair is superseded.
            ReleaseCurrentCancelationToken();
            // The same token goes to the position-list call and to every agent call, so all
            // requests of one fetch share it.
            var token = CreateCurrentCancelationToken();

            // Stays null if the call is cancelled or returns nothing. Every agent step below
            // checks for that and then requests nothing.
            PoslistDetails poslist = null;
            // Sends _vesselId, not VES_ID, together with POS_ID as the activity id.
            PoslistRequest request = new PoslistRequest() { ActivityId = POS_ID, VesselId = _vesselId };
            // The busy counter is raised and lowered around each await separately, so the
            // indicator may briefly drop between the two stages.
            AddIsBusy();
            // A cancelled position-list call is ignored, and the method continues with poslist
            // still null.
            try
            {
                // Only OperationCanceledException is caught. Any other exception ends the method
                // before any agent call is made and before Agents is touched.
                poslist = await this.VMService.DataService.SSMarineVoyageReportingAPI.GetPosListByVesselAndPosId(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Example: PosAgent1 and PosAgent3V set and PosAgent2 null give two tasks, and Agents
            // lists agent 1 and then agent 3V.
            List<Task<CompanyEntityDetails>> agents = new List<Task<CompanyEntityDetails>>();
            // The three agent slots are optional and independent. Only non-null ids are requested,
            // and the order of Agents follows slot order 1, 2, 3V.
            if (poslist != null && poslist.PosAgent1 != null)
            {
                agents.Add(this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(poslist.PosAgent1, token));
            }
            if (poslist != null && poslist.PosAgent2 != null)
            {
                agents.Add(this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(poslist.PosAgent2, token));
            }
            if (poslist != null && poslist.PosAgent3V != null)
            {
                agents.Add(this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(poslist.PosAgent3V, token));
            }

            // When no agent id is set, Agents is never assigned and stays null, so the next
            // command run loads the position list again.
            if (agents != null && agents.Any())
            {
                // The busy counter is raised a second time only when there are agent calls to wait
                // for.
                AddIsBusy();
                try
                {
                    // The agent calls run at the same time. A cancellation is swallowed here, and
                    // the Agents step below then runs on whatever completed.
                    await Task.WhenAll(agents.ToArray());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // Agent calls that came back null are dropped, so Agents can have fewer entries
                // than there are agent ids.
                if (agents != null && agents.Any())
                {
                    // Only non-null results are kept, in slot order.
                    this.Agents = agents.Where(task => task.Result != null).Select(task => task.Result).ToList();
                }
            }
        }

        /// <summary>
        /// Turns a stored status key into PositionListDateStatus. An empty or whitespace key gives
        /// null rather than a default member.
        /// </summary>
        private PositionListDateStatus? GetPositionListDateStatus(string status)
        {
            // Example: the stored key for Estimated gives PositionListDateStatus.Estimated. The
            // key goes through EnumsHelper first, and only the result is handed to Enum.Parse.
            return !string.IsNullOrWhiteSpace(status) ? (PositionListDateStatus?)Enum.Parse(typeof(PositionListDateStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PositionListDateStatus), status)) : null;
        }

        /// <summary>
        /// Maps an event and its date status to the column caption. A null status, or any status
        /// other than Actual, gives the estimated caption. Unknown event types give null.
        /// </summary>
        private string GetDateHeader(PositionListDateStatus? dateStatus, PortEventType eventType)
        {
            // The outer switch picks the event and each inner switch picks the caption. For each
            // of the four events, a null status returns that event's estimated caption.
            switch (eventType)
            {
                case PortEventType.Berth:
                    // A null value of a nullable enum matches no constant case, so it drops out of
                    // the inner switch to the return below it.
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "BTHD";
                        case PositionListDateStatus.Estimated:
                            return "ETB";
                    }
                    // This is reached for null or unlisted statuses, and gives the same caption as
                    // Estimated.
                    return "ETB";
                // EOSP handles the fallback with a default branch instead of a trailing return,
                // and the result is the same as for the other events.
                case PortEventType.EOSP:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "E.O.S.P.";
                        case PositionListDateStatus.Estimated:
                            return "ETA";
                        default:
                            return "ETA";
                    }
                case PortEventType.FAOP:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "F.A.O.P.";
                        case PositionListDateStatus.Estimated:
                            return "ETS";
                    }
                    return "ETS";
                case PortEventType.UnBerth:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "UNBTHD";
                        case PositionListDateStatus.Estimated:
                            return "ETD BRTH";
                    }
                    return "ETD BRTH";
                // Reached only for event types other than the four handled above, and the caller
                // then gets a null caption.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Opens the daily speed-order dialog as read-only. The vessel detail and activity are
        /// passed as null, so the dialog must load them itself.
        /// </summary>
        private void ViewDailySpeedOrders()
        {
            // PositionId, not PosId, carries the activity id here. CharterId may be null and is
            // passed as it is.
            Dictionary<String, Object> parameters = new Dictionary<String, Object>() {
                { "VesselId", this.VES_ID},
                { "PositionId", this.POS_ID},
                { "CharterId", this.CharterId},
                { "ParentId", this.ID },
                { "VesselDetail" , null},
                { "VoyageActivity" , null},
                { "IsEditable" , false}
            };
            // Uses the voyage-reporting navigation rather than the common one used by the port and
            // CII dialogs.
            this.VMService.ModuleNavigationService.VoyageReporting.OpenDialoguespeedorder(this.NavigationContext, parameters);
        }

        /// <summary>
        /// The voyage speed-order dialog uses the key "PosId", while the daily dialog uses
        /// "PositionId". Each key has to match what its dialog reads.
        /// </summary>
        private void ViewVoyageSpeedOrders()
        {
            // Unlike the daily dialog, this sends no ParentId, CharterId or edit flag.
            Dictionary<String, Object> parameters = new Dictionary<String, Object>() {
                { "VesselId", this.VES_ID},
                { "PosId", this.POS_ID},
                { "VoyId", this.VoyId}
            };
            this.VMService.ModuleNavigationService.VoyageReporting.OpenViewSpeedOrderDialog(this.NavigationContext, parameters);
        }

        /// <summary>
        /// Does nothing unless both vessel and activity ids are set.
        /// </summary>
        private void ViewCIIWithCorrections()
        {
            // When either id is blank, the command ends here silently: no dialog opens and no
            // message is shown.
            if (!string.IsNullOrWhiteSpace(VES_ID) && !string.IsNullOrWhiteSpace(POS_ID))
            {
                // A typed parameter object is sent here, instead of the string-keyed dictionaries
                // used by the other dialogs.
                VoyageListParameter voyageListParameter = new VoyageListParameter()
                {
                    VesselId = VES_ID,
                    PosId = POS_ID,
                };

                this.VMService.ModuleNavigationService.Common.NavigateToCIIWithCorrectionDialogView(this.NavigationContext, voyageListParameter);
            }
        }

        /// <summary>
        /// Low and Medium both map to the medium KPI, and High and Critical both map to the high
        /// KPI. Only the tooltip tells them apart. An id that matches no level leaves the KPI and
        /// tooltip as they were.
        /// </summary>
        private void SetAlertPriorityStatus()
        {
            // The from-port block is independent of the to-port block below. Both may run in one
            // call, and each leaves its own KPI and tooltip unchanged when its ids are blank or
            // unmatched.
            if (!string.IsNullOrWhiteSpace(this.FromPortPriorityId))
            {
                // Each branch compares against the key EnumsHelper gives for the member, not the
                // member name. A non-blank id that matches none of the four branches changes
                // nothing.
                if (this.FromPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Low))
                {
                    this.FromPortAlertStatusKPI = KPI.MediumPriority;
                    // Low shares the medium KPI with Medium. Only the tooltip separates them.
                    this.FromPortAlertStatusTooltip = "Low-Routine";
                }
                else if (this.FromPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Medium))
                {
                    this.FromPortAlertStatusKPI = KPI.MediumPriority;
                    this.FromPortAlertStatusTooltip = "Medium-Important";
                }
                else if (this.FromPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.High))
                {
                    this.FromPortAlertStatusKPI = KPI.HighPriority;
                    this.FromPortAlertStatusTooltip = "High-Urgent";
                }
                else if (this.FromPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Critical))
                {
                    this.FromPortAlertStatusKPI = KPI.HighPriority;
                    // Critical shares the high KPI with High.
                    this.FromPortAlertStatusTooltip = "Critical-Immediate Action";
                }
            }

            // The to-port indicator combines the destination and next-port priorities. The checks
            // run from Low upward and the first match wins, so the lower of the two matching
            // levels is shown. For example, ToPort=Critical with NextPort=Low shows "Low-Routine".
            if (!string.IsNullOrWhiteSpace(this.ToPortPriorityId) || !string.IsNullOrWhiteSpace(this.NextPortPriorityId))
            {
                if (this.ToPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Low) || this.NextPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Low))
                {
                    this.ToPortAlertStatusKPI = KPI.MediumPriority;
                    this.ToPortAlertStatusTooltip = "Low-Routine";
                }
                else if (this.ToPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Medium) || this.NextPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Medium))
                {
                    // Reached only when neither id is Low. Example: ToPort Medium with NextPort
                    // High lands here and shows "Medium-Important".
                    this.ToPortAlertStatusKPI = KPI.MediumPriority;
                    this.ToPortAlertStatusTooltip = "Medium-Important";
                }
                else if (this.ToPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.High) || this.NextPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.High))
                {
                    // Reached only when neither id is Low or Medium. Example: ToPort High with
                    // NextPort Critical shows "High-Urgent".
                    this.ToPortAlertStatusKPI = KPI.HighPriority;
                    this.ToPortAlertStatusTooltip = "High-Urgent";
                }
                else if (this.ToPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Critical) || this.NextPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Critical))
                {
                    // Reached only when Critical is the only match. Example: ToPort Critical with
                    // NextPort blank, or NextPort Critical with an unmatched ToPort.
                    this.ToPortAlertStatusKPI = KPI.HighPriority;
                    this.ToPortAlertStatusTooltip = "Critical-Immediate Action";
                }
            }
        }

        /// <summary>
        /// Finds the date from which alert acknowledgement applies. A vessel-specific attribute is
        /// used first. The global lookup is queried only when the vessel gives no date. The
        /// indicators are then recomputed, even if the lookups were cancelled.
        /// </summary>
        private async Task GetVesselSpecificAttributesAsync(string vesselId, CancellationToken token)
        {
            // The busy counter goes up before the first await, so it rises synchronously while the
            // constructor is still running. The finally below lowers it once the request ends,
            // fails with a cancellation, or is skipped.
            this.AddIsBusy();
            // The request asks for a single attribute type, the acknowledgement start.
            List<VesselSpecificAttributeType> permissionList = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.WeatherAlertAcknowledgmentFunctionalityFrom };
            // Stays null when the vessel id is blank or the request is cancelled, and either case
            // leads to the global fallback.
            List<EvraTo.Contracts.Custom.Common.VesselSpecificAttribute> attributeList = null;
            try
            {
                // A blank vessel id skips the request. attributeList stays null and the global
                // fallback is used.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // Exceptions other than cancellation are not caught here. They end the method
                    // before the indicators are recomputed, so the indicators keep their previous
                    // values.
                    attributeList = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = permissionList
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }

            // Only the first attribute with the acknowledgement lookup code is used. A missing
            // detail or a blank value leaves the start date null.
            if (attributeList != null && attributeList.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.WeatherAlertAcknowledgmentFunctionalityFrom)))
            {
                // First returns the earliest matching attribute in the list, so later duplicates
                // are ignored. The null-conditional also covers a null element in the list.
                EvraTo.Contracts.Custom.Common.VesselSpecificAttribute mapping = attributeList.First(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.WeatherAlertAcknowledgmentFunctionalityFrom));
                // The stored value is parsed with Convert.ToDateTime, which uses the current
                // culture's date format.
                this._alertAcknowledgementStartDate = mapping?.AttributeDetail == null || string.IsNullOrWhiteSpace(mapping.AttributeDetail.AttributeValue) ? null : Convert.ToDateTime(mapping.AttributeDetail.AttributeValue);
            }

            // The fallback also runs when the vessel attribute exists but is empty, because only a
            // non-null date stops it.
            if (!_alertAcknowledgementStartDate.HasValue)
            {
                // The fallback receives the same token. If that token was cancelled during the
                // first request, the fallback runs with it as well.
                await GetVesAttributeLookupDetails(token);
            }

            // This runs after both lookups, so the indicators see the final start date. With no
            // date at all, both indicators become false.
            this.SetVisibilityForAlertIndication();
        }

        /// <summary>
        /// Get ves_attribute_lookup data based on VlkId for Port Call Alert Functionality From
        /// </summary>
        private async Task GetVesAttributeLookupDetails(CancellationToken token1)
        {
            // Adds its own busy count. The caller's count has already been removed by this point,
            // so the two do not overlap.
            this.AddIsBusy();
            try
            {
                // A single fixed lookup id is requested. The response is read only as a date, from
                // its first entry's VlkName.
                List<VesAttributeLookupDetailResponse> vesGlobalAttributes = await this.VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookupDetails(new VesAttributeLookupDetailRequest
                {
                    VlkIds = new List<string> { "MRAA00000105" }
                }, token1);

                // A null or empty response leaves the start date as it was, which is null on this
                // path, so both indicators end up false.
                if (vesGlobalAttributes != null && vesGlobalAttributes.Any())
                {
                    // FirstOrDefault on a non-empty list can still return a null element, and the
                    // check below treats that the same as having no date.
                    VesAttributeLookupDetailResponse item = vesGlobalAttributes.FirstOrDefault();
                    // The global entry's name is parsed as a date in the current culture.
                    this._alertAcknowledgementStartDate = item == null || string.IsNullOrWhiteSpace(item.VlkName) ? null : Convert.ToDateTime(item.VlkName);
                }
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }
        }

        /// <summary>
        /// The from-port indicator is on only when there is a from-port priority, a known start
        /// date, and a FromDate strictly later than that date. For example, a start date of 1 March
        /// and a FromDate of 2 March gives true, while a FromDate on 1 March itself gives false.
        /// </summary>
        private void SetVisibilityForAlertIndication()
        {
            // Comparing two DateTime? values checks date and time together and is false whenever
            // either side is null. That is why a missing FromDate or start date gives false
            // without a separate branch.
            this.IsFromPortAlertIndication = (this.Entity?.FromDate != null && this.Entity.FromDate.HasValue && !string.IsNullOrWhiteSpace(this.FromPortPriorityId) && this._alertAcknowledgementStartDate.HasValue && this._alertAcknowledgementStartDate.HasValue && this.Entity?.FromDate > this._alertAcknowledgementStartDate);
            // Set has already raised the event if the value changed, and this call raises it again
            // in any case.
            this.RaisePropertyChanged(() => IsFromPortAlertIndication);

            // On a sea passage the destination port's ToDate and priority are checked. For any
            // other activity the next port's date and priority are checked instead, the same
            // pairing that GetToPortServicesDialog uses for its port id.
            if (this.Entity != null && !string.IsNullOrWhiteSpace(this.Entity.PLA_ID) && this.Entity.PLA_ID == "SP")
            {
                // Example: on a sea passage with a start date of 1 March, a ToDate of 5 March and
                // a non-blank ToPortPriorityId gives true. A blank ToPortPriorityId gives false
                // whatever the dates are.
                IsToPortAlertIndication = (this.Entity?.ToDate != null && this.Entity.ToDate.HasValue && !string.IsNullOrWhiteSpace(this.ToPortPriorityId) && this._alertAcknowledgementStartDate.HasValue && this._alertAcknowledgementStartDate.HasValue && (this.Entity?.ToDate > this._alertAcknowledgementStartDate));
                this.RaisePropertyChanged(() => IsToPortAlertIndication);
            }
            else
            {
                // Covers every activity that is not a sea passage, one with a blank PLA_ID
                // included. HasNextPortAlert is not read here, only the priority id and the date.
                IsToPortAlertIndication = (this.Entity?.NextPortDate != null && this.Entity.NextPortDate.HasValue && !string.IsNullOrWhiteSpace(this.NextPortPriorityId) && this._alertAcknowledgementStartDate.HasValue && this._alertAcknowledgementStartDate.HasValue && (this.Entity?.NextPortDate > this._alertAcknowledgementStartDate));
                this.RaisePropertyChanged(() => IsToPortAlertIndication);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Drops the command instances and lists. Child view models are cleaned before their lists
        /// are cleared. Agents are plain detail objects and are only cleared. The fuel lists are
        /// not touched here. The base cleanup runs last, so the entity is still reachable while
        /// children clean up.
        /// </summary>
        public override void Cleanup()
        {
            // The command fields are nulled so that the lazy getters would build fresh commands if
            // read again. The agent command is nulled at the end of the method.
            this._openFromPortServicesCommand = null;
            this._openToPortServicesCommand = null;
            this._viewDailySpeedOrdersCommand = null;
            this._viewVoyageSpeedOrdersCommand = null;
            this._CIIWithCorrectionsCommand = null;

            // Fields are used instead of properties, so no property-changed events fire during
            // teardown.
            if (this._robSortingList != null)
            {
                // The list is cleared before the field is nulled, so any other holder of the same
                // instance also sees it empty.
                this._robSortingList.Clear();
                this._robSortingList = null;
            }
            if (this._agents != null)
            {
                // Nulling this field means a later ShowAgentInformation call would treat the
                // agents as not yet fetched.
                this._agents.Clear();
                this._agents = null;
            }
            if (this._badWeatherDetails != null)
            {
                // Each row's own Cleanup runs while the list still holds it, and only then is the
                // list emptied and dropped.
                this._badWeatherDetails.ForEach(x => x.Cleanup());
                this._badWeatherDetails.Clear();
                this._badWeatherDetails = null;
            }
            if (this._currentRobList != null)
            {
                this._currentRobList.ForEach(x => x.Cleanup());
                this._currentRobList.Clear();
                this._currentRobList = null;
            }
            if (this._freshWaterList != null)
            {
                this._freshWaterList.ForEach(x => x.Cleanup());
                this._freshWaterList.Clear();
                this._freshWaterList = null;
            }
            if (this._wastList != null)
            {
                this._wastList.ForEach(x => x.Cleanup());
                this._wastList.Clear();
                this._wastList = null;
            }
            this._showAgentInformationCommand = null;
            // The base cleanup runs after every child list has been handled.
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// A partial method that has no implementation turns each call into nothing, and its
        /// arguments are not evaluated either. Without an implementation, the ref value of a
        /// Changing hook passes through unchanged.
        /// </summary>
        partial void OnVES_IDChanging(ref string value);
        partial void OnVES_IDChanged();
        partial void OnPOS_IDChanging(ref string value);
        partial void OnPOS_IDChanged();
        partial void OnPLA_IDChanging(ref string value);
        partial void OnPLA_IDChanged();
        partial void OnActivityNameChanging(ref string value);
        partial void OnActivityNameChanged();
        partial void OnPosTypeChanging(ref string value);
        partial void OnPosTypeChanged();
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnFromPortNameChanging(ref string value);
        partial void OnFromPortNameChanged();
        partial void OnFromCntCodeChanging(ref string value);
        partial void OnFromCntCodeChanged();
        partial void OnToPortNameChanging(ref string value);
        partial void OnToPortNameChanged();
        partial void OnToCntCodeChanging(ref string value);
        partial void OnToCntCodeChanged();
        /// <summary>
        /// The two distance hooks take non-nullable decimals, matching TotalDistance and
        /// DistanceTravelled. Most other numeric hooks take nullable types.
        /// </summary>
        partial void OnTotalDistanceChanging(ref decimal value);
        partial void OnTotalDistanceChanged();
        partial void OnCharterCompanyChanging(ref string value);
        partial void OnCharterCompanyChanged();
        partial void OnCharterVesselCodeChanging(ref string value);
        partial void OnCharterVesselCodeChanged();
        partial void OnCharterNumberChanging(ref string value);
        partial void OnCharterNumberChanged();
        partial void OnCharterTypeChanging(ref string value);
        partial void OnCharterTypeChanged();
        partial void OnCharterVoyageChanging(ref int? value);
        partial void OnCharterVoyageChanged();
        partial void OnCharterSpeedChanging(ref decimal? value);
        partial void OnCharterSpeedChanged();
        partial void OnCharterestFoConsChanging(ref decimal? value);
        partial void OnCharterestFoConsChanged();
        partial void OnCharterestLsFoConsChanging(ref decimal? value);
        partial void OnCharterestLsFoConsChanged();
        partial void OnCharterestDoConsChanging(ref decimal? value);
        partial void OnCharterestDoConsChanged();
        partial void OnCharterestGoConsChanging(ref decimal? value);
        partial void OnCharterestGoConsChanged();
        partial void OnCharterestLNGConsChanging(ref decimal? value);
        partial void OnCharterestLNGConsChanged();
        partial void OnCharterSwellLengthDescChanging(ref string value);
        partial void OnCharterSwellLengthDescChanged();
        partial void OnCharterWindForceDescChanging(ref string value);
        partial void OnCharterWindForceDescChanged();
        partial void OnCharterWindForceScaleChanging(ref int? value);
        partial void OnCharterWindForceScaleChanged();
        partial void OnCharterSwellLengthIdChanging(ref string value);
        partial void OnCharterSwellLengthIdChanged();
        partial void OnEospDateChanging(ref DateTime? value);
        partial void OnEospDateChanged();
        partial void OnBerthDateChanging(ref DateTime? value);
        partial void OnBerthDateChanged();
        partial void OnUnBerthDateChanging(ref DateTime? value);
        partial void OnUnBerthDateChanged();
        partial void OnFaopDateChanging(ref DateTime? value);
        partial void OnFaopDateChanged();
        partial void OnEospStatusChanging(ref string value);
        partial void OnEospStatusChanged();
        partial void OnBerthStatusChanging(ref string value);
        partial void OnBerthStatusChanged();
        partial void OnUnBerthStatusChanging(ref string value);
        partial void OnUnBerthStatusChanged();
        partial void OnFaopStatusChanging(ref string value);
        partial void OnFaopStatusChanged();
        partial void OnFOConsumptionChanging(ref decimal? value);
        partial void OnFOConsumptionChanged();
        partial void OnLSFOConsumptionChanging(ref decimal? value);
        partial void OnLSFOConsumptionChanged();
        partial void OnDOConsumptionChanging(ref decimal? value);
        partial void OnDOConsumptionChanged();
        partial void OnGOConsumptionChanging(ref decimal? value);
        partial void OnGOConsumptionChanged();
        partial void OnLNGConsumptionChanging(ref decimal? value);
        partial void OnLNGConsumptionChanged();
        partial void OnLNGCargoConsumptionChanging(ref decimal? value);
        partial void OnLNGCargoConsumptionChanged();
        partial void OnAvgSpeedChanging(ref decimal? value);
        partial void OnAvgSpeedChanged();
        partial void OnMECountChanging(ref int? value);
        partial void OnMECountChanged();
        partial void OnDGCountChanging(ref int? value);
        partial void OnDGCountChanged();
        partial void OnTGCountChanging(ref int? value);
        partial void OnTGCountChanged();
        partial void OnFWGCountChanging(ref int? value);
        partial void OnFWGCountChanged();
        partial void OnSGCountChanging(ref int? value);
        partial void OnSGCountChanged();
        partial void OnMERunningHourChanging(ref decimal? value);
        partial void OnMERunningHourChanged();
        partial void OnDGRunningHourChanging(ref decimal? value);
        partial void OnDGRunningHourChanged();
        partial void OnTGRunningHourChanging(ref decimal? value);
        partial void OnTGRunningHourChanged();
        partial void OnFWGRunningHourChanging(ref decimal? value);
        partial void OnFWGRunningHourChanged();
        partial void OnSGRunningHourChanging(ref decimal? value);
        partial void OnSGRunningHourChanged();
        partial void OnFORobChanging(ref decimal? value);
        partial void OnFORobChanged();
        partial void OnLSFORobChanging(ref decimal? value);
        partial void OnLSFORobChanged();
        partial void OnDORobChanging(ref decimal? value);
        partial void OnDORobChanged();
        partial void OnGORobChanging(ref decimal? value);
        partial void OnGORobChanged();
        partial void OnLNGRobChanging(ref decimal? value);
        partial void OnLNGRobChanged();
        partial void OnLNGCargoRobChanging(ref decimal? value);
        partial void OnLNGCargoRobChanged();
        partial void OnDomesticFWRobChanging(ref decimal? value);
        partial void OnDomesticFWRobChanged();
        partial void OnTechnicalFWRobChanging(ref decimal? value);
        partial void OnTechnicalFWRobChanged();
        partial void OnSludgeRobChanging(ref decimal? value);
        partial void OnSludgeRobChanged();
        partial void OnBilgeRobChanging(ref decimal? value);
        partial void OnBilgeRobChanged();
        partial void OnSlopsRobChanging(ref decimal? value);
        partial void OnSlopsRobChanged();
        partial void OnSewageRobChanging(ref decimal? value);
        partial void OnSewageRobChanged();
        partial void OnRemainingDistanceChanging(ref decimal? value);
        partial void OnRemainingDistanceChanged();
        partial void OnDistanceTravelledChanging(ref decimal value);
        partial void OnDistanceTravelledChanged();
        partial void OnFoCapacityChanging(ref decimal? value);
        partial void OnFoCapacityChanged();
        partial void OnLSFOCapacityChanging(ref decimal? value);
        partial void OnLSFOCapacityChanged();
        partial void OnDOCapacityChanging(ref decimal? value);
        partial void OnDOCapacityChanged();
        partial void OnGOCapacityChanging(ref decimal? value);
        partial void OnGOCapacityChanged();
        partial void OnLNGCapacityChanging(ref decimal? value);
        partial void OnLNGCapacityChanged();
        partial void OnLNGCargoCapacityChanging(ref decimal? value);
        partial void OnLNGCargoCapacityChanged();
        partial void OnFWDomesticCapacityChanging(ref decimal? value);
        partial void OnFWDomesticCapacityChanged();
        partial void OnFWTechnicalCapacityChanging(ref decimal? value);
        partial void OnFWTechnicalCapacityChanged();
        partial void OnBilgeCapacityChanging(ref decimal? value);
        partial void OnBilgeCapacityChanged();
        partial void OnSludgeCapacityChanging(ref decimal? value);
        partial void OnSludgeCapacityChanged();
        partial void OnSlopCapacityChanging(ref decimal? value);
        partial void OnSlopCapacityChanged();
        partial void OnSewageCapacityChanging(ref decimal? value);
        partial void OnSewageCapacityChanged();
        partial void OnSecurityLevelChanging(ref string value);
        partial void OnSecurityLevelChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        partial void OnVesselBuiltDateChanging(ref DateTime? value);
        partial void OnVesselBuiltDateChanged();
        partial void OnVesselProfileTypeChanging(ref string value);
        partial void OnVesselProfileTypeChanged();
        partial void OnIsNextPositionAvailableChanging(ref bool value);
        partial void OnIsNextPositionAvailableChanged();
        partial void OnIsOffHireChanging(ref bool value);
        partial void OnIsOffHireChanged();
        partial void OnNextPortNameChanging(ref string value);
        partial void OnNextPortNameChanged();
        partial void OnNextCntCodeChanging(ref string value);
        partial void OnNextCntCodeChanged();
        partial void OnLastestEventDateChanging(ref DateTime? value);
        partial void OnLastestEventDateChanged();
        partial void OnIsAgentAvailableChanging(ref bool? value);
        partial void OnIsAgentAvailableChanged();
        partial void OnLantitudeDegreeChanging(ref int? value);
        partial void OnLantitudeDegreeChanged();
        partial void OnLantitudeMinuteChanging(ref int? value);
        partial void OnLantitudeMinuteChanged();
        partial void OnLantitudeDirectionChanging(ref string value);
        partial void OnLantitudeDirectionChanged();
        partial void OnLongitudeDegreeChanging(ref int? value);
        partial void OnLongitudeDegreeChanged();
        partial void OnLongitudeMinuteChanging(ref int? value);
        partial void OnLongitudeMinuteChanged();
        partial void OnLongitudeDirectionChanging(ref string value);
        partial void OnLongitudeDirectionChanged();
        partial void OnIsDelayChanging(ref bool? value);
        partial void OnIsDelayChanged();
        partial void OnNextPortDateChanging(ref DateTime? value);
        partial void OnNextPortDateChanged();
        partial void OnDivisionFactorChanging(ref decimal? value);
        partial void OnDivisionFactorChanged();
        partial void OnVesselImoNumberChanging(ref string value);
        partial void OnVesselImoNumberChanged();
        partial void OnIsPortBadWeatherChanging(ref bool? value);
        partial void OnIsPortBadWeatherChanged();
        partial void OnFromPortIdChanging(ref string value);
        partial void OnFromPortIdChanged();
        partial void OnHasFromPortAlertChanging(ref bool? value);
        partial void OnHasFromPortAlertChanged();
        partial void OnToPortIdChanging(ref string value);
        partial void OnToPortIdChanged();
        partial void OnHasToPortAlertChanging(ref bool? value);
        partial void OnHasToPortAlertChanged();
        partial void OnNextPortIdChanging(ref string value);
        partial void OnNextPortIdChanged();
        partial void OnHasNextPortAlertChanging(ref bool? value);
        partial void OnHasNextPortAlertChanged();
        partial void OnFromPortLatDegreeChanging(ref decimal? value);
        partial void OnFromPortLatDegreeChanged();
        partial void OnFromPortLatMinuteChanging(ref decimal? value);
        partial void OnFromPortLatMinuteChanged();
        partial void OnFromPortLatIndicatorChanging(ref string value);
        partial void OnFromPortLatIndicatorChanged();
        partial void OnFromPortLongDegreeChanging(ref decimal? value);
        partial void OnFromPortLongDegreeChanged();
        partial void OnFromPortLongMinuteChanging(ref decimal? value);
        partial void OnFromPortLongMinuteChanged();
        partial void OnFromPortLongIndicatorChanging(ref string value);
        partial void OnFromPortLongIndicatorChanged();
        partial void OnToPortLatDegreeChanging(ref decimal? value);
        partial void OnToPortLatDegreeChanged();
        partial void OnToPortLatMinuteChanging(ref decimal? value);
        partial void OnToPortLatMinuteChanged();
        partial void OnToPortLatIndicatorChanging(ref string value);
        partial void OnToPortLatIndicatorChanged();
        partial void OnToPortLongDegreeChanging(ref decimal? value);
        partial void OnToPortLongDegreeChanged();
        partial void OnToPortLongMinuteChanging(ref decimal? value);
        partial void OnToPortLongMinuteChanged();
        partial void OnToPortLongIndicatorChanging(ref string value);
        partial void OnToPortLongIndicatorChanged();
        partial void OnNextPortLatDegreeChanging(ref decimal? value);
        partial void OnNextPortLatDegreeChanged();
        partial void OnNextPortLatMinuteChanging(ref decimal? value);
        partial void OnNextPortLatMinuteChanged();
        partial void OnNextPortLatIndicatorChanging(ref string value);
        partial void OnNextPortLatIndicatorChanged();
        partial void OnNextPortLongDegreeChanging(ref decimal? value);
        partial void OnNextPortLongDegreeChanged();
        partial void OnNextPortLongMinuteChanging(ref decimal? value);
        partial void OnNextPortLongMinuteChanged();
        partial void OnNextPortLongIndicatorChanging(ref string value);
        partial void OnNextPortLongIndicatorChanged();
        partial void OnVoyIdChanging(ref string value);
        partial void OnVoyIdChanged();
        partial void OnCharterIdChanging(ref string value);
        partial void OnCharterIdChanged();
        partial void OnHasDailyOrderChanging(ref bool value);
        partial void OnHasDailyOrderChanged();
        partial void OnHasVoyageOrderChanging(ref bool value);
        partial void OnHasVoyageOrderChanged();
        partial void OnCIIWithCorrectionChanging(ref bool value);
        partial void OnCIIWithCorrectionChanged();
        partial void OnAwtVesselConfirmationCountChanging(ref int value);
        partial void OnAwtVesselConfirmationCountChanged();
        partial void OnPortCallSourceNameChanging(ref string value);
        partial void OnPortCallSourceNameChanged();
        partial void OnNextPortCallSourceNameChanging(ref string value);
        partial void OnNextPortCallSourceNameChanged();
        partial void OnFromPortPriorityIdChanging(ref string value);
        partial void OnFromPortPriorityIdChanged();
        partial void OnToPortPriorityIdChanging(ref string value);
        partial void OnToPortPriorityIdChanged();
        partial void OnNextPortPriorityIdChanging(ref string value);
        partial void OnNextPortPriorityIdChanged();

        /// <summary>
        /// Unlike the entity properties, this wraps a plain field. It raises PropertyChanged on
        /// every assignment, equal or not, and never marks the wrapper dirty. ShowAgentInformation
        /// checks this id and SetAgentInformationAsync sends it.
        /// </summary>
        public String VesselId
        {
            get { return _vesselId; }
            set
            {
                // Setting this after a construction from an empty record is what allows the agent
                // fetch to run, because that path leaves the field null.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
