/*
 * Wraps an OfficeAccidentSummary entity for data binding. Each entity field is exposed as a
 * property whose setter runs a Changing hook that may rewrite the value, writes through only on a
 * real change, marks the wrapper dirty and raises change notification. A yes/no pair of flags
 * mirrors the nullable work-related answer, and the actual severity decides whether the closure
 * comment or the manager comment fields are visible. The constructor builds a fresh entity, then
 * OnInitialised syncs the yes/no flags, registers validation for Description and ReportDate and
 * computes the comment state. Saving hands the entity to the vessel hazocc data service.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeAccidentSummaryViewModel : BaseEntityWrapper<OfficeAccidentSummary>
    {
        #region Fields
        #region Private
        /// <summary>
        /// Text shown as the closure comment. Only SetClosureComments sets it, from MsqComments or,
        /// when that is blank, from FleetManagerComments.
        /// </summary>
        private string _closureComments;
        /// <summary>
        /// True when the actual severity matches the near-miss key. It is set together with the two
        /// manager flags below, which always take the opposite value.
        /// </summary>
        private bool _isClosureCommentVisible;
        /// <summary>
        /// Always holds the same value as _isFleetManagerCommentsVisible, since SetClosureComments
        /// sets both in one chained assignment.
        /// </summary>
        private bool _isHSEQManagerCommentsVisible;
        private bool _isFleetManagerCommentsVisible;
        /// <summary>
        /// Backing fields for the yes/no pair. OnInitialised writes them directly, so loading the
        /// entity does not go back through the setters and rewrite IsAccidentWorkRelated.
        /// </summary>
        private bool _workRelatedYes;
        private bool _workRelatedNo;

        #endregion
        #endregion
        #region Properties        

        /// <summary>
        /// Read-only to bindings. Its value is a snapshot taken in SetClosureComments, so editing
        /// MsqComments or FleetManagerComments afterwards does not change it unless
        /// SetClosureComments runs again.
        /// </summary>
        public string ClosureComments
        {
            get
            {
                return _closureComments;
            }
        }
        /// <summary>
        /// Has no setter, so a binding sees a new value only when SetClosureComments changes the
        /// field and raises the notification.
        /// </summary>
        public bool IsClosureCommentVisible
        {
            get
            {
                return _isClosureCommentVisible;
            }
        }

        public bool IsHSEQManagerCommentsVisible
        {
            get
            {
                return _isHSEQManagerCommentsVisible;
            }
        }

        /// <summary>
        /// Shares its value with IsHSEQManagerCommentsVisible, so both manager comment areas show
        /// or hide together.
        /// </summary>
        public bool IsFleetManagerCommentsVisible
        {
            get
            {
                return _isFleetManagerCommentsVisible;
            }
        }
       

        /// <summary>
        /// One half of a yes/no choice. Its setter writes through to IsAccidentWorkRelated, which
        /// is the value the entity keeps.
        /// </summary>
        public bool WorkRelatedYes
        {
            get
            {
                return _workRelatedYes;
            }
            set
            {
                // The write-through runs only when Set reports a change, so selecting the same
                // option again leaves the entity and the dirty state alone.
                if (Set(() => WorkRelatedYes, ref _workRelatedYes, value))
                {
                    // Maps the flag straight to the answer: true means work related, and clearing
                    // it records false. For example, setting WorkRelatedYes from true to false
                    // stores IsAccidentWorkRelated = false.
                    IsAccidentWorkRelated = value;
                }
            }
        }

        public bool WorkRelatedNo
        {
            get
            {
                return _workRelatedNo;
            }
            set
            {
                // Setting this flag does not touch _workRelatedYes. The two fields stay opposite
                // only as long as the bound controls set both.
                if (Set(() => WorkRelatedNo, ref _workRelatedNo, value))
                {
                    // Inverted mapping: WorkRelatedNo = true stores IsAccidentWorkRelated = false,
                    // and WorkRelatedNo = false stores true.
                    IsAccidentWorkRelated = !value;
                }
            }
        }
        // ImrId - Entity property wrapper
        public string ImrId
        {
            // Every wrapper below has this same getter and setter shape; only the entity field and
            // the hook names differ.
            get
            {
                // With no entity, the getter returns the type's default (null for these strings
                // and nullable values) instead of throwing.
                return Entity != null && Entity != null ? Entity.ImrId : default(string);
            }
            set
            {
                // With no entity, the setter does nothing at all: no hook, no dirty mark and no
                // notification.
                if (Entity != null)
               {
                    // The Changing hook takes the value by ref, so it can replace the incoming
                    // value before the comparison and the write. A partial method with no body
                    // compiles away together with this call.
                    this.OnImrIdChanging(ref value);
                    // object.Equals compares strings by content and treats two nulls as equal, but
                    // null and an empty string differ, so setting "" over null counts as a change.
                    if (!object.Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        // Dirty marking happens only inside the change branch, so writing the same
                        // value back does not mark the wrapper dirty.
                        this.AddConditionalIsDirty();
                        this.OnImrIdChanged();
                    }
                    // The notification is raised outside the change branch. Bindings are told of
                    // the property even when the value is unchanged, and they also pick up any
                    // value the Changing hook substituted.
                    this.RaisePropertyChanged(() => this.ImrId);
                }
            }
        }

        // VesselId - Entity property wrapper
        public string VesselId
        {
            get
            {
                return Entity != null && Entity != null ? Entity.VesselId : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        // ReportDate - Entity property wrapper
        public DateTime? ReportDate
        {
            // Also checked by CreateValidation, which reports an error for as long as this has no
            // value.
            get
            {
                // Nullable dates come back as null both when the entity field is empty and when
                // there is no entity.
                return Entity != null && Entity != null ? Entity.ReportDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnReportDateChanging(ref value);
                    // Boxed nullable dates compare by value, so setting the same date and time
                    // again is no change, and null on both sides also counts as equal.
                    if (!object.Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        this.AddConditionalIsDirty();
                        this.OnReportDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.ReportDate);
                }
            }
        }
        
        // UpdatedDate - Entity property wrapper
        public DateTime? UpdatedDate
        {
            get
            {
                return Entity != null && Entity != null ? Entity.UpdatedDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnUpdatedDateChanging(ref value);
                    if (!object.Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        this.AddConditionalIsDirty();
                        this.OnUpdatedDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedDate);
                }
            }
        }

        // CreatedBy - Entity property wrapper
        public string CreatedBy
        {
            get
            {
                return Entity != null && Entity != null ? Entity.CreatedBy : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnCreatedByChanging(ref value);
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        this.AddConditionalIsDirty();
                        this.OnCreatedByChanged();
                    }
                    this.RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }

        // AccidentDateTime - Entity property wrapper
        public DateTime? AccidentDateTime
        {
            get
            {
                return Entity != null && Entity != null ? Entity.AccidentDateTime : default(DateTime?);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnAccidentDateTimeChanging(ref value);
                    if (!object.Equals(Entity.AccidentDateTime, value))
                    {
                        Entity.AccidentDateTime = value;
                        this.AddConditionalIsDirty();
                        this.OnAccidentDateTimeChanged();
                    }
                    this.RaisePropertyChanged(() => this.AccidentDateTime);
                }
            }
        }

        // SafetyOfficer - Entity property wrapper
        public string SafetyOfficer
        {
            get
            {
                return Entity != null && Entity != null ? Entity.SafetyOfficer : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnSafetyOfficerChanging(ref value);
                    if (!object.Equals(Entity.SafetyOfficer, value))
                    {
                        Entity.SafetyOfficer = value;
                        this.AddConditionalIsDirty();
                        this.OnSafetyOfficerChanged();
                    }
                    this.RaisePropertyChanged(() => this.SafetyOfficer);
                }
            }
        }

        // ParentReportId - Entity property wrapper
        public string ParentReportId
        {
            get
            {
                return Entity != null && Entity != null ? Entity.ParentReportId : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnParentReportIdChanging(ref value);
                    if (!object.Equals(Entity.ParentReportId, value))
                    {
                        Entity.ParentReportId = value;
                        this.AddConditionalIsDirty();
                        this.OnParentReportIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ParentReportId);
                }
            }
        }

        // ClassificationId - Entity property wrapper
        public string ClassificationId
        {
            get
            {
                return Entity != null && Entity != null ? Entity.ClassificationId : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnClassificationIdChanging(ref value);
                    if (!object.Equals(Entity.ClassificationId, value))
                    {
                        Entity.ClassificationId = value;
                        this.AddConditionalIsDirty();
                        this.OnClassificationIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ClassificationId);
                }
            }
        }

        // Classification - Entity property wrapper
        public string Classification
        {
            get
            {
                return Entity != null && Entity != null ? Entity.Classification : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnClassificationChanging(ref value);
                    if (!object.Equals(Entity.Classification, value))
                    {
                        Entity.Classification = value;
                        this.AddConditionalIsDirty();
                        this.OnClassificationChanged();
                    }
                    this.RaisePropertyChanged(() => this.Classification);
                }
            }
        }

        // MasterName - Entity property wrapper
        public string MasterName
        {
            get
            {
                return Entity != null && Entity != null ? Entity.MasterName : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnMasterNameChanging(ref value);
                    if (!object.Equals(Entity.MasterName, value))
                    {
                        Entity.MasterName = value;
                        this.AddConditionalIsDirty();
                        this.OnMasterNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.MasterName);
                }
            }
        }

        // ShipRefNo - Entity property wrapper
        public string ShipRefNo
        {
            get
            {
                return Entity != null && Entity != null ? Entity.ShipRefNo : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnShipRefNoChanging(ref value);
                    if (!object.Equals(Entity.ShipRefNo, value))
                    {
                        Entity.ShipRefNo = value;
                        this.AddConditionalIsDirty();
                        this.OnShipRefNoChanged();
                    }
                    this.RaisePropertyChanged(() => this.ShipRefNo);
                }
            }
        }

        // PotentialSeverityId - Entity property wrapper
        public string PotentialSeverityId
        {
            get
            {
                return Entity != null && Entity != null ? Entity.PotentialSeverityId : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnPotentialSeverityIdChanging(ref value);
                    if (!object.Equals(Entity.PotentialSeverityId, value))
                    {
                        Entity.PotentialSeverityId = value;
                        this.AddConditionalIsDirty();
                        this.OnPotentialSeverityIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.PotentialSeverityId);
                }
            }
        }

        // ActualSeverityId - Entity property wrapper
        public string ActualSeverityId
        {
            // Drives comment visibility in SetClosureComments. In this file that runs only during
            // initialisation, so a later change here does not switch the visible comment fields.
            get
            {
                return Entity != null && Entity != null ? Entity.ActualSeverityId : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnActualSeverityIdChanging(ref value);
                    if (!object.Equals(Entity.ActualSeverityId, value))
                    {
                        Entity.ActualSeverityId = value;
                        this.AddConditionalIsDirty();
                        this.OnActualSeverityIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ActualSeverityId);
                }
            }
        }

        // Description - Entity property wrapper
        public string Description
        {
            // Checked by CreateValidation: null, empty or whitespace-only text gives an error.
            get
            {
                return Entity != null && Entity != null ? Entity.Description : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnDescriptionChanging(ref value);
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        this.AddConditionalIsDirty();
                        this.OnDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        // InvestigateName - Entity property wrapper
        public string InvestigateName
        {
            get
            {
                return Entity != null && Entity != null ? Entity.InvestigateName : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnInvestigateNameChanging(ref value);
                    if (!object.Equals(Entity.InvestigateName, value))
                    {
                        Entity.InvestigateName = value;
                        this.AddConditionalIsDirty();
                        this.OnInvestigateNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.InvestigateName);
                }
            }
        }

        // InvestigateRank - Entity property wrapper
        public string InvestigateRank
        {
            get
            {
                return Entity != null && Entity != null ? Entity.InvestigateRank : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnInvestigateRankChanging(ref value);
                    if (!object.Equals(Entity.InvestigateRank, value))
                    {
                        Entity.InvestigateRank = value;
                        this.AddConditionalIsDirty();
                        this.OnInvestigateRankChanged();
                    }
                    this.RaisePropertyChanged(() => this.InvestigateRank);
                }
            }
        }

        // InvestigateRankName - Entity property wrapper
        public string InvestigateRankName
        {
            get
            {
                return Entity != null && Entity != null ? Entity.InvestigateRankName : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnInvestigateRankNameChanging(ref value);
                    if (!object.Equals(Entity.InvestigateRankName, value))
                    {
                        Entity.InvestigateRankName = value;
                        this.AddConditionalIsDirty();
                        this.OnInvestigateRankNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.InvestigateRankName);
                }
            }
        }

        // InvestigateDate - Entity property wrapper
        public DateTime? InvestigateDate
        {
            get
            {
                return Entity != null && Entity != null ? Entity.InvestigateDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnInvestigateDateChanging(ref value);
                    if (!object.Equals(Entity.InvestigateDate, value))
                    {
                        Entity.InvestigateDate = value;
                        this.AddConditionalIsDirty();
                        this.OnInvestigateDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.InvestigateDate);
                }
            }
        }

        // LogBookDate - Entity property wrapper
        public DateTime? LogBookDate
        {
            get
            {
                return Entity != null && Entity != null ? Entity.LogBookDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnLogBookDateChanging(ref value);
                    if (!object.Equals(Entity.LogBookDate, value))
                    {
                        Entity.LogBookDate = value;
                        this.AddConditionalIsDirty();
                        this.OnLogBookDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.LogBookDate);
                }
            }
        }

        // IsAccidentWorkRelated - Entity property wrapper
        public bool? IsAccidentWorkRelated
        {
            // Holds three states: null for unanswered, true or false. WorkRelatedYes and
            // WorkRelatedNo write it, but setting it directly does not update those two flags
            // after initialisation.
            get
            {
                return Entity != null && Entity != null ? Entity.IsAccidentWorkRelated : default(bool?);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnIsAccidentWorkRelatedChanging(ref value);
                    if (!object.Equals(Entity.IsAccidentWorkRelated, value))
                    {
                        Entity.IsAccidentWorkRelated = value;
                        this.AddConditionalIsDirty();
                        this.OnIsAccidentWorkRelatedChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsAccidentWorkRelated);
                }
            }
        }

        // ClosedDate - Entity property wrapper
        public DateTime? ClosedDate
        {
            get
            {
                return Entity != null && Entity != null ? Entity.ClosedDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnClosedDateChanging(ref value);
                    if (!object.Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        this.AddConditionalIsDirty();
                        this.OnClosedDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.ClosedDate);
                }
            }
        }

        // MsqComments - Entity property wrapper
        public string MsqComments
        {
            // Preferred source for ClosureComments whenever it holds any non-whitespace text.
            get
            {
                return Entity != null && Entity != null ? Entity.MsqComments : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnMsqCommentsChanging(ref value);
                    if (!object.Equals(Entity.MsqComments, value))
                    {
                        Entity.MsqComments = value;
                        this.AddConditionalIsDirty();
                        this.OnMsqCommentsChanged();
                    }
                    this.RaisePropertyChanged(() => this.MsqComments);
                }
            }
        }

        // FleetManagerComments - Entity property wrapper
        public string FleetManagerComments
        {
            // Fallback for ClosureComments, used when MsqComments is null, empty or whitespace.
            get
            {
                return Entity != null && Entity != null ? Entity.FleetManagerComments : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnFleetManagerCommentsChanging(ref value);
                    if (!object.Equals(Entity.FleetManagerComments, value))
                    {
                        Entity.FleetManagerComments = value;
                        this.AddConditionalIsDirty();
                        this.OnFleetManagerCommentsChanged();
                    }
                    this.RaisePropertyChanged(() => this.FleetManagerComments);
                }
            }
        }

        // ReportTypeId - Entity property wrapper
        public string ReportTypeId
        {
            get
            {
                return Entity != null && Entity != null ? Entity.ReportTypeId : default(string);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnReportTypeIdChanging(ref value);
                    if (!object.Equals(Entity.ReportTypeId, value))
                    {
                        Entity.ReportTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnReportTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ReportTypeId);
                }
            }
        }

        // MsqCommentDate - Entity property wrapper
        public DateTime? MsqCommentDate
        {
            get
            {
                return Entity != null && Entity != null ? Entity.MsqCommentDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnMsqCommentDateChanging(ref value);
                    if (!object.Equals(Entity.MsqCommentDate, value))
                    {
                        Entity.MsqCommentDate = value;
                        this.AddConditionalIsDirty();
                        this.OnMsqCommentDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.MsqCommentDate);
                }
            }
        }

        // FleetManagerCommentDate - Entity property wrapper
        public DateTime? FleetManagerCommentDate
        {
            get
            {
                return Entity != null && Entity != null ? Entity.FleetManagerCommentDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
               {
                    this.OnFleetManagerCommentDateChanging(ref value);
                    if (!object.Equals(Entity.FleetManagerCommentDate, value))
                    {
                        Entity.FleetManagerCommentDate = value;
                        this.AddConditionalIsDirty();
                        this.OnFleetManagerCommentDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.FleetManagerCommentDate);
                }
            }
        }        
        #endregion

        #region Constructor
        /// <summary>
        /// Always wraps a newly constructed OfficeAccidentSummary flagged as new;
        /// isStartMarkingDirty is handed to the base class unchanged.
        /// </summary>
        public OfficeAccidentSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OfficeAccidentSummary(), context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty)
        {
            // OnCreated runs first, before any of the state that OnInitialised sets up exists.
            this.OnCreated();
            // At this point OnInitialised reads IsAccidentWorkRelated, ActualSeverityId and the
            // two comment fields from the entity to derive the flags and comment state.
            OnInitialised();
        }
        #endregion

        #region Protected
        /// <summary>
        /// Override of the base save step. The given entity and cancellation token go straight to
        /// SaveOfficeAccidentSummary, and its UpdateResponse is returned unchanged; an exception
        /// from the service reaches the caller.
        /// </summary>
        protected override async Task<UpdateResponse<OfficeAccidentSummary>> ExecuteSave(OfficeAccidentSummary entity, CancellationToken token)
        {
            return await VMService.DataService.VesselHazoccService.SaveOfficeAccidentSummary(entity, token);
        }
        #endregion
        #region Private

        /// <summary>
        /// Recomputes the comment state from ActualSeverityId, MsqComments and
        /// FleetManagerComments, then notifies bindings of all four derived properties.
        /// </summary>
        private void SetClosureComments()
        {
            // True only when ActualSeverityId equals the near-miss key; any other value leaves the
            // closure comment hidden.
            _isClosureCommentVisible = ActualSeverityId == HazOccReportSeverity.NearMiss.GetKeyValue();
            // String == and != are exact complements, so exactly one group is visible: either the
            // closure comment or both manager comments.
            _isFleetManagerCommentsVisible = _isHSEQManagerCommentsVisible = ActualSeverityId != HazOccReportSeverity.NearMiss.GetKeyValue();
           // Example: MsqComments "   " with FleetManagerComments "Reviewed" gives "Reviewed". If
           // both are blank, the fleet manager value is used as it is, possibly null.
           _closureComments = !string.IsNullOrWhiteSpace(MsqComments) ? MsqComments : FleetManagerComments;           
            // The notifications follow all four assignments because the getters only read the
            // backing fields. Raising them earlier would publish stale values.
            RaisePropertyChanged(() => IsClosureCommentVisible);
            RaisePropertyChanged(() => IsFleetManagerCommentsVisible);
            RaisePropertyChanged(() => IsHSEQManagerCommentsVisible);
            RaisePropertyChanged(() => ClosureComments);            
        }

        /// <summary>
        /// Registers the two field rules; each rule is a delegate, so it re-reads the current
        /// property value each time it is evaluated.
        /// </summary>
        private void CreateValidation()
        {  
            // Each rule returns the message to show, or string.Empty when the value is acceptable.
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
            // Only presence is checked here, so any date, past or future, passes.
            AddPropertyValidation(() => ReportDate, () => !ReportDate.HasValue ? "Reported date cannnot be blank." : string.Empty);  
        }

        /// <summary>
        /// Runs once from the constructor. The order is flags, then validation, then comment state.
        /// </summary>
        private void OnInitialised()
        {
            // An unanswered (null) value leaves both flags false, so neither option starts
            // selected.
            if (IsAccidentWorkRelated.HasValue)
            {
                // Convert.ToBoolean receives the boxed bool, which HasValue has already shown is
                // not null.
                _workRelatedYes = Convert.ToBoolean(IsAccidentWorkRelated);
                // Fields are written directly and notified by hand. Skipping the setters means
                // loading does not call Set, mark the wrapper dirty or write IsAccidentWorkRelated
                // back.
                RaisePropertyChanged(() => WorkRelatedYes);
                _workRelatedNo = !Convert.ToBoolean(IsAccidentWorkRelated);
                RaisePropertyChanged(() => WorkRelatedNo);
            }
            this.CreateValidation();            
            // Runs last, so the comment state reflects the entity as it stands after the steps
            // above.
            SetClosureComments();
        }
        #endregion
        /// <summary>
        /// Declarations of the hooks called from the wrappers above. Any of them without a body
        /// compiles away together with its calls, and a Changing hook may rewrite the value through
        /// its ref parameter.
        /// </summary>
        partial void OnImrIdChanging(ref string value);
        partial void OnImrIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnReportDateChanging(ref DateTime? value);
        partial void OnReportDateChanged();
        partial void OnUpdatedDateChanging(ref DateTime? value);
        partial void OnUpdatedDateChanged();
        partial void OnCreatedByChanging(ref string value);
        partial void OnCreatedByChanged();
        partial void OnAccidentDateTimeChanging(ref DateTime? value);
        partial void OnAccidentDateTimeChanged();
        partial void OnSafetyOfficerChanging(ref string value);
        partial void OnSafetyOfficerChanged();
        partial void OnParentReportIdChanging(ref string value);
        partial void OnParentReportIdChanged();
        partial void OnClassificationIdChanging(ref string value);
        partial void OnClassificationIdChanged();
        partial void OnClassificationChanging(ref string value);
        partial void OnClassificationChanged();
        partial void OnMasterNameChanging(ref string value);
        partial void OnMasterNameChanged();
        partial void OnShipRefNoChanging(ref string value);
        partial void OnShipRefNoChanged();
        partial void OnPotentialSeverityIdChanging(ref string value);
        partial void OnPotentialSeverityIdChanged();
        /// <summary>
        /// These two hooks fire on ActualSeverityId edits; the comment visibility is not
        /// recalculated by the setter itself.
        /// </summary>
        partial void OnActualSeverityIdChanging(ref string value);
        partial void OnActualSeverityIdChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnInvestigateNameChanging(ref string value);
        partial void OnInvestigateNameChanged();
        partial void OnInvestigateRankChanging(ref string value);
        partial void OnInvestigateRankChanged();
        partial void OnInvestigateRankNameChanging(ref string value);
        partial void OnInvestigateRankNameChanged();
        partial void OnInvestigateDateChanging(ref DateTime? value);
        partial void OnInvestigateDateChanged();
        partial void OnLogBookDateChanging(ref DateTime? value);
        partial void OnLogBookDateChanged();
        /// <summary>
        /// These hooks also fire when WorkRelatedYes or WorkRelatedNo write through, because those
        /// setters go through the IsAccidentWorkRelated setter.
        /// </summary>
        partial void OnIsAccidentWorkRelatedChanging(ref bool? value);
        partial void OnIsAccidentWorkRelatedChanged();
        partial void OnClosedDateChanging(ref DateTime? value);
        partial void OnClosedDateChanged();
        /// <summary>
        /// MsqComments and FleetManagerComments hooks run on edits after construction, when
        /// ClosureComments already holds its snapshot.
        /// </summary>
        partial void OnMsqCommentsChanging(ref string value);
        partial void OnMsqCommentsChanged();
        partial void OnFleetManagerCommentsChanging(ref string value);
        partial void OnFleetManagerCommentsChanged();
        partial void OnReportTypeIdChanging(ref string value);
        partial void OnReportTypeIdChanged();
        partial void OnMsqCommentDateChanging(ref DateTime? value);
        partial void OnMsqCommentDateChanged();
        partial void OnFleetManagerCommentDateChanging(ref DateTime? value);
        partial void OnFleetManagerCommentDateChanged();
    }
}
