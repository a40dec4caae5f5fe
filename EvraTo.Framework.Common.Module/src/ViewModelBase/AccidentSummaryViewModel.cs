/*
 * Presents one accident report entity to a bound view. Most properties read and write straight
 * through to the wrapped entity, marking it dirty on a real change and raising a notification.
 * Fields in the view model hold view-only state such as Yes/No radio flags, closure comment text
 * and approval layout flags. Both constructors run OnInitialised only after the base wrapper has
 * the entity, so the radio flags are seeded and the validation rules registered with Entity
 * already set. SetClosureComments fills the closure display from a workflow detail, two public
 * callbacks pass IsAshore and work-order changes to the owner, and Cleanup detaches them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AccidentSummaryViewModel : BaseEntityWrapper<AccidentSummary>
    {
        #region Constructor

        /// <summary>
        /// Starts from a newly constructed AccidentSummary rather than an existing record. The
        /// third base argument is true here and false in the other constructor, and the optional
        /// dirty-marking flag is passed to the base unchanged.
        /// </summary>
        public AccidentSummaryViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new AccidentSummary(), context, true, isStartMarkingDirty)
        {
            // Runs only after the base constructor returns. OnInitialised reads the two nullable
            // answers through Entity, and the rules that CreateValidation registers read the
            // wrapper properties, so both need the entity to be stored first.
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing report and passes false as the third base argument. The entity is
        /// handed to the base as given; nothing in this constructor checks it for null, and the
        /// property getters return null or defaults when Entity is null.
        /// </summary>
        public AccidentSummaryViewModel(AccidentSummary entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // Because seeding reads the supplied entity, a report loaded with a stored true or
            // false answer shows the matching radio option from the start, while a stored null
            // shows neither.
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Holds the closure text that is shown. SetClosureComments writes it directly, without the
        /// setter, together with the approval flags; the ClosureComments setter is the only other
        /// way in.
        /// </summary>
        private string _closureComments;
        /// <summary>
        /// False by default, so the comment panel stays hidden until SetClosureComments finds a
        /// single-approval workflow or a caller sets the property.
        /// </summary>
        private bool _isClosureCommentVisible;
        /// <summary>
        /// Both approver-availability flags change only through their own setters; no method in
        /// this class derives them from the entity or the workflow.
        /// </summary>
        private bool _isFirstApproverCommentsAvailable;
        private bool _isSecondApproverCommentsAvailable;
        /// <summary>
        /// A plain delegate field rather than an event, so assigning it replaces any earlier
        /// handler. It is invoked only when IsAshore actually changes.
        /// </summary>
        public Action OnChangeLocation;
        /// <summary>
        /// View-only and never copied into the entity. It decides whether the OtherShipLocation
        /// rule asks for text.
        /// </summary>
        private bool _showOtherShipLocation;
        /// <summary>
        /// The four radio flags mirror the two nullable entity answers as Yes/No pairs. All start
        /// false, and OnInitialised sets a pair only when its answer has a value.
        /// </summary>
        private bool _workRelatedYes;
        private bool _workRelatedNo;
        private bool _accidentRelatedYes;
        private bool _accidentRelatedNo;
        /// <summary>
        /// Kept only in the view model and never written to the entity, so it is not saved and
        /// changing it does not dirty the report.
        /// </summary>
        private string _parentReportTypeId;
        /// <summary>
        /// Null until SetClosureComments finds at least one completed-with-comment entry or a
        /// caller assigns a list; Cleanup empties and drops it.
        /// </summary>
        private List<string> _actionedByRoleNames;
        /// <summary>
        /// SetClosureComments assigns both layout flags on every call with a non-null detail. If
        /// the approvals-required value matches neither the One key nor the Two key, both become
        /// false.
        /// </summary>
        private bool _isSingleApprovalClosureComment;
        private bool _isTwoApprovalClosureComment;
        /// <summary>
        /// The two per-approval comment texts change only through their own setters;
        /// SetClosureComments fills ClosureComments, not these.
        /// </summary>
        private string _firstApprovalClosureComment;
        private string _secondApprovalClosureComment;
        /// <summary>
        /// A plain delegate field; Cleanup nulls it so the owner no longer holds the target.
        /// </summary>
        public Action ClearLinkWorkOrderHistoryList;


        /// <summary>
        /// Persists the wrapped report through the hazocc data service. The cancellation token is
        /// passed straight through, and the service's response is returned unchanged to the base
        /// class.
        /// </summary>
        protected override async Task<UpdateResponse<AccidentSummary>> ExecuteSave(AccidentSummary entity, CancellationToken token)
        {
            // Any exception from the service call comes out of this method through the awaited
            // task; nothing here catches it or changes the entity.
            return await VMService.DataService.VesselHazoccService.SaveAccidentSummary(entity, token);
        }

        /// <summary>
        /// Prepares closure-approval display from the workflow that applies to this report. It
        /// decides between the single and the two-approval layout, picks the comment text to show,
        /// and lists the roles that can complete with a comment.
        /// </summary>
        public void SetClosureComments(HazOccApplicableWorkflowDetail applicableWorkflowDetail)
        {
            // A null workflow detail leaves every closure flag, the comment and the role list
            // unchanged.
            if (applicableWorkflowDetail != null)
            {
                // Both flags come from the same approvals-required count, so at most one of them
                // is true. The comment panel is visible only in the single-approval case; a
                // two-approval workflow leaves IsClosureCommentVisible false.
                _isSingleApprovalClosureComment = _isClosureCommentVisible = applicableWorkflowDetail.NoOfApprovalsRequired == EnumsHelper.GetKeyValue<HazoccRequiredNumberOfClosureApproval>(HazoccRequiredNumberOfClosureApproval.One);
                // GetKeyValue turns the enum member into a key that is compared with
                // NoOfApprovalsRequired. For example, a workflow that needs two approvals makes
                // this flag true and leaves both the single-approval flag and the visibility flag
                // false.
                _isTwoApprovalClosureComment = applicableWorkflowDetail.NoOfApprovalsRequired == EnumsHelper.GetKeyValue<HazoccRequiredNumberOfClosureApproval>(HazoccRequiredNumberOfClosureApproval.Two);
                // MsqComments wins whenever it has non-whitespace text. Otherwise
                // FleetManagerComments is shown, which may itself be null or blank.
                _closureComments = !string.IsNullOrWhiteSpace(MsqComments) ? MsqComments : FleetManagerComments;
                // The four notifications are raised after all fields are assigned, so bindings
                // never see a half-updated combination of flags.
                RaisePropertyChanged(() => IsClosureCommentVisible);
                RaisePropertyChanged(() => ClosureComments);
                RaisePropertyChanged(() => IsSingleApprovalClosureComment);
                RaisePropertyChanged(() => IsTwoApprovalClosureComment);
                // The role list is replaced only when at least one workflow entry carries the
                // CompletedWithComment status. Otherwise ActionedByRoleNames keeps whatever it
                // held before, including null.
                if (applicableWorkflowDetail.ApplicableRolesStatusPriority != null && applicableWorkflowDetail.ApplicableRolesStatusPriority.Any(x => x.StatusId == EnumsHelper.GetKeyValue<HazOccReportStatus>(HazOccReportStatus.CompletedWithComment)))
                {
                    // Role names are de-duplicated and then sorted. For example, entries for roles
                    // "B", "A" and "B" produce ["A", "B"].
                    ActionedByRoleNames =
                        applicableWorkflowDetail.ApplicableRolesStatusPriority
                            .Where(x => x.StatusId == EnumsHelper.GetKeyValue<HazOccReportStatus>(HazOccReportStatus.CompletedWithComment))
                            .Select(y => y.RoleName)
                            .Distinct()
                            .OrderBy(o => o).ToList();
                }
            }
        }

        /// <summary>
        /// Registers one rule per property. Each rule returns an empty string when the value is
        /// acceptable and the message text otherwise; whitespace-only text counts as blank.
        /// </summary>
        private void CreateValidation()
        {
            // Each rule is registered under the property expression it guards. The message lambda
            // reads the current property value every time it is evaluated, so later edits change
            // its result without registering it again.
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
            // Only a missing date fails; any date value passes.
            AddPropertyValidation(() => ReportDate, () => !ReportDate.HasValue ? "Reported date cannnot be blank." : string.Empty);
            // Null, empty and whitespace-only ids all fail. For example, "  " returns the message
            // just as null does.
            AddPropertyValidation(() => ShipLocationId, () =>
            {
                if (string.IsNullOrWhiteSpace(ShipLocationId))
                {
                    return "Location on the ship cannot be blank.";
                }
                return string.Empty;
            });
            // This rule does not read IsAshore, so a vessel location is required whether the
            // report is marked ashore or not.
            AddPropertyValidation(() => VesselLocationId, () =>
            {
                if (string.IsNullOrWhiteSpace(VesselLocationId))
                {
                    return "Vessel location cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => OtherShipLocation, () =>
            {
                // Other ship location is required only while ShowOtherShipLocation is true. While
                // it is hidden, the rule always passes whatever the text.
                if (ShowOtherShipLocation && string.IsNullOrWhiteSpace(OtherShipLocation))
                {
                    // Example: ShowOtherShipLocation is true and OtherShipLocation is null, so
                    // this message is returned. Hiding the field with the text still null makes
                    // the rule pass.
                    return "Other ship location cannot be blank.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => IsAccidentWorkRelated, () =>
            {
                // The work-related answer is required only when a report type is chosen and that
                // type is not NearMiss. With no report type yet, the rule passes.
                if (!string.IsNullOrWhiteSpace(ReportTypeId) && ReportTypeId != EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.NM) && !IsAccidentWorkRelated.HasValue)
                {
                    // Example: ReportTypeId holds a type code other than NM and
                    // IsAccidentWorkRelated is null, so this message is returned. Answering either
                    // true or false clears it, and switching the type to NM clears it as well.
                    return "Please select whether accident is work related or not.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => ReportTitle, () =>
            {
                if (string.IsNullOrWhiteSpace(ReportTitle))
                {
                    return "Hazocc Report Title cannot be blank.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => IreAccidentRelatedToWorkOrder, () =>
            {
                // The work-order answer becomes required only after the accident is marked work
                // related. A false or unanswered work-related value skips this rule.
                if (IsAccidentWorkRelated.HasValue && IsAccidentWorkRelated.Value && !IreAccidentRelatedToWorkOrder.HasValue)
                {
                    // Example: IsAccidentWorkRelated is true and IreAccidentRelatedToWorkOrder is
                    // null, so this message is returned. With IsAccidentWorkRelated false, a null
                    // work-order answer passes.
                    return "Please select whether accident related to a reported PMS Work Order or not.";
                }
                return string.Empty;
            });
        }

        #region - Properties -

        /// <summary>
        /// Every wrapper property follows this pattern. When Entity is null, the getter returns
        /// null or the type default and the setter does nothing, not even a notification. With an
        /// entity, the report is marked dirty only when the value really changes, while
        /// PropertyChanged is raised on every assignment.
        /// </summary>
        public string ImrId
        {
            get { return Entity != null ? Entity.ImrId : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) handles nulls on either side. It compares strings and
                    // boxed nullable values by value, so assigning an equal value does not dirty
                    // the report.
                    if (!Equals(Entity.ImrId, value))
                    {
                        Entity.ImrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrId);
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
        public DateTime? ReportDate
        {
            // Nullable properties read as null when there is no entity, so bindings show empty
            // rather than a default date.
            get { return Entity != null ? Entity.ReportDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportDate, value))
                    {
                        Entity.ReportDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportDate);
                }
            }
        }
        public DateTime? UpdatedDate
        {
            get { return Entity != null ? Entity.UpdatedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedDate);
                }

            }
        }

        public string CreatedBy
        {
            get { return Entity != null ? Entity.CreatedBy : null; }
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
        /// <summary>
        /// Stored apart from ReportDate; nothing in this class compares the two dates or checks
        /// their order.
        /// </summary>
        public DateTime? AccidentDateTime
        {
            get { return Entity != null ? Entity.AccidentDateTime : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccidentDateTime, value))
                    {
                        Entity.AccidentDateTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccidentDateTime);
                }
            }
        }
        public string SafetyOfficer
        {
            get { return Entity != null ? Entity.SafetyOfficer : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SafetyOfficer, value))
                    {
                        Entity.SafetyOfficer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SafetyOfficer);
                }
            }
        }
        /// <summary>
        /// Stored in the entity and saved with it, unlike ParentReportTypeId, which lives only in
        /// the view model.
        /// </summary>
        public string ParentReportId
        {
            get { return Entity != null ? Entity.ParentReportId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentReportId, value))
                    {
                        Entity.ParentReportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentReportId);
                }
            }
        }
        /// <summary>
        /// The id and its display text are separate entity fields. Setting ClassificationId does
        /// not update Classification, and setting Classification does not update the id.
        /// </summary>
        public string ClassificationId
        {
            get { return Entity != null ? Entity.ClassificationId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassificationId, value))
                    {
                        Entity.ClassificationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassificationId);
                }
            }
        }
        public string Classification
        {
            get { return Entity != null ? Entity.Classification : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Classification, value))
                    {
                        Entity.Classification = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Classification);
                }
            }
        }

        public string MasterName
        {
            get { return Entity != null ? Entity.MasterName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MasterName, value))
                    {
                        Entity.MasterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterName);
                }
            }
        }
        public string ShipRefNo
        {
            get { return Entity != null ? Entity.ShipRefNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipRefNo, value))
                    {
                        Entity.ShipRefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipRefNo);
                }
            }
        }
        /// <summary>
        /// Potential and actual severity are independent; no validation rule here requires either
        /// one or relates them to each other.
        /// </summary>
        public string PotentialSeverityId
        {
            get { return Entity != null ? Entity.PotentialSeverityId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PotentialSeverityId, value))
                    {
                        Entity.PotentialSeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PotentialSeverityId);
                }
            }
        }
        public string ActualSeverityId
        {
            get { return Entity != null ? Entity.ActualSeverityId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualSeverityId, value))
                    {
                        Entity.ActualSeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualSeverityId);
                }
            }
        }
        /// <summary>
        /// Required by validation. ShipLocation further down is a separate text field, and setting
        /// this id leaves it unchanged.
        /// </summary>
        public string ShipLocationId
        {
            get { return Entity != null ? Entity.ShipLocationId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipLocationId, value))
                    {
                        Entity.ShipLocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipLocationId);
                }
            }
        }
        /// <summary>
        /// The text is kept when ShowOtherShipLocation turns false; only the rule stops asking for
        /// it, and the entity still saves whatever was entered.
        /// </summary>
        public string OtherShipLocation
        {
            get { return Entity != null ? Entity.OtherShipLocation : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherShipLocation, value))
                    {
                        Entity.OtherShipLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtherShipLocation);
                }
            }
        }
        public string VesselLocationId
        {
            get { return Entity != null ? Entity.VesselLocationId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselLocationId, value))
                    {
                        Entity.VesselLocationId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselLocationId);
                }
            }
        }
        public string ManoeuvringId
        {
            get { return Entity != null ? Entity.ManoeuvringId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManoeuvringId, value))
                    {
                        Entity.ManoeuvringId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManoeuvringId);
                }
            }
        }
        /// <summary>
        /// As with the classification pair, PortId and PortName are written independently; choosing
        /// a port id here does not fill in the name.
        /// </summary>
        public string PortId
        {
            get { return Entity != null ? Entity.PortId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        public string PortName
        {
            get { return Entity != null ? Entity.PortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        public string CountryId
        {
            get { return Entity != null ? Entity.CountryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }
        public string DockName
        {
            get { return Entity != null ? Entity.DockName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DockName, value))
                    {
                        Entity.DockName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DockName);
                }
            }
        }
        public string LocationName
        {
            get { return Entity != null ? Entity.LocationName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LocationName, value))
                    {
                        Entity.LocationName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LocationName);
                }
            }
        }
        /// <summary>
        /// Degrees, minutes and the hemisphere indicator are stored as separate fields. Nothing
        /// here checks their ranges or that they form a complete position.
        /// </summary>
        public short? LatitudeDegrees
        {
            get { return Entity != null ? Entity.LatitudeDegrees : default(short?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeDegrees, value))
                    {
                        Entity.LatitudeDegrees = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeDegrees);
                }
            }
        }
        public short? LatitudeMin
        {
            get { return Entity != null ? Entity.LatitudeMin : default(short?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeMin, value))
                    {
                        Entity.LatitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeMin);
                }
            }
        }
        public string LatitudeInd
        {
            get { return Entity != null ? Entity.LatitudeInd : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatitudeInd, value))
                    {
                        Entity.LatitudeInd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatitudeInd);
                }
            }
        }
        public short? LongDegrees
        {
            get { return Entity != null ? Entity.LongDegrees : default(short?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongDegrees, value))
                    {
                        Entity.LongDegrees = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongDegrees);
                }
            }
        }
        public short? LongMin
        {
            get { return Entity != null ? Entity.LongMin : default(short?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongMin, value))
                    {
                        Entity.LongMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongMin);
                }
            }
        }
        public string LongInd
        {
            get { return Entity != null ? Entity.LongInd : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongInd, value))
                    {
                        Entity.LongInd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongInd);
                }
            }
        }
        public bool IsDayLight
        {
            // Without an entity this reads as false, which the UI cannot tell apart from an entity
            // whose flag is false.
            get { return Entity != null ? Entity.IsDayLight : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDayLight, value))
                    {
                        Entity.IsDayLight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDayLight);
                }
            }
        }
        /// <summary>
        /// Changing this value can trigger OnChangeLocation; see OnIsAshoreChanged.
        /// </summary>
        public bool IsAshore
        {
            get { return Entity != null ? Entity.IsAshore : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAshore, value))
                    {
                        Entity.IsAshore = value;
                        AddConditionalIsDirty();
                        // The location callback fires only on a real change, after the dirty mark
                        // and before the IsAshore notification. Handlers therefore see the new
                        // value already stored in the entity.
                        OnIsAshoreChanged();
                    }
                    RaisePropertyChanged(() => IsAshore);
                }
            }
        }
        /// <summary>
        /// Required by validation; a whitespace-only description fails its rule.
        /// </summary>
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public string InvestigateName
        {
            get { return Entity != null ? Entity.InvestigateName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateName, value))
                    {
                        Entity.InvestigateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvestigateName);
                }
            }
        }
        public string InvestigateRank
        {
            get { return Entity != null ? Entity.InvestigateRank : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateRank, value))
                    {
                        Entity.InvestigateRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvestigateRank);
                }
            }
        }
        /// <summary>
        /// InvestigateRank and InvestigateRankName are separate fields, so each has to be set on
        /// its own to keep them in step.
        /// </summary>
        public string InvestigateRankName
        {
            get { return Entity != null ? Entity.InvestigateRankName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateRankName, value))
                    {
                        Entity.InvestigateRankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvestigateRankName);
                }
            }
        }
        public DateTime? InvestigateDate
        {
            get { return Entity != null ? Entity.InvestigateDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InvestigateDate, value))
                    {
                        Entity.InvestigateDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvestigateDate);
                }
            }
        }
        public DateTime? LogBookDate
        {
            get { return Entity != null ? Entity.LogBookDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogBookDate, value))
                    {
                        Entity.LogBookDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogBookDate);
                }
            }
        }
        public bool? IsAccidentWorkRelated
        {
            // Null means the question is unanswered. Validation and OnInitialised both treat null
            // differently from false.
            get { return Entity != null ? Entity.IsAccidentWorkRelated : null; }
            // Writing the answer here does not refresh WorkRelatedYes or WorkRelatedNo. Those
            // flags are seeded from this value only in OnInitialised, and their own setters do not
            // write it back.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAccidentWorkRelated, value))
                    {
                        Entity.IsAccidentWorkRelated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAccidentWorkRelated);
                }
            }
        }
        /// <summary>
        /// Held as a nullable decimal; nothing here checks for a whole number or a range.
        /// </summary>
        public decimal? PaxNumber
        {
            get { return Entity != null ? Entity.PaxNumber : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PaxNumber, value))
                    {
                        Entity.PaxNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PaxNumber);
                }
            }
        }
        /// <summary>
        /// CruiseId and CruiseNo are stored separately, and neither setter changes the other.
        /// </summary>
        public string CruiseId
        {
            get { return Entity != null ? Entity.CruiseId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CruiseId, value))
                    {
                        Entity.CruiseId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CruiseId);
                }
            }
        }
        public string CruiseNo
        {
            get { return Entity != null ? Entity.CruiseNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CruiseNo, value))
                    {
                        Entity.CruiseNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CruiseNo);
                }
            }
        }
        /// <summary>
        /// No closure logic in this class sets this date. SetClosureComments leaves it alone, so it
        /// changes only through this setter or the loaded entity.
        /// </summary>
        public DateTime? ClosedDate
        {
            get
            {
                return Entity != null ? Entity.ClosedDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }
        /// <summary>
        /// Read by SetClosureComments as the preferred closure comment source. Changing it
        /// afterwards does not refresh ClosureComments.
        /// </summary>
        public string MsqComments
        {
            get { return Entity != null ? Entity.MsqComments : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MsqComments, value))
                    {
                        Entity.MsqComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MsqComments);
                }
            }
        }

        /// <summary>
        /// Used as the closure comment only when MsqComments is blank.
        /// </summary>
        public string FleetManagerComments
        {
            get { return Entity != null ? Entity.FleetManagerComments : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetManagerComments, value))
                    {
                        Entity.FleetManagerComments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetManagerComments);
                }
            }
        }
        /// <summary>
        /// The report type of the report this summary belongs to, as the summary screen gives it.
        /// </summary>
        public string ParentReportTypeId
        {
            get { return _parentReportTypeId; }
            // Unlike the entity-backed setters, this one stores and notifies even when Entity is
            // null, and it never marks the report dirty.
            set
            {
                _parentReportTypeId = value;
                RaisePropertyChanged(() => ParentReportTypeId);
            }
        }

        /// <summary>
        /// Read by the work-related validation rule. The NearMiss type exempts the report from that
        /// question.
        /// </summary>
        public string ReportTypeId
        {
            get { return Entity != null ? Entity.ReportTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportTypeId, value))
                    {
                        Entity.ReportTypeId = value;
                        AddConditionalIsDirty();
                    }
                    // The work-related rule reads this value. Changing it here raises a
                    // notification only for ReportTypeId, not for IsAccidentWorkRelated.
                    RaisePropertyChanged(() => ReportTypeId);
                }
            }
        }

        /// <summary>
        /// The comment dates are separate from the comment texts; setting MsqComments does not
        /// stamp MsqCommentDate, and setting FleetManagerComments does not stamp
        /// FleetManagerCommentDate.
        /// </summary>
        public DateTime? MsqCommentDate
        {
            get { return Entity != null ? Entity.MsqCommentDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MsqCommentDate, value))
                    {
                        Entity.MsqCommentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MsqCommentDate);
                }
            }
        }

        public DateTime? FleetManagerCommentDate
        {
            get { return Entity != null ? Entity.FleetManagerCommentDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FleetManagerCommentDate, value))
                    {
                        Entity.FleetManagerCommentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FleetManagerCommentDate);
                }
            }
        }

        public string ShipLocation
        {
            get { return Entity != null ? Entity.ShipLocation : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipLocation, value))
                    {
                        Entity.ShipLocation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipLocation);
                }
            }
        }
        public string ChtId
        {
            get { return Entity != null ? Entity.ChtId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChtId, value))
                    {
                        Entity.ChtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChtId);
                }
            }
        }

        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        /// <summary>
        /// The charter fields are plain pass-throughs with no checks between them. CharterVoyage is
        /// the only numeric one, and null there means no voyage value.
        /// </summary>
        public string CharterNumber
        {
            get { return Entity != null ? Entity.CharterNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterNumber, value))
                    {
                        Entity.CharterNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterNumber);
                }
            }
        }

        public string CharterType
        {
            get { return Entity != null ? Entity.CharterType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterType, value))
                    {
                        Entity.CharterType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterType);
                }
            }
        }

        public string CharterVessel
        {
            get { return Entity != null ? Entity.CharterVessel : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterVessel, value))
                    {
                        Entity.CharterVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterVessel);
                }
            }
        }
        public int? CharterVoyage
        {
            get { return Entity != null ? Entity.CharterVoyage : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterVoyage, value))
                    {
                        Entity.CharterVoyage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterVoyage);
                }
            }
        }

        public string CharterRefNumber
        {
            get { return Entity != null ? Entity.CharterRefNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterRefNumber, value))
                    {
                        Entity.CharterRefNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterRefNumber);
                }
            }
        }
        public string ActivityPerformedId
        {
            get { return Entity != null ? Entity.ActivityPerformedId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityPerformedId, value))
                    {
                        Entity.ActivityPerformedId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityPerformedId);
                }
            }
        }

        public string ActivityPerformedDesc
        {
            get { return Entity != null ? Entity.ActivityPerformedDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityPerformedDesc, value))
                    {
                        Entity.ActivityPerformedDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityPerformedDesc);
                }
            }
        }
        /// <summary>
        /// Required by validation; null, empty and whitespace-only titles all fail.
        /// </summary>
        public string ReportTitle
        {
            get { return Entity != null ? Entity.ReportTitle : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportTitle, value))
                    {
                        Entity.ReportTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportTitle);
                }
            }
        }
        /// <summary>
        /// Writable like any other field. ExecuteSave passes the entity to the service as it is, so
        /// neither CreatedDate nor UpdatedDate is stamped by this class.
        /// </summary>
        public DateTime? CreatedDate
        {
            get { return Entity != null ? Entity.CreatedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }
        public bool? IreAccidentRelatedToWorkOrder
        {
            // Null means unanswered. It is required only when IsAccidentWorkRelated is true.
            get { return Entity != null ? Entity.IreAccidentRelatedToWorkOrder : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IreAccidentRelatedToWorkOrder, value))
                    {
                        Entity.IreAccidentRelatedToWorkOrder = value;
                        AddConditionalIsDirty();
                        // The callback runs only for an explicit false. A lifted comparison of
                        // null with false is false, so assigning null never clears the list. It
                        // also runs only on a real change, after the dirty mark and before the
                        // notification.
                        if (value == false && ClearLinkWorkOrderHistoryList != null)
                        {
                            ClearLinkWorkOrderHistoryList();
                        }
                    }
                    RaisePropertyChanged(() => IreAccidentRelatedToWorkOrder);
                }
            }
        }
        /// <summary>
        /// ImrMSQ and ImrFleetManager are separate from MsqComments and FleetManagerComments;
        /// SetClosureComments reads only the latter two.
        /// </summary>
        public string ImrMSQ
        {
            get { return Entity != null ? Entity.ImrMSQ : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrMSQ, value))
                    {
                        Entity.ImrMSQ = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrMSQ);
                }
            }
        }
        public string ImrFleetManager
        {
            get { return Entity != null ? Entity.ImrFleetManager : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImrFleetManager, value))
                    {
                        Entity.ImrFleetManager = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImrFleetManager);
                }
            }
        }
        #endregion

        /// <summary>
        /// Seeds the Yes/No radio backing fields from the nullable entity answers. The backing
        /// fields are written directly, so the WorkRelatedYes and AccidentRelatedYes setters and
        /// their side effects do not run here.
        /// </summary>
        private void OnInitialised()
        {
            // A null answer leaves both Yes and No false, so neither option appears selected until
            // the user picks one.
            if (IsAccidentWorkRelated.HasValue)
            {
                // The value is known to exist here, so Convert.ToBoolean returns it as is. True
                // gives Yes = true and No = false; false gives the opposite.
                _workRelatedYes = Convert.ToBoolean(IsAccidentWorkRelated);
                RaisePropertyChanged(() => WorkRelatedYes);
                _workRelatedNo = !Convert.ToBoolean(IsAccidentWorkRelated);
                RaisePropertyChanged(() => WorkRelatedNo);

            }

            // The work-order pair is seeded independently of the work-related answer, so a stored
            // work-order answer is shown even when IsAccidentWorkRelated is false or null.
            if (IreAccidentRelatedToWorkOrder.HasValue)
            {
                _accidentRelatedYes = Convert.ToBoolean(IreAccidentRelatedToWorkOrder);
                RaisePropertyChanged(() => AccidentRelatedYes);
                _accidentRelatedNo = !Convert.ToBoolean(IreAccidentRelatedToWorkOrder);
                RaisePropertyChanged(() => AccidentRelatedNo);
            }
            // Validation rules are registered last, after the entity-derived state is in place.
            // Every rule reads view-model properties, so Entity must already be set.
            CreateValidation();
        }
        /// <summary>
        /// The null check lets the view model work with no location handler attached.
        /// </summary>
        private void OnIsAshoreChanged()
        {
            if (OnChangeLocation != null)
            {
                OnChangeLocation.Invoke();
            }
        }

        /// <summary>
        /// Detaches both callbacks and releases the role list so the view model keeps no references
        /// to its subscribers. The list is emptied before being dropped, and base cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            // Detached before base.Cleanup runs, so no IsAshore change made after this point
            // reaches the owner's handler.
            OnChangeLocation = null;
            if (ClearLinkWorkOrderHistoryList != null)
            {
                ClearLinkWorkOrderHistoryList = null;
            }
            if (_actionedByRoleNames != null)
            {
                // Clearing empties the list instance itself, so any holder of the same list
                // reference also sees it empty.
                _actionedByRoleNames.Clear();
                _actionedByRoleNames = null;
            }
            // Base cleanup runs last, after both callbacks are detached and the role list is
            // released.
            base.Cleanup();
        }

        /// <summary>
        /// Assigning directly replaces the text that SetClosureComments chose. A later
        /// SetClosureComments call with a non-null detail overwrites it again with MsqComments or
        /// FleetManagerComments.
        /// </summary>
        public string ClosureComments
        {
            get { return _closureComments; }
            set
            {
                _closureComments = value;
                RaisePropertyChanged(() => ClosureComments);
            }
        }

        /// <summary>
        /// Setting this alone leaves IsSingleApprovalClosureComment unchanged, although
        /// SetClosureComments gives both the same value.
        /// </summary>
        public bool IsClosureCommentVisible
        {
            get { return _isClosureCommentVisible; }
            set
            {
                _isClosureCommentVisible = value;
                RaisePropertyChanged(() => IsClosureCommentVisible);
            }
        }

        /// <summary>
        /// Toggling this changes whether the OtherShipLocation rule can fail. The setter raises
        /// only its own notification, not one for OtherShipLocation.
        /// </summary>
        public bool ShowOtherShipLocation
        {
            get { return _showOtherShipLocation; }
            set
            {
                _showOtherShipLocation = value;
                RaisePropertyChanged(() => ShowOtherShipLocation);
            }
        }

        /// <summary>
        /// Unlike AccidentRelatedYes, this setter stores the flag and notifies; it does not write
        /// IsAccidentWorkRelated or mark the report dirty.
        /// </summary>
        public bool WorkRelatedYes
        {
            get { return _workRelatedYes; }
            set
            {
                _workRelatedYes = value;
                RaisePropertyChanged(() => WorkRelatedYes);
            }
        }

        /// <summary>
        /// Setting one flag of the pair does not clear the other; only OnInitialised assigns them
        /// as a complementary pair.
        /// </summary>
        public bool WorkRelatedNo
        {
            get { return _workRelatedNo; }
            set
            {
                _workRelatedNo = value;
                RaisePropertyChanged(() => WorkRelatedNo);
            }
        }

        public bool AccidentRelatedYes
        {
            get { return _accidentRelatedYes; }
            set
            {
                // The entity is written only when Set returns true. Example: moving from No to Yes
                // with No cleared first, AccidentRelatedNo = false writes true, then
                // AccidentRelatedYes = true writes true again, which is no change, so the report
                // is dirtied once.
                if (Set(() => AccidentRelatedYes, ref _accidentRelatedYes, value))
                {
                    IreAccidentRelatedToWorkOrder = value;
                }
            }
        }

        public bool AccidentRelatedNo
        {
            get { return _accidentRelatedNo; }
            set
            {
                if (Set(() => AccidentRelatedNo, ref _accidentRelatedNo, value))
                {
                    // A selected No writes false and a cleared No writes true. Example: moving
                    // from Yes to No with Yes cleared first writes false and fires the clear
                    // callback once; setting No to true then writes false again with no further
                    // effect.
                    IreAccidentRelatedToWorkOrder = !value;
                }
            }
        }

        /// <summary>
        /// Stores the given list reference without copying it. Cleanup later empties that same
        /// instance, which affects any other holder of the reference.
        /// </summary>
        public List<string> ActionedByRoleNames
        {
            get { return _actionedByRoleNames; }
            set
            {
                _actionedByRoleNames = value;
                RaisePropertyChanged(() => ActionedByRoleNames);
            }
        }

        /// <summary>
        /// SetClosureComments writes the backing field directly; this setter is the separate way in
        /// and notifies only this property.
        /// </summary>
        public bool IsSingleApprovalClosureComment
        {
            get { return _isSingleApprovalClosureComment; }
            set
            {
                _isSingleApprovalClosureComment = value;
                RaisePropertyChanged(() => IsSingleApprovalClosureComment);
            }
        }

        public bool IsTwoApprovalClosureComment
        {
            get { return _isTwoApprovalClosureComment; }
            set
            {
                _isTwoApprovalClosureComment = value;
                RaisePropertyChanged(() => IsTwoApprovalClosureComment);
            }
        }

        /// <summary>
        /// Not read by SetClosureComments or any validation rule; it changes only when a caller
        /// assigns it.
        /// </summary>
        public string FirstApprovalClosureComment
        {
            get { return _firstApprovalClosureComment; }
            set
            {
                _firstApprovalClosureComment = value;
                RaisePropertyChanged(() => FirstApprovalClosureComment);
            }
        }

        public string SecondApprovalClosureComment
        {
            get { return _secondApprovalClosureComment; }
            set
            {
                _secondApprovalClosureComment = value;
                RaisePropertyChanged(() => SecondApprovalClosureComment);
            }
        }

        /// <summary>
        /// Independent flags; nothing here ties them to whether FirstApprovalClosureComment or
        /// SecondApprovalClosureComment holds any text.
        /// </summary>
        public bool IsFirstApproverCommentsAvailable
        {
            get { return _isFirstApproverCommentsAvailable; }
            set
            {
                _isFirstApproverCommentsAvailable = value;
                RaisePropertyChanged(() => IsFirstApproverCommentsAvailable);
            }
        }

        /// <summary>
        /// Like the first-approver flag, it keeps whatever was last assigned and is not reset by
        /// SetClosureComments or Cleanup.
        /// </summary>
        public bool IsSecondApproverCommentsAvailable
        {
            get { return _isSecondApproverCommentsAvailable; }
            set
            {
                _isSecondApproverCommentsAvailable = value;
                RaisePropertyChanged(() => IsSecondApproverCommentsAvailable);
            }
        }
    }
}
