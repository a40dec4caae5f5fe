/*
 * Wraps a POSPortBreak entity as an editable, validated view model for one break in a sea passage.
 * Entity-backed properties write straight through to the entity, while view-only state holds
 * report date bounds, lookups and link flags. Break length is kept in three linked forms: the
 * decimal hours.minutes value BreakTimeD, the separate hour and minute parts, and the BreakTime
 * span; PpbOutServ is rewritten as an "HH:MM" string whenever BreakTime changes. Setting
 * IsOutOfService to 1 makes an off-hire type required and lets the user create or link an off-hire
 * hazardous occurrence report through navigation dialogs, whose callbacks end in
 * AddLinkedOffhireIncident. SetDataForSave copies fuel rows into the entity, and Cleanup detaches
 * handlers from the five events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Port;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using VesselModuleAssociationTable = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable;
using Constants = EvraTo.Framework.Common.ModuleNavigation.Common.Constants;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class POSPortBreakViewModel : BaseEntityWrapper<POSPortBreak>
    {
        #region Events

        /// <summary>
        /// Not raised in this class; Cleanup sets it to null so subscribers are released.
        /// </summary>
        public Action<BunkeringFuelAdditionalColumn> OnFuelValuesChanged;

        /// <summary>
        /// Invoked from OnIsDirtyChanged on every dirty-state change, before the base handling
        /// runs, so owners can refresh command availability.
        /// </summary>
        public Action RaiseCommandChanges;

        /// <summary>
        /// To Notify to the OffHireLink updated
        /// </summary>
        public Action OnOffHireLinkedUpdated;

        /// <summary>
        /// Filled by GetIncidentTypes and read by CreateOffhireIncident; stays null until a load
        /// returns at least one type.
        /// </summary>
        private List<HazOccReportViewModel> _incidentTypes = null;
        #endregion
        #region Fields

        /// <summary>
        /// Upper bound for OutDistance; the OutDistance validation applies the mirrored lower bound
        /// of -600, so 600 and -600 are both accepted and 600.5 is rejected.
        /// </summary>
        private const float MAX_DRIFTED_DISTANCE = 600;

        /// <summary>
        /// Cleared and set to null by Cleanup.
        /// </summary>
        public List<BreakInPassageLinksViewModel> Links;

        /// <summary>
        /// Field for IsEditMode
        /// </summary>
        private bool _isEditMode;

        public string LocalID;
        /// <summary>
        /// Field for BreakTime hours
        /// </summary>
        private int? _breakTimeHours;

        /// <summary>
        /// Field for BreakTime minutes
        /// </summary>
        private int? _breakTimeMinutes;

        /// <summary>
        /// Field for BreakTimeD
        /// </summary>
        private decimal? _breakTimeD;

        /// <summary>
        /// Field for SelectedOffHireType
        /// </summary>
        private Lookup _selectedOffHireType;

        /// <summary>
        /// Field for IsDuplicate
        /// </summary>
        private bool _isDuplicate;

        /// <summary>
        /// Field for IsStoppageExceeded
        /// </summary>
        private bool _isStoppageExceeded;

        /// <summary>
        /// Field for BreakType
        /// </summary>
        private Lookup _selectedBreakType;

        /// <summary>
        /// Field for SelectedReason
        /// </summary>
        private PosActivityType _selectedReason;

        /// <summary>
        /// Field for PrevReportDate
        /// </summary>
        private DateTime? _prevReportDate;

        /// <summary>
        /// Field for CurrentNoonDate
        /// </summary>
        private DateTime? _currentNoonDate;

        /// <summary>
        /// Field for SeaPassageStartDate
        /// </summary>
        private DateTime? _seaPassageStartDate;

        /// <summary>
        /// Field for SeaPassageEndDate
        /// </summary>
        private DateTime? _seaPassageEndDate;
        /// <summary>
        /// Field for CharterStartDate
        /// </summary>
        private DateTime? _charterStartDate;

        /// <summary>
        /// Field for CharterEndDate
        /// </summary>
        private DateTime? _charterEndDate;

        /// <summary>
        /// Field for ChartererName
        /// </summary>
        private string _chartererName;

        /// <summary>
        /// Field for ActivityName
        /// </summary>
        private string _activityName;
        /// <summary>
        /// Field for CharterNumber
        /// </summary>
        private string _charterNumber;

        /// <summary>
        /// Field for IsVesselLoadedFlag
        /// </summary>
        private bool _isVesselLoadedFlag;

        /// <summary>
        /// Field for ChtId
        /// </summary>
        private string _chtId;

        /// <summary>
        /// Field for VoyageNumber
        /// </summary>
        private string _voyageNumber;

        /// <summary>
        /// Field for BusinessTime
        /// </summary>
        private TimeSpan? _businessTime;

        /// <summary>
        /// Field for IsDriftedDistanceMandatory
        /// </summary>
        private bool _isDriftedDistanceMandatory;

        /// <summary>
        /// Set to the same value as BreakGuid when an off-hire report is linked.
        /// </summary>
        private Guid _linkedItemGuid;

        /// <summary>
        /// Field for IsLinkOptionSelected
        /// </summary>
        private bool _isLinkOptionSelected;

        /// <summary>
        /// Field for VesselName
        /// </summary>
        public string VesName;

        /// <summary>
        /// Field for ActiveLink
        /// </summary>
        private BreakInPassageLinksViewModel _activeLink;
        /// <summary>
        /// Fuel rows for this break; SetDataForSave converts them into entity attribute rows and
        /// SetFuelTypeName fills in their fuel type names.
        /// </summary>
        private List<PortEventAttributeDetail> _fuelConsumption;
        /// <summary>
        /// Rebuilt from scratch by each SetFuelConsumptionColumns call, holding only ROB rows with
        /// a positive value.
        /// </summary>
        private SpecialisedObservableCollection<PortEventAttributeDetail> _consumptionColumns;
        /// <summary>
        /// IsCreateIncidentReport and IsLinkIncidentReport exclude each other: switching either to
        /// true switches the other to false.
        /// </summary>
        private bool _isCreateIncidentReport;
        private bool _isLinkIncidentReport;
        /// <summary>
        /// The off-hire report currently linked to this break, or null when none is linked.
        /// </summary>
        private HazoccLinkResponseViewModel _linkedOffhireIncident;
        /// <summary>
        /// Keeps a previously stored link after it was marked deleted, instead of discarding it.
        /// </summary>
        private HazoccLinkResponseViewModel _alreadyLinkedIncident;
        /// <summary>
        /// True while IsOutOfService is 1; OnHazoccDeleted can also set it back to true.
        /// </summary>
        private bool _isOffHireRequired;
        private bool _isEquipmentRequired;
        /// <summary>
        /// Both commands are created on first read and then reused.
        /// </summary>
        private RelayCommand _navigateToHazoccCommand;
        private RelayCommand _editOffhireIncidentCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets BreakTime
        /// </summary>
        public TimeSpan? BreakTime
        {
            get
            {
                // Reads go straight to the entity; with no entity the property reads as null.
                return Entity == null ? null : Entity.BreakTime;
            }
            set
            {
                // Without an entity the assignment is dropped and no change notification is
                // raised.
                if (Entity != null)
                {
                    // The changing hook receives the value by reference and may replace it before
                    // the comparison below.
                    OnBreakTimeChanging(ref value);

                    // Dirty marking and the changed hook run only when the value really differs;
                    // Object.Equals treats two nulls as equal.
                    if (!Object.Equals(Entity.BreakTime, value))
                    {
                        Entity.BreakTime = value;
                        AddConditionalIsDirty();

                        // Raises BreakTimeChanged, rewrites PpbOutServ from the hour and minute
                        // parts and clears IsStoppageExceeded.
                        OnBreakTimeChanged();

                    }
                    // Raised even when nothing changed, so a bound control re-reads the stored
                    // value, including one the changing hook altered.
                    RaisePropertyChanged<TimeSpan?>(() => this.BreakTime);
                }
            }
        }

        /// <summary>
        /// Gets or sets EquipmentName
        /// </summary>
        public string EquipmentName
        {
            get
            {
                return Entity == null ? null : Entity.EquipmentName;
            }
            set
            {
                if (Entity != null)
                {
                    OnEquipmentNameChanging(ref value);

                    if (!Object.Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();

                        OnEquipmentNameChanged();

                    }
                    RaisePropertyChanged<string>(() => this.EquipmentName);
                }
            }
        }

        /// <summary>
        /// Gets or sets BreakGuid
        /// </summary>
        public Guid BreakGuid
        {
            get
            {
                // With no entity this reads as Guid.Empty.
                return Entity == null ? default : Entity.BreakGuid;
            }
            set
            {
                if (Entity != null)
                {
                    OnBreakGuidChanging(ref value);

                    if (!Object.Equals(Entity.BreakGuid, value))
                    {
                        Entity.BreakGuid = value;
                        AddConditionalIsDirty();

                        OnBreakGuidChanged();

                    }
                    RaisePropertyChanged<Guid>(() => this.BreakGuid);
                }
            }
        }

        /// <summary>
        /// Gets or sets ActivityTypeName
        /// </summary>
        public string ActivityTypeName
        {
            get
            {
                return Entity == null ? null : Entity.ActivityTypeName;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityTypeNameChanging(ref value);

                    if (!Object.Equals(Entity.ActivityTypeName, value))
                    {
                        Entity.ActivityTypeName = value;
                        AddConditionalIsDirty();

                        OnActivityTypeNameChanged();

                    }
                    RaisePropertyChanged<string>(() => this.ActivityTypeName);
                }
            }
        }

        /// <summary>
        /// Gets or sets ActivityTypeNameId
        /// </summary>
        public string ActivityTypeNameId
        {
            get
            {
                return Entity == null ? null : Entity.ActivityTypeNameId;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityTypeNameIdChanging(ref value);

                    if (!Object.Equals(Entity.ActivityTypeNameId, value))
                    {
                        Entity.ActivityTypeNameId = value;
                        AddConditionalIsDirty();

                        OnActivityTypeNameIdChanged();

                    }
                    RaisePropertyChanged<string>(() => this.ActivityTypeNameId);
                }
            }
        }

        /// <summary>
        /// Gets or sets ActivityTypeNameType
        /// </summary>
        public string ActivityTypeNameType
        {
            get
            {
                return Entity == null ? null : Entity.ActivityTypeNameType;
            }
            set
            {
                if (Entity != null)
                {
                    OnActivityTypeNameTypeChanging(ref value);

                    if (!Object.Equals(Entity.ActivityTypeNameType, value))
                    {
                        Entity.ActivityTypeNameType = value;
                        AddConditionalIsDirty();

                        OnActivityTypeNameTypeChanged();

                    }
                    RaisePropertyChanged<string>(() => this.ActivityTypeNameType);
                }
            }
        }

        /// <summary>
        /// Gets or sets Comments
        /// </summary>
        public string Comments
        {
            get
            {
                return Entity == null ? null : Entity.Comments;
            }
            set
            {
                if (Entity != null)
                {
                    OnCommentsChanging(ref value);

                    if (!Object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();

                        OnCommentsChanged();

                    }
                    RaisePropertyChanged<string>(() => this.Comments);
                }
            }
        }

        /// <summary>
        /// Gets or sets From
        /// </summary>
        public DateTime? From
        {
            get
            {
                return Entity == null ? null : Entity.From;
            }
            set
            {
                if (Entity != null)
                {
                    OnFromChanging(ref value);

                    if (!Object.Equals(Entity.From, value))
                    {
                        Entity.From = value;
                        AddConditionalIsDirty();

                        OnFromChanged();

                    }
                    RaisePropertyChanged<DateTime?>(() => this.From);
                }
            }
        }

        /// <summary>
        /// Gets or sets IsDeleted
        /// </summary>
        public bool? IsDeleted
        {
            get
            {
                return Entity == null ? null : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);

                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();

                        // Raises IsDeletedChanged for listeners.
                        OnIsDeletedChanged();

                    }
                    RaisePropertyChanged<bool?>(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets IsOutOfService
        /// </summary>
        public byte? IsOutOfService
        {
            get
            {
                return Entity == null ? null : Entity.IsOutOfService;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsOutOfServiceChanging(ref value);

                    if (!Object.Equals(Entity.IsOutOfService, value))
                    {
                        Entity.IsOutOfService = value;
                        AddConditionalIsDirty();

                        // Recomputes IsOffHireRequired, clears the chosen off-hire type and may
                        // detach the linked off-hire report.
                        OnIsOutOfServiceChanged();

                    }
                    RaisePropertyChanged<byte?>(() => this.IsOutOfService);
                }
            }
        }

        /// <summary>
        /// Gets or sets OutDistance
        /// </summary>
        public float? OutDistance
        {
            get
            {
                return Entity == null ? null : Entity.OutDistance;
            }
            set
            {
                if (Entity != null)
                {
                    OnOutDistanceChanging(ref value);

                    if (!Object.Equals(Entity.OutDistance, value))
                    {
                        Entity.OutDistance = value;
                        AddConditionalIsDirty();

                        // Raises BreakDistanceChanged for listeners.
                        OnOutDistanceChanged();

                    }
                    RaisePropertyChanged<float?>(() => this.OutDistance);
                }
            }
        }

        /// <summary>
        /// Gets or sets PgrId
        /// </summary>
        public string PgrId
        {
            get
            {
                return Entity == null ? null : Entity.PgrId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);

                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();

                        OnPgrIdChanged();

                    }
                    RaisePropertyChanged<string>(() => this.PgrId);
                }
            }
        }

        /// <summary>
        /// Gets or sets PlaId
        /// </summary>
        public string PlaId
        {
            get
            {
                return Entity == null ? null : Entity.PlaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlaIdChanging(ref value);

                    if (!Object.Equals(Entity.PlaId, value))
                    {
                        Entity.PlaId = value;
                        AddConditionalIsDirty();

                        OnPlaIdChanged();

                    }
                    RaisePropertyChanged<string>(() => this.PlaId);
                }
            }
        }

        /// <summary>
        /// Gets or sets PlkIdBreakInPassageType
        /// </summary>
        public string PlkIdBreakInPassageType
        {
            get
            {
                return Entity == null ? null : Entity.PlkIdBreakInPassageType;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdBreakInPassageTypeChanging(ref value);

                    if (!Object.Equals(Entity.PlkIdBreakInPassageType, value))
                    {
                        Entity.PlkIdBreakInPassageType = value;
                        AddConditionalIsDirty();

                        // Resets IsDuplicate before raising BreakTypeChanged, so a duplicate check
                        // run by listeners starts from false.
                        OnPlkIdBreakInPassageTypeChanged();

                    }
                    RaisePropertyChanged<string>(() => this.PlkIdBreakInPassageType);
                }
            }
        }

        /// <summary>
        /// Gets or sets PlkIdOffHireType
        /// </summary>
        public string PlkIdOffHireType
        {
            get
            {
                return Entity == null ? null : Entity.PlkIdOffHireType;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdOffHireTypeChanging(ref value);

                    if (!Object.Equals(Entity.PlkIdOffHireType, value))
                    {
                        Entity.PlkIdOffHireType = value;
                        AddConditionalIsDirty();

                        OnPlkIdOffHireTypeChanged();

                    }
                    RaisePropertyChanged<string>(() => this.PlkIdOffHireType);
                }
            }
        }

        /// <summary>
        /// Gets or sets PosId
        /// </summary>
        public string PosId
        {
            get
            {
                return Entity == null ? null : Entity.PosId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);

                    if (!Object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();

                        OnPosIdChanged();

                    }
                    RaisePropertyChanged<string>(() => this.PosId);
                }
            }
        }

        /// <summary>
        /// Gets or sets PtrId
        /// </summary>
        public string PtrId
        {
            get
            {
                return Entity == null ? null : Entity.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);

                    if (!Object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();

                        OnPtrIdChanged();

                    }
                    RaisePropertyChanged<string>(() => this.PtrId);
                }
            }
        }

        /// <summary>
        /// Gets or sets RecId
        /// </summary>
        public string RecId
        {
            get
            {
                return Entity == null ? null : Entity.RecId;
            }
            set
            {
                if (Entity != null)
                {
                    OnRecIdChanging(ref value);

                    if (!Object.Equals(Entity.RecId, value))
                    {
                        Entity.RecId = value;
                        AddConditionalIsDirty();

                        OnRecIdChanged();

                    }
                    RaisePropertyChanged<string>(() => this.RecId);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets PpbSource
        /// </summary>
        public string PpbSource
        {
            get
            {
                return Entity == null ? null : Entity.PpbSource;
            }
            set
            {
                if (Entity != null)
                {
                    OnPpbSourceChanging(ref value);

                    if (!Object.Equals(Entity.PpbSource, value))
                    {
                        Entity.PpbSource = value;
                        AddConditionalIsDirty();

                        OnPpbSourceChanged();

                    }
                    RaisePropertyChanged<string>(() => this.PpbSource);
                }
            }
        }

        /// <summary>
        /// Gets or sets PpbId
        /// </summary>
        public string PpbId
        {
            get
            {
                return Entity == null ? null : Entity.PpbId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPpbIdChanging(ref value);

                    if (!Object.Equals(Entity.PpbId, value))
                    {
                        Entity.PpbId = value;
                        AddConditionalIsDirty();

                        OnPpbIdChanged();

                    }
                    RaisePropertyChanged<string>(() => this.PpbId);
                }
            }
        }

        /// <summary>
        /// Gets or sets PpbOutServ
        /// </summary>
        public string PpbOutServ
        {
            get
            {
                return Entity == null ? null : Entity.PpbOutServ;
            }
            set
            {
                if (Entity != null)
                {
                    OnPpbOutServChanging(ref value);

                    if (!Object.Equals(Entity.PpbOutServ, value))
                    {
                        Entity.PpbOutServ = value;
                        AddConditionalIsDirty();

                        OnPpbOutServChanged();

                    }
                    RaisePropertyChanged<string>(() => this.PpbOutServ);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets To
        /// </summary>
        public DateTime? To
        {
            get
            {
                return Entity == null ? null : Entity.To;
            }
            set
            {
                if (Entity != null)
                {
                    OnToChanging(ref value);

                    if (!Object.Equals(Entity.To, value))
                    {
                        Entity.To = value;
                        AddConditionalIsDirty();

                        // From and To are the break span that SetBreakTimeD turns into BreakTimeD
                        // and ApprovedHrs.
                        OnToChanged();

                    }
                    RaisePropertyChanged<DateTime?>(() => this.To);
                }
            }
        }

        /// <summary>
        /// Gets or sets VesId
        /// </summary>
        public string VesId
        {
            get
            {
                return Entity == null ? null : Entity.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);

                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();

                        OnVesIdChanged();

                    }
                    RaisePropertyChanged<string>(() => this.VesId);
                }
            }
        }        
        
        /// <summary>
        /// Gets or sets ApprovedHrs
        /// </summary>
        public decimal? ApprovedHrs
        {
            get
            {
                return Entity == null ? null : Entity.ApprovedHrs;
            }
            set
            {
                if (Entity != null)
                {
                    OnApprovedHrsChanging(ref value);

                    if (!Object.Equals(Entity.ApprovedHrs, value))
                    {
                        Entity.ApprovedHrs = value;
                        AddConditionalIsDirty();

                        OnApprovedHrsChanged();

                    }
                    RaisePropertyChanged<decimal?>(() => this.ApprovedHrs);
                }
            }
        }

        /// <summary>
        /// Gets or sets IsEditMode
        /// </summary>
        public bool IsEditMode
        {
            get
            {
                return _isEditMode;
            }
            set
            {
                Set(() => IsEditMode, ref _isEditMode, value);
            }
        }

        /// <summary>
        /// Gets or sets BreakTime hours
        /// </summary>
        public int? BreakTimeHours
        {
            get
            {
                return _breakTimeHours;
            }
            set
            {
                // Written by OnBreakTimeDChanged; assigning it alone neither updates BreakTime nor
                // marks the wrapper dirty, but OnBreakTimeChanged reads it when building
                // PpbOutServ.
                Set(() => BreakTimeHours, ref _breakTimeHours, value);
            }
        }

        /// <summary>
        /// Gets or sets BreakTime minutes
        /// </summary>
        public int? BreakTimeMinutes
        {
            get
            {
                return _breakTimeMinutes;
            }
            set
            {
                // Same role as BreakTimeHours for the minute part; values above 59 fail
                // validation.
                Set(() => BreakTimeMinutes, ref _breakTimeMinutes, value);
            }
        }

        /// <summary>
        /// Gets or sets BreakTimeD
        /// </summary>
        public decimal? BreakTimeD
        {
            get
            {
                // Held only in this view model, not on the entity; the entity receives it as
                // BreakTime and PpbOutServ.
                return _breakTimeD == null ? null : _breakTimeD;
            }
            set
            {
                // Only a real change marks the wrapper dirty and re-derives hours, minutes and
                // BreakTime; assigning the same value again does nothing.
                if (Set(() => BreakTimeD, ref _breakTimeD, value))
                {
                    _breakTimeD = value;                    
                    AddConditionalIsDirty();

                    OnBreakTimeDChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets SelectedOffHireType
        /// </summary>
        public Lookup SelectedOffHireType
        {
            get
            {
                return _selectedOffHireType;
            }
            set
            {
                // View-only lookup; OnIsOutOfServiceChanged clears it together with
                // PlkIdOffHireType.
                Set(() => SelectedOffHireType, ref _selectedOffHireType, value);
            }
        }

        /// <summary>
        /// Gets or sets IsDuplicate
        /// </summary>
        public bool IsDuplicate
        {
            get
            {
                return _isDuplicate;
            }
            set
            {
                // Read by the break type, From and To validations, whose duplicate message is
                // checked after their other rules.
                Set(() => IsDuplicate, ref _isDuplicate, value);
            }
        }

        /// <summary>
        /// Gets or sets IsStoppageExceeded
        /// </summary>
        public bool IsStoppageExceeded
        {
            get
            {
                return _isStoppageExceeded;
            }
            set
            {
                // When true, the break time validation fails whatever the hours are; changes to
                // BusinessTime or BreakTime clear it.
                Set(() => IsStoppageExceeded, ref _isStoppageExceeded, value);
            }
        }

        /// <summary>
        /// Gets or sets BreakType
        /// </summary>
        public Lookup SelectedBreakType
        {
            get
            {
                return _selectedBreakType;
            }
            set
            {
                // The derived flag is recomputed only when the selection actually changes.
                if(Set(() => SelectedBreakType, ref _selectedBreakType, value))
                {
                    // Drifted distance becomes required only for the DryDocking and Drybunker
                    // break types; a null selection makes it optional.
                    IsDriftedDistanceMandatory = (value != null) && (value.Identifier == EnumsHelper.GetKeyValue(BreakInPassageType.DryDocking) || value.Identifier == EnumsHelper.GetKeyValue(BreakInPassageType.Drybunker));
                }
            }
        }

        /// <summary>
        /// Gets or sets SelectedReason
        /// </summary>
        public PosActivityType SelectedReason
        {
            get
            {
                return _selectedReason;
            }
            set
            {
                // IsEquipmentRequired mirrors the selected reason's EquipmentMandatory flag; a
                // null reason makes equipment optional.
                if (Set(() => SelectedReason, ref _selectedReason, value))
                {
                    if (SelectedReason != null && SelectedReason.EquipmentMandatory)
                    {
                        IsEquipmentRequired = true;
                    }
                    else
                    {
                        IsEquipmentRequired = false;
                    }
                }

            }
        }

        /// <summary>
        /// Gets or sets PrevReportDate
        /// </summary>
        public DateTime? PrevReportDate
        {
            get
            {
                return _prevReportDate;
            }
            set
            {
                // Lower bound for the dates: From may equal it, while To must be later.
                Set(() => PrevReportDate, ref _prevReportDate, value);
            }
        }

        /// <summary>
        /// Gets or sets CurrentNoonDate
        /// </summary>
        public DateTime? CurrentNoonDate
        {
            get
            {
                return _currentNoonDate;
            }
            set
            {
                // Upper bound for the dates: To may equal it, while From must be earlier.
                Set(() => CurrentNoonDate, ref _currentNoonDate, value);
            }
        }
        /// <summary>
        /// Gets or sets SeaPassageStartDate
        /// </summary>
        public DateTime? SeaPassageStartDate
        {
            get
            {
                return _seaPassageStartDate;
            }
            set
            {
                Set(() => SeaPassageStartDate, ref _seaPassageStartDate, value);
            }
        }

        /// <summary>
        /// Gets or sets SeaPassageEndDate
        /// </summary>
        public DateTime? SeaPassageEndDate
        {
            get
            {
                return _seaPassageEndDate;
            }
            set
            {
                Set(() => SeaPassageEndDate, ref _seaPassageEndDate, value);
            }
        }
        /// <summary>
        /// Gets or sets CharterStartDate
        /// </summary>
        public DateTime? CharterStartDate
        {
            get
            {
                return _charterStartDate;
            }
            set
            {
                Set(() => CharterStartDate, ref _charterStartDate, value);
            }
        }

        /// <summary>
        /// Gets or sets CharterEndDate
        /// </summary>
        public DateTime? CharterEndDate
        {
            get
            {
                return _charterEndDate;
            }
            set
            {
                Set(() => CharterEndDate, ref _charterEndDate, value);
            }
        }

        /// <summary>
        /// Gets or sets ChartererName
        /// </summary>
        public string ChartererName
        {
            get
            {
                return _chartererName;
            }
            set
            {
                Set(() => ChartererName, ref _chartererName, value);
            }
        }

        /// <summary>
        /// Gets or sets ActivityName
        /// </summary>
        public string ActivityName
        {
            get
            {
                return _activityName;
            }
            set
            {
                Set(() => ActivityName, ref _activityName, value);
            }
        }
        /// <summary>
        /// Gets or sets CharterNumber
        /// </summary>
        public string CharterNumber
        {
            get
            {
                return _charterNumber;
            }
            set
            {
                Set(() => CharterNumber, ref _charterNumber, value);
            }
        }

        /// <summary>
        /// Gets or sets IsVesselLoadedFlag
        /// </summary>
        public bool IsVesselLoadedFlag
        {
            get
            {
                return _isVesselLoadedFlag;
            }
            set
            {
                Set(() => IsVesselLoadedFlag, ref _isVesselLoadedFlag, value);
            }
        }

        /// <summary>
        /// Gets or sets ChtId
        /// </summary>
        public string ChtId
        {
            get
            {
                return _chtId;
            }
            set
            {
                Set(() => ChtId, ref _chtId, value);
            }
        }

        /// <summary>
        /// Gets or sets VoyageNumber
        /// </summary>
        public string VoyageNumber
        {
            get
            {
                return _voyageNumber;
            }
            set
            {
                Set(() => VoyageNumber, ref _voyageNumber, value);
            }
        }

        /// <summary>
        /// Gets or sets BusinessTime
        /// </summary>
        public TimeSpan? BusinessTime
        {
            get
            {
                return _businessTime;
            }
            set
            {
                // A new business time invalidates any earlier stoppage-exceeded result, so the
                // flag is cleared.
                if (Set(() => BusinessTime, ref _businessTime, value))
                {
                    IsStoppageExceeded = false;
                }
            }
        }
        
        /// <summary>
        /// Gets or sets IsDriftedDistanceMandatory
        /// </summary>
        public bool IsDriftedDistanceMandatory
        {
            get
            {
                return _isDriftedDistanceMandatory;
            }
            set
            {
                // Read by the OutDistance validation: when true, an empty distance is an error.
                Set(() => IsDriftedDistanceMandatory, ref _isDriftedDistanceMandatory, value);
            }
        }

        public Guid LinkedItemGuid
        {
            get
            {
                return _linkedItemGuid;
            }
            set
            {
                Set(() => LinkedItemGuid, ref _linkedItemGuid, value);
            }
        }       

        /// <summary>
        /// Gets or sets IsLinkOptionSelected
        /// </summary>
        public bool IsLinkOptionSelected
        {
            get
            {
                return _isLinkOptionSelected;
            }
            set
            {
                // Also makes PtrId required through the EquipmentName validation.
                if (Set(() => IsLinkOptionSelected, ref _isLinkOptionSelected, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }

        /// <summary>
        /// Raised only from the change hooks of PlkIdBreakInPassageType, BreakTime, OutDistance,
        /// IsOutOfService and IsDeleted.
        /// </summary>
        public event EventHandler BreakTypeChanged;
        public event EventHandler BreakTimeChanged;
        public event EventHandler BreakDistanceChanged;
        public event EventHandler IsOutOfServiceChanged;
        public event EventHandler IsDeletedChanged;
        /// <summary>
        /// Gets or sets ActiveLink
        /// </summary>
        public BreakInPassageLinksViewModel ActiveLink
        {
            get
            {
                return _activeLink;
            }
            set
            {
                Set(() => ActiveLink, ref _activeLink, value);
            }
        }

        /// <summary>
        /// Gets or sets FuelConsumption
        /// </summary>
        public List<PortEventAttributeDetail> FuelConsumption
        {
            get
            {
                return _fuelConsumption;
            }
            set
            {
                Set(() => FuelConsumption, ref _fuelConsumption, value);
            }
        }

        public SpecialisedObservableCollection<PortEventAttributeDetail> ConsumptionColumns
        {
            get
            {
                return _consumptionColumns;
            }
            set
            {
                Set(() => ConsumptionColumns, ref _consumptionColumns, value);
            }
        }

        public bool IsCreateIncidentReport
        {
            get
            {
                return _isCreateIncidentReport;
            }
            set
            {

                // Only a switch to true starts the dialog; switching to false has no other effect.
                if (Set(() => IsCreateIncidentReport, ref _isCreateIncidentReport, value))
                {
                    if (value)
                    {
                        // Clearing the link flag first keeps the two choices exclusive; assigning
                        // false there does not reach back into this setter.
                        IsLinkIncidentReport = false;
                        // Started without awaiting it; the type lookup and dialog run after this
                        // setter has already returned.
                        _ = CreateOffhireIncident();
                    }
                }
            }
        }

        public bool IsLinkIncidentReport
        {
            get
            {
                return _isLinkIncidentReport;
            }
            set
            {
                if (Set(() => IsLinkIncidentReport, ref _isLinkIncidentReport, value))
                {
                    if (value)
                    {
                        IsCreateIncidentReport = false;  
                        // Opens the link dialog right away; the selection comes back through
                        // AddLinkedOffhireIncident.
                        LinkHazOcc();
                    }
                }
            }
        }

        public HazoccLinkResponseViewModel LinkedOffhireIncident
        {
            get
            {
                return _linkedOffhireIncident;
            }
            set
            {
                // Replaced by AddLinkedOffhireIncident and cleared by OnIsOutOfServiceChanged or
                // OnHazoccDeleted.
                Set(() => LinkedOffhireIncident, ref _linkedOffhireIncident, value);
            }
        }

        public HazoccLinkResponseViewModel AlreadyLinekedIncident
        {
            get
            {
                return _alreadyLinkedIncident;
            }
            set
            {
                // Holds a link that had a VmaId when it was removed, with IsDeleted set, rather
                // than dropping it.
                Set(() => AlreadyLinekedIncident, ref _alreadyLinkedIncident, value);
            }
        }

        public bool IsOffHireRequired
        {
            get
            {
                return _isOffHireRequired;
            }
            set
            {
                Set(() => IsOffHireRequired, ref _isOffHireRequired, value);
            }
        }
        public bool IsEquipmentRequired
        {
            get
            {
                return _isEquipmentRequired;
            }
            set
            {
                // Set only through the SelectedReason setter.
                Set(() => IsEquipmentRequired, ref _isEquipmentRequired, value);
            }
        }

        public RelayCommand NavigateToHazoccCommand
        {
            // Built without a can-execute check, so it is always enabled; NavigateToHazocc does
            // nothing when no report is linked.
            get { return _navigateToHazoccCommand ?? (_navigateToHazoccCommand = new RelayCommand(() => { NavigateToHazocc(); })); }
        }

        public RelayCommand EditOffhireIncidentCommand
        {
            // Editing reopens the same link dialog, pre-selecting the currently linked report.
            get { return _editOffhireIncidentCommand ?? (_editOffhireIncidentCommand = new RelayCommand(() => { LinkHazOcc(); })); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the POSPortBreakViewModel class.
        /// </summary>
        public POSPortBreakViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new POSPortBreak(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised on the fresh POSPortBreak passed to the base
            // constructor.
            OnCreated();
            OnInitialised();            
        }

        #endregion

        #region Methods

        /// <summary>
        /// Binds BreakTime
        /// </summary>
        private void GetBreakTime()
        {            
            // Parses PpbOutServ into BreakTimeD: "05:45" gives 5 + 45 × 0.01 = 5.45, text without
            // a colon is read as a decimal, and blank text gives null. The setter then re-derives
            // BreakTime, which rewrites PpbOutServ in normalised form, so "5:45" becomes "05:45".
            // Exactly two characters are read after the colon.
            this.BreakTimeD = string.IsNullOrWhiteSpace(this.PpbOutServ) ? null : (this.PpbOutServ.Contains(":") ? (decimal)(Convert.ToInt32(this.PpbOutServ.Substring(0, this.PpbOutServ.IndexOf(":"))) + (Convert.ToInt32(this.PpbOutServ.Substring(this.PpbOutServ.IndexOf(":") + 1, 2)) * .01)) : Convert.ToDecimal(this.PpbOutServ));
        }
        private void OnBreakTimeChanged()
        {
            // Listeners are notified before PpbOutServ is rewritten below.
            BreakTimeChanged?.Invoke(this, EventArgs.Empty);
            // If any of BreakTimeD, hours or minutes is null, PpbOutServ becomes "00:00".
            // Otherwise each part is padded to two digits, so 5 hours 7 minutes gives "05:07" and
            // 26 hours 45 minutes gives "26:45".
            this.PpbOutServ = (this.BreakTimeD == null || this.BreakTimeHours == null || this.BreakTimeMinutes == null) ? "00:00" : this.BreakTimeHours.Value.ToString("0#") + ":" + this.BreakTimeMinutes.Value.ToString("0#");
            this.IsStoppageExceeded = false;
        }

        private void OnIsDeletedChanged()
        {
            if (IsDeletedChanged != null)
            {
                IsDeletedChanged(this, EventArgs.Empty);
            }
        }        
        
        private void OnIsOutOfServiceChanged()
        {
            // Only the value 1 counts as off hire; null, 0 or any other value takes the else
            // branch.
            if(this.IsOutOfService != null && this.IsOutOfService == 1)
            {
                this.IsOffHireRequired = true;
            }
            else
            {
                // Leaving off hire clears both report choices and the current link.
                this.IsOffHireRequired = false;
                this.IsCreateIncidentReport = false;
                this.IsLinkIncidentReport = false;
                // A link with a VmaId on a break that has a PpbId is kept in
                // AlreadyLinekedIncident and flagged as deleted; any other link is simply dropped.
                if(this.LinkedOffhireIncident != null && !string.IsNullOrWhiteSpace(this.LinkedOffhireIncident.VmaId) && !string.IsNullOrWhiteSpace(this.PpbId))
                {
                    this.LinkedOffhireIncident.IsDeleted = true;
                    this.AlreadyLinekedIncident = this.LinkedOffhireIncident;                    
                    this.LinkedOffhireIncident = null;
                }
                else
                {
                    this.LinkedOffhireIncident = null;
                }

            }
            // The off-hire type is cleared in both branches, so switching to off hire always
            // starts with no type chosen.
            this.PlkIdOffHireType = null;
            this.SelectedOffHireType = null;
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

        private void OnPlkIdBreakInPassageTypeChanged()
        {
            // A new break type may no longer clash with an existing break, so the flag is reset
            // before listeners run.
            this.IsDuplicate = false;
            if (BreakTypeChanged != null)
            {
                BreakTypeChanged(this, EventArgs.Empty);
            }
        }
        
        private void OnBreakTimeDChanged()
        {
            // Multiplier that moves the two digits after the point into minutes, since BreakTimeD
            // uses hours.minutes notation rather than fractional hours.
            int TIMEUNIT60 = 100;
            // The parts are cleared first, so a null BreakTimeD leaves BreakTime null and
            // PpbOutServ "00:00".
            this.BreakTimeHours = null;
            this.BreakTimeMinutes = null;
            this.BreakTime = null;
            if (this.BreakTimeD != null)
            {
                // Invariant culture guarantees "." as the separator that the check below looks
                // for.
                string g = Math.Round(this.BreakTimeD.Value, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                if (g.Contains("."))
                {
                    int h = g.IndexOf(".");
                    this.BreakTimeHours = Convert.ToInt32(g.Substring(0, h));
                    var decimalVal = this.BreakTimeD - this.BreakTimeHours;
                    // The fraction comes from the unrounded value: 5.45 gives 0.45 × 100 = 45
                    // minutes, and 5.456 gives 45.6, which rounds to 46. A value such as 3.75
                    // yields 75 minutes, which the break time validation rejects.
                    this.BreakTimeMinutes = Convert.ToInt32(decimalVal * TIMEUNIT60);
                }
                else
                {
                    this.BreakTimeHours = Convert.ToInt32(g);
                    this.BreakTimeMinutes = 0;
                }
                // Hours and minutes must be set before BreakTime, because assigning BreakTime runs
                // OnBreakTimeChanged, which builds PpbOutServ from them. BreakTimeChanged can
                // therefore fire twice, once for the interim null and once for this value.
                this.BreakTime = new TimeSpan(this.BreakTimeHours.Value, this.BreakTimeMinutes.Value, 0);
            }
        }

        protected override void OnIsDirtyChanged()
        {
            // Notifies the owner before the base class handles the change.
            this.RaiseCommandChanges?.Invoke();
            base.OnIsDirtyChanged();
        }
        /// <summary>
        /// Calculates BreakTimeD
        /// </summary>
        private void SetBreakTimeD()
        {
            // Runs only for a positive span; equal or reversed dates leave BreakTimeD and
            // ApprovedHrs unchanged. The whole hours, days included, and the Minutes component are
            // read, in the same hours.minutes form. For example, 08:00 to 13:45 gives 5.45.
            if (this.To != null && this.From != null && this.To > this.From)
            {
                // The span includes whole days: 22:00 one day to 00:10 two days later is 26:10, so
                // h is 26 and m is 10.
                var breakTime = this.To - this.From;
                if (breakTime != null)
                {
                    var h = (int)breakTime.Value.TotalHours;
                    var m = breakTime.Value.Minutes;

                    // For that span the double 26.1 becomes BreakTimeD 26.1, which re-derives to
                    // 26 hours 10 minutes. ApprovedHrs gets the same number.
                    this.BreakTimeD = Convert.ToDecimal(h + (m/100.0));
                    this.ApprovedHrs = Convert.ToDecimal(h + (m / 100.0));
                }
            }
        }

        private void AddValidations()
        {
            // Each rule returns an error message or null, and the first failing check in a rule
            // decides its message.
            AddPropertyValidation<string>(() => this.PlkIdBreakInPassageType, () =>
            {
                if (string.IsNullOrWhiteSpace(this.PlkIdBreakInPassageType))
                {
                    return "Break type cannot be blank";
                }
                if (this.IsDuplicate)
                {
                    return "Break-In-Passage already added for the selected date and time.";
                }
                return null;
            });

            AddPropertyValidation<string>(() => this.PlkIdOffHireType, () =>
            {
                if (string.IsNullOrWhiteSpace(this.PlkIdOffHireType))
                {
                    // Off-hire type is required only while IsOutOfService is 1.
                    return this.IsOutOfService.HasValue && this.IsOutOfService.Value == 1 ?string.Format("{0} cannot be blank", "Off Hire Type") : null;
                }
                return null;
            });

            AddPropertyValidation<DateTime?>(() => this.To, () =>
            {
                if (this.To == null)
                {
                    return "To date cannot be blank."; 
                }
                // The To checks run in order: To must be after From, after PrevReportDate, no
                // later than CurrentNoonDate, and not a duplicate. For example, with
                // PrevReportDate at 12:00, a To of 12:00 fails.
                if (this.To != null && this.From != null && this.To <= this.From)
                {
                    return
                        string.Format("{0} cannot be less than or equal to {1}.", this.To.Value.ToString(Constants.ApplicationLongDateTimeFormat),
                            this.From.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                if (this.PrevReportDate != null && this.To != null && this.To <= this.PrevReportDate)
                {
                    return
                        string.Format("To date time cannot be less than or equal to {0}.", this.PrevReportDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                if (this.CurrentNoonDate != null && this.To != null && this.To > this.CurrentNoonDate)
                {
                    return
                        string.Format("To date time cannot be greater than {0}.",
                            this.CurrentNoonDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                if (this.IsDuplicate)
                {
                    return "Break-In-Passage already added for the selected date and time.";
                }
                return null;
            });

            AddPropertyValidation<DateTime?>(() => this.From, () =>
            {
                if (this.From == null)
                {
                    return "From date cannot be blank.";
                } 
                // From must be before To, no earlier than PrevReportDate and before
                // CurrentNoonDate; unlike To, From may equal PrevReportDate.
                if (this.From != null && this.To != null && this.From >= this.To)
                {
                    return
                        string.Format("{0} cannot be greater than {1}.", this.From.Value.ToString(Constants.ApplicationLongDateTimeFormat),
                            this.To.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                if (this.PrevReportDate != null && this.From != null && this.From < this.PrevReportDate)
                {
                    return
                        string.Format("From date time cannot be less than {0}.", this.PrevReportDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                if (this.CurrentNoonDate != null && this.From != null && this.From >= this.CurrentNoonDate)
                {
                    return
                        string.Format("From date time cannot be greater than or equal to {0}.",
                            this.CurrentNoonDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
                }
                if (this.IsDuplicate)
                {
                    return "Break-In-Passage already added for the selected date and time.";
                }
                return null;
            });

            AddPropertyValidation<decimal?>(() => this.BreakTimeD, () =>
            {
                if (this.BreakTimeD == null)
                {
                    return "Break time cannot be blank.";
                }
                // With a BusinessTime of 24:00, a BreakTime of 24:30 fails because 24 < 24.5, and
                // the message reads "cannot be greater than 24 Hrs"; an equal length passes.
                if (this.IsStoppageExceeded || (this.BusinessTime!=null && this.BreakTime!=null && this.BusinessTime.Value.TotalHours < this.BreakTime.Value.TotalHours))
                {
                    return
                        string.Format("Break hours cannot be greater than {0} Hrs.",
                           this.BusinessTime.Value.TotalHours);
                }
                // 26 hours is accepted and 27 is rejected.
                if (this.BreakTimeHours != null && this.BreakTimeHours > 26)
                {
                    return
                        string.Format("Break time cannot be greater than 26 Hrs.");
                }
                if (this.BreakTimeMinutes!= null && this.BreakTimeMinutes > 59)
                {
                    return
                        string.Format("Break time minute value cannot be greater than 59.");
                }    
                return null;
            });

            AddPropertyValidation<string>(() => this.PlaId, () =>
            {
                if (string.IsNullOrWhiteSpace(this.PlaId))
                {
                    return "Reason cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation<float?>(() => this.OutDistance, () =>
            {                
                // An empty distance is an error only while drifted distance is mandatory.
                if (!this.OutDistance.HasValue)
                {
                    if (this.IsDriftedDistanceMandatory)
                    {
                        return "Drifted distance cannot be blank";                        
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (this.OutDistance.HasValue && this.OutDistance > MAX_DRIFTED_DISTANCE)
                {
                    return $"Drifted distance cannot be greater than {MAX_DRIFTED_DISTANCE}";
                }
                else if (this.OutDistance.HasValue && this.OutDistance < -600)
                {
                    return $"Drifted distance cannot be less than {-MAX_DRIFTED_DISTANCE}";
                }
                return null;
            });

            AddPropertyValidation<byte?>(() => this.IsOutOfService, () =>
            {
                if (!this.IsOutOfService.HasValue)
                {
                    return "Off Hire cannot be blank";
                }
                return null;
            });

            // Equipment name is required when the selected reason demands it.
            AddPropertyValidation<string>(() => this.EquipmentName, () =>
            {
                if (this.SelectedReason != null && this.SelectedReason.EquipmentMandatory)
                {
                    if (string.IsNullOrWhiteSpace(this.EquipmentName))
                    {
                        return "Equipment name cannot be blank";
                    }
                }
                // Once the link option is chosen, PtrId must be set, and the error is reported on
                // EquipmentName.
                if (this.IsLinkOptionSelected && string.IsNullOrWhiteSpace(this.PtrId))
                {
                    return "Equipment required for linking.";
                }
                return null;
            });

            AddPropertyValidation<string>(() => this.Comments, () =>
            {
                if (string.IsNullOrWhiteSpace(this.Comments))
                {
                    return "Please enter comments.";
                }
                return null;
            });
        }


        /// <summary>
        /// Used to write property values to entity
        /// </summary>
        public void SetDataForSave()
        {
            // Guarantees a non-null attribute list on the entity even when there is nothing to
            // copy.
            if (this.Entity != null && this.Entity.FuelConsumptionsAttribute == null)
            {
                this.Entity.FuelConsumptionsAttribute = new List<POSPortBreakAttributeData>();
            }

            var fuelListToSave = this.FuelConsumption;
            // Only a non-empty FuelConsumption replaces the entity list; an empty or null one
            // leaves the entity's existing rows untouched.
            if (fuelListToSave != null && fuelListToSave.Any() && this.Entity != null)
            {
                this.Entity.FuelConsumptionsAttribute = SetBrekInAttribute(fuelListToSave);
            }
        }

        private List<POSPortBreakAttributeData> SetBrekInAttribute(List<PortEventAttributeDetail> fuelListToSave)
        {
            List<POSPortBreakAttributeData> data = new List<POSPortBreakAttributeData>();
            foreach (PortEventAttributeDetail detail in fuelListToSave)
            {
                // One attribute row per fuel row, in the same order. PbaId comes from the row's
                // PpeId, while PpbId and VesId come from this break rather than from the row.
                data.Add(new POSPortBreakAttributeData()
                {
                    PbaId = detail.PpeId,
                    PpbId = PpbId,
                    VesId = VesId,
                    PlkIdFuelType = detail.RobTypeId,
                    PbaValue = detail.Value,
                    PlkIdAttribute = detail.AttributeId,
                    PbaTankId = detail.TankId,
                    PbaGradeId = detail.GrdId,
                    PbaReason = detail.Reason,
                    TankName = detail.TankName,
                    GradeName = detail.GradeName,
                    AttributeName = detail.AttributeName,
                    IsReadOnly = detail.IsReadOnly,
                    IsViewOnly = detail.IsViewOnly,
                    TankCapacity = detail.TankCapacity,
                    SortIndex = detail.SortIndex,
                    FuelTypeName = detail.FuelTypeName,
                    IsDeleted = detail.IsDeleted
                });
            }
            return data;
        }

        public void SetFuelConsumptionColumns(List<PortEventAttributeDetail> fuelConsumption)
        {
            this.ConsumptionColumns = new SpecialisedObservableCollection<PortEventAttributeDetail>(this.NavigationContext);
            // Keeps only ROB rows with a value above zero; rows at zero are left out of the
            // columns.
            this.ConsumptionColumns.AddRange(fuelConsumption.Where(x => x.AttributeId == EnumsHelper.GetKeyValue(ConsumptionCategoryAttribute.ROB) && x.Value > 0));
        }

        public void SetFuelTypeName(List<PortEventAttributeDetail> fuelConsumption, List<PortEventAttributeDetail> tankList)
        {
            // Does nothing when either list is null or empty.
            if (fuelConsumption != null && fuelConsumption.Any() && tankList != null && tankList.Any())
            {
                foreach (var fuel in fuelConsumption)
                {
                    if (fuel != null && !string.IsNullOrWhiteSpace(fuel.RobTypeId))
                    {
                        // Fills names in place from the first tank with the same RobTypeId; rows
                        // with no matching tank keep their current name.
                        var tank = tankList.FirstOrDefault(x => x.RobTypeId == fuel.RobTypeId);
                        if (tank != null)
                        {
                            fuel.FuelTypeName = tank.FuelTypeName;
                        }
                    }
                }
            }
        }

        private void NavigateToHazocc()
        {
            if (this.LinkedOffhireIncident != null)
            {
                var hazOccsNavParam = new HazOcsParameter();
                hazOccsNavParam.IncidentFilter.UserMenuItem = new UserMenuItem() { Identifier = this.LinkedOffhireIncident.VesselId, UserMenuItemType = UserMenuItemType.Vessel };
                hazOccsNavParam.IncidentFilter.VesselIds = new List<string>() { this.LinkedOffhireIncident.VesselId };
                hazOccsNavParam.IncidentFilter.IncidentIds = new List<string>() { this.LinkedOffhireIncident.Identifier };
                // The search window starts at the incident date and ends one month later. Without
                // an incident date, the report's StartDate and EndDate are used.
                hazOccsNavParam.IncidentFilter.StartDateTime = this.LinkedOffhireIncident.IncidentDate.HasValue ? this.LinkedOffhireIncident.IncidentDate.Value : (this.LinkedOffhireIncident.StartDate != default(DateTime) ? this.LinkedOffhireIncident.StartDate : default(DateTime));
                hazOccsNavParam.IncidentFilter.EndDateTime = this.LinkedOffhireIncident.IncidentDate.HasValue ? (this.LinkedOffhireIncident.IncidentDate.Value.AddMonths(1)) : (this.LinkedOffhireIncident.EndDate != default(DateTime) ? this.LinkedOffhireIncident.EndDate : default(DateTime));
                // The ship reference number is also passed as search text, narrowing the list to
                // that report.
                hazOccsNavParam.HazOccSearchText = this.LinkedOffhireIncident.ShipReferenceNumber;
                this.VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(hazOccsNavParam);
            }
        }

        private async Task CreateOffhireIncident()
        {
            // Reloads the report types on each call; the dialog opens only when at least one type
            // is known.
            await GetIncidentTypes();
            if (this._incidentTypes != null && this._incidentTypes.Any())
            {

                // CanLinkChildHazoccReports is taken from the OffHire entry of the loaded types.
                // The new report gets this break's From as its occurrence date, and the break ID
                // as its parent.
                var navigationParameter = new HazOcsParameter()
                {
                    VesselId = this.VesId,
                    ParentId = this.ID,
                    CanLinkChildHazoccReports = this._incidentTypes.Where(x => x.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.OffHire)).FirstOrDefault().EnableLinkChildReport,
                    IncidentTypeId = EnumsHelper.GetKeyValue(HazOccReportCodes.OffHire),
                    OnSaveRefreshOffhireLink = (incidentId) => LinkCreatedOffhireIncident(incidentId),
                    OccurenceDate = this.From,
                    IsFromVoyage = true
                };

                // When the dialog saves, OnSaveRefreshOffhireLink passes the new report ID to
                // LinkCreatedOffhireIncident.
                this.VMService.ModuleNavigationService.HazOcs.NavigateAddIncidentReportDialog(this.NavigationContext, navigationParameter);
            }
        }

        private void LinkHazOcc()
        {
            // The request describes an OffHire association from this break's PpbId to a hazardous
            // occurrence report. The dialog allows a single selection, checks for an existing
            // association and does not save on its own (IsFinalSave false).
            var param = new LinkHazocc.LinkHazoccParameter()
            {
                ParentId = this.ID,
                LinkHazoccIds = this.LinkedOffhireIncident != null ? new List<string>() { this.LinkedOffhireIncident.Identifier } : null,
                Request = new LinkHazzocRequest()
                {
                    AssociationType = VesselModuleAssociationType.OffHire,
                    RelatedEntity = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.VesselHazardousOccurrenceReport,
                    SourceEntity = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.BreakInPassage,
                    SourceId = this.PpbId,
                    VesselId = this.VesId
                },
                IsFinalSave = false,
                IsSingleSelect = true,
                SelectedHazoccsToLink = (seletecItem) => AddLinkedOffhireIncident(seletecItem),
                IsOffhireType = true,
                IsCheckModuleAssociationAlreadyExists = true,
                VesselId = this.VesId,
                VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.OffHire)

            };
            // The selected report comes back through SelectedHazoccsToLink into
            // AddLinkedOffhireIncident.
            this.VMService.ModuleNavigationService.Common.NavigateLinkHazoccDialogView(this.NavigationContext, param);
        }

        /// <summary>
        /// Links the off-hire report just created from this break, once the report dialog has
        /// saved it.
        /// </summary>
        private void LinkCreatedOffhireIncident(string incidentId)
        {
            // A blank ID means nothing was saved, so no lookup is made.
            if (!string.IsNullOrWhiteSpace(incidentId))
            {
                // Started without awaiting it, like the create path in IsCreateIncidentReport.
                _ = GetCreatedOffhireIncidentAsync(incidentId);
            }
        }

        private async Task GetCreatedOffhireIncidentAsync(string imrId)
        {
            // Looks the saved report up by its ID within a window from one year before now to one
            // month after now.
            HazOccPreviewRequest requestParameter = new HazOccPreviewRequest()
            {
                IncidentIds = new List<string>() { imrId },                 
                VesselId = this.VesId,
                StartDate = DateTime.Now.AddYears(-1),
                EndDate = DateTime.Now.AddMonths(1)
            };

            PagedRequest request = new PagedRequest()
            {
                PageNumber = 1,
                PageSize = 0,
                TotalRecords = null
            };

            // Reuses the current cancellation token rather than creating a new one, so replacing
            // that token affects this lookup too.
            var token = this.GetCurrentCancellationToken();

            PagedResponse<List<HazOccPreviewResponse>> response =null;
            try
            {
                // No request is made without a vessel ID; response then stays null and nothing is
                // linked.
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

            // A cancelled or empty lookup leaves the link unchanged; otherwise only the first
            // result is used.
            if(response != null && response.Result != null && response.Result.Any())
            {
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
                // Wrapped the same way as a dialog selection, so both paths share
                // AddLinkedOffhireIncident.
                selectedItem.Add(new HazoccLinkResponseViewModel(res, NavigationContext));

                IEnumerable<HazoccLinkResponseViewModel> selectedOffhireIncident = selectedItem;
                this.AddLinkedOffhireIncident(selectedOffhireIncident);
            }

        }

        private void AddLinkedOffhireIncident(IEnumerable<HazoccLinkResponseViewModel> selectedOffhireIncident)
        {
            if (selectedOffhireIncident != null && selectedOffhireIncident.Any())
            {
                // ID must be a Guid string here, since new Guid throws a FormatException for any
                // other format.
                this.BreakGuid = new Guid(this.ID);
                this.LinkedItemGuid = this.BreakGuid;
                // Only the first item is used; it is flagged as the off-hire report.
                selectedOffhireIncident.FirstOrDefault().IsOffhireIncident = true;
                this.LinkedOffhireIncident = selectedOffhireIncident.FirstOrDefault();
                // Removing the link in the UI calls back into OnHazoccDeleted.
                this.LinkedOffhireIncident.OnDeleted = new Action<HazoccLinkResponseViewModel>(OnHazoccDeleted);
            }
        }
        public void OnHazoccDeleted(HazoccLinkResponseViewModel selectedItem)
        {
            // A link with a VmaId on both sides is kept in AlreadyLinekedIncident and flagged as
            // deleted. Otherwise it is dropped, and off hire again asks for a report to be created
            // or linked.
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VmaId) && this.LinkedOffhireIncident != null && !string.IsNullOrWhiteSpace(this.LinkedOffhireIncident.VmaId))
            {
                this.LinkedOffhireIncident.IsDeleted = true;
                this.AlreadyLinekedIncident = this.LinkedOffhireIncident;
                this.LinkedOffhireIncident = null;
            }
            else
            {
                this.LinkedOffhireIncident = null;
                this.IsOffHireRequired = true;
                this.IsCreateIncidentReport = false;
                this.IsLinkIncidentReport = false;
            }
            // Removing a link always leaves the wrapper dirty.
            if (!this.IsDirty)
            {
                this.AddIsDirty();
            }
        }

        private async Task GetIncidentTypes()
        {
            // The busy marker is removed in finally, so it also clears after a cancellation.
            this.AddIsBusy();

            // The previous token is released and a new one created before the request starts.
            this.ReleaseCurrentCancelationToken();

            var token = this.CreateCurrentCancelationToken();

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
                this.RemoveIsBusy();
            }
            // A cancelled or empty load keeps the previous list, which is still null on a first
            // failure, so CreateOffhireIncident then does nothing.
            if (incidentTypes != null && incidentTypes.Any())
            {
                this._incidentTypes = new List<HazOccReportViewModel>();
                foreach (var type in incidentTypes)
                {
                    this._incidentTypes?.Add(new HazOccReportViewModel(type, this.NavigationContext));
                }
            }
        }

        #endregion
        public override void Cleanup()
        {
            // Dropping the two actions and the event handlers releases subscribers that would
            // otherwise stay referenced by this instance.
            OnFuelValuesChanged = null;
            RaiseCommandChanges = null;            

            if (BreakTimeChanged != null)
            {
                // Each handler is removed one by one from the invocation list before the field is
                // set to null.
                foreach (EventHandler item in BreakTimeChanged.GetInvocationList())
                {
                    this.BreakTimeChanged -= item;
                }
                this.BreakTimeChanged = null;
            }            

            if (IsOutOfServiceChanged != null)
            {
                foreach (EventHandler item in IsOutOfServiceChanged.GetInvocationList())
                {
                    this.IsOutOfServiceChanged -= item;
                }
                this.IsOutOfServiceChanged = null;
            }

            if (IsDeletedChanged != null)
            {
                foreach (EventHandler item in IsDeletedChanged.GetInvocationList())
                {
                    this.IsDeletedChanged -= item;
                }
                this.IsDeletedChanged = null;
            }
            if (BreakDistanceChanged != null)
            {
                foreach (EventHandler item in BreakDistanceChanged.GetInvocationList())
                {
                    this.BreakDistanceChanged -= item;
                }
                this.BreakDistanceChanged = null;
            }
            if (BreakTypeChanged != null)
            {
                foreach (EventHandler item in BreakTypeChanged.GetInvocationList())
                {
                    this.BreakTypeChanged -= item;
                }
                this.BreakTypeChanged = null;
            }
            // The lookups and the reason are cleared straight through their fields, so no change
            // notification or dependent flag updates run.
            if (this._selectedOffHireType != null)
            {
                this._selectedOffHireType = null;
            }
            if (this._selectedBreakType != null)
            {
                this._selectedBreakType = null;
            }
            if (this._selectedReason != null)
            {
                this._selectedReason = null;
            }
            if (this.Links != null)
            {
                this.Links.Clear();
                this.Links = null;
            }
            if (this.ActiveLink != null)
            {
                // The active link is cleaned up before the reference is dropped.
                this.ActiveLink.Cleanup();
                this.ActiveLink = null;
            }
            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        /// <summary>
        /// Partial hooks called by the property setters; a hook that no part of the class
        /// implements has no effect. The changed hooks for BreakTime, IsDeleted, IsOutOfService,
        /// OutDistance and PlkIdBreakInPassageType are missing from this list because this class
        /// implements them above.
        /// </summary>
        partial void OnBreakTimeChanging(ref TimeSpan? value);
        partial void OnEquipmentNameChanging(ref string value);
        partial void OnEquipmentNameChanged();
        partial void OnBreakGuidChanging(ref Guid value);
        partial void OnBreakGuidChanged();
        partial void OnActivityTypeNameChanging(ref string value);
        partial void OnActivityTypeNameChanged();
        partial void OnActivityTypeNameIdChanging(ref string value);
        partial void OnActivityTypeNameIdChanged();
        partial void OnActivityTypeNameTypeChanging(ref string value);
        partial void OnActivityTypeNameTypeChanged();
        partial void OnCommentsChanging(ref string value);
        partial void OnCommentsChanged();
        partial void OnFromChanging(ref DateTime? value);
        partial void OnFromChanged();
        partial void OnIsDeletedChanging(ref bool? value);
        partial void OnIsOutOfServiceChanging(ref byte? value);
        partial void OnOutDistanceChanging(ref float? value);
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnPlaIdChanging(ref string value);
        partial void OnPlaIdChanged();
        partial void OnPlkIdBreakInPassageTypeChanging(ref string value);
        partial void OnPlkIdOffHireTypeChanging(ref string value);
        partial void OnPlkIdOffHireTypeChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnRecIdChanging(ref string value);
        partial void OnRecIdChanged();
        partial void OnPpbSourceChanging(ref string value);
        partial void OnPpbSourceChanged();
        partial void OnPpbIdChanging(ref string value);
        partial void OnPpbIdChanged();
        partial void OnPpbOutServChanging(ref string value);
        partial void OnPpbOutServChanged();
        partial void OnToChanging(ref DateTime? value);
        partial void OnToChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnApprovedHrsChanging(ref decimal? value);
        partial void OnApprovedHrsChanged();
    }
}
