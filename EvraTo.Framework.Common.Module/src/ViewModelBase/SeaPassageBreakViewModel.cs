/*
 * View model for one break in a sea passage. Most properties read and write through to the wrapped
 * SeaPassageBreak entity, marking it dirty and raising notifications, while a few derived values
 * live only here. The break length is held in linked forms: the hours.minutes decimal BreakTimeD,
 * the split BreakTimeHours and BreakTimeMinutes with the TimeSpan BreakTime, and the string
 * SpbOutServ on the entity, and setting one cascades into the next. Validation rules keep the
 * break inside the window from PrevReportDate to CurrentNoonDate and bound its length and drifted
 * distance. Fuel consumption rows are copied into entity attributes and per-fuel totals before
 * save, and one off-hire incident report can be created, linked, opened or removed through
 * navigation dialogs whose callbacks set LinkedOffhireIncident.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using DTO = EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.LinkHazocc;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
using Constants = EvraTo.Framework.Common.ModuleNavigation.Common.Constants;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SeaPassageBreakViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.DtoClasses.SeaPassageBreak>
    {
        /// <summary>
        /// Backing field of AlreadyLinekedIncident; it is filled only when a link that carries a
        /// VmaId is dropped.
        /// </summary>
        private HazoccLinkResponseViewModel _alreadyLinekedIncident;

        #region Events
        /// <summary>
        /// Raised when PlkIdBreakInPassageType takes a new value, after IsDuplicate has been reset
        /// to false.
        /// </summary>
        public event EventHandler BreakTypeChanged;
        /// <summary>
        /// Raised when BreakTime takes a new value, before SpbOutServ is reformatted from the split
        /// hours and minutes.
        /// </summary>
        public event EventHandler BreakTimeChanged;
        /// <summary>
        /// Raised when OutDistance takes a new value.
        /// </summary>
        public event EventHandler BreakDistanceChanged;
        /// <summary>
        /// Raised at the end of OnIsOutOfServiceChanged, after the off-hire flags, link and type
        /// have been updated.
        /// </summary>
        public event EventHandler IsOutOfServiceChanged;
        /// <summary>
        /// Raised from OnIsDeletedChanged.
        /// </summary>
        public event EventHandler IsDeletedChanged;
        /// <summary>
        /// Cleared in Cleanup together with RaiseCommandChanges, so the owner's delegates are
        /// released with this view model.
        /// </summary>
        public Action<BunkeringFuelAdditionalColumn> OnFuelValuesChanged;
        /// <summary>
        /// Invoked from OnIsDirtyChanged each time the dirty state changes, before the base class
        /// handles it.
        /// </summary>
        public Action RaiseCommandChanges;
        public Action OnOffHireLinkedUpdated;
        /// <summary>
        /// Filled by GetIncidentTypes; CreateOffhireIncident reads the link-child setting of the
        /// hazardous occurrences type from it.
        /// </summary>
        private List<HazOccReportViewModel> _incidentTypes;
        private String _vesselName;
        private String _parentId;
        /// <summary>
        /// Upper limit for OutDistance in its validation rule; the lower limit is the literal -600.
        /// </summary>
        private const float MAX_DRIFTED_DISTANCE = 600f;
        #endregion Events
        #region Public Properties
        /// <summary>
        /// Links taken out of the active slot; AddPreviousItemToList appends each with IsDeleted
        /// set, and Cleanup clears the list.
        /// </summary>
        public List<BreakInPassageLinksViewModel> Links;

        private bool _isEditMode;
        public String LocalID;
        /// <summary>
        /// Entity-backed properties in this class share one pattern: with no Entity the getter
        /// returns null or the default and the setter does nothing, not even notify; a different
        /// value is written to Entity, marks the view model dirty through AddConditionalIsDirty and
        /// runs any change hook; the notification is raised even when the value was equal. Here the
        /// hook is OnBreakTimeChanged.
        /// </summary>
        public Nullable<TimeSpan> BreakTime
        {
            get { return Entity != null ? Entity.BreakTime : default(Nullable<TimeSpan>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BreakTime, value))
                    {
                        Entity.BreakTime = value;
                        this.AddConditionalIsDirty();
                        this.OnBreakTimeChanged();
                    }
                    this.RaisePropertyChanged(() => this.BreakTime);
                }
            }
        } 
        private Nullable<int> _breakTimeHours;
        /// <summary>
        /// Whole-hours part of BreakTimeD, set by OnBreakTimeDChanged; as an auto-property it
        /// raises no notification and never marks the model dirty.
        /// </summary>
        public Nullable<int> BreakTimeHours { get; set; }
        private Nullable<int> _breakTimeMinutes;
        /// <summary>
        /// Minutes part of BreakTimeD, taken from its two decimal places, so 3.15 gives 15; values
        /// above 59 are caught by the BreakTimeD rule.
        /// </summary>
        public Nullable<int> BreakTimeMinutes { get; set; }
        private Nullable<decimal> _breakTimeD;
        /// <summary>
        /// Break length as an hours.minutes decimal held only in the view model: the two digits
        /// after the point are minutes, not a fraction of an hour, so 2.30 means two and a half
        /// hours. Set returns true only for a new value, and then OnBreakTimeDChanged rebuilds the
        /// split parts, BreakTime and, through it, SpbOutServ.
        /// </summary>
        public Nullable<decimal> BreakTimeD
        {
            get { return _breakTimeD.HasValue ? _breakTimeD : default(Nullable<decimal>); }
            set
            {
                if (this.Set(() => this.BreakTimeD,ref _breakTimeD, value))
                {
                    this._breakTimeD = value;
                    this.AddConditionalIsDirty();
                    this.OnBreakTimeDChanged();
                }
            }
        }

        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedOffHireType;

        /// <summary>
        /// Set by AddLinkedOffhireIncident from this view model's ID when an off-hire report is
        /// linked, and copied into LinkedItemGuid.
        /// </summary>
        public System.Guid BreakGuid
        {
            get { return Entity != null ? Entity.BreakGuid : default(System.Guid); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BreakGuid, value))
                    {
                        Entity.BreakGuid = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.BreakGuid);
                }
            }
        }

        /// <summary>
        /// Filled by SetDataForSave through GetFloatValue from the attribute whose fuel type
        /// matches COEMARINEDIESELOIL.
        /// </summary>
        public Nullable<float> Do
        {
            get { return Entity != null ? Entity.Do : default(Nullable<float>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Do, value))
                    {
                        Entity.Do = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Do);
                }
            }
        }

        /// <summary>
        /// Filled by SetDataForSave through GetFloatValue from the attribute whose fuel type
        /// matches FUELOIL.
        /// </summary>
        public Nullable<float> Fo
        {
            get { return Entity != null ? Entity.Fo : default(Nullable<float>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Fo, value))
                    {
                        Entity.Fo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Fo);
                }
            }
        }

        
        /// <summary>
        /// Start of the break. Its change hook is the partial OnFromChanged, validation ties it to
        /// To, PrevReportDate and CurrentNoonDate, and CreateOffhireIncident passes it as the
        /// occurrence date of a new report.
        /// </summary>
        public Nullable<System.DateTime> From
        {
            get { return Entity != null ? Entity.From : default(Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.From, value))
                    {
                        Entity.From = value;
                        this.AddConditionalIsDirty();
                        this.OnFromChanged();
                    }
                    this.RaisePropertyChanged(() => this.From);
                }
            }
        }

        /// <summary>
        /// Filled by SetDataForSave through GetFloatValue from the attribute whose fuel type
        /// matches GASOLINE.
        /// </summary>
        public Nullable<float> Go
        {
            get { return Entity != null ? Entity.Go : default(Nullable<float>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Go, value))
                    {
                        Entity.Go = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Go);
                }
            }
        }        
        public Nullable<bool> IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        /// <summary>
        /// A value of 1 marks the break as off hire; any other value, null included, clears the
        /// off-hire options in OnIsOutOfServiceChanged. Validation requires a non-null value.
        /// </summary>
        public Nullable<byte> IsOutOfService
        {
            get { return Entity != null ? Entity.IsOutOfService : default(Nullable<byte>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsOutOfService, value))
                    {
                        Entity.IsOutOfService = value;
                        this.AddConditionalIsDirty();
                        this.OnIsOutOfServiceChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsOutOfService);
                }
            }
        }

        /// <summary>
        /// Filled by SetDataForSave straight from the attribute value of the LSNG fuel type,
        /// without GetFloatValue.
        /// </summary>
        public Nullable<decimal> Lng
        {
            get { return Entity != null ? Entity.Lng : default(Nullable<decimal>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Lng, value))
                    {
                        Entity.Lng = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Lng);
                }
            }
        }

        /// <summary>
        /// Filled by SetDataForSave through GetFloatValue from the attribute whose fuel type
        /// matches LOWSULPHURFUELOIL.
        /// </summary>
        public Nullable<float> Lsfo
        {
            get { return Entity != null ? Entity.Lsfo : default(Nullable<float>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Lsfo, value))
                    {
                        Entity.Lsfo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Lsfo);
                }
            }
        }

        /// <summary>
        /// Drifted distance, validated to lie from -600 to MAX_DRIFTED_DISTANCE inclusive; a change
        /// raises BreakDistanceChanged.
        /// </summary>
        public Nullable<float> OutDistance
        {
            get { return Entity != null ? Entity.OutDistance : default(Nullable<float>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OutDistance, value))
                    {
                        Entity.OutDistance = value;
                        this.AddConditionalIsDirty();
                        this.OnOutDistanceChanged();
                    }
                    this.RaisePropertyChanged(() => this.OutDistance);
                }
            }
        }

        /// <summary>
        /// Filled by SetDataForSave straight from the attribute value of the LNGCARGO fuel type.
        /// </summary>
        public Nullable<decimal> SpbLngcargo
        {
            get { return Entity != null ? Entity.SpbLngcargo : default(Nullable<decimal>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SpbLngcargo, value))
                    {
                        Entity.SpbLngcargo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SpbLngcargo);
                }
            }
        }

        /// <summary>
        /// End of the break; its change hook is the partial OnToChanged, and validation requires it
        /// after From and inside the report window.
        /// </summary>
        public Nullable<System.DateTime> To
        {
            get { return Entity != null ? Entity.To : default(Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.To, value))
                    {
                        Entity.To = value;
                        this.AddConditionalIsDirty();
                        this.OnToChanged();
                    }
                    this.RaisePropertyChanged(() => this.To);
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, the partial OnApprovedHrsChanging hook gets the incoming
        /// value by ref before the comparison, so it can alter what is stored. SetBreakTimeD seeds
        /// it with the same hours.minutes figure as BreakTimeD.
        /// </summary>
        public Nullable<decimal> ApprovedHrs
        {
            get { return Entity != null ? Entity.ApprovedHrs : default(Nullable<decimal>); }
            set
            {
                if (Entity != null)
                {
                    this.OnApprovedHrsChanging(ref value);
                    if (!Object.Equals(Entity.ApprovedHrs, value))
                    {
                        Entity.ApprovedHrs = value;
                        this.AddConditionalIsDirty();
                        this.OnApprovedHrsChanged();
                    }
                    this.RaisePropertyChanged(() => this.ApprovedHrs);
                }
            }
        }

        /// <summary>
        /// Notifies listeners first, then keeps the persisted SpbOutServ text in step with the
        /// split hours and minutes, and clears IsStoppageExceeded so its BreakTimeD error lasts
        /// only until the break time changes.
        /// </summary>
        private void OnBreakTimeChanged()
        {
            if (BreakTimeChanged != null)
            {
                BreakTimeChanged(this, EventArgs.Empty);
            }
            // Two-digit padding: 3 hours 5 minutes gives "03:05", while 125 hours keeps all digits
            // as "125:00". A null BreakTimeD or a missing part gives "00:00", which
            // OnBreakTimeDChanged also produces for a moment when it resets BreakTime to null
            // before the parts are set.
            SpbOutServ = BreakTimeD == null || !BreakTimeHours.HasValue || !BreakTimeMinutes.HasValue ? "00:00" : BreakTimeHours.Value.ToString("0#") + ":" + BreakTimeMinutes.Value.ToString("0#");
            IsStoppageExceeded = false;
        }

        private void OnIsDeletedChanged()
        {
            if (IsDeletedChanged != null)
            {
                IsDeletedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only the value 1 turns on IsOffHireRequired; every other value turns off the off-hire,
        /// create and link options and drops the linked report.
        /// </summary>
        private void OnIsOutOfServiceChanged()
        {
            if (IsOutOfService != null && IsOutOfService == 1)
            {
                IsOffHireRequired = true;
            }
            else
            {
                IsOffHireRequired = false;
                IsCreateIncidentReport = false;
                IsLinkIncidentReport = false;
                // A link with a VmaId on a break that has an SpbId is marked deleted and parked in
                // AlreadyLinekedIncident so its removal travels with the save; any other link is
                // simply discarded.
                if (LinkedOffhireIncident != null && !string.IsNullOrWhiteSpace(LinkedOffhireIncident.VmaId) && !string.IsNullOrWhiteSpace(SpbId))
                {
                    LinkedOffhireIncident.IsDeleted = true;
                    AlreadyLinekedIncident = LinkedOffhireIncident;
                    LinkedOffhireIncident = null;
                }
                else
                {
                    LinkedOffhireIncident = null;
                }
            }
            // Cleared on every change, including a switch to 1, so the off-hire type must be
            // picked again afterwards.
            PlkIdOffHireType = null;
            SelectedOffHireType = null;
            if (IsOutOfServiceChanged != null)
            {
                IsOutOfServiceChanged(this, EventArgs.Empty);
            }
        }

        private void OnOutDistanceChanged()
        {
            if (BreakDistanceChanged != null)
            {
                BreakDistanceChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clears IsDuplicate before raising BreakTypeChanged, so the duplicate message on type,
        /// From and To disappears until IsDuplicate is set again.
        /// </summary>
        private void OnPlkIdBreakInPassageTypeChanged()
        {
            IsDuplicate = false;
            if (BreakTypeChanged != null)
            {
                BreakTypeChanged(this, EventArgs.Empty);
            }
        }

        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedBreakType;

        private bool _isDuplicate;

        private bool _isStoppageExceeded;

        private EvraTo.Contracts.Custom.VoyageReporting.PosActivityType _selectedReason;

        private Nullable<DateTime> _prevReportDate;

        private Nullable<DateTime> _currentNoonDate;

        private Nullable<DateTime> _seaPassageStartDate;

        private Nullable<DateTime> _seaPassageEndDate;

        private Nullable<DateTime> _charterStartDate;

        private Nullable<DateTime> _charterEndDate;

        private String _chartererName;
        private String _activityName;
        private String _charterNumber;
        private Boolean _isVesselLoadedFlag;
        private String _chtId;
        private Nullable<TimeSpan> _businessTime;


        private String _voyageNumber;
        private Boolean _isDriftedDistanceMandatory;
        private Guid _linkedItemGuid;
        private Boolean _isLinkOptionSelected;
        public string VesName;
        private BreakInPassageLinksViewModel _activeLink;
        private List<PortEventAttributeDetail> _fuelConsumption;
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<PortEventAttributeDetail> _consumptionColumns;
        private bool _isCreateIncidentReport;
        private bool _isLinkIncidentReport;
        private HazoccLinkResponseViewModel _linkedOffhireIncident;
        private HazoccLinkResponseViewModel _alreadyLinkedIncident;
        private bool _isOffHireRequired;
        private bool _isEquipmentRequired;
        private RelayCommand _navigateToHazoccCommand;
        private RelayCommand _editOffhireIncidentCommand;
        #endregion Public Properties

        #region Commands

        public RelayCommand NavigateToHazoccCommand
        {
            get
            {
                return _navigateToHazoccCommand ?? (_navigateToHazoccCommand = new RelayCommand(this.NavigateToHazocc));
            }
        }

        public RelayCommand EditOffhireIncidentCommand
        {
            get
            {
                return _editOffhireIncidentCommand ?? (_editOffhireIncidentCommand = new RelayCommand(this.LinkHazOcc));
            }
        }

        #endregion Commands

        #region Protected Methods
        /// <summary>
        /// Save hook for the base wrapper: sends the entity to SaveBreakInPassage on the vessel
        /// core service with the given cancellation token and returns that task as is.
        /// </summary>
        protected override Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<SeaPassageBreak>> ExecuteSave(SeaPassageBreak entity, System.Threading.CancellationToken token)
        {
            return this.VMService.DataService.VesselServiceCoreAPI.SaveBreakInPassage(entity, token);
        }

        /// <summary>
        /// Lets the owner refresh its commands before the base class handles the dirty change.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (this.RaiseCommandChanges != null)
                this.RaiseCommandChanges();

            base.OnIsDirtyChanged();
        }
        #endregion Protected Methods
        #region Methods

        #endregion Methods

        /// <summary>
        /// Splits BreakTimeD through its text form: 3.15 becomes "3.15", the part before the point
        /// gives 3 hours, and (3.15 - 3) * 100 gives 15 minutes, so BreakTime is 3 h 15 min. A
        /// value with no point, such as 5, gives 5 h 0 min. Minutes are not bounded here: 3.75
        /// yields 75 minutes and a TimeSpan of 4 h 15 min, left for the BreakTimeD rule to reject.
        /// </summary>
        private void OnBreakTimeDChanged()
        {
            // Multiplier that turns the two decimal places into minutes; it is not an hour count.
            var hours = 100;
            BreakTimeHours = null;
            BreakTimeMinutes = null;
            // Parts are cleared and BreakTime reset first, so a null BreakTimeD leaves all three
            // empty; the parts must be set before BreakTime because its change hook formats
            // SpbOutServ from them.
            BreakTime = null;
            if (BreakTimeD != null)
            {
                // InvariantCulture keeps the decimal separator as '.', which the Contains and
                // IndexOf checks rely on; rounding to two places keeps the minutes to two digits.
                var temp = Math.Round(BreakTimeD.Value, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                if (temp.Contains("."))
                {
                    var indexValue = temp.IndexOf(".");
                    BreakTimeHours = Convert.ToInt32(temp.Substring(0, indexValue));
                    var time = (BreakTimeD - BreakTimeHours);
                    // Minutes use the unrounded BreakTimeD, and Convert.ToInt32 rounds the product
                    // to the nearest whole number.
                    BreakTimeMinutes = Convert.ToInt32(time * hours);
                }
                else
                {
                    BreakTimeHours = Convert.ToInt32(temp);
                    BreakTimeMinutes = 00;
                }
                BreakTime = new TimeSpan(BreakTimeHours.Value, BreakTimeMinutes.Value, 0);
            }
        }
        

        /// <summary>
        /// Reverse of the SpbOutServ formatting: "03:15" gives 3 + 15 * 0.01 = 3.15, which is
        /// assigned to BreakTimeD and so cascades back into the parts and BreakTime. Exactly two
        /// characters are read after the colon, so the text needs two minute digits there; text
        /// without a colon is parsed as a plain decimal in the current culture, and blank text
        /// gives null.
        /// </summary>
        private void GetBreakTime()
        {
            BreakTimeD = string.IsNullOrWhiteSpace(SpbOutServ) ? default(Nullable<decimal>) : SpbOutServ.Contains(":") ? (decimal?)(Convert.ToInt32(SpbOutServ.Substring(0,SpbOutServ.IndexOf(":") )) + (Convert.ToInt32(SpbOutServ.Substring(SpbOutServ.IndexOf(":") + 1, 2))) * 0.01) : Convert.ToDecimal(SpbOutServ); 
        }

        /// <summary>
        /// Derives the break length from From and To in the hours.minutes form. For example, 08:00
        /// to 11:15 gives 3.15. The whole hours count the days too, so a span of 25 h 30 min gives
        /// 25.30. Nothing is set unless both dates exist and From is before To. ApprovedHrs starts
        /// out equal to the derived break time.
        /// </summary>
        private void SetBreakTimeD()
        {
            if (To != null && From != null && From < To)
            {
                var time = To - From;
                if (time != null)
                {
                    double hours = Math.Floor(time.Value.TotalHours);
                    // Only the minutes component is used, so seconds are dropped: a span of 2 h 10
                    // min 45 s gives 2.10.
                    double min = time.Value.Minutes;
                    // Setting BreakTimeD rebuilds BreakTime and SpbOutServ through
                    // OnBreakTimeDChanged; ApprovedHrs then passes through its own changing hook.
                    BreakTimeD = Convert.ToDecimal(hours + (min / 100));
                    ApprovedHrs = Convert.ToDecimal(hours + (min / 100));
                }
            }
        }

        /// <summary>
        /// Registers one rule per property with the base class; each rule returns an error text or
        /// null, and inside a rule the conditions are tried top down, so only the first failing one
        /// is reported. Several rules read other properties such as IsDuplicate, PrevReportDate,
        /// CurrentNoonDate and BusinessTime, so their results depend on those being set before
        /// validation runs.
        /// </summary>
        private void AddValidations()
        {
            this.AddPropertyValidation(() => this.PlkIdBreakInPassageType, () =>
            {
                if (string.IsNullOrWhiteSpace(PlkIdBreakInPassageType))
                {
                    return "Break type cannot be blank";
                }
                else if (IsDuplicate == true)
                {
                    return "Break-In-Passage already added for the selected date and time.";
                }
                return null;
            });

            this.AddPropertyValidation(() => this.PlkIdOffHireType, () =>
            {
                if (string.IsNullOrWhiteSpace(PlkIdOffHireType))
                {
                    // An empty off-hire type is an error only when IsOutOfService is exactly 1.
                    return IsOutOfService == null || IsOutOfService.Value != 1 ? null : string.Format("{0} cannot be blank", "Off Hire Type");
                }
                return null;
            });

            this.AddPropertyValidation(() => this.To, () =>
            {
                if (To == null)
                {
                    return "To date cannot be blank.";
                }
                else if (To <= From && From != null)
                {
                    return string.Format("{0} cannot be less than or equal to {1}.", To.Value.ToString(Constants.ApplicationLongDateTimeFormat), From.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (PrevReportDate != null && To != null && To <= PrevReportDate)
                {
                    return string.Format("To date time cannot be less than or equal to {0}.", PrevReportDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (CurrentNoonDate != null && To != null && To > CurrentNoonDate)
                {
                    return string.Format("To date time cannot be greater than {0}.", CurrentNoonDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (IsDuplicate == true)
                {
                    return "Break-In-Passage already added for the selected date and time.";
                }
                return null;
            });

            this.AddPropertyValidation(() => this.From, () =>
            {
                if (From == null)
                {
                    return "From date cannot be blank.";
                }
                else if (From >= To && To != null)
                {
                    return string.Format("{0} cannot be greater than {1}.", From.Value.ToString(Constants.ApplicationLongDateTimeFormat), To.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (PrevReportDate != null && From != null && From < PrevReportDate)
                {
                    return string.Format("From date time cannot be less than {0}.", PrevReportDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (CurrentNoonDate != null && From != null && From >= CurrentNoonDate)
                {
                    return string.Format("From date time cannot be greater than or equal to {0}.", CurrentNoonDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                else if (IsDuplicate == true)
                {
                    return "Break-In-Passage already added for the selected date and time.";
                }
                return null;
            });

            this.AddPropertyValidation(() => this.BreakTimeD, () =>
            {
                if (BreakTimeD == null)
                {
                    return "Break time cannot be blank.";
                }
                else if (IsStoppageExceeded || (BusinessTime.HasValue && BreakTime.HasValue && BusinessTime.Value.TotalHours < BreakTime.Value.TotalHours))
                {
                    return  string.Format("Break hours cannot be greater than {0} Hrs.", BusinessTime.Value.TotalHours);
                }
                else if (BreakTimeHours != null && BreakTimeHours > 26)
                {
                    return "Break time cannot be greater than 26 Hrs.";
                }

                else if (BreakTimeMinutes != null && BreakTimeMinutes > 59)
                {
                    return "Break time minute value cannot be greater than 59.";
                }
                return null;
            });

            this.AddPropertyValidation(() => this.PlaId, () =>
            {
                if (string.IsNullOrWhiteSpace(PlaId))
                {
                    return "Reason cannot be blank.";
                }
                return null;
            });

            // Blank passes unless IsDriftedDistanceMandatory is set; a filled value must lie from
            // -600 to 600 inclusive, so 600 passes and 600.5 fails.
            this.AddPropertyValidation(() => this.OutDistance, () =>
            {
                if (OutDistance == null)
                {
                    if (IsDriftedDistanceMandatory)
                    {
                        return "Drifted distance cannot be blank";
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (OutDistance != null && OutDistance.Value > MAX_DRIFTED_DISTANCE)
                {
                    return string.Format("Drifted distance cannot be greater than {0}", MAX_DRIFTED_DISTANCE);
                }
                else if (OutDistance != null && OutDistance.Value < -600)
                {
                    return string.Format("Drifted distance cannot be less than {0}", -600);
                }
                return null;
            });

            this.AddPropertyValidation(() => this.IsOutOfService, () =>
            {
                if (IsOutOfService == null)
                {
                    return "Off Hire cannot be blank";
                }
                return null;
            });

            this.AddPropertyValidation(() => this.EquipmentName, () =>
            {
                // Two separate checks: a reason flagged EquipmentMandatory needs a name, and
                // choosing the link option needs a PtrId even when a name is typed.
                if (SelectedReason != null && SelectedReason.EquipmentMandatory == true)
                {
                    if (string.IsNullOrWhiteSpace(EquipmentName))
                    {
                        return "Equipment name cannot be blank";
                    }
                }
                if (IsLinkOptionSelected && string.IsNullOrWhiteSpace(PtrId))
                {
                    return "Equipment required for linking.";
                }
                return null;
            });

            this.AddPropertyValidation(() => this.Comments, () =>
            {
                if (string.IsNullOrWhiteSpace(Comments))
                {
                    return "Please enter comments.";
                }
                return null;
            });

        }

        /// <summary>
        /// Turns an attribute value into a float for the per-fuel totals. Null, unparsable text and
        /// any other type, such as int, give 0; text is trimmed and parsed as decimal in the
        /// current culture; decimal, double and float pass through decimal, so a double outside
        /// decimal's range makes Convert.ToDecimal throw OverflowException.
        /// </summary>
        private float GetFloatValue(object source)
        {
            if (source == null) {
                return 0;
            }
            else
            {
                if (source is String)
                {
                    decimal parsedData = default(decimal);
                    if (decimal.TryParse(source.ToString().Trim(), out parsedData))
                    {
                        return (float)parsedData;
                    }
                }
                else if (source is decimal || source is Double || source is float)
                {
                    return (float)(Convert.ToDecimal(source));
                }
                return 0;
            }
        }

        #region Public Methods 
        /// <summary>
        /// Prepares the entity before save. The attribute list is created if missing and replaced
        /// by a fresh copy of FuelConsumption when that list has rows; otherwise the existing
        /// attributes stay. The list is then read back to fill the per-fuel properties, so the
        /// totals always match the attributes that will be saved.
        /// </summary>
        public void SetDataForSave()
        {
            if (Entity!=null && Entity.FuelConsumptionsAttribute == null)
            {
                Entity.FuelConsumptionsAttribute = new List<POSSeaBreakAttributeData>();
            }
            List<PortEventAttributeDetail> fuelListToSave = FuelConsumption;
            if (fuelListToSave != null && fuelListToSave.Any() && Entity != null)
            {
                Entity.FuelConsumptionsAttribute = SetBrekInAttribute(fuelListToSave);
            }
            foreach (var item in Entity.FuelConsumptionsAttribute)
            {
                // Each row sets the property matched by its fuel-type key; rows of other types are
                // skipped, and when two rows share a type the later one wins. The float totals go
                // through GetFloatValue, the two LNG-related values keep the raw attribute value.
                if (item.PlkIdFuelType == EnumsHelper.GetKeyValue(FuelType.COEMARINEDIESELOIL))
                {
                    Do = GetFloatValue(item.SbaValue);
                }
                else if (item.PlkIdFuelType == EnumsHelper.GetKeyValue(FuelType.FUELOIL))
                {
                    Fo = GetFloatValue(item.SbaValue);
                }
                else if (item.PlkIdFuelType == EnumsHelper.GetKeyValue(FuelType.GASOLINE))
                {
                    Go = GetFloatValue(item.SbaValue);
                }
                else if (item.PlkIdFuelType == EnumsHelper.GetKeyValue(FuelType.LOWSULPHURFUELOIL))
                {
                    Lsfo = GetFloatValue(item.SbaValue);
                }
                else if (item.PlkIdFuelType == EnumsHelper.GetKeyValue(FuelType.LSNG))
                {
                    Lng = item.SbaValue;
                }
                else if (item.PlkIdFuelType == EnumsHelper.GetKeyValue(FuelType.LNGCARGO))
                {
                    SpbLngcargo = item.SbaValue;
                }
            }
        }

        /// <summary>
        /// Maps each consumption row to a new attribute record tied to this break's SpbId and
        /// VesId: PpeId becomes the record id and RobTypeId the fuel type. The deleted flag is
        /// carried over, so deleted rows stay in the list for the save; the input list is not
        /// changed.
        /// </summary>
        List<POSSeaBreakAttributeData> SetBrekInAttribute(List<PortEventAttributeDetail> fuelListToSave)
        {
            List<POSSeaBreakAttributeData> fuelAttributeListToSave = new List<POSSeaBreakAttributeData>();
            foreach (PortEventAttributeDetail item in fuelListToSave)
            {
                {
                    fuelAttributeListToSave.Add(new POSSeaBreakAttributeData()
                    {
                        SbaId = item.PpeId,
                        SpbId = SpbId,
                        VesId = VesId,
                        PlkIdFuelType = item.RobTypeId,
                        SbaValue = item.Value,
                        PlkIdAttribute = item.AttributeId,
                        SbaTankId = item.TankId,
                        SbaGradeId = item.GrdId,
                        SbaReason = item.Reason,
                        TankName = item.TankName,
                        GradeName = item.GradeName,
                        AttributeName = item.AttributeName,
                        IsReadOnly = item.IsReadOnly,
                        IsViewOnly=item.IsViewOnly,
                        TankCapacity = item.TankCapacity,
                        SortIndex = item.SortIndex,
                        FuelTypeName = item.FuelTypeName,
                        IsDeleted = item.IsDeleted,
                    });
                }
            }
            return fuelAttributeListToSave;
        }

        /// <summary>
        /// Replaces ConsumptionColumns with a new collection holding only the ROB attribute rows
        /// whose value is above zero; rows at zero or below and rows of other attributes are left
        /// out.
        /// </summary>
        public void SetFuelConsumptionColumns(List<PortEventAttributeDetail> fuelConsumption)
        {
            ConsumptionColumns = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<PortEventAttributeDetail>(NavigationContext);
            ConsumptionColumns.AddRange(fuelConsumption.Where(x => x.AttributeId == EnumsHelper.GetKeyValue(ConsumptionCategoryAttribute.ROB) && x.Value > 0));
        }

        /// <summary>
        /// Fills FuelTypeName on each consumption row in place from the first tank row with the
        /// same RobTypeId. Rows with no type or no matching tank keep their name, and nothing
        /// happens when either list is null or empty.
        /// </summary>
        public void SetFuelTypeName(List<PortEventAttributeDetail> fuelConsumption, List<PortEventAttributeDetail> tankList)
        {
            if (fuelConsumption != null && fuelConsumption.Any() && tankList != null && tankList.Any())
            {
                foreach (var fuel in fuelConsumption)
                {
                    if (fuel != null && !string.IsNullOrWhiteSpace(fuel.RobTypeId))
                    {
                        var tank = tankList.FirstOrDefault(x => x.RobTypeId == fuel.RobTypeId);
                        if (tank != null)
                        {
                            fuel.FuelTypeName = tank.FuelTypeName;
                        }
                    }
                }
            }
        }

        #endregion Public Methods
        /// <summary>
        /// Moves the active link into Links marked as deleted, creating the list on first use;
        /// ActiveLink is not cleared here, so the same object stays active and is also in Links.
        /// </summary>
        private void AddPreviousItemToList()
        {
            if (_activeLink != null)
            {
                if (Links == null)
                {
                    Links = new List<BreakInPassageLinksViewModel>();
                }
                _activeLink.IsDeleted = true;
                Links.Add(_activeLink);
            }
        }

        /// <summary>
        /// Opens the hazardous occurrences module filtered to the linked report's vessel and id,
        /// with its ship reference as search text; nothing happens when no report is linked.
        /// </summary>
        private void NavigateToHazocc()
        {
            if (LinkedOffhireIncident != null)
            {
                HazOcsParameter navigationParameter = new HazOcsParameter();
                navigationParameter.IncidentFilter.UserMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { Identifier = LinkedOffhireIncident.VesselId, UserMenuItemType = UserMenuItemType.Vessel };
                navigationParameter.IncidentFilter.VesselIds = new List<string> { LinkedOffhireIncident.VesselId };
                navigationParameter.IncidentFilter.IncidentIds = new List<string> { LinkedOffhireIncident.Identifier };
                // With an IncidentDate the window runs from that date to one month later; without
                // one it falls back to the report's own StartDate and EndDate.
                navigationParameter.IncidentFilter.StartDateTime =
                    LinkedOffhireIncident.IncidentDate == null ? LinkedOffhireIncident.StartDate == default(DateTime) ? default(DateTime) : LinkedOffhireIncident.StartDate : LinkedOffhireIncident.IncidentDate.Value;
                navigationParameter.IncidentFilter.EndDateTime =
                    LinkedOffhireIncident.IncidentDate == null ? LinkedOffhireIncident.EndDate == default(DateTime) ? default(DateTime) : LinkedOffhireIncident.EndDate : LinkedOffhireIncident.IncidentDate.Value.AddMonths(1);
                navigationParameter.HazOccSearchText = LinkedOffhireIncident.ShipReferenceNumber;
                this.VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(navigationParameter);
            }
        }

        /// <summary>
        /// Loads the report types, then opens the add-report dialog preset to the off-hire events
        /// type for this vessel and dated at From. The parent id is ParentId when set, else this
        /// view model's ID, and the link-child setting is read from the hazardous occurrences type,
        /// which the loaded list must contain. When the dialog saves it calls
        /// LinkCreatedOffhireIncident, which links the new report here. If no types load, no dialog
        /// opens.
        /// </summary>
        private async Task CreateOffhireIncident()
        {
            await GetIncidentTypes();
            if (_incidentTypes != null && _incidentTypes.Any())
            {
                HazOcsParameter navigationParameter = new HazOcsParameter()
                {
                    VesselId = VesId,
                    VesselName = _vesselName,
                    ParentId = !string.IsNullOrWhiteSpace(_parentId) ? _parentId : this.ID,
                    CanLinkChildHazoccReports = _incidentTypes.Where(x => x.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.HAZARDOUSOCCURRENCES)).FirstOrDefault().EnableLinkChildReport,
                    IncidentTypeId = EnumsHelper.GetKeyValue(HazOccReportCodes.OFFHIREEVENTS),
                    OnSaveRefreshOffhireLink = LinkCreatedOffhireIncident,
                    OccurenceDate = From,
                    IsFromVoyage = true,
                };
                this.VMService.ModuleNavigationService.HazOcs.NavigateAddIncidentReportDialog(this.NavigationContext, navigationParameter);
            }
        }

        /// <summary>
        /// Opens the single-select link dialog for a sea-passage-break to hazardous-occurrence
        /// association, with the current linked report preselected. The dialog does no final save
        /// and checks for an existing association; the chosen report comes back through
        /// AddLinkedOffhireIncident.
        /// </summary>
        private void LinkHazOcc()
        {
            LinkHazoccParameter navParameter = new LinkHazoccParameter()
            {
                ParentId = this.ID,
                LinkHazoccIds = LinkedOffhireIncident == null ? null : new List<string>() { LinkedOffhireIncident.Identifier },
                Request = new LinkHazzocRequest()
                {
                    AssociationType = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.SEABREAK_TO_HOIR,
                    RelatedEntity = VesselModuleAssociationTable.HAZARDOUSOCCURRENCE,
                    SourceEntity = VesselModuleAssociationTable.SEAPASSAGEBREAK,
                    SourceId = SpbId,
                    VesselId = VesId
                },
                IsFinalSave = false,
                IsSingleSelect = true,
                SelectedHazoccsToLink = AddLinkedOffhireIncident,
                IsOffhireType = true,
                IsCheckModuleAssociationAlreadyExists = true,
                VesselId = VesId,
                VlkIdAssociationType = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.SEABREAK_TO_HOIR)
            };

            this.VMService.ModuleNavigationService.Common.NavigateLinkHazoccDialogView(NavigationContext, navParameter);
        }

        /// <summary>
        /// Fetches the preview of one report by id, searching from a year before now to a month
        /// after, and links the first result through AddLinkedOffhireIncident. No request is sent
        /// while VesId is blank, and a cancelled call or empty result leaves the current link
        /// unchanged.
        /// </summary>
        private async Task GetCreatedOffhireIncidentAsync(string imrId)
        {
            HazOccPreviewRequest requestParameter = new HazOccPreviewRequest()
            {
                IncidentIds = new List<string>() { imrId },
                VesselId = VesId,
                StartDate = DateTime.Now.AddYears(-1),
                EndDate = DateTime.Now.AddMonths(1),
            };
            EvraTo.DataServices.Shared.Contracts.PagedRequest request = new EvraTo.DataServices.Shared.Contracts.PagedRequest
            {
                PageNumber = 1,
                PageSize = 0,
                TotalRecords = null
            };
            // Reuses the current token; unlike GetIncidentTypes it does not release and recreate
            // it.
            var token = this.GetCurrentCancellationToken();
            EvraTo.DataServices.Shared.PagedResponse<List<HazOccPreviewResponse>> response = null;
            try
            {
                if (requestParameter != null && !string.IsNullOrWhiteSpace(requestParameter.VesselId))
                {
                    response = await this.VMService.DataService.VesselHazoccService.GetHazOccPreviewPaged(requestParameter, request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
            }

            if (response != null && response.Result != null && response.Result.Any())
            {
                // Copies the preview fields of the first match into a link response and wraps it,
                // giving the same shape as a selection from the link dialog.
                HazoccLinkResponse res = new HazoccLinkResponse()
                {
                    Identifier = response.Result.FirstOrDefault().Identifier,
                    Type = response.Result.FirstOrDefault().Type,
                    TypeId = response.Result.FirstOrDefault().TypeId,
                    ShipReferenceNumber = response.Result.FirstOrDefault().ShipReferenceNumber,
                    VesselId = response.Result.FirstOrDefault().VesselId,
                    VesselName = response.Result.FirstOrDefault().VesselName,
                    CategoryId = response.Result.FirstOrDefault().CategoryId,
                    Category = response.Result.FirstOrDefault().Category,
                    Class = response.Result.FirstOrDefault().Class,
                    ClassId = response.Result.FirstOrDefault().ClassId,
                    Status = response.Result.FirstOrDefault().Status,
                    StatusId = response.Result.FirstOrDefault().StatusId,
                    IncidentDate = response.Result.FirstOrDefault().IncidentDate,
                    ActualSeverity = response.Result.FirstOrDefault().ActualSeverity,
                    ActualSeverityId = response.Result.FirstOrDefault().ActualSeverityId,
                    ParentCategory = response.Result.FirstOrDefault().ParentCategory,
                    ParentReportId = response.Result.FirstOrDefault().ParentReportId,
                    ParentShipReferenceNumber = response.Result.FirstOrDefault().ParentShipReferenceNumber
                };
                List<HazoccLinkResponseViewModel> selectedItem = new List<HazoccLinkResponseViewModel>();
                selectedItem.Add(new HazoccLinkResponseViewModel(res, NavigationContext));
                IEnumerable<HazoccLinkResponseViewModel> selectedOffhireIncident = selectedItem;
                AddLinkedOffhireIncident(selectedOffhireIncident);
            }
        }

        /// <summary>
        /// Takes the first selected report as the off-hire link, marks it as off hire and
        /// subscribes OnHazoccDeleted to its removal; a null or empty selection changes nothing.
        /// </summary>
        private void AddLinkedOffhireIncident(IEnumerable<HazoccLinkResponseViewModel> selectedOffhireIncident)
        {
            if (selectedOffhireIncident != null && selectedOffhireIncident.Any())
            {
                // Built from this view model's ID, which must therefore be a GUID string, and
                // mirrored into LinkedItemGuid.
                BreakGuid = new Guid(this.ID);
                LinkedItemGuid = BreakGuid;
                selectedOffhireIncident.FirstOrDefault().IsOffhireIncident = true;
                LinkedOffhireIncident = selectedOffhireIncident.FirstOrDefault();
                LinkedOffhireIncident.OnDeleted = OnHazoccDeleted;
            }
        }

        /// <summary>
        /// Handles removal of the linked report. When both the removed item and the current link
        /// carry a VmaId, the link is marked deleted and kept in AlreadyLinekedIncident for the
        /// save; otherwise it is just dropped and the off-hire choices are reset so a report is
        /// required again. Either way the view model ends up dirty.
        /// </summary>
        public void OnHazoccDeleted(HazoccLinkResponseViewModel selectedItem)
        {
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VmaId) && LinkedOffhireIncident != null && !string.IsNullOrWhiteSpace(LinkedOffhireIncident.VmaId))
            {
                LinkedOffhireIncident.IsDeleted = true;
                AlreadyLinekedIncident = LinkedOffhireIncident;
                LinkedOffhireIncident = null;
            }
            else
            {
                LinkedOffhireIncident = null;
                IsOffHireRequired = true;
                IsCreateIncidentReport = false;
                IsLinkIncidentReport = false;
            }
            if (!IsDirty)
            {
                this.AddIsDirty();
            }
        }

        /// <summary>
        /// Loads report types with a fresh cancellation token, releasing the previous one first,
        /// and keeps the busy flag until the call ends, cancellation included. A cancelled or empty
        /// result leaves _incidentTypes as it was; otherwise it is rebuilt with one view model per
        /// type.
        /// </summary>
        private async Task GetIncidentTypes()
        {
            base.AddIsBusy();
            base.ReleaseCurrentCancelationToken();
            var token = base.CreateCurrentCancelationToken();
            List<HazOccReport> incidentTypes = null;
            try
            {
                incidentTypes = await this.VMService.DataService.VesselHazoccService.GetHazoccReportTypes(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }
            if (incidentTypes != null && incidentTypes.Any())
            {
                _incidentTypes = new List<HazOccReportViewModel>();
                foreach (var type in incidentTypes)
                {
                    if (_incidentTypes != null)
                    {
                        _incidentTypes.Add(new HazOccReportViewModel(type, this.NavigationContext));
                    }
                }
            }
        }
        
        /// <summary>
        /// Detaches the handlers of the five events, drops the owner callbacks and lookup
        /// selections, clears the removed links and cleans up the active link, then runs the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            this.OnFuelValuesChanged = null;
            this.RaiseCommandChanges = null;
            if (BreakTimeChanged != null)
            {
                // Removing each delegate from the invocation list and then nulling the field
                // empties the event even when several handlers were attached.
                foreach (EventHandler del in BreakTimeChanged.GetInvocationList())
                {
                    BreakTimeChanged -= del;
                }
                BreakTimeChanged = null;
            }
            if (IsOutOfServiceChanged != null)
            {
                foreach (EventHandler del in IsOutOfServiceChanged.GetInvocationList())
                {
                    IsOutOfServiceChanged -= del;
                }
                IsOutOfServiceChanged = null;
            }
            if (IsDeletedChanged != null)
            {
                foreach (EventHandler del in IsDeletedChanged.GetInvocationList())
                {
                    IsDeletedChanged -= del;
                }
                IsDeletedChanged = null;
            }
            if (BreakDistanceChanged != null)
            {
                foreach (EventHandler del in BreakDistanceChanged.GetInvocationList())
                {
                    BreakDistanceChanged -= del;
                }
                BreakDistanceChanged = null;
            }
            if (BreakTypeChanged != null)
            {
                foreach (EventHandler del in BreakTypeChanged.GetInvocationList())
                {
                    BreakTypeChanged -= del;
                }
                BreakTypeChanged = null;
            }

            if (_selectedOffHireType != null)
            {
                _selectedOffHireType = null;
            }
            if (_selectedBreakType != null)
            {
                _selectedBreakType = null;
            }
            if (_selectedReason != null)
            {
                _selectedReason = null;
            }
            if (Links != null)
            {
                Links.Clear();
                Links = null;
            }
            if (ActiveLink != null)
            {
                ActiveLink.Cleanup();
                ActiveLink = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Partial hooks for From, To and ApprovedHrs; if no part of the class supplies a body, the
        /// calls do nothing.
        /// </summary>
        partial void OnFromChanged();
        partial void OnToChanged();
        partial void OnApprovedHrsChanging(ref Nullable<decimal> value);
        partial void OnApprovedHrsChanged();

        /// <summary>
        /// Passed to the add-report dialog by CreateOffhireIncident.
        /// </summary>
        public String VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        /// <summary>
        /// Parent id for a newly created off-hire report; when blank, CreateOffhireIncident uses
        /// this view model's ID.
        /// </summary>
        public String ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        /// <summary>
        /// Cleared together with PlkIdOffHireType whenever IsOutOfService changes.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedOffHireType
        {
            get { return _selectedOffHireType; }
            set
            {
                _selectedOffHireType = value;
                RaisePropertyChanged(() => SelectedOffHireType);
            }
        }

        /// <summary>
        /// Set from outside; while true the type, From and To rules all report the duplicate
        /// message. A break type change resets it to false.
        /// </summary>
        public bool IsDuplicate
        {
            get { return _isDuplicate; }
            set
            {
                _isDuplicate = value;
                RaisePropertyChanged(() => IsDuplicate);
            }
        }

        /// <summary>
        /// While true the BreakTimeD rule reports the business-time limit; any BreakTime change
        /// resets it.
        /// </summary>
        public bool IsStoppageExceeded
        {
            get { return _isStoppageExceeded; }
            set
            {
                _isStoppageExceeded = value;
                RaisePropertyChanged(() => IsStoppageExceeded);
            }
        }

        /// <summary>
        /// Its EquipmentMandatory flag decides whether EquipmentName is required.
        /// </summary>
        public EvraTo.Contracts.Custom.VoyageReporting.PosActivityType SelectedReason
        {
            get { return _selectedReason; }
            set
            {
                _selectedReason = value;
                RaisePropertyChanged(() => SelectedReason);
            }
        }

        /// <summary>
        /// Lower bound of the window in the From and To rules; null turns that bound off.
        /// </summary>
        public Nullable<DateTime> PrevReportDate
        {
            get { return _prevReportDate; }
            set
            {
                _prevReportDate = value;
                RaisePropertyChanged(() => PrevReportDate);
            }
        }

        /// <summary>
        /// Upper bound of the window in the From and To rules; null turns that bound off.
        /// </summary>
        public Nullable<DateTime> CurrentNoonDate
        {
            get { return _currentNoonDate; }
            set
            {
                _currentNoonDate = value;
                RaisePropertyChanged(() => CurrentNoonDate);
            }
        }

        /// <summary>
        /// Upper limit for BreakTime in the BreakTimeD rule; null skips the comparison unless
        /// IsStoppageExceeded is set.
        /// </summary>
        public Nullable<TimeSpan> BusinessTime
        {
            get { return _businessTime; }
            set
            {
                _businessTime = value;
                RaisePropertyChanged(() => BusinessTime);
            }
        }

        /// <summary>
        /// When true a blank OutDistance fails validation.
        /// </summary>
        public Boolean IsDriftedDistanceMandatory
        {
            get { return _isDriftedDistanceMandatory; }
            set
            {
                _isDriftedDistanceMandatory = value;
                RaisePropertyChanged(() => IsDriftedDistanceMandatory);
            }
        }

        /// <summary>
        /// Set to BreakGuid when an off-hire report is linked.
        /// </summary>
        public Guid LinkedItemGuid
        {
            get { return _linkedItemGuid; }
            set
            {
                _linkedItemGuid = value;
                RaisePropertyChanged(() => LinkedItemGuid);
            }
        }

        /// <summary>
        /// When true the EquipmentName rule requires a PtrId.
        /// </summary>
        public Boolean IsLinkOptionSelected
        {
            get { return _isLinkOptionSelected; }
            set
            {
                _isLinkOptionSelected = value;
                RaisePropertyChanged(() => IsLinkOptionSelected);
            }
        }

        /// <summary>
        /// The link currently being edited; AddPreviousItemToList copies it into Links as deleted
        /// and Cleanup cleans it up.
        /// </summary>
        public BreakInPassageLinksViewModel ActiveLink
        {
            get { return _activeLink; }
            set
            {
                _activeLink = value;
                RaisePropertyChanged(() => ActiveLink);
            }
        }

        /// <summary>
        /// Source rows for SetDataForSave; a non-empty list replaces the entity's fuel attributes.
        /// </summary>
        public List<PortEventAttributeDetail> FuelConsumption
        {
            get { return _fuelConsumption; }
            set
            {
                _fuelConsumption = value;
                RaisePropertyChanged(() => FuelConsumption);
            }
        }

        /// <summary>
        /// Built by SetFuelConsumptionColumns from the positive ROB rows.
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<PortEventAttributeDetail> ConsumptionColumns
        {
            get { return _consumptionColumns; }
            set
            {
                _consumptionColumns = value;
                RaisePropertyChanged(() => ConsumptionColumns);
            }
        }

        /// <summary>
        /// Turned off when the break stops being off hire or a link without a VmaId is removed.
        /// </summary>
        public bool IsCreateIncidentReport
        {
            get { return _isCreateIncidentReport; }
            set
            {
                _isCreateIncidentReport = value;
                RaisePropertyChanged(() => IsCreateIncidentReport);
            }
        }

        /// <summary>
        /// Turned off when the break stops being off hire or a link without a VmaId is removed.
        /// </summary>
        public bool IsLinkIncidentReport
        {
            get { return _isLinkIncidentReport; }
            set
            {
                _isLinkIncidentReport = value;
                RaisePropertyChanged(() => IsLinkIncidentReport);
            }
        }

        /// <summary>
        /// The single off-hire report linked to this break: set by AddLinkedOffhireIncident, read
        /// by the navigation and link commands, and cleared when IsOutOfService leaves 1 or the
        /// report is removed.
        /// </summary>
        public HazoccLinkResponseViewModel LinkedOffhireIncident
        {
            get { return _linkedOffhireIncident; }
            set
            {
                _linkedOffhireIncident = value;
                RaisePropertyChanged(() => LinkedOffhireIncident);
            }
        }

        /// <summary>
        /// Turned on when IsOutOfService becomes 1 or a link without a VmaId is removed, and off
        /// for any other IsOutOfService value.
        /// </summary>
        public bool IsOffHireRequired
        {
            get { return _isOffHireRequired; }
            set
            {
                _isOffHireRequired = value;
                RaisePropertyChanged(() => IsOffHireRequired);
            }
        }

        /// <summary>
        /// Stamped on each fuel attribute record and sent as the source id of the link request;
        /// when IsOutOfService changes, a blank SpbId makes a removed link be discarded rather than
        /// kept as deleted.
        /// </summary>
        public string SpbId
        {
            get { return Entity == null ? default(string) : Entity.SpbId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpbId, value))
                    {
                        Entity.SpbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpbId);
                }
            }
        }

        /// <summary>
        /// Sent with fuel records and with link and create requests; GetCreatedOffhireIncidentAsync
        /// sends nothing while it is blank.
        /// </summary>
        public string VesId
        {
            get { return Entity == null ? default(string) : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        /// <summary>
        /// Stored break time text in "HH:MM" form; OnBreakTimeChanged writes it and GetBreakTime
        /// reads it back into BreakTimeD. Setting it directly does not update BreakTimeD.
        /// </summary>
        public string SpbOutServ
        {
            get { return Entity == null ? default(string) : Entity.SpbOutServ; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpbOutServ, value))
                    {
                        Entity.SpbOutServ = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpbOutServ);
                }
            }
        }

        /// <summary>
        /// A new value resets IsDuplicate and raises BreakTypeChanged; a blank value fails
        /// validation.
        /// </summary>
        public string PlkIdBreakInPassageType
        {
            get { return Entity == null ? default(string) : Entity.PlkIdBreakInPassageType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlkIdBreakInPassageType, value))
                    {
                        Entity.PlkIdBreakInPassageType = value;
                        AddConditionalIsDirty();
                        OnPlkIdBreakInPassageTypeChanged();
                    }
                    RaisePropertyChanged(() => PlkIdBreakInPassageType);
                }
            }
        }

        /// <summary>
        /// Required by validation only while IsOutOfService is 1, and cleared on every
        /// IsOutOfService change.
        /// </summary>
        public string PlkIdOffHireType
        {
            get { return Entity == null ? default(string) : Entity.PlkIdOffHireType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlkIdOffHireType, value))
                    {
                        Entity.PlkIdOffHireType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkIdOffHireType);
                }
            }
        }

        /// <summary>
        /// Reason id; validation rejects a blank value.
        /// </summary>
        public string PlaId
        {
            get { return Entity == null ? default(string) : Entity.PlaId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlaId, value))
                    {
                        Entity.PlaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlaId);
                }
            }
        }

        /// <summary>
        /// Required by the EquipmentName rule while IsLinkOptionSelected is true.
        /// </summary>
        public string PtrId
        {
            get { return Entity == null ? default(string) : Entity.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// Required when the selected reason is flagged EquipmentMandatory.
        /// </summary>
        public string EquipmentName
        {
            get { return Entity == null ? default(string) : Entity.EquipmentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentName);
                }
            }
        }

        /// <summary>
        /// Validation rejects blank or whitespace-only comments.
        /// </summary>
        public string Comments
        {
            get { return Entity == null ? default(string) : Entity.Comments; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        /// <summary>
        /// A saved off-hire link the user removed, kept as deleted so the save can drop it.
        /// </summary>
        public HazoccLinkResponseViewModel AlreadyLinekedIncident
        {
            get { return _alreadyLinekedIncident; }
            set
            {
                _alreadyLinekedIncident = value;
                RaisePropertyChanged(() => AlreadyLinekedIncident);
            }
        }

        /// <summary>
        /// Called by the add incident dialog with the id of the off-hire report it saved, so the
        /// new report is linked to this break.
        /// </summary>
        private async void LinkCreatedOffhireIncident(string incidentId)
        {
            // The link is set only after the preview fetch returns; until then
            // LinkedOffhireIncident keeps its earlier value.
            await GetCreatedOffhireIncidentAsync(incidentId);
        }
    }
}
