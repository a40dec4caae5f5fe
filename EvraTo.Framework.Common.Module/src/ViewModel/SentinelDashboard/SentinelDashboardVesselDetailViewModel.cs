/*
 * Wraps one vessel's dashboard detail record for data binding, exposing the record's fields as
 * notifying properties and adding display values derived from them. Each entity-backed setter runs
 * a Changing hook, writes the entity and marks it dirty only on a real change, runs a Changed
 * hook, then raises PropertyChanged. The constructors call OnInitialised, which reads the entity
 * once to compute the shield colour, colour sort rank, single-word-name flag, drydock state and
 * port text. Later edits to the source fields do not refresh these values in this code. A command
 * opens the vessel's certificates view through the navigation service.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ModuleNavigation.Certificates;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public partial class SentinelDashboardVesselDetailViewModel : BaseEntityWrapper<SentinelDashboardVesselDetail>
    {
        #region members vars
        /// <summary>
        /// Only OnInitialised sets this, from VesselModelTotalValueColor, and it falls back to
        /// NoRating for blank or unrecognised colours.
        /// </summary>
        private KPI _shieldIconColorKPI;
        private SentinelDashboardVesselCurrentVoyageDetailViewModel _currentVoyageDetail;
        /// <summary>
        /// Stays null until assigned through ModuleHealthDetails. HasActiveOverrideScore is derived
        /// from it only if the collection is already set when OnInitialised runs.
        /// </summary>
        private SpecialisedObservableCollection<SentinelDashboardVesselModelValueDetailViewModel> _moduleHealthDetails;
        private bool _isSelected;
        private bool _isVesselNameSingleWord;
        /// <summary>
        /// Holds whatever value the owner assigns for sorting; nothing in this class computes it.
        /// </summary>
        private decimal? _sortValue;
        /// <summary>
        /// Rank used for ordering by colour: 1 for dark green, 2 for light green, 3 for orange, and
        /// 4 for blank or any other colour.
        /// </summary>
        private int _colorSortOrder;
        private bool _isUpcomingDrydock;
        private bool _isActiveDrydock;
        private string _drydockText;
        private string _dryDockName;
        private bool _hasDrydockPort;
        private bool _showDryDockDetails;
        private bool _hasActiveOverrideScore;

        #endregion

        #region properties

        #region SentinelDashboardVesselDetail

        public String VesselId
        {
            // Returns null instead of throwing when no entity is wrapped; the other entity-backed
            // getters return null or false in the same way.
            get => Entity != null ? Entity.VesselId : null;
            set
            {
                // With no entity the setter does nothing at all, not even a change notification.
                if (Entity != null)
                {
                    // The hook takes the value by ref, so a partial implementation can replace it
                    // before the comparison; with no implementation the call does nothing.
                    OnVesselIdChanging(ref value);
                    // Only a real change writes the entity, marks the wrapper dirty and fires the
                    // Changed hook, so assigning the same id twice leaves the dirty state
                    // untouched.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // Raised even when the value was equal, so bindings re-read the property after
                    // every assignment.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// IsVesselNameSingleWord is derived from this name only in OnInitialised, so setting a new
        /// name here leaves that flag as it was.
        /// </summary>
        public String VesselName
        {
            get => Entity != null ? Entity.VesselName : null;
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public String FleetId
        {
            get => Entity != null ? Entity.FleetId : null;
            set
            {
                if (Entity != null)
                {
                    OnFleetIdChanging(ref value);
                    if (!Equals(Entity.FleetId, value))
                    {
                        Entity.FleetId = value;
                        AddConditionalIsDirty();
                        OnFleetIdChanged();
                    }
                    RaisePropertyChanged(() => FleetId);
                }
            }
        }
        public String FleetName
        {
            get => Entity != null ? Entity.FleetName : null;
            set
            {
                if (Entity != null)
                {
                    OnFleetNameChanging(ref value);
                    if (!Equals(Entity.FleetName, value))
                    {
                        Entity.FleetName = value;
                        AddConditionalIsDirty();
                        OnFleetNameChanged();
                    }
                    RaisePropertyChanged(() => FleetName);
                }
            }
        }
        /// <summary>
        /// Equals on two nulls is true, so clearing a value that is already empty does not mark the
        /// wrapper dirty.
        /// </summary>
        public decimal? VesselModelTotalValue
        {
            get => Entity?.VesselModelTotalValue;
            set
            {
                if (Entity != null)
                {
                    OnVesselModelTotalValueChanging(ref value);
                    if (!Equals(Entity.VesselModelTotalValue, value))
                    {
                        Entity.VesselModelTotalValue = value;
                        AddConditionalIsDirty();
                        OnVesselModelTotalValueChanged();
                    }
                    RaisePropertyChanged(() => VesselModelTotalValue);
                }
            }
        }
        /// <summary>
        /// Compared against the SentinelDashboardColor key values in OnInitialised to pick
        /// ShieldIconColorKPI and ColorSortOrder; setting it afterwards does not remap them here.
        /// </summary>
        public String VesselModelTotalValueColor
        {
            get => Entity != null ? Entity.VesselModelTotalValueColor : null;
            set
            {
                if (Entity != null)
                {
                    OnVesselModelTotalValueColorChanging(ref value);
                    if (!Equals(Entity.VesselModelTotalValueColor, value))
                    {
                        Entity.VesselModelTotalValueColor = value;
                        AddConditionalIsDirty();
                        OnVesselModelTotalValueColorChanged();
                    }
                    RaisePropertyChanged(() => VesselModelTotalValueColor);
                }
            }
        }
        public bool? NewToManagement
        {
            get => Entity?.NewToManagement;
            set
            {
                if (Entity != null)
                {
                    OnNewToManagementChanging(ref value);
                    if (!Equals(Entity.NewToManagement, value))
                    {
                        Entity.NewToManagement = value;
                        AddConditionalIsDirty();
                        OnNewToManagementChanged();
                    }
                    RaisePropertyChanged(() => NewToManagement);
                }
            }
        }
        /// <summary>
        /// Drives IsUpcomingDrydock and IsActiveDrydock in OnInitialised. When it is null, neither
        /// flag is computed and both stay false.
        /// </summary>
        public DateTime? DrydockPeriodStartDate
        {
            get => Entity?.DrydockPeriodStartDate;
            set
            {
                if (Entity != null)
                {
                    OnDrydockPeriodStartDateChanging(ref value);
                    if (!Equals(Entity.DrydockPeriodStartDate, value))
                    {
                        Entity.DrydockPeriodStartDate = value;
                        AddConditionalIsDirty();
                        OnDrydockPeriodStartDateChanged();
                    }
                    RaisePropertyChanged(() => DrydockPeriodStartDate);
                }
            }
        }
        /// <summary>
        /// A null end date keeps a started drydock active indefinitely and sets ShowDryDockDetails
        /// to false.
        /// </summary>
        public DateTime? DrydockPeriodEndDate
        {
            get => Entity?.DrydockPeriodEndDate;
            set
            {
                if (Entity != null)
                {
                    OnDrydockPeriodEndDateChanging(ref value);
                    if (!Equals(Entity.DrydockPeriodEndDate, value))
                    {
                        Entity.DrydockPeriodEndDate = value;
                        AddConditionalIsDirty();
                        OnDrydockPeriodEndDateChanged();
                    }
                    RaisePropertyChanged(() => DrydockPeriodEndDate);
                }
            }
        }
        public String DrydockPortName
        {
            get => Entity != null ? Entity.DrydockPortName : null;
            set
            {
                if (Entity != null)
                {
                    OnDrydockPortNameChanging(ref value);
                    if (!Equals(Entity.DrydockPortName, value))
                    {
                        Entity.DrydockPortName = value;
                        AddConditionalIsDirty();
                        OnDrydockPortNameChanged();
                    }
                    RaisePropertyChanged(() => DrydockPortName);
                }
            }
        }

        /// <summary>
        /// Appended after the port name in DryDockName; it has no effect when the port name is
        /// blank.
        /// </summary>
        public String DrydockPortCountryCode
        {
            get => Entity != null ? Entity.DrydockPortCountryCode : null;
            set
            {
                if (Entity != null)
                {
                    OnDrydockPortCountryCodeChanging(ref value);
                    if (!Equals(Entity.DrydockPortCountryCode, value))
                    {
                        Entity.DrydockPortCountryCode = value;
                        AddConditionalIsDirty();
                        OnDrydockPortCountryCodeChanged();
                    }
                    RaisePropertyChanged(() => DrydockPortCountryCode);
                }
            }
        }
        public bool DrydockPortAlertAdded
        {
            // Unlike the other entity-backed getters, this one returns false rather than null when
            // no entity is wrapped, because the property is a plain bool.
            get => Entity?.DrydockPortAlertAdded ?? false;
            set
            {
                if (Entity != null)
                {
                    OnDrydockPortAlertAddedChanging(ref value);
                    if (!Equals(Entity.DrydockPortAlertAdded, value))
                    {
                        Entity.DrydockPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnDrydockPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => DrydockPortAlertAdded);
                }
            }
        }

        public KPI ShieldIconColorKPI
        {
            get => _shieldIconColorKPI;
        }
        
        public SentinelDashboardVesselCurrentVoyageDetailViewModel CurrentVoyageDetail
        {
            get => _currentVoyageDetail;
            // MvvmLight's Set assigns the field and raises PropertyChanged only when the new value
            // differs from the old one.
            set => Set(() => CurrentVoyageDetail, ref _currentVoyageDetail, value);
        }

        public SpecialisedObservableCollection<SentinelDashboardVesselModelValueDetailViewModel> ModuleHealthDetails
        {
            get => _moduleHealthDetails;
            set => Set(() => ModuleHealthDetails, ref _moduleHealthDetails, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => Set(() => IsSelected, ref _isSelected, value);
        }
        /// <summary>
        /// Getter only. OnInitialised writes the flag, and it stays false when VesselName is blank.
        /// </summary>
        public bool IsVesselNameSingleWord
        {
            get => _isVesselNameSingleWord;
        }

        public decimal? SortValue
        {
            get => _sortValue;
            set => Set(() => SortValue, ref _sortValue, value);
        }

        public int ColorSortOrder
        {
            get => _colorSortOrder;
        }

        public bool IsUpcomingDrydock
        {
            get => _isUpcomingDrydock;
        }

        /// <summary>
        /// True when the drydock began today or earlier and either has no end date or ends today or
        /// later.
        /// </summary>
        public bool IsActiveDrydock
        {
            get => _isActiveDrydock;
        }

        /// <summary>
        /// OnInitialised sets this to a fixed label regardless of the drydock dates.
        /// </summary>
        public String DrydockText
        {
            get => _drydockText;
        }

        /// <summary>
        /// Null when DrydockPortName is blank, because OnInitialised builds it only for a named
        /// port.
        /// </summary>
        public String DryDockName
        {
            get => _dryDockName;
        }

        public bool HasDrydockPort
        {
            get => _hasDrydockPort;
        }

        /// <summary>
        /// Starts from whether an end date exists but stays writable; a later assignment notifies
        /// only if the value changes.
        /// </summary>
        public bool ShowDryDockDetails
        {
            get => _showDryDockDetails;
            set => Set(() => ShowDryDockDetails, ref _showDryDockDetails, value);
        }

        public bool HasActiveOverrideScore
        {
            get => _hasActiveOverrideScore;
            set => Set(() => HasActiveOverrideScore, ref _hasActiveOverrideScore, value);
        }

        #endregion

        private RelayCommand _navigateToDrydockCommand;

        /// <summary>
        /// Created on first read and then reused, so all bindings share one instance. No CanExecute
        /// is supplied, so the command is always enabled.
        /// </summary>
        public RelayCommand NavigateToDrydockCommand => _navigateToDrydockCommand ?? (_navigateToDrydockCommand = new RelayCommand(NavigateToDrydock));

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps a fresh entity flagged as new. Unless OnCreated changes the entity first,
        /// OnInitialised then yields NoRating, rank 4 and no drydock flags.
        /// </summary>
        public SentinelDashboardVesselDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SentinelDashboardVesselDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnCreated runs before OnInitialised, so anything it sets up is visible to the
            // derived-value pass.
            OnCreated();
            OnInitialised();
        }

        #endregion



        private void OnInitialised()
        {
            // Blank or whitespace colours go straight to the no-rating case instead of being
            // compared.
            if (String.IsNullOrWhiteSpace(VesselModelTotalValueColor))
            {
                _shieldIconColorKPI = KPI.NoRating;
                _colorSortOrder = 4;
            }
            else
            {
                // String equality here is ordinal and case-sensitive, so a key differing only in
                // case falls through to NoRating. For example, the DarkGreen key gives KPI.Green
                // and rank 1, while the Orange key gives rank 3.
                if (VesselModelTotalValueColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.DarkGreen))
                {
                    _shieldIconColorKPI = KPI.Green;
                    _colorSortOrder = 1;
                }
                else if (VesselModelTotalValueColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.LightGreen))
                {
                    _shieldIconColorKPI = KPI.LightGreen;
                    _colorSortOrder = 2;
                }
                else if (VesselModelTotalValueColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Orange))
                {
                    _shieldIconColorKPI = KPI.Orange;
                    _colorSortOrder = 3;
                }
                else
                {
                    _shieldIconColorKPI = KPI.NoRating;
                    _colorSortOrder = 4;
                }
            }
            // These two properties are getter-only, so their notifications are raised by hand
            // after the fields are written.
            RaisePropertyChanged(() => ShieldIconColorKPI);
            RaisePropertyChanged(() => ColorSortOrder);

            if(!String.IsNullOrWhiteSpace(VesselName))
            {
                // Splits on single spaces: "North Star" gives two parts and false, while "Aurora"
                // gives one part and true. A leading or doubled space also adds an empty part, so
                // " Aurora" gives false.
                var splitVesselName = VesselName.Split(' ');
                _isVesselNameSingleWord = splitVesselName != null && splitVesselName.Length == 1 ? true : false;
                RaisePropertyChanged(() => IsVesselNameSingleWord);
            }

            if (DrydockPeriodStartDate.HasValue)
            {
                // Dates are compared by day only. A start date of tomorrow makes the drydock
                // upcoming and not active.
                _isUpcomingDrydock = DrydockPeriodStartDate.Value.Date > DateTime.Today.Date ? true : false;
                RaisePropertyChanged(() => IsUpcomingDrydock);
                // Example: a start of yesterday with an end of tomorrow gives active; a start and
                // end both yesterday give neither flag, because the period is over.
                _isActiveDrydock = DrydockPeriodStartDate.Value.Date <= DateTime.Today.Date && (!DrydockPeriodEndDate.HasValue || (DrydockPeriodEndDate.HasValue && DrydockPeriodEndDate.Value.Date >= DateTime.Today)) ? true : false;
                RaisePropertyChanged(() => IsActiveDrydock);
            }
            // Depends only on the end date, so it is set even when there is no start date.
            _showDryDockDetails = DrydockPeriodEndDate.HasValue;
            RaisePropertyChanged(() => ShowDryDockDetails);

            _drydockText = "Planned Dry Dock";
            RaisePropertyChanged(() => DrydockText);

            // Example: port "PortA" with country "XX" gives "PortA, XX". A null country code gives
            // "PortA, " because null concatenates as an empty string.
            if (!String.IsNullOrWhiteSpace(DrydockPortName))
            {
                _dryDockName = DrydockPortName + ", " + DrydockPortCountryCode;
                RaisePropertyChanged(() => DryDockName);
            }

            _hasDrydockPort = !String.IsNullOrWhiteSpace(DrydockPortName);
            RaisePropertyChanged(() => HasDrydockPort);

            // Assigned through the property so that Set raises the notification. When the
            // collection is null this step is skipped and the flag stays false.
            if (ModuleHealthDetails != null)
            {
                HasActiveOverrideScore = ModuleHealthDetails.Any(x => x.HasActiveOverride);
            }
        }

        /// <summary>
        /// Opens the certificates module filtered to this vessel, passed as a vessel-type menu item
        /// keyed on VesselId, with CertificateNumber set to a fixed value.
        /// </summary>
        private void NavigateToDrydock()
        {
            var parameter = new CertificatesStartParameter();
            parameter.Filter.UserMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
            {
                Identifier = VesselId,
                UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
            };
            parameter.CertificateNumber = "1.10";
            VMService.ModuleNavigationService.Certificates.NavigateVesselCertificates(parameter);
        }


        /// <summary>
        /// Changing hooks receive the incoming value by ref before the equality check. Changed
        /// hooks run only after the entity has actually been updated.
        /// </summary>
        partial void OnVesselIdChanging(ref String value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref String value);
        partial void OnVesselNameChanged();
        partial void OnFleetIdChanging(ref String value);
        partial void OnFleetIdChanged();
        partial void OnFleetNameChanging(ref String value);
        partial void OnFleetNameChanged();
        partial void OnVesselModelTotalValueChanging(ref decimal? value);
        partial void OnVesselModelTotalValueChanged();
        partial void OnVesselModelTotalValueColorChanging(ref String value);
        partial void OnVesselModelTotalValueColorChanged();
        partial void OnNewToManagementChanging(ref bool? value);
        partial void OnNewToManagementChanged();
        partial void OnDrydockPeriodStartDateChanging(ref DateTime? value);
        partial void OnDrydockPeriodStartDateChanged();
        partial void OnDrydockPeriodEndDateChanging(ref DateTime? value);
        partial void OnDrydockPeriodEndDateChanged();
        partial void OnDrydockPortNameChanging(ref String value);
        partial void OnDrydockPortNameChanged();
        partial void OnDrydockPortCountryCodeChanging(ref String value);
        partial void OnDrydockPortCountryCodeChanged();
        partial void OnDrydockPortAlertAddedChanging(ref bool value);
        partial void OnDrydockPortAlertAddedChanged();

        /// <summary>
        /// Wraps an existing entity with dirty tracking switched on from the start.
        /// </summary>
        public SentinelDashboardVesselDetailViewModel(SentinelDashboardVesselDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes isNew false because the entity is supplied. Only OnInitialised runs on this path;
        /// OnCreated is not called.
        /// </summary>
        public SentinelDashboardVesselDetailViewModel(SentinelDashboardVesselDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Shorthand for wrapping a new empty entity with dirty tracking switched on.
        /// </summary>
        public SentinelDashboardVesselDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
