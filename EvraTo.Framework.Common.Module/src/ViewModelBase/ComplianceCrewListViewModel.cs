/*
 * Wraps a crew compliance list entity as a bindable row. The entity-backed properties forward
 * reads and writes to Entity, mark it dirty on real changes and raise change notifications. The
 * constructors derive days left, onboard state, planning status text and lock visibility once from
 * the entity. AddCrewOutcomes turns raw document outcomes and their matching compliance lookups
 * into per-document view models, and SetOutComes then re-rates each document against today. The
 * counting, flag and status methods build on one another in that order, each reading values the
 * earlier one wrote, and Cleanup releases the outcomes and the cached settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using Data = EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ComplianceCrewListViewModel : BaseEntityWrapper<ComplianceCrewList>
    {       
        #region P u b l i c   P r o p e r t i e s

        #region Ranks
        /// <summary>
        /// Every entity-backed property in this class has this shape. With no Entity, the getter
        /// returns null or a default, and the setter does nothing and raises no notification. Dirty
        /// marking happens only when object.Equals finds the value changed, but the notification is
        /// raised on every set while an Entity exists.
        /// </summary>
        public string RankId
        {
            get => Entity?.RankId;
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares by value, so identical text, or null against null,
                    // counts as unchanged and leaves the dirty state alone.
                    if(!Equals(Entity.RankId,value))
                        {
                            Entity.RankId = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.RankDescription,value))
                        {
                            Entity.RankDescription = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public int RankSequenceNumber
        {
            // A missing Entity reads as 0, the same as a stored sequence number of 0.
            get => Entity?.RankSequenceNumber ?? 0;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.RankSequenceNumber,value))
                        {
                            Entity.RankSequenceNumber = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        #endregion Ranks

        #region Department

        public string DepartmentName
        {
            get => Entity?.DepartmentName;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.DepartmentName,value))
                        {
                            Entity.DepartmentName = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        #endregion Department

        #region Nationality

        public string Nationality
        {
            get => Entity?.Nationality;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.Nationality,value))
                        {
                            Entity.Nationality = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        #endregion Nationality

        #region S u b   U n i t

        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CrewId,value))
                        {
                            Entity.CrewId = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        #endregion S u b   U n i t

        #region Crew

        public string CrewFirstName
        {
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CrewFirstName,value))
                        {
                            Entity.CrewFirstName = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get => Entity?.CrewMiddleName;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CrewMiddleName,value))
                        {
                            Entity.CrewMiddleName = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public string CrewLastName
        {
            get => Entity?.CrewLastName;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CrewLastName,value))
                        {
                            Entity.CrewLastName = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public string PersonalCompanyNumber
        {
            get => Entity?.PersonalCompanyNumber;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.PersonalCompanyNumber,value))
                        {
                            Entity.PersonalCompanyNumber = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => PersonalCompanyNumber);
                }
            }
        }

        /// <summary>
        /// For dates, object.Equals compares the full tick value. The same day with a different
        /// time of day therefore counts as a change and marks the entity dirty.
        /// </summary>
        public DateTime? CrewSignOn
        {
            get => Entity?.CrewSignOn;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CrewSignOn,value))
                        {
                            Entity.CrewSignOn = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => CrewSignOn);
                }
            }
        }

        /// <summary>
        /// SetDaysLeft reads this only at construction, so a later edit leaves DaysLeft and
        /// IsOverDue unchanged. SetOutcome reads it afresh on every rating.
        /// </summary>
        public DateTime? CrewSignOff
        {
            get => Entity?.CrewSignOff;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CrewSignOff,value))
                        {
                            Entity.CrewSignOff = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => CrewSignOff);
                }
            }
        }

        /// <summary>
        /// A missing Entity reads 0. SetIsOnBoard compares this with the onboard key at
        /// construction, while SetOutcome compares it with the onBoardStatusId passed to
        /// SetOutComes.
        /// </summary>
        public int ServiceActiveStatusId
        {
            get => Entity?.ServiceActiveStatusId ?? 0;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.ServiceActiveStatusId,value))
                        {
                            Entity.ServiceActiveStatusId = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => ServiceActiveStatusId);
                }
            }
        }

        public bool IsCategoryOfficer
        {
            get => Entity?.IsCategoryOfficer ?? false;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.IsCategoryOfficer,value))
                        {
                            Entity.IsCategoryOfficer = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => IsCategoryOfficer);
                }
            }
        }

        /// <summary>
        /// SetStatusShortCode maps this only at construction. Editing it later leaves
        /// PlanningStatusShortCode and PlanningStatusDescription showing the old status.
        /// </summary>
        public string PlanningStatusId
        {
            get => Entity?.PlanningStatusId;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.PlanningStatusId,value))
                        {
                            Entity.PlanningStatusId = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => PlanningStatusId);
                }
            }
        }

        /// <summary>
        /// A null length makes LocDetails empty, whatever the unit holds.
        /// </summary>
        public int? ContractLength
        {
            get => Entity?.ContractLength;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.ContractLength,value))
                        {
                            Entity.ContractLength = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }

        public string ContractLengthUnit
        {
            get => Entity?.ContractLengthUnit;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.ContractLengthUnit,value))
                        {
                            Entity.ContractLengthUnit = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => ContractLengthUnit);
                }
            }
        }

        public string CrewCurrentStatus
        {
            get => Entity?.CrewCurrentStatus;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CrewCurrentStatus,value))
                        {
                            Entity.CrewCurrentStatus = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => CrewCurrentStatus);
                }
            }
        }
        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.RankShortCode,value))
                        {
                            Entity.RankShortCode = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string DepartmentDescription
        {
            get => Entity?.DepartmentDescription;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.DepartmentDescription,value))
                        {
                            Entity.DepartmentDescription = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => DepartmentDescription);
                }
            }
        }

        public string BerthId
        {
            get => Entity?.BerthId;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.BerthId,value))
                        {
                            Entity.BerthId = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => BerthId);
                }
            }
        }

        public string ServiceId
        {
            get => Entity?.ServiceId;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.ServiceId,value))
                        {
                            Entity.ServiceId = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        /// <summary>
        /// SetLockVisiblility reads this together with IsUserTPA, only at construction. Changing
        /// either afterwards does not update IsCrewOnboardLockVisible.
        /// </summary>
        public bool IsCrewTPA
        {
            get => Entity?.IsCrewTPA ?? false;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.IsCrewTPA,value))
                        {
                            Entity.IsCrewTPA = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => IsCrewTPA);
                } 
            }
        }

        public bool IsUserTPA
        {
            get => Entity?.IsUserTPA ?? false;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.IsUserTPA,value))
                        {
                            Entity.IsUserTPA = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => IsUserTPA);
                } 
            }
        }

        public string CrewOwnerPoolId
        {
            get => Entity?.CrewOwnerPoolId;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.CrewOwnerPoolId,value))
                        {
                            Entity.CrewOwnerPoolId = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => CrewOwnerPoolId);
                } 
            }
        }

        /// <summary>
        /// When true, SetDocumentCounts zeroes every bucket, the flag methods force their NA fields
        /// on, and SetComplianceStatus skips the Compliant Crew branch.
        /// </summary>
        public bool IsExcludedRnkId
        {
            get => Entity?.IsExcludedRnkId ?? false;
            set
            {
                if (Entity != null)
                {
                    if(!Equals(Entity.IsExcludedRnkId,value))
                        {
                            Entity.IsExcludedRnkId = value;
                            AddConditionalIsDirty();
                        }
                    RaisePropertyChanged(() => IsExcludedRnkId);
                } 
            }
        }

        public DateTime? CrewJoinedDate
        {
            get => Entity?.CrewJoinedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewJoinedDate, value))
                    {
                        Entity.CrewJoinedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewJoinedDate);
                }
            }
        }

        #endregion Crew

        #region Compliance

        #region OutComes

        #region Mandatory Documents

        /// <summary>
        /// SetDocumentCounts writes this through its property. SetMandatoryFlags,
        /// SetCrewComplianceFlags and SetComplianceStatus do not read it, so it affects no flag and
        /// no status label.
        /// </summary>
        private int _statutoryMandatoryNonCompliant;

        /// <summary>
        /// SetMandatoryFlags and SetCrewComplianceFlags add the pre-joining and onboard counts in
        /// pairs. A document lands in at most one of these six buckets, chosen by its grace period
        /// and its rating.
        /// </summary>
        private int _preJoiningMandatoryCompliant;
        private int _preJoiningMandatoryPartialCompliant;
        private int _preJoiningMandatoryNonCompliant;

        private int _onboardMandatoryCompliant;
        private int _onboardMandatoryPartialCompliant;
        private int _onboardMandatoryNonCompliant;

        #endregion Mandatory Documents

        #region Non Mandatory Documents

        /// <summary>
        /// A document whose DocumentIsMandatory is false or null is counted here, because the
        /// filters test != true.
        /// </summary>
        private int _nonMandatoryCompliant;
        private int _nonMandatoryPartialCompliant;
        private int _nonMandatoryNonCompliant;

        #endregion Non Mandatory Documents

        #region Mandatory Fromatted flags

        /// <summary>
        /// SetMandatoryFlags only ever sets this to true. A later run that finds mandatory
        /// documents therefore does not hide an NA shown earlier.
        /// </summary>
        private bool _isMandatoryNAVisible;

        /// <summary>
        /// After SetMandatoryFlags, at most one of these three is true. All three are false when no
        /// mandatory document was counted.
        /// </summary>
        private bool _isMandatoryOverallCompliant;
        private bool _isMandatoryOverallPartialCompliant;
        private bool _isMandatoryOverallNonCompliant;

        #endregion Mandatory Fromatted flags

        #region Non Mandatory Fromatted flags

        /// <summary>
        /// SetNonMandatoryFlags handles this like the mandatory NA field: it sets it to true and
        /// never back to false.
        /// </summary>
        private bool _isNonMandatoryNAVisible;

        /// <summary>
        /// The same at-most-one rule holds for these three after SetNonMandatoryFlags.
        /// </summary>
        private bool _isNonMandatoryOverallPartialCompliant;
        private bool _isNonMandatoryOverallNonCompliant;
        private bool _isNonMandatoryOverallCompliant;

        #endregion Non Mandatory Fromatted flags

        #region Crew Compliance Flags

        /// <summary>
        /// Set to true when there are no outcomes or the rank is excluded. SetComplianceStatus then
        /// labels a non-excluded crew member as compliant.
        /// </summary>
        private bool _isOverallNAVisible;

        /// <summary>
        /// SetCrewComplianceFlags writes these three fields directly and raises their notifications
        /// afterwards as one group.
        /// </summary>
        private bool _isCompliant;
        private bool _isNonCompliant;
        private bool _isPartialCompliant;

        #endregion Crew Compliance Flags

        #endregion OutComes

        /// <summary>
        /// Null until AddCrewOutcomes assigns a fresh list. SetOutComes edits the items in place,
        /// and Cleanup empties the list and drops it.
        /// </summary>
        private List<ComplianceOutcomeViewModel> _outcomes;

        /// <summary>
        /// Stays null until SetComplianceStatus matches one of its cases.
        /// </summary>
        private string _complianceStatus;

        #endregion Compliance
        #endregion P u b l i c   P r o p e r t i e s

        private bool _isOutcomesProcessed;
        /// <summary>
        /// OnInitialised fills _isOnBoard, _daysLeft and _isOverDue once, from the entity's service
        /// status and sign-off date.
        /// </summary>
        private bool _isOnBoard;
        private int _daysLeft;
        private bool _isOverDue;
        private int _srNo;
        private string _planningStatusShortCode;
        private string _planningStatusDescription;
        // Crew Compliance Conditional Locks
        private bool _isCrewOnboardLockVisible = true;

        /// <summary>
        /// The setter swaps the reference and notifies once. Adding to the list or editing its
        /// items raises no list notification, because List&lt;T&gt; does not report changes.
        /// </summary>
        public List<ComplianceOutcomeViewModel> Outcomes
        {
            get
            {
                return _outcomes;
            }
            set
            {
                _outcomes = value;
                RaisePropertyChanged(() => Outcomes);
            }
        }

        /// <summary>
        /// Wraps an existing entity. The third base argument differs from the other constructor,
        /// which creates a new entity.
        /// </summary>
        public ComplianceCrewListViewModel(ComplianceCrewList entity, INavigationContext context,bool isStartMarkingDirty)
            : base(entity, context, false,isStartMarkingDirty, true)
        {
            // The base constructor has already run and attached the entity, so OnInitialised reads
            // the wrapped values here.
            OnInitialised();
        }

        /// <summary>
        /// Starts from a newly created ComplianceCrewList. The values OnInitialised derives
        /// therefore come from whatever a new entity holds.
        /// </summary>
        public ComplianceCrewListViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComplianceCrewList(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region R o o t   M e t h o d

        #region Java script Alter methods

        /// <summary>
        /// Runs once from each constructor, so these derived values reflect the entity only at
        /// construction. Later property changes do not recompute them.
        /// </summary>
        private void OnInitialised()
        {
            // Each of these four reads only entity properties and writes its own distinct
            // properties, so their order here does not change the result.
            SetDaysLeft();
            SetIsOnBoard();
            SetStatusShortCode();
            SetLockVisiblility();
        }

        #endregion Java script Alter methods
        #endregion R o o t   M e t h o d

        #region CUSTOM FIELDS - FOR EXPORT PURPOSE

        /// <summary>
        /// Export text such as "6 Months". It is empty when ContractLength is null, and a null unit
        /// leaves a trailing space.
        /// </summary>
        public string LocDetails
        {
            // Computed on each read and raises no notification of its own. A bound view does not
            // refresh it when ContractLength or ContractLengthUnit changes.
            get
            {
                // A length of 0 still counts as a value and gives "0 " followed by the unit.
                return ContractLength.HasValue ? Convert.ToString(ContractLength) + " " + ContractLengthUnit : string.Empty;
            }
        }


        #endregion CUSTOM FIELDS - FOR EXPORT PURPOSE

        #region Methods

        #region Full Name
        /// <summary>
        /// Formats the name as "Last, First Middle", skipping blank parts. Example: Last "Doe" and
        /// First "Ann" with no middle name gives "Doe, Ann".
        /// </summary>
        private string GetCrewFullName()
        {
            // Appends in a fixed order: last name, separator, first name with a trailing space,
            // then middle name.
            var fullName = "";

            if (!string.IsNullOrWhiteSpace(CrewLastName))
            {
                fullName += CrewLastName;
            }

            // The comma is added only when both last and first names are present. Example: last
            // "Doe", first "Ann" and middle "Lee" give "Doe, Ann Lee"; with no last name the
            // result is "Ann Lee".
            if (!string.IsNullOrWhiteSpace(CrewLastName) && !string.IsNullOrWhiteSpace(CrewFirstName))
            {
                fullName += ", ";
            }

            if (!string.IsNullOrWhiteSpace(CrewFirstName))
            {
                fullName += CrewFirstName + " ";
            }

            if (!string.IsNullOrWhiteSpace(CrewMiddleName))
            {
                fullName += CrewMiddleName;
            }

            // Trim removes the space left after the first name when there is no middle name.
            return fullName.Trim();
        }
        #endregion Full Name

        #region Days Left for OffBoard

        /// <summary>
        /// DaysLeft is whole calendar days from today to sign-off. It is negative and IsOverDue is
        /// set once sign-off has passed. Example: sign-off 3 days ago gives -3. With no sign-off
        /// date, DaysLeft stays 0.
        /// </summary>
        private void SetDaysLeft()
        {
            if (CrewSignOff.HasValue && CrewSignOff.HasValue)
            {
                // DateTime.Now gives local time, so the day boundary follows the machine's time
                // zone.
                var today = DateTime.Now.Date;

                // The comparison lifts today to a nullable date against the full sign-off value. A
                // sign-off later on today still counts as not overdue and gives 0.
                if (today <= CrewSignOff)
                {
                    // Both dates are cut to midnight, so partial days drop out. Example: a
                    // sign-off in two days at 18:00 gives 2.
                    DaysLeft = CrewSignOff.Value.Date.Subtract(today.Date).Days;
                }
                else if (today > CrewSignOff)
                {
                    IsOverDue = true;
                    // Cutting sign-off to its date keeps a late-evening time from shortening the
                    // count. A sign-off yesterday at 23:00 gives -1; without the cut, the one-hour
                    // gap would give 0.
                    DaysLeft = -today.Date.Subtract(CrewSignOff.Value.Date).Days;
                }
            }
        }

        #endregion Days Left for OffBoard

        #region Outcomes

        /// <summary>
        /// Replaces Outcomes with a new list built from outcomes. Nothing is appended to earlier
        /// results. A null outcomes or complianceLookup throws. Each outcome must carry non-null
        /// AppliedMatrix, DocumentType, CrewDocumentRecord and OutcomeStatus, or the projection
        /// throws.
        /// </summary>
        public void AddCrewOutcomes(List<ComplianceOutcome> outcomes,
            List<ComplianceLookup> complianceLookup)
        {
            // The empty list is assigned first, so listeners get a single Outcomes notification
            // for an empty list. The items added next raise none.
            Outcomes = new List<ComplianceOutcomeViewModel>();
            // Select is lazy, so AddRange runs the rewrite and the mapping for each outcome during
            // this call. When complianceLookup holds duplicate identifiers, both searches take the
            // first match in list order.
            Outcomes.AddRange(outcomes.Select(outcome =>
            {
                // Must run before the view model is built. It rewrites OutcomeStatus, which the
                // initialiser reads for SignOffStatus, SignOffStatusDescription and Note.
                AlterDataByAddingNewRules(complianceLookup.FirstOrDefault(x => Equals(x.Identifier, outcome.AppliedMatrix.MatrixComplianceId)), outcome);
                // When no lookup matches, the document counts as non-mandatory with a zero grace
                // period, and ActualExpiry falls back to the stored expiry.
                var lookup = complianceLookup.FirstOrDefault(x => Equals(x.Identifier, outcome.AppliedMatrix.MatrixComplianceId));
                // Waived documents keep their stored expiry; all others go through
                // GetActualExpiry. Every KPI field starts Compliant except Status2Kpi and
                // Status3Kpi, which hold fixed Partial and NonCompliant colours. Note joins
                // differing descriptions as sign-on text, a period and sign-off text, with no
                // space. Example: "Valid" and "Expired" give "Valid.Expired". An empty sign-on
                // text gives just "Expired". Equal texts give the sign-on text once, which is null
                // when both are null.
                return new ComplianceOutcomeViewModel
                {
                    MatrixHeaderTemplateId = outcome.AppliedMatrix.MatrixHeaderTemplateId,
                    MatrixHeaderTemplateName = outcome.AppliedMatrix.MatrixHeaderTemplateName,
                    MatrixComplianceId= outcome.AppliedMatrix.MatrixComplianceId,
                    MatrixComplianceDescription = outcome.AppliedMatrix.ComplianceDescription,
                    DocumentIsMandatory = lookup?.IsMandatory ?? false,
                    DocumentSequence = outcome.DocumentType.TypeSequence,
                    DocumentShortDescription = outcome.DocumentType.ShortDescription,
                    IsStatutory = outcome.DocumentType.IsStatutory,
                    DocumentCountry = outcome.CrewDocumentRecord.Country,
                    DocumentDescription = outcome.CrewDocumentRecord.Description,
                    DocumentExpiredDate = outcome.CrewDocumentRecord.Expired,
                    ActualExpiry= outcome.OutcomeStatus.IsWaiver? outcome.CrewDocumentRecord.Expired: GetActualExpiry(lookup, outcome.CrewDocumentRecord.Issued, outcome.CrewDocumentRecord.Expired),
                    GracePeriodWeeks = lookup?.GracePeriodWeeks ?? 0,
                    DocumentIssuedDate = outcome.CrewDocumentRecord.Issued,
                    DocumentId = outcome.CrewDocumentRecord.Id,
                    DocumentNumber =outcome.CrewDocumentRecord.Number,
                    DocumentReference = outcome.CrewDocumentRecord.Reference,
                    SignOffStatus = outcome.OutcomeStatus.SignOffStatus,
                    SignOffStatusDescription=outcome.OutcomeStatus.SignOffStatusDescription,
                    SignOnStatus = outcome.OutcomeStatus.SignOnStatus,
                    SignOnStatusDescription=outcome.OutcomeStatus.SignOnStatusDescription,

                    DocCompliantStatusKpi =
                       EnumsHelper.GetDescription(Data.Enumerations.CrewDocCompliantStatusColor.Compliant),
                    Status1Kpi =
                        EnumsHelper.GetDescription(
                            Data.Enumerations.CrewDocCompliantStatusColor.Compliant),
                    Status2Kpi =
                        EnumsHelper.GetDescription(
                            Data.Enumerations.CrewDocCompliantStatusColor.PartialCompliant),
                    Status3Kpi =
                        EnumsHelper.GetDescription(
                            Data.Enumerations.CrewDocCompliantStatusColor.NonCompliant),
                    ValidAtSignOffKpi =
                        EnumsHelper.GetDescription(
                            Data.Enumerations.CrewDocCompliantStatusColor.Compliant),
                    ValidAtSignOnKpi =
                        EnumsHelper.GetDescription(
                            Data.Enumerations.CrewDocCompliantStatusColor.Compliant),
                    Note = outcome.OutcomeStatus.SignOnStatusDescription != outcome.OutcomeStatus.SignOffStatusDescription ?
                           (string.IsNullOrEmpty(outcome.OutcomeStatus.SignOnStatusDescription) ? "":(outcome.OutcomeStatus.SignOnStatusDescription + ".")) + (string.IsNullOrEmpty(outcome.OutcomeStatus.SignOffStatusDescription) ?"":outcome.OutcomeStatus.SignOffStatusDescription)
                            :outcome.OutcomeStatus.SignOnStatusDescription
                };
            }));
        }

        #region Alter Existing Data methods

        /// <summary>
        /// Mutates the incoming outcome in place before the row view model is built from it.
        /// AddCrewOutcomes therefore calls this first, so the rewritten SignOff status and
        /// description reach SignOffStatus, SignOffStatusDescription and Note.
        /// </summary>
        private void AlterDataByAddingNewRules(ComplianceLookup lookup, ComplianceOutcome outcome)
        {
            // Only outcomes whose lookup carries this exact identifier get the rule. A null lookup
            // never matches.
            bool ifMLCIsSigned = lookup!=null && lookup.Identifier == "GLAS00000035";
            // Applies when the document is Compliant or Warning at joining but NonCompliant at
            // leaving. The leaving check is then set to NA, and SetOutcome clears ValidAtSignOff
            // for it.
            if (ifMLCIsSigned && outcome != null && outcome.OutcomeStatus!=null &&
                (outcome.OutcomeStatus.SignOnStatus == EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.Compliant) ||
                 outcome.OutcomeStatus.SignOnStatus == EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.Warning))
                && outcome.OutcomeStatus.SignOffStatus == EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.NonCompliant))
            {
                // The status is stored as the same string key form that SetOutcome later tests, so
                // this rewrite sends the outcome into the NA branch there.
                outcome.OutcomeStatus.SignOffStatus = EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.NA);
                // When the sign-on description is non-empty and differs from this text, Note
                // becomes that description, a period, then this text.
                outcome.OutcomeStatus.SignOffStatusDescription = "Document valid on joining, expiry check N/A";
            }
            
        }

        #endregion Alter Existing Data methods
        #endregion Outcomes

        #region Set Outcomes

        /// <summary>
        /// Re-rates every outcome in place against today's date. onBoardStatusId is compared with
        /// ServiceActiveStatusId to decide whether an overdue sign-off date is replaced by today.
        /// With no outcomes this does nothing, and the counts and flags are left as they were.
        /// </summary>
        public void SetOutComes(int onBoardStatusId)
        {
            // A null or empty list skips the loop. Null items are still passed on, and
            // SetOutcome's own check ignores them.
            if (_outcomes != null && _outcomes.Any())
            {
                // Iterates over a copy, so replacing Outcomes during the loop does not break
                // enumeration.
                _outcomes.ToList().ForEach(outcome => SetOutcome(outcome, onBoardStatusId));
            }
        }

        /// <summary>
        /// Rules are checked in order, and the first matching branch sets DocCompliantStatusKpi.
        /// The effective-expiry branch comes first, then equal SignOn and SignOff statuses, then a
        /// SignOff status other than Compliant. If none matches, the NonCompliant default set
        /// earlier stays.
        /// </summary>
        private void SetOutcome(ComplianceOutcomeViewModel outcome, int onBoardStatusId)
        {
            if (outcome == null)
            {
                return;
            }

            // ValidAtSignOn and ValidAtSignOff are true only for an exact Compliant key. Warning
            // counts as not valid here.
            outcome.ValidAtSignOn = outcome.SignOnStatus == EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.Compliant);
            outcome.ValidAtSignOff = outcome.SignOffStatus == EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.Compliant);

            // SignOff Mandatory Doc is NA Condition
            if (outcome.SignOffStatus == EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.NA))
            {
                // Null marks the leaving check as not applicable rather than failed. Later
                // branches test ValidAtSignOff against null and false separately, so this
                // three-way state matters.
                outcome.ValidAtSignOff = null;
                // Normal replaces the Compliant colour that AddCrewOutcomes set for the sign-off
                // column.
                outcome.ValidAtSignOffKpi= EnumsHelper.GetDescription(Data.Enumerations.CrewDocCompliantStatusColor.Normal);
            }

            // Reset on every rating, so a repeated SetOutComes call starts from the same baseline.
            outcome.DocumentIsMandatoryKpi =
                    EnumsHelper.GetDescription(
                        Data.Enumerations.CrewDocCompliantStatusColor.Normal);
            // Default rating. Any path below that sets nothing leaves the document NonCompliant.
            outcome.DocCompliantStatusKpi =
                EnumsHelper.GetDescription(
                    Data.Enumerations.CrewDocCompliantStatusColor.NonCompliant);

            DateTime today = DateTime.Now;
            // Midnight today with an Unspecified kind, so comparisons with stored dates are by
            // day.
            today = DateTime.SpecifyKind(today.Date, DateTimeKind.Unspecified);

            // When the crew member is still in the onboard service status past the planned
            // sign-off, today is the reference date. Otherwise CrewSignOff is used, and it may be
            // null.
            var dateTimeToConsider = (CrewSignOff < today && ServiceActiveStatusId == onBoardStatusId) ? today : CrewSignOff;
            // Reverts a recomputed expiry to the stored expiry only when the recomputed date falls
            // on or after sign-on, after the reference date, and the leaving check failed. A null
            // date on either side makes the comparison false, and nothing changes.
            if (outcome.ActualExpiryIsDifferent && outcome.ActualExpiry>=CrewSignOn && outcome.ActualExpiry> dateTimeToConsider
                && object.Equals(outcome.SignOffStatus,EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.NonCompliant)))
            {
                // Example: stored expiry 1 Mar, recomputed expiry 1 Sep, sign-on 1 Feb, sign-off 1
                // Jun, ActualExpiryIsDifferent set and NonCompliant at leaving. 1 Sep is on or
                // after sign-on and after 1 Jun, so ActualExpiry returns to 1 Mar.
                outcome.ActualExpiry = outcome.DocumentExpiredDate;
            }
            // Falls back to "Eff. " when the setting is absent or blank. The Note must start with
            // this exact prefix for the next rule to apply.
            var effectivePrefix = GlobalSettings != null && !string.IsNullOrWhiteSpace(GlobalSettings.CrewComplianceEffectiveNotes) ? GlobalSettings.CrewComplianceEffectiveNotes : "Eff. ";

            //If Effective Expiry Date Enabled
            //then ValidAt SignOff being overwritten with effective expiry.
            if (!string.IsNullOrWhiteSpace(outcome.Note) 
                && outcome.Note.StartsWith(effectivePrefix) && outcome.SignOnStatus == EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.Warning)
                && outcome.SignOffStatus == EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.Warning))
            {
                // A noted effective expiry with Warning at both ends is treated as fully valid.
                outcome.ValidAtSignOn = true;
                outcome.ValidAtSignOnKpi =
                    EnumsHelper.GetDescription(
                        Data.Enumerations.CrewDocCompliantStatusColor.Compliant);
                outcome.ValidAtSignOff = true;
                outcome.ValidAtSignOffKpi =
                    EnumsHelper.GetDescription(
                        Data.Enumerations.CrewDocCompliantStatusColor.Compliant);
                // DocCompliantStatus text is set only in this branch. Every other branch changes
                // only the KPI colours.
                outcome.DocCompliantStatus=EnumsHelper.GetDescription<Data.Enumerations.CrewDocCompliantStatus>(Data.Enumerations.CrewDocCompliantStatus.Compliant);
                outcome.DocCompliantStatusKpi =
                    EnumsHelper.GetDescription(
                        Data.Enumerations.CrewDocCompliantStatusColor.Compliant);
            }
            else if (outcome.SignOnStatus == outcome.SignOffStatus)
            {
                // A SignOn status that does not map to a colour leaves the NonCompliant default in
                // place.
                Data.Enumerations.CrewDocCompliantStatusColor? docStatusColor = !(EnumsHelper.HasValidEnumById<Data.Enumerations.CrewDocCompliantStatusColor>(outcome.SignOnStatus)) ? null: outcome.SignOnStatus.GetEnumById<Data.Enumerations.CrewDocCompliantStatusColor>();
                //Check for valid status color
                if (docStatusColor.HasValue)
                {
                    // Setting the default when sign on and signoff status is compliant
                    outcome.DocCompliantStatusKpi =
                    EnumsHelper.GetDescription(
                        Data.Enumerations.CrewDocCompliantStatusColor.Compliant);
                    //overriding according to the situation
                    if (docStatusColor.Value== Data.Enumerations.CrewDocCompliantStatusColor.Warning)
                    {
                        // Warning at both ends starts as NonCompliant here, and only the two
                        // checks below can lift it.
                        outcome.DocCompliantStatusKpi =
                            EnumsHelper.GetDescription(
                                Data.Enumerations.CrewDocCompliantStatusColor.NonCompliant);
                        // A future actual expiry lifts a Warning to Partial only when a sign-off
                        // date exists.
                        if (outcome.ActualExpiry != null && CrewSignOff != null && outcome.ActualExpiry.Value> DateTime.Now.Date)
                        {
                            // DateTime.Now.Date is local midnight, so an actual expiry of today is
                            // not in the future and does not lift the rating.
                            outcome.DocCompliantStatusKpi =
                                EnumsHelper.GetDescription(
                                    Data.Enumerations.CrewDocCompliantStatusColor.PartialCompliant);
                        }
                        else if (outcome.DocumentIssuedDate != null && outcome.DocumentIsMandatory != true)
                        {
                            // This applies when the expiry is not in the future or there is no
                            // sign-off date. An issued document whose DocumentIsMandatory is false
                            // or null is then rated Compliant; a mandatory one, or one with no
                            // issue date, stays NonCompliant.
                            outcome.DocCompliantStatusKpi =
                                EnumsHelper.GetDescription(
                                    Data.Enumerations.CrewDocCompliantStatusColor.Compliant);
                        }
                    }
                    else if (docStatusColor.Value == Data.Enumerations.CrewDocCompliantStatusColor.NonCompliant)
                    {
                        // Any mapped colour other than Warning and NonCompliant keeps the
                        // Compliant value set just above.
                        outcome.DocCompliantStatusKpi =
                            EnumsHelper.GetDescription(
                                Data.Enumerations.CrewDocCompliantStatusColor.NonCompliant);
                    }
                }
            }
            else if (outcome.SignOffStatus != EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.Compliant))
            {
                // This branch is reached only when the two statuses differ and sign-off is not
                // Compliant, which includes NA. A differing pair that ends Compliant, such as
                // Warning then Compliant, matches no branch and keeps the NonCompliant default.
                if(outcome.SignOnStatus== EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.NonCompliant))
                {
                    outcome.DocCompliantStatusKpi =
                        EnumsHelper.GetDescription(
                            Data.Enumerations.CrewDocCompliantStatusColor.NonCompliant);
                }
                else if (outcome.ValidAtSignOff!= null && outcome.ActualExpiry!=null && CrewSignOff!=null && outcome.ActualExpiry.Value>DateTime.Now.Date)
                {
                    // ValidAtSignOff is null only after an NA sign-off, so NA skips this
                    // future-expiry test. A failed leaving check with a sign-off date and an
                    // expiry after today is rated Partial.
                    outcome.DocCompliantStatusKpi =
                                EnumsHelper.GetDescription(
                                    Data.Enumerations.CrewDocCompliantStatusColor.PartialCompliant);
                }
                else if (outcome.SignOnStatus == EnumsHelper.GetKeyValue(Data.Enumerations.CrewDocCompliantStatus.Warning))
                {
                    // Warning at joining is rated Partial here when the leaving check is NA, or
                    // when it failed without a future expiry.
                    outcome.DocCompliantStatusKpi =
                                EnumsHelper.GetDescription(
                                    Data.Enumerations.CrewDocCompliantStatusColor.PartialCompliant);
                }
                else if (outcome.ValidAtSignOn== true && outcome.ValidAtSignOff!= false)
                {
                    // ValidAtSignOff cannot be true in this branch, so this matches only Compliant
                    // at joining with NA at leaving, which is rated Compliant.
                    outcome.DocCompliantStatusKpi =
                                EnumsHelper.GetDescription(
                                    Data.Enumerations.CrewDocCompliantStatusColor.Compliant);
                }
                else
                {
                    // Example: Compliant at joining, NonCompliant at leaving and an expiry already
                    // passed fail every test above and land here.
                    outcome.DocCompliantStatusKpi =
                                EnumsHelper.GetDescription(
                                    Data.Enumerations.CrewDocCompliantStatusColor.NonCompliant);
                }
            }
        }

        /// <summary>
        /// Counts rated outcomes into buckets. Mandatory documents with GracePeriodWeeks 0 are
        /// pre-joining, and any other value is onboard. Run it after SetOutComes so the ratings are
        /// current. An excluded rank forces every count to 0. Documents rated by any other KPI text
        /// are counted in no bucket.
        /// </summary>
        private void SetDocumentCounts()
        {
            // A null or empty list leaves every count as it was from an earlier run; nothing is
            // reset to 0.
            if (_outcomes != null && _outcomes.Any())
            {
                // A statutory mandatory document is also counted in its pre-joining or onboard
                // bucket, so this count overlaps those rather than adding to them.
                StatutoryMandatoryNonCompliant = IsExcludedRnkId ?0: _outcomes.Count(outcome =>
                    outcome.DocumentIsMandatory == true && outcome.IsStatutory &&
                    outcome.DocCompliantStatusKpi ==
                    EnumsHelper.GetDescription(Data.Enumerations.CrewDocCompliantStatusColor
                        .NonCompliant));

                // Pre Joining Compliant when Grace Period is Zero
                PreJoiningMandatoryCompliant = IsExcludedRnkId?0:_outcomes.Count(outcome =>
                    outcome.DocumentIsMandatory == true && outcome.GracePeriodWeeks == 0 &&
                    outcome.DocCompliantStatusKpi ==
                    EnumsHelper.GetDescription(Data.Enumerations.CrewDocCompliantStatusColor.Compliant));

                // Example: three mandatory documents with grace 0, rated Compliant, NonCompliant
                // and NonCompliant, give 1 here for Compliant and 2 for NonCompliant.
                PreJoiningMandatoryNonCompliant = IsExcludedRnkId?0:_outcomes.Count(outcome =>
                    outcome.DocumentIsMandatory == true && outcome.GracePeriodWeeks == 0 &&
                    outcome.DocCompliantStatusKpi ==
                    EnumsHelper.GetDescription(Data.Enumerations.CrewDocCompliantStatusColor.NonCompliant));

                PreJoiningMandatoryPartialCompliant = IsExcludedRnkId?0:_outcomes.Count(outcome =>
                    outcome.DocumentIsMandatory == true && outcome.GracePeriodWeeks == 0 &&
                    outcome.DocCompliantStatusKpi ==
                    EnumsHelper.GetDescription(Data.Enumerations.CrewDocCompliantStatusColor
                        .PartialCompliant));

                // Onboard Grace Period
                OnboardMandatoryCompliant = IsExcludedRnkId?0:_outcomes.Count(outcome =>
                    outcome.DocumentIsMandatory == true && outcome.GracePeriodWeeks != 0 &&
                    outcome.DocCompliantStatusKpi ==
                    EnumsHelper.GetDescription(Data.Enumerations.CrewDocCompliantStatusColor.Compliant));

                // Any grace period other than 0 sends a mandatory document here. Example: a
                // mandatory document with a two-week grace rated NonCompliant adds 1 here and 0 to
                // PreJoiningMandatoryNonCompliant.
                OnboardMandatoryNonCompliant = IsExcludedRnkId? 0:_outcomes.Count(outcome =>
                    outcome.DocumentIsMandatory == true && outcome.GracePeriodWeeks != 0 &&
                    outcome.DocCompliantStatusKpi ==
                    EnumsHelper.GetDescription(Data.Enumerations.CrewDocCompliantStatusColor.NonCompliant));

                OnboardMandatoryPartialCompliant = IsExcludedRnkId?0:_outcomes.Count(outcome =>
                    outcome.DocumentIsMandatory == true && outcome.GracePeriodWeeks != 0 &&
                    outcome.DocCompliantStatusKpi ==
                    EnumsHelper.GetDescription(Data.Enumerations.CrewDocCompliantStatusColor
                        .PartialCompliant));

                // Non Mandatory Document Compliant
                NonMandatoryCompliant = IsExcludedRnkId?0:_outcomes.Count(outcome =>
                    outcome.DocumentIsMandatory != true && outcome.DocCompliantStatusKpi ==
                    EnumsHelper.GetDescription(Data.Enumerations.CrewDocCompliantStatusColor.Compliant));

                NonMandatoryNonCompliant = IsExcludedRnkId?0:_outcomes.Count(outcome =>
                    outcome.DocumentIsMandatory != true && outcome.DocCompliantStatusKpi ==
                    EnumsHelper.GetDescription(Data.Enumerations.CrewDocCompliantStatusColor.NonCompliant));

                NonMandatoryPartialCompliant = IsExcludedRnkId?0:_outcomes.Count(outcome =>
                    outcome.DocumentIsMandatory != true && outcome.DocCompliantStatusKpi ==
                    EnumsHelper.GetDescription(Data.Enumerations.CrewDocCompliantStatusColor.PartialCompliant));
            }
        }

        #region Format Data on Status

        /// <summary>
        /// The first matching key wins. An unknown PlanningStatusId leaves both fields unset. The
        /// last case uses the key as the short code and the description as the text, the reverse of
        /// the cases above.
        /// </summary>
        private void SetStatusShortCode()
        {
            // Status - Shortcode - Description
            if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OnBoard))
            {
                // Each branch takes the short code from the enum member's description and the long
                // text from its member name. Example: CrewPlanningStatus.OnLeave gives the text
                // "OnLeave", with no space.
                PlanningStatusShortCode= EnumsHelper.GetDescription(CrewPlanningStatus.OnBoard);
                PlanningStatusDescription = CrewPlanningStatus.OnBoard.ToString();
            }
            else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.OnLeave))
            {
                PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.OnLeave);
                PlanningStatusDescription = CrewPlanningStatus.OnLeave.ToString();
            }
            else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Available))
            {
                PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Available);
                PlanningStatusDescription = CrewPlanningStatus.Available.ToString();
            }
            else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.MobilisationCentre))
            {
                PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.MobilisationCentre);
                PlanningStatusDescription = CrewPlanningStatus.MobilisationCentre.ToString();
            }
            else if (PlanningStatusId ==
                     EnumsHelper.GetKeyValue(CrewPlanningStatus.Provisioning))
            {
                PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Provisioning);
                PlanningStatusDescription = CrewPlanningStatus.Provisioning.ToString();
            }
            else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Hospital))
            {
                PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Hospital);
                PlanningStatusDescription = CrewPlanningStatus.Hospital.ToString();
            }
            else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.GangwayReturn))
            {
                PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.GangwayReturn);
                PlanningStatusDescription = CrewPlanningStatus.GangwayReturn.ToString();
            }
            else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Personal))
            {
                PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Personal);
                PlanningStatusDescription = CrewPlanningStatus.Personal.ToString();
            }
            else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.NotInService))
            {
                PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.NotInService);
                PlanningStatusDescription = CrewPlanningStatus.NotInService.ToString();
            }
            else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Deceased))
            {
                PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Deceased);
                PlanningStatusDescription = CrewPlanningStatus.Deceased.ToString();
            }
            else if (PlanningStatusId == EnumsHelper.GetKeyValue(CrewStatus.Onboard))
            {
                PlanningStatusShortCode = EnumsHelper.GetKeyValue(CrewStatus.Onboard);
                PlanningStatusDescription = EnumsHelper.GetDescription(CrewStatus.Onboard);
            }
        }

        #endregion Format Data on Status

        #region Crew Compliance Flags

        /// <summary>
        /// Depends on the counts from SetDocumentCounts. Non-compliant wins over partial, and
        /// partial wins over compliant. Example: one pre-joining partial and one onboard
        /// non-compliant gives NonCompliant only.
        /// </summary>
        private void SetMandatoryFlags()
        {
            // Each property setter here raises its own notification, so bound views see the flags
            // change one at a time.
            IsMandatoryOverallNonCompliant = (PreJoiningMandatoryNonCompliant +
                                              OnboardMandatoryNonCompliant) > 0;

            // Reads the backing field that the previous line just set through the property.
            IsMandatoryOverallPartialCompliant = (PreJoiningMandatoryPartialCompliant +
                                                  OnboardMandatoryPartialCompliant) > 0 && !_isMandatoryOverallNonCompliant;

            // Reads both flags through their properties, which return the fields just written
            // above.
            IsMandatoryOverallCompliant = !IsMandatoryOverallNonCompliant &&
                                          !IsMandatoryOverallPartialCompliant;

            // With no mandatory documents counted, all three flags are cleared and NA is shown
            // instead.
            if (PreJoiningMandatoryCompliant + OnboardMandatoryCompliant == 0 &&
                PreJoiningMandatoryPartialCompliant + OnboardMandatoryPartialCompliant == 0 &&
                PreJoiningMandatoryNonCompliant + OnboardMandatoryNonCompliant == 0)
            {
                // Example: with no mandatory documents, the lines above set
                // IsMandatoryOverallCompliant true because neither other flag was set. This line
                // clears it, so NA shows alone. Each setter in the chain raises its own
                // notification.
                IsMandatoryOverallNonCompliant = IsMandatoryOverallPartialCompliant = IsMandatoryOverallCompliant = false;
                // Written and notified by hand, with the same effect as going through the
                // IsMandatoryNAVisible setter.
                _isMandatoryNAVisible = true;
                RaisePropertyChanged(() => IsMandatoryNAVisible);
            }

            // Excluded ranks always show NA. There is no change notification here, unlike the
            // empty case.
            if (IsExcludedRnkId)
            {
                _isMandatoryNAVisible = true;
            }
        }

        /// <summary>
        /// Same precedence and empty handling as the mandatory flags, applied to non-mandatory
        /// counts.
        /// </summary>
        private void SetNonMandatoryFlags()
        {
            // Reads the backing fields, which hold the counts SetDocumentCounts stored through the
            // properties.
            IsNonMandatoryOverallNonCompliant = _nonMandatoryNonCompliant > 0;
            IsNonMandatoryOverallPartialCompliant = _nonMandatoryPartialCompliant > 0 &&
                                                     !IsNonMandatoryOverallNonCompliant;
            IsNonMandatoryOverallCompliant = !IsNonMandatoryOverallPartialCompliant &&
                                             !IsNonMandatoryOverallNonCompliant;

            if (_nonMandatoryCompliant == 0 && _nonMandatoryPartialCompliant == 0 &&
                _nonMandatoryNonCompliant == 0)
            {
                // As with the mandatory flags, no non-mandatory documents means
                // IsNonMandatoryOverallCompliant was just set true; this clears it before NA is
                // shown.
                IsNonMandatoryOverallNonCompliant = IsNonMandatoryOverallPartialCompliant = IsNonMandatoryOverallCompliant = false;
                _isNonMandatoryNAVisible = true;
                RaisePropertyChanged(() => IsNonMandatoryNAVisible);
            }

            if (IsExcludedRnkId)
            {
                _isNonMandatoryNAVisible = true;
            }
        }

        /// <summary>
        /// The crew-level result uses mandatory counts only. Non-mandatory documents never change
        /// it. Writes the backing fields and then raises the four notifications at the end.
        /// </summary>
        private void SetCrewComplianceFlags()
        {
            // Crew Comp Non Com - if any doc is non comp
            // Crew Comp Partial - if any doc is partial comp
            _isNonCompliant = (PreJoiningMandatoryNonCompliant + OnboardMandatoryNonCompliant) > 0;
            // Same rule as IsMandatoryOverallPartialCompliant, recomputed here from the counts
            // rather than read from that flag.
            _isPartialCompliant = (PreJoiningMandatoryPartialCompliant +
                                  OnboardMandatoryPartialCompliant) > 0 && !_isNonCompliant;

            // Requires IsMandatoryOverallCompliant, so SetMandatoryFlags must run first.
            _isCompliant = IsMandatoryOverallCompliant && !_isNonCompliant && !_isPartialCompliant;

            // With no outcomes at all, every crew flag is cleared and NA is shown.
            if (_outcomes == null || !_outcomes.Any())
            {
                // Emptiness is judged here by the outcome list, not by the counts. With only
                // non-mandatory documents, all three flags end false and NA stays hidden, because
                // SetMandatoryFlags cleared IsMandatoryOverallCompliant.
                _isCompliant = _isPartialCompliant = _isNonCompliant=false;
                _isOverallNAVisible = true;
            }

            if (IsExcludedRnkId)
            {
                // Once SetDocumentCounts has zeroed an excluded rank's counts, all three flags
                // above are already false, so only NA visibility changes here.
                _isOverallNAVisible = true;
            }

            // The fields were written directly above, so these four are the only notifications
            // this method raises.
            RaisePropertyChanged(() => IsCompliant);
            RaisePropertyChanged(() => IsNonCompliant);
            RaisePropertyChanged(() => IsPartialCompliant);
            RaisePropertyChanged(()=>IsOverallNAVisible);

        }

        #endregion Crew Compliance Flags

        #endregion Set Outcomes

        #region On Board

        /// <summary>
        /// Runs only at construction. SetOutcome does not use IsOnBoard; it compares
        /// ServiceActiveStatusId with its own onBoardStatusId argument instead.
        /// </summary>
        private void SetIsOnBoard()
        {
            // The key from GetKeyValue is converted to an integer so it can be compared with the
            // numeric ServiceActiveStatusId.
            IsOnBoard = ServiceActiveStatusId ==
                        Convert.ToInt32(
                            EnumsHelper.GetKeyValue(CrewServiceActiveStatus.OnBoard));
        }

        #endregion On Board

        #region Edit Mode

        /// <summary>
        /// The onboard lock stays visible only for a user with IsUserTPA whose crew member is not
        /// IsCrewTPA. All other combinations hide it.
        /// </summary>
        private void SetLockVisiblility()
        {
            // Only ever lowers the flag from its initial true value, so a second call cannot make
            // the lock visible again.
            if (IsUserTPA)
            {
                if (IsCrewTPA)
                {
                    IsCrewOnboardLockVisible = false;
                }
            }
            else
            {
                IsCrewOnboardLockVisible = false;
            }
        }

        #endregion Edit Mode
        #region Actual Expiry
        /// <summary>
        /// Returns issued date plus ValidityPeriod months only when the lookup checks expiry,
        /// validates on issue, has a period and an issue date exists. Otherwise the stored expiry
        /// is returned unchanged. Example: issued 15 Jan with a period of 12 gives 15 Jan of the
        /// next year, and that date replaces the stored expiry even when the stored expiry is
        /// later.
        /// </summary>
        private DateTime? GetActualExpiry(ComplianceLookup selecedComplianceMartrix, DateTime? issued, DateTime? expriyDate)
        {
            // All four lookup conditions and an issue date must hold. If any one fails, the stored
            // expiry is returned, and it may be null.
            if (selecedComplianceMartrix!=null && selecedComplianceMartrix.CheckExpiry && selecedComplianceMartrix.ValidityCheckOnIssue && selecedComplianceMartrix.ValidityPeriod.HasValue && issued.HasValue)
            {
                // Time of day is dropped, and AddMonths clamps to the end of a shorter month.
                // Example: issued 31 Jan with a period of 1 gives 28 Feb, or 29 Feb in a leap
                // year.
                return issued.Value.Date.AddMonths(selecedComplianceMartrix.ValidityPeriod.Value);
            }
            return expriyDate;

        }
        #endregion Actual Expiry
        #region Set Compliance Status
        /// <summary>
        /// The order decides the result. A non-excluded crew member showing NA is reported as
        /// "Compliant Crew". Excluded status is reported only when the crew is not also
        /// non-compliant or partial. If nothing matches, ComplianceStatus keeps its earlier value.
        /// </summary>
        public void SetComplianceStatus()
        {
            // The four labels are fixed English text, so anything that filters or groups on
            // ComplianceStatus must match them exactly.
            if (!IsExcludedRnkId && (IsCompliant ||IsOverallNAVisible))
            {
                ComplianceStatus = "Compliant Crew";
            }
            else if (IsNonCompliant)
            {
                ComplianceStatus = "Non Compliant Crew";
            }
            else if (IsPartialCompliant)
            {
                ComplianceStatus = "Partial Compliant Crew";
            }
            else  if(IsExcludedRnkId)
            {
                // After a full run, an excluded rank has zeroed counts and no non-compliant or
                // partial flag, so an excluded crew member lands here.
                ComplianceStatus = "Excluded Crew";
            }
        }
        #endregion Set Compliance Status
        #region Cleanup

        /// <summary>
        /// Null until GlobalSettings is first read, and again after Cleanup.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.GlobalSettings _globalSettings;

        /// <summary>
        /// The application settings the outcome notes read; taken from the module service when
        /// first needed.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.GlobalSettings GlobalSettings
        {
            // The first read fetches and caches the module service settings. If the module service
            // returns null, nothing is cached and each read asks again.
            get { return _globalSettings ?? (_globalSettings = VMService.ModuleService.GlobalSettings); }
            set { _globalSettings = value; }
        }

        /// <summary>
        /// Cleans up each outcome before dropping the list, then releases GlobalSettings before the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_outcomes != null)
            {
                if (_outcomes.Any())
                {
                    // Each outcome view model is cleaned up while still in the list, before the
                    // list is emptied.
                    _outcomes.ForEach(outcome => outcome.Cleanup());
                }

                // Clearing empties the list object itself, so any other holder of the same
                // reference, such as a binding that read Outcomes, also sees it empty.
                _outcomes.Clear();
                // Written through the field, so no Outcomes notification is raised when the list
                // is dropped.
                _outcomes=null;
            }
            // The setter stores null without a notification. A later read of GlobalSettings
            // fetches from the module service again.
            GlobalSettings = null;
            base.Cleanup();
        }


        #endregion Cleanup

        #endregion Methods

        /// <summary>
        /// These count, flag and status properties raise a notification on every set, even when the
        /// value is unchanged. They do not mark the entity dirty, because their values live in this
        /// view model, not in Entity.
        /// </summary>
        public int StatutoryMandatoryNonCompliant
        {
            get { return _statutoryMandatoryNonCompliant; }
            set
            {
                _statutoryMandatoryNonCompliant = value;
                RaisePropertyChanged(() => StatutoryMandatoryNonCompliant);
            }
        }

        public int PreJoiningMandatoryCompliant
        {
            get { return _preJoiningMandatoryCompliant; }
            set
            {
                _preJoiningMandatoryCompliant = value;
                RaisePropertyChanged(() => PreJoiningMandatoryCompliant);
            }
        }

        public int PreJoiningMandatoryPartialCompliant
        {
            get { return _preJoiningMandatoryPartialCompliant; }
            set
            {
                _preJoiningMandatoryPartialCompliant = value;
                RaisePropertyChanged(() => PreJoiningMandatoryPartialCompliant);
            }
        }

        public int PreJoiningMandatoryNonCompliant
        {
            get { return _preJoiningMandatoryNonCompliant; }
            set
            {
                _preJoiningMandatoryNonCompliant = value;
                RaisePropertyChanged(() => PreJoiningMandatoryNonCompliant);
            }
        }

        public int OnboardMandatoryCompliant
        {
            get { return _onboardMandatoryCompliant; }
            set
            {
                _onboardMandatoryCompliant = value;
                RaisePropertyChanged(() => OnboardMandatoryCompliant);
            }
        }

        public int OnboardMandatoryPartialCompliant
        {
            get { return _onboardMandatoryPartialCompliant; }
            set
            {
                _onboardMandatoryPartialCompliant = value;
                RaisePropertyChanged(() => OnboardMandatoryPartialCompliant);
            }
        }

        public int OnboardMandatoryNonCompliant
        {
            get { return _onboardMandatoryNonCompliant; }
            set
            {
                _onboardMandatoryNonCompliant = value;
                RaisePropertyChanged(() => OnboardMandatoryNonCompliant);
            }
        }

        public int NonMandatoryCompliant
        {
            get { return _nonMandatoryCompliant; }
            set
            {
                _nonMandatoryCompliant = value;
                RaisePropertyChanged(() => NonMandatoryCompliant);
            }
        }

        public int NonMandatoryPartialCompliant
        {
            get { return _nonMandatoryPartialCompliant; }
            set
            {
                _nonMandatoryPartialCompliant = value;
                RaisePropertyChanged(() => NonMandatoryPartialCompliant);
            }
        }

        public int NonMandatoryNonCompliant
        {
            get { return _nonMandatoryNonCompliant; }
            set
            {
                _nonMandatoryNonCompliant = value;
                RaisePropertyChanged(() => NonMandatoryNonCompliant);
            }
        }

        /// <summary>
        /// The public setter can clear NA, which SetMandatoryFlags itself never does.
        /// </summary>
        public bool IsMandatoryNAVisible
        {
            get { return _isMandatoryNAVisible; }
            set
            {
                _isMandatoryNAVisible = value;
                RaisePropertyChanged(() => IsMandatoryNAVisible);
            }
        }

        public bool IsMandatoryOverallCompliant
        {
            get { return _isMandatoryOverallCompliant; }
            set
            {
                _isMandatoryOverallCompliant = value;
                RaisePropertyChanged(() => IsMandatoryOverallCompliant);
            }
        }

        public bool IsMandatoryOverallPartialCompliant
        {
            get { return _isMandatoryOverallPartialCompliant; }
            set
            {
                _isMandatoryOverallPartialCompliant = value;
                RaisePropertyChanged(() => IsMandatoryOverallPartialCompliant);
            }
        }

        public bool IsMandatoryOverallNonCompliant
        {
            get { return _isMandatoryOverallNonCompliant; }
            set
            {
                _isMandatoryOverallNonCompliant = value;
                RaisePropertyChanged(() => IsMandatoryOverallNonCompliant);
            }
        }

        public bool IsNonMandatoryNAVisible
        {
            get { return _isNonMandatoryNAVisible; }
            set
            {
                _isNonMandatoryNAVisible = value;
                RaisePropertyChanged(() => IsNonMandatoryNAVisible);
            }
        }

        public bool IsNonMandatoryOverallPartialCompliant
        {
            get { return _isNonMandatoryOverallPartialCompliant; }
            set
            {
                _isNonMandatoryOverallPartialCompliant = value;
                RaisePropertyChanged(() => IsNonMandatoryOverallPartialCompliant);
            }
        }

        public bool IsNonMandatoryOverallNonCompliant
        {
            get { return _isNonMandatoryOverallNonCompliant; }
            set
            {
                _isNonMandatoryOverallNonCompliant = value;
                RaisePropertyChanged(() => IsNonMandatoryOverallNonCompliant);
            }
        }

        public bool IsNonMandatoryOverallCompliant
        {
            get { return _isNonMandatoryOverallCompliant; }
            set
            {
                _isNonMandatoryOverallCompliant = value;
                RaisePropertyChanged(() => IsNonMandatoryOverallCompliant);
            }
        }

        public bool IsOverallNAVisible
        {
            get { return _isOverallNAVisible; }
            set
            {
                _isOverallNAVisible = value;
                RaisePropertyChanged(() => IsOverallNAVisible);
            }
        }

        public bool IsCompliant
        {
            get { return _isCompliant; }
            set
            {
                _isCompliant = value;
                RaisePropertyChanged(() => IsCompliant);
            }
        }

        public bool IsNonCompliant
        {
            get { return _isNonCompliant; }
            set
            {
                _isNonCompliant = value;
                RaisePropertyChanged(() => IsNonCompliant);
            }
        }

        public bool IsPartialCompliant
        {
            get { return _isPartialCompliant; }
            set
            {
                _isPartialCompliant = value;
                RaisePropertyChanged(() => IsPartialCompliant);
            }
        }

        public string ComplianceStatus
        {
            get { return _complianceStatus; }
            set
            {
                _complianceStatus = value;
                RaisePropertyChanged(() => ComplianceStatus);
            }
        }

        public bool IsOnBoard
        {
            get { return _isOnBoard; }
            set
            {
                _isOnBoard = value;
                RaisePropertyChanged(() => IsOnBoard);
            }
        }

        /// <summary>
        /// Negative once the sign-off date has passed. It is not recomputed as days go by, so a row
        /// kept open past midnight still shows the earlier day's count.
        /// </summary>
        public int DaysLeft
        {
            get { return _daysLeft; }
            set
            {
                _daysLeft = value;
                RaisePropertyChanged(() => DaysLeft);
            }
        }

        public bool IsOverDue
        {
            get { return _isOverDue; }
            set
            {
                _isOverDue = value;
                RaisePropertyChanged(() => IsOverDue);
            }
        }

        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        public bool IsCrewOnboardLockVisible
        {
            get { return _isCrewOnboardLockVisible; }
            set
            {
                _isCrewOnboardLockVisible = value;
                RaisePropertyChanged(() => IsCrewOnboardLockVisible);
            }
        }
    }
}
