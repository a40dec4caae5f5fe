/*
 * Exposes one hotel-defect work-order report record to a view as bindable properties that read
 * from and write to the wrapped entity, plus a few values kept only on the wrapper. Both
 * constructors finish by calling OnInitialised, which registers the rules for the work done date,
 * the next due date and the remarks, so every instance validates the same way. Each entity setter
 * writes the value, marks the wrapper dirty on a real change, calls a partial hook for five of the
 * fields, and then raises its change. IsNextDueDateEnabled is wrapper state that the next-due-date
 * rule reads, and ExecuteSave sends the wrapped entity to the vessel hotel-defect service.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HotelDefectManager;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HotelDefectReportWorkOrderViewModel : BaseEntityWrapper<HotelDefectReportWorkOrder>
    {
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public HotelDefectReportWorkOrderViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new HotelDefectReportWorkOrder(), context, true)
        {
            // Called after the base constructor has run, so the rules are added only once the
            // wrapper holds its new record.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectReportWorkOrderViewModel(HotelDefectReportWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // A supplied record gets the same rules as a new one, so a loaded work order with no
            // work done date fails its rule as soon as that rule is evaluated.
            OnInitialised();
        }

        /// <summary>
        /// Every wrapper property follows one pattern: with no Entity the getter returns the type's
        /// default and the setter does nothing, not even raise a notification.
        /// </summary>
        public string HrwId
        {
            // Reads straight from the entity and keeps no copy here, so a value changed on the
            // entity elsewhere shows up on the next read.
            get { return Entity != null ? Entity.HrwId : null; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty, so setting an equal value never
                    // turns on save prompts.
                    if (!Equals(Entity.HrwId, value))
                    {
                        Entity.HrwId = value;
                        // Flagging dirty follows the write, so the entity already holds the new
                        // value when AddConditionalIsDirty runs.
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value is unchanged, so bindings
                    // still refresh after a no-op set.
                    RaisePropertyChanged(() => HrwId);
                }
            }
        }

        public string HdwId
        {
            get { return Entity != null ? Entity.HdwId : null; }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal but null and an empty
                    // string as different, so replacing null with "" marks the wrapper dirty.
                    if (!Equals(Entity.HdwId, value))
                    {
                        Entity.HdwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HdwId);
                }
            }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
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
        /// WorkDoneDate is required by the validation in CreateValidations; a null value yields
        /// "Work done date cannot be blank."
        /// </summary>
        public DateTime? WorkDoneDate
        {
            // An unloaded wrapper reads null here, which the WorkDoneDate rule then reports as
            // blank.
            get { return Entity == null ? default(DateTime?) : Entity.WorkDoneDate; }
            set
            {
                if (Entity != null)
                {
                    // Both nullable dates are boxed for object.Equals, and DateTime equality
                    // compares ticks only, so the same instant with a different Kind counts as
                    // unchanged and the hook does not run.
                    if (!Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                        // The partial hook runs after the entity is updated and marked dirty, so
                        // handlers see the new value; it is skipped when the value is unchanged.
                        OnWorkDoneDateChanged();
                    }

                    // Raised after the hook, so the bound view sees any follow-up changes the hook
                    // made.
                    RaisePropertyChanged(() => WorkDoneDate);
                }
            }
        }

        public DateTime? DueDate
        {
            // DueDate has no validation rule, so null and any date are both accepted.
            get { return Entity == null ? default(DateTime?) : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        // Unlike the plain properties, DueDate, NewDueDate, Remark and FixTypeId
                        // have change hooks, and every hook only fires on an actual change.
                        OnDueDateChanged();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// NewDueDate is only required while IsNextDueDateEnabled is true; when it is false a null
        /// value passes validation.
        /// </summary>
        public DateTime? NewDueDate
        {
            // With no Entity this reads null, so an unloaded wrapper passes the next-due-date rule
            // only while IsNextDueDateEnabled is false.
            get { return Entity == null ? default(DateTime?) : Entity.NewDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewDueDate, value))
                    {
                        Entity.NewDueDate = value;
                        AddConditionalIsDirty();
                        // Called only after a real change and after the dirty flag, in the same
                        // order as the WorkDoneDate hook.
                        OnNewDueDateChanged();
                    }

                    RaisePropertyChanged(() => NewDueDate);
                }
            }
        }

        /// <summary>
        /// Remark must hold at least 4 characters after trimming, so "  ab " fails while "abcd"
        /// passes; null or whitespace gives the blank message instead.
        /// </summary>
        public string Remark
        {
            get { return Entity != null ? Entity.Remark : null; }
            set
            {
                if (Entity != null)
                {
                    // Remark is compared as given, untrimmed, so changing "abcd" to "abcd " marks
                    // the wrapper dirty even though the trimmed text is the same.
                    if (!Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                        OnRemarkChanged();
                    }

                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        public string FixTypeId
        {
            get { return Entity != null ? Entity.FixTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FixTypeId, value))
                    {
                        Entity.FixTypeId = value;
                        AddConditionalIsDirty();
                        // This setter changes only the entity's FixTypeId; the FixedType name held
                        // on the wrapper keeps its value unless it is set separately.
                        OnFixTypeIdChanged();
                    }

                    RaisePropertyChanged(() => FixTypeId);
                }
            }
        }

        /// <summary>
        /// IsDeleted reads false when there is no Entity, so an unloaded wrapper never shows as
        /// deleted.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null && Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so writing the same flag again
                    // leaves the wrapper clean but still raises IsDeleted.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string DefectDescription
        {
            get { return Entity != null ? Entity.DefectDescription : null; }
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

        public string CrwId
        {
            get { return Entity != null ? Entity.CrwId : null; }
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

        public string CrewFirstName
        {
            get { return Entity != null ? Entity.CrewFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    // Only CrewFirstName is raised here; FullName, which is built from this name
                    // and CrewSurname, is not named by this setter.
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null; }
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

        public string CrewSurname
        {
            get { return Entity != null ? Entity.CrewSurname : null; }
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

        public string RnkId
        {
            get { return Entity != null ? Entity.RnkId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkId, value))
                    {
                        // The rank id, short code and description are separate entity fields, so
                        // setting RnkId leaves RankShortCode and RankDescription as they were.
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string DepId
        {
            get { return Entity != null ? Entity.DepId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepId, value))
                    {
                        // Likewise DepId is set on its own and does not change DepartmentName or
                        // DepartmentShortCode.
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        public string DepartmentName
        {
            get { return Entity != null ? Entity.DepartmentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public string DepartmentShortCode
        {
            get { return Entity != null ? Entity.DepartmentShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public DateTime? FoundDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FoundDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FoundDate, value))
                    {
                        Entity.FoundDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FoundDate);
                }
            }
        }

        /// <summary>
        /// Inside this class the name Type resolves to this string property, so any use of
        /// System.Type here has to be written out in full.
        /// </summary>
        public string Type
        {
            get { return Entity != null ? Entity.Type : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public string Priority
        {
            get { return Entity != null ? Entity.Priority : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        public bool IsCritical
        {
            // The && short-circuits, so the entity is never read while it is null and the flag
            // reads false.
            get { return Entity != null && Entity.IsCritical; }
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

        public string PjcId
        {
            get { return Entity != null ? Entity.PjcId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjcId, value))
                    {
                        Entity.PjcId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PjcId);
                }
            }
        }

        public bool IsHODApproverRequired
        {
            get { return Entity != null && Entity.IsHODApproverRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHODApproverRequired, value))
                    {
                        Entity.IsHODApproverRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsHODApproverRequired);
                }
            }
        }

        public string Notes
        {
            get { return Entity != null ? Entity.Notes : null; }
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

        public string CrwIdTp
        {
            get { return Entity != null ? Entity.CrwIdTp : null; }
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

        public string LinkedPmsPtrId
        {
            get { return Entity != null ? Entity.LinkedPmsPtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedPmsPtrId, value))
                    {
                        Entity.LinkedPmsPtrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LinkedPmsPtrId);
                }
            }
        }

        public string LinkedPmsComponentName
        {
            get { return Entity != null ? Entity.LinkedPmsComponentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedPmsComponentName, value))
                    {
                        Entity.LinkedPmsComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LinkedPmsComponentName);
                }
            }
        }

        public string TechnicalDefectDwoId
        {
            get { return Entity != null ? Entity.TechnicalDefectDwoId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalDefectDwoId, value))
                    {
                        Entity.TechnicalDefectDwoId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TechnicalDefectDwoId);
                }
            }
        }

        public string TechnicalDefectNumber
        {
            get { return Entity != null ? Entity.TechnicalDefectNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalDefectNumber, value))
                    {
                        Entity.TechnicalDefectNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TechnicalDefectNumber);
                }
            }
        }

        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : null; }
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

        /// <summary>
        /// With both names null this yields ", ", because interpolation turns null into an empty
        /// string; the separator is never dropped.
        /// </summary>
        public string FullName => $"{CrewSurname}, {CrewFirstName}";

        /// <summary>
        /// Public delegate field, so subscribers may replace it outright; RaiseExternalChanges does
        /// nothing while it is null.
        /// </summary>
        public Action ExternalChanges;
        private string _componentName;
        private bool _isNextDueDateEnabled;
        private string _statusId;
        private string _fixedType;

        /// <summary>
        /// Both constructors call this as their last step.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Each rule returns an empty string when valid and a message otherwise; rules are tied to
        /// their property, so they are evaluated by that property's name.
        /// </summary>
        private void CreateValidations()
        {
            // The rule reads the property rather than Entity.WorkDoneDate, so it sees the null the
            // getter returns when there is no Entity; any date, even DateTime.MinValue, passes.
            AddPropertyValidation(() => WorkDoneDate, () => !WorkDoneDate.HasValue ? "Work done date cannot be blank." : string.Empty);
            // The enabled check comes first, so a missing next due date only counts as an error
            // while the next due date can be edited.
            AddPropertyValidation(() => NewDueDate, () => (!IsNextDueDateEnabled || NewDueDate.HasValue) ? string.Empty : "Next due date cannot be blank.");
            // The trimmed length is only taken after the null-or-whitespace test, so Trim never
            // runs on a null Remark.
            AddPropertyValidation(() => Remark, () => string.IsNullOrWhiteSpace(Remark) ? "Remarks and findings cannot be blank." : (Remark.Trim().Length < 4 ? "Remarks and findings should be of atleast 4 characters." : string.Empty));
        }

        /// <summary>
        /// Null check first so raising with no subscriber is a no-op instead of a
        /// NullReferenceException.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Saves the wrapped Entity, not the entity argument, through the vessel hotel-defect
        /// service, passing true and the cancellation token on.
        /// </summary>
        protected override async Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<HotelDefectReportWorkOrder>> ExecuteSave(HotelDefectReportWorkOrder entity, CancellationToken token)
        {            
            // The service's UpdateResponse is returned as is; an exception from the call surfaces
            // through the returned task, since nothing here catches it.
            return await VMService.DataService.VesselHDMService.ReportHotelDefectWorkOrder(Entity, true, token);
        }
        /// <summary>
        /// These are declarations with no body in this part; if no part of the class gives one a
        /// body, C# removes it and every call to it, so the setters still compile and those calls
        /// cost nothing.
        /// </summary>
        partial void OnWorkDoneDateChanged();
        partial void OnDueDateChanged();
        partial void OnNewDueDateChanged();
        partial void OnRemarkChanged();
        partial void OnFixTypeIdChanged();

        /// <summary>
        /// Kept only on the wrapper, so it is never written to the entity that ExecuteSave sends.
        /// </summary>
        public bool IsNextDueDateEnabled
        {
            get { return _isNextDueDateEnabled; }
            set
            {
                // There is no equality check, so every assignment raises a change, even one that
                // repeats the same value; the next-due-date rule reads this flag each time that
                // rule is evaluated.
                _isNextDueDateEnabled = value;
                RaisePropertyChanged(() => IsNextDueDateEnabled);
            }
        }

        /// <summary>
        /// Backing field for ComponentName; it lives on the wrapper and is not part of the entity.
        /// </summary>
        private string _componentNameValue;

        /// <summary>
        /// The name of the defect's component, shown in the report.
        /// </summary>
        public string ComponentName
        {
            get { return _componentNameValue; }
            // Uses the base Set helper with the field passed by ref, unlike the entity properties,
            // so the entity is not touched here.
            set { Set(() => ComponentName, ref _componentNameValue, value); }
        }

        /// <summary>
        /// Backing field for FixedType, kept apart from the entity's FixTypeId.
        /// </summary>
        private string _fixedTypeValue;

        /// <summary>
        /// The name of the fix type picked for the defect.
        /// </summary>
        public string FixedType
        {
            get { return _fixedTypeValue; }
            set { Set(() => FixedType, ref _fixedTypeValue, value); }
        }

        private string _statusIdValue;

        /// <summary>
        /// The status of the work order being reported.
        /// </summary>
        public string StatusId
        {
            get { return _statusIdValue; }
            // StatusId is held on the wrapper only; this class writes no status value to the
            // entity.
            set { Set(() => StatusId, ref _statusIdValue, value); }
        }
    }
}
