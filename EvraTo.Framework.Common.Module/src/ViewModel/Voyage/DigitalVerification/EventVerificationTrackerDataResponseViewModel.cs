/*
 * Wraps an EventVerificationTrackerDataResponse entity as a bindable view model for one step of a
 * verification tracker, exposing the step's identity, name, ordering index, colour, remarks, log
 * time, creator details and completion flags. Each property reads from the wrapped entity and
 * writes back through the same setter sequence. An assignment is ignored when no entity is
 * wrapped; otherwise the value passes through an OnXChanging hook, and only on a real change is it
 * written, marked dirty and reported to OnXChanged. The change notification is then raised either
 * way. The two Boolean properties and the nullable SortIndex differ from the string ones only in
 * how absence and equality behave.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using Services = EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    /// <summary>
    /// Defines <see cref="EventVerificationTrackerDataResponseViewModel"/>.
    /// </summary>
    public partial class EventVerificationTrackerDataResponseViewModel : BaseEntityWrapper<EventVerificationTrackerDataResponse>
    {
        /// <summary>
        /// Gets or sets PlkIdTrackerStep for EventVerificationTracker.
        /// </summary>
        public string PlkIdTrackerStep
        {
            // With no entity wrapped the getter returns null instead of throwing, so a binding
            // shows an empty value.
            get => this.Entity?.PlkIdTrackerStep;
            set
            {
                // An assignment made while no entity is wrapped is discarded, with no hook, dirty
                // mark or notification.
                if (this.Entity == null)
                {
                    return;
                }
                // The Changing hook receives the value by reference and runs before the
                // comparison, so a value it rewrites is what gets compared and stored.
                this.OnPlkIdTrackerStepChanging(ref value);
                // The string comparison is ordinal and case-sensitive, and two nulls are equal.
                // "Step" replacing "step" is a change; null replacing null is not.
                if (false == object.Equals(this.Entity.PlkIdTrackerStep, value))
                {
                    this.Entity.PlkIdTrackerStep = value;
                    this.AddConditionalIsDirty();
                    this.OnPlkIdTrackerStepChanged();
                }
                // Notification fires even when the comparison found no change, so bindings re-read
                // the property after every assignment that gets past the entity check.
                this.RaisePropertyChanged(() => this.PlkIdTrackerStep);
            }
        }

        /// <summary>
        /// Gets or sets TrackerStepName for EventVerificationTracker.
        /// </summary>
        public string TrackerStepName
        {
            get => this.Entity?.TrackerStepName;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnTrackerStepNameChanging(ref value);
                if (false == object.Equals(this.Entity.TrackerStepName, value))
                {
                    this.Entity.TrackerStepName = value;
                    this.AddConditionalIsDirty();
                    this.OnTrackerStepNameChanged();
                }
                this.RaisePropertyChanged(() => this.TrackerStepName);
            }
        }

        /// <summary>
        /// Gets or sets SortIndex for EventVerificationTracker.
        /// </summary>
        public int? SortIndex
        {
            // The index reads as null both when no entity is wrapped and when no index is set. The
            // setter only stores the number and does not look at any other step, so two steps can
            // both hold 2.
            get => this.Entity?.SortIndex;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnSortIndexChanging(ref value);
                // With Nullable<int>.Equals, null replacing 0 or 0 replacing null is a change,
                // while 0 replacing 0 is not.
                if (false == this.Entity.SortIndex.Equals(value))
                {
                    this.Entity.SortIndex = value;
                    this.AddConditionalIsDirty();
                    this.OnSortIndexChanged();
                }
                this.RaisePropertyChanged(() => this.SortIndex);
            }
        }

        /// <summary>
        /// Gets or sets AuditLogEventTypeId for EventVerificationTracker.
        /// </summary>
        public string AuditLogEventTypeId
        {
            get => this.Entity?.AuditLogEventTypeId;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnAuditLogEventTypeIdChanging(ref value);
                if (false == object.Equals(this.Entity.AuditLogEventTypeId, value))
                {
                    this.Entity.AuditLogEventTypeId = value;
                    this.AddConditionalIsDirty();
                    this.OnAuditLogEventTypeIdChanged();
                }
                this.RaisePropertyChanged(() => this.AuditLogEventTypeId);
            }
        }

        /// <summary>
        /// Gets or sets PolId for EventVerificationTracker.
        /// </summary>
        public string PolId
        {
            get => this.Entity?.PolId;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnPolIdChanging(ref value);
                if (false == object.Equals(this.Entity.PolId, value))
                {
                    this.Entity.PolId = value;
                    this.AddConditionalIsDirty();
                    this.OnPolIdChanged();
                }
                this.RaisePropertyChanged(() => this.PolId);
            }
        }

        /// <summary>
        /// Gets or sets Remarks for EventVerificationTracker.
        /// </summary>
        public string Remarks
        {
            get => this.Entity?.Remarks;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnRemarksChanging(ref value);
                if (false == object.Equals(this.Entity.Remarks, value))
                {
                    this.Entity.Remarks = value;
                    this.AddConditionalIsDirty();
                    this.OnRemarksChanged();
                }
                this.RaisePropertyChanged(() => this.Remarks);
            }
        }

        /// <summary>
        /// Gets or sets LogDateTime for EventVerificationTracker.
        /// </summary>
        public System.DateTime? LogDateTime
        {
            get => this.Entity?.LogDateTime;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnLogDateTimeChanging(ref value);
                // The log time compares by ticks only, ignoring Kind. A value with matching ticks
                // but a different Kind leaves the stored instance in place.
                if (false == this.Entity.LogDateTime.Equals(value))
                {
                    this.Entity.LogDateTime = value;
                    this.AddConditionalIsDirty();
                    this.OnLogDateTimeChanged();
                }
                this.RaisePropertyChanged(() => this.LogDateTime);
            }
        }

        /// <summary>
        /// Gets or sets CreatedByUserId for EventVerificationTracker.
        /// </summary>
        public string CreatedByUserId
        {
            get => this.Entity?.CreatedByUserId;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnCreatedByUserIdChanging(ref value);
                // The user id is stored independently of CreatedByUser and the role fields.
                // Changing the id here does not update the name or the role.
                if (false == object.Equals(this.Entity.CreatedByUserId, value))
                {
                    this.Entity.CreatedByUserId = value;
                    this.AddConditionalIsDirty();
                    this.OnCreatedByUserIdChanged();
                }
                this.RaisePropertyChanged(() => this.CreatedByUserId);
            }
        }

        /// <summary>
        /// Gets or sets CreatedByUser for EventVerificationTracker.
        /// </summary>
        public string CreatedByUser
        {
            get => this.Entity?.CreatedByUser;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnCreatedByUserChanging(ref value);
                if (false == object.Equals(this.Entity.CreatedByUser, value))
                {
                    this.Entity.CreatedByUser = value;
                    this.AddConditionalIsDirty();
                    this.OnCreatedByUserChanged();
                }
                this.RaisePropertyChanged(() => this.CreatedByUser);
            }
        }

        /// <summary>
        /// Gets or sets CreatedByUserRoleId for EventVerificationTracker.
        /// </summary>
        public string CreatedByUserRoleId
        {
            get => this.Entity?.CreatedByUserRoleId;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnCreatedByUserRoleIdChanging(ref value);
                if (false == object.Equals(this.Entity.CreatedByUserRoleId, value))
                {
                    this.Entity.CreatedByUserRoleId = value;
                    this.AddConditionalIsDirty();
                    this.OnCreatedByUserRoleIdChanged();
                }
                this.RaisePropertyChanged(() => this.CreatedByUserRoleId);
            }
        }

        /// <summary>
        /// Gets or sets CreatedByUserRoleName for EventVerificationTracker.
        /// </summary>
        public string CreatedByUserRoleName
        {
            get => this.Entity?.CreatedByUserRoleName;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnCreatedByUserRoleNameChanging(ref value);
                if (false == object.Equals(this.Entity.CreatedByUserRoleName, value))
                {
                    this.Entity.CreatedByUserRoleName = value;
                    this.AddConditionalIsDirty();
                    this.OnCreatedByUserRoleNameChanged();
                }
                this.RaisePropertyChanged(() => this.CreatedByUserRoleName);
            }
        }

        /// <summary>
        /// Gets or sets IsCurrentStepCompleted for EventVerificationTracker.
        /// </summary>
        public Boolean IsCurrentStepCompleted
        {
            // This non-nullable flag falls back to false when no entity is wrapped. A binding
            // cannot tell a missing entity apart from an entity whose step is not completed.
            get => this.Entity?.IsCurrentStepCompleted ?? false;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnIsCurrentStepCompletedChanging(ref value);
                // This is plain Boolean equality. Assigning true when true is stored skips the
                // write and the dirty mark but still notifies.
                if (false == this.Entity.IsCurrentStepCompleted.Equals(value))
                {
                    this.Entity.IsCurrentStepCompleted = value;
                    this.AddConditionalIsDirty();
                    this.OnIsCurrentStepCompletedChanged();
                }
                this.RaisePropertyChanged(() => this.IsCurrentStepCompleted);
            }
        }

        /// <summary>
        /// Gets or sets OfficeApprovalNotRequired for EventVerificationTracker.
        /// </summary>
        public bool OfficeApprovalNotRequired
        {
            // This uses the same fallback: with no entity the flag reads as false, the same as an
            // entity that holds false.
            get => this.Entity?.OfficeApprovalNotRequired ?? false;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnOfficeApprovalNotRequiredChanging(ref value);
                // This flag and IsCurrentStepCompleted are set independently. Neither setter
                // adjusts the other.
                if (false == this.Entity.OfficeApprovalNotRequired.Equals(value))
                {
                    this.Entity.OfficeApprovalNotRequired = value;
                    this.AddConditionalIsDirty();
                    this.OnOfficeApprovalNotRequiredChanged();
                }
                this.RaisePropertyChanged(() => this.OfficeApprovalNotRequired);
            }
        }
        /// <summary>
        /// Gets or sets TrackerStepColor for EventVerificationTracker.
        /// </summary>
        public string TrackerStepColor
        {
            // The colour is held as raw text and is neither parsed nor validated here. Any string,
            // including null, reaches the entity.
            get => this.Entity?.TrackerStepColor;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnTrackerStepColorChanging(ref value);
                if (false == object.Equals(this.Entity.TrackerStepColor, value))
                {
                    this.Entity.TrackerStepColor = value;
                    this.AddConditionalIsDirty();
                    this.OnTrackerStepColorChanged();
                }
                this.RaisePropertyChanged(() => this.TrackerStepColor);
            }
        }
        /// <summary>
        /// Initialise a new instance of <see cref="EventVerificationTrackerDataResponseViewModel"/>.
        /// </summary>
        /// <param name="context">Item of type <see cref="Services.INavigationContext"/>.</param>
        /// <param name="isStartMarkingDirty">Item of type <see cref="bool"/>.</param>
        public EventVerificationTrackerDataResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base(new EventVerificationTrackerDataResponse(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // The base constructor has already received a new, empty entity flagged as new before
            // these steps run. Creation runs first, then initialisation.
            this.OnCreated();
            this.OnInitialised();
        }
        /// <summary>
        /// These are optional partial hooks, one Changing and one Changed per property. When one
        /// has no body its calls disappear, and the setters still store, mark dirty and notify.
        /// </summary>
        partial void OnPlkIdTrackerStepChanging(ref string value);
        partial void OnPlkIdTrackerStepChanged();
        partial void OnTrackerStepNameChanging(ref string value);
        partial void OnTrackerStepNameChanged();
        partial void OnSortIndexChanging(ref int? value);
        partial void OnSortIndexChanged();
        partial void OnAuditLogEventTypeIdChanging(ref string value);
        partial void OnAuditLogEventTypeIdChanged();
        partial void OnPolIdChanging(ref string value);
        partial void OnPolIdChanged();
        partial void OnRemarksChanging(ref string value);
        partial void OnRemarksChanged();
        partial void OnLogDateTimeChanging(ref System.DateTime? value);
        partial void OnLogDateTimeChanged();
        partial void OnCreatedByUserIdChanging(ref string value);
        partial void OnCreatedByUserIdChanged();
        partial void OnCreatedByUserChanging(ref string value);
        partial void OnCreatedByUserChanged();
        partial void OnCreatedByUserRoleIdChanging(ref string value);
        partial void OnCreatedByUserRoleIdChanged();
        partial void OnCreatedByUserRoleNameChanging(ref string value);
        partial void OnCreatedByUserRoleNameChanged();
        /// <summary>
        /// This Changing hook receives a plain Boolean. It can only be reached once an entity
        /// exists, so the getter's false fallback never applies to it.
        /// </summary>
        partial void OnIsCurrentStepCompletedChanging(ref Boolean value);
        partial void OnIsCurrentStepCompletedChanged();
        partial void OnOfficeApprovalNotRequiredChanging(ref bool value);
        partial void OnOfficeApprovalNotRequiredChanged();
        partial void OnTrackerStepColorChanging(ref string value);
        partial void OnTrackerStepColorChanged();
    }
}
