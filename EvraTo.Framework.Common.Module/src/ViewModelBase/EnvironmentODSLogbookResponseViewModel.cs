/*
 * Wraps one logbook response entity as a bindable row, and most properties pass straight through
 * to that entity. The entity-backed setters write the value and call AddConditionalIsDirty only on
 * a real change, yet raise PropertyChanged on any assignment while an entity exists. The computed
 * text members join several of those fields on every read, but no setter notifies them, so their
 * bindings refresh only when something re-reads them. The constructor passes the entity and
 * navigation context to the base and then calls OnInitialised once. That call fixes the displayed
 * status code, description and colour from StatusId and IsDeleted, and stores them in wrapper-only
 * fields that later edits do not recompute.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentODSLogbookResponseViewModel : BaseEntityWrapper<EnvironmentODSLogbookResponse>
    {

        /// <summary>
        /// Assigned by the owner to be told when this row's selection changes. It is a plain
        /// delegate field, so any code can reassign it.
        /// </summary>
        public System.Action<EnvironmentODSLogbookResponseViewModel> IsSelectionChanged;
        /// <summary>
        /// Assigned by the owner to react to approve check box changes for this row.
        /// </summary>
        public System.Action<EnvironmentODSLogbookResponseViewModel> IsApproveChanged;

        /// <summary>
        /// OPA-106
        /// to trigger event when changing reopen IsReopened
        /// </summary>
        public System.Action<EnvironmentODSLogbookResponseViewModel> IsReopenChanged;

        #region local properties

        /// <summary>
        /// Backing value for the colour that OnInitialised computes. It is not stored on the
        /// entity.
        /// </summary>
        private KPI _dischargeStatusColor;
        /// <summary>
        /// Backing value for the short code shown for the entry. OnInitialised replaces it with "D"
        /// for a deleted entry.
        /// </summary>
        private string _dischargeStatus;
        /// <summary>
        /// Backing value for the status description shown next to the short code.
        /// </summary>
        private string _dischargeStatusDescription;

        /// <summary>
        /// Row selection state kept only in the view model, not on the entity.
        /// </summary>
        private bool _isEventSelected;
        /// <summary>
        /// Approve check box state kept only in the view model. It is only meaningful while
        /// IsApproveCheckBoxEnable is true.
        /// </summary>
        private bool _isApproveSelected;

        /// <summary>
        /// OPA-106
        /// Property for control approve and reopen check box inside datagrid
        /// </summary>
        private bool _isReopenSelected;

        #endregion local properties

        #region Custom properties

        /// <summary>
        /// Combines Start latitude and Start longitude and display
        /// </summary>
        public string SeaStartPosition => StartLatitude + " " + StartLongitude;
        /// <summary>
        /// Like SeaStartPosition, the result is never empty because of the space between the parts.
        /// </summary>
        public string SeaEndPosition => EndLatitude + " " + EndLongitude;
        /// <summary>
        /// Normalises a null or whitespace port name to an empty string.
        /// </summary>
        public string PortPosition => !string.IsNullOrWhiteSpace(PortName) ? PortName : "";

        /// <summary>
        /// Joins the non-blank parts as "name, rank, date", each followed by ", " except the date.
        /// If the date is missing, the text keeps a trailing ", ", for example "Smith, Master, ".
        /// If everything is missing, the result is an empty string.
        /// </summary>
        public string ApproverFullName => (!string.IsNullOrWhiteSpace(Approver) ? Approver + ", " : string.Empty) +
                                          (!string.IsNullOrWhiteSpace(ApproverRank) ? ApproverRank + ", " : string.Empty) +
                                          (ApprovedDate.HasValue ? ApprovedDate.Value.ToLongDateString() : string.Empty);

        /// <summary>
        /// Same joining rule as ApproverFullName. Reporter, rank and long date are each skipped
        /// when blank or null.
        /// </summary>
        public string ReporterFullName => (!string.IsNullOrWhiteSpace(Reporter) ? Reporter + ", " : string.Empty) +
                                          (!string.IsNullOrWhiteSpace(ReporterRank) ? ReporterRank + ", " : string.Empty) +
                                          (ReportedDate.HasValue ? ReportedDate.Value.ToLongDateString() : string.Empty);

        /// <summary>
        /// Same joining rule as ApproverFullName, built from the verifier name, rank and
        /// verification date.
        /// </summary>
        public string VerifierFullName => (!string.IsNullOrWhiteSpace(Verifier) ? Verifier + ", " : string.Empty) +
                                          (!string.IsNullOrWhiteSpace(VerifierRank) ? VerifierRank + ", " : string.Empty) +
                                          (VerifiedDate.HasValue ? VerifiedDate.Value.ToLongDateString() : string.Empty);

        /// <summary>
        /// The approve check box is enabled in two cases. One is a pending-for-approval entry that
        /// has a start date and is not deleted. The other is any Approved entry, so an approval can
        /// still be toggled off. Because of the grouping, the Approved case ignores IsDeleted and
        /// StartDate. For example, a deleted Approved entry still has the check box enabled.
        /// </summary>
        public bool IsApproveCheckBoxEnable => (StartDate.HasValue && !IsDeleted && !string.IsNullOrWhiteSpace(StatusId) &&
                                              StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.PendingForApproval)) || StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved);

        /// <summary>
        /// Joins reason, deleter name, rank and long date, skipping blank parts. A trailing ", "
        /// remains when the date is missing.
        /// </summary>
        public string DeletedRemark => (!string.IsNullOrWhiteSpace(DeleteReason) ? DeleteReason + ", " : string.Empty) +
                                       (!string.IsNullOrWhiteSpace(DeletedByName) ? DeletedByName + ", " : string.Empty) +
                                       (!string.IsNullOrWhiteSpace(DeletedByRank) ? DeletedByRank + ", " : string.Empty) +
                                       (DeleteDate.HasValue ? DeleteDate.Value.ToLongDateString() : string.Empty);                                       

        /// <summary>
        /// Prefers the activity description and falls back to the type description. It never
        /// returns null, so bindings get an empty string when both are blank.
        /// </summary>
        public string Activity => !string.IsNullOrWhiteSpace(ActivityDescription) ? ActivityDescription : !string.IsNullOrWhiteSpace(TypeDescription) ? TypeDescription : string.Empty;

        /// <summary>
        /// OPA-106
        /// </summary>
        public bool IsPendingOrReopened => !string.IsNullOrWhiteSpace(StatusId) && 
            (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Pending) || StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Reopened));

        #endregion Custom  properties

        #region Entity properties

        /// <summary>
        /// All entity-backed properties below follow one pattern. With no entity, the getter
        /// returns null, false or 0, and the setter does nothing. An unchanged value does not mark
        /// the row dirty, but still raises PropertyChanged.
        /// </summary>
        public string RecordId
        {
            // A null Entity makes the getter yield null instead of throwing, so bindings and the
            // computed members read null for this field.
            get => Entity?.RecordId;
            set
            {
                // The null guard comes before the comparison. With no entity, an assigned value is
                // dropped, nothing is marked dirty and no notification fires, so a binding that
                // writes here reads back null.
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal and otherwise calls the
                    // first value's Equals. For strings that test is ordinal and case-sensitive.
                    // Changing "abc" to "ABC" therefore counts as a change, and so does going from
                    // null to an empty string.
                    if (!Equals(Entity.RecordId, value))
                    {
                        Entity.RecordId = value;
                        // Only a real change reaches AddConditionalIsDirty, so assigning the
                        // current value again leaves the dirty state as it was.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bound controls refresh on every
                    // assignment.
                    this.RaisePropertyChanged(() => this.RecordId);
                }
            }
        }
        /// <summary>
        /// StartDate is one of the inputs of IsApproveCheckBoxEnable, yet this setter notifies only
        /// StartDate. A bound approve check box therefore does not re-read its enabled state when
        /// the date is set or cleared.
        /// </summary>
        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    // Boxed DateTime values compare by ticks alone and ignore DateTimeKind. A new
                    // value with the same ticks but a different Kind counts as equal, so the
                    // entity keeps its old Kind and nothing is marked dirty.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StartDate);
                }
            }
        }
        /// <summary>
        /// Unlike StartDate, EndDate plays no part in IsApproveCheckBoxEnable or in any of the
        /// joined text members of this class.
        /// </summary>
        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EndDate);
                }
            }
        }
		
		public bool AtPort
        {
            // Reads as false when there is no entity, so the view never sees a null for a plain
            // bool binding.
            get => Entity?.AtPort ?? false;
            // AtPort and AtSea are set independently. Setting one does not clear the other, so a
            // row can hold both as true or both as false.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AtPort, value))
                    {
                        Entity.AtPort = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AtPort);
                }
            }
        }
        public bool AtSea
        {
            // Like AtPort, a missing entity reads as false here, so a row without an entity looks
            // neither at sea nor at port.
            get => Entity?.AtSea ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AtSea, value))
                    {
                        Entity.AtSea = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AtSea);
                }
            }
        }

        /// <summary>
        /// SeaStartPosition reads StartLatitude, but only StartLatitude is notified here, so a
        /// bound SeaStartPosition keeps its old text until something re-reads it.
        /// </summary>
        public string StartLatitude
        {
            get => Entity?.StartLatitude;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLatitude, value))
                    {
                        Entity.StartLatitude = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StartLatitude);
                }
            }
        }
        /// <summary>
        /// For example, with StartLatitude "10" and StartLongitude changed from null to "20",
        /// SeaStartPosition turns from "10 " into "10 20". No notification for SeaStartPosition is
        /// raised here.
        /// </summary>
        public string StartLongitude
        {
            get => Entity?.StartLongitude;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLongitude, value))
                    {
                        Entity.StartLongitude = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StartLongitude);
                }
            }
        }
        /// <summary>
        /// EndLatitude is the first half of SeaEndPosition, and this setter notifies only
        /// EndLatitude. With both end parts null, SeaEndPosition reads as a single space.
        /// </summary>
        public string EndLatitude
        {
            get => Entity?.EndLatitude;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLatitude, value))
                    {
                        Entity.EndLatitude = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EndLatitude);
                }
            }
        }
        /// <summary>
        /// EndLongitude is the second half of SeaEndPosition and is joined after one space with no
        /// formatting, so whatever text is stored here appears unchanged in that position string.
        /// </summary>
        public string EndLongitude
        {
            get => Entity?.EndLongitude;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLongitude, value))
                    {
                        Entity.EndLongitude = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EndLongitude);
                }
            }
        }

        /// <summary>
        /// PortId and PortName are stored separately. Setting the id does not look up or change the
        /// name, so PortPosition keeps showing whatever PortName holds.
        /// </summary>
        public string PortId
        {
            get => Entity?.PortId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortId);
                }
            }
        }
        /// <summary>
        /// PortName feeds PortPosition. A whitespace-only name such as "  " is stored here as
        /// given, but PortPosition shows it as an empty string.
        /// </summary>
        public string PortName
        {
            get => Entity?.PortName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortName);
                }
            }
        }
		
		public string Berth
        {
            get => Entity?.Berth;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Berth, value))
                    {
                        Entity.Berth = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Berth);
                }
            }
        }

        /// <summary>
        /// StatusId drives IsApproveCheckBoxEnable, IsPendingOrReopened and the status colour.
        /// Setting it does not raise change notifications for those derived values, and it does not
        /// re-run OnInitialised.
        /// </summary>
        public string StatusId
        {
            get => Entity?.StatusId;
            set
            {
                if (Entity != null)
                {
                    // Status keys are compared with ordinal string equality, both here and in the
                    // status checks. A value that differs from a key only in case is stored and
                    // marked dirty, but then matches no status in IsApproveCheckBoxEnable,
                    // IsPendingOrReopened or OnInitialised.
                    if (!Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }
        /// <summary>
        /// This is the raw entity short code. The displayed code is DischargeStatus, which may be
        /// "D" for a deleted entry.
        /// </summary>
        public string StatusShortCode
        {
            // OnInitialised copies this value once into DischargeStatus when the wrapper is built.
            // Setting it afterwards changes only the raw value, not the displayed code.
            get => Entity?.StatusShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusShortCode);
                }
            }
        }
        public string StatusDescription
        {
            // OnInitialised copies this value once into DischargeStatusDescription, unless the
            // entry is deleted. A later assignment updates only this raw value.
            get => Entity?.StatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }

        /// <summary>
        /// Remark is stored as given and is not part of DeletedRemark or any other joined text in
        /// this class.
        /// </summary>
        public string Remark
        {
            get => Entity?.Remark;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Remark);
                }
            }
        }

        /// <summary>
        /// The id is kept apart from the display fields. Changing it does not update Reporter or
        /// ReporterRank, so ReporterFullName still follows Reporter, not this id.
        /// </summary>
        public string ReportedById
        {
            get => Entity?.ReportedById;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedById, value))
                    {
                        Entity.ReportedById = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReportedById);
                }
            }
        }
        /// <summary>
        /// Reporter is the first part of ReporterFullName. A whitespace-only name is skipped there,
        /// so " " produces the same text as null.
        /// </summary>
        public string Reporter
        {
            get => Entity?.Reporter;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Reporter, value))
                    {
                        Entity.Reporter = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Reporter);
                }
            }
        }
        public string ReporterRank
        {
            get => Entity?.ReporterRank;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReporterRank, value))
                    {
                        Entity.ReporterRank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReporterRank);
                }
            }
        }
        /// <summary>
        /// ReporterFullName formats this value with ToLongDateString. That uses the current culture
        /// and drops the time of day, so two reports on the same day at different times show
        /// identical text.
        /// </summary>
        public DateTime? ReportedDate
        {
            get => Entity?.ReportedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportedDate, value))
                    {
                        Entity.ReportedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReportedDate);
                }
            }
        }

        /// <summary>
        /// Changing ApproverId does not refresh Approver or ApproverRank. ApproverFullName is built
        /// only from the name, rank and date.
        /// </summary>
        public string ApproverId
        {
            get => Entity?.ApproverId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverId, value))
                    {
                        Entity.ApproverId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ApproverId);
                }
            }
        }
        /// <summary>
        /// Approver is the first part of ApproverFullName. Setting it does not raise change
        /// notification for ApproverFullName, so the joined text updates only when it is read
        /// again.
        /// </summary>
        public string Approver
        {
            get => Entity?.Approver;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Approver, value))
                    {
                        Entity.Approver = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Approver);
                }
            }
        }
        public string ApproverRank
        {
            get => Entity?.ApproverRank;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApproverRank, value))
                    {
                        Entity.ApproverRank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ApproverRank);
                }
            }
        }
        /// <summary>
        /// ApprovedDate is independent of StatusId. Moving the status to or from Approved leaves
        /// this date as it was, and setting a date does not change the status.
        /// </summary>
        public DateTime? ApprovedDate
        {
            get => Entity?.ApprovedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedDate, value))
                    {
                        Entity.ApprovedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ApprovedDate);
                }
            }
        }

        /// <summary>
        /// VerifierId is stored apart from Verifier and VerifierRank. VerifierFullName reads the
        /// name and rank, never this id.
        /// </summary>
        public string VerifierId
        {
            get => Entity?.VerifierId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VerifierId, value))
                    {
                        Entity.VerifierId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VerifierId);
                }
            }
        }
        /// <summary>
        /// Verifier is the first part of VerifierFullName. Blank or whitespace-only values are left
        /// out there rather than shown as an empty slot.
        /// </summary>
        public string Verifier
        {
            get => Entity?.Verifier;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Verifier, value))
                    {
                        Entity.Verifier = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Verifier);
                }
            }
        }
        public string VerifierRank
        {
            get => Entity?.VerifierRank;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VerifierRank, value))
                    {
                        Entity.VerifierRank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VerifierRank);
                }
            }
        }
        /// <summary>
        /// VerifierFullName shows this value as a culture-dependent long date without the time, so
        /// only the day of verification is visible in that text.
        /// </summary>
        public DateTime? VerifiedDate
        {
            get => Entity?.VerifiedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VerifiedDate, value))
                    {
                        Entity.VerifiedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VerifiedDate);
                }
            }
        }


        /// <summary>
        /// OPA-106
        /// Property for EnvironmentalLogger reopen
        /// </summary>
        public string ReopenComment
        {
            // The comment and the reopen status are stored independently. Setting a comment does
            // not change StatusId, and IsPendingOrReopened depends only on StatusId.
            get => Entity?.ReopenComment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReopenComment, value))
                    {
                        Entity.ReopenComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReopenComment);
                }
            }
        }

        /// <summary>
        /// Deleted entries never enable approval unless they are Approved, and they are shown as
        /// "D" once OnInitialised runs. Changing this flag alone does not refresh either value.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    // Changing the flag marks the row dirty and notifies IsDeleted only.
                    // DischargeStatus, its description and its colour keep the values
                    // OnInitialised chose, so an entry deleted after construction still shows its
                    // old code unless OnInitialised runs again.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        /// <summary>
        /// DeleteReason is the first part of DeletedRemark and is used as given. A reason that
        /// itself contains commas reads there like several separate parts.
        /// </summary>
        public string DeleteReason
        {
            get => Entity?.DeleteReason;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeleteReason, value))
                    {
                        Entity.DeleteReason = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DeleteReason);
                }
            }
        }
        /// <summary>
        /// DeletedByName follows the reason in DeletedRemark. When the reason is blank, the name
        /// becomes the leading part of that text.
        /// </summary>
        public string DeletedByName
        {
            get => Entity?.DeletedByName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeletedByName, value))
                    {
                        Entity.DeletedByName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DeletedByName);
                }
            }
        }
        /// <summary>
        /// DeletedByRank sits between the deleter name and the date in DeletedRemark and is skipped
        /// there when null or whitespace.
        /// </summary>
        public string DeletedByRank
        {
            get => Entity?.DeletedByRank;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeletedByRank, value))
                    {
                        Entity.DeletedByRank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DeletedByRank);
                }
            }
        }
        /// <summary>
        /// DeletedRemark does not check IsDeleted. A delete date set on a row whose flag is false
        /// still appears in that remark as a long date.
        /// </summary>
        public DateTime? DeleteDate
        {
            get => Entity?.DeleteDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeleteDate, value))
                    {
                        Entity.DeleteDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DeleteDate);
                }
            }
        }
		
		public bool IsValidated
        {
            // A missing entity reads as not validated, so false here cannot be told apart from a
            // row with no entity.
            get => Entity?.IsValidated ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsValidated, value))
                    {
                        Entity.IsValidated = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsValidated);
                }
            }
        }

        /// <summary>
        /// TypeDescription is the fallback for Activity and is used only when ActivityDescription
        /// is null or whitespace. When both are set, this value is not shown there.
        /// </summary>
        public string TypeDescription
        {
            get => Entity?.TypeDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TypeDescription, value))
                    {
                        Entity.TypeDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TypeDescription);
                }
            }
        }
        /// <summary>
        /// ManufacturerName, Maker and EquipmentMaker are separate entity fields. Setting one
        /// leaves the others as they are.
        /// </summary>
        public string ManufacturerName
        {
            get => Entity?.ManufacturerName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManufacturerName, value))
                    {
                        Entity.ManufacturerName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ManufacturerName);
                }
            }
        }
        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PartName);
                }
            }
        }
        public string Maker
        {
            get => Entity?.Maker;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Maker);
                }
            }
        }
        public string DrawingPosition
        {
            get => Entity?.DrawingPosition;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }
        /// <summary>
        /// SerialNumber and EquipmentSerialNumber are stored separately, and a change to one is not
        /// mirrored into the other.
        /// </summary>
        public string SerialNumber
        {
            get => Entity?.SerialNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SerialNumber);
                }
            }
        }
        public string GasType
        {
            get => Entity?.GasType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GasType, value))
                    {
                        Entity.GasType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GasType);
                }
            }
        }
        /// <summary>
        /// Nullable, so an unset quantity stays distinct from zero.
        /// </summary>
        public decimal? Quantity
        {
            // Boxed decimals compare by numeric value and ignore scale. If 1.0 is stored and 1.00
            // is assigned, the two count as equal, so the entity keeps 1.0 and nothing is marked
            // dirty, though PropertyChanged still fires.
            get => Entity?.Quantity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Quantity, value))
                    {
                        Entity.Quantity = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Quantity);
                }
            }
        }

        /// <summary>
        /// With no entity this reads as 0, which can coincide with a real row number of 0.
        /// </summary>
        public int RowNumber
        {
            get => Entity?.RowNumber ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Renumbering goes through the same dirty check as a data edit. Moving a row
                    // from 3 to 4 marks it dirty, while assigning 3 again does not.
                    if (!Equals(Entity.RowNumber, value))
                    {
                        Entity.RowNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RowNumber);
                }
            }
        }

        /// <summary>
        /// EquipmentId is kept apart from the equipment name, maker and serial number. Changing the
        /// id does not reload any of them.
        /// </summary>
        public string EquipmentId
        {
            get => Entity?.EquipmentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentId, value))
                    {
                        Entity.EquipmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EquipmentId);
                }
            }
        }
        public string EquipmentName
        {
            get => Entity?.EquipmentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EquipmentName);
                }
            }
        }
        public string EquipmentMaker
        {
            get => Entity?.EquipmentMaker;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentMaker, value))
                    {
                        Entity.EquipmentMaker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EquipmentMaker);
                }
            }
        }
        public string EquipmentSerialNumber
        {
            get => Entity?.EquipmentSerialNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentSerialNumber, value))
                    {
                        Entity.EquipmentSerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EquipmentSerialNumber);
                }
            }
        }

        public string Model
        {
            get => Entity?.Model;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Model);
                }
            }
        }

        /// <summary>
        /// ActivityDescription takes priority in Activity. Clearing it to whitespace makes Activity
        /// fall back to TypeDescription, although no notification for Activity is raised here.
        /// </summary>
        public string ActivityDescription
        {
            get => Entity?.ActivityDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityDescription, value))
                    {
                        Entity.ActivityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActivityDescription);
                }
            }
        }

        /// <summary>
        /// PwhId, PjbId, PstId and PwoId are plain string fields on the entity. Setting one neither
        /// checks its format nor changes another.
        /// </summary>
        public string PwhId
        {
            get => Entity?.PwhId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwhId);
                }
            }
        }
        public string PjbId
        {
            get => Entity?.PjbId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PjbId);
                }
            }
        }
        public string PstId
        {
            get => Entity?.PstId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PstId);
                }
            }
        }
        public string PwoId
        {
            get => Entity?.PwoId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwoId);
                }
            }
        }
        /// <summary>
        /// WorkOrderName is stored apart from PwoId. Changing the id leaves this name as it was.
        /// </summary>
        public string WorkOrderName
        {
            get => Entity?.WorkOrderName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderName, value))
                    {
                        Entity.WorkOrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkOrderName);
                }
            }
        }

        public DateTime? WorkDoneDate
        {
            get => Entity?.WorkDoneDate;
            set
            {
                if (Entity != null)
                {
                    // As with the other dates, the comparison ignores DateTimeKind, so a same-tick
                    // value of another Kind is not written to the entity.
                    if (!Equals(Entity.WorkDoneDate, value))
                    {
                        Entity.WorkDoneDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkDoneDate);
                }
            }
        }
        public string EntId
        {
            get => Entity?.EntId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EntId, value))
                    {
                        Entity.EntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EntId);
                }
            }
        }

        /// <summary>
        /// Reads as 0 when there is no entity, so 0 cannot be told apart from a missing entity.
        /// </summary>
        public int DischargeTypeCode
        {
            get => Entity?.DischargeTypeCode ?? 0;
            set
            {
                if (Entity != null)
                {
                    // DischargeTypeCode is compared as a boxed int. Assigning 0 to a row whose
                    // stored code is 0 changes nothing and does not mark the row dirty.
                    if (!Equals(Entity.DischargeTypeCode, value))
                    {
                        Entity.DischargeTypeCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DischargeTypeCode);
                }
            }
        }
        /// <summary>
        /// This nullable enum is stored separately from DischargeTypeCode. Setting one does not
        /// update the other.
        /// </summary>
        public DischargeType? DischargeType
        {
            get => Entity?.DischargeType;
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable enums compare by value, and null equals null. Clearing an
                    // already null DischargeType therefore does not mark the row dirty.
                    if (!Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DischargeType);
                }
            }
        }

        public bool IsOriginalRecord
        {
            // A missing entity reads as false, the same as a row that is explicitly not an
            // original record.
            get => Entity?.IsOriginalRecord ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOriginalRecord, value))
                    {
                        Entity.IsOriginalRecord = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsOriginalRecord);
                }
            }
        }

        public string VivId
        {
            get => Entity?.VivId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VivId);
                }
            }
        }
        public string PartComponentId
        {
            get => Entity?.PartComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartComponentId, value))
                    {
                        Entity.PartComponentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PartComponentId);
                }
            }
        }
        public string PgrId
        {
            get => Entity?.PgrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PgrId);
                }
            }
        }
        /// <summary>
        /// A missing entity reads as false. Setting the flag marks the row dirty only when it
        /// actually flips.
        /// </summary>
        public bool CreateEventUsingLandingForm
        {
            get => Entity?.CreateEventUsingLandingForm ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreateEventUsingLandingForm, value))
                    {
                        Entity.CreateEventUsingLandingForm = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CreateEventUsingLandingForm);
                }
            }
        }

        #endregion Entity properties

        /// <summary>
        /// Derives the status short code, description and colour shown for the entry from its
        /// status and deletion flag. The deletion check runs last so that a deleted entry always
        /// shows "D", the deleted description and white, whatever its status.
        /// </summary>
        private void OnInitialised()
        {
            // These reads go through the wrapper properties. With no entity, both display values
            // start as null before any status branch runs.
            this.DischargeStatus = this.StatusShortCode;
            this.DischargeStatusDescription = this.StatusDescription;
            // Grey is the default, so an empty status or a status matching none of the branches
            // below keeps the grey colour with the entry's own short code and description.
            this.DischargeStatusColor = KPI.greyLightColor;

            // Pending, Reopened and Pending For Approval stay grey. Closed and Approved turn
            // green.
            if (!string.IsNullOrWhiteSpace(this.StatusId))
            {
                // The branches are tested in order and stop at the first match. A StatusId that
                // differs from a key only in case matches none of them and keeps the grey default.
                if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Pending))
                {
                    this.DischargeStatusColor = KPI.greyLightColor;
                }
                else if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Reopened))
                {
                    this.DischargeStatusColor = KPI.greyLightColor;
                }
                else if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.PendingForApproval))
                {
                    this.DischargeStatusColor = KPI.greyLightColor;
                }
                else if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Closed))
                {
                    // Example: a StatusId equal to the Closed key with IsDeleted false gives the
                    // entity's own short code in green. The same row with IsDeleted true ends up
                    // as "D" in white.
                    this.DischargeStatusColor = KPI.greenColor;
                }
                else if (this.StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved))
                {
                    this.DischargeStatusColor = KPI.greenColor;
                }
            }

            // This must stay after the status branches. If it ran first, a Closed or Approved
            // status would overwrite the deleted colour with green.
            if (this.IsDeleted)
            {
                // The short code and description are replaced here too, not just the colour, so a
                // deleted entry never shows its last workflow status.
                this.DischargeStatus = "D";
                // The description comes from the Deleted enum value through EnumsHelper, not from
                // the entity, so it does not depend on StatusDescription.
                this.DischargeStatusDescription = EnumsHelper.GetDescription(EnvironmentalStatus.Deleted);
                this.DischargeStatusColor = KPI.whiteColor;
            }
        }

        /// <summary>
        /// Unlike the entity-backed properties, this setter has no equality check and does not mark
        /// the row dirty. OnInitialised may set it up to three times in one pass, grey then green
        /// then white, raising PropertyChanged each time.
        /// </summary>
        public KPI DischargeStatusColor
        {
            get { return _dischargeStatusColor; }
            set
            {
                _dischargeStatusColor = value;
                RaisePropertyChanged(() => DischargeStatusColor);
            }
        }

        /// <summary>
        /// The setter is public, so other code can override the displayed code. The value lives
        /// only in the wrapper and is never written back to StatusShortCode.
        /// </summary>
        public string DischargeStatus
        {
            get { return _dischargeStatus; }
            set
            {
                _dischargeStatus = value;
                RaisePropertyChanged(() => DischargeStatus);
            }
        }

        /// <summary>
        /// DischargeStatusDescription is held only in the wrapper. Assigning it leaves
        /// StatusDescription on the entity unchanged, and the row's dirty state is not touched.
        /// </summary>
        public string DischargeStatusDescription
        {
            get { return _dischargeStatusDescription; }
            set
            {
                _dischargeStatusDescription = value;
                RaisePropertyChanged(() => DischargeStatusDescription);
            }
        }
        public bool IsApproveSelected
        {
            get { return Entity == null ? default(bool) : Entity.IsApproveSelected; }
            set
            {
                if (Entity != null)
                {
                    // The approve flag is stored on the entity, so ticking the box marks the row
                    // dirty like a data edit. This setter does not consult
                    // IsApproveCheckBoxEnable, so the flag can be set even while that reports
                    // false.
                    if (!Equals(Entity.IsApproveSelected, value))
                    {
                        Entity.IsApproveSelected = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApproveSelected);
                }
            }
        }

        public bool IsCheckBoxVisible
        {
            // Visibility is a stored entity flag, not derived from IsApproveCheckBoxEnable or
            // IsPendingOrReopened. It changes only when this setter is used.
            get { return Entity == null ? default(bool) : Entity.IsCheckBoxVisible; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCheckBoxVisible, value))
                    {
                        Entity.IsCheckBoxVisible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCheckBoxVisible);
                }
            }
        }

        public bool IsEventSelected
        {
            get { return Entity == null ? default(bool) : Entity.IsEventSelected; }
            set
            {
                if (Entity != null)
                {
                    // Changing the selection marks the row dirty and raises PropertyChanged. This
                    // setter does not call the IsSelectionChanged delegate.
                    if (!Equals(Entity.IsEventSelected, value))
                    {
                        Entity.IsEventSelected = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEventSelected);
                }
            }
        }

        public bool IsReopenSelected
        {
            get { return Entity == null ? default(bool) : Entity.IsReopenSelected; }
            set
            {
                if (Entity != null)
                {
                    // A reopen tick is stored on the entity and marks the row dirty, but it does
                    // not change StatusId. This setter does not call the IsReopenChanged delegate.
                    if (!Equals(Entity.IsReopenSelected, value))
                    {
                        Entity.IsReopenSelected = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReopenSelected);
                }
            }
        }

        /// <summary>
        /// Because base(entity, context) runs first, OnInitialised sees the entity as the base sets
        /// it up, and the display status reflects the entity at construction time.
        /// </summary>
        public EnvironmentODSLogbookResponseViewModel(EnvironmentODSLogbookResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // If Entity is null here, OnInitialised leaves DischargeStatus and its description
            // null with the grey colour. StatusId then reads null and IsDeleted reads false, so no
            // branch applies.
            OnInitialised();
        }
    }
}
