/*
 * Wraps a crew hazard answer summary entity so a view can bind to its values and get change
 * notices, and resolves the entity's likelihood, severity and risk-count codes into risk type
 * detail view models. Each scalar property reads through to the wrapped Entity. Its setter writes
 * back only when the value really changed, marks the wrapper dirty through the base class, and
 * raises PropertyChanged in every case where an entity exists. The detail view models are not
 * loaded by this class itself. InitSelectedValues asks whoever handles RiskTypeDetailRequested to
 * supply them, so a handler must be attached before that call. Cleanup releases those view models
 * and the handlers before handing over to the base class.
 */
#region Using Directives

using GalaSoft.MvvmLight;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;


#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TorvalixCrewHazardAnswerSummaryViewModel : BaseEntityWrapper<TorvalixCrewHazardAnswerSummary>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public TorvalixCrewHazardAnswerSummaryViewModel(TorvalixCrewHazardAnswerSummary entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public TorvalixCrewHazardAnswerSummaryViewModel(TorvalixCrewHazardAnswerSummary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the supplied entity, so the
            // initialisation hook already sees a populated Entity.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public TorvalixCrewHazardAnswerSummaryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Lookup callback that turns a risk id string into a detail view model; the owner must
        /// subscribe before InitSelectedValues runs. Because it is a multicast Func, invoking it
        /// with several handlers returns only the last handler's result.
        /// </summary>
        public event Func<string, RiskTypeDetailViewModel> RiskTypeDetailRequested;

        #region Constructor

        /// <summary>
        /// Builds a fresh empty entity and passes true in the third base argument, where the
        /// existing-entity constructor passes false. The single-argument constructor reaches this
        /// one with isStartMarkingDirty set to true.
        /// </summary>
        public TorvalixCrewHazardAnswerSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new TorvalixCrewHazardAnswerSummary(), context, true, isStartMarkingDirty, true)
        {
            // Same hook as the existing-entity path, so both ways of building the wrapper finish
            // initialisation identically.
            OnInitialised();
        }

        #endregion Constructor

        #region Properties   

        /// <summary>
        /// Every scalar property from here down follows this shape: the getter is null-safe, and
        /// the setter is ignored without any notice when no entity is wrapped.
        /// </summary>
        public String JclId
        {
            // With no entity the binding sees null rather than an exception.
            get { return Entity?.JclId; }
            set
            {
                // Returning here also skips RaisePropertyChanged, so a binding writing into an
                // empty wrapper gets no echo back.
                if (Entity == null)
                    return;

                // The static object.Equals compares strings by value, so writing "A" over an
                // existing "A" neither assigns nor marks the wrapper dirty.
                if (!Equals(Entity.JclId, value))
                {
                    Entity.JclId = value;
                    // Only called on a real change, so re-applying identical values during a load
                    // does not flag the record as edited.
                    AddConditionalIsDirty();
                }

                // Raised even when the value did not change, so a bound control is refreshed after
                // any write, including an unchanged one.
                RaisePropertyChanged(() => JclId);
            }
        }

        public String JobId
        {
            get { return Entity?.JobId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JobId, value))
                {
                    Entity.JobId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JobId);
            }
        }
        public String SetId
        {
            get { return Entity?.SetId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.SetId, value))
                {
                    Entity.SetId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SetId);
            }
        }
        public String CrewId
        {
            get { return Entity?.CrewId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.CrewId, value))
                {
                    Entity.CrewId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewId);
            }
        }
        /// <summary>
        /// RankId and the Rank and RankShortCode properties below are stored independently; setting
        /// one does not update the others here.
        /// </summary>
        public String RankId
        {
            get { return Entity?.RankId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.RankId, value))
                {
                    Entity.RankId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RankId);
            }
        }
        public String DeptId
        {
            get { return Entity?.DeptId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.DeptId, value))
                {
                    Entity.DeptId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DeptId);
            }
        }
        public String Department
        {
            get { return Entity?.Department; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.Department, value))
                {
                    Entity.Department = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Department);
            }
        }
        public String DepartmentShortCode
        {
            get { return Entity?.DepartmentShortCode; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.DepartmentShortCode, value))
                {
                    Entity.DepartmentShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DepartmentShortCode);
            }
        }
        public String Rank
        {
            get { return Entity?.Rank; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.Rank, value))
                {
                    Entity.Rank = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Rank);
            }
        }
        public String RankShortCode
        {
            get { return Entity?.RankShortCode; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.RankShortCode, value))
                {
                    Entity.RankShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RankShortCode);
            }
        }
        /// <summary>
        /// Value-type properties coalesce the null-propagated read, so a missing entity reads as 0.
        /// That result cannot be told apart from a stored 0.
        /// </summary>
        public Int32 RankSequenceNumber
        {
            get { return Entity?.RankSequenceNumber ?? 0; }
            set
            {
                if (Entity == null)
                    return;

                // The int is boxed for Equals, and equal numbers compare equal, so setting 3 over
                // 3 leaves the dirty state untouched.
                if (!Equals(Entity.RankSequenceNumber, value))
                {
                    Entity.RankSequenceNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RankSequenceNumber);
            }
        }
        public String LastName
        {
            get { return Entity?.LastName; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.LastName, value))
                {
                    Entity.LastName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LastName);
            }
        }
        public String FirstName
        {
            get { return Entity?.FirstName; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.FirstName, value))
                {
                    Entity.FirstName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FirstName);
            }
        }
        /// <summary>
        /// The three nullable answer flags keep null as a distinct third state, separate from
        /// false, so an unanswered question can be told apart from a "no".
        /// </summary>
        public Boolean? HasMeetingAttended
        {
            get { return Entity?.HasMeetingAttended; }
            set
            {
                if (Entity == null)
                    return;

                // Two nulls compare equal, so clearing an already-null answer does not mark the
                // wrapper dirty. Changing null to false does mark it.
                if (!Equals(Entity.HasMeetingAttended, value))
                {
                    Entity.HasMeetingAttended = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HasMeetingAttended);
            }
        }
        public Boolean? HasWorkInstructionUnderstood
        {
            get { return Entity?.HasWorkInstructionUnderstood; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.HasWorkInstructionUnderstood, value))
                {
                    Entity.HasWorkInstructionUnderstood = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HasWorkInstructionUnderstood);
            }
        }
        public Boolean? HasSatisfiedWithPrecaution
        {
            get { return Entity?.HasSatisfiedWithPrecaution; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.HasSatisfiedWithPrecaution, value))
                {
                    Entity.HasSatisfiedWithPrecaution = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HasSatisfiedWithPrecaution);
            }
        }
        public String Notes
        {
            get { return Entity?.Notes; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.Notes, value))
                {
                    Entity.Notes = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Notes);
            }
        }
        /// <summary>
        /// Reads as false when no entity is wrapped, so an empty wrapper never shows as deleted.
        /// </summary>
        public Boolean IsDeleted
        {
            get { return Entity?.IsDeleted??false; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsDeleted);
            }
        }
        /// <summary>
        /// Dates are compared as boxed nullable DateTime values, including their time part, so a
        /// different time on the same day still counts as a change.
        /// </summary>
        public DateTime? SignOnDate
        {
            get { return Entity?.SignOnDate; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.SignOnDate, value))
                {
                    Entity.SignOnDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SignOnDate);
            }
        }
        public DateTime? Dob
        {
            get { return Entity?.Dob; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.Dob, value))
                {
                    Entity.Dob = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Dob);
            }
        }
        public String MobilisationOffice
        {
            get { return Entity?.MobilisationOffice; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.MobilisationOffice, value))
                {
                    Entity.MobilisationOffice = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MobilisationOffice);
            }
        }
        public String Nationality
        {
            get { return Entity?.Nationality; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.Nationality, value))
                {
                    Entity.Nationality = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Nationality);
            }
        }
        public String Airport
        {
            get { return Entity?.Airport; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.Airport, value))
                {
                    Entity.Airport = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Airport);
            }
        }
        public DateTime? PmosDate
        {
            get { return Entity?.PmosDate; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.PmosDate, value))
                {
                    Entity.PmosDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PmosDate);
            }
        }
        public DateTime? PmosEndDate
        {
            get { return Entity?.PmosEndDate; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.PmosEndDate, value))
                {
                    Entity.PmosEndDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PmosEndDate);
            }
        }
        public DateTime? ServiceStartDate
        {
            get { return Entity?.ServiceStartDate; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.ServiceStartDate, value))
                {
                    Entity.ServiceStartDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ServiceStartDate);
            }
        }
        public DateTime? ServiceEndDate
        {
            get { return Entity?.ServiceEndDate; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.ServiceEndDate, value))
                {
                    Entity.ServiceEndDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ServiceEndDate);
            }
        }       
        /// <summary>
        /// SetStatusShortCode compares this id against the planning status key values. Changing it
        /// does not by itself refresh PlanningStatusShortCode.
        /// </summary>
        public String CrewServicePlannedStatusId
        {
            get { return Entity?.CrewServicePlannedStatusId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.CrewServicePlannedStatusId, value))
                {
                    Entity.CrewServicePlannedStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewServicePlannedStatusId);
            }
        }
        public String CrewServicePlannedStatus
        {
            get { return Entity?.CrewServicePlannedStatus; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.CrewServicePlannedStatus, value))
                {
                    Entity.CrewServicePlannedStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewServicePlannedStatus);
            }
        }
        /// <summary>
        /// Non-nullable flag: a missing entity reads as false, the same as a stored false.
        /// </summary>
        public Boolean Cca_IsOfficer
        {
            get { return Entity?.Cca_IsOfficer??false; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.Cca_IsOfficer, value))
                {
                    Entity.Cca_IsOfficer = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Cca_IsOfficer);
            }
        }
        public String JchId
        {
            get { return Entity?.JchId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JchId, value))
                {
                    Entity.JchId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JchId);
            }
        }
        public String JahId
        {
            get { return Entity?.JahId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JahId, value))
                {
                    Entity.JahId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JahId);
            }
        }
        public String RhtId
        {
            get { return Entity?.RhtId; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.RhtId, value))
                {
                    Entity.RhtId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RhtId);
            }
        }
        public String RhtDescription
        {
            get { return Entity?.RhtDescription; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.RhtDescription, value))
                {
                    Entity.RhtDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RhtDescription);
            }
        }
        public String JchComment
        {
            get { return Entity?.JchComment; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JchComment, value))
                {
                    Entity.JchComment = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JchComment);
            }
        }
        /// <summary>
        /// InitSelectedValues uses this string as the id for the likelihood lookup. A blank value
        /// leaves SelectedLikelihood untouched.
        /// </summary>
        public String JchLikelihood
        {
            get { return Entity?.JchLikelihood; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JchLikelihood, value))
                {
                    Entity.JchLikelihood = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JchLikelihood);
            }
        }
        public String JchLikelihoodDescription
        {
            get { return Entity?.JchLikelihoodDescription; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JchLikelihoodDescription, value))
                {
                    Entity.JchLikelihoodDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JchLikelihoodDescription);
            }
        }
        /// <summary>
        /// Feeds the severity lookup in InitSelectedValues in the same way JchLikelihood feeds the
        /// likelihood one.
        /// </summary>
        public String JchSeverity
        {
            get { return Entity?.JchSeverity; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JchSeverity, value))
                {
                    Entity.JchSeverity = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JchSeverity);
            }
        }
        public String JchSeverityDescription
        {
            get { return Entity?.JchSeverityDescription; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JchSeverityDescription, value))
                {
                    Entity.JchSeverityDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JchSeverityDescription);
            }
        }
        /// <summary>
        /// InitSelectedValues matches this number against the RiskFactorKeyValue enum values to
        /// choose the risk factor detail. The getter yields 0 when no entity is wrapped.
        /// </summary>
        public Int32 JchRiskCount
        {
            get { return Entity?.JchRiskCount??0 ; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JchRiskCount, value))
                {
                    Entity.JchRiskCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JchRiskCount);
            }
        }
        public String JchRiskDescription
        {
            get { return Entity?.JchRiskDescription; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JchRiskDescription, value))
                {
                    Entity.JchRiskDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JchRiskDescription);
            }
        }
        public Boolean JchIsDeleted
        {
            get { return Entity?.JchIsDeleted??false; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.JchIsDeleted, value))
                {
                    Entity.JchIsDeleted = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JchIsDeleted);
            }
        }        
        /// <summary>
        /// Stored and notified like any other field; nothing in this class derives it from the
        /// likelihood selection.
        /// </summary>
        public Int32 LikelihoodRiskCount
        {
            get { return Entity?.LikelihoodRiskCount??0; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.LikelihoodRiskCount, value))
                {
                    Entity.LikelihoodRiskCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LikelihoodRiskCount);
            }
        }
        /// <summary>
        /// Likewise independent of SelectedSeverity; this class never recomputes it.
        /// </summary>
        public Int32 SeverityRiskCount
        {
            get { return Entity?.SeverityRiskCount??0; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.SeverityRiskCount, value))
                {
                    Entity.SeverityRiskCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SeverityRiskCount);
            }
        }
        
        /// <summary>
        /// Backing fields for view-only selections. They are never copied into the entity, so
        /// changing them does not mark the wrapper dirty.
        /// </summary>
        private RiskTypeDetailViewModel _selectedLikelihood;
        private RiskTypeDetailViewModel _selectedSeverity;
        private RiskTypeDetailViewModel _riskFactor;
       
        /// <summary>
        /// Holds the display text chosen by SetStatusShortCode; it is not part of the entity.
        /// </summary>
        private string _planningStatusShortCode;
        #endregion Properties

        #region Methods

        /// <summary>
        /// Maps CrewServicePlannedStatusId to the description of the matching CrewPlanningStatus
        /// member by comparing it with each member's key value in turn.
        /// </summary>
        private void SetStatusShortCode()
        {
            // A null, empty or whitespace id returns without touching PlanningStatusShortCode, so
            // any earlier text stays in place.
            if (!String.IsNullOrWhiteSpace(CrewServicePlannedStatusId))
            {
               
                // The string comparison is ordinal and case-sensitive, so an id must match the key
                // value exactly. The first matching branch wins.
                if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OnBoard))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OnBoard);
                }
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.JobRecommended))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.JobRecommended);
                }

                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.NotRecommended))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.NotRecommended);
                }
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OnHold))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OnHold);
                }
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OtherShip))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OtherShip);
                }
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Reserved))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Reserved);
                }
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Selected))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Selected);
                }
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Signed))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Signed);
                }
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Trash))
                {
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Trash);
                }
                else if (CrewServicePlannedStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.NotPlanned))
                {
                    // If no branch matches, the method falls through silently and
                    // PlanningStatusShortCode keeps its previous value.
                    PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.NotPlanned);
                }
                
            }
        }
       

        /// <summary>
        /// Resolves the stored codes into detail view models through RiskTypeDetailRequested. Call
        /// it after a handler is attached and the entity holds its codes. Each selection is only
        /// overwritten when its code is present.
        /// </summary>
        public void InitSelectedValues()
        {
            // A blank likelihood code leaves SelectedLikelihood as it was instead of clearing it.
            if (!String.IsNullOrWhiteSpace(JchLikelihood))
            {
                // If no handler is subscribed, the lookup returns null and the selection is set to
                // null.
                SelectedLikelihood = GetRiskTypeDetail(JchLikelihood);
            }
            // The severity code drives SelectedSeverity by the same rule as the likelihood block.
            if (!String.IsNullOrWhiteSpace(JchSeverity))
            {
                SelectedSeverity = GetRiskTypeDetail(JchSeverity);
            }
            if (!String.IsNullOrWhiteSpace(JchSeverity))
            {
                SelectedSeverity = GetRiskTypeDetail(JchSeverity);
            }

            // Proceeds only when JchRiskCount equals the numeric value of some RiskFactorKeyValue
            // member. A count matching none of them leaves RiskFactor unchanged and skips the cast
            // to an undefined member.
            if (EnumsHelper.GetValues<RiskFactorKeyValue>().Cast<RiskFactorKeyValue>().Any(x=>(int)x==JchRiskCount))
            {
                // Converts the matched member to its key-value string, which serves as the id
                // passed to the lookup.
                string riskfactor = EnumsHelper.GetKeyValue((RiskFactorKeyValue)JchRiskCount);
                // Guards against a member whose key value is blank, so the lookup is never asked
                // for an empty id.
                if (!String.IsNullOrWhiteSpace(riskfactor))
                {
                    RiskFactor = GetRiskTypeDetail(riskfactor);
                }
            }
        }

        /// <summary>
        /// Funnel for all three lookups, so every risk detail comes from the event handler and not
        /// from this class.
        /// </summary>
        private RiskTypeDetailViewModel GetRiskTypeDetail(string ratId)
        {    
            // The null-conditional Invoke returns null when nothing is subscribed, so callers must
            // tolerate a null selection.
            return RiskTypeDetailRequested?.Invoke(ratId);           
        }

        /// <summary>
        /// Tears down in a fixed order: child view models first, then event handlers, then the base
        /// class. The children are released while this wrapper is still intact.
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its reference is dropped. Assigning null goes
            // through the property setter, so bindings are notified that the selection is gone.
            if (SelectedLikelihood != null)  { SelectedLikelihood.Cleanup(); SelectedLikelihood = null;}
            if (SelectedSeverity != null) { SelectedSeverity.Cleanup(); SelectedSeverity = null; }
            if (RiskFactor != null) { RiskFactor.Cleanup(); RiskFactor = null; }
            // Detaching every handler keeps this wrapper from holding references to its owners
            // after cleanup.
            if (RiskTypeDetailRequested != null)
            {
                // GetInvocationList returns a snapshot array, so removing handlers inside the loop
                // does not disturb the iteration.
                foreach (Func<string, RiskTypeDetailViewModel> handler in RiskTypeDetailRequested.GetInvocationList())
                {
                    RiskTypeDetailRequested -= handler;
                }
                RiskTypeDetailRequested = null;
            }

            // Runs last, after this class has released the objects it owns.
            base.Cleanup();
        }

        #endregion Methods

        /// <summary>
        /// Has no equality check and no dirty marking: every assignment, including the same
        /// instance or null, raises PropertyChanged, and the value is not written to JchLikelihood.
        /// </summary>
        public RiskTypeDetailViewModel SelectedLikelihood
        {
            get { return _selectedLikelihood; }
            set
            {
                _selectedLikelihood = value;
                RaisePropertyChanged(() => SelectedLikelihood);
            }
        }

        /// <summary>
        /// Behaves like SelectedLikelihood. Choosing a severity here does not change JchSeverity or
        /// SeverityRiskCount.
        /// </summary>
        public RiskTypeDetailViewModel SelectedSeverity
        {
            get { return _selectedSeverity; }
            set
            {
                _selectedSeverity = value;
                RaisePropertyChanged(() => SelectedSeverity);
            }
        }

        /// <summary>
        /// Set by InitSelectedValues from JchRiskCount. Assigning it directly does not change the
        /// count stored in the entity.
        /// </summary>
        public RiskTypeDetailViewModel RiskFactor
        {
            get { return _riskFactor; }
            set
            {
                _riskFactor = value;
                RaisePropertyChanged(() => RiskFactor);
            }
        }

        /// <summary>
        /// View-only text filled by SetStatusShortCode. It remains null until a recognised status
        /// id has been mapped.
        /// </summary>
        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                // Notifies on every assignment, so re-running the status mapping refreshes the
                // bound text even when the description is unchanged.
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }
    }
}
