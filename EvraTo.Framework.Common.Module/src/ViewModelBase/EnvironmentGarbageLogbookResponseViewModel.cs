/*
 * Wraps an EnvironmentGarbageLogbookResponse entity in a bindable view model. Most properties read
 * straight through to the entity: getters return the type's default while Entity is null, and
 * setters write only on a real change, then call AddConditionalIsDirty, and raise PropertyChanged
 * even when nothing changed. Read-only properties build display text from several entity fields
 * and test StatusId against status keys, so they always reflect the current entity. The
 * constructor runs OnInitialised once to work out the status code, description, colour and
 * verifier name, and those values are not recomputed when the source fields change later. The
 * three selection setters also call back to the owner when their value changes.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using CommonServiceLocator;
using Unity;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentGarbageLogbookResponseViewModel : BaseEntityWrapper<EnvironmentGarbageLogbookResponse>
    {   
        /// <summary>
        /// Read once when the instance is created. ReportedBy, ApprovedBy, VerifiedBy and
        /// DeletedRemark format every date with it.
        /// </summary>
        private readonly string _dateFormat = EvraTo.Framework.Resource.Helpers.Constants.ApplicationDateFormat;
           
        #region call backs
        /// <summary>
        /// The owner assigns these callbacks. They are invoked from the selection setters, so they
        /// may be null when nothing has subscribed.
        /// </summary>
        public Action<EnvironmentGarbageLogbookResponseViewModel> OnLogbookSignOffSelectionChanged;
        /// <summary>
        /// Invoked only from the IsApproveSelected setter, and only when the stored value really
        /// changes. Setting the same value again raises PropertyChanged but does not call this.
        /// </summary>
        public Action<EnvironmentGarbageLogbookResponseViewModel> OnApproveSelectionChanged;
        /// <summary>
        /// Invoked only from the IsReopenSelected setter, under the same change-only rule as the
        /// approve callback.
        /// </summary>
        public Action<EnvironmentGarbageLogbookResponseViewModel> OnReopenSelectionChanged;
        #endregion
        #region Private fields
        /// <summary>
        /// Backing field for DischargeStatusColor. OnInitialised fills it at construction, and
        /// nothing else in this class writes it apart from its own setter.
        /// </summary>
        private KPI _dischargeStatusColor;
        /// <summary>
        /// Backing field for DischargeStatus. It starts as a copy of StatusShortCode, or "D" for a
        /// deleted record.
        /// </summary>
        private string _dischargeStatus;
        /// <summary>
        /// Backing field for DischargeStatusDescription. It is copied from StatusDescription, or
        /// takes the Deleted enum description when IsDeleted is true.
        /// </summary>
        private string _dischargeStatusDescription;
        private string _approverFullName;
        private string _verifierFullName;
        private bool _isEventSelected;
        private bool _isApproveSelected;
        private bool _isReopenSelected;
        #endregion
        #region Exposed Properties       
        /// <summary>
        /// True only when StartDate has a value and StatusId equals the SignedOff or Verified key.
        /// For example, an Approved status, or a SignedOff row with no StartDate, gives false. The
        /// blank check short-circuits, so a null StatusId never reaches the GetKeyValue
        /// comparisons. No change notification is raised for this property when StartDate or
        /// StatusId is set.
        /// </summary>
        public bool IsApproveCheckBoxEnable { get { return StartDate != null && !string.IsNullOrWhiteSpace(StatusId) && (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff) || StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified)); } }
        /// <summary>
        /// Plain concatenation treats a null part as empty, so StartLatitude "12N" with a null
        /// StartLongitude gives "12N " (with a trailing space), and two nulls give a single space.
        /// </summary>
        public String SeaStartPosition { get{ return StartLatitude + " " + StartLongitude; } }
        public String SeaEndPosition { get{ return EndLatitude + " " + EndLongitude; } }
        /// <summary>
        /// The port name is followed by ", " only when it is non-blank, and the receiver is
        /// appended without a separator. "PortA" and "R1" give "PortA, R1", a blank port gives
        /// "R1", and a blank receiver gives "PortA, " with the separator left trailing.
        /// </summary>
        public String PortPosition { get{ return (!string.IsNullOrWhiteSpace(PortName) ? PortName + ", " : string.Empty) + (!string.IsNullOrWhiteSpace(Receiver) ? Receiver: string.Empty);} }
        /// <summary>
        /// Each non-blank text part is followed by ", ", and the date comes last with no separator.
        /// Reporter "A", rank "B" and date null give "A, B, ". With all three present, the date is
        /// formatted with _dateFormat. The cast to DateTime is reached only after the null check.
        /// </summary>
        public string ReportedBy { get { return (!string.IsNullOrWhiteSpace(Reporter) ? Reporter + ", " : string.Empty) + (!string.IsNullOrWhiteSpace(ReporterRank) ? ReporterRank + ", " : string.Empty) + (ReportedDate != null ? ((DateTime)ReportedDate).ToString(_dateFormat) : string.Empty); } }
        /// <summary>
        /// Same pattern as ReportedBy, built from the approver name, the approver rank and
        /// ApprovedDate.
        /// </summary>
        public String ApprovedBy { get{ return (!string.IsNullOrWhiteSpace(Approver) ? Approver + ", " : string.Empty) + (!string.IsNullOrWhiteSpace(ApproverRank) ? ApproverRank + ", " : string.Empty) + (ApprovedDate != null ? ((DateTime)ApprovedDate).ToString(_dateFormat) : string.Empty);} }
        /// <summary>
        /// Same pattern as ReportedBy, built from the verifier name, the verifier rank and
        /// VerifiedDate.
        /// </summary>
        public String VerifiedBy { get{ return (!string.IsNullOrWhiteSpace(Verifier) ? Verifier + ", " : string.Empty) + (!string.IsNullOrWhiteSpace(VerifierRank) ? VerifierRank + ", " : string.Empty) + (VerifiedDate != null ? ((DateTime)VerifiedDate).ToString(_dateFormat) : string.Empty);} }
        /// <summary>
        /// Joins four parts in a fixed order: reason, deleter name, deleter rank, then the
        /// formatted DeleteDate. Each present text part adds ", ", so a reason alone gives "reason,
        /// ".
        /// </summary>
        public String DeletedRemark { get{ return (!string.IsNullOrWhiteSpace(DeleteReason)? DeleteReason + ", " : string.Empty) + (!string.IsNullOrWhiteSpace(DeletedByName) ? DeletedByName + ", " : string.Empty) + (!string.IsNullOrWhiteSpace(DeletedByRank) ? DeletedByRank + ", " : string.Empty) + (DeleteDate != null ? ((DateTime)DeleteDate).ToString(_dateFormat) : string.Empty);} }

        /// <summary>
        /// True only for the Pending or Reopen keys. A null or blank StatusId gives false before
        /// any key lookup.
        /// </summary>
        public Boolean IsPendingOrReopened { get { return !string.IsNullOrWhiteSpace(StatusId) && (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Pending) || StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Reopen) ); } }
        #endregion
        #region db property wrapper

        /// <summary>
        /// Every entity-backed property below follows this shape. The getter returns the type's
        /// default while Entity is null. The setter is a silent no-op while Entity is null.
        /// Otherwise the entity is written and AddConditionalIsDirty is called only when the value
        /// differs.
        /// </summary>
        public string RecordId 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.RecordId ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 // object.Equals boxes both sides and treats two nulls as equal. Writing null
					 // over null is therefore not a change and does not reach the dirty call.
					 if (!object.Equals(Entity.RecordId, value)) 
					 { 
						 Entity.RecordId = value; 
                         AddConditionalIsDirty();

                     } 
					 // Raised whenever Entity exists, even when the value is unchanged, so
					 // bindings refresh after a same-value assignment.
					 RaisePropertyChanged(() => RecordId); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// Read by IsApproveCheckBoxEnable. Setting it does not raise a notification for that
		 /// derived property.
		 /// </summary>
		 public DateTime? StartDate 
		{ 
			 get { return Entity ==  null ? default(DateTime?) : Entity.StartDate ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 // DateTime equality compares ticks only, so a value with the same ticks but a
					 // different Kind counts as unchanged and is not written.
					 if (!object.Equals(Entity.StartDate, value)) 
					 { 
						 Entity.StartDate = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => StartDate); 
				 } 
			 } 
		} 

		 public DateTime? EndDate 
		{ 
			 get { return Entity ==  null ? default(DateTime?) : Entity.EndDate ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.EndDate, value)) 
					 { 
						 Entity.EndDate = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => EndDate); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// One of the parts of SeaStartPosition. SeaStartPosition gets no change notification when
		 /// this setter runs.
		 /// </summary>
		 public string StartLatitude 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.StartLatitude ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.StartLatitude, value)) 
					 { 
						 Entity.StartLatitude = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => StartLatitude); 
				 } 
			 } 
		} 

		 public string StartLongitude 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.StartLongitude ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.StartLongitude, value)) 
					 { 
						 Entity.StartLongitude = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => StartLongitude); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// EndLatitude and EndLongitude together build SeaEndPosition, the same way as the start
		 /// position.
		 /// </summary>
		 public string EndLatitude 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.EndLatitude ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.EndLatitude, value)) 
					 { 
						 Entity.EndLatitude = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => EndLatitude); 
				 } 
			 } 
		} 

		 public string EndLongitude 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.EndLongitude ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.EndLongitude, value)) 
					 { 
						 Entity.EndLongitude = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => EndLongitude); 
				 } 
			 } 
		} 

		 public string CategoryId 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.CategoryId ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.CategoryId, value)) 
					 { 
						 Entity.CategoryId = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => CategoryId); 
				 } 
			 } 
		} 

		 public string CategoryCode 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.CategoryCode ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.CategoryCode, value)) 
					 { 
						 Entity.CategoryCode = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => CategoryCode); 
				 } 
			 } 
		} 

		 public string CategoryDescription 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.CategoryDescription ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.CategoryDescription, value)) 
					 { 
						 Entity.CategoryDescription = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => CategoryDescription); 
				 } 
			 } 
		} 

		 public string PortId 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.PortId ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.PortId, value)) 
					 { 
						 Entity.PortId = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => PortId); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// Used by PortPosition. A blank name drops both the name and its separator from that
		 /// text.
		 /// </summary>
		 public string PortName 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.PortName ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.PortName, value)) 
					 { 
						 Entity.PortName = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => PortName); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// Used by PortPosition as its last part, with no trailing separator.
		 /// </summary>
		 public string Receiver 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.Receiver ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.Receiver, value)) 
					 { 
						 Entity.Receiver = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => Receiver); 
				 } 
			 } 
		} 

		 public string Berth 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.Berth ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.Berth, value)) 
					 { 
						 Entity.Berth = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => Berth); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// The status tests in IsApproveCheckBoxEnable and IsPendingOrReopened read this live.
		 /// DischargeStatus and DischargeStatusColor were fixed by OnInitialised and keep their old
		 /// values after this setter runs.
		 /// </summary>
		 public string StatusId 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.StatusId ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.StatusId, value)) 
					 { 
						 Entity.StatusId = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => StatusId); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// Copied into DischargeStatus once, at construction. Later changes here do not reach
		 /// DischargeStatus.
		 /// </summary>
		 public string StatusShortCode 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.StatusShortCode ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.StatusShortCode, value)) 
					 { 
						 Entity.StatusShortCode = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => StatusShortCode); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// Copied into DischargeStatusDescription at construction, unless the record is deleted.
		 /// </summary>
		 public string StatusDescription 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.StatusDescription ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.StatusDescription, value)) 
					 { 
						 Entity.StatusDescription = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => StatusDescription); 
				 } 
			 } 
		} 

		 public string Remark 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.Remark ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.Remark, value)) 
					 { 
						 Entity.Remark = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => Remark); 
				 } 
			 } 
		} 

		 public string ReportedById 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.ReportedById ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.ReportedById, value)) 
					 { 
						 Entity.ReportedById = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => ReportedById); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// First part of ReportedBy. A blank value drops it together with its separator.
		 /// </summary>
		 public string Reporter 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.Reporter ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.Reporter, value)) 
					 { 
						 Entity.Reporter = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => Reporter); 
				 } 
			 } 
		} 

		 public string ApproverId 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.ApproverId ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.ApproverId, value)) 
					 { 
						 Entity.ApproverId = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => ApproverId); 
				 } 
			 } 
		} 

		 public string Approver 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.Approver ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.Approver, value)) 
					 { 
						 Entity.Approver = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => Approver); 
				 } 
			 } 
		} 

		 public string VerifierId 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.VerifierId ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.VerifierId, value)) 
					 { 
						 Entity.VerifierId = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => VerifierId); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// Combined with VerifierRank into VerifierFullName, once, at construction.
		 /// </summary>
		 public string Verifier 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.Verifier ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.Verifier, value)) 
					 { 
						 Entity.Verifier = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => Verifier); 
				 } 
			 } 
		} 

		 public string ReopenComment 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.ReopenComment ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.ReopenComment, value)) 
					 { 
						 Entity.ReopenComment = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => ReopenComment); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// When this is true at construction, OnInitialised replaces the status code, description
		 /// and colour with the deleted values. Changing it afterwards leaves those values as they
		 /// were.
		 /// </summary>
		 public bool IsDeleted 
		{ 
			 get { return Entity ==  null ? default(bool) : Entity.IsDeleted ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.IsDeleted, value)) 
					 { 
						 Entity.IsDeleted = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => IsDeleted); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// Middle part of ReportedBy, placed between the name and the date.
		 /// </summary>
		 public string ReporterRank 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.ReporterRank ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.ReporterRank, value)) 
					 { 
						 Entity.ReporterRank = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => ReporterRank); 
				 } 
			 } 
		} 

		 public string ApproverRank 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.ApproverRank ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.ApproverRank, value)) 
					 { 
						 Entity.ApproverRank = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => ApproverRank); 
				 } 
			 } 
		} 

		 public string VerifierRank 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.VerifierRank ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.VerifierRank, value)) 
					 { 
						 Entity.VerifierRank = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => VerifierRank); 
				 } 
			 } 
		} 

		 public bool AtPort 
		{ 
			 get { return Entity ==  null ? default(bool) : Entity.AtPort ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.AtPort, value)) 
					 { 
						 Entity.AtPort = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => AtPort); 
				 } 
			 } 
		} 

		 public bool AtSea 
		{ 
			 get { return Entity ==  null ? default(bool) : Entity.AtSea ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.AtSea, value)) 
					 { 
						 Entity.AtSea = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => AtSea); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// decimal equality ignores scale, so setting 1.00 over a stored 1.0 counts as unchanged
		 /// and the stored scale is kept.
		 /// </summary>
		 public decimal? SeaDischargeQuantity 
		{ 
			 get { return Entity ==  null ? default(decimal?) : Entity.SeaDischargeQuantity ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.SeaDischargeQuantity, value)) 
					 { 
						 Entity.SeaDischargeQuantity = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => SeaDischargeQuantity); 
				 } 
			 } 
		} 

		 public decimal? PortDischargeQuantity 
		{ 
			 get { return Entity ==  null ? default(decimal?) : Entity.PortDischargeQuantity ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.PortDischargeQuantity, value)) 
					 { 
						 Entity.PortDischargeQuantity = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => PortDischargeQuantity); 
				 } 
			 } 
		} 

		 public decimal? IncineratedQuantity 
		{ 
			 get { return Entity ==  null ? default(decimal?) : Entity.IncineratedQuantity ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.IncineratedQuantity, value)) 
					 { 
						 Entity.IncineratedQuantity = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => IncineratedQuantity); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// Last part of ReportedBy, formatted with _dateFormat when present.
		 /// </summary>
		 public DateTime? ReportedDate 
		{ 
			 get { return Entity ==  null ? default(DateTime?) : Entity.ReportedDate ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.ReportedDate, value)) 
					 { 
						 Entity.ReportedDate = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => ReportedDate); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// Last part of ApprovedBy.
		 /// </summary>
		 public DateTime? ApprovedDate 
		{ 
			 get { return Entity ==  null ? default(DateTime?) : Entity.ApprovedDate ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.ApprovedDate, value)) 
					 { 
						 Entity.ApprovedDate = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => ApprovedDate); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// Last part of VerifiedBy.
		 /// </summary>
		 public DateTime? VerifiedDate 
		{ 
			 get { return Entity ==  null ? default(DateTime?) : Entity.VerifiedDate ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.VerifiedDate, value)) 
					 { 
						 Entity.VerifiedDate = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => VerifiedDate); 
				 } 
			 } 
		} 

		 public bool IsRecordUpdated 
		{ 
			 get { return Entity ==  null ? default(bool) : Entity.IsRecordUpdated ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.IsRecordUpdated, value)) 
					 { 
						 Entity.IsRecordUpdated = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => IsRecordUpdated); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// First part of DeletedRemark.
		 /// </summary>
		 public string DeleteReason 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.DeleteReason ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.DeleteReason, value)) 
					 { 
						 Entity.DeleteReason = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => DeleteReason); 
				 } 
			 } 
		} 

		 public string DeletedByName 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.DeletedByName ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.DeletedByName, value)) 
					 { 
						 Entity.DeletedByName = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => DeletedByName); 
				 } 
			 } 
		} 

		 public string DeletedByRank 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.DeletedByRank ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.DeletedByRank, value)) 
					 { 
						 Entity.DeletedByRank = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => DeletedByRank); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// Last part of DeletedRemark. No separator follows it.
		 /// </summary>
		 public DateTime? DeleteDate 
		{ 
			 get { return Entity ==  null ? default(DateTime?) : Entity.DeleteDate ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.DeleteDate, value)) 
					 { 
						 Entity.DeleteDate = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => DeleteDate); 
				 } 
			 } 
		} 

		 public string RecordStatus 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.RecordStatus ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.RecordStatus, value)) 
					 { 
						 Entity.RecordStatus = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => RecordStatus); 
				 } 
			 } 
		} 

		 public bool IsValidated 
		{ 
			 get { return Entity ==  null ? default(bool) : Entity.IsValidated ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.IsValidated, value)) 
					 { 
						 Entity.IsValidated = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => IsValidated); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// A nullable enum, compared boxed. Null against null is unchanged, and null against any
		 /// value counts as a change.
		 /// </summary>
		 public EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType? DischargeType 
		{ 
			 get { return Entity ==  null ? default(EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeType?) : Entity.DischargeType ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.DischargeType, value)) 
					 { 
						 Entity.DischargeType = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => DischargeType); 
				 } 
			 } 
		} 

		 public string EntId 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.EntId ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.EntId, value)) 
					 { 
						 Entity.EntId = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => EntId); 
				 } 
			 } 
		} 

		 /// <summary>
		 /// A non-nullable int, so the getter returns 0 while Entity is null and callers cannot
		 /// tell that apart from a real 0.
		 /// </summary>
		 public int EntCode 
		{ 
			 get { return Entity ==  null ? default(int) : Entity.EntCode ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.EntCode, value)) 
					 { 
						 Entity.EntCode = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => EntCode); 
				 } 
			 } 
		} 

		 public string EventName 
		{ 
			 get { return Entity ==  null ? default(string) : Entity.EventName ; } 
			 set 
			 { 
				 if(Entity !=  null)
				 {
					 if (!object.Equals(Entity.EventName, value)) 
					 { 
						 Entity.EventName = value; 
                         AddConditionalIsDirty();

                     } 
					 RaisePropertyChanged(() => EventName); 
				 } 
			 } 
		} 
		#endregion
        #region Init
        /// <summary>
        /// Runs once, from the constructor, and derives display state from the wrapped fields. The
        /// steps run in this order: verifier name, status text, default colour, colour per status,
        /// and finally the deleted override.
        /// </summary>
        private void OnInitialised()
        {
            // Built without blank checks, so a null verifier and rank give ", " and a verifier "V"
            // with no rank gives "V, ".
            VerifierFullName = Verifier + ", " + VerifierRank;
            DischargeStatus = StatusShortCode;
            DischargeStatusDescription = StatusDescription;          
            // Gray is the starting value, so a null or blank StatusId, or one that matches no
            // branch below, stays gray.
            DischargeStatusColor = KPI.gray;
            if (!string.IsNullOrWhiteSpace(StatusId))
            {               
                if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Pending))
                {
                    DischargeStatusColor = KPI.gray;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Reopen))
                {
                    DischargeStatusColor = KPI.gray;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.SignedOff))
                {
                    DischargeStatusColor = KPI.gray;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Approved))
                {
                    // Approved and Verified are the only statuses that switch the colour away from
                    // gray. Pending, Reopen and SignedOff set gray again.
                    DischargeStatusColor = KPI.Red;
                }
                else if (StatusId == EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified))
                {
                    DischargeStatusColor = KPI.Red;
                }
            }
            // Checked after the status branches, so a deleted record ends up black with code "D"
            // even if its status is Approved.
            if (IsDeleted)
            {
                // Fixed code shown for deleted rows in place of StatusShortCode.
                DischargeStatus = "D";
                DischargeStatusDescription = EnumsHelper.GetDescription(EnvironmentalStatus.Deleted);
                DischargeStatusColor = KPI.black;
            }           
        }        
        #endregion

        /// <summary>
        /// A plain backing-field property. It does not touch Entity or the dirty state, and it
        /// raises PropertyChanged on every assignment without comparing values.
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
        /// Holds the code taken from StatusShortCode or "D". Setting it directly does not write
        /// back to the entity.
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
        /// The description text that goes with DischargeStatus. Like the code, it is not written
        /// back to the entity.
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

        /// <summary>
        /// Set once by OnInitialised from Verifier and VerifierRank. It does not follow later
        /// changes to either.
        /// </summary>
        public string VerifierFullName
        {
            get { return _verifierFullName; }
            set
            {
                _verifierFullName = value;
                RaisePropertyChanged(() => VerifierFullName);
            }
        }
        /// <summary>
        /// Stored on Entity, not in a field. When Entity is null the getter returns false and
        /// assignments are ignored.
        /// </summary>
        public bool IsApproveSelected
        {
            get { return Entity == null ? default(bool) : Entity.IsApproveSelected; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsApproveSelected, value))
                    {
                        Entity.IsApproveSelected = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is written and after the dirty call, so the
                        // handler already sees the new value. The null-conditional call makes an
                        // owner with no subscription a no-op.
                        OnApproveSelectionChanged?.Invoke(this);
                    }
                    // The owner's handler has already run by the time bindings are notified here.
                    RaisePropertyChanged(() => IsApproveSelected);
                }
            }
        }

        /// <summary>
        /// A change to this flag fires OnLogbookSignOffSelectionChanged.
        /// </summary>
        public bool IsEventSelected
        {
            get { return Entity == null ? default(bool) : Entity.IsEventSelected; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsEventSelected, value))
                    {
                        Entity.IsEventSelected = value;
                        AddConditionalIsDirty();
                        // Fired only on a real change, after the entity update and the dirty call.
                        OnLogbookSignOffSelectionChanged?.Invoke(this);
                    }
                    RaisePropertyChanged(() => IsEventSelected);
                }
            }
        }

        /// <summary>
        /// Same flow as IsApproveSelected, but it fires OnReopenSelectionChanged.
        /// </summary>
        public bool IsReopenSelected
        {
            get { return Entity == null ? default(bool) : Entity.IsReopenSelected; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsReopenSelected, value))
                    {
                        Entity.IsReopenSelected = value;
                        AddConditionalIsDirty();
                        // The handler receives this instance, with Entity already holding the new
                        // flag value.
                        OnReopenSelectionChanged?.Invoke(this);
                    }
                    RaisePropertyChanged(() => IsReopenSelected);
                }
            }
        }

        /// <summary>
        /// The base constructor runs first, so the entity is in place before OnInitialised reads
        /// through the wrapper properties. If the entity is null, every wrapper getter returns its
        /// default, leaving the colour gray, the status null and VerifierFullName as ", ".
        /// </summary>
        public EnvironmentGarbageLogbookResponseViewModel(EnvironmentGarbageLogbookResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Must stay after the base call, because every value it derives comes from the wrapped
            // entity.
            OnInitialised();
        }
    }
}
