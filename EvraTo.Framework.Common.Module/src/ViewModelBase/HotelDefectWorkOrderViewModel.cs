/*
 * Presents a HotelDefectWorkOrder to a screen as bindable properties that read and write the
 * wrapped entity, mark it dirty on real changes and raise change notifications. Each constructor
 * ends in OnInitialised. OnInitialised derives the screen-only state from the stored entity: the
 * split fix-after date and time, comment visibility and a responsibility name. It then registers
 * the validation rules. Real changes to PtrId, IsSelfAssigned and ParentComponentId call delegates
 * the owning screen may assign, while a change to IsDoNotDisturb updates IsDndApplicable, which
 * turns the fix-after validations on or off, and clears the DND inputs when switched off. On save,
 * ExecuteSave first merges the separately edited fix-after date and time into FixAfter and then
 * hands the entity to the vessel hotel defect service.
 */
using System;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HotelDefectWorkOrderViewModel : BaseEntityWrapper<HotelDefectWorkOrder>
    {
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public HotelDefectWorkOrderViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new HotelDefectWorkOrder(), context, true)
        {
            // The blank entity passed to base is the one OnInitialised reads, so the derived
            // fields start from that new record's values, and Responsibility comes out empty when
            // its crew names are null or blank.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectWorkOrderViewModel(HotelDefectWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Runs after base has stored the entity, because OnInitialised reads it through the
            // pass-through getters.
            OnInitialised();
        }

        /// <summary>
        /// Set only by the constructor with optional parameters; the other two constructors leave
        /// it false, and being readonly it cannot change after construction.
        /// </summary>
        private readonly bool _showOnlyCustom;

        /// <summary>
        /// Whether only the custom part of the work order is shown.
        /// </summary>
        public bool ShowOnlyCustom
        {
            get { return _showOnlyCustom; }
        }

        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start,
        /// <paramref name="showOnlyCustom"/> is kept for the screens that show only the custom part of the work order.
        /// </summary>
        public HotelDefectWorkOrderViewModel(HotelDefectWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true, bool showOnlyCustom = false)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs before _showOnlyCustom is assigned, so ShowOnlyCustom is still
            // false while it runs; OnInitialised does not read the flag.
            OnInitialised();
            _showOnlyCustom = showOnlyCustom;
        }

        #region Properties

        /// <summary>
        /// Every property below follows one pattern: with no entity the getter returns null or
        /// false and the setter does nothing. A differing value is written through and marks the
        /// model dirty, and PropertyChanged is raised even when the value is unchanged.
        /// </summary>
        public string HdwId
        {
            // With no entity this yields null rather than throwing, so a binding can evaluate
            // before a record is present.
            get { return Entity == null ? null : Entity.HdwId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals(a, b) treats two nulls as equal and otherwise uses the value's
                    // own Equals, so writing the same text again leaves the dirty state untouched.
                    if (!Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HdwId);
                }
            }
        }
        /// <summary>
        /// Same pass-through pattern as HdwId: only a real change marks the model dirty.
        /// </summary>
        public string VesId
        {
            get { return Entity == null ? null : Entity.VesId; }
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
        public string DefectTitle
        {
            get { return Entity == null ? null : Entity.DefectTitle; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectTitle, value))
                    {
                        Entity.DefectTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectTitle);
                }
            }
        }
        /// <summary>
        /// Together with IsSelfAssigned and ParentComponentId, one of three pass-through properties
        /// whose real changes notify the owning screen through a delegate.
        /// </summary>
        public string PtrId
        {
            get { return Entity == null ? null : Entity.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();

                        // The hook runs only on a real change, after the entity already holds the
                        // new value, so handlers read the updated PtrId.
                        OnPtrIdChanged();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public string ComponentName
        {
            get { return Entity == null ? null : Entity.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        /// <summary>
        /// Required: the rule in CreateValidations reports an error while this is null, empty or
        /// whitespace only.
        /// </summary>
        public string DefectTypeId
        {
            get { return Entity == null ? null : Entity.DefectTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectTypeId, value))
                    {
                        Entity.DefectTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectTypeId);
                }
            }
        }
        public string DefectPriorityId
        {
            get { return Entity == null ? null : Entity.DefectPriorityId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectPriorityId, value))
                    {
                        Entity.DefectPriorityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectPriorityId);
                }
            }
        }
        public string PlannedId
        {
            get { return Entity == null ? null : Entity.PlannedId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedId, value))
                    {
                        Entity.PlannedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedId);
                }
            }
        }
        /// <summary>
        /// Nullable so the picker can be empty, and the DueDate rule reports an error while it has
        /// no value; two empty values compare equal, so clearing an already empty date does not
        /// mark the model dirty.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity == null ? null : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public DateTime? ReportedDate
        {
            get { return Entity == null ? null : Entity.ReportedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedDate, value))
                    {
                        Entity.ReportedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportedDate);
                }
            }
        }
        /// <summary>
        /// A change of this flag calls OnSelfAssignedChanged, so subscribers can react to the
        /// assignment mode.
        /// </summary>
        public bool IsSelfAssigned
        {
            get { return Entity == null ? false : Entity.IsSelfAssigned; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSelfAssigned, value))
                    {
                        Entity.IsSelfAssigned = value;
                        AddConditionalIsDirty();

                        // Runs only when the value actually changed and after the model is marked
                        // dirty, so reassigning the same value never fires the callback.
                        OnIsSelfAssignedChanged();
                    }
                    RaisePropertyChanged(() => IsSelfAssigned);
                }
            }
        }
        /// <summary>
        /// Changing the crew id leaves CrewFirstName, CrewSurname and Responsibility as they are;
        /// those are set on their own.
        /// </summary>
        public string CrwId
        {
            get { return Entity == null ? null : Entity.CrwId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }
        /// <summary>
        /// Read by OnInitialised to build Responsibility; this setter does not rebuild that text.
        /// </summary>
        public string CrewFirstName
        {
            get { return Entity == null ? null : Entity.CrewFirstName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }
        public string CrewMiddleName
        {
            get { return Entity == null ? null : Entity.CrewMiddleName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }
        /// <summary>
        /// Also feeds Responsibility in OnInitialised only; a later change here leaves
        /// Responsibility as it was.
        /// </summary>
        public string CrewSurname
        {
            get { return Entity == null ? null : Entity.CrewSurname; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }
        /// <summary>
        /// CreateValidations requires this to be non-blank and at least 4 characters once trimmed.
        /// </summary>
        public string DefectDescription
        {
            get { return Entity == null ? null : Entity.DefectDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DefectDescription, value))
                    {
                        Entity.DefectDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DefectDescription);
                }
            }
        }
        /// <summary>
        /// Bool values are boxed for the comparison, so writing false over false counts as no
        /// change; with no entity the getter gives false.
        /// </summary>
        public bool IsCritical
        {
            get { return Entity == null ? false : Entity.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        public string RnkId
        {
            get { return Entity == null ? null : Entity.RnkId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }
        /// <summary>
        /// Only the id triggers ParentIdChanged; ParentComponentName is a separate pass-through and
        /// is not updated along with it.
        /// </summary>
        public string ParentComponentId
        {
            get { return Entity == null ? null : Entity.ParentComponentId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();

                        // Runs only on a real change, so handlers see the new ParentComponentId
                        // through the getter.
                        OnParentComponentIdChanged();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }
        /// <summary>
        /// Setting this does not update IsCommentVisible, which is derived from Comment only in
        /// OnInitialised.
        /// </summary>
        public string Comment
        {
            get { return Entity == null ? null : Entity.Comment; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }
        public bool IsHodApproverRequired
        {
            get { return Entity == null ? false : Entity.IsHodApproverRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHodApproverRequired, value))
                    {
                        Entity.IsHodApproverRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHodApproverRequired);
                }
            }
        }
        /// <summary>
        /// Turning this off clears the fix-after date, time and DND description through
        /// OnIsDoNotDisturbChanged.
        /// </summary>
        public bool IsDoNotDisturb
        {
            get { return Entity == null ? false : Entity.IsDoNotDisturb; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDoNotDisturb, value))
                    {
                        Entity.IsDoNotDisturb = value;
                        AddConditionalIsDirty();

                        // Must come after the entity is updated, because OnIsDoNotDisturbChanged
                        // reads IsDoNotDisturb to decide whether to clear the DND fields.
                        OnIsDoNotDisturbChanged();
                    }
                    RaisePropertyChanged(() => IsDoNotDisturb);
                }
            }
        }
        /// <summary>
        /// Stored combined value. The screen edits FixAfterDate and FixAfterTime separately, and
        /// they are merged into this only at save time.
        /// </summary>
        public DateTime? FixAfter
        {
            get { return Entity == null ? null : Entity.FixAfter; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FixAfter, value))
                    {
                        Entity.FixAfter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FixAfter);
                }
            }
        }
        /// <summary>
        /// OnIsDoNotDisturbChanged clears this to null when DND is switched off; that write goes
        /// through this setter, so it marks the model dirty when a description was present.
        /// </summary>
        public string DndDescription
        {
            get { return Entity == null ? null : Entity.DndDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DndDescription, value))
                    {
                        Entity.DndDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DndDescription);
                }
            }
        }
        public string PassengerName
        {
            get { return Entity == null ? null : Entity.PassengerName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PassengerName, value))
                    {
                        Entity.PassengerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PassengerName);
                }
            }
        }
        public string CreatedBy
        {
            get { return Entity == null ? null : Entity.CreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        public string PgrId
        {
            get { return Entity == null ? null : Entity.PgrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        public string ParentComponentName
        {
            get { return Entity == null ? null : Entity.ParentComponentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentName, value))
                    {
                        Entity.ParentComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentName);
                }
            }
        }
        public string DepId
        {
            get { return Entity == null ? null : Entity.DepId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }
        public string Notes
        {
            get { return Entity == null ? null : Entity.Notes; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }
        /// <summary>
        /// Independent of CrwId; neither setter updates the other.
        /// </summary>
        public string CrwIdTp
        {
            get { return Entity == null ? null : Entity.CrwIdTp; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwIdTp, value))
                    {
                        Entity.CrwIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwIdTp);
                }
            }
        }
        /// <summary>
        /// Separate from PtrId: changing it does not call OnPtrIdChanged or the PtrIdChanged
        /// delegate.
        /// </summary>
        public string PmsPtrId
        {
            get { return Entity == null ? null : Entity.PmsPtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PmsPtrId, value))
                    {
                        Entity.PmsPtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PmsPtrId);
                }
            }
        }
        public string DwoId
        {
            get { return Entity == null ? null : Entity.DwoId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }
        public bool IsTechicalDefect
        {
            get { return Entity == null ? false : Entity.IsTechicalDefect; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsTechicalDefect, value))
                    {
                        Entity.IsTechicalDefect = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTechicalDefect);
                }
            }
        }
        public string ShipContactDetails
        {
            get { return Entity == null ? null : Entity.ShipContactDetails; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipContactDetails, value))
                    {
                        Entity.ShipContactDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipContactDetails);
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// Single-subscriber callbacks the owning screen assigns. Each stays null when no handler
        /// is set, and the hooks below check for that before invoking.
        /// </summary>
        public System.Action OnSelfAssignedChanged;
        /// <summary>
        /// Invoked by OnPtrIdChanged after a real PtrId change, never on a repeated value.
        /// </summary>
        public System.Action PtrIdChanged;
        /// <summary>
        /// Invoked by OnParentComponentIdChanged after a real ParentComponentId change.
        /// </summary>
        public System.Action ParentIdChanged;

        #region Overrides

        /// <summary>
        /// Screen-only state held here rather than on the entity; writing it never calls
        /// AddConditionalIsDirty, so these values alone do not make the record dirty.
        /// </summary>
        private bool _isDndApplicable;
        string _responsibility;
        bool _isCommentVisible;
        /// <summary>
        /// Two halves of the DND fix-after value, edited separately: only the date part of
        /// _fixAfterDate and the time part of _fixAfterTime are used when they are merged.
        /// </summary>
        DateTime? _fixAfterDate;
        DateTime? _fixAfterTime;

        /// <summary>
        /// Spreads the saved entity state into the screen-only fields and registers the
        /// validations, so it should run after Entity is set.
        /// </summary>
        private void OnInitialised()
        {
            // The same stored FixAfter seeds both pickers. Only the date part of one and the time
            // part of the other are used again in SetFixAfterDate.
            if (IsDoNotDisturb && FixAfter.HasValue)
            {
                FixAfterDate = FixAfter;
                FixAfterTime = FixAfter;
            }


            // A whitespace-only comment counts as empty, so the comment area starts hidden for it.
            IsCommentVisible = !string.IsNullOrWhiteSpace(Comment);

            // Builds "Surname, FirstName". The comma appears only when both parts are present, so
            // with only one name the text is that name alone, and with neither it stays empty.
            Responsibility = "";
            // IsNullOrWhiteSpace treats a surname made only of spaces as missing, so it is neither
            // appended nor followed by a comma.
            if (!string.IsNullOrWhiteSpace(CrewSurname))
            {
                Responsibility += CrewSurname;
            }
            if (!string.IsNullOrWhiteSpace(CrewSurname) && !string.IsNullOrWhiteSpace(CrewFirstName))
            {
                Responsibility += ", ";
            }
            if (!string.IsNullOrWhiteSpace(CrewFirstName))
            {
                Responsibility += CrewFirstName;
            }

            // Registered last, after the derived fields are filled; each constructor calls
            // OnInitialised once, so the rules are added once per instance.
            CreateValidations();
        }
        /// <summary>
        /// Trigger when Ptr Id is modified
        /// </summary>
        private void OnPtrIdChanged()
        {
            // The null check covers the case of no assigned handler; the delegate runs
            // synchronously inside the PtrId setter, before PropertyChanged for PtrId is raised.
            if (PtrIdChanged != null)
            {
                PtrIdChanged();
            }
        }

        private void OnIsSelfAssignedChanged()
        {
            // Runs inside the IsSelfAssigned setter before its PropertyChanged is raised, so a
            // handler already sees the new value in the entity.
            if (OnSelfAssignedChanged != null)
            {
                OnSelfAssignedChanged();
            }
        }
        private void OnParentComponentIdChanged()
        {
            // Same null-guarded call as OnPtrIdChanged, here for ParentComponentId.
            if (ParentIdChanged != null)
            {
                ParentIdChanged();
            }
        }
        /// <summary>
        /// Keeps IsDndApplicable in step with IsDoNotDisturb, which switches the fix-after date and
        /// time validations on or off.
        /// </summary>
        private void OnIsDoNotDisturbChanged()
        {
            // Assigned on every real DND change, true or false, so the fix-after rules follow the
            // flag at once.
            IsDndApplicable = IsDoNotDisturb;
            // When DND is turned off, the pending DND inputs are dropped so stale values are not
            // kept. FixAfter itself is not cleared here.
            if (!IsDoNotDisturb)
            {
                // These two setters only store the value and raise PropertyChanged, so clearing
                // them does not mark the model dirty, unlike the DndDescription write through the
                // entity.
                FixAfterDate = null;
                FixAfterTime = null;
                DndDescription = null;
            }
        }

        /// <summary>
        /// The merge must run before the service call so the combined FixAfter is written to the
        /// entity that gets sent.
        /// </summary>
        protected override async System.Threading.Tasks.Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<HotelDefectWorkOrder>> ExecuteSave(HotelDefectWorkOrder entity, System.Threading.CancellationToken token)
        {
            SetFixAfterDate();
            // Awaited directly, so an exception or cancellation from the service reaches the
            // caller of ExecuteSave after any merge into FixAfter has already been written to the
            // entity.
            return await VMService.DataService.VesselHDMService.AddEditHotelDefectWorkOrder(entity, true, token);
        }


        /// <summary>
        /// Merges the date part of FixAfterDate with the hour, minute and second of FixAfterTime.
        /// For example, 2024-05-03 with 14:30:00 gives 2024-05-03 14:30:00. If either part is null,
        /// or DND is off, FixAfter keeps its earlier value.
        /// </summary>
        private void SetFixAfterDate()
        {
            // All three conditions are required; the DND test reads IsDoNotDisturb from the
            // entity, not IsDndApplicable.
            if (IsDoNotDisturb && FixAfterTime != null && FixAfterDate != null)
            {
                // The constructor takes whole seconds, so 14:30:15.250 becomes 14:30:15, and the
                // result has DateTimeKind.Unspecified whatever the kinds of the inputs; assigning
                // through FixAfter marks the model dirty only if the merged value differs.
                FixAfter = new DateTime(FixAfterDate.Value.Year, FixAfterDate.Value.Month, FixAfterDate.Value.Day, FixAfterTime.Value.Hour, FixAfterTime.Value.Minute, FixAfterTime.Value.Second);
            }
        }

        private void CreateValidations()
        {
            // Length is checked after trimming, so "  ab  " counts as 2 characters and fails the
            // rule, while a blank value gets the "cannot be blank" message instead.
            AddPropertyValidation(() => DefectDescription, () => string.IsNullOrWhiteSpace(DefectDescription) ? "Defect description cannot be blank." : !string.IsNullOrWhiteSpace(DefectDescription) && DefectDescription.Trim().Length < 4 ? "Defect description must contain at least 4 characters." : null);
            // Null, empty and whitespace-only ids all fail.
            AddPropertyValidation(() => DefectTypeId, () => string.IsNullOrWhiteSpace(DefectTypeId) ? "Defect type cannot be blank." : null);
            AddPropertyValidation(() => DueDate, () => !DueDate.HasValue ? "Due date cannot be blank." : null);
            // Fix-after date and time are required only while DND applies. Clearing DND lets both
            // pass again.
            AddPropertyValidation(() => FixAfterDate, () => IsDndApplicable && !FixAfterDate.HasValue ? "Fix after date cannot be blank." : null);
            // Checked apart from the date, so each picker shows its own message.
            AddPropertyValidation(() => FixAfterTime, () => IsDndApplicable && !FixAfterTime.HasValue ? "Fix after time cannot be blank." : null);
        }

        #endregion

        /// <summary>
        /// Backs the fix-after rules; its setter raises PropertyChanged only for itself and marks
        /// nothing dirty.
        /// </summary>
        public bool IsDndApplicable
        {
            get { return _isDndApplicable; }
            set
            {
                _isDndApplicable = value;
                RaisePropertyChanged(() => IsDndApplicable);
            }
        }

        /// <summary>
        /// Edited by the screen and merged into FixAfter on save; its time part is ignored.
        /// </summary>
        public DateTime? FixAfterDate
        {
            get { return _fixAfterDate; }
            set
            {
                _fixAfterDate = value;
                RaisePropertyChanged(() => FixAfterDate);
            }
        }

        /// <summary>
        /// Only its hour, minute and second are used when merging; its date part is ignored.
        /// </summary>
        public DateTime? FixAfterTime
        {
            get { return _fixAfterTime; }
            set
            {
                _fixAfterTime = value;
                RaisePropertyChanged(() => FixAfterTime);
            }
        }

        /// <summary>
        /// Initialised from Comment in OnInitialised; its public setter stores the value without
        /// touching the entity or the dirty state.
        /// </summary>
        public bool IsCommentVisible
        {
            get { return _isCommentVisible; }
            set
            {
                _isCommentVisible = value;
                RaisePropertyChanged(() => IsCommentVisible);
            }
        }

        /// <summary>
        /// Display text composed in OnInitialised and not written to the entity, so it plays no
        /// part in what ExecuteSave sends.
        /// </summary>
        public string Responsibility
        {
            get { return _responsibility; }
            set
            {
                _responsibility = value;
                RaisePropertyChanged(() => Responsibility);
            }
        }
    }
}
