/*
 * Wraps a ManagementOfChangeDetailResponse entity so a view can bind to it, and adds display state
 * worked out from the entity's values. Each entity-backed property reads through Entity and
 * returns null, 0, false or the type default when Entity is null. Its setter does nothing without
 * an Entity; otherwise it writes and calls AddConditionalIsDirty only when the new value differs,
 * and raises PropertyChanged either way. OnInitialised turns the reopen, reject, status and risk
 * values into notes, colours and an awaiting flag, which live only in view-model fields. Cleanup
 * releases the selected vessel, the reschedule collection and one callback before handing off to
 * the base class.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Reflection;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Custom.ManagementProcessRevision;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ManagementOfChangeDetailResponseViewModel : BaseEntityWrapper<ManagementOfChangeDetailResponse>
    {

        /// <summary>
        /// Callback taking a string, cleared in Cleanup so the view model stops holding whatever
        /// delegate was attached.
        /// </summary>
        public Action<string> CloseAndNavigateToInvolvement;
        /// <summary>
        /// Parameterless callbacks for the task tab; invoking and clearing them happens outside the
        /// methods shown here.
        /// </summary>
        public Action CloseAndNavigateToTaskTab;
        public Action RefreshTaskTab;
        private User _loginUserDetail;
        private List<string> _availableActionRights;
        private string _abrObjectOfChange;
        private UserMenuItem _selectedVessel;
        private bool _isApprovalToProceed;
        private bool _isCreateRA;
        private bool _isAwaitingDisplayed;
        private bool _isApproveRA;
        private bool _isImplementChange;
        private bool _isClose;
        private bool _isMOCAdded;
        /// <summary>
        /// Backing store for StatusKPI, filled by SetStatusKPI from MocStatusEnum; it is view state
        /// and is never written to Entity.
        /// </summary>
        private KPI _statusKPI;
        /// <summary>
        /// Backing store for RiskColor, chosen from RiskFactor by the switch in OnInitialised.
        /// </summary>
        private KPI _riskColor;
        private bool _isSelectTaskTab;
        private bool _isApplyExpiredPermitFilter = false;
        private bool _isApplyRequisitionRequiredFilter = false;

        private bool _isMOCTaskTabSelected;
        private bool _isSelectRATab;
        /// <summary>
        /// Backing stores for the reopen and reject notes built in OnInitialised; they stay null
        /// when the entity is not reopened or rejected.
        /// </summary>
        private string _reopenNote;
        private string _rejectNote;
        private bool _isVesselConfigEPermitChecked;

        /// <summary>
        /// Backing store for AssociatedJobsToReschedule; Cleanup calls the collection's own Cleanup
        /// before setting this to null.
        /// </summary>
        private SpecialisedObservableCollection<RescheduleViaMocAssociatedJobsResponseViewModel> _associatedJobsToReschedule;
        private  DateTime? _nextDueDate;

        #region Release2.5
        /// <summary>
        /// Gets or sets the mod identifier.
        /// </summary>
        /// <value>The mod identifier.</value>
        public string ModId { get { return null != Entity ? Entity.ModId : null; } set { if (null != Entity) { if (!object.Equals(Entity.ModId, value)) { Entity.ModId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ModId); } } }
        #endregion

        #region Release2.0
        /// <summary>
        /// Gets or sets the vessel identifier.
        /// </summary>
        /// <value>The vessel identifier.</value>
        public string VesselId { get { return null != Entity ? Entity.VesselId : null; } set { if (null != Entity) { if (!object.Equals(Entity.VesselId, value)) { Entity.VesselId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselId); } } }
        /// <summary>
        /// Gets or sets the originator.
        /// </summary>
        /// <value>The originator.</value>
        public string Originator { get { return null != Entity ? Entity.Originator : null; } set { if (null != Entity) { if (!object.Equals(Entity.Originator, value)) { Entity.Originator = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Originator); } } }
        /// <summary>
        /// Gets or sets the reference number.
        /// </summary>
        /// <value>The reference number.</value>
        public int ReferenceNumber { get { return null != Entity ? Entity.ReferenceNumber : 0; } set { if (null != Entity) { if (!object.Equals(Entity.ReferenceNumber, value)) { Entity.ReferenceNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReferenceNumber); } } }
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public string Status { get { return null != Entity ? Entity.Status : null; } set { if (null != Entity) { if (!object.Equals(Entity.Status, value)) { Entity.Status = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Status); } } }
        /// <summary>
        /// Gets or sets the object of change.
        /// </summary>
        /// <value>The object of change.</value>
        public string ObjectOfChange { get { return null != Entity ? Entity.ObjectOfChange : null; } set { if (null != Entity) { if (!object.Equals(Entity.ObjectOfChange, value)) { Entity.ObjectOfChange = value; AddConditionalIsDirty(); OnObjectOfChangeChanged(); } RaisePropertyChanged(() => ObjectOfChange); } } }
        /// <summary>
        /// Gets or sets the request date.
        /// </summary>
        /// <value>The request date.</value>
        public DateTime RequestDate { get { return null != Entity ? Entity.RequestDate : new DateTime(); } set { if (null != Entity) { if (!object.Equals(Entity.RequestDate, value)) { Entity.RequestDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RequestDate); } } }
        /// <summary>
        /// Gets or sets the proposed start date.
        /// </summary>
        /// <value>The proposed start date.</value>
        public DateTime? ProposedStartDate { get { return null != Entity ? Entity.ProposedStartDate : null; } set { if (null != Entity) { if (!object.Equals(Entity.ProposedStartDate, value)) { Entity.ProposedStartDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ProposedStartDate); } } }
        /// <summary>
        /// Gets or sets the estimated start date.
        /// </summary>
        /// <value>The estimated start date.</value>
        public DateTime? EstimatedStartDate { get { return null != Entity ? Entity.EstimatedStartDate : null; } set { if (null != Entity) { if (!object.Equals(Entity.EstimatedStartDate, value)) { Entity.EstimatedStartDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EstimatedStartDate); } } }
        /// <summary>
        /// Gets or sets the moc status enum.
        /// </summary>
        /// <value>The moc status enum.</value>
        public MOCStatus MocStatusEnum { get { return null != Entity ? Entity.MocStatusEnum : default(MOCStatus); } set { if (null != Entity) { if (!object.Equals(Entity.MocStatusEnum, value)) { Entity.MocStatusEnum = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MocStatusEnum); } } }
        /// <summary>
        /// Gets or sets the reason.
        /// </summary>
        /// <value>The reason.</value>
        public string Reason { get { return null != Entity ? Entity.Reason : null; } set { if (null != Entity) { if (!object.Equals(Entity.Reason, value)) { Entity.Reason = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Reason); } } }
        /// <summary>
        /// Gets or sets the closed remark.
        /// </summary>
        /// <value>The closed remark.</value>
        public string ClosedRemark { get { return null != Entity ? Entity.ClosedRemark : null; } set { if (null != Entity) { if (!object.Equals(Entity.ClosedRemark, value)) { Entity.ClosedRemark = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ClosedRemark); } } }
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type { get { return null != Entity ? Entity.Type : null; } set { if (null != Entity) { if (!object.Equals(Entity.Type, value)) { Entity.Type = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Type); } } }
        /// <summary>
        /// Gets or sets the risk factor.
        /// </summary>
        /// <value>The risk factor.</value>
        public int RiskFactor { get { return null != Entity ? Entity.RiskFactor : 0; } set { if (null != Entity) { if (!object.Equals(Entity.RiskFactor, value)) { Entity.RiskFactor = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RiskFactor); } } }
        /// <summary>
        /// Gets or sets the risk factor description.
        /// </summary>
        /// <value>The risk factor description.</value>
        public string RiskFactorDescription { get { return null != Entity ? Entity.RiskFactorDescription : null; } set { if (null != Entity) { if (!object.Equals(Entity.RiskFactorDescription, value)) { Entity.RiskFactorDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RiskFactorDescription); } } }
        /// <summary>
        /// Gets or sets the name of the change.
        /// </summary>
        /// <value>The name of the change.</value>
        public string NameOfChange { get { return null != Entity ? Entity.NameOfChange : null; } set { if (null != Entity) { if (!object.Equals(Entity.NameOfChange, value)) { Entity.NameOfChange = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => NameOfChange); } } }
        /// <summary>
        /// Gets or sets the status identifier.
        /// </summary>
        /// <value>The status identifier.</value>
        public string StatusId { get { return null != Entity ? Entity.StatusId : null; } set { if (null != Entity) { if (!object.Equals(Entity.StatusId, value)) { Entity.StatusId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StatusId); } } }

        /// <summary>
        /// Read by OnInitialised: an Awaiting entity only shows the awaiting flag while this is
        /// false.
        /// </summary>
        public bool IsMOCEscalated { get { return null != Entity ? Entity.IsMOCEscalated : false; } set { if (null != Entity) { if (!object.Equals(Entity.IsMOCEscalated, value)) { Entity.IsMOCEscalated = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsMOCEscalated); } } }

        public bool HasRescheduleWorkOrderViaMocLinked { get { return null != Entity ? Entity.HasRescheduleWorkOrderViaMocLinked : false; } set { if (null != Entity) { if (!object.Equals(Entity.HasRescheduleWorkOrderViaMocLinked, value)) { Entity.HasRescheduleWorkOrderViaMocLinked = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => HasRescheduleWorkOrderViaMocLinked); } } }

        /// <summary>
        /// When true, OnInitialised builds ReopenNote from ReopenedBy, ReopenedRole and ReopenedOn;
        /// when false, ReopenNote is null.
        /// </summary>
        public bool IsMOCReopen { get { return null != Entity ? Entity.IsMOCReopen : false; } set { if (null != Entity) { if (!object.Equals(Entity.IsMOCReopen, value)) { Entity.IsMOCReopen = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsMOCReopen); } }  }

        public string ReopenComment { get { return null != Entity ? Entity.ReopenComment : null; } set { if (null != Entity) { if (!object.Equals(Entity.ReopenComment, value)) { Entity.ReopenComment = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReopenComment); } } }
        /// <summary>
        /// Written by SetStatusShortCode through this setter, so a changed code marks the wrapper
        /// dirty like any user edit.
        /// </summary>
        public string StatusShortCode { get { return null != Entity ? Entity.StatusShortCode : null; } set { if (null != Entity) { if (!object.Equals(Entity.StatusShortCode, value)) { Entity.StatusShortCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StatusShortCode); } } }
        public string StatusColorCode { get { return null != Entity ? Entity.StatusColorCode : null; } set { if (null != Entity) { if (!object.Equals(Entity.StatusColorCode, value)) { Entity.StatusColorCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => StatusColorCode); } } }

        public string ReopenedBy { get { return null != Entity ? Entity.ReopenedBy : null; } set { if (null != Entity) { if (!object.Equals(Entity.ReopenedBy, value)) { Entity.ReopenedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReopenedBy); } } }

        /// <summary>
        /// Nullable; when it has no value, OnInitialised leaves the " on &lt;date&gt;" part out of
        /// ReopenNote.
        /// </summary>
        public DateTime? ReopenedOn { get { return null != Entity ? Entity.ReopenedOn : null; } set { if (null != Entity) { if (!object.Equals(Entity.ReopenedOn, value)) { Entity.ReopenedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReopenedOn); } } }

        public string ReopenedRole { get { return null != Entity ? Entity.ReopenedRole : null; } set { if (null != Entity) { if (!object.Equals(Entity.ReopenedRole, value)) { Entity.ReopenedRole = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReopenedRole); } } }

        /// <summary>
        /// When true, OnInitialised builds RejectNote from RejectedBy, RejectedRole and RejectedOn
        /// in the same way as ReopenNote.
        /// </summary>
        public bool IsMOCRejected { get { return null != Entity ? Entity.IsMOCRejected : false; } set { if (null != Entity) { if (!object.Equals(Entity.IsMOCRejected, value)) { Entity.IsMOCRejected = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsMOCRejected); } } }

        public string RejectedComment { get { return null != Entity ? Entity.RejectedComment : null; } set { if (null != Entity) { if (!object.Equals(Entity.RejectedComment, value)) { Entity.RejectedComment = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RejectedComment); } } }

        public string RejectedBy { get { return null != Entity ? Entity.RejectedBy : null; } set { if (null != Entity) { if (!object.Equals(Entity.RejectedBy, value)) { Entity.RejectedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RejectedBy); } } }

        public string RejectedRole { get { return null != Entity ? Entity.RejectedRole : null; } set { if (null != Entity) { if (!object.Equals(Entity.RejectedRole, value)) { Entity.RejectedRole = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RejectedRole); } } }

        public DateTime? RejectedOn { get { return null != Entity ? Entity.RejectedOn : null; } set { if (null != Entity) { if (!object.Equals(Entity.RejectedOn, value)) { Entity.RejectedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RejectedOn); } } }


        #endregion


        /// <summary>
        /// Derives display-only state from the entity-backed properties. None of the properties it
        /// sets call AddConditionalIsDirty, so running it does not mark the wrapper dirty. If
        /// Entity is null, every input reads as its default: IsMOCReopen and IsMOCRejected are
        /// false, so both notes are null, and RiskFactor is 0, which falls to Green.
        /// </summary>
        private void OnInitialised() {

            // Builds a line such as "Reopened by user1 (Master) on <long date>". The role is added
            // only when ReopenedBy is not blank, so a blank ReopenedBy with a role set gives
            // "Reopened on <date>". The date uses ToLongDateString, so its format follows the
            // current culture.
            ReopenNote = IsMOCReopen ? "Reopened" + (!string.IsNullOrWhiteSpace(ReopenedBy) ? " by " + ReopenedBy + (!string.IsNullOrWhiteSpace(ReopenedRole) ? " (" + ReopenedRole + ")" : "") : "") + (ReopenedOn.HasValue ? " on " + ReopenedOn.Value.ToLongDateString() : "") : null;
            // Same rule as the reopen note: the role in brackets appears only after a non-blank
            // RejectedBy, and the date part only when RejectedOn has a value.
            RejectNote = IsMOCRejected ? "Rejected" + (!string.IsNullOrWhiteSpace(RejectedBy) ? " by " + RejectedBy + (!string.IsNullOrWhiteSpace(RejectedRole) ? " (" + RejectedRole + ")" : "") : "") + (RejectedOn.HasValue ? " on " + RejectedOn.Value.ToLongDateString() : "") : null;

            // True only when the status is Awaiting and the entity is not escalated; an escalated
            // Awaiting entity hides the awaiting display.
            IsAwaitingDisplayed = MocStatusEnum == MOCStatus.Awaiting && !IsMOCEscalated;
            // SetStatusKPI reads only MocStatusEnum, so its place among these steps does not
            // change its result.
            SetStatusKPI();

            
            // Maps the risk factor in pairs: 1–2 Green, 3–4 Orange, 5–6 Red. For example,
            // RiskFactor 4 gives Orange. Any other value, including 0 and anything above 6, falls
            // to default and also gives Green.
            switch (RiskFactor) {
                case 1:
                case 2:
                RiskColor = KPI.Green;
                break;
                case 3:
                case 4:
                RiskColor = KPI.Orange;
                break;
                case 5:
                case 6:
                RiskColor = KPI.Red;
                break;
                default:
                RiskColor = KPI.Green;
                break;
            }


        }

        /// <summary>
        /// Maps MocStatusEnum to a short code of two or three letters. Each assignment goes through
        /// the StatusShortCode setter, so it needs a non-null Entity to take effect and marks the
        /// wrapper dirty when the code changes.
        /// </summary>
        private void SetStatusShortCode() {

            // The chain is tested in order and stops at the first match. A status not listed here
            // leaves StatusShortCode as it was, with no reset to null.
            if (MocStatusEnum == MOCStatus.Recorded)
                StatusShortCode = "RC";
            else if (MocStatusEnum == MOCStatus.Planning)
                StatusShortCode = "PL";
            else if (MocStatusEnum == MOCStatus.Reopened)
                StatusShortCode = "RO";
            else if (MocStatusEnum == MOCStatus.Closed)
                StatusShortCode = "CA";
            else if (MocStatusEnum == MOCStatus.Awaiting)
                StatusShortCode = "OP";
            else if (MocStatusEnum == MOCStatus.Rollback)
                StatusShortCode = "RM";
            else if (MocStatusEnum == MOCStatus.InProgress)
                StatusShortCode = "IM";
            else if (MocStatusEnum == MOCStatus.Waiting)
                StatusShortCode = "ZZ";
            else if (MocStatusEnum == MOCStatus.IPProgress)
                StatusShortCode = "IR";
            else if (MocStatusEnum == MOCStatus.Implement)
                StatusShortCode = "CL";
            else if (MocStatusEnum == MOCStatus.Rejected)
                StatusShortCode = "RJ";
            else if (MocStatusEnum == MOCStatus.Approval)
                StatusShortCode = "AP";
            else if (MocStatusEnum == MOCStatus.FinalApprove)
                StatusShortCode = "FAP";
            else if (MocStatusEnum == MOCStatus.FinalApproved)
                StatusShortCode = "FCA";
            else if (MocStatusEnum == MOCStatus.ApprovalToProceed)
                StatusShortCode = "ES";
        }

        /// <summary>
        /// Sets StatusKPI from MocStatusEnum: Waiting is Red, Rejected is Orange, Closed and
        /// Implement are Green, and the other listed statuses are Amber.
        /// </summary>
        private void SetStatusKPI() {
            // Planning, Approval, FinalApprove and FinalApproved have no branch, so for those
            // StatusKPI keeps its previous value, which is the enum default if nothing set it
            // before.
            if (MocStatusEnum == MOCStatus.Recorded)
                StatusKPI = KPI.Amber;
            else if (MocStatusEnum == MOCStatus.Reopened)
                StatusKPI = KPI.Amber;
            else if (MocStatusEnum == MOCStatus.Rejected)
                StatusKPI = KPI.Orange;
            else if (MocStatusEnum == MOCStatus.Closed)
                StatusKPI = KPI.Green;
            else if (MocStatusEnum == MOCStatus.Awaiting)
                StatusKPI = KPI.Amber;
            else if (MocStatusEnum == MOCStatus.Rollback)
                StatusKPI = KPI.Amber;
            else if (MocStatusEnum == MOCStatus.InProgress)
                StatusKPI = KPI.Amber;
            else if (MocStatusEnum == MOCStatus.IPProgress)
                StatusKPI = KPI.Amber;
            else if (MocStatusEnum == MOCStatus.Implement)
                StatusKPI = KPI.Green;
            else if (MocStatusEnum == MOCStatus.Waiting)
                StatusKPI = KPI.Red;
            else if (MocStatusEnum == MOCStatus.ApprovalToProceed)
                StatusKPI = KPI.Amber;
        }

        /// <summary>
        /// Releases references held by this wrapper, then calls base.Cleanup last so the base class
        /// runs after this class's own state is cleared.
        /// </summary>
        public override void Cleanup() {
            // Assigning null goes through the setter, so bound views get a PropertyChanged for
            // SelectedVessel before teardown continues.
            if (null != SelectedVessel) {
                SelectedVessel = null;
            }

            // The collection's own Cleanup must run while the reference is still held. Setting the
            // property to null first would lose the only handle to the items.
            if (null != AssociatedJobsToReschedule) {
                AssociatedJobsToReschedule.Cleanup();
                AssociatedJobsToReschedule = null;
            }
            // Clearing the delegate drops the reference to the attached handler, so a later call
            // here would throw on null unless guarded.
            CloseAndNavigateToInvolvement = null;
            base.Cleanup();
        }
        /// <summary>
        /// Partial hook, called by the ObjectOfChange setter only when the value actually changes.
        /// If no part of this class gives it a body, the call has no effect.
        /// </summary>
        partial void OnObjectOfChangeChanged();

        /// <summary>
        /// Not entity-backed: the setter stores the value and raises PropertyChanged on every
        /// assignment, even the same value, and never marks the wrapper dirty.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                _selectedVessel = value;
                RaisePropertyChanged(() => SelectedVessel);
            }
        }

        /// <summary>
        /// Set by OnInitialised from the Awaiting status and IsMOCEscalated. Like other view-only
        /// properties, it raises PropertyChanged on every set with no equality check.
        /// </summary>
        public bool IsAwaitingDisplayed
        {
            get { return _isAwaitingDisplayed; }
            set
            {
                _isAwaitingDisplayed = value;
                RaisePropertyChanged(() => IsAwaitingDisplayed);
            }
        }

        /// <summary>
        /// Status colour for display, computed by SetStatusKPI. Statuses without a branch there
        /// leave it unchanged.
        /// </summary>
        public KPI StatusKPI
        {
            get { return _statusKPI; }
            set
            {
                _statusKPI = value;
                RaisePropertyChanged(() => StatusKPI);
            }
        }

        /// <summary>
        /// Risk colour for display, computed from RiskFactor in OnInitialised. Values outside 1–6
        /// give Green.
        /// </summary>
        public KPI RiskColor
        {
            get { return _riskColor; }
            set
            {
                _riskColor = value;
                RaisePropertyChanged(() => RiskColor);
            }
        }

        /// <summary>
        /// Text such as "Reopened by … on …", or null when IsMOCReopen was false at initialisation.
        /// It does not update by itself when the reopen fields change later.
        /// </summary>
        public string ReopenNote
        {
            get { return _reopenNote; }
            set
            {
                _reopenNote = value;
                RaisePropertyChanged(() => ReopenNote);
            }
        }

        /// <summary>
        /// Text such as "Rejected by … on …", or null when IsMOCRejected was false at
        /// initialisation. Like ReopenNote, it is only rebuilt when OnInitialised runs.
        /// </summary>
        public string RejectNote
        {
            get { return _rejectNote; }
            set
            {
                _rejectNote = value;
                RaisePropertyChanged(() => RejectNote);
            }
        }

        /// <summary>
        /// Jobs tied to this change for rescheduling. Replacing the collection does not clean up
        /// the old one; only Cleanup calls the collection's Cleanup.
        /// </summary>
        public SpecialisedObservableCollection<RescheduleViaMocAssociatedJobsResponseViewModel> AssociatedJobsToReschedule
        {
            get { return _associatedJobsToReschedule; }
            set
            {
                _associatedJobsToReschedule = value;
                RaisePropertyChanged(() => AssociatedJobsToReschedule);
            }
        }
    }
}
