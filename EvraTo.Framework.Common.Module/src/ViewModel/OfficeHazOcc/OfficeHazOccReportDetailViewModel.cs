/*
 * Wraps an office hazardous-occurrence report detail entity so a bound view can edit it. Most
 * properties read and write straight through to Entity, while lookup lists, selections and
 * description texts live in view-model fields. Each entity-backed setter ignores writes while
 * Entity is null, lets an OnXChanging hook rewrite the incoming value, updates the entity and
 * marks it dirty only on a real change, and always raises PropertyChanged. Construction registers
 * validations and copies ReportDate into the editable ReportedDate; StartTasks then loads lookups,
 * picks the location list, prepares the parent-report lookup, normalises Daylight and clears the
 * dirty state, in that order. Before each service call, a fetch releases the shared current
 * cancellation token and creates a new one; the fetches in GetSelectedHazocc and
 * PopulateLookupsAsync also wrap their work in AddIsBusy and RemoveIsBusy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccReportDetailViewModel : BaseEntityWrapper<OfficeHazOccReportDetail>
    {
        #region Public Events

        /// <summary>
        /// Plain delegate fields rather than events, so any holder can replace or invoke them.
        /// RaiseIsBusyChanged invokes IsBusyChanged only when it is assigned, and Cleanup sets both
        /// fields to null so the subscribers' delegates are released.
        /// </summary>
        public Action IsBusyChanged;
        public Action ClearLocationDetails;

        #endregion

        #region Private Fields

        /// <summary>
        /// Editable nullable copy of Entity.ReportDate. OnInitialised fills it without marking
        /// dirty, and the ReportedDate setter copies later non-null values back to ReportDate.
        /// </summary>
        private DateTime? _reportedDate;
        private bool _isFleetManager;
        /// <summary>
        /// Report-type flags (passenger accident, near miss, observation, closed) read by IsMinor,
        /// PopulateLookupsAsync and the validations; this class never fills it, only reads it and
        /// clears it in Cleanup.
        /// </summary>
        private OfficeHazOccIncidentCommon _incidentCommon;
        private HazOccControlViewModel _hazOccLookup;
        private List<Lookup> _statuses;
        private Lookup _selectedReportStatus;
        private List<Lookup> _classificationLookup;
        private Lookup _selectedClassification;
        private string _classificationDesc;
        private List<Lookup> _genderList;
        private List<Lookup> _hazOccYesNoLoopUp;
        private string _severityDesc;
        /// <summary>
        /// Both location lists are filled by PopulateLookupsAsync, and SetReportedLocations exposes
        /// one of them through ReportLocations.
        /// </summary>
        private List<Lookup> _ashoreLocations;
        private List<Lookup> _onBoardLocations;
        private List<Lookup> _reportLocations;
        private Lookup _selectedLocation;
        private bool _isAshore;
        private bool _isOnBoard;
        private bool _isNight;
        #endregion
        #region Public Properties

        /// <summary>
        /// Template for every entity-backed property below. A null Entity yields null or a default
        /// value and turns writes into no-ops. The Changing hook can alter the value by ref, and
        /// dirty marking plus the Changed hook run only when object.Equals reports a difference.
        /// PropertyChanged is raised even when nothing changed, so a rejected edit snaps the bound
        /// control back to the stored value.
        /// </summary>
        public string ImrId
        {
            get { return (Entity != null ? Entity.ImrId : null); }
            set
            {
                if (Entity is null) return;
                OnImrIdChanging(ref value);
                if (!object.Equals(Entity.ImrId, value))
                {
                    Entity.ImrId = value;
                    AddConditionalIsDirty();
                    OnImrIdChanged();
                }
                RaisePropertyChanged(() => ImrId);
            }
        }

        /// <summary>
        /// Returns default(DateTime), which is DateTime.MinValue, when there is no entity. Example:
        /// setting a time later than DateTime.Now makes OnIncidentDateChanging swap in the current
        /// IncidentDate, so the values are equal, nothing becomes dirty, and only PropertyChanged
        /// fires to restore the view.
        /// </summary>
        public DateTime IncidentDate
        {
            get { return (Entity == null ? new DateTime() : Entity.IncidentDate); }
            set
            {
                if (Entity is null) return;
                OnIncidentDateChanging(ref value);
                if (!object.Equals(Entity.IncidentDate, value))
                {
                    Entity.IncidentDate = value;
                    AddConditionalIsDirty();
                    OnIncidentDateChanged();
                }
                RaisePropertyChanged(() => IncidentDate);
            }
        }

        /// <summary>
        /// Also written by SelectedClassification and checked by the ClassificationId validation;
        /// OnIncidentDateChanged uses it to decide whether to re-fetch ClassificationDesc.
        /// </summary>
        public string ClassificationId
        {
            get { return (Entity != null ? Entity.ClassificationId : null); }
            set
            {
                if (Entity is null) return;
                OnClassificationIdChanging(ref value);
                if (!object.Equals(Entity.ClassificationId, value))
                {
                    Entity.ClassificationId = value;
                    AddConditionalIsDirty();
                    OnClassificationIdChanged();
                }
                RaisePropertyChanged(() => ClassificationId);
            }
        }

        public string SeverityId
        {
            get { return (Entity != null ? Entity.SeverityId : null); }
            set
            {
                if (Entity is null) return;
                OnSeverityIdChanging(ref value);
                if (!object.Equals(Entity.SeverityId, value))
                {
                    Entity.SeverityId = value;
                    AddConditionalIsDirty();
                    OnSeverityIdChanged();
                }
                RaisePropertyChanged(() => SeverityId);
            }
        }

        public string ReportTypeId
        {
            get { return (Entity != null ? Entity.ReportTypeId : null); }
            set
            {
                if (Entity is null) return;
                OnReportTypeIdChanging(ref value);
                if (!object.Equals(Entity.ReportTypeId, value))
                {
                    Entity.ReportTypeId = value;
                    AddConditionalIsDirty();
                    OnReportTypeIdChanged();
                }
                RaisePropertyChanged(() => ReportTypeId);
            }
        }

        public string VesselId
        {
            get { return (Entity != null ? Entity.VesselId : null); }
            set
            {
                if (Entity is null) return;
                OnVesselIdChanging(ref value);
                if (!object.Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                    OnVesselIdChanged();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string CreatedByName
        {
            get { return (Entity != null ? Entity.CreatedByName : null); }
            set
            {
                if (Entity is null) return;
                OnCreatedByNameChanging(ref value);
                if (!object.Equals(Entity.CreatedByName, value))
                {
                    Entity.CreatedByName = value;
                    AddConditionalIsDirty();
                    OnCreatedByNameChanged();
                }
                RaisePropertyChanged(() => CreatedByName);
            }
        }

        public string CreatedBy
        {
            get { return (Entity != null ? Entity.CreatedBy : null); }
            set
            {
                if (Entity is null) return;
                OnCreatedByChanging(ref value);
                if (!object.Equals(Entity.CreatedBy, value))
                {
                    Entity.CreatedBy = value;
                    AddConditionalIsDirty();
                    OnCreatedByChanged();
                }
                RaisePropertyChanged(() => CreatedBy);
            }
        }

        /// <summary>
        /// Nullable, so a missing entity reads as null rather than as a default date.
        /// </summary>
        public DateTime? CreatedOn
        {
            get { return (Entity == null ? new DateTime?() : Entity.CreatedOn); }
            set
            {
                if (Entity is null) return;
                OnCreatedOnChanging(ref value);
                if (!object.Equals(Entity.CreatedOn, value))
                {
                    Entity.CreatedOn = value;
                    AddConditionalIsDirty();
                    OnCreatedOnChanged();
                }
                RaisePropertyChanged(() => CreatedOn);
            }
        }

        public DateTime UpdatedOn
        {
            get { return (Entity == null ? new DateTime() : Entity.UpdatedOn); }
            set
            {
                if (Entity is null) return;
                OnUpdatedOnChanging(ref value);
                if (!object.Equals(Entity.UpdatedOn, value))
                {
                    Entity.UpdatedOn = value;
                    AddConditionalIsDirty();
                    OnUpdatedOnChanged();
                }
                RaisePropertyChanged(() => UpdatedOn);
            }
        }

        public string InvestigateRoleId
        {
            get { return (Entity != null ? Entity.InvestigateRoleId : null); }
            set
            {
                if (Entity is null) return;
                OnInvestigateRoleIdChanging(ref value);
                if (!object.Equals(Entity.InvestigateRoleId, value))
                {
                    Entity.InvestigateRoleId = value;
                    AddConditionalIsDirty();
                    OnInvestigateRoleIdChanged();
                }
                RaisePropertyChanged(() => InvestigateRoleId);
            }
        }

        public string ShipRefNo
        {
            get { return (Entity != null ? Entity.ShipRefNo : null); }
            set
            {
                if (Entity is null) return;
                OnShipRefNoChanging(ref value);
                if (!object.Equals(Entity.ShipRefNo, value))
                {
                    Entity.ShipRefNo = value;
                    AddConditionalIsDirty();
                    OnShipRefNoChanged();
                }
                RaisePropertyChanged(() => ShipRefNo);
            }
        }

        /// <summary>
        /// The SelectedReportStatus setter writes the chosen lookup's Identifier here;
        /// PopulateLookupsAsync matches the status list against this value to preselect an entry.
        /// </summary>
        public string ReportStatusId
        {
            get { return (Entity != null ? Entity.ReportStatusId : null); }
            set
            {
                if (Entity is null) return;
                OnReportStatusIdChanging(ref value);
                if (!object.Equals(Entity.ReportStatusId, value))
                {
                    Entity.ReportStatusId = value;
                    AddConditionalIsDirty();
                    OnReportStatusIdChanged();
                }
                RaisePropertyChanged(() => ReportStatusId);
            }
        }

        public DateTime? MsqDate
        {
            get { return (Entity == null ? new DateTime?() : Entity.MsqDate); }
            set
            {
                if (Entity is null) return;
                OnMsqDateChanging(ref value);
                if (!object.Equals(Entity.MsqDate, value))
                {
                    Entity.MsqDate = value;
                    AddConditionalIsDirty();
                    OnMsqDateChanged();
                }
                RaisePropertyChanged(() => MsqDate);
            }
        }

        public DateTime? FleetManagerDate
        {
            get { return (Entity == null ? new DateTime?() : Entity.FleetManagerDate); }
            set
            {
                if (Entity is null) return;
                OnFleetManagerDateChanging(ref value);
                if (!object.Equals(Entity.FleetManagerDate, value))
                {
                    Entity.FleetManagerDate = value;
                    AddConditionalIsDirty();
                    OnFleetManagerDateChanged();
                }
                RaisePropertyChanged(() => FleetManagerDate);
            }
        }

        public string FleetManagerComments
        {
            get { return (Entity != null ? Entity.FleetManagerComments : null); }
            set
            {
                if (Entity is null) return;
                OnFleetManagerCommentsChanging(ref value);
                if (!object.Equals(Entity.FleetManagerComments, value))
                {
                    Entity.FleetManagerComments = value;
                    AddConditionalIsDirty();
                    OnFleetManagerCommentsChanged();
                }
                RaisePropertyChanged(() => FleetManagerComments);
            }
        }

        public string FleetManager
        {
            get { return (Entity != null ? Entity.FleetManager : null); }
            set
            {
                if (Entity is null) return;
                OnFleetManagerChanging(ref value);
                if (!object.Equals(Entity.FleetManager, value))
                {
                    Entity.FleetManager = value;
                    AddConditionalIsDirty();
                    OnFleetManagerChanged();
                }
                RaisePropertyChanged(() => FleetManager);
            }
        }

        public string MsqComments
        {
            get { return (Entity != null ? Entity.MsqComments : null); }
            set
            {
                if (Entity is null) return;
                OnMsqCommentsChanging(ref value);
                if (!object.Equals(Entity.MsqComments, value))
                {
                    Entity.MsqComments = value;
                    AddConditionalIsDirty();
                    OnMsqCommentsChanged();
                }
                RaisePropertyChanged(() => MsqComments);
            }
        }

        public string Msq
        {
            get { return (Entity != null ? Entity.Msq : null); }
            set
            {
                if (Entity is null) return;
                OnMsqChanging(ref value);
                if (!object.Equals(Entity.Msq, value))
                {
                    Entity.Msq = value;
                    AddConditionalIsDirty();
                    OnMsqChanged();
                }
                RaisePropertyChanged(() => Msq);
            }
        }

        public string ReportTypeDescription
        {
            get { return (Entity != null ? Entity.ReportTypeDescription : null); }
            set
            {
                if (Entity is null) return;
                OnReportTypeDescriptionChanging(ref value);
                if (!object.Equals(Entity.ReportTypeDescription, value))
                {
                    Entity.ReportTypeDescription = value;
                    AddConditionalIsDirty();
                    OnReportTypeDescriptionChanged();
                }
                RaisePropertyChanged(() => ReportTypeDescription);
            }
        }

        public string VesselName
        {
            get { return (Entity != null ? Entity.VesselName : null); }
            set
            {
                if (Entity is null) return;
                OnVesselNameChanging(ref value);
                if (!object.Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                    OnVesselNameChanged();
                }
                RaisePropertyChanged(() => VesselName);
            }
        }

        public string MsqdisplayName
        {
            get { return (Entity != null ? Entity.MsqdisplayName : null); }
            set
            {
                if (Entity is null) return;
                OnMsqdisplayNameChanging(ref value);
                if (!object.Equals(Entity.MsqdisplayName, value))
                {
                    Entity.MsqdisplayName = value;
                    AddConditionalIsDirty();
                    OnMsqdisplayNameChanged();
                }
                RaisePropertyChanged(() => MsqdisplayName);
            }
        }

        public string FleetManDisplayName
        {
            get { return (Entity != null ? Entity.FleetManDisplayName : null); }
            set
            {
                if (Entity is null) return;
                OnFleetManDisplayNameChanging(ref value);
                if (!object.Equals(Entity.FleetManDisplayName, value))
                {
                    Entity.FleetManDisplayName = value;
                    AddConditionalIsDirty();
                    OnFleetManDisplayNameChanged();
                }
                RaisePropertyChanged(() => FleetManDisplayName);
            }
        }

        /// <summary>
        /// HazOccLookup_SelectedItemChanged writes this when the parent-report lookup selection
        /// changes, and GetSelectedHazocc reads it to load that report's preview.
        /// </summary>
        public string ParentReportId
        {
            get { return (Entity != null ? Entity.ParentReportId : null); }
            set
            {
                if (Entity is null) return;
                OnParentReportIdChanging(ref value);
                if (!object.Equals(Entity.ParentReportId, value))
                {
                    Entity.ParentReportId = value;
                    AddConditionalIsDirty();
                    OnParentReportIdChanged();
                }
                RaisePropertyChanged(() => ParentReportId);
            }
        }

        /// <summary>
        /// ReportedDate feeds this property, so a future value pushed from there is turned back by
        /// OnReportDateChanging while ReportedDate keeps it.
        /// </summary>
        public DateTime ReportDate
        {
            get { return (Entity == null ? new DateTime() : Entity.ReportDate); }
            set
            {
                if (Entity is null) return;
                OnReportDateChanging(ref value);
                if (!object.Equals(Entity.ReportDate, value))
                {
                    Entity.ReportDate = value;
                    AddConditionalIsDirty();
                    OnReportDateChanged();
                }
                RaisePropertyChanged(() => ReportDate);
            }
        }

        /// <summary>
        /// OnCloseDateChanging uses a lifted comparison: null &gt; DateTime.Now is false, so
        /// clearing the close date is always accepted, while a future date is replaced by the
        /// current CloseDate.
        /// </summary>
        public DateTime? CloseDate
        {
            get { return (Entity == null ? new DateTime?() : Entity.CloseDate); }
            set
            {
                if (Entity is null) return;
                OnCloseDateChanging(ref value);
                if (!object.Equals(Entity.CloseDate, value))
                {
                    Entity.CloseDate = value;
                    AddConditionalIsDirty();
                    OnCloseDateChanged();
                }
                RaisePropertyChanged(() => CloseDate);
            }
        }

        public string Description
        {
            get { return (Entity != null ? Entity.Description : null); }
            set
            {
                if (Entity is null) return;
                OnDescriptionChanging(ref value);
                if (!object.Equals(Entity.Description, value))
                {
                    Entity.Description = value;
                    AddConditionalIsDirty();
                    OnDescriptionChanged();
                }
                RaisePropertyChanged(() => Description);
            }
        }

        public string IncAct
        {
            get { return (Entity != null ? Entity.IncAct : null); }
            set
            {
                if (Entity is null) return;
                OnIncActChanging(ref value);
                if (!object.Equals(Entity.IncAct, value))
                {
                    Entity.IncAct = value;
                    AddConditionalIsDirty();
                    OnIncActChanged();
                }
                RaisePropertyChanged(() => IncAct);
            }
        }

        /// <summary>
        /// A real change runs OnPotentialSeverityChanged, which blanks SeverityDesc and starts
        /// fetching the new description.
        /// </summary>
        public string PotentialSeverity
        {
            get { return (Entity != null ? Entity.PotentialSeverity : null); }
            set
            {
                if (Entity is null) return;
                OnPotentialSeverityChanging(ref value);
                if (!object.Equals(Entity.PotentialSeverity, value))
                {
                    Entity.PotentialSeverity = value;
                    AddConditionalIsDirty();
                    OnPotentialSeverityChanged();
                }
                RaisePropertyChanged(() => PotentialSeverity);
            }
        }


        /// <summary>
        /// Unlike the properties above, Daylight, Ashore and LocationId call no Changing or Changed
        /// hooks, so nothing can alter or react to the value here.
        /// </summary>
        public bool? Daylight
        {
            get { return (Entity != null ? Entity.Daylight : null); }
            set
            {
                if (Entity is null) return;
                if (!object.Equals(Entity.Daylight, value))
                {
                    Entity.Daylight = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Daylight);
            }
        }

        public bool? Ashore
        {
            get { return (Entity != null ? Entity.Ashore : null); }
            set
            {
                if (Entity is null) return;
                if (!object.Equals(Entity.Ashore, value))
                {
                    Entity.Ashore = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Ashore);
            }
        }

        public string LocationId
        {
            get { return (Entity != null ? Entity.LocationId : null); }
            set
            {
                if (Entity is null) return;
                if (!object.Equals(Entity.LocationId, value))
                {
                    Entity.LocationId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LocationId);
            }
        }

        /// <summary>
        /// Night is when Daylight is false.
        /// </summary>
        public bool IsNight
        {
            // The setter only stores the flag and raises change notification; it does not write
            // Entity.Daylight. SetDaylight derives the flag from Daylight during loading.
            get { return _isNight; }
            set { Set(() => IsNight, ref _isNight, value); }
        }

        /// <summary>
        /// SetReportedLocations only ever sets one of IsAshore and IsOnBoard to true; it never
        /// clears the other flag.
        /// </summary>
        public bool IsAshore
        {
            get { return _isAshore; }
            set { Set(() => IsAshore, ref _isAshore, value); }
        }

        public bool IsOnBoard
        {
            get { return _isOnBoard; }
            set { Set(() => IsOnBoard, ref _isOnBoard, value); }
        }

        /// <summary>
        /// The shore or on-board locations, as the report was made ashore or on board.
        /// </summary>
        public List<Lookup> ReportLocations
        {
            get { return _reportLocations; }
            set { Set(() => ReportLocations, ref _reportLocations, value); }
        }

        /// <summary>
        /// The setter stores the selection only and does not write LocationId. SetReportedLocations
        /// assigns the backing field directly and raises the notification itself.
        /// </summary>
        public Lookup SelectedLocation
        {
            get { return _selectedLocation; }
            set { Set(() => SelectedLocation, ref _selectedLocation, value); }
        }

        public DateTime? ReportedDate
        {
            get { return _reportedDate; }
            set
            {
                // Set returns true only when the value actually changed, so OnReportedDateChanged,
                // which marks the form dirty, runs only for real edits.
                if (Set(() => ReportedDate, ref _reportedDate, value))
                {
                    OnReportedDateChanged();
                }
            }
        }

        public bool IsFleetManager
        {
            get { return _isFleetManager; }
            set
            {
                if (Set(() => IsFleetManager, ref _isFleetManager, value))
                {
                }
            }
        }

        public bool IsMinor
        {
            // True only when IncidentCommon exists and reports IsObservationOrNearMs, and
            // SeverityId is null, empty or equal to the Observation severity key. Example:
            // SeverityId null and IsObservationOrNearMs true gives true; the same values with
            // IncidentCommon null give false.
            get { return (string.IsNullOrEmpty(SeverityId) || SeverityId == EnumsHelper.GetKeyValue(HazOccReportSeverity.Observation)) && IncidentCommon != null && IncidentCommon.IsObservationOrNearMs; }
        }

        public OfficeHazOccIncidentCommon IncidentCommon
        {
            get { return _incidentCommon; }
            set { Set(() => IncidentCommon, ref _incidentCommon, value); }
        }
        /// <summary>
        /// Created once, in InitialiseHazoccLookup. Cleanup calls its own Cleanup and then sets it
        /// to null.
        /// </summary>
        public HazOccControlViewModel hazOccLookup
        {
            get { return _hazOccLookup; }
            set { Set(() => hazOccLookup, ref _hazOccLookup, value); }
        }
        public List<Lookup> Statuses
        {
            get { return _statuses; }
            set { Set(() => Statuses, ref _statuses, value); }
        }

        public Lookup SelectedReportStatus
        {
            get { return _selectedReportStatus; }
            set
            {
                // Writes ReportStatusId only when the selection changed to a non-null lookup.
                // Selecting null, or a lookup missing from the list, leaves the stored status id
                // untouched.
                if (Set(() => SelectedReportStatus, ref _selectedReportStatus, value))
                {
                    if (value != null)
                    {
                        ReportStatusId = value.Identifier;
                    }
                }
            }
        }

        public List<Lookup> ClassificationLookup
        {
            get { return _classificationLookup; }
            set { Set(() => ClassificationLookup, ref _classificationLookup, value); }
        }
        public Lookup SelectedClassification
        {
            get { return _selectedClassification; }
            set
            {
                // Copies the identifier and LongDescription from the backing field. The
                // ClassificationId write goes through its own setter, so it marks dirty only if
                // the id differs. During loading, GetClassificationDesc later replaces this
                // LongDescription text with the service description.
                if (Set(() => SelectedClassification, ref _selectedClassification, value))
                {
                    if (value != null)
                    {
                        ClassificationId = _selectedClassification.Identifier;
                        ClassificationDesc = _selectedClassification.LongDescription;
                    }
                }
            }
        }
        public string ClassificationDesc
        {
            get { return _classificationDesc; }
            set
            {
                Set(() => ClassificationDesc, ref _classificationDesc, value);
            }
        }
        public List<Lookup> GenderList
        {
            get { return _genderList; }
            set { Set(() => GenderList, ref _genderList, value); }
        }
        public List<Lookup> HazOccYesNoLoopUp
        {
            get { return _hazOccYesNoLoopUp; }
            set { Set(() => HazOccYesNoLoopUp, ref _hazOccYesNoLoopUp, value); }
        }
        public string SeverityDesc
        {
            get { return _severityDesc; }
            set
            {
                Set(() => SeverityDesc, ref _severityDesc, value);
            }
        }

        private bool IsValidReport
        {
            // True only when both VesselName and ReportTypeDescription are non-null; an empty
            // string still counts as present.
            get { return VesselName is not null && ReportTypeDescription is not null;}
        }

        #endregion

        #region Constructors

        /// <summary>
        /// A new empty OfficeHazOccReportDetail is wrapped, so Entity is never null straight after
        /// construction. OnCreated runs before OnInitialised, which registers validations.
        /// </summary>
        public OfficeHazOccReportDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OfficeHazOccReportDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region Public Methods
        public void OnInitialised()
        {
            // Validations are registered first, so the ReportedDate notification below is already
            // checked. The field is written directly so that OnReportedDateChanged does not run:
            // the form is not marked dirty, and nothing is written back to ReportDate.
            CreateValidations();
            _reportedDate = ReportDate;
            RaisePropertyChanged(() => ReportedDate);
        }

        public void OnIncidentDateChanging(ref DateTime value)
        {
            // The comparison includes the time of day, so any moment later than the current clock
            // is rejected by restoring the stored IncidentDate.
            if(value>DateTime.Now)
            {
                value = IncidentDate;
            }
        }

        public void OnIncidentDateChanged()
        {
            // The description is blanked first, so a stale text is not shown while the new one
            // loads. The fetch is discarded rather than awaited, so the setter returns at once.
            ClassificationDesc = string.Empty;
            if (!string.IsNullOrEmpty(ClassificationId))
            {
                _ = GetClassificationDesc();
            }
        }

        public void OnReportDateChanging(ref DateTime value)
        {
            if (value > DateTime.Now)
            {
                value = ReportDate;
            }
        }

        public void OnCloseDateChanging(ref DateTime? value)
        {
            // Null values pass this check, so only non-null future close dates are rejected.
            if( value > DateTime.Now)
            {
                value = CloseDate;
            }
        }
        public void OnPotentialSeverityChanged()
        {
            // GetSeverityDesc is async void and is not awaited; SeverityDesc stays empty until the
            // fetch completes, or remains empty if the fetch is cancelled.
            SeverityDesc = string.Empty;
            if (!string.IsNullOrEmpty(PotentialSeverity))
                GetSeverityDesc();
        }

        private async Task StartTasks()
        {
            // Lookups must finish loading first, because SetReportedLocations reads the location
            // lists that PopulateLookupsAsync fills. ClearIsDirty runs last, so any dirty marks
            // left by the loading writes are discarded. GetSelectedHazocc is not awaited, so it
            // may still be running when ClearIsDirty is called.
            await PopulateLookupsAsync();
            SetReportedLocations();
            InitialiseHazoccLookup();
            SetDaylight();
            ClearIsDirty();
        }

        /// <summary>
        /// Sets the location list and the matching IsAshore or IsOnBoard flag, and selects the
        /// saved location through the backing field, so loading does not mark the form dirty.
        /// </summary>
        private void SetReportedLocations()
        {
            // A null or false Ashore falls to the on-board branch. Example: Ashore null gives
            // ReportLocations = _onBoardLocations and IsOnBoard true.
            if (Ashore == true)
            {
                IsAshore = true;
                ReportLocations = _ashoreLocations;
            }
            else
            {
                ReportLocations = _onBoardLocations;
                IsOnBoard = true;
            }
            if (ReportLocations != null)
            {
                // Find returns null when LocationId is null or absent from the list, which leaves
                // no location selected.
                _selectedLocation = ReportLocations.Find(x => x.Identifier == LocationId);
                RaisePropertyChanged(() => this.SelectedLocation);
            }
        }

        /// <summary>
        /// Only a null or true Daylight is forced to true; a stored false, meaning night, is kept.
        /// The value is written to the entity directly, so loading does not mark the form dirty.
        /// </summary>
        private void SetDaylight()
        {
            if (Daylight ?? true)
            {
                Entity.Daylight = true;
                IsNight = false;
            }
            else
            {
                IsNight = true;
            }
        }

        private void InitialiseHazoccLookup()
        {
            if (hazOccLookup is null)
            {
                // Passes the vessel id, a start time twelve months before the current time, the
                // ImrId and the callback that copies a selection into ParentReportId.
                hazOccLookup = new HazOccControlViewModel(NavigationContext, VesselId, DateTime.Now.AddMonths(-12), ImrId, HazOccLookup_SelectedItemChanged);
            }

            // The preview load is discarded rather than awaited, so StartTasks goes on to
            // SetDaylight before the preview arrives.
            _ = GetSelectedHazocc();
        }

        private async Task GetSelectedHazocc()
        {
            // A null, empty or whitespace ParentReportId skips the fetch and leaves the lookup
            // selection as it is.
            if (!string.IsNullOrWhiteSpace(ParentReportId))
            {
                AddIsBusy();
                // The shared token is released and replaced before the call. Only
                // OperationCanceledException is caught, which leaves inc null; the finally block
                // always balances AddIsBusy.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                IncidentPreview inc = null;
                try
                {
                    inc = await VMService.DataService.VesselHazoccService.GetIncidentPreviewById(ParentReportId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (inc != null)
                {
                    // Wraps the preview in a scroll item so the lookup shows the linked parent
                    // report as its selection.
                    hazOccLookup.SelectedItem = new BaseScrollItem<hazOccLookupWrapper>()
                    {
                        Entity = new hazOccLookupWrapper(inc)
                    };
                }
            }
        }

        #endregion

        #region Event Handlers

        private void OnReportedDateChanged()
        {
            // This marks the form dirty unconditionally, not through AddConditionalIsDirty.
            // Writing ReportDate then passes through OnReportDateChanging. Example: a ReportedDate
            // one day in the future leaves ReportDate at its old value, while the ReportedDate
            // validation reports the future date.
            AddIsDirty();
            if (_reportedDate.HasValue)
            {
                ReportDate = ReportedDate.Value;
            }
        }

        private void RaiseIsBusyChanged()
        {
            // The null check lets the callback be unassigned, which is also its state after
            // Cleanup.
            if (IsBusyChanged != null)
            {
                IsBusyChanged();
            }
        }
        
        private void HazOccLookup_SelectedItemChanged(BaseScrollItem<hazOccLookupWrapper> selectedItem)
        {
            // Clearing the selection stores an empty string rather than null; GetSelectedHazocc
            // treats both the same way and skips the fetch.
            if (selectedItem != null)
            {
                // selectedItem.Entity is dereferenced without a check, so a non-null item is
                // expected to carry a wrapper.
                ParentReportId = selectedItem.Entity.ReportID;
            }
            else
            {
                ParentReportId = String.Empty;
            }
        }
        #endregion

        #region Implementation

        private async Task PopulateLookupsAsync()
        {
            // A fresh shared token is created for this whole load, and busy state is held until
            // the finally block.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // The status list depends on ReportTypeId. A null result leaves
                // SelectedReportStatus unchanged, because of the check that follows.
                Statuses = await VMService.DataService.VesselHazoccService.GetIncidentStatusByTypeLookups(ReportTypeId, token);

                if (_statuses is not null)
                {
                    // Finding the stored id reselects the same status, so ReportStatusId does not
                    // change and nothing becomes dirty; if no entry matches, the lookup is null
                    // and the id is kept.
                    SelectedReportStatus = _statuses.Find(x => x.Identifier == ReportStatusId);
                }

                // Passenger-accident reports use the passenger location code sets, the others the
                // shore and vessel sets.
                if (IncidentCommon != null && IncidentCommon.IsPassengerAccident)
                {
                    // The two location lists are fetched one after another with the same token,
                    // and each replaces whatever the field held before.
                    _ashoreLocations = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.Pax_LocalShoreReport), token);
                    _onBoardLocations = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.Pax_VesselReport), token);
                }
                else
                {
                    _ashoreLocations = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.LocalShoreReport), token);
                    _onBoardLocations = await VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.VesselReport), token);
                }

                // Classifications are loaded only when both ReportTypeDescription and
                // ClassificationId are non-null; otherwise ClassificationLookup keeps its previous
                // value.
                if (ReportTypeDescription is not null && ClassificationId is not null)
                {
                    ClassificationLookup = await VMService.DataService.VesselHazoccService.GetIncidentClassificationFiltered(ReportTypeId, token);

                    if (ClassificationLookup is not null)
                    {
                        SelectedClassification = ClassificationLookup.Find(x => x.Identifier == ClassificationId);
                        // Awaited so the service description has replaced the LongDescription set
                        // by SelectedClassification before the load continues.
                        await GetClassificationDesc();
                    }
                }

                if (!string.IsNullOrWhiteSpace(SeverityId))
                {
                    // GetSeverityDesc is started without awaiting and looks up PotentialSeverity;
                    // it does nothing when that value is empty.
                    GetSeverityDesc(); 
                }
                // Gender and yes/no choices are fixed lists built here, not fetched. A new list
                // instance is created on every load.
                GenderList = new List<Lookup>
                {
                    new Lookup { Description = "Male", Identifier = "M" },
                    new Lookup { Description = "Female", Identifier = "F" }
                };
          

                HazOccYesNoLoopUp = new List<Lookup>
                {
                   new  Lookup { Description= "Yes", Identifier="Y"},
                   new  Lookup { Description="No", Identifier="N"}
                };
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void CreateValidations()
        {
            // Compares only the date part of IncidentDate with the current time, so a timestamp
            // later today still passes.
            AddPropertyValidation(() => IncidentDate, () => IncidentDate.Date > DateTime.Now ? "Report date is wrong." : string.Empty);

            // A null ReportedDate gives the blank message; otherwise any value later than the
            // current time gives the second message.
            AddPropertyValidation(() => ReportedDate,
                () => ReportedDate == null ? "Report date cannot be blank." : ReportedDate > DateTime.Now ? "Occurrence date is wrong." : string.Empty);
            // Fails only for a closed report whose ReportDate falls on a later day than CloseDate.
            // A null CloseDate counts as DateTime.MinValue, so a closed report with no close date
            // fails. Example: report on day 10 and close on day 9 fails; both on the same day
            // pass, since only dates are compared.
            AddPropertyValidation(() => CloseDate, () => ReportDate.Date > CloseDate.GetValueOrDefault(DateTime.MinValue).Date && IncidentCommon != null && IncidentCommon.IsClosed ? "Closed date is wrong." : string.Empty);
            // A null, empty or whitespace ClassificationId yields the message.
            AddPropertyValidation(() => ClassificationId, () => (string.IsNullOrWhiteSpace(ClassificationId)) ? "Report Type must be selected." : string.Empty);
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
            // Passed as a method group, so the rule is re-evaluated against the current
            // IncidentCommon each time validation runs.
            AddPropertyValidation(() => IncAct, ValidateIncAct);  
        }

        private string ValidateIncAct()
        {
            // Only near-miss reports require IncAct; a null IncidentCommon never fails this rule.
            if (IncidentCommon != null && IncidentCommon.IsNearMiss && string.IsNullOrWhiteSpace(IncAct))
            {
                return "Immediate action taken cannot be blank.";
            }
            else
                return string.Empty;
        }

        private async Task GetClassificationDesc()
        {
            try {
                // An empty ClassificationId leaves ClassificationDesc unchanged;
                // OnIncidentDateChanged has already blanked it before calling.
                if (!string.IsNullOrEmpty(ClassificationId))
                {
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    var incidentClassification = await VMService.DataService.VesselHazoccService.GetIncidentClassificationDescription(ClassificationId, token);
                    // A null result or a null Description gives an empty string. A description
                    // that is present is trimmed of surrounding whitespace.
                    ClassificationDesc = (incidentClassification != null && incidentClassification.Description != null) ? incidentClassification.Description.Trim() : string.Empty;
                }
            }
            catch (OperationCanceledException) {
                // Cancellation blanks the description rather than leaving a text that belongs to
                // an earlier classification.
                ClassificationDesc = string.Empty;
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it and it finishes on its own. Cancellation
        /// leaves SeverityDesc as it was; the result is assigned to SeverityDesc unchanged.
        /// </summary>
        private async void GetSeverityDesc()
        {
            try
            {
                if (!string.IsNullOrEmpty(PotentialSeverity))
                {
                   ReleaseCurrentCancelationToken();
                   var token = CreateCurrentCancelationToken();
                   SeverityDesc = await VMService.DataService.VesselHazoccService.GetIncidentSeverityDescription(PotentialSeverity, token);
                }
            }
            catch (OperationCanceledException) { }
        }

        #endregion

        #region Dispose

        public override void Cleanup()
        {
            // Callbacks are detached first, so nothing outside is notified during teardown.
            IsBusyChanged = null;
            ClearLocationDetails = null;

            if(hazOccLookup is not null)
            {
                // The lookup view model is cleaned before its reference is dropped; setting it
                // through the property raises a change notification.
                hazOccLookup.Cleanup();
                hazOccLookup = null;
            }
            if (_statuses is not null)
            {
                // Clear() empties the list object itself, so anything still holding the same
                // reference sees it empty. The fields are then nulled directly, which raises no
                // notification.
                _statuses.Clear();
                _statuses = null;
            }

            if (_classificationLookup is not null)
            {
                _classificationLookup.Clear();
                _classificationLookup = null;
            }

            if (_genderList is not null)
            {
                _genderList.Clear();
                _genderList = null;
            }

            if (_hazOccYesNoLoopUp is not null)
            {
                _hazOccYesNoLoopUp.Clear();
                _hazOccYesNoLoopUp = null;
            }

            // Set through the property, so bindings and IsMinor see the null; base.Cleanup runs
            // last, after this view model's own state is released.
            IncidentCommon = null;

            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Partial hooks called by the entity-backed setters. Under the language rules, a partial
        /// method with no implementing declaration is removed together with its calls, so a hook
        /// acts only where some part of this partial class gives it a body.
        /// </summary>
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnClassificationIdChanging(ref string value);
        partial void OnClassificationIdChanged();
        partial void OnSeverityIdChanging(ref string value);
        partial void OnSeverityIdChanged();
        partial void OnReportTypeIdChanging(ref string value);
        partial void OnReportTypeIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnCreatedByNameChanging(ref string value);
        partial void OnCreatedByNameChanged();
        partial void OnCreatedByChanging(ref string value);
        partial void OnCreatedByChanged();
        partial void OnCreatedOnChanging(ref DateTime? value);
        partial void OnCreatedOnChanged();
        partial void OnUpdatedOnChanging(ref DateTime value);
        partial void OnUpdatedOnChanged();
        partial void OnInvestigateRoleIdChanging(ref string value);
        partial void OnInvestigateRoleIdChanged();
        partial void OnShipRefNoChanging(ref string value);
        partial void OnShipRefNoChanged();
        partial void OnReportStatusIdChanging(ref string value);
        partial void OnReportStatusIdChanged();
        partial void OnMsqDateChanging(ref DateTime? value);
        partial void OnMsqDateChanged();
        partial void OnFleetManagerDateChanging(ref DateTime? value);
        partial void OnFleetManagerDateChanged();
        partial void OnFleetManagerCommentsChanging(ref string value);
        partial void OnFleetManagerCommentsChanged();
        partial void OnFleetManagerChanging(ref string value);
        partial void OnFleetManagerChanged();
        partial void OnMsqCommentsChanging(ref string value);
        partial void OnMsqCommentsChanged();
        partial void OnMsqChanging(ref string value);
        partial void OnMsqChanged();
        partial void OnReportTypeDescriptionChanging(ref string value);
        partial void OnReportTypeDescriptionChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnMsqdisplayNameChanging(ref string value);
        partial void OnMsqdisplayNameChanged();
        partial void OnFleetManDisplayNameChanging(ref string value);
        partial void OnFleetManDisplayNameChanged();
        partial void OnParentReportIdChanging(ref string value);
        partial void OnParentReportIdChanged();
        partial void OnReportDateChanged();
        partial void OnCloseDateChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnIncActChanging(ref string value);
        partial void OnIncActChanged();
        partial void OnPotentialSeverityChanging(ref string value);
    }
}
