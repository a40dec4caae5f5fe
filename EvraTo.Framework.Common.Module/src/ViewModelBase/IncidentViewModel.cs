/*
 * Keeps one hazardous-occurrence incident record in step with a form and the lookup lists the form
 * needs. Most members pass straight through to the wrapped Incident: they store a changed value,
 * call AddConditionalIsDirty and raise PropertyChanged. A few setters first run a hook that
 * rejects future dates, blanks location fields or starts a description fetch. Construction
 * registers the validation rules and builds the IncidentCommon helper when the report type and
 * vessel type are present. It then starts a background load of statuses, location lists,
 * classifications, the parent-report lookup and the daylight default. The lookup fetches release
 * the shared current cancellation token and create a new one before each request, and Cleanup
 * detaches the view delegates and empties every list.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region using
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.HazardousOccurrences;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Contracts.HazardousOccurrences;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
    using IncidentTypes = EvraTo.Contracts.DtoClasses.IncidentTypes;
    #endregion

    public partial class IncidentViewModel : BaseEntityWrapper<Incident>
    {
        #region Constructor

        /// <summary>
        /// Starts from a fresh Incident and passes true as the base constructor's third argument,
        /// where the entity-taking constructor passes false; isStartMarkingDirty is forwarded
        /// unchanged by both. Because both constructors end in OnInitialised, a brand-new report
        /// also registers its validations and starts the background load. For a new Incident,
        /// IsValidReport is false unless ReportTypeId and a vessel with a type are already present,
        /// so IncidentCommon stays null and every rule that depends on it passes.
        /// </summary>
        public IncidentViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new Incident(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// The caller supplies the record here, so IsValidReport, the location restore and the
        /// parent-report fetch in the load path all work from its saved report type, vessel,
        /// location and parent identifier.
        /// </summary>
        public IncidentViewModel(Incident entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        #region Events

        /// <summary>
        /// A public delegate field rather than an event, so an assignment from outside replaces any
        /// handler already there and any holder can invoke it directly. RaiseIsBusyChanged checks
        /// it for null before calling it, and Cleanup sets it to null so that later raises do
        /// nothing.
        /// </summary>
        public Action IsBusyChanged;
        /// <summary>
        /// Invoked through RaiseClearLocationDetails so the view can reset its own location
        /// controls. Like IsBusyChanged it is a plain field, and after Cleanup sets it to null the
        /// raise becomes a no-op.
        /// </summary>
        public Action ClearLocationDetails;

        #endregion

        #region Fields

        /// <summary>
        /// Nullable counterpart of the non-nullable ReportDate. OnInitialised seeds it from the
        /// entity, and the ReportedDate setter afterwards stores whatever arrives, including null,
        /// which the ReportedDate validation then reports as blank.
        /// </summary>
        private DateTime? _reportedDate;
        private List<Lookup> _statuses;
        private List<Lookup> _classificationLookup;
        /// <summary>
        /// Backing field of the lower-case hazOccLookup property. InitialiseHazoccLookup creates it
        /// once, and Cleanup calls the child's own Cleanup before dropping it.
        /// </summary>
        private HazOccControlViewModel _hazOccLookup;
        private Lookup _selectedReportStatus;        
        private Lookup _selectedClassification;
        private List<Lookup> _genderList;
        private string _locationLookupLabel;
        /// <summary>
        /// SetReportedLocations writes this field directly instead of going through
        /// SelectedLocation, and ShowHideLocationFields reads this field rather than the property.
        /// </summary>
        private Lookup _selectedLocation;                
        private Lookup _selectedReportLocation;
        private string _classificationDesc;
        private string _severityDesc;        
        private List<Lookup> _reportLocations;
        private List<Lookup> _hazOccYesNoLoopUp;
        /// <summary>
        /// Both location lists are filled by PopulateLookupsAsync, from the passenger or the
        /// standard code sets. ReportLocations is handed one of these two references, not a copy,
        /// so the list the view shows and one of these fields are the same object.
        /// </summary>
        private List<Lookup> _ashoreLocations;
        private List<Lookup> _onBoardLocations;
        private bool _showPort;
        private bool _showLocationName;
        private bool _showLongLat;
        private bool _showManeuvering;
        private bool _showShipsLocationOther;
        private bool _showShipsOpsRelated;
        private string _reportTitle;
        private bool _isAshore;
        private bool _isOnBoard;
        private bool _isNight;
        /// <summary>
        /// Stays null unless OnInitialised finds a valid report. IsMinor, ValidateIncAct, the
        /// CruiseNo and CloseDate rules and the passenger branch in PopulateLookupsAsync all test
        /// it for null first, so a null helper turns those checks into passes or the standard
        /// branch.
        /// </summary>
        private IncidentCommon _incidentCommon;
        private bool _isFleetManager;
        #endregion

        #region Form Fields

        /// <summary>
        /// Every entity-backed property below has this same shape. Without an Entity the getter
        /// returns the type's default and the setter does nothing, not even a notification. With an
        /// Entity, the value is stored and AddConditionalIsDirty is called only when object.Equals
        /// reports a difference, while PropertyChanged is raised on every set so that a bound
        /// control re-reads the stored value.
        /// </summary>
        public string ChiefEngineerName
        {
            get
            {
                return Entity != null ? Entity.ChiefEngineerName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares string contents, but it treats null and "" as
                    // different values. For example, a field holding null that is set to "" is
                    // stored and passed to AddConditionalIsDirty, while setting the same text
                    // twice stores nothing the second time.
                    if (!Equals(Entity.ChiefEngineerName, value))
                    {
                        Entity.ChiefEngineerName = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even for an unchanged value. When a changing-hook in this class
                    // rewrites the incoming value back to the stored one, this notification makes
                    // the bound control snap back to it.
                    RaisePropertyChanged(() => this.ChiefEngineerName);
                }
            }
        }
        /// <summary>
        /// At Sea
        /// ChkVessel
        /// </summary>
        public bool LocationAtSea
        {
            get
            {
                return Entity != null ? Entity.LocationAtSea : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // The hook receives value by ref, so whatever it leaves in value is what the
                    // equality check and the entity see.
                    OnLocationAtSeaChanging(ref value);
                    if (!Equals(Entity.LocationAtSea, value))
                    {
                        Entity.LocationAtSea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LocationAtSea);
                }
            }
        }
        public string IncompleteTabName
        {
            get
            {
                return Entity != null ? Entity.IncompleteTabName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncompleteTabName, value))
                    {
                        Entity.IncompleteTabName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IncompleteTabName);
                }
            }
        }
        public string ParentReportTypeId
        {
            get
            {
                return Entity != null ? Entity.ParentReportTypeId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentReportTypeId, value))
                    {
                        Entity.ParentReportTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentReportTypeId);
                }
            }
        }
        public bool UserCanCloseRpt
        {
            get
            {
                return Entity != null ? Entity.UserCanCloseRpt : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserCanCloseRpt, value))
                    {
                        Entity.UserCanCloseRpt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UserCanCloseRpt);
                }
            }
        }
        public string CreatedByName
        {
            get
            {
                return Entity != null ? Entity.CreatedByName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedByName, value))
                    {
                        Entity.CreatedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedByName);
                }
            }
        }
        /// <summary>
        /// Accident Acommendations
        /// </summary>
        public string AccComments
        {
            get
            {
                return Entity != null ? Entity.AccComments : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccComments, value))
                    {
                        Entity.AccComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccComments);
                }
            }
        }
        /// <summary>
        /// Accident Cause
        /// Accident cause
        /// </summary>
        public string AccidentCause
        {
            get
            {
                return Entity != null ? Entity.AccidentCause : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccidentCause, value))
                    {
                        Entity.AccidentCause = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccidentCause);
                }
            }
        }
        /// <summary>
        /// Non conformity/Accident Place
        /// Non conformity/Accident Place
        /// </summary>
        public string AccidentPlace
        {
            get
            {
                return Entity != null ? Entity.AccidentPlace : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccidentPlace, value))
                    {
                        Entity.AccidentPlace = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccidentPlace);
                }
            }
        }
        /// <summary>
        /// Action Taken
        /// Action Taken
        /// </summary>
        public string ActionTaken
        {
            get
            {
                return Entity != null ? Entity.ActionTaken : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionTaken, value))
                    {
                        Entity.ActionTaken = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActionTaken);
                }
            }
        }
        /// <summary>
        /// Area Supervisor
        /// Area Supervisor
        /// </summary>
        public string AreaSupervisor
        {
            get
            {
                return Entity != null ? Entity.AreaSupervisor : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AreaSupervisor, value))
                    {
                        Entity.AreaSupervisor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AreaSupervisor);
                }
            }
        }
        /// <summary>
        /// Area Supervisor Name
        /// Area Supervisor First Name
        /// </summary>
        public string AreaSupervisorName
        {
            get
            {
                return Entity != null ? Entity.AreaSupervisorName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AreaSupervisorName, value))
                    {
                        Entity.AreaSupervisorName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AreaSupervisorName);
                }
            }
        }
        /// <summary>
        /// Area Supervisor Rank
        /// Area Supervisor Rank
        /// </summary>
        public string AreaSupervisorRank
        {
            get
            {
                return Entity != null ? Entity.AreaSupervisorRank : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AreaSupervisorRank, value))
                    {
                        Entity.AreaSupervisorRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AreaSupervisorRank);
                }
            }
        }
        /// <summary>
        /// Area Supervisor Rank
        /// Area Supervisor Rank
        /// </summary>
        public string AreaSupervisorRankName
        {
            get
            {
                return Entity != null ? Entity.AreaSupervisorRankName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AreaSupervisorRankName, value))
                    {
                        Entity.AreaSupervisorRankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AreaSupervisorRankName);
                }
            }
        }
        /// <summary>
        /// Nullable, so there are three states: null, true and false. object.Equals treats null and
        /// false as different, so moving from null to false counts as a change and runs
        /// OnAshoreChanged.
        /// </summary>
        public bool? Ashore
        {
            get
            {
                return Entity?.Ashore;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Ashore, value))
                    {
                        Entity.Ashore = value;
                        AddConditionalIsDirty();
                        // Called after the new value is stored, so OnAshoreChanged reads the
                        // updated Ashore when it chooses the location list. It is skipped when the
                        // same value is set again, so choosing the current side again keeps the
                        // entered location details.
                        OnAshoreChanged();
                    }
                    RaisePropertyChanged(() => this.Ashore);
                }
            }
        }
        /// <summary>
        /// Stored on its own. No code here links it to LocationAtSea or Ashore, and writing it runs
        /// no hook.
        /// </summary>
        public bool? AtSea
        {
            get
            {
                return Entity?.AtSea;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AtSea, value))
                    {
                        Entity.AtSea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AtSea);
                }
            }
        }
        /// <summary>
        /// Body Area
        /// Body Area
        /// </summary>
        public string BodyArea
        {
            get
            {
                return Entity != null ? Entity.BodyArea : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BodyArea, value))
                    {
                        Entity.BodyArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BodyArea);
                }
            }
        }

        public string ChiefEngineerCrewId
        {
            get
            {
                return Entity != null ? Entity.ChiefEngineerCrewId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChiefEngineerCrewId, value))
                    {
                        Entity.ChiefEngineerCrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChiefEngineerCrewId);
                }
            }
        }
        /// <summary>
        /// Classification Description
        /// Classification Description
        /// </summary>
        public string ClassificationDescription
        {
            get
            {
                return Entity != null ? Entity.ClassificationDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassificationDescription, value))
                    {
                        Entity.ClassificationDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClassificationDescription);
                }
            }
        }
        /// <summary>
        /// Report Type
        /// Classification Code
        /// </summary>
        public string ClassificationId
        {
            get
            {
                return Entity != null ? Entity.ClassificationId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassificationId, value))
                    {
                        Entity.ClassificationId = value;
                        AddConditionalIsDirty();
                        // Runs after the new identifier is stored, so the GetClassificationDesc
                        // call that the hook starts sends the new identifier rather than the old
                        // one. Setting the same identifier again does not refetch the description.
                        OnClassificationIdChanged();
                    }
                    RaisePropertyChanged(() => this.ClassificationId);
                }
            }
        }
        /// <summary>
        /// Closed Date
        /// Close Date
        /// </summary>
        public DateTime? CloseDate
        {
            get
            {
                return Entity?.CloseDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnCloseDateChanging(ref value);
                    if (!Equals(Entity.CloseDate, value))
                    {
                        Entity.CloseDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CloseDate);
                }
            }
        }
        /// <summary>
        /// Collision in Restricted Practises
        /// </summary>
        public bool? CollisionStationary
        {
            get
            {
                return Entity?.CollisionStationary;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CollisionStationary, value))
                    {
                        Entity.CollisionStationary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CollisionStationary);
                }
            }
        }
        /// <summary>
        /// Other Observations/Comments
        /// Why Reported
        /// </summary>
        public string Comments
        {
            get
            {
                return Entity != null ? Entity.Comments : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Comments);
                }
            }
        }
        public string CreatedBy
        {
            get
            {
                return Entity != null ? Entity.CreatedBy : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }
        public DateTime? CreatedOn
        {
            get
            {
                return Entity?.CreatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }
        /// <summary>
        /// Cruise ID
        /// Cruise ID
        /// </summary>
        public string CruiseId
        {
            get
            {
                return Entity != null ? Entity.CruiseId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CruiseId, value))
                    {
                        Entity.CruiseId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CruiseId);
                }
            }
        }
        /// <summary>
        /// Cruise No.
        /// Cruise No.
        /// </summary>
        public string CruiseNo
        {
            get
            {
                return Entity != null ? Entity.CruiseNo : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CruiseNo, value))
                    {
                        Entity.CruiseNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CruiseNo);
                }
            }
        }
        /// <summary>
        /// Damage
        /// Damage
        /// </summary>
        public string Damage
        {
            get
            {
                return Entity != null ? Entity.Damage : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Damage, value))
                    {
                        Entity.Damage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Damage);
                }
            }
        }
        /// <summary>
        /// Damaged
        /// Damaged
        /// </summary>
        public bool? Damaged
        {
            get
            {
                return Entity?.Damaged;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Damaged, value))
                    {
                        Entity.Damaged = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Damaged);
                }
            }
        }
        /// <summary>
        /// Damaged (Third Party)
        /// Damaged Third Party
        /// </summary>
        public bool? DamagedThirdParty
        {
            get
            {
                return Entity?.DamagedThirdParty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamagedThirdParty, value))
                    {
                        Entity.DamagedThirdParty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DamagedThirdParty);
                }
            }
        }
        /// <summary>
        /// ChkDamagedOther
        /// </summary>
        public string DamagedThirdPartyDesc
        {
            get
            {
                return Entity != null ? Entity.DamagedThirdPartyDesc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DamagedThirdPartyDesc, value))
                    {
                        Entity.DamagedThirdPartyDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DamagedThirdPartyDesc);
                }
            }
        }
        /// <summary>
        /// IsNight derives its value from this property. SetDaylight writes the entity field behind
        /// it directly during loading, while a set through this property stores the value and
        /// passes through AddConditionalIsDirty as usual.
        /// </summary>
        public bool? Daylight
        {
            get
            {
                return Entity?.Daylight;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Daylight, value))
                    {
                        Entity.Daylight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Daylight);
                }
            }
        }
        /// <summary>
        /// Deck Other
        /// Deck Other
        /// </summary>
        public string DeckOther
        {
            get
            {
                return Entity != null ? Entity.DeckOther : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeckOther, value))
                    {
                        Entity.DeckOther = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DeckOther);
                }
            }
        }
        public bool Deleted
        {
            get
            {
                return Entity != null ? Entity.Deleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Deleted);
                }
            }
        }
        /// <summary>
        /// Department
        /// Department of Injured
        /// </summary>
        public string Department
        {
            get
            {
                return Entity != null ? Entity.Department : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Department);
                }
            }
        }
        /// <summary>
        /// Description
        /// Description
        /// </summary>
        public string Description
        {
            // Required: the rule registered in CreateValidations rejects null, empty and
            // whitespace-only text alike.
            get
            {
                return Entity != null ? Entity.Description : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }
        /// <summary>
        /// Directive Substantive Action
        /// Directive Subs A
        /// </summary>
        public string DirSubAct
        {
            get
            {
                return Entity != null ? Entity.DirSubAct : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DirSubAct, value))
                    {
                        Entity.DirSubAct = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DirSubAct);
                }
            }
        }
        /// <summary>
        /// Dock Name
        /// Dock Name
        /// </summary>
        public string DockName
        {
            get
            {
                return Entity != null ? Entity.DockName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DockName, value))
                    {
                        Entity.DockName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DockName);
                }
            }
        }
        /// <summary>
        /// Drugs/Alcohol Factor
        /// DrugsYn
        /// </summary>
        public bool? DrugsFactor
        {
            get
            {
                return Entity?.DrugsFactor;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrugsFactor, value))
                    {
                        Entity.DrugsFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DrugsFactor);
                }
            }
        }
        /// <summary>
        /// Environmental Incident
        /// Environmental
        /// </summary>
        public bool? EnvironmentalIncident
        {
            get
            {
                return Entity?.EnvironmentalIncident;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EnvironmentalIncident, value))
                    {
                        Entity.EnvironmentalIncident = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EnvironmentalIncident);
                }
            }
        }
        /// <summary>
        /// Equipment
        /// Equipment
        /// </summary>
        public string Equipment
        {
            get
            {
                return Entity != null ? Entity.Equipment : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Equipment, value))
                    {
                        Entity.Equipment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Equipment);
                }
            }
        }
        /// <summary>
        /// Equipment Type
        /// Equipment Type
        /// </summary>
        public string EquipmentType
        {
            get
            {
                return Entity != null ? Entity.EquipmentType : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentType, value))
                    {
                        Entity.EquipmentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EquipmentType);
                }
            }
        }
        /// <summary>
        /// FacYn
        /// </summary>
        public bool? FacYn
        {
            get
            {
                return Entity?.FacYn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FacYn, value))
                    {
                        Entity.FacYn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FacYn);
                }
            }
        }
        /// <summary>
        /// Fatality Yn
        /// FatYn
        /// </summary>
        public bool? FatYn
        {
            get
            {
                return Entity?.FatYn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FatYn, value))
                    {
                        Entity.FatYn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FatYn);
                }
            }
        }
        public string FleetManager
        {
            get
            {
                return Entity != null ? Entity.FleetManager : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetManager, value))
                    {
                        Entity.FleetManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FleetManager);
                }
            }
        }
        public string FleetManagerComments
        {
            get
            {
                return Entity != null ? Entity.FleetManagerComments : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetManagerComments, value))
                    {
                        Entity.FleetManagerComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FleetManagerComments);
                }
            }
        }
        public DateTime? FleetManagerDate
        {
            get
            {
                return Entity?.FleetManagerDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetManagerDate, value))
                    {
                        Entity.FleetManagerDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FleetManagerDate);
                }
            }
        }
        /// <summary>
        /// IMO
        /// IMO Number
        /// </summary>
        public string ImrId
        {
            get
            {
                return Entity != null ? Entity.ImrId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ImrId);
                }
            }
        }
        /// <summary>
        /// Required only for near-miss reports, through ValidateIncAct. For other report kinds, or
        /// while IncidentCommon is null, blank text passes.
        /// </summary>
        public string IncAct
        {
            get
            {
                return Entity != null ? Entity.IncAct : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncAct, value))
                    {
                        Entity.IncAct = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IncAct);
                }
            }
        }
        public string IncAnal
        {
            get
            {
                return Entity != null ? Entity.IncAnal : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncAnal, value))
                    {
                        Entity.IncAnal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IncAnal);
                }
            }
        }
        /// <summary>
        /// Not nullable, so without an Entity the getter returns DateTime.MinValue, the DateTime
        /// default. Its validation compares only the date part with the current time, while the
        /// changing-hook compares the full timestamp.
        /// </summary>
        public DateTime IncidentDate
        {
            get
            {
                return Entity != null ? Entity.IncidentDate : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    OnIncidentDateChanging(ref value);
                    if (!Equals(Entity.IncidentDate, value))
                    {
                        Entity.IncidentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IncidentDate);
                }
            }
        }
        public string IncRisk
        {
            get
            {
                return Entity != null ? Entity.IncRisk : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IncRisk, value))
                    {
                        Entity.IncRisk = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IncRisk);
                }
            }
        }
        public string InjPerCompany
        {
            get
            {
                return Entity != null ? Entity.InjPerCompany : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InjPerCompany, value))
                    {
                        Entity.InjPerCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InjPerCompany);
                }
            }
        }
        /// <summary>
        /// In Occupation
        /// ROccupation
        /// </summary>
        public string InjPerOccupation
        {
            get
            {
                return Entity != null ? Entity.InjPerOccupation : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InjPerOccupation, value))
                    {
                        Entity.InjPerOccupation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InjPerOccupation);
                }
            }
        }
        /// <summary>
        /// Injury Type
        /// Injury Type
        /// </summary>
        public string InjuryType
        {
            get
            {
                return Entity != null ? Entity.InjuryType : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InjuryType, value))
                    {
                        Entity.InjuryType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InjuryType);
                }
            }
        }
        public string InvAnal
        {
            get
            {
                return Entity != null ? Entity.InvAnal : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvAnal, value))
                    {
                        Entity.InvAnal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvAnal);
                }
            }
        }
        public DateTime? InvestigateDate
        {
            get
            {
                return Entity?.InvestigateDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateDate, value))
                    {
                        Entity.InvestigateDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvestigateDate);
                }
            }
        }
        public string InvestigateName
        {
            get
            {
                return Entity != null ? Entity.InvestigateName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateName, value))
                    {
                        Entity.InvestigateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvestigateName);
                }
            }
        }
        public string InvestigateRank
        {
            get
            {
                return Entity != null ? Entity.InvestigateRank : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateRank, value))
                    {
                        Entity.InvestigateRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvestigateRank);
                }
            }
        }
        public string InvestigateRankName
        {
            get
            {
                return Entity != null ? Entity.InvestigateRankName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateRankName, value))
                    {
                        Entity.InvestigateRankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvestigateRankName);
                }
            }
        }
        public string InvRisk
        {
            get
            {
                return Entity != null ? Entity.InvRisk : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvRisk, value))
                    {
                        Entity.InvRisk = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvRisk);
                }
            }
        }
        /// <summary>
        /// Latitude Degrees
        /// Latitude Degrees
        /// </summary>
        public short? LatitudeDegrees
        {
            // The six coordinate parts are independent nullable-number and text fields.
            // ClearLocationSelections and UpdateLocationFields blank them together, setting the
            // numbers to null and the indicators to "" or null respectively.
            get
            {
                return Entity?.LatitudeDegrees;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeDegrees, value))
                    {
                        Entity.LatitudeDegrees = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LatitudeDegrees);
                }
            }
        }
        /// <summary>
        /// Latitude Indicator
        /// Latitude N/S or A/T
        /// </summary>
        public string LatitudeInd
        {
            get
            {
                return Entity != null ? Entity.LatitudeInd : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeInd, value))
                    {
                        Entity.LatitudeInd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LatitudeInd);
                }
            }
        }
        /// <summary>
        /// Latitude Mins
        /// Latitude Mins
        /// </summary>
        public short? LatitudeMin
        {
            get
            {
                return Entity?.LatitudeMin;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeMin, value))
                    {
                        Entity.LatitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LatitudeMin);
                }
            }
        }
        /// <summary>
        /// Holds the identifier of the chosen place type. SetReportedLocations looks this value up
        /// in the loaded list to restore the selection, and a value that is not in the list leaves
        /// no selection and no Show flags changed.
        /// </summary>
        public string LocationId
        {
            get
            {
                return Entity != null ? Entity.LocationId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationId, value))
                    {
                        Entity.LocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LocationId);
                }
            }
        }
        /// <summary>
        /// Location Name
        /// Location Name
        /// </summary>
        public string LocationName
        {
            get
            {
                return Entity != null ? Entity.LocationName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationName, value))
                    {
                        Entity.LocationName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LocationName);
                }
            }
        }
        /// <summary>
        /// Log Date
        /// LogDate
        /// </summary>
        public DateTime? LogBookDate
        {
            get
            {
                return Entity?.LogBookDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogBookDate, value))
                    {
                        Entity.LogBookDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LogBookDate);
                }
            }
        }
        /// <summary>
        /// Longitude Degrees
        /// Longitude Degrees
        /// </summary>
        public short? LongDegrees
        {
            get
            {
                return Entity?.LongDegrees;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongDegrees, value))
                    {
                        Entity.LongDegrees = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LongDegrees);
                }
            }
        }
        /// <summary>
        /// Longitude Indicator
        /// Longitude E/W
        /// </summary>
        public string LongInd
        {
            get
            {
                return Entity != null ? Entity.LongInd : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongInd, value))
                    {
                        Entity.LongInd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LongInd);
                }
            }
        }
        /// <summary>
        /// Longitude Mins
        /// Longitude Mins
        /// </summary>
        public short? LongMin
        {
            get
            {
                return Entity?.LongMin;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongMin, value))
                    {
                        Entity.LongMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LongMin);
                }
            }
        }
        /// <summary>
        /// Lost Time Injury
        /// LtiYn
        /// </summary>
        public bool? LtiYn
        {
            get
            {
                return Entity?.LtiYn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LtiYn, value))
                    {
                        Entity.LtiYn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LtiYn);
                }
            }
        }
        /// <summary>
        /// Action
        /// Corrective Actions
        /// </summary>
        public int? MajInc
        {
            get
            {
                return Entity?.MajInc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MajInc, value))
                    {
                        Entity.MajInc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MajInc);
                }
            }
        }
        /// <summary>
        /// Maneuvering
        /// Maneuvering
        /// </summary>
        public string Maneuver
        {
            get
            {
                return Entity != null ? Entity.Maneuver : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Maneuver, value))
                    {
                        Entity.Maneuver = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Maneuver);
                }
            }
        }
        /// <summary>
        /// Name Of Master
        /// Reporter Name
        /// </summary>
        public string MasterName
        {
            get
            {
                return Entity != null ? Entity.MasterName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MasterName, value))
                    {
                        Entity.MasterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MasterName);
                }
            }
        }
        /// <summary>
        /// MSQ
        /// Mq
        /// </summary>
        public string Msq
        {
            get
            {
                return Entity != null ? Entity.Msq : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Msq, value))
                    {
                        Entity.Msq = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Msq);
                }
            }
        }
        public string MsqComments
        {
            get
            {
                return Entity != null ? Entity.MsqComments : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MsqComments, value))
                    {
                        Entity.MsqComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MsqComments);
                }
            }
        }
        public DateTime? MsqDate
        {
            get
            {
                return Entity?.MsqDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MsqDate, value))
                    {
                        Entity.MsqDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MsqDate);
                }
            }
        }
        /// <summary>
        /// Medical Treatment Case in last 12 months
        /// MtcYn
        /// </summary>
        public bool? MtcYn
        {
            get
            {
                return Entity?.MtcYn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MtcYn, value))
                    {
                        Entity.MtcYn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MtcYn);
                }
            }
        }
        public string NatureOfIllnuesOrInjury
        {
            get
            {
                return Entity != null ? Entity.NatureOfIllnuesOrInjury : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NatureOfIllnuesOrInjury, value))
                    {
                        Entity.NatureOfIllnuesOrInjury = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NatureOfIllnuesOrInjury);
                }
            }
        }
        public string Nmoperation
        {
            get
            {
                return Entity != null ? Entity.Nmoperation : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nmoperation, value))
                    {
                        Entity.Nmoperation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Nmoperation);
                }
            }
        }
        public string ObsRaisedBy
        {
            get
            {
                return Entity != null ? Entity.ObsRaisedBy : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObsRaisedBy, value))
                    {
                        Entity.ObsRaisedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ObsRaisedBy);
                }
            }
        }
        public string ObsRaisedByName
        {
            get
            {
                return Entity != null ? Entity.ObsRaisedByName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObsRaisedByName, value))
                    {
                        Entity.ObsRaisedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ObsRaisedByName);
                }
            }
        }
        public string ObsRaisedByRank
        {
            get
            {
                return Entity != null ? Entity.ObsRaisedByRank : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObsRaisedByRank, value))
                    {
                        Entity.ObsRaisedByRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ObsRaisedByRank);
                }
            }
        }
        public string ObsRaisedByRankName
        {
            get
            {
                return Entity != null ? Entity.ObsRaisedByRankName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ObsRaisedByRankName, value))
                    {
                        Entity.ObsRaisedByRankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ObsRaisedByRankName);
                }
            }
        }
        /// <summary>
        /// Oil Lits From Deck
        /// OilLtrsDeck
        /// </summary>
        public float? OilLtrsDeck
        {
            get
            {
                return Entity?.OilLtrsDeck;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OilLtrsDeck, value))
                    {
                        Entity.OilLtrsDeck = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OilLtrsDeck);
                }
            }
        }
        /// <summary>
        /// Oil Lits From Sea
        /// OilLtrsSea
        /// </summary>
        public float? OilLtrsSea
        {
            get
            {
                return Entity?.OilLtrsSea;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OilLtrsSea, value))
                    {
                        Entity.OilLtrsSea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OilLtrsSea);
                }
            }
        }
        /// <summary>
        /// Operation
        /// Operation
        /// </summary>
        public string Operation
        {
            get
            {
                return Entity != null ? Entity.Operation : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Operation, value))
                    {
                        Entity.Operation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Operation);
                }
            }
        }
        /// <summary>
        /// Written by HazOccLookup_SelectedItemChanged and read by GetSelectedHazocc, which fetches
        /// a parent preview only when this value is not null, empty or whitespace.
        /// </summary>
        public string ParentReportId
        {
            get
            {
                return Entity != null ? Entity.ParentReportId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentReportId, value))
                    {
                        Entity.ParentReportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentReportId);
                }
            }
        }
        public string PaxDuty
        {
            get
            {
                return Entity != null ? Entity.PaxDuty : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaxDuty, value))
                    {
                        Entity.PaxDuty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PaxDuty);
                }
            }
        }
        public decimal? PaxNo
        {
            get
            {
                return Entity?.PaxNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaxNo, value))
                    {
                        Entity.PaxNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PaxNo);
                }
            }
        }
        /// <summary>
        /// Spillage from Deck Cargo
        /// PollutionDeck
        /// </summary>
        public string PolutionDeck
        {
            get
            {
                return Entity != null ? Entity.PolutionDeck : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PolutionDeck, value))
                    {
                        Entity.PolutionDeck = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PolutionDeck);
                }
            }
        }
        /// <summary>
        /// PollutionSea
        /// </summary>
        public string PolutionSea
        {
            get
            {
                return Entity != null ? Entity.PolutionSea : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PolutionSea, value))
                    {
                        Entity.PolutionSea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PolutionSea);
                }
            }
        }
        /// <summary>
        /// Three routines blank this field, each in its own way: OnLocationAtSeaChanging writes "",
        /// while ClearLocationSelections and UpdateLocationFields write null.
        /// </summary>
        public string PortId
        {
            get
            {
                return Entity != null ? Entity.PortId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }
        public string PortName
        {
            get
            {
                return Entity != null ? Entity.PortName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }
        /// <summary>
        /// Position
        /// Position
        /// </summary>
        public string Position
        {
            get
            {
                return Entity != null ? Entity.Position : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Position);
                }
            }
        }
        public string PossibleConsequences
        {
            get
            {
                return Entity != null ? Entity.PossibleConsequences : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PossibleConsequences, value))
                    {
                        Entity.PossibleConsequences = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PossibleConsequences);
                }
            }
        }
        /// <summary>
        /// Potential Severity
        /// Potential Severity
        /// </summary>
        public string PotentialSeverity
        {
            get
            {
                return Entity != null ? Entity.PotentialSeverity : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PotentialSeverity, value))
                    {
                        Entity.PotentialSeverity = value;
                        AddConditionalIsDirty();
                        // Runs after the new code is stored, so GetSeverityDesc sends the new
                        // PotentialSeverity. Setting the same code again does not refetch the
                        // description.
                        OnPotentialSeverityChanged();
                    }
                    RaisePropertyChanged(() => this.PotentialSeverity);
                }
            }
        }
        public string Rank
        {
            get
            {
                return Entity != null ? Entity.Rank : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Rank);
                }
            }
        }
        public string RankName
        {
            get
            {
                return Entity != null ? Entity.RankName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RankName);
                }
            }
        }
        public string ReoAuth
        {
            get
            {
                return Entity != null ? Entity.ReoAuth : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReoAuth, value))
                    {
                        Entity.ReoAuth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReoAuth);
                }
            }
        }
        public string ReoComments
        {
            get
            {
                return Entity != null ? Entity.ReoComments : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReoComments, value))
                    {
                        Entity.ReoComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReoComments);
                }
            }
        }
        /// <summary>
        /// Report time
        /// </summary>
        public DateTime ReportDate
        {
            // Not nullable, unlike ReportedDate. OnInitialised copies this value into
            // _reportedDate once, and without an Entity the getter returns DateTime.MinValue.
            get
            {
                return Entity != null ? Entity.ReportDate : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    OnReportDateChanging(ref value);
                    if (!Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReportDate);
                }
            }
        }
        public string ReportedTo
        {
            get
            {
                return Entity != null ? Entity.ReportedTo : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedTo, value))
                    {
                        Entity.ReportedTo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReportedTo);
                }
            }
        }
        public string ReportedToName
        {
            get
            {
                return Entity != null ? Entity.ReportedToName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedToName, value))
                    {
                        Entity.ReportedToName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReportedToName);
                }
            }
        }
        public string ReportStatusId
        {
            get
            {
                return Entity != null ? Entity.ReportStatusId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // If no part of the class supplies a body for OnReportStatusIdChanging, the
                    // call does nothing and value passes through unchanged. A body could rewrite
                    // value before the comparison, as the date hooks do.
                    OnReportStatusIdChanging(ref value);
                    if (!Equals(Entity.ReportStatusId, value))
                    {
                        Entity.ReportStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReportStatusId);
                }
            }
        }
        /// <summary>
        /// Report Type Description
        /// </summary>
        public string ReportTypeDescription
        {
            // PopulateLookupsAsync loads classifications only when this and ClassificationId are
            // both non-null. An empty string still passes that test, because the test is for null
            // only.
            get
            {
                return Entity != null ? Entity.ReportTypeDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportTypeDescription, value))
                    {
                        Entity.ReportTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReportTypeDescription);
                }
            }
        }
        /// <summary>
        /// Read by OnInitialised to build IncidentCommon and by PopulateLookupsAsync for the status
        /// and classification fetches. Changing it afterwards runs no hook, so neither
        /// IncidentCommon nor those lists follow the new value.
        /// </summary>
        public string ReportTypeId
        {
            get
            {
                return Entity != null ? Entity.ReportTypeId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportTypeId, value))
                    {
                        Entity.ReportTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReportTypeId);
                }
            }
        }
        public string ResponsibleRole
        {
            get
            {
                return Entity != null ? Entity.ResponsibleRole : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResponsibleRole, value))
                    {
                        Entity.ResponsibleRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ResponsibleRole);
                }
            }
        }
        /// <summary>
        /// Restricted Work Case
        /// RwcYn
        /// </summary>
        public bool? RwcYn
        {
            get
            {
                return Entity?.RwcYn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RwcYn, value))
                    {
                        Entity.RwcYn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RwcYn);
                }
            }
        }
        /// <summary>
        /// Rived from the Office
        /// </summary>
        public string SafetyOfficerName
        {
            get
            {
                return Entity != null ? Entity.SafetyOfficerName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SafetyOfficerName, value))
                    {
                        Entity.SafetyOfficerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SafetyOfficerName);
                }
            }
        }
        public string SeaOther
        {
            get
            {
                return Entity != null ? Entity.SeaOther : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeaOther, value))
                    {
                        Entity.SeaOther = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeaOther);
                }
            }
        }
        public string SeverityDescription
        {
            get
            {
                return Entity != null ? Entity.SeverityDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeverityDescription, value))
                    {
                        Entity.SeverityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeverityDescription);
                }
            }
        }
        /// <summary>
        /// IsMinor and the load step test this field, while the description fetch and its change
        /// hook use PotentialSeverity. The two are stored and changed separately.
        /// </summary>
        public string SeverityId
        {
            get
            {
                return Entity != null ? Entity.SeverityId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeverityId, value))
                    {
                        Entity.SeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SeverityId);
                }
            }
        }
        public string ShipLocation
        {
            get
            {
                return Entity != null ? Entity.ShipLocation : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipLocation, value))
                    {
                        Entity.ShipLocation = value;
                        AddConditionalIsDirty();
                        // A partial hook, like OnReportStatusIdChanging, but it runs only after a
                        // real change has been stored.
                        OnShipLocationChanged();
                    }
                    RaisePropertyChanged(() => this.ShipLocation);
                }
            }
        }
        public string ShipLocationOther
        {
            get
            {
                return Entity != null ? Entity.ShipLocationOther : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipLocationOther, value))
                    {
                        Entity.ShipLocationOther = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipLocationOther);
                }
            }
        }
        /// <summary>
        /// Ship Ref No
        /// Ship Ref No
        /// </summary>
        public string ShipRefNo
        {
            get
            {
                return Entity != null ? Entity.ShipRefNo : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipRefNo, value))
                    {
                        Entity.ShipRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipRefNo);
                }
            }
        }
        public bool? SignificantIncident
        {
            get
            {
                return Entity?.SignificantIncident;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SignificantIncident, value))
                    {
                        Entity.SignificantIncident = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SignificantIncident);
                }
            }
        }
        /// <summary>
        /// Status Description
        /// </summary>
        public string StatusDescription
        {
            get
            {
                return Entity != null ? Entity.StatusDescription : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }
        public string TypeAcc
        {
            get
            {
                return Entity != null ? Entity.TypeAcc : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeAcc, value))
                    {
                        Entity.TypeAcc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TypeAcc);
                }
            }
        }
        /// <summary>
        /// Like CreatedBy and CreatedOn, it changes only through its setter. ExecuteSave passes the
        /// entity on as it stands and sets no audit field itself.
        /// </summary>
        public string UpdatedBy
        {
            get
            {
                return Entity != null ? Entity.UpdatedBy : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }
        public DateTime UpdatedOn
        {
            get
            {
                return Entity != null ? Entity.UpdatedOn : default(DateTime);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
        /// <summary>
        /// Compared with object.Equals, so whether a different instance with equal contents counts
        /// as a change depends on how the UserDetail type defines Equals. The same holds for
        /// UserDetail1 and Vessel below.
        /// </summary>
        public IncidentTypes.UserDetail UserDetail
        {
            get
            {
                return Entity != null ? Entity.UserDetail : default(IncidentTypes.UserDetail);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserDetail, value))
                    {
                        Entity.UserDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UserDetail);
                }
            }
        }
        public IncidentTypes.UserDetail1 UserDetail1
        {
            get
            {
                return Entity != null ? Entity.UserDetail1 : default(IncidentTypes.UserDetail1);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserDetail1, value))
                    {
                        Entity.UserDetail1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UserDetail1);
                }
            }
        }
        /// <summary>
        /// OnInitialised reads Vessel.Vestype.VtyDesc only after IsValidReport has confirmed that
        /// both Vessel and Vestype are non-null. Assigning a different Vessel later does not
        /// rebuild IncidentCommon.
        /// </summary>
        public IncidentTypes.Vessel Vessel
        {
            get
            {
                return Entity != null ? Entity.Vessel : default(IncidentTypes.Vessel);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Vessel, value))
                    {
                        Entity.Vessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Vessel);
                }
            }
        }
        /// <summary>
        /// Passed to the parent-report lookup when it is first built, so a later change does not
        /// re-filter that lookup.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        /// <summary>
        /// Work Related?
        /// WorkRelated
        /// </summary>
        public bool? WorkRelated
        {
            get
            {
                return Entity?.WorkRelated;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkRelated, value))
                    {
                        Entity.WorkRelated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkRelated);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs from both constructors, and the order matters. The validation rules are registered
        /// first; then IncidentCommon is built from the values present at construction; then
        /// ReportedDate is seeded; and only then does the background load start.
        /// PopulateLookupsAsync and several rules read IncidentCommon, so building the helper after
        /// StartTasks would send a passenger report down the standard location path.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
            if (IsValidReport)
            {
                // Builds the report-type and status helper only for a valid report; other members
                // test IncidentCommon for null because it can stay unset here. This line reads
                // Vessel.Vestype, so a valid report needs a loaded vessel with a type.
                IncidentCommon = new IncidentCommon(ReportTypeId, ReportStatusId, null, Vessel.Vestype.VtyDesc);
            }
            // Copies ReportDate into the backing field rather than through the ReportedDate
            // setter, so loading does not run OnReportedDateChanged and does not mark the form
            // dirty.
            _reportedDate = ReportDate;
            // Needed because the field write above bypasses the ReportedDate setter, which is what
            // normally notifies bindings of the new value.
            RaisePropertyChanged(() => this.ReportedDate);
            // Fire-and-forget: the lookups, locations, parent report and daylight default load
            // after construction returns. Exceptions other than cancellation that are raised
            // inside StartTasks stay in the unobserved task.
            var t = StartTasks();
        }

        /// <summary>
        /// Runs before the equality check in LocationAtSea, so the port, dock and location name are
        /// cleared even when the flag was already true. Each clear goes through its own setter and
        /// may mark the form dirty.
        /// </summary>
        private void OnLocationAtSeaChanging(ref bool value)
        {
            // Only true triggers the clearing. Setting false leaves the port, dock and location
            // name as they were.
            if (value == true)
            {
                // Cleared with "" rather than null. For example, a PortId that was null becomes
                // "", which differs under object.Equals, so it is stored and passed to
                // AddConditionalIsDirty even though the field looked empty before.
                PortId = "";
                PortName = "";
                DockName = "";
                LocationName = "";
            }
        }

        /// <summary>
        /// Runs only when Ashore actually changes. It wipes the current location details first,
        /// because the ashore and on-board lists hold different location codes.
        /// </summary>
        private void OnAshoreChanged()
        {
            // Runs before the list swap, so the Show flags and the port, coordinate, dock and
            // manoeuvring values are already blank by the time the new list reaches the view.
            ClearLocationSelections();

            // Null is treated like false, so clearing Ashore to null selects the on-board list. If
            // the location lists have not finished loading, the field assigned below is still
            // null, and ReportLocations becomes null.
            if (Ashore == true)
            {
                ReportLocations = _ashoreLocations;
            }
            else
            {
                ReportLocations = _onBoardLocations;
            }
        }

        /// <summary>
        /// The old description is blanked at once, so a stale text never shows beside a new
        /// classification while the lookup is still running.
        /// </summary>
        private void OnClassificationIdChanged()
        {
            ClassificationDesc = string.Empty;
            // This check uses IsNullOrEmpty, so a whitespace-only identifier still starts a
            // lookup. GetClassificationDesc repeats the same test before it takes a new token.
            if (!string.IsNullOrEmpty(ClassificationId))
            {
                // Not awaited, so the description arrives later. GetClassificationDesc cancels any
                // other request that shares the current token.
                var classificationTask = GetClassificationDesc();
            }

        }

        /// <summary>
        /// A close date later than now is not accepted; value is reset to the stored close date,
        /// and the setter then sees no change and only raises PropertyChanged. The control bound to
        /// it snaps back as a result. A null value compares false, so clearing the date is always
        /// allowed.
        /// </summary>
        private void OnCloseDateChanging(ref DateTime? value)
        {
            if (value > DateTime.Now)
            {
                value = CloseDate;
            }
        }

        /// <summary>
        /// The same future-date guard as OnCloseDateChanging. It compares the full timestamp with
        /// DateTime.Now, so a time later today is also rejected.
        /// </summary>
        private void OnIncidentDateChanging(ref DateTime value)
        {
            if (value > DateTime.Now)
            {
                value = IncidentDate;
            }
        }

        /// <summary>
        /// Clears the old severity text before the new one is fetched. GetSeverityDesc is async
        /// void and runs without being awaited.
        /// </summary>
        private void OnPotentialSeverityChanged()
        {
            SeverityDesc = string.Empty;
            // IsNullOrEmpty here lets a whitespace-only severity through to GetSeverityDesc, whose
            // own check is the same. The loading path tests SeverityId with IsNullOrWhiteSpace
            // instead.
            if (!string.IsNullOrEmpty(PotentialSeverity))
                GetSeverityDesc();
        }

        /// <summary>
        /// Keeps ReportDate from moving into the future. OnReportedDateChanged pushes its value
        /// through here, so a future ReportedDate leaves ReportDate unchanged.
        /// </summary>
        private void OnReportDateChanging(ref DateTime value)
        {
            if (value > DateTime.Now)
            {
                // ReportDate here is the value the entity already holds. The rejected date is
                // swapped for it, and the setter then sees no change and only raises
                // PropertyChanged.
                value = ReportDate;
            }
        }

        #endregion

        #region Custom

        /// <summary>
        /// Is Night
        /// <para>Night is when Daylight is false</para>
        /// </summary>
        public bool IsNight
        {
            // Derived from Daylight and not from _isNight: a null Daylight reads as false.
            // Daylight false gives true.
            get { return (!Daylight) ?? false; }
            set
            {
                Set(() => this.IsNight, ref _isNight, value);
                // Only setting true writes Daylight (to false). Setting false leaves Daylight
                // unchanged, so IsNight can still read true after it is set to false.
                if (value)
                {
                    // For example, with Daylight null, setting IsNight to true stores Daylight as
                    // false through its setter, marking a change, and the getter then computes
                    // !false, which is true.
                    Daylight = !value;
                }
            }
        }

        /// <summary>
        /// Is Minor
        /// </summary>
        public bool IsMinor
        {
            // Minor means no severity, or the minor-injury severity, and the report is an
            // observation or near-miss kind. Without IncidentCommon the result is always false.
            get { return (string.IsNullOrEmpty(SeverityId) || SeverityId == EnumsHelper.GetKeyValue(HazOccReportSeverity.Minorinjury)) && IncidentCommon != null && IncidentCommon.IsObservationOrNearMs; }
        }

        /// <summary>
        /// The busy counter is balanced in finally, so a failed save cannot leave the form stuck
        /// busy.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<Incident>> ExecuteSave(Incident entity, CancellationToken token)
        {
            // Counts the form busy before the request starts. Together with the RemoveIsBusy in
            // finally, each call leaves the busy count where it found it.
            AddIsBusy();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<Incident> result = null;
            try
            {
                // Uses the token passed in and neither releases nor replaces the shared current
                // token, unlike the lookup fetches in this class.
                result = await VMService.DataService.VesselHazoccService.SaveIncident(entity, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Null after a cancellation, so callers need to handle a missing response. Any other
            // exception propagates to the caller after RemoveIsBusy has run.
            return result;
        }

        /// <summary>
        /// Shows the fields for the new place type first, then records its identifier, then blanks
        /// the old port, coordinate, dock and manoeuvring values, then tells the view to clear its
        /// own location controls. A null selection changes nothing.
        /// </summary>
        private void OnSelectedLocationChanged()
        {
            if (_selectedLocation != null)
            {
                ShowHideLocationFields();
                LocationId = _selectedLocation.Identifier;
                UpdateLocationFields();
                RaiseClearLocationDetails();
            }
        }

        /// <summary>
        /// Unlike ClearLocationSelections, this blanks values with null and leaves the Show flags
        /// as ShowHideLocationFields has just set them.
        /// </summary>
        private void UpdateLocationFields()
        {
            PortId = null;
            PortName = null;
            LatitudeDegrees = null;
            LatitudeInd = null;
            LatitudeMin = null;
            LongDegrees = null;
            LongMin = null;
            LongInd = null;
            DockName = null;
            Maneuver = null;
        }

        /// <summary>
        /// Only a null or true Daylight is forced to true here; a stored false, meaning night, is
        /// kept. The value is written to the entity directly, so loading does not mark the form
        /// dirty.
        /// </summary>
        private void SetDaylight()
        {
            // For example, a null Daylight gives true, so the entity is set to true and IsNight to
            // false. A stored false gives false here and nothing changes, so a recorded night is
            // kept.
            if (Daylight ?? true)
            {
                // Written to base.Entity, bypassing the Daylight setter, so this line raises no
                // PropertyChanged for Daylight. The IsNight assignment below is what sends a
                // notification.
                base.Entity.Daylight = true;
                // The IsNight setter writes Daylight only for true, so this assignment updates
                // _isNight and its notification and leaves the value just stored untouched.
                IsNight = false;
            }
        }

        #region Init Tasks

        /// <summary>
        /// The order matters. The location lists must be loaded before SetReportedLocations picks
        /// from them, and IncidentCommon, set in OnInitialised, decides which lists are loaded.
        /// </summary>
        private async Task StartTasks()
        {
            await PopulateLookupsAsync();
            // Because StartTasks awaits PopulateLookupsAsync, a failure there other than
            // cancellation skips the location, parent-report and daylight steps. A cancellation is
            // caught inside PopulateLookupsAsync, and these steps still run, possibly with null
            // lists.
            SetReportedLocations();
            // Runs after the lookups, so ParentReportId and VesselId are read only once the rest
            // of the load has finished or been cancelled.
            InitialiseHazoccLookup();
            SetDaylight();
        }

        /// <summary>
        /// Sets the location list and the matching IsAshore or IsOnBoard flag without going through
        /// OnAshoreChanged, so the saved location details are not wiped on load.
        /// </summary>
        private void SetReportedLocations()
        {
            // A null Ashore falls into the else branch, so a report with no side recorded opens
            // with the on-board list.
            if (Ashore == true)
            {
                // Exactly one of IsAshore and IsOnBoard is set to true here, and neither is set to
                // false, so the other keeps whatever value it had before.
                IsAshore = true;
                ReportLocations = _ashoreLocations;
            }
            else
            {
                ReportLocations = _onBoardLocations;
                IsOnBoard = true;
            }
            // ReportLocations is null when the location fetch was cancelled before its list
            // arrived or returned null. In that case no selection is restored and the Show flags
            // stay as they were.
            if (ReportLocations != null)
            {
                // The backing field is used so that OnSelectedLocationChanged does not run,
                // because that would clear the loaded port and coordinates. If LocationId is not
                // in the list the selection is null, and ShowHideLocationFields then returns at
                // once.
                _selectedLocation = ReportLocations.Find(x => x.Identifier == LocationId);
                RaisePropertyChanged(() => this.SelectedLocation);
                ShowHideLocationFields();
            }
        }

        /// <summary>
        /// The lookup is built once and covers the vessel's reports from the last 12 months before
        /// now. If it is called again, only the selected parent report is reloaded.
        /// </summary>
        private void InitialiseHazoccLookup()
        {
            // On a second call, after the lookup already exists, only the parent preview is
            // fetched again.
            if (hazOccLookup == null)
            {
                // Built from VesselId and ImrId as they stand now, with
                // HazOccLookup_SelectedItemChanged as the selection callback that writes
                // ParentReportId back. AddMonths keeps the day of the month where it can and
                // otherwise moves to the last valid day of the target month.
                hazOccLookup = new HazOccControlViewModel(NavigationContext, VesselId, DateTime.Now.AddMonths(-12), ImrId, HazOccLookup_SelectedItemChanged);
            }
            // Not awaited; the parent preview loads in the background.
            var t = GetSelectedHazocc();
        }

        private async Task GetSelectedHazocc()
        {
            // A blank ParentReportId means there is no parent, so nothing is fetched and the busy
            // count is not touched.
            if (!string.IsNullOrWhiteSpace(ParentReportId))
            {
                AddIsBusy();
                // Cancels any request already running on the shared token, such as a
                // classification or severity lookup, before this one starts.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // Stays null when the fetch is cancelled, so the block below is skipped and the
                // lookup keeps its current selection.
                IncidentPreview inc = null;
                try
                {
                    inc = await base.VMService.DataService.VesselHazoccService.GetIncidentPreviewById(ParentReportId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled or empty fetch leaves the lookup's selection unchanged. Setting
                // SelectedItem may call HazOccLookup_SelectedItemChanged and write ParentReportId
                // back.
                if (inc != null)
                {
                    // The preview is wrapped twice, first in hazOccLookupWrapper and then in
                    // BaseScrollItem, which is the item type that the lookup's SelectedItem holds
                    // and that its callback receives.
                    this.hazOccLookup.SelectedItem = new BaseScrollItem<hazOccLookupWrapper>
                    {
                        Entity = new hazOccLookupWrapper
                        {
                            Entity = inc,
                        }
                    };
                }
            }
        }
        #endregion

        /// <summary>
        /// Marks the form dirty on every change, whatever the value. A null ReportedDate leaves
        /// ReportDate as it was, because ReportDate is not nullable.
        /// </summary>
        private void OnReportedDateChanged()
        {
            AddIsDirty();
            if (_reportedDate.HasValue)
            {
                ReportDate = ReportedDate.Value;
            }
        }

        private void RaiseIsBusyChanged()
        {
            if (IsBusyChanged != null)
            {
                IsBusyChanged();
            }
        }

        /// <summary>
        /// Clearing the selection stores an empty string, not null; callers test ParentReportId
        /// with IsNullOrWhiteSpace.
        /// </summary>
        private void HazOccLookup_SelectedItemChanged(BaseScrollItem<hazOccLookupWrapper> selectedItem)
        {
            if (selectedItem != null)
            {
                // The item's Entity must be non-null, because ReportID is read from it without a
                // check.
                ParentReportId = selectedItem.Entity.ReportID;
            }
            else
            {
                ParentReportId = string.Empty;
            }
        }

        private async Task PopulateLookupsAsync()
        {
            // PopulateLookupsAsync starts by cancelling whatever is in flight and takes a new
            // token. Any later call that replaces the token, such as GetClassificationDesc,
            // cancels nothing of this one's remaining awaits, since they already hold the local
            // token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // Counts the form busy only after the new token exists. Every path, including
            // cancellation, reaches the RemoveIsBusy in finally.
            AddIsBusy();
            try
            {
                // Without a report type no statuses are fetched. _statuses then stays null and no
                // status is selected.
                if (!string.IsNullOrWhiteSpace(ReportTypeId))
                    Statuses = await base.VMService.DataService.VesselHazoccService.GetIncidentStatusByTypeLookups(ReportTypeId, token);
                // Reads the backing field just assigned through Statuses, so a report without a
                // type, or a fetch that returned null, skips status selection.
                if (_statuses != null)
                {
                    // Find returns null when ReportStatusId is not among the loaded statuses,
                    // which leaves no status selected.
                    SelectedReportStatus = _statuses.Find(x => x.Identifier == ReportStatusId);
                }

                // Passenger-accident reports use the passenger location code sets. Otherwise the
                // standard shore and vessel sets are used, and the same code sets are used by
                // ShowHideLocationFields.
                if (IncidentCommon != null && IncidentCommon.IsPassengerAccident)
                {
                    // The two fetches run one after the other on the same token. If the first is
                    // cancelled, the second is never requested, and both fields keep their
                    // previous values, which are null on a first load.
                    _ashoreLocations = await base.VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.Pax_LocalShoreReport), token);
                    _onBoardLocations = await base.VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.Pax_VesselReport), token);
                }
                else
                {
                    _ashoreLocations = await base.VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.LocalShoreReport), token);
                    _onBoardLocations = await base.VMService.DataService.VesselHazoccService.GetIncidentStatCodes(EnumsHelper.GetKeyValue(HazOccStatCodes.VesselReport), token);
                }

                // Classifications are loaded only when the report already has a type description
                // and a classification. The fetch is filtered by ReportTypeId even though that
                // value is not tested in this condition.
                if (ReportTypeDescription != null && ClassificationId != null)
                {

                    ClassificationLookup = await base.VMService.DataService.VesselHazoccService.GetIncidentClassificationFiltered(ReportTypeId, token);
                    if (ClassificationLookup != null)
                    {
                        // As with statuses, an identifier missing from the list leaves
                        // SelectedClassification null, but the description fetch below still runs
                        // for that identifier.
                        SelectedClassification = ClassificationLookup.Find(x => x.Identifier == ClassificationId);
                        // GetClassificationDesc releases the current token and creates a new one.
                        // The severity fetch that follows then takes over that newer token.
                        await GetClassificationDesc();
                    }
                }
                // The test is on SeverityId, but GetSeverityDesc looks up PotentialSeverity. If
                // PotentialSeverity is empty, nothing is fetched.
                if (!string.IsNullOrWhiteSpace(SeverityId))
                {
                    // Started without waiting, so the fixed lists below are assigned before the
                    // severity description arrives.
                    GetSeverityDesc();
                }
                // These fixed lists are rebuilt on every load. The stored codes are single
                // letters: M/F and Y/N.
                GenderList = new List<Lookup> { new Lookup { Description = "Male", Identifier = "M" }, new Lookup { Description = "Female", Identifier = "F" } };
                // Built inside the try after the awaits, so a cancellation earlier in the block
                // skips them and leaves GenderList and HazOccYesNoLoopUp null on a first load.
                HazOccYesNoLoopUp = new List<Lookup> { new Lookup { Description = "Yes", Identifier = "Y" }, new Lookup { Description = "No", Identifier = "N" } };
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Resets the four Show flags and then sets only those the place type needs.
        /// LocationLookupLabel is not reset, so a type with no label of its own keeps the previous
        /// label. ShowShipsLocationOther is not touched here.
        /// </summary>
        private void ShowHideLocationFields()
        {
            // A null selection returns before the reset, so the Show flags keep their previous
            // values.
            if (_selectedLocation == null) return;
            string identifier = _selectedLocation.Identifier;

            // ShowLocationName is reset here, and no branch below sets it back to true.
            ShowPort = false; ShowManeuvering = false; ShowLocationName = false; ShowLongLat = false;

            // Each branch pairs the standard place code with its passenger-report counterpart
            // where one exists, because the list shown depends on IsPassengerAccident.
            if (identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Harbour) || identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.DinghyIncidents))
            {
                ShowPort = true;
            }
            else if (identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.ShipYard))
            {
                // The Office branch below uses the same "Yard Name" label.
                LocationLookupLabel = "Yard Name";
            }
            else if (identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Other) || identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Pax_LocalShoreReport_Other))
            {
                LocationLookupLabel = "Specify";
            }
            else if (identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.PilotTransfer) || identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Pax_VesselReport_PilotTransfer))
            {
                ShowLongLat = true;
            }
            else if (identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.TugTowage) || identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Pax_VesselReport_Tug))
            {
                // For example, a TugTowage or Pax_VesselReport_Tug selection shows both the port
                // and the manoeuvring fields and leaves the coordinates and location name hidden.
                ShowPort = true;
                ShowManeuvering = true;
            }
            else if (identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.River) || identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Pax_VesselReport_River))
            {
                // River, and its passenger counterpart, is the only type here that both shows
                // coordinates and sets a label.
                ShowLongLat = true;
                LocationLookupLabel = "Rivername";
            }
            else if (identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Canal) || identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Pax_VesselReport_Canal))
            {
                LocationLookupLabel = "Canal Name";
            }
            else if (identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Office))
            {
                LocationLookupLabel = "Yard Name";
            }
            else if (identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Oilrig))
            {
                LocationLookupLabel = "Installation Name/Ref";
            }
            else if (identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Railroad) || identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Pax_VesselReport_RoadRail))
            {
                ShowLongLat = true;
            }
            else if (identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Roadway) || identifier == EnumsHelper.GetKeyValue(HazOccReportLocationAbr.Pax_VesselReport_Roadway))
            {
                // An identifier that matches none of these branches leaves all four flags false
                // and the label as it was.
                LocationLookupLabel = "Specify";
            }
        }

        /// <summary>
        /// Each rule is a lambda that is evaluated later, so it reads the property values and
        /// IncidentCommon as they stand at validation time, not at registration. A rule passes by
        /// returning string.Empty and fails by returning its message. Rules that depend on
        /// IncidentCommon pass whenever it is null.
        /// </summary>
        private void CreateValidations()
        {
            // Compares the date part with the full current time, so it fails only for a later
            // calendar day, or today once midnight has passed. The message text refers to the
            // report date although the field is IncidentDate.
            AddPropertyValidation(() => this.IncidentDate,
                () => IncidentDate.Date > DateTime.Now ? "Report date is wrong." : string.Empty);

            AddPropertyValidation(() => this.ReportedDate,
                   () =>
                   {
                       // A null ReportedDate is an error here, even though the setter path accepts
                       // null. The messages for ReportedDate and IncidentDate are swapped in
                       // meaning relative to the field names.
                       return ReportedDate != null
                    ? (ReportedDate > DateTime.Now ? "Occurrence date is wrong." : string.Empty) : "Report date cannot be blank.";
                   });

            // Checked only for closed reports. A missing close date counts as DateTime.MinValue. A
            // closed report with no close date, or one earlier than the report day, is therefore
            // flagged.
            AddPropertyValidation(() => this.CloseDate,
                () => ReportDate.Date > CloseDate.GetValueOrDefault(DateTime.MinValue).Date && IncidentCommon != null && IncidentCommon.IsClosed ? "Closed date is wrong." : string.Empty);

            // Whitespace-only text counts as no selection, as does null or empty.
            AddPropertyValidation(() => this.ClassificationId,
                () => string.IsNullOrWhiteSpace(ClassificationId) ? "Report Type must be selected." : string.Empty);

            // The error is attached to CruiseNo but tests CruiseId. It applies only to
            // passenger-accident reports on passenger vessels.
            AddPropertyValidation(() => this.CruiseNo,
                () => IncidentCommon != null && IncidentCommon.IsPassengerVessel && string.IsNullOrWhiteSpace(CruiseId) && IncidentCommon.IsPassengerAccident ? "Cruise No. must be entered." : string.Empty);

            AddPropertyValidation(() => this.Description,
                () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);

            // ValidateIncAct is passed as a method group, and the near-miss condition lives there.
            AddPropertyValidation(() => this.IncAct, ValidateIncAct);
        }

        private string ValidateIncAct()
        {
            // Immediate action is required only for near-miss reports, and only once
            // IncidentCommon exists.
            if (IncidentCommon != null && IncidentCommon.IsNearMiss && string.IsNullOrWhiteSpace(IncAct))
            {
                return "Immediate action taken cannot be blank.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Can be awaited (during loading) or left running (on a classification change). Either way
        /// it replaces the shared token, which cancels whatever request held the previous one.
        /// </summary>
        private async Task GetClassificationDesc()
        {
            try
            {
                // The same IsNullOrEmpty test as the change hook, so an empty identifier takes no
                // token and leaves ClassificationDesc as the caller last set it.
                if (!string.IsNullOrEmpty(ClassificationId))
                {
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    IncidentClassifications incidentClassification =
                        await base.VMService.DataService.VesselHazoccService.GetIncidentClassificationDescription(
                            ClassificationId, token);
                    // The description is trimmed. A missing record or a null description gives an
                    // empty string, not null.
                    ClassificationDesc = incidentClassification != null && incidentClassification.Description != null ? incidentClassification.Description.Trim() : string.Empty;
                }
            }
            catch (OperationCanceledException)
            {
                // A cancelled lookup blanks the description rather than keeping older text.
                ClassificationDesc = string.Empty;
            }
        }

        /// <summary>
        /// Being async void, it cannot be awaited, and an exception other than cancellation escapes
        /// to the synchronization context. It also takes over the shared token, which cancels any
        /// request still pending on it.
        /// </summary>
        private async void GetSeverityDesc()
        {

            try
            {
                if (!string.IsNullOrEmpty(PotentialSeverity))
                {
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    // The returned text is stored as it is, including null and without trimming,
                    // unlike the classification description, which is trimmed and never null.
                    SeverityDesc = await base.VMService.DataService.VesselHazoccService.GetIncidentSeverityDescription(PotentialSeverity, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        /// <summary>
        /// Also called when Ashore changes. Text fields are set to "" and numbers to null, so each
        /// one that held a value marks the form dirty.
        /// </summary>
        public void ClearLocationSelections()
        {
            ShowLocationName = false;
            ShowLongLat = false;
            ShowManeuvering = false;
            ShowPort = false;
            ShowShipsLocationOther = false;

            // The blanks are mixed: PortId and Maneuver become null, while PortName, the two
            // indicators and DockName become "". For example, a PortName of null before this call
            // becomes "" and so counts as a change.
            PortId = null;
            PortName = "";
            LatitudeDegrees = null;
            LatitudeInd = "";
            LatitudeMin = null;
            LongDegrees = null;
            LongMin = null;
            LongInd = "";
            DockName = "";
            Maneuver = null;
        }


        #endregion

        private void RaiseClearLocationDetails()
        {
            if (ClearLocationDetails != null)
            {
                ClearLocationDetails();
            }
        }

        /// <summary>
        /// Detaches the view callbacks first, so a load still running cannot call into a disposed
        /// view, and then releases the child lookup and lists before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Clear event handlers.
            IsBusyChanged = null;
            ClearLocationDetails = null;
            if (hazOccLookup != null)
            {
                // The child lookup gets its own Cleanup before the reference is dropped, and the
                // property setter then raises PropertyChanged for the null.
                hazOccLookup.Cleanup();
                hazOccLookup = null;
            }
            if (_ashoreLocations != null)
            {
                _ashoreLocations.Clear();
                // Each list is emptied before its reference is dropped, so any other holder of the
                // same list object sees it empty too.
                _ashoreLocations = null;
            }
            if (_onBoardLocations != null)
            {
                _onBoardLocations.Clear();
                _onBoardLocations = null;
            }
            if (_statuses != null)
            {
                _statuses.Clear();
                _statuses = null;
            }
            if (_classificationLookup != null)
            {
                _classificationLookup.Clear();
                _classificationLookup = null;
            }
            if (_genderList != null)
            {
                _genderList.Clear();
                _genderList = null;
            }
            if (_reportLocations != null)
            {
                // When ReportLocations refers to one of the location lists cleared above, this
                // Clear finds it already empty.
                _reportLocations.Clear();
                _reportLocations = null;
            }
            if (_hazOccYesNoLoopUp != null)
            {
                _hazOccYesNoLoopUp.Clear();
                _hazOccYesNoLoopUp = null;
            }
            // IsMinor and the validations all treat a null IncidentCommon as "not applicable", so
            // after cleanup they stop reporting type-specific errors.
            IncidentCommon = null;

            // The base cleanup runs last, after this class has released its own delegates, child
            // lookup and lists.
            base.Cleanup();
        }
        /// <summary>
        /// Partial declarations. When no part of the class supplies a body, calls to these methods
        /// are removed, so the ReportStatusId and ShipLocation setters behave as plain
        /// pass-throughs.
        /// </summary>
        partial void OnReportStatusIdChanging(ref string value);
        partial void OnShipLocationChanged();

        /// <summary>
        /// The setter stores and notifies only. It does not write ReportDate, mark the form dirty
        /// or reject a future date; a future or null value is left to the ReportedDate validation.
        /// </summary>
        public DateTime? ReportedDate
        {
            get { return _reportedDate; }
            set
            {
                _reportedDate = value;
                RaisePropertyChanged(() => ReportedDate);
            }
        }

        /// <summary>
        /// The view-state properties from here on store and notify on every set, with no equality
        /// check and no dirty marking, since they are not part of the entity.
        /// </summary>
        public List<Lookup> Statuses
        {
            get { return _statuses; }
            set
            {
                _statuses = value;
                RaisePropertyChanged(() => Statuses);
            }
        }

        public List<Lookup> ClassificationLookup
        {
            get { return _classificationLookup; }
            set
            {
                _classificationLookup = value;
                RaisePropertyChanged(() => ClassificationLookup);
            }
        }

        /// <summary>
        /// Setting this only stores and notifies; ReportStatusId on the entity is not changed by
        /// this setter.
        /// </summary>
        public Lookup SelectedReportStatus
        {
            get { return _selectedReportStatus; }
            set
            {
                _selectedReportStatus = value;
                RaisePropertyChanged(() => SelectedReportStatus);
            }
        }

        /// <summary>
        /// Setting this only stores and notifies; ClassificationId on the entity is not changed by
        /// this setter.
        /// </summary>
        public Lookup SelectedClassification
        {
            get { return _selectedClassification; }
            set
            {
                _selectedClassification = value;
                RaisePropertyChanged(() => SelectedClassification);
            }
        }

        public List<Lookup> GenderList
        {
            get { return _genderList; }
            set
            {
                _genderList = value;
                RaisePropertyChanged(() => GenderList);
            }
        }

        /// <summary>
        /// Set by ShowHideLocationFields, and no code here resets it.
        /// </summary>
        public string LocationLookupLabel
        {
            get { return _locationLookupLabel; }
            set
            {
                _locationLookupLabel = value;
                RaisePropertyChanged(() => LocationLookupLabel);
            }
        }

        /// <summary>
        /// The setter only stores and notifies; it does not change LocationId or the Show flags.
        /// </summary>
        public Lookup SelectedLocation
        {
            get { return _selectedLocation; }
            set
            {
                _selectedLocation = value;
                RaisePropertyChanged(() => SelectedLocation);
            }
        }

        /// <summary>
        /// Written by the classification hook and fetch. It is separate from the entity's
        /// ClassificationDescription, which neither of them touches.
        /// </summary>
        public string ClassificationDesc
        {
            get { return _classificationDesc; }
            set
            {
                _classificationDesc = value;
                RaisePropertyChanged(() => ClassificationDesc);
            }
        }

        /// <summary>
        /// Written by the severity hook and fetch. It is separate from the entity's
        /// SeverityDescription, which neither of them touches.
        /// </summary>
        public string SeverityDesc
        {
            get { return _severityDesc; }
            set
            {
                _severityDesc = value;
                RaisePropertyChanged(() => SeverityDesc);
            }
        }

        /// <summary>
        /// Holds the same list object as _ashoreLocations or _onBoardLocations, since every
        /// assignment here passes one of those fields.
        /// </summary>
        public List<Lookup> ReportLocations
        {
            get { return _reportLocations; }
            set
            {
                _reportLocations = value;
                RaisePropertyChanged(() => ReportLocations);
            }
        }

        public List<Lookup> HazOccYesNoLoopUp
        {
            get { return _hazOccYesNoLoopUp; }
            set
            {
                _hazOccYesNoLoopUp = value;
                RaisePropertyChanged(() => HazOccYesNoLoopUp);
            }
        }

        /// <summary>
        /// The Show flags raise on every set, so when ShowHideLocationFields resets all four to
        /// false and then sets one back to true, that flag sends two notifications.
        /// </summary>
        public bool ShowPort
        {
            get { return _showPort; }
            set
            {
                _showPort = value;
                RaisePropertyChanged(() => ShowPort);
            }
        }

        public bool ShowLocationName
        {
            get { return _showLocationName; }
            set
            {
                _showLocationName = value;
                RaisePropertyChanged(() => ShowLocationName);
            }
        }

        public bool ShowLongLat
        {
            get { return _showLongLat; }
            set
            {
                _showLongLat = value;
                RaisePropertyChanged(() => ShowLongLat);
            }
        }

        public bool ShowManeuvering
        {
            get { return _showManeuvering; }
            set
            {
                _showManeuvering = value;
                RaisePropertyChanged(() => ShowManeuvering);
            }
        }

        public bool ShowShipsLocationOther
        {
            get { return _showShipsLocationOther; }
            set
            {
                _showShipsLocationOther = value;
                RaisePropertyChanged(() => ShowShipsLocationOther);
            }
        }

        /// <summary>
        /// Set to true only by SetReportedLocations. OnAshoreChanged leaves both IsAshore and
        /// IsOnBoard alone, so after a side change they can disagree with Ashore.
        /// </summary>
        public bool IsAshore
        {
            get { return _isAshore; }
            set
            {
                _isAshore = value;
                RaisePropertyChanged(() => IsAshore);
            }
        }

        public bool IsOnBoard
        {
            get { return _isOnBoard; }
            set
            {
                _isOnBoard = value;
                RaisePropertyChanged(() => IsOnBoard);
            }
        }

        /// <summary>
        /// Null until InitialiseHazoccLookup runs, and null again after Cleanup.
        /// </summary>
        public HazOccControlViewModel hazOccLookup
        {
            get { return _hazOccLookup; }
            set
            {
                _hazOccLookup = value;
                RaisePropertyChanged(() => hazOccLookup);
            }
        }

        /// <summary>
        /// Plain store and notify. Assigning a new value here does not re-run the validations or
        /// reload the location lists.
        /// </summary>
        public IncidentCommon IncidentCommon
        {
            get { return _incidentCommon; }
            set
            {
                _incidentCommon = value;
                RaisePropertyChanged(() => IncidentCommon);
            }
        }

        /// <summary>
        /// A report is valid once its type and its vessel with the vessel type are loaded; the
        /// incident flags are built from them.
        /// </summary>
        private bool IsValidReport
        {
            get { return !string.IsNullOrWhiteSpace(ReportTypeId) && Vessel != null && Vessel.Vestype != null; }
        }

        /// <summary>
        /// Uses the base Set helper, like IsNight, rather than the explicit store-and-raise pattern
        /// of the other view-state properties.
        /// </summary>
        public bool IsFleetManager
        {
            get { return _isFleetManager; }
            set { Set(() => IsFleetManager, ref _isFleetManager, value); }
        }
    }
}
