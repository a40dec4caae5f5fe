/*
 * Wraps a RelatedDefectListResponse record so each of its fields can be bound and edited through a
 * view model that tracks changes. Every property follows one path on write. The partial changing
 * hook may adjust the value, and an Equals check decides whether anything changed. Only on a
 * change is the entity updated, the conditional dirty mark added and the changed hook run, and
 * change notification is raised either way. One constructor builds a new empty record and runs the
 * created and initialised hooks; the other wraps a supplied record without calling either hook.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class RelatedDefectListResponseViewModel : BaseEntityWrapper<RelatedDefectListResponse>
    {
        /// <summary>
        /// VesselId is the first of the wrapper's properties, and all the others repeat its setter
        /// pattern, differing only in field, type and hook names, so a change to that pattern has
        /// to be made in each one.
        /// </summary>
        public string VesselId
        {
            // Every property here reads through Entity and returns null when no entity is wrapped,
            // so bindings show an empty field instead of failing.
            get => Entity != null ? Entity.VesselId : null;
            set
            {
                // With no entity the assignment is dropped without notice and no change event is
                // raised.
                if (Entity != null)
                {
                    // The partial hook runs before the comparison and may replace the incoming
                    // value, so the stored value can differ from what the caller passed.
                    OnVesselIdChanging(ref value);
                    // Only a real change marks the wrapper dirty and runs the changed hook;
                    // assigning the same value again leaves the dirty state alone.
                    if (!Equals(Entity.VesselId, value))
                    {
                        // The entity is written before the dirty mark and the changed hook, so
                        // both run with the new value already stored.
                        Entity.VesselId = value;
                        // Dirty marking is conditional: whether it takes effect depends on the
                        // marking flag given to the base constructor.
                        AddConditionalIsDirty();
                        // The changed hook runs only after a real change, never for a repeated
                        // assignment of the same value.
                        OnVesselIdChanged();
                    }
                    // Change notification is raised even when the value did not change, so bound
                    // controls refresh on every assignment while an entity exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// String fields compare through object Equals, which for two strings is an ordinal,
        /// case-sensitive test, so changing only letter case, such as "abc" to "ABC", counts as a
        /// change and marks the record dirty.
        /// </summary>
        public string DwoId
        {
            get => Entity != null ? Entity.DwoId : null;
            set
            {
                if (Entity != null)
                {
                    OnDwoIdChanging(ref value);
                    // Null and an empty string are different values here, so replacing a null
                    // identifier with "" is treated as an edit.
                    if (!Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                        OnDwoIdChanged();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }

        /// <summary>
        /// The defect number is held as text, so no parsing happens; "007" and "7" are distinct
        /// values and moving between them marks the record dirty.
        /// </summary>
        public string DefectNumber
        {
            get => Entity != null ? Entity.DefectNumber : null;
            set
            {
                if (Entity != null)
                {
                    // Whatever the hook leaves in value is what is compared and stored, so a hook
                    // that trims or normalises input can turn an apparent edit into no change at
                    // all.
                    OnDefectNumberChanging(ref value);
                    if (!Equals(Entity.DefectNumber, value))
                    {
                        Entity.DefectNumber = value;
                        AddConditionalIsDirty();
                        OnDefectNumberChanged();
                    }
                    RaisePropertyChanged(() => DefectNumber);
                }
            }
        }

        /// <summary>
        /// Name and number are separate fields; editing one does not change the other.
        /// </summary>
        public string DefectName
        {
            get => Entity != null ? Entity.DefectName : null;
            set
            {
                if (Entity != null)
                {
                    OnDefectNameChanging(ref value);
                    if (!Equals(Entity.DefectName, value))
                    {
                        Entity.DefectName = value;
                        AddConditionalIsDirty();
                        OnDefectNameChanged();
                    }
                    RaisePropertyChanged(() => DefectName);
                }
            }
        }

        public string Category
        {
            get => Entity != null ? Entity.Category : null;
            set
            {
                if (Entity != null)
                {
                    OnCategoryChanging(ref value);
                    if (!Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                        OnCategoryChanged();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }

        /// <summary>
        /// Only the description of the site type is carried; this wrapper has no matching
        /// identifier property for it.
        /// </summary>
        public string SiteTypeDescription
        {
            get => Entity != null ? Entity.SiteTypeDescription : null;
            set
            {
                if (Entity != null)
                {
                    OnSiteTypeDescriptionChanging(ref value);
                    if (!Equals(Entity.SiteTypeDescription, value))
                    {
                        Entity.SiteTypeDescription = value;
                        AddConditionalIsDirty();
                        OnSiteTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => SiteTypeDescription);
                }
            }
        }

        /// <summary>
        /// Zero and null are distinct: setting 0 on a record whose count is null fails the Equals
        /// test and marks it dirty, while setting 0 again on a count of 0 does not.
        /// </summary>
        public int? RequisitionCount
        {
            // The nullable cast keeps both branches of the conditional the same type, so a missing
            // entity yields null rather than zero.
            get => Entity != null ? Entity.RequisitionCount : null;
            set
            {
                if (Entity != null)
                {
                    // The hook takes the nullable type, so it can also turn a number into null, or
                    // the reverse, before the comparison.
                    OnRequisitionCountChanging(ref value);
                    // Equals on boxed nullable values treats null and null as equal, so clearing
                    // an already empty count does not mark the record dirty.
                    if (!Equals(Entity.RequisitionCount, value))
                    {
                        Entity.RequisitionCount = value;
                        AddConditionalIsDirty();
                        OnRequisitionCountChanged();
                    }
                    RaisePropertyChanged(() => RequisitionCount);
                }
            }
        }

        /// <summary>
        /// Status is split across StatusId, Status and StatusDescription; each setter updates only
        /// its own field and nothing here keeps the three consistent, so callers that change one
        /// must set the others themselves.
        /// </summary>
        public string StatusId
        {
            get => Entity != null ? Entity.StatusId : null;
            set
            {
                if (Entity != null)
                {
                    OnStatusIdChanging(ref value);
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }

        public string Status
        {
            get => Entity != null ? Entity.Status : null;
            set
            {
                if (Entity != null)
                {
                    OnStatusChanging(ref value);
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public string StatusDescription
        {
            get => Entity != null ? Entity.StatusDescription : null;
            set
            {
                if (Entity != null)
                {
                    OnStatusDescriptionChanging(ref value);
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                        OnStatusDescriptionChanged();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }

        /// <summary>
        /// Priority is free text here; no ordering or allowed set of values is enforced by this
        /// wrapper.
        /// </summary>
        public string Priority
        {
            get => Entity != null ? Entity.Priority : null;
            set
            {
                if (Entity != null)
                {
                    OnPriorityChanging(ref value);
                    if (!Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                        OnPriorityChanged();
                    }
                    RaisePropertyChanged(() => Priority);
                }
            }
        }

        /// <summary>
        /// As with the site type, only a description is exposed for the project; this wrapper holds
        /// no project identifier.
        /// </summary>
        public string ProjectDescription
        {
            get => Entity != null ? Entity.ProjectDescription : null;
            set
            {
                if (Entity != null)
                {
                    OnProjectDescriptionChanging(ref value);
                    if (!Equals(Entity.ProjectDescription, value))
                    {
                        Entity.ProjectDescription = value;
                        AddConditionalIsDirty();
                        OnProjectDescriptionChanged();
                    }
                    RaisePropertyChanged(() => ProjectDescription);
                }
            }
        }

        /// <summary>
        /// The account code is stored exactly as it stands after the hook; no format check happens
        /// here.
        /// </summary>
        public string AccountCode
        {
            get => Entity != null ? Entity.AccountCode : null;
            set
            {
                if (Entity != null)
                {
                    OnAccountCodeChanging(ref value);
                    if (!Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                        OnAccountCodeChanged();
                    }
                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        /// <summary>
        /// GuaranteeClaimCode, GuaranteeClaimRequired and YardGuaranteeClaimNumber are set
        /// independently; clearing the required flag leaves the code and the number untouched.
        /// </summary>
        public string GuaranteeClaimCode
        {
            get => Entity != null ? Entity.GuaranteeClaimCode : null;
            set
            {
                if (Entity != null)
                {
                    OnGuaranteeClaimCodeChanging(ref value);
                    if (!Equals(Entity.GuaranteeClaimCode, value))
                    {
                        Entity.GuaranteeClaimCode = value;
                        AddConditionalIsDirty();
                        OnGuaranteeClaimCodeChanged();
                    }
                    RaisePropertyChanged(() => GuaranteeClaimCode);
                }
            }
        }

        public DateTime? EstimatedCompleteDate
        {
            // Dates compare by value and kind, so the same instant with a different DateTimeKind
            // still counts as a change.
            get => Entity != null ? Entity.EstimatedCompleteDate : null;
            set
            {
                if (Entity != null)
                {
                    OnEstimatedCompleteDateChanging(ref value);
                    // DateTime equality compares ticks, so a difference only in the time part,
                    // even one tick, counts as a change and marks the record dirty.
                    if (!Equals(Entity.EstimatedCompleteDate, value))
                    {
                        Entity.EstimatedCompleteDate = value;
                        AddConditionalIsDirty();
                        OnEstimatedCompleteDateChanged();
                    }
                    RaisePropertyChanged(() => EstimatedCompleteDate);
                }
            }
        }

        public DateTime? ActualCompleteDate
        {
            get => Entity != null ? Entity.ActualCompleteDate : null;
            set
            {
                if (Entity != null)
                {
                    OnActualCompleteDateChanging(ref value);
                    // Setting the actual completion date does not touch the estimated date or the
                    // status fields; each stays as last assigned.
                    if (!Equals(Entity.ActualCompleteDate, value))
                    {
                        Entity.ActualCompleteDate = value;
                        AddConditionalIsDirty();
                        OnActualCompleteDateChanged();
                    }
                    RaisePropertyChanged(() => ActualCompleteDate);
                }
            }
        }

        public bool? IsCritical
        {
            // A missing entity and an unset flag both read as null, so callers cannot tell the two
            // apart from this property.
            get => Entity != null ? Entity.IsCritical : null;
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    // For this three-state flag, false and null are different values, so turning
                    // an unset flag into false is recorded as an edit.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// The yard claim number is text, so leading zeros and spacing are kept as entered.
        /// </summary>
        public string YardGuaranteeClaimNumber
        {
            get => Entity != null ? Entity.YardGuaranteeClaimNumber : null;
            set
            {
                if (Entity != null)
                {
                    OnYardGuaranteeClaimNumberChanging(ref value);
                    if (!Equals(Entity.YardGuaranteeClaimNumber, value))
                    {
                        Entity.YardGuaranteeClaimNumber = value;
                        AddConditionalIsDirty();
                        OnYardGuaranteeClaimNumberChanged();
                    }
                    RaisePropertyChanged(() => YardGuaranteeClaimNumber);
                }
            }
        }

        public bool? GuaranteeClaimRequired
        {
            get => Entity != null ? Entity.GuaranteeClaimRequired : null;
            set
            {
                if (Entity != null)
                {
                    OnGuaranteeClaimRequiredChanging(ref value);
                    if (!Equals(Entity.GuaranteeClaimRequired, value))
                    {
                        Entity.GuaranteeClaimRequired = value;
                        AddConditionalIsDirty();
                        OnGuaranteeClaimRequiredChanged();
                    }
                    // Notification here, as in every setter, names the property through a lambda,
                    // so renaming the property keeps the raised name in step.
                    RaisePropertyChanged(() => GuaranteeClaimRequired);
                }
            }
        }

        /// <summary>
        /// The original due date is an independent nullable field; nothing here derives it from, or
        /// compares it with, the estimated or actual completion dates.
        /// </summary>
        public DateTime? OriginalDueDate
        {
            get => Entity != null ? Entity.OriginalDueDate : null;
            set
            {
                if (Entity != null)
                {
                    OnOriginalDueDateChanging(ref value);
                    if (!Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                        OnOriginalDueDateChanged();
                    }
                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }

        /// <summary>
        /// A fresh empty record is wrapped; the created hook must run before the initialised hook
        /// so that setup can rely on creation work.
        /// </summary>
        public RelatedDefectListResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new RelatedDefectListResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Unlike the constructor above, this one passes false as the third base argument and calls
        /// neither the created nor the initialised hook, so setup placed in those hooks is skipped
        /// for records supplied from outside.
        /// </summary>
        public RelatedDefectListResponseViewModel(RelatedDefectListResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// Each property has a pair of partial hooks: a changing hook whose ref parameter has the
        /// property's exact type, and a changed hook with no parameters. If no part of the class
        /// gives one a body, the language drops its calls, argument evaluation included, and the
        /// setter works without it.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnDwoIdChanging(ref string value);
        partial void OnDwoIdChanged();
        partial void OnDefectNumberChanging(ref string value);
        partial void OnDefectNumberChanged();
        partial void OnDefectNameChanging(ref string value);
        partial void OnDefectNameChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        partial void OnSiteTypeDescriptionChanging(ref string value);
        partial void OnSiteTypeDescriptionChanged();
        partial void OnRequisitionCountChanging(ref int? value);
        partial void OnRequisitionCountChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        partial void OnStatusDescriptionChanging(ref string value);
        partial void OnStatusDescriptionChanged();
        partial void OnPriorityChanging(ref string value);
        partial void OnPriorityChanged();
        partial void OnProjectDescriptionChanging(ref string value);
        partial void OnProjectDescriptionChanged();
        partial void OnAccountCodeChanging(ref string value);
        partial void OnAccountCodeChanged();
        partial void OnGuaranteeClaimCodeChanging(ref string value);
        partial void OnGuaranteeClaimCodeChanged();
        partial void OnEstimatedCompleteDateChanging(ref DateTime? value);
        partial void OnEstimatedCompleteDateChanged();
        partial void OnActualCompleteDateChanging(ref DateTime? value);
        partial void OnActualCompleteDateChanged();
        partial void OnIsCriticalChanging(ref bool? value);
        partial void OnIsCriticalChanged();
        partial void OnYardGuaranteeClaimNumberChanging(ref string value);
        partial void OnYardGuaranteeClaimNumberChanged();
        partial void OnGuaranteeClaimRequiredChanging(ref bool? value);
        partial void OnGuaranteeClaimRequiredChanged();
        /// <summary>
        /// The last pair matches the DateTime? type of OriginalDueDate; changing a property's type
        /// means changing its changing-hook signature too, or the setter's call will not compile.
        /// </summary>
        partial void OnOriginalDueDateChanging(ref DateTime? value);
        partial void OnOriginalDueDateChanged();
    }
}
