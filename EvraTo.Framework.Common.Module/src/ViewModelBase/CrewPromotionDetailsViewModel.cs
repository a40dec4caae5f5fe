/*
 * Wraps a CrewPromotionDetails contract so a view can bind to it: each property reads from and
 * writes to the underlying entity, and nothing is cached in the view model. A setter marks the
 * model dirty only when the value really changes. Changing PromotionStatusId has side effects: it
 * recomputes the IsPromotionRejected flag and clears the reject reason and notes.
 * AddPropertyValidations defines the field rules. They depend on the status key for Rejected, on
 * the IsApproval flag, and on how the two review dates relate. IsApproval and IsPromotionRejected
 * live in private fields rather than on the entity, so setting them neither marks the model dirty
 * nor changes the contract.
 */
using System;
using System.Collections.Generic;

using EvraTo.DataServices;
using EvraTo.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewPromotionDetailsViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.CrewPromotionDetails>
    {
        #region Properties

        /// <summary>
        /// Every wrapper property here follows one pattern. With no Entity, the getter returns null
        /// (or the type default) and the setter silently does nothing. Otherwise the value is
        /// written through and dirty-marked only when it actually differs, but the change
        /// notification is raised on every set, even an unchanged one.
        /// </summary>
        public string PromotionId
        {
            // The getter reads the entity on every call. If code changes the entity directly, the
            // new value shows here, but no change notification is raised for it.
            get
            {
                return this.Entity == null ? null : this.Entity.PromotionId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals handles a null on either side, so setting null over null
                    // leaves the model clean.
                    if (!object.Equals(this.Entity.PromotionId, value))
                    {
                        // The entity is written before the dirty mark and the notification.
                        // Anything that reacts to either one therefore already reads the new value
                        // through the getter.
                        this.Entity.PromotionId = value;
                        // This runs only inside the changed branch. Assigning the same value again
                        // leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PromotionId);
                }
            }
        }
        /// <summary>
        /// This field is stored separately from CrewRankId. The code does not link the promotion
        /// rank to the crew's current rank in any way.
        /// </summary>
        public string PromotionRankId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PromotionRankId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // With two strings, object.Equals uses ordinal, case-sensitive string
                    // equality. Changing "a1" to "A1" counts as a change, and so does replacing
                    // null with an empty string.
                    if (!object.Equals(this.Entity.PromotionRankId, value))
                    {
                        this.Entity.PromotionRankId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PromotionRankId);
                }
            }
        }
        /// <summary>
        /// This is not derived from PromotionRankId. Changing the rank id leaves the description as
        /// it was until it is set on its own.
        /// </summary>
        public string PromotionRankDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PromotionRankDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PromotionRankDescription, value))
                    {
                        this.Entity.PromotionRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PromotionRankDescription);
                }
            }
        }
        /// <summary>
        /// Validated against today and against ReviewEndDate; the comparison uses calendar dates
        /// only.
        /// </summary>
        public DateTime? ReviewStartDate
        {
            get
            {
                // The getter returns the stored value, including its time of day. Only the
                // validation rules reduce it to a calendar date.
                return this.Entity == null ? null : this.Entity.ReviewStartDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks. Picking the same day with a different time
                    // still counts as a change and marks the model dirty, even though the date
                    // rules treat both values as the same day.
                    if (!object.Equals(this.Entity.ReviewStartDate, value))
                    {
                        this.Entity.ReviewStartDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReviewStartDate);
                }
            }
        }
        /// <summary>
        /// Validated only when both review dates are present; an empty end date never fails.
        /// </summary>
        public DateTime? ReviewEndDate
        {
            get
            {
                // A null here means no end date. The end-date rule then passes, and the start-date
                // rule only checks the start against today.
                return this.Entity == null ? null : this.Entity.ReviewEndDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReviewEndDate, value))
                    {
                        this.Entity.ReviewEndDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReviewEndDate);
                }
            }
        }
        /// <summary>
        /// Zero means no status chosen. It is also what the getter returns when there is no Entity,
        /// and the required-field rule fails on it.
        /// </summary>
        public int PromotionStatusId
        {
            get
            {
                return this.Entity == null ? default(int) : this.Entity.PromotionStatusId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The side effects run only on a real change. Re-selecting the same status
                    // keeps the entered reject reason and notes.
                    if (!object.Equals(this.Entity.PromotionStatusId, value))
                    {
                        // The status must be stored before OnPromotionStatusIdChanged runs,
                        // because that method reads PromotionStatusId to set the rejected flag. In
                        // the other order, the flag would be computed from the old status.
                        this.Entity.PromotionStatusId = value;
                        AddConditionalIsDirty();
                        // This runs before the status notification below. Listeners to
                        // PromotionStatusId therefore already see the rejected flag updated and
                        // the reject reason cleared.
                        OnPromotionStatusIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.PromotionStatusId);
                }
            }
        }
        /// <summary>
        /// The description and colour code are plain stored fields. Changing PromotionStatusId does
        /// not update them, so they keep their old text and colour until they are set separately.
        /// </summary>
        public string PromotionStatusDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PromotionStatusDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PromotionStatusDescription, value))
                    {
                        this.Entity.PromotionStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PromotionStatusDescription);
                }
            }
        }
        /// <summary>
        /// This is stored and returned as a raw string. The view model does not parse or check it.
        /// </summary>
        public string PromotionStatusColorCode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PromotionStatusColorCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PromotionStatusColorCode, value))
                    {
                        this.Entity.PromotionStatusColorCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PromotionStatusColorCode);
                }
            }
        }
        /// <summary>
        /// The approver rule rejects a blank value only while IsApproval is true. Setting this
        /// property does not change IsApproval.
        /// </summary>
        public string ApproverId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ApproverId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApproverId, value))
                    {
                        this.Entity.ApproverId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ApproverId);
                }
            }
        }
        /// <summary>
        /// The name is kept apart from ApproverId. Setting either one leaves the other as it was,
        /// so callers must set both together.
        /// </summary>
        public string ApproverName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ApproverName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApproverName, value))
                    {
                        this.Entity.ApproverName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ApproverName);
                }
            }
        }
        /// <summary>
        /// None of the validation rules reads ApprovalDate, so any value, or none, is accepted.
        /// </summary>
        public DateTime? ApprovalDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ApprovalDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ApprovalDate, value))
                    {
                        this.Entity.ApprovalDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ApprovalDate);
                }
            }
        }
        public bool? STCWAvailable
        {
            get
            {
                // There are three states: true, false and null. Null also comes back when there is
                // no entity, so a reader cannot tell an unrecorded value from a missing entity.
                return this.Entity == null ? null : this.Entity.STCWAvailable;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The values are compared as boxed nullable booleans, so null and false count
                    // as different. Setting false where nothing was stored marks the model dirty.
                    if (!object.Equals(this.Entity.STCWAvailable, value))
                    {
                        this.Entity.STCWAvailable = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.STCWAvailable);
                }
            }
        }
        /// <summary>
        /// There is no range check here or in the rules. Zero and negative numbers are stored
        /// exactly as given.
        /// </summary>
        public int? SeaTimeExperience
        {
            get
            {
                return this.Entity == null ? null : this.Entity.SeaTimeExperience;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed nullable ints compare by value, but null and 0 count as different.
                    // Setting 0 where nothing was stored counts as a change.
                    if (!object.Equals(this.Entity.SeaTimeExperience, value))
                    {
                        this.Entity.SeaTimeExperience = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SeaTimeExperience);
                }
            }
        }
        /// <summary>
        /// The vessel type, its shortcode and its description are three independent fields. None is
        /// derived from another, so each must be set on its own.
        /// </summary>
        public string VesselType
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselType, value))
                    {
                        this.Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselType);
                }
            }
        }
        public string VesselTypeShortcode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselTypeShortcode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselTypeShortcode, value))
                    {
                        this.Entity.VesselTypeShortcode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselTypeShortcode);
                }
            }
        }
        public string VesselTypeDesc
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselTypeDesc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselTypeDesc, value))
                    {
                        this.Entity.VesselTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselTypeDesc);
                }
            }
        }
        /// <summary>
        /// This behaves like SeaTimeExperience. Null means nothing is recorded and is distinct from
        /// 0, and no rule limits the range.
        /// </summary>
        public int? VesselTypeExperience
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselTypeExperience;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselTypeExperience, value))
                    {
                        this.Entity.VesselTypeExperience = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselTypeExperience);
                }
            }
        }
        /// <summary>
        /// As with the vessel type fields, the engine type, shortcode and description are set
        /// independently and never kept in step by this class.
        /// </summary>
        public string EngineType
        {
            get
            {
                return this.Entity == null ? null : this.Entity.EngineType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EngineType, value))
                    {
                        this.Entity.EngineType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EngineType);
                }
            }
        }
        public string EngineTypeShortcode
        {
            get
            {
                return this.Entity == null ? null : this.Entity.EngineTypeShortcode;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EngineTypeShortcode, value))
                    {
                        this.Entity.EngineTypeShortcode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EngineTypeShortcode);
                }
            }
        }
        public string EngineTypeDesc
        {
            get
            {
                return this.Entity == null ? null : this.Entity.EngineTypeDesc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EngineTypeDesc, value))
                    {
                        this.Entity.EngineTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EngineTypeDesc);
                }
            }
        }
        /// <summary>
        /// This is a nullable count with no validation. Null and 0 are stored and compared as
        /// distinct values.
        /// </summary>
        public int? EngineTypeExperience
        {
            get
            {
                return this.Entity == null ? null : this.Entity.EngineTypeExperience;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EngineTypeExperience, value))
                    {
                        this.Entity.EngineTypeExperience = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EngineTypeExperience);
                }
            }
        }
        /// <summary>
        /// The value is stored as given. No validation rule requires it or checks its format.
        /// </summary>
        public string CRIId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CRIId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CRIId, value))
                    {
                        this.Entity.CRIId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CRIId);
                }
            }
        }
        /// <summary>
        /// This is a free-text field with no rule attached. Whitespace and empty strings are stored
        /// unchanged.
        /// </summary>
        public string CRIInterviewer
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CRIInterviewer;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CRIInterviewer, value))
                    {
                        this.Entity.CRIInterviewer = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CRIInterviewer);
                }
            }
        }
        /// <summary>
        /// This is the only crew field with a validation rule. The crew's names and rank below are
        /// accepted in any state.
        /// </summary>
        public string CrewId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CrewId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }
        /// <summary>
        /// Like CrewId, this is required by a rule that treats whitespace as missing. Unlike the
        /// approver, the rule applies whatever IsApproval holds.
        /// </summary>
        public string InitiatedById
        {
            get
            {
                return this.Entity == null ? null : this.Entity.InitiatedById;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InitiatedById, value))
                    {
                        this.Entity.InitiatedById = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InitiatedById);
                }
            }
        }
        /// <summary>
        /// This is stored apart from InitiatedById. Neither setter updates the other field.
        /// </summary>
        public string InitiatedByName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.InitiatedByName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InitiatedByName, value))
                    {
                        this.Entity.InitiatedByName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InitiatedByName);
                }
            }
        }
        public DateTime? InitiatedDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.InitiatedDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InitiatedDate, value))
                    {
                        this.Entity.InitiatedDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InitiatedDate);
                }
            }
        }
        /// <summary>
        /// In this view model no rule covers this date. The exclude/include request view model
        /// below does make the same date mandatory.
        /// </summary>
        public DateTime? NextAssessmentDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.NextAssessmentDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NextAssessmentDate, value))
                    {
                        this.Entity.NextAssessmentDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NextAssessmentDate);
                }
            }
        }
        /// <summary>
        /// The remarks are stored as free text. Neither this class nor the request view model
        /// requires them.
        /// </summary>
        public string ExcludedCrewRemarks
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ExcludedCrewRemarks;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExcludedCrewRemarks, value))
                    {
                        this.Entity.ExcludedCrewRemarks = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExcludedCrewRemarks);
                }
            }
        }
        /// <summary>
        /// This is nullable, unlike CanIncludeCrew on the request view model. Null covers both an
        /// unset value and a missing entity.
        /// </summary>
        public bool? IsCrewIncluded
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IsCrewIncluded;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCrewIncluded, value))
                    {
                        this.Entity.IsCrewIncluded = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsCrewIncluded);
                }
            }
        }
        /// <summary>
        /// The first and last names are kept separately. No combined display name is built or
        /// stored here.
        /// </summary>
        public string CrewFirstName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CrewFirstName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewFirstName, value))
                    {
                        this.Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }
        public string CrewLastName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CrewLastName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewLastName, value))
                    {
                        this.Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }
        /// <summary>
        /// This is independent of PromotionRankId. No rule compares the crew's current rank with
        /// the promotion rank.
        /// </summary>
        public string CrewRankId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CrewRankId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewRankId, value))
                    {
                        this.Entity.CrewRankId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewRankId);
                }
            }
        }
        public string CrewRankDesc
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CrewRankDesc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewRankDesc, value))
                    {
                        this.Entity.CrewRankDesc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewRankDesc);
                }
            }
        }
        /// <summary>
        /// This date is kept apart from CrewInterviewDetail. Assigning a new detail object does not
        /// update it, and the reverse is also true.
        /// </summary>
        public DateTime? IntervieweDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.IntervieweDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IntervieweDate, value))
                    {
                        this.Entity.IntervieweDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IntervieweDate);
                }
            }
        }
        /// <summary>
        /// The outcome is a free string. It is not checked against any set of allowed values.
        /// </summary>
        public string CrewInterviewOutcome
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CrewInterviewOutcome;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewInterviewOutcome, value))
                    {
                        this.Entity.CrewInterviewOutcome = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewInterviewOutcome);
                }
            }
        }
        public EvraTo.Contracts.Custom.Crew.CrewInterviewDetail CrewInterviewDetail
        {
            get
            {
                return this.Entity == null ? null : this.Entity.CrewInterviewDetail;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewInterviewDetail, value))
                    {
                        // Only the reference is stored. If code later edits fields inside the same
                        // detail object, those edits reach the entity without passing through this
                        // setter, so they are not dirty-marked or notified. Whether a different
                        // instance with equal contents counts as a change depends on the contract
                        // type's Equals.
                        this.Entity.CrewInterviewDetail = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewInterviewDetail);
                }
            }
        }
        /// <summary>
        /// Required only while the status is the Rejected key. Both null and zero count as missing.
        /// </summary>
        public int? PromotionRejectReasonId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PromotionRejectReasonId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // When OnPromotionStatusIdChanged sets this to null and it is already null,
                    // nothing is marked dirty, but the notification is still raised.
                    if (!object.Equals(this.Entity.PromotionRejectReasonId, value))
                    {
                        this.Entity.PromotionRejectReasonId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PromotionRejectReasonId);
                }
            }
        }
        /// <summary>
        /// Cleared together with the reject reason whenever the status changes.
        /// </summary>
        public string PromotionRejectReasonNotes
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PromotionRejectReasonNotes;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PromotionRejectReasonNotes, value))
                    {
                        // A null or empty note is always valid. No rule covers the notes, even
                        // while the status is Rejected.
                        this.Entity.PromotionRejectReasonNotes = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PromotionRejectReasonNotes);
                }
            }
        }

        #endregion

        #region fields
        /// <summary>
        /// Decides whether an approver is required; see the ApproverId validation rule.
        /// </summary>
        private bool _isApproval;
        /// <summary>
        /// The flag starts false. It is recomputed only when PromotionStatusId changes through its
        /// setter, so a status already on the entity is not reflected here until the status is set
        /// to a different value.
        /// </summary>
        private bool _isPromotionRejected;
        #endregion

        #region Constructor

        /// <summary>
        /// The base always receives a fresh contract object, so Entity is non-null from
        /// construction and setters take effect immediately.
        /// </summary>
        public CrewPromotionDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.Crew.CrewPromotionDetails(), context, true, isStartMarkingDirty, true)
        {
            // This runs after the base constructor has received the new contract, so it already
            // sees a non-null Entity.
            OnInitialised();
            
        }

        #endregion

        #region EventHandler

        #endregion

        #region protected methods

        #endregion

        #region private methods
        /// <summary>
        /// PromotionStatusId is an int and the status key comes back as a string, so the int is
        /// turned into text before comparing. For example, a status id of 3 matches only a key of
        /// exactly "3"; leading zeros or padding in the key would never match.
        /// </summary>
        private void SetPromotionRejectedProperty()
        {
            // The flag is assigned through its setter, so a notification is raised every time this
            // runs, even when the rejected state has not changed.
            IsPromotionRejected = PromotionStatusId.ToString() == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPromotionHeaderStatus.Rejected);
        }
        /// <summary>
        /// Each rule returns a message when the field is invalid. Some rules return null and others
        /// string.Empty for the valid case.
        /// </summary>
        private void AddPropertyValidations()
        {
            // Whitespace-only identifiers are treated the same as missing ones.
            AddPropertyValidation(() => this.CrewId,()=> string.IsNullOrWhiteSpace(CrewId) ?"Crew is mandatory." : null);
            // Zero is the only value rejected; any non-zero status id passes, whether or not it is
            // a known status.
            AddPropertyValidation(() => this.PromotionStatusId, () => PromotionStatusId  == 0 ?"Promotion Status cannot be blank." : null);
            // The approver is required only in approval mode. Outside it, a blank approver is
            // accepted.
            AddPropertyValidation(() => this.ApproverId, () => IsApproval && string.IsNullOrWhiteSpace(ApproverId) ?"Approver cannot be blank." : null);
            // A missing or whitespace-only initiator id fails this rule in every mode.
            AddPropertyValidation(() => this.InitiatedById, () => string.IsNullOrWhiteSpace(InitiatedById) ? "Initiator is mandatory." : null);
            // Only presence is checked; any initiated date, past or future, passes.
            AddPropertyValidation(() => this.InitiatedDate, () => !InitiatedDate.HasValue ? "Initiate Date cannot be blank." : null);
            // Checks run in order, so a future start date reports the today message even when it
            // is also after the end date.
            AddPropertyValidation(() => this.ReviewStartDate, () =>
            {
                // Only the Date parts are compared, so any time today passes and anything from
                // tomorrow on fails. A missing start date passes this check.
                if (ReviewStartDate.HasValue && ReviewStartDate.Value.Date > DateTime.Now.Date)
                {
                    // The check uses the local clock, so the result can change at midnight with no
                    // edit. A start date set to tomorrow fails today and passes once that day
                    // arrives.
                    return "Start date should be less than or equal to today's date.";
                }

                // Equal days are allowed. For example, a start at 14:00 and an end at 09:00 on the
                // same day pass, because the times are ignored.
                if ((ReviewStartDate.HasValue && ReviewEndDate.HasValue) && ReviewStartDate.Value.Date > ReviewEndDate.Value.Date)
                {
                    // This is reached only when the start is not in the future. For example, a
                    // start of 10 March and an end of 9 March, both no later than today, report
                    // this message.
                    return "Start date should be less than or equal to end date.";
                }

                // A valid start date returns string.Empty rather than null.
                return string.Empty;
            });
            // This mirrors the start-date rule, so the same conflict shows a message on both
            // fields.
            AddPropertyValidation(() => this.ReviewEndDate, () =>
            {
                // Both dates must be present. With either one missing, the end date is valid.
                if ((ReviewStartDate.HasValue && ReviewEndDate.HasValue) && ReviewEndDate.Value.Date < ReviewStartDate.Value.Date)
                {
                    // For example, an end of 9 March against a start of 10 March gives this
                    // message. An end of 10 March at any time of day passes.
                    return "End date should be greater than or equal to start date.";
                }

                // When the end date is valid, the rule returns string.Empty.
                return string.Empty;

            });
            // This rule is the only one that depends on another property's value. Its result for
            // the reject reason can flip when PromotionStatusId changes, even though the reason
            // itself is unchanged.
            AddPropertyValidation(() => this.PromotionRejectReasonId, () =>
            {
                // The same string comparison as SetPromotionRejectedProperty decides whether the
                // status counts as Rejected.
                if (PromotionStatusId.ToString() == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CrewPromotionHeaderStatus.Rejected) && 
                (!PromotionRejectReasonId.HasValue || PromotionRejectReasonId.GetValueOrDefault(0) == 0))
                {
                    // For example, with the status on the Rejected key, a reason id of 0 or null
                    // reaches this line, while a reason id of 5 passes. With any other status,
                    // every reason value passes.
                    return "Promotion Rejection Reason is mandatory.";
                }
                // Returning string.Empty means the reject reason is valid.
                return string.Empty;
            });
        }

        /// <summary>
        /// Setting the two properties through their own setters marks the model dirty and notifies
        /// the view for each one that actually held a value.
        /// </summary>
        private void OnPromotionStatusIdChanged()
        {
            // The flag is computed before the reason is cleared. A listener to IsPromotionRejected
            // still sees the old reject reason and notes at the moment its notification arrives.
            SetPromotionRejectedProperty();
            // Any status change wipes the reject reason, including moving from Rejected to
            // Rejected-adjacent statuses and back. A reason entered earlier is not restored if
            // Rejected is chosen again.
            PromotionRejectReasonId = null;
            // Each clear goes through the notes setter. A note that already held a value is marked
            // dirty, and a null one only raises the notification.
            PromotionRejectReasonNotes = null;
        }
        #endregion

        /// <summary>
        /// This is a mode flag held only in the view model, never written to the entity. Changing
        /// it does not mark the model dirty and is not saved with the contract.
        /// </summary>
        public bool IsApproval
        {
            get { return _isApproval; }
            // The setter has no equality check, so the notification is raised on every assignment,
            // even when the value is the same.
            set
            {
                // No rule is re-run here. The approver rule reads the new value only the next time
                // validation evaluates it.
                _isApproval = value;
                RaisePropertyChanged(() => IsApproval);
            }
        }

        /// <summary>
        /// The flag is derived from the status, but its setter is public. A direct assignment holds
        /// until the next real status change recomputes it.
        /// </summary>
        public bool IsPromotionRejected
        {
            get { return _isPromotionRejected; }
            // As with IsApproval, every assignment raises a notification, and the entity is never
            // touched.
            set
            {
                // This only updates the field. The reject reason rule does not read this flag; it
                // compares the status key itself.
                _isPromotionRejected = value;
                RaisePropertyChanged(() => IsPromotionRejected);
            }
        }
    }
}
