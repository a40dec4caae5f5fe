/*
 * Wraps one VesselDischargeDetailsResponse record in bindable properties and builds the wrapper
 * through four constructors. Entity-backed properties read the wrapped record on every get. On set
 * they write to it and call AddConditionalIsDirty only when the value differs. Field-backed
 * properties go through Set and carry text, colours and flags derived for display. The
 * constructors that take a context pass an entity to the base and then call OnInitialised, which
 * reads DischargeType, StatusId, StatusShortCode, IsDeleted, PortName and DischargeMethod to fill
 * those derived fields once. The parameterless constructor does neither step.
 */
using System;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one VesselDischargeDetailsResponse for display. Properties that read and write Entity
    /// take part in dirty tracking. Properties backed by private fields are view state only: they
    /// are never written to the entity and never mark it dirty.
    /// </summary>
    public partial class VesselDischargeDetailsResponseViewModel : BaseEntityWrapper<VesselDischargeDetailsResponse>
    {
        /// <summary>
        /// A plain auto-property. It raises no PropertyChanged and is not stored on the entity, so
        /// bindings do not see later changes.
        /// </summary>
        public string VesselId { get; set; }

        /// <summary>
        /// View state only. Neither the constructors nor OnInitialised fill it, so it stays null
        /// until a caller assigns it.
        /// </summary>
        public EnvironmentLogbookDischargeEventViewModel TankTypeList
        {
            get { return _tankTypeList; }
            // Writes the private field through Set, never Entity, so assigning it never calls
            // AddConditionalIsDirty.
            set { Set(() => TankTypeList, ref _tankTypeList, value); }
        }

        /// <summary>
        /// Kept in its own field, apart from the entity-backed LogbookId, so changing one leaves
        /// the other as it was.
        /// </summary>
        public string LogbookTypeId
        {
            get { return _logbookTypeId; }
            set { Set(() => LogbookTypeId, ref _logbookTypeId, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// Nullable, so null is a valid value here, unlike the non-nullable StartDate, which reads
        /// DateTime.MinValue when there is no entity.
        /// </summary>
        public DateTime? VesselBuildDate
        {
            get { return _vesselBuildDate; }
            set { Set(() => VesselBuildDate, ref _vesselBuildDate, value); }
        }

        /// <summary>
        /// Filled once by OnInitialised and true only for Bunkering or Debunkering, the same two
        /// types that map to the Bunkering workflow. Assigning a new DischargeType later does not
        /// recompute it.
        /// </summary>
        public bool IsBunkerEvent
        {
            get { return _isBunkerEvent; }
            set { Set(() => IsBunkerEvent, ref _isBunkerEvent, value); }
        }

        /// <summary>
        /// Cleanup assigns null through this setter before it calls base cleanup.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        /// <summary>
        /// Stored apart from NavigationParentId. The two live in different fields, and assigning
        /// one does not touch the other.
        /// </summary>
        public string ParentNavId
        {
            get { return _parentNavId; }
            set
            {
                Set(() => ParentNavId, ref _parentNavId, value);
            }
        }
        /// <summary>
        /// A whitespace-only GarbageDischargeType counts as absent, so the text is then just the
        /// DischargeType description with no trailing dash.
        /// </summary>
        public string DischargeDescription
        {
            get { return _dischargeDescription; }
            set { Set(() => DischargeDescription, ref _dischargeDescription, value); }
        }

        /// <summary>
        /// OnInitialised sets this last, after the deleted check, so it does not depend on
        /// IsDeleted. A deleted record still shows its port name or method description.
        /// </summary>
        public string DischargeMethodDescription
        {
            get { return _dischargeMethodDescription; }
            set { Set(() => DischargeMethodDescription, ref _dischargeMethodDescription, value); }
        }

        /// <summary>
        /// OnInitialised resets this to NEUTRAL, raises it to Good for the Approved or
        /// OutForApproval key, and sets POOR when IsDeleted is true, whatever StatusId held.
        /// Example: a StatusId equal to the Approved key with IsDeleted true ends as POOR.
        /// </summary>
        public KPI DischargeStatusColor
        {
            get { return _dischargeStatusColor; }
            set { Set(() => DischargeStatusColor, ref _dischargeStatusColor, value); }
        }

        /// <summary>
        /// Holds StatusShortCode as it was at construction, or "D" for a record that was deleted
        /// then. Later changes to StatusShortCode or IsDeleted do not update it.
        /// </summary>
        public string DischargeStatus
        {
            get { return _dischargeStatus; }
            set { Set(() => DischargeStatus, ref _dischargeStatus, value); }
        }

        /// <summary>
        /// Holds StatusDescription from construction time, or the description of
        /// EnvironmentalStatus.Deleted when IsDeleted was true then.
        /// </summary>
        public string DischargeStatusDescription
        {
            get { return _dischargeStatusDescription; }
            set { Set(() => DischargeStatusDescription, ref _dischargeStatusDescription, value); }
        }

        /// <summary>
        /// Starts false from its field initializer. Neither the constructors nor OnInitialised
        /// derive it from the entity, so callers must assign it.
        /// </summary>
        public bool IsEditable
        {
            get { return _isEditable; }
            set { Set(() => IsEditable, ref _isEditable, value); }
        }

        /// <summary>
        /// Like IsEditable and IsLogbookActivated, this starts false and is never filled from the
        /// record here.
        /// </summary>
        public bool HasSubmitRight
        {
            get { return _hasSubmitRight; }
            set { Set(() => HasSubmitRight, ref _hasSubmitRight, value); }
        }

        public bool IsLogbookActivated
        {
            get { return _isLogbookActivated; }
            set { Set(() => IsLogbookActivated, ref _isLogbookActivated, value); }
        }

        public string NavigationParentId
        {
            get { return _navigationParentId; }
            set
            {
                Set(() => NavigationParentId, ref _navigationParentId, value);
            }
        }
        /// <summary>
        /// Set by callers. OnInitialised neither reads nor writes this or the other navigation
        /// fields.
        /// </summary>
        public string NavigationActivityId
        {
            get { return _navigationActivityId; }
            set
            {
                Set(() => NavigationActivityId, ref _navigationActivityId, value);
            }
        }
        /// <summary>
        /// Starts Undefined. It stays Undefined after the parameterless constructor or for a
        /// DischargeType with no mapping. Example: Departed first matches the RENTEVIA list but
        /// ends as RENTEVIADeparted, because the later check overwrites it.
        /// </summary>
        public WorkFlowFunctionalityEnum WorkFlowFunctionalityType
        {
            get { return _workFlowFunctionalityType; }
            set { Set(() => WorkFlowFunctionalityType, ref _workFlowFunctionalityType, value); }
        }

        public string TemplateId
        {
            get { return _templateId; }
            set { Set(() => TemplateId, ref _templateId, value); }
        }

        /// <summary>
        /// Pattern for all entity-backed properties. With no entity, the getter returns the type
        /// default and the setter does nothing, raising no notification. With an entity, only a
        /// changed value is written and marks the model dirty, but PropertyChanged is raised on
        /// every set, even when the value is equal.
        /// </summary>
        public string VoyId
        {
            // Reads the entity on every get. A change made directly on the entity object shows up
            // here, but raises no PropertyChanged because it bypasses this setter.
            get { return Entity == null ? default(string) : Entity.VoyId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares strings ordinally by value. So "abc" and "ABC"
                    // differ, and null and "" also differ: setting "" over a null VoyId writes it
                    // and marks the record dirty.
                    if (!Object.Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoyId);
                }
            }
        }
        public string Param1
        {
            get { return Entity == null ? default(string) : Entity.Param1; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Param1, value))
                    {
                        Entity.Param1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Param1);
                }
            }
        }
        public string DischargeId
        {
            get { return Entity == null ? default(string) : Entity.DischargeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeId, value))
                    {
                        Entity.DischargeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeId);
                }
            }
        }
        /// <summary>
        /// Its description is shown only when PortName is blank.
        /// </summary>
        public DischargeMethod DischargeMethod
        {
            // With no entity this returns default(DischargeMethod), the enum's zero value.
            get { return Entity == null ? default(DischargeMethod) : Entity.DischargeMethod; }
            set
            {
                if (Entity != null)
                {
                    // Both values are boxed enums, and Object.Equals matches them by type and
                    // underlying value. Assigning the current method skips the write and the dirty
                    // marking but still notifies.
                    if (!Object.Equals(Entity.DischargeMethod, value))
                    {
                        Entity.DischargeMethod = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeMethod);
                }
            }
        }
        /// <summary>
        /// Stored apart from CategoryDesc. Setting one does not update the other.
        /// </summary>
        public string Categories
        {
            get { return Entity == null ? default(string) : Entity.Categories; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Categories, value))
                    {
                        Entity.Categories = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Categories);
                }
            }
        }
        public string CategoryDesc
        {
            get { return Entity == null ? default(string) : Entity.CategoryDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CategoryDesc, value))
                    {
                        Entity.CategoryDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryDesc);
                }
            }
        }
        public string ApproverFirstName
        {
            get { return Entity == null ? default(string) : Entity.ApproverFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApproverFirstName, value))
                    {
                        Entity.ApproverFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverFirstName);
                }
            }
        }
        public string ApproverLastName
        {
            get { return Entity == null ? default(string) : Entity.ApproverLastName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApproverLastName, value))
                    {
                        Entity.ApproverLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverLastName);
                }
            }
        }
        public string InitiatorRole
        {
            get { return Entity == null ? default(string) : Entity.InitiatorRole; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InitiatorRole, value))
                    {
                        Entity.InitiatorRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InitiatorRole);
                }
            }
        }
        /// <summary>
        /// The status colour is driven by StatusId, not by this enum value, so setting Status alone
        /// leaves the displayed colour unchanged.
        /// </summary>
        public EnvironmentalStatus Status
        {
            get { return Entity == null ? default(EnvironmentalStatus) : Entity.Status; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public string PosId
        {
            get { return Entity == null ? default(string) : Entity.PosId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PosId);
                }
            }
        }
        /// <summary>
        /// Compared ordinally like the other strings. OilGradeTypeIsHighSulphur is a separate
        /// stored flag and is not derived from this text.
        /// </summary>
        public string GradeSpecification
        {
            get { return Entity == null ? default(string) : Entity.GradeSpecification; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GradeSpecification, value))
                    {
                        Entity.GradeSpecification = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GradeSpecification);
                }
            }
        }
        /// <summary>
        /// Without an entity this reads false, which cannot be told apart from a stored false.
        /// </summary>
        public bool OilGradeTypeIsHighSulphur
        {
            get { return Entity == null ? default(bool) : Entity.OilGradeTypeIsHighSulphur; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OilGradeTypeIsHighSulphur, value))
                    {
                        Entity.OilGradeTypeIsHighSulphur = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilGradeTypeIsHighSulphur);
                }
            }
        }
        /// <summary>
        /// Compared against the key text of EnvironmentalStatus values to choose the status colour.
        /// </summary>
        public string StatusId
        {
            // OnInitialised checks only the Draft, Reopened, Submitted, Approved and
            // OutForApproval keys. A StatusId equal to the Deleted key therefore stays NEUTRAL
            // unless IsDeleted is also true.
            get { return Entity == null ? default(string) : Entity.StatusId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        /// <summary>
        /// Copied into DischargeStatus at construction unless the entry is deleted.
        /// </summary>
        public string StatusShortCode
        {
            get { return Entity == null ? default(string) : Entity.StatusShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }
        public string StatusDescription
        {
            // Copied into DischargeStatusDescription at construction, unless IsDeleted replaces it
            // with the Deleted description there.
            get { return Entity == null ? default(string) : Entity.StatusDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        public bool IsApplicableForCopy
        {
            get { return Entity == null ? default(bool) : Entity.IsApplicableForCopy; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsApplicableForCopy, value))
                    {
                        Entity.IsApplicableForCopy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApplicableForCopy);
                }
            }
        }
        /// <summary>
        /// When not blank, it replaces the method description in DischargeMethodDescription.
        /// </summary>
        public string PortName
        {
            get { return Entity == null ? default(string) : Entity.PortName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        public string EventName
        {
            get { return Entity == null ? default(string) : Entity.EventName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EventName, value))
                    {
                        Entity.EventName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventName);
                }
            }
        }
        /// <summary>
        /// When not blank, it is appended to DischargeDescription at construction.
        /// </summary>
        public string GarbageDischargeType
        {
            get { return Entity == null ? default(string) : Entity.GarbageDischargeType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GarbageDischargeType, value))
                    {
                        Entity.GarbageDischargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GarbageDischargeType);
                }
            }
        }
        /// <summary>
        /// Setting this after construction does not switch the displayed status to "D" or recolour
        /// the entry. That mapping happens only in OnInitialised.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity == null ? default(bool) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public bool IsAttachmentRequired
        {
            get { return Entity == null ? default(bool) : Entity.IsAttachmentRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsAttachmentRequired, value))
                    {
                        Entity.IsAttachmentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAttachmentRequired);
                }
            }
        }
        public string LogbookId
        {
            get { return Entity == null ? default(string) : Entity.LogbookId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LogbookId, value))
                    {
                        Entity.LogbookId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookId);
                }
            }
        }
        public string LogbookName
        {
            get { return Entity == null ? default(string) : Entity.LogbookName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LogbookName, value))
                    {
                        Entity.LogbookName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookName);
                }
            }
        }
        public string EntId
        {
            get { return Entity == null ? default(string) : Entity.EntId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EntId, value))
                    {
                        Entity.EntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EntId);
                }
            }
        }
        /// <summary>
        /// With no entity this reads 0, which cannot be told apart from a stored code of 0.
        /// </summary>
        public int EntCode
        {
            get { return Entity == null ? default(int) : Entity.EntCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EntCode, value))
                    {
                        Entity.EntCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EntCode);
                }
            }
        }
        public string ReportedBy
        {
            get { return Entity == null ? default(string) : Entity.ReportedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportedBy, value))
                    {
                        Entity.ReportedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedBy);
                }
            }
        }
        /// <summary>
        /// OnInitialised and SetWorkFlowFunctionalityType read the DischargeType enum, not this
        /// string. Changing this leaves the description, IsBunkerEvent and the workflow type
        /// unchanged.
        /// </summary>
        public string DischargeTypeId
        {
            get { return Entity == null ? default(string) : Entity.DischargeTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DischargeTypeId, value))
                    {
                        Entity.DischargeTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeTypeId);
                }
            }
        }
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public VesselDischargeDetailsResponseViewModel(VesselDischargeDetailsResponse entity, INavigationContext context)
             : this(entity, context, true)
        {

        }
        /// <summary>
        /// The entity is supplied by the caller. isStartMarkingDirty is passed through to the base
        /// unchanged, and the derived display fields are filled from the entity straight away.
        /// </summary>
        public VesselDischargeDetailsResponseViewModel(VesselDischargeDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Called after the base constructor has received the entity. A null entity or a null
            // DischargeType makes DischargeType.Value throw InvalidOperationException inside
            // OnInitialised, so construction fails.
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public VesselDischargeDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Builds a new, empty response as the entity. OnInitialised still reads its DischargeType,
        /// so that value has to be present on a new response.
        /// </summary>
        public VesselDischargeDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselDischargeDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            // The third base argument is true here, but false when the caller supplies the entity.
            // That argument and where the entity comes from are the only differences between the
            // two paths.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so descriptions, status colour, IsBunkerEvent and the workflow type
        /// all stay at their defaults.
        /// </summary>
        public VesselDischargeDetailsResponseViewModel()
        {

        }
    }
}
