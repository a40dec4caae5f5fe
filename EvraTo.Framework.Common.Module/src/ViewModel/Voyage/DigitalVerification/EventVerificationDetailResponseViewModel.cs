/*
 * Wraps an EventVerificationDetailResponse entity as a bindable view model and exposes its
 * verification, approval, reopen and vessel follow-up fields as properties that read from and
 * write to the wrapped entity. Every setter follows the same sequence. It returns at once when no
 * entity is wrapped, then lets an OnXChanging partial hook adjust the incoming value, then
 * compares that value with the stored one. Only on a real change does it write the entity, record
 * dirtiness through the base class and call the OnXChanged hook. The change notification is raised
 * after the comparison whether or not the value differed. The constructor starts from a fresh
 * entity flagged as new, then runs the creation and initialisation steps in that order.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using System.Windows.Threading;
using Services = EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    /// <summary>
    /// Defines <see cref="EventVerificationDetailResponseViewModel"/>.
    /// </summary>
    public partial class EventVerificationDetailResponseViewModel : BaseEntityWrapper<EventVerificationDetailResponse>
    {
        /// <summary>
        /// Gets or sets VerificationRemarks for EventVerification.
        /// </summary>
        public string VerificationRemarks
        {
            // The getter reads through the wrapped entity on every access, so nothing is cached
            // here. With no entity it yields null instead of throwing.
            get => this.Entity?.VerificationRemarks;
            set
            {
                // With no entity the setter returns before any hook, dirty marking or
                // notification, so the assignment is silently discarded and bound controls are not
                // told.
                if (this.Entity == null)
                {
                    return;
                }
                // The hook gets the value by reference and runs before the comparison, so a value
                // it rewrites is what gets compared and stored; for example, " note " trimmed to
                // "note" is compared as "note". A partial method with no implementing declaration
                // is dropped together with its call, which leaves the value as assigned.
                this.OnVerificationRemarksChanging(ref value);
                // object.Equals on two strings compares them ordinally and case-sensitively and
                // treats two nulls as equal. So "Ok" replacing "OK" counts as a change, null
                // replacing null does not, and an empty string replacing null does.
                if (false == object.Equals(this.Entity.VerificationRemarks, value))
                {
                    this.Entity.VerificationRemarks = value;
                    // Dirty marking is delegated to the base class and reached only on a real
                    // change. Re-assigning the current value therefore leaves the wrapper's dirty
                    // state as it was.
                    this.AddConditionalIsDirty();
                    // The Changed hook runs after the entity already holds the new value, so an
                    // implementation that reads the property back sees the updated state.
                    this.OnVerificationRemarksChanged();
                }
                // Notification is raised even when the value was equal. Bound controls re-read the
                // property after every assignment that gets past the entity check, including one
                // that the Changing hook turned back into the stored value.
                this.RaisePropertyChanged(() => this.VerificationRemarks);
            }
        }
        /// <summary>
        /// Gets or sets VerifiedOn for EventVerification.
        /// </summary>
        public DateTime? VerifiedOn
        {
            // For nullable dates the getter cannot tell "no entity wrapped" apart from "date not
            // recorded", because both come back as null.
            get => this.Entity?.VerifiedOn;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnVerifiedOnChanging(ref value);
                // Nullable<DateTime>.Equals treats two nulls as equal and otherwise compares the
                // underlying DateTime values, which compare ticks only and ignore Kind. A UTC
                // value and a Local value with the same ticks are therefore treated as unchanged
                // and not written.
                if (false == this.Entity.VerifiedOn.Equals(value))
                {
                    this.Entity.VerifiedOn = value;
                    this.AddConditionalIsDirty();
                    this.OnVerifiedOnChanged();
                }
                this.RaisePropertyChanged(() => this.VerifiedOn);
            }
        }
        /// <summary>
        /// Gets or sets CrwForeName for EventVerification.
        /// </summary>
        public string CrwForeName
        {
            get => this.Entity?.CrwForeName;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnCrwForeNameChanging(ref value);
                if (false == object.Equals(this.Entity.CrwForeName, value))
                {
                    this.Entity.CrwForeName = value;
                    this.AddConditionalIsDirty();
                    this.OnCrwForeNameChanged();
                }
                this.RaisePropertyChanged(() => this.CrwForeName);
            }
        }
        /// <summary>
        /// Gets or sets CrwLastName for EventVerification.
        /// </summary>
        public string CrwLastName
        {
            get => this.Entity?.CrwLastName;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnCrwLastNameChanging(ref value);
                if (false == object.Equals(this.Entity.CrwLastName, value))
                {
                    this.Entity.CrwLastName = value;
                    this.AddConditionalIsDirty();
                    this.OnCrwLastNameChanged();
                }
                this.RaisePropertyChanged(() => this.CrwLastName);
            }
        }
        /// <summary>
        /// Gets or sets RnkDescription for EventVerification.
        /// </summary>
        public string RnkDescription
        {
            get => this.Entity?.RnkDescription;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnRnkDescriptionChanging(ref value);
                if (false == object.Equals(this.Entity.RnkDescription, value))
                {
                    this.Entity.RnkDescription = value;
                    this.AddConditionalIsDirty();
                    this.OnRnkDescriptionChanged();
                }
                this.RaisePropertyChanged(() => this.RnkDescription);
            }
        }
        /// <summary>
        /// Gets or sets RnkShortCode for EventVerification.
        /// </summary>
        public string RnkShortCode
        {
            get => this.Entity?.RnkShortCode;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnRnkShortCodeChanging(ref value);
                if (false == object.Equals(this.Entity.RnkShortCode, value))
                {
                    this.Entity.RnkShortCode = value;
                    this.AddConditionalIsDirty();
                    this.OnRnkShortCodeChanged();
                }
                this.RaisePropertyChanged(() => this.RnkShortCode);
            }
        }
        /// <summary>
        /// Gets or sets UsrNameApprovedBy for EventVerification.
        /// </summary>
        public string UsrNameApprovedBy
        {
            get => this.Entity?.UsrNameApprovedBy;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnUsrNameApprovedByChanging(ref value);
                if (false == object.Equals(this.Entity.UsrNameApprovedBy, value))
                {
                    this.Entity.UsrNameApprovedBy = value;
                    this.AddConditionalIsDirty();
                    this.OnUsrNameApprovedByChanged();
                }
                this.RaisePropertyChanged(() => this.UsrNameApprovedBy);
            }
        }
        /// <summary>
        /// Gets or sets RoleNameApprovedBy for EventVerification.
        /// </summary>
        public string RoleNameApprovedBy
        {
            get => this.Entity?.RoleNameApprovedBy;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnRoleNameApprovedByChanging(ref value);
                if (false == object.Equals(this.Entity.RoleNameApprovedBy, value))
                {
                    this.Entity.RoleNameApprovedBy = value;
                    this.AddConditionalIsDirty();
                    this.OnRoleNameApprovedByChanged();
                }
                this.RaisePropertyChanged(() => this.RoleNameApprovedBy);
            }
        }
        /// <summary>
        /// Gets or sets ApprovedOn for EventVerification.
        /// </summary>
        public DateTime? ApprovedOn
        {
            get => this.Entity?.ApprovedOn;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnApprovedOnChanging(ref value);
                // Assigning the same instant that is already stored, such as 10:00 with identical
                // ticks replacing 10:00, skips the write, the dirty mark and the Changed hook, but
                // the notification below still fires.
                if (false == this.Entity.ApprovedOn.Equals(value))
                {
                    this.Entity.ApprovedOn = value;
                    this.AddConditionalIsDirty();
                    this.OnApprovedOnChanged();
                }
                this.RaisePropertyChanged(() => this.ApprovedOn);
            }
        }
        /// <summary>
        /// Gets or sets ApprovalRemarks for EventVerification.
        /// </summary>
        public string ApprovalRemarks
        {
            get => this.Entity?.ApprovalRemarks;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnApprovalRemarksChanging(ref value);
                // Approval remarks compare exactly. A whitespace-only edit, such as adding a
                // trailing space, is a change and marks the wrapper dirty unless the Changing hook
                // normalises it first.
                if (false == object.Equals(this.Entity.ApprovalRemarks, value))
                {
                    this.Entity.ApprovalRemarks = value;
                    this.AddConditionalIsDirty();
                    this.OnApprovalRemarksChanged();
                }
                this.RaisePropertyChanged(() => this.ApprovalRemarks);
            }
        }
        /// <summary>
        /// Gets or sets ReopenCount for EventVerification.
        /// </summary>
        public Int32 ReopenCount
        {
            // With no entity the getter falls back to 0 instead of null. A binding therefore sees
            // zero both when nothing is wrapped and when the entity really holds zero.
            get => this.Entity?.ReopenCount ?? 0;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnReopenCountChanging(ref value);
                // This is plain Int32 equality. Assigning 3 when 3 is stored skips the write and
                // the dirty mark but still notifies.
                if (false == this.Entity.ReopenCount.Equals(value))
                {
                    this.Entity.ReopenCount = value;
                    this.AddConditionalIsDirty();
                    this.OnReopenCountChanged();
                }
                this.RaisePropertyChanged(() => this.ReopenCount);
            }
        }
        /// <summary>
        /// Gets or sets VesselAdditionalInfoReceived for EventVerification.
        /// </summary>
        public Boolean? VesselAdditionalInfoReceived
        {
            get => this.Entity?.VesselAdditionalInfoReceived;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnVesselAdditionalInfoReceivedChanging(ref value);
                // The nullable Boolean has three distinct states. Null equals null, but null
                // against false is unequal, so clearing a stored false to null is written and
                // marks the wrapper dirty.
                if (false == this.Entity.VesselAdditionalInfoReceived.Equals(value))
                {
                    this.Entity.VesselAdditionalInfoReceived = value;
                    this.AddConditionalIsDirty();
                    this.OnVesselAdditionalInfoReceivedChanged();
                }
                this.RaisePropertyChanged(() => this.VesselAdditionalInfoReceived);
            }
        }
        /// <summary>
        /// Gets or sets VesselAdditionalRemarks for EventVerification.
        /// </summary>
        public string VesselAdditionalRemarks
        {
            get => this.Entity?.VesselAdditionalRemarks;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnVesselAdditionalRemarksChanging(ref value);
                if (false == object.Equals(this.Entity.VesselAdditionalRemarks, value))
                {
                    this.Entity.VesselAdditionalRemarks = value;
                    this.AddConditionalIsDirty();
                    this.OnVesselAdditionalRemarksChanged();
                }
                this.RaisePropertyChanged(() => this.VesselAdditionalRemarks);
            }
        }
        /// <summary>
        /// Gets or sets EventVerificationStatus for EventVerification.
        /// </summary>
        public string EventVerificationStatus
        {
            get => this.Entity?.EventVerificationStatus;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnEventVerificationStatusChanging(ref value);
                // The status is stored as free text. This setter does not check it against any set
                // of allowed values, so any string, including null, reaches the entity.
                if (false == object.Equals(this.Entity.EventVerificationStatus, value))
                {
                    this.Entity.EventVerificationStatus = value;
                    this.AddConditionalIsDirty();
                    this.OnEventVerificationStatusChanged();
                }
                this.RaisePropertyChanged(() => this.EventVerificationStatus);
            }
        }
        /// <summary>
        /// Gets or sets ReportUtcDateTime for EventVerification.
        /// </summary>
        public System.DateTime? ReportUtcDateTime
        {
            get => this.Entity?.ReportUtcDateTime;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnReportUtcDateTimeChanging(ref value);
                // This setter does not convert the value to UTC. A value with the same ticks as
                // the stored one but a different Kind is treated as equal, and the stored instance
                // is kept.
                if (false == this.Entity.ReportUtcDateTime.Equals(value))
                {
                    this.Entity.ReportUtcDateTime = value;
                    this.AddConditionalIsDirty();
                    this.OnReportUtcDateTimeChanged();
                }
                this.RaisePropertyChanged(() => this.ReportUtcDateTime);
            }
        }
        /// <summary>
        /// Gets or sets ReopenCrwForeName for EventVerification.
        /// </summary>
        public string ReopenCrwForeName
        {
            get => this.Entity?.ReopenCrwForeName;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnReopenCrwForeNameChanging(ref value);
                // The Reopen-prefixed name and rank properties are stored separately from
                // CrwForeName, CrwLastName and the Rnk-prefixed fields. Setting one group never
                // changes the other.
                if (false == object.Equals(this.Entity.ReopenCrwForeName, value))
                {
                    this.Entity.ReopenCrwForeName = value;
                    this.AddConditionalIsDirty();
                    this.OnReopenCrwForeNameChanged();
                }
                this.RaisePropertyChanged(() => this.ReopenCrwForeName);
            }
        }
        /// <summary>
        /// Gets or sets ReopenCrwLastName for EventVerification.
        /// </summary>
        public string ReopenCrwLastName
        {
            get => this.Entity?.ReopenCrwLastName;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnReopenCrwLastNameChanging(ref value);
                if (false == object.Equals(this.Entity.ReopenCrwLastName, value))
                {
                    this.Entity.ReopenCrwLastName = value;
                    this.AddConditionalIsDirty();
                    this.OnReopenCrwLastNameChanged();
                }
                this.RaisePropertyChanged(() => this.ReopenCrwLastName);
            }
        }
        /// <summary>
        /// Gets or sets ReopenRnkDescription for EventVerification.
        /// </summary>
        public string ReopenRnkDescription
        {
            get => this.Entity?.ReopenRnkDescription;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnReopenRnkDescriptionChanging(ref value);
                if (false == object.Equals(this.Entity.ReopenRnkDescription, value))
                {
                    this.Entity.ReopenRnkDescription = value;
                    this.AddConditionalIsDirty();
                    this.OnReopenRnkDescriptionChanged();
                }
                this.RaisePropertyChanged(() => this.ReopenRnkDescription);
            }
        }
        /// <summary>
        /// Gets or sets ReopenRnkShortCode for EventVerification.
        /// </summary>
        public string ReopenRnkShortCode
        {
            get => this.Entity?.ReopenRnkShortCode;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnReopenRnkShortCodeChanging(ref value);
                if (false == object.Equals(this.Entity.ReopenRnkShortCode, value))
                {
                    this.Entity.ReopenRnkShortCode = value;
                    this.AddConditionalIsDirty();
                    this.OnReopenRnkShortCodeChanged();
                }
                this.RaisePropertyChanged(() => this.ReopenRnkShortCode);
            }
        }
        /// <summary>
        /// Gets or sets VesselAdditionalInfoReceivedDate for EventVerification.
        /// </summary>
        public DateTime? VesselAdditionalInfoReceivedDate
        {
            get => this.Entity?.VesselAdditionalInfoReceivedDate;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnVesselAdditionalInfoReceivedDateChanging(ref value);
                // This date is stored independently of VesselAdditionalInfoReceived. Setting the
                // flag neither fills nor clears this date here, and setting the date does not
                // change the flag.
                if (false == this.Entity.VesselAdditionalInfoReceivedDate.Equals(value))
                {
                    this.Entity.VesselAdditionalInfoReceivedDate = value;
                    this.AddConditionalIsDirty();
                    this.OnVesselAdditionalInfoReceivedDateChanged();
                }
                this.RaisePropertyChanged(() => this.VesselAdditionalInfoReceivedDate);
            }
        }
        /// <summary>
        /// Initialise a new instance of <see cref="EventVerificationDetailResponseViewModel"/>.
        /// </summary>
        /// <param name="context">Item of type <see cref="Services.INavigationContext"/>.</param>
        /// <param name="isStartMarkingDirty">Item of type <see cref="bool"/>.</param>
        public EventVerificationDetailResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base(new EventVerificationDetailResponse(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // By this point the base constructor has received a new, empty entity flagged as new,
            // with validation on property change enabled. Property assignments made from this step
            // therefore take the normal setter path, not the no-entity early return.
            this.OnCreated();
            // Initialisation runs second, so anything set up during the creation step is already
            // in place when it runs.
            this.OnInitialised();
        }
        /// <summary>
        /// Each property pairs a Changing hook with a Changed hook. The Changing hook takes the
        /// proposed value by reference before the comparison; the Changed hook is called only after
        /// a real write. Both are optional partial methods, and when one has no body its calls
        /// disappear, so the setters still store, mark dirty and notify as usual.
        /// </summary>
        partial void OnVerificationRemarksChanging(ref string value);
        partial void OnVerificationRemarksChanged();
        partial void OnVerifiedOnChanging(ref DateTime? value);
        partial void OnVerifiedOnChanged();
        partial void OnCrwForeNameChanging(ref string value);
        partial void OnCrwForeNameChanged();
        partial void OnCrwLastNameChanging(ref string value);
        partial void OnCrwLastNameChanged();
        partial void OnRnkDescriptionChanging(ref string value);
        partial void OnRnkDescriptionChanged();
        partial void OnRnkShortCodeChanging(ref string value);
        partial void OnRnkShortCodeChanged();
        partial void OnUsrNameApprovedByChanging(ref string value);
        partial void OnUsrNameApprovedByChanged();
        partial void OnRoleNameApprovedByChanging(ref string value);
        partial void OnRoleNameApprovedByChanged();
        partial void OnApprovedOnChanging(ref DateTime? value);
        partial void OnApprovedOnChanged();
        partial void OnApprovalRemarksChanging(ref string value);
        partial void OnApprovalRemarksChanged();
        /// <summary>
        /// The ReopenCount Changing hook always sees a real Int32, because the setter reaches it
        /// only after confirming an entity exists. The getter's fallback to 0 never passes through
        /// here.
        /// </summary>
        partial void OnReopenCountChanging(ref Int32 value);
        partial void OnReopenCountChanged();
        partial void OnVesselAdditionalInfoReceivedChanging(ref Boolean? value);
        partial void OnVesselAdditionalInfoReceivedChanged();
        partial void OnVesselAdditionalRemarksChanging(ref string value);
        partial void OnVesselAdditionalRemarksChanged();
        partial void OnEventVerificationStatusChanging(ref string value);
        partial void OnEventVerificationStatusChanged();
        partial void OnReportUtcDateTimeChanging(ref System.DateTime? value);
        partial void OnReportUtcDateTimeChanged();
        partial void OnReopenCrwForeNameChanging(ref string value);
        partial void OnReopenCrwForeNameChanged();
        partial void OnReopenCrwLastNameChanging(ref string value);
        partial void OnReopenCrwLastNameChanged();
        partial void OnReopenRnkDescriptionChanging(ref string value);
        partial void OnReopenRnkDescriptionChanged();
        partial void OnReopenRnkShortCodeChanging(ref string value);
        partial void OnReopenRnkShortCodeChanged();
        partial void OnVesselAdditionalInfoReceivedDateChanging(ref DateTime? value);
        partial void OnVesselAdditionalInfoReceivedDateChanged();
    }
}
