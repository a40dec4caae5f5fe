/*
 * Wraps one inspection finding record for display. Setters write the entity, mark it dirty when
 * the tracking base allows, and raise change notifications, while view-only fields hold values
 * derived from the entity. The two constructors that call OnInitialised compute the risk text,
 * defect text, order value, responsibility and action colour once, then start three lookups that
 * fill ISMCode, SelectedCategory and SelectedSubCategory later. The sub-category lookup depends on
 * IalIdCategory and may append an entry to the entity's AttributeDetail list. Commands open linked
 * defect or requisition dialogs with a parameter dictionary or load reopen details on demand, and
 * Cleanup drops the loaded objects and cached commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
    public partial class FindingListForInspectionResponseViewModel : BaseEntityWrapper<FindingListForInspectionResponse>
    {
        #region Constructor(s)

        /// <summary>
        /// Wraps a new empty entity, so every wrapped count is zero and every text empty at
        /// initialisation.
        /// </summary>
        public FindingListForInspectionResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(
            new FindingListForInspectionResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so the derived values are computed from the
            // entity as it stands after that call. With zero counts and RaiseTechnicalDefect
            // false, they come out as a grey action colour and a TechDefect of Not Applicable.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Chains to a constructor taking three arguments and then decides the causation flag from
        /// the entity's count.
        /// </summary>
        public FindingListForInspectionResponseViewModel(FindingListForInspectionResponse entity, INavigationContext context, bool isStartMarkingDirty,
            bool isRootAndDirectCausemandatory) : this(entity, context, isStartMarkingDirty)
        {
            //Check if finding exists for specific review (i.e. Inspection or Internal Review)
            if (isRootAndDirectCausemandatory && Entity != null)
            {
                // Only evaluated when the caller asks for it; otherwise the flag keeps its default
                // of false even if causations exist.
                IsRootAndDirectCauseExists = CausationCount > 0;
            }
        }

        /// <summary>
        /// Called by the constructor that builds a new entity and by the two-argument constructor.
        /// It is not called by the constructor taking an entity, a context and isStartMarkingDirty,
        /// nor by the four-argument one that chains to it, so view models built that way keep
        /// default derived values and start no lookups.
        /// </summary>
        private void OnInitialised()
        {
            // With both parts present the text reads as "3 - Medium" for risk 3; with only a
            // description, the description alone is shown; with neither, the field stays null.
            if (ActualRisk.HasValue && !string.IsNullOrWhiteSpace(ActualRiskDescription))
            {
                // ActualRisk is an int? that concatenates as its number. A risk of 3 with a blank
                // description fails both tests, so the field stays null and the risk is never
                // shown on its own.
                ActualRiskFullDescription = ActualRisk + " - " + ActualRiskDescription;
            }
            else if (!string.IsNullOrWhiteSpace(ActualRiskDescription))
            {
                ActualRiskFullDescription = ActualRiskDescription;
            }

            // Must be set before the TechDefect line below, which reads it. Any positive count,
            // such as 2, gives true.
            IsDefectLinked = LinkedDefectCount > 0;

            // Set once here from the count; nothing else in this method reads it.
            IsRequisitionLinked = LinkedRequisitionCount > 0;

            // A linked defect shows its number; otherwise a requested defect shows "Pending" and
            // anything else "Not Applicable".
            TechDefect = IsDefectLinked ? DefectNumber : RaiseTechnicalDefect ? "Pending" : "Not Applicable";

            // The guard is IsNullOrEmpty, not IsNullOrWhiteSpace, so a reference of " " gets
            // through. int.TryParse accepts surrounding spaces and a sign, so " 12" gives 12 and
            // "-3" gives -3, which is below any order the letter rule can produce.
            if (!string.IsNullOrEmpty(InspectionRefNo))
            {
                // A numeric reference such as "12" sets the order directly. When parsing fails,
                // TryParse has already reset _order to 0, so the letter rule below always
                // overwrites it.
                if (!int.TryParse(InspectionRefNo, out _order))
                {
                    // Substring(0, 1) cannot fail because the guard above ensures at least one
                    // character, and Convert.ToChar of a one-character string returns that
                    // character. For "B7" it yields 'B', code 66, and 66 % 32 gives 2. A reference
                    // of " " yields code 32 and an order of 0.
                    char ascii = Convert.ToChar(InspectionRefNo.Substring(0, 1));
                    // A non-numeric reference is ordered by its first character: mod 32 maps 'A'
                    // (65) and 'a' (97) both to 1, 'B' to 2, so letters sort case-insensitively in
                    // alphabet order. Digits and other symbols also land in 0..31 and can tie with
                    // letters.
                    _order = ascii % 32;
                    // The parse path writes the backing field without notification; only the
                    // letter path raises Order here.
                    RaisePropertyChanged(() => Order);
                }
            }

            // All three lookups share one token, so cancelling it stops them together; each
            // swallows the cancellation and leaves its target unset.
            var token = GetCurrentCancellationToken();
            // Each method runs synchronously up to its first await while this list is built, so
            // all three AddIsBusy calls happen before the constructor returns. The ISM lookup with
            // a blank ViqId, and the sub-category lookup with a blank IalIdCategory, run to
            // completion right here and release their busy counts at once.
            var tasks = new List<Task>
            {
                GetInspectionIsmCodeByViqId(token),
                GetInspectionMaintainerAttribute(token),
                GetInspectionMaintainerAttributeBySearchParam(token)
            };
            // The returned task is not awaited, so the lookups finish after the constructor
            // returns. ISMCode, SelectedCategory and SelectedSubCategory arrive later through
            // their own change notifications, and errors other than cancellation are not observed
            // here.
            Task.WhenAll(tasks);

            // These two steps read only entity values already loaded, so they do not depend on the
            // background lookups above.
            SetResponsibilityName();
            SetManageActionColor();
        }

        /// <summary>
        /// Any other pair also ends in yellow: 2 actions with 3 cleared pass neither test and fall
        /// through to the last branch.
        /// </summary>
        private void SetManageActionColor()
        {
            // All actions cleared gives green, no actions gives grey, and any uncleared action
            // gives yellow. The count check comes first so that zero of zero is grey rather than
            // green.
            if (ManageActionCount > 0 && ManageActionCount == ClearedActionCount)
            {
                ManageActionColor = KPI.Green;
            }
            else if (ManageActionCount == 0)
            {
                // Reached only after the first test failed, so a total of 0 lands here whatever
                // ClearedActionCount holds, even a nonzero value.
                ManageActionColor = KPI.Grey;
            }
            else
            {
                ManageActionColor = KPI.Yellow;
            }
        }

        #endregion

        #region Parameters

        /// <summary>
        /// This field and the others down to _selectedSubCategory live in the view model, not in
        /// the entity. Their setters do not call AddConditionalIsDirty, and their values are not
        /// written to Entity.
        /// </summary>
        private KPI _manageActionColor;
        public KPI ManageActionColor
        {
            get => _manageActionColor;
            set => Set(() => ManageActionColor, ref _manageActionColor, value);
        }

        /// <summary>
        /// Derived from LinkedDefectCount in OnInitialised; setting it directly does not change the
        /// count on the entity.
        /// </summary>
        private bool _isDefectLinked;
        public bool IsDefectLinked
        {
            get => _isDefectLinked;
            set => Set(() => IsDefectLinked, ref _isDefectLinked, value);
        }

        /// <summary>
        /// Mirrors LinkedRequisitionCount &gt; 0 as it was read during OnInitialised.
        /// </summary>
        private bool _isRequisitionLinked;
        public bool IsRequisitionLinked
        {
            get => _isRequisitionLinked;
            set => Set(() => IsRequisitionLinked, ref _isRequisitionLinked, value);
        }

        /// <summary>
        /// Among the constructors, only the four-argument one writes this; the others leave it
        /// false.
        /// </summary>
        private bool _isRootAndDirectCauseExists;
        public bool IsRootAndDirectCauseExists
        {
            get => _isRootAndDirectCauseExists;
            set => Set(() => IsRootAndDirectCauseExists, ref _isRootAndDirectCauseExists, value);
        }
        /// <summary>
        /// Holds the value derived from InspectionRefNo: the parsed number for numeric references,
        /// or the first character's code mod 32 otherwise. A reference of "1" and one starting with
        /// "A" therefore both get 1.
        /// </summary>
        private int _order;
        public int Order
        {
            get => _order;
            set => Set(() => Order, ref _order, value);
        }

        /// <summary>
        /// Not derived from the entity; it starts false and changes only when a caller sets it.
        /// </summary>
        private bool _isHidden;
        public bool IsHidden
        {
            get => _isHidden;
            set => Set(() => IsHidden, ref _isHidden, value);
        }

        /// <summary>
        /// Starts null and stays null while VlkIdResponsibility is blank, whatever RankName,
        /// RoleName or ThirdPartyPosition hold.
        /// </summary>
        private string _responsibility;
        public string Responsibility
        {
            get => _responsibility;
            set => Set(() => Responsibility, ref _responsibility, value);
        }

        /// <summary>
        /// Holds DefectNumber, "Pending" or "Not Applicable", chosen once in OnInitialised. None of
        /// the wrapped setters below write it themselves.
        /// </summary>
        private string _techDefect;
        public string TechDefect
        {
            get => _techDefect; 
            set => Set(() => TechDefect, ref _techDefect, value);
        }

        /// <summary>
        /// Combines ActualRisk and ActualRiskDescription as they were during OnInitialised; it is
        /// not stored on the entity.
        /// </summary>
        private string _actualRiskFullDescription;
        public string ActualRiskFullDescription
        {
            get => _actualRiskFullDescription;
            set => Set(() => ActualRiskFullDescription, ref _actualRiskFullDescription, value);
        }
        /// <summary>
        /// Null until GetFindingReopenDetail loads it. Cleanup sets it back to null through this
        /// setter, so a later command run would fetch again.
        /// </summary>
        private FindingReopenDetailResponse _reopenDetails;
        public FindingReopenDetailResponse ReopenDetails
        {
            get => _reopenDetails;
            set => Set(() => ReopenDetails, ref _reopenDetails, value);
        }

        /// <summary>
        /// Resolved asynchronously from ViqId and DefISMCode, so bindings see it change some time
        /// after construction, or never if no entry matches.
        /// </summary>
        private string _iSMCode;
        public string ISMCode
        {
            get => _iSMCode;
            set => Set(() => ISMCode, ref _iSMCode, value);
        }

        /// <summary>
        /// Filled from the category lookup by matching IalIdCategory against IalId. Cleanup clears
        /// it without a change notification.
        /// </summary>
        private InspectionMaintainerAttributeDetail _selectedCategory;
        public InspectionMaintainerAttributeDetail SelectedCategory
        {
            get => _selectedCategory;
            set => Set(() => SelectedCategory, ref _selectedCategory, value);
        }

        /// <summary>
        /// Filled by the sub-category lookup by matching DefPIF. Its AttributeName is also copied
        /// into a new AttributeDetail entry on the entity.
        /// </summary>
        private InspectionMaintainerAttributeDetail _selectedSubCategory;
        public InspectionMaintainerAttributeDetail SelectedSubCategory
        {
            get => _selectedSubCategory;
            set => Set(() => SelectedSubCategory, ref _selectedSubCategory, value);
        }

        /// <summary>
        /// Serves as SourceId in both linked-module requests and as FindingId in the reopen
        /// request.
        /// </summary>
        public string DefId
        {
            get => Entity == null ? default(string) : Entity.DefId;
            set
            {
                // A null entity makes the setter a no-op, with no hook call and no notification,
                // matching the getter's default.
                if (Entity == null) return;
                // If no part of this partial class implements the hook, the call does nothing and
                // value reaches the comparison unchanged.
                OnDefIdChanging(ref value);
                // Every wrapped setter follows this order: the changing hook may rewrite the
                // value, the entity and dirty flag change only on a real difference, and the
                // change notification is raised either way.
                if (!Equals(Entity.DefId, value))
                {
                    Entity.DefId = value;
                    // Runs after the entity holds the new value and before the changed hook, so
                    // OnDefIdChanged sees both the stored value and the dirty mark.
                    AddConditionalIsDirty();
                    OnDefIdChanged();
                }
                RaisePropertyChanged(() => DefId);
            }
        }
        /// <summary>
        /// Copied into both linked-module requests, both parameter dictionaries and the reopen
        /// request. The parameter builders read it from Entity directly rather than through this
        /// getter.
        /// </summary>
        public string VesselId
        {
            get => Entity == null ? default(string) : Entity.VesselId;
            set
            {
                if (Entity == null) return;
                OnVesselIdChanging(ref value);
                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                    OnVesselIdChanged();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }
        /// <summary>
        /// Among the methods here, only the reopen request reads it.
        /// </summary>
        public string InspectionId
        {
            get => Entity == null ? default(string) : Entity.InspectionId;
            set
            {
                if (Entity == null) return;
                OnInspectionIdChanging(ref value);
                if (!Equals(Entity.InspectionId, value))
                {
                    Entity.InspectionId = value;
                    AddConditionalIsDirty();
                    OnInspectionIdChanged();
                }
                RaisePropertyChanged(() => InspectionId);
            }
        }
        public string VesselReferenceNo
        {
            get => Entity == null ? default(string) : Entity.VesselReferenceNo;
            set
            {
                if (Entity == null) return;
                OnVesselReferenceNoChanging(ref value);
                if (!Equals(Entity.VesselReferenceNo, value))
                {
                    Entity.VesselReferenceNo = value;
                    AddConditionalIsDirty();
                    OnVesselReferenceNoChanged();
                }
                RaisePropertyChanged(() => VesselReferenceNo);
            }
        }
        /// <summary>
        /// OnInitialised derives Order from this value, but this setter's own body does not touch
        /// Order.
        /// </summary>
        public string InspectionRefNo
        {
            get => Entity == null ? default(string) : Entity.InspectionRefNo;
            set
            {
                if (Entity == null) return;
                OnInspectionRefNoChanging(ref value);
                if (!Equals(Entity.InspectionRefNo, value))
                {
                    Entity.InspectionRefNo = value;
                    AddConditionalIsDirty();
                    OnInspectionRefNoChanged();
                }
                RaisePropertyChanged(() => InspectionRefNo);
            }
        }
        public string InspectionFindingTypeName
        {
            get => Entity == null ? default(string) : Entity.InspectionFindingTypeName;
            set
            {
                if (Entity == null) return;
                OnInspectionFindingTypeNameChanging(ref value);
                if (!Equals(Entity.InspectionFindingTypeName, value))
                {
                    Entity.InspectionFindingTypeName = value;
                    AddConditionalIsDirty();
                    OnInspectionFindingTypeNameChanged();
                }
                RaisePropertyChanged(() => InspectionFindingTypeName);
            }
        }
        public string Description
        {
            get => Entity == null ? default(string) : Entity.Description;
            set
            {
                if (Entity == null) return;
                OnDescriptionChanging(ref value);
                if (!Equals(Entity.Description, value))
                {
                    Entity.Description = value;
                    AddConditionalIsDirty();
                    OnDescriptionChanged();
                }
                RaisePropertyChanged(() => Description);
            }
        }
        /// <summary>
        /// Zero versus positive decides IsDefectLinked and, through it, whether TechDefect shows
        /// DefectNumber.
        /// </summary>
        public int LinkedDefectCount
        {
            get => Entity == null ? default(int) : Entity.LinkedDefectCount;
            set
            {
                if (Entity == null) return;
                OnLinkedDefectCountChanging(ref value);
                if (!Equals(Entity.LinkedDefectCount, value))
                {
                    Entity.LinkedDefectCount = value;
                    AddConditionalIsDirty();
                    OnLinkedDefectCountChanged();
                }
                RaisePropertyChanged(() => LinkedDefectCount);
            }
        }
        /// <summary>
        /// A positive value makes IsRequisitionLinked true during OnInitialised.
        /// </summary>
        public int LinkedRequisitionCount
        {
            get => Entity == null ? default(int) : Entity.LinkedRequisitionCount;
            set
            {
                if (Entity == null) return;
                OnLinkedRequisitionCountChanging(ref value);
                if (!Equals(Entity.LinkedRequisitionCount, value))
                {
                    Entity.LinkedRequisitionCount = value;
                    AddConditionalIsDirty();
                    OnLinkedRequisitionCountChanged();
                }
                RaisePropertyChanged(() => LinkedRequisitionCount);
            }
        }
        /// <summary>
        /// Gates SetResponsibilityName: while this is blank, none of the rank, role or position
        /// names are used.
        /// </summary>
        public string VlkIdResponsibility
        {
            get => Entity == null ? default(string) : Entity.VlkIdResponsibility;
            set
            {
                if (Entity == null) return;
                OnVlkIdResponsibilityChanging(ref value);
                if (!Equals(Entity.VlkIdResponsibility, value))
                {
                    Entity.VlkIdResponsibility = value;
                    AddConditionalIsDirty();
                    OnVlkIdResponsibilityChanged();
                }
                RaisePropertyChanged(() => VlkIdResponsibility);
            }
        }
        public string RankId
        {
            get => Entity == null ? default(string) : Entity.RankId;
            set
            {
                if (Entity == null) return;
                OnRankIdChanging(ref value);
                if (!Equals(Entity.RankId, value))
                {
                    Entity.RankId = value;
                    AddConditionalIsDirty();
                    OnRankIdChanged();
                }
                RaisePropertyChanged(() => RankId);
            }
        }
        /// <summary>
        /// Takes precedence over RoleName and ThirdPartyPosition in SetResponsibilityName.
        /// </summary>
        public string RankName
        {
            get => Entity == null ? default(string) : Entity.RankName;
            set
            {
                if (Entity == null) return;
                OnRankNameChanging(ref value);
                if (!Equals(Entity.RankName, value))
                {
                    Entity.RankName = value;
                    AddConditionalIsDirty();
                    OnRankNameChanged();
                }
                RaisePropertyChanged(() => RankName);
            }
        }
        public string RoleName
        {
            get => Entity == null ? default(string) : Entity.RoleName;
            set
            {
                if (Entity == null) return;
                OnRoleNameChanging(ref value);
                if (!Equals(Entity.RoleName, value))
                {
                    Entity.RoleName = value;
                    AddConditionalIsDirty();
                    OnRoleNameChanged();
                }
                RaisePropertyChanged(() => RoleName);
            }
        }
        public string ThirdPartyPosition
        {
            get => Entity == null ? default(string) : Entity.ThirdPartyPosition;
            set
            {
                if (Entity == null) return;
                OnThirdPartyPositionChanging(ref value);
                if (!Equals(Entity.ThirdPartyPosition, value))
                {
                    Entity.ThirdPartyPosition = value;
                    AddConditionalIsDirty();
                    OnThirdPartyPositionChanged();
                }
                RaisePropertyChanged(() => ThirdPartyPosition);
            }
        }
        public string PscActionCode
        {
            get => Entity == null ? default(string) : Entity.PscActionCode;
            set
            {
                if (Entity == null) return;
                OnPscActionCodeChanging(ref value);
                if (!Equals(Entity.PscActionCode, value))
                {
                    Entity.PscActionCode = value;
                    AddConditionalIsDirty();
                    OnPscActionCodeChanged();
                }
                RaisePropertyChanged(() => PscActionCode);
            }
        }
        public string PscGroupCode
        {
            get => Entity == null ? default(string) : Entity.PscGroupCode;
            set
            {
                if (Entity == null) return;
                OnPscGroupCodeChanging(ref value);
                if (!Equals(Entity.PscGroupCode, value))
                {
                    Entity.PscGroupCode = value;
                    AddConditionalIsDirty();
                    OnPscGroupCodeChanged();
                }
                RaisePropertyChanged(() => PscGroupCode);
            }
        }
        public string RiskAssessmentAreaName
        {
            get => Entity == null ? default(string) : Entity.RiskAssessmentAreaName;
            set
            {
                if (Entity == null) return;
                OnRiskAssessmentAreaNameChanging(ref value);
                if (!Equals(Entity.RiskAssessmentAreaName, value))
                {
                    Entity.RiskAssessmentAreaName = value;
                    AddConditionalIsDirty();
                    OnRiskAssessmentAreaNameChanged();
                }
                RaisePropertyChanged(() => RiskAssessmentAreaName);
            }
        }
        /// <summary>
        /// Nullable dates compare by value through the static Equals, so reassigning the same date,
        /// or null over null, leaves the entity and dirty state alone.
        /// </summary>
        public DateTime? DateDue
        {
            get => Entity == null ? default(DateTime?) : Entity.DateDue;
            set
            {
                if (Entity == null) return;
                OnDateDueChanging(ref value);
                if (!Equals(Entity.DateDue, value))
                {
                    Entity.DateDue = value;
                    AddConditionalIsDirty();
                    OnDateDueChanged();
                }
                RaisePropertyChanged(() => DateDue);
            }
        }
        public DateTime? DateCleared
        {
            get => Entity == null ? default(DateTime?) : Entity.DateCleared;
            set
            {
                if (Entity == null) return;
                OnDateClearedChanging(ref value);
                if (!Equals(Entity.DateCleared, value))
                {
                    Entity.DateCleared = value;
                    AddConditionalIsDirty();
                    OnDateClearedChanged();
                }
                RaisePropertyChanged(() => DateCleared);
            }
        }
        public DateTime? DateIssued
        {
            get => Entity == null ? default(DateTime?) : Entity.DateIssued;
            set
            {
                if (Entity == null) return;
                OnDateIssuedChanging(ref value);
                if (!Equals(Entity.DateIssued, value))
                {
                    Entity.DateIssued = value;
                    AddConditionalIsDirty();
                    OnDateIssuedChanged();
                }
                RaisePropertyChanged(() => DateIssued);
            }
        }
        /// <summary>
        /// Feeds the part before the dash in ActualRiskFullDescription, so 3 with "Medium" gives "3
        /// - Medium".
        /// </summary>
        public int? ActualRisk
        {
            get => Entity == null ? default(int?) : Entity.ActualRisk;
            set
            {
                if (Entity == null) return;
                OnActualRiskChanging(ref value);
                if (!Equals(Entity.ActualRisk, value))
                {
                    Entity.ActualRisk = value;
                    AddConditionalIsDirty();
                    OnActualRiskChanged();
                }
                RaisePropertyChanged(() => ActualRisk);
            }
        }
        public string ActualRiskDescription
        {
            get => Entity == null ? default(string) : Entity.ActualRiskDescription;
            set
            {
                if (Entity == null) return;
                OnActualRiskDescriptionChanging(ref value);
                if (!Equals(Entity.ActualRiskDescription, value))
                {
                    Entity.ActualRiskDescription = value;
                    AddConditionalIsDirty();
                    OnActualRiskDescriptionChanged();
                }
                RaisePropertyChanged(() => ActualRiskDescription);
            }
        }
        public int DocumentCount
        {
            get => Entity == null ? default(int) : Entity.DocumentCount;
            set
            {
                if (Entity == null) return;
                OnDocumentCountChanging(ref value);
                if (!Equals(Entity.DocumentCount, value))
                {
                    Entity.DocumentCount = value;
                    AddConditionalIsDirty();
                    OnDocumentCountChanged();
                }
                RaisePropertyChanged(() => DocumentCount);
            }
        }
        /// <summary>
        /// Together with ClearedActionCount, it decides ManageActionColor in SetManageActionColor.
        /// </summary>
        public int ManageActionCount
        {
            get => Entity == null ? default(int) : Entity.ManageActionCount;
            set
            {
                if (Entity == null) return;
                OnManageActionCountChanging(ref value);
                if (!Equals(Entity.ManageActionCount, value))
                {
                    Entity.ManageActionCount = value;
                    AddConditionalIsDirty();
                    OnManageActionCountChanged();
                }
                RaisePropertyChanged(() => ManageActionCount);
            }
        }
        /// <summary>
        /// Compared with ManageActionCount only for equality, never bounded by it, so a cleared
        /// count above the total is accepted and shows yellow.
        /// </summary>
        public int ClearedActionCount
        {
            get => Entity == null ? default(int) : Entity.ClearedActionCount;
            set
            {
                if (Entity == null) return;
                OnClearedActionCountChanging(ref value);
                if (!Equals(Entity.ClearedActionCount, value))
                {
                    Entity.ClearedActionCount = value;
                    AddConditionalIsDirty();
                    OnClearedActionCountChanged();
                }
                RaisePropertyChanged(() => ClearedActionCount);
            }
        }
        /// <summary>
        /// The four-argument constructor tests this only against zero, so 1 and 20 set
        /// IsRootAndDirectCauseExists alike.
        /// </summary>
        public int CausationCount
        {
            get => Entity == null ? default(int) : Entity.CausationCount;
            set
            {
                if (Entity == null) return;
                OnCausationCountChanging(ref value);
                if (!Equals(Entity.CausationCount, value))
                {
                    Entity.CausationCount = value;
                    AddConditionalIsDirty();
                    OnCausationCountChanged();
                }
                RaisePropertyChanged(() => CausationCount);
            }
        }
        /// <summary>
        /// Shown as TechDefect whenever LinkedDefectCount is positive, even if this number is null
        /// or empty.
        /// </summary>
        public string DefectNumber
        {
            get => Entity == null ? default(string) : Entity.DefectNumber;
            set
            {
                if (Entity == null) return;
                OnDefectNumberChanging(ref value);
                if (!Equals(Entity.DefectNumber, value))
                {
                    Entity.DefectNumber = value;
                    AddConditionalIsDirty();
                    OnDefectNumberChanged();
                }
                RaisePropertyChanged(() => DefectNumber);
            }
        }
        public string DefectId
        {
            get => Entity == null ? default(string) : Entity.DefectId;
            set
            {
                if (Entity == null) return;
                OnDefectIdChanging(ref value);
                if (!Equals(Entity.DefectId, value))
                {
                    Entity.DefectId = value;
                    AddConditionalIsDirty();
                    OnDefectIdChanged();
                }
                RaisePropertyChanged(() => DefectId);
            }
        }
        /// <summary>
        /// The getter returns false for a null entity. The value matters to TechDefect only when no
        /// defect is linked.
        /// </summary>
        public bool RaiseTechnicalDefect
        {
            get => Entity != null && Entity.RaiseTechnicalDefect;
            set
            {
                if (Entity == null) return;
                OnRaiseTechnicalDefectChanging(ref value);
                if (!Equals(Entity.RaiseTechnicalDefect, value))
                {
                    Entity.RaiseTechnicalDefect = value;
                    AddConditionalIsDirty();
                    OnRaiseTechnicalDefectChanged();
                }
                RaisePropertyChanged(() => RaiseTechnicalDefect);
            }
        }
        /// <summary>
        /// A non-blank status is one of the conditions GetFindingReopenDetail needs before it sends
        /// a request.
        /// </summary>
        public string IalIdStatus
        {
            get => Entity == null ? default(string) : Entity.IalIdStatus;
            set
            {
                if (Entity == null) return;
                OnIalIdStatusChanging(ref value);
                if (!Equals(Entity.IalIdStatus, value))
                {
                    Entity.IalIdStatus = value;
                    AddConditionalIsDirty();
                    OnIalIdStatusChanged();
                }
                RaisePropertyChanged(() => IalIdStatus);
            }
        }
        public string Status
        {
            get => Entity == null ? default(string) : Entity.Status;
            set
            {
                if (Entity == null) return;
                OnStatusChanging(ref value);
                if (!Equals(Entity.Status, value))
                {
                    Entity.Status = value;
                    AddConditionalIsDirty();
                    OnStatusChanged();
                }
                RaisePropertyChanged(() => Status);
            }
        }
        public string StatusColor
        {
            get => Entity == null ? default(string) : Entity.StatusColor;
            set
            {
                if (Entity == null) return;
                OnStatusColorChanging(ref value);
                if (!Equals(Entity.StatusColor, value))
                {
                    Entity.StatusColor = value;
                    AddConditionalIsDirty();
                    OnStatusColorChanged();
                }
                RaisePropertyChanged(() => StatusColor);
            }
        }
        /// <summary>
        /// Must be true for GetFindingReopenDetail to send its request; for a finding that is not
        /// reopened, the command does nothing.
        /// </summary>
        public bool IsReopened
        {
            get => Entity != null && Entity.IsReopened;
            set
            {
                if (Entity == null) return;
                OnIsReopenedChanging(ref value);
                if (!Equals(Entity.IsReopened, value))
                {
                    Entity.IsReopened = value;
                    AddConditionalIsDirty();
                    OnIsReopenedChanged();
                }
                RaisePropertyChanged(() => IsReopened);
            }
        }
        public int LinksCount
        {
            get => Entity == null ? default(int) : Entity.LinksCount;
            set
            {
                if (Entity == null) return;
                OnLinksCountChanging(ref value);
                if (!Equals(Entity.LinksCount, value))
                {
                    Entity.LinksCount = value;
                    AddConditionalIsDirty();
                    OnLinksCountChanged();
                }
                RaisePropertyChanged(() => LinksCount);
            }
        }
        /// <summary>
        /// Key for the ISM code lookup; when it is blank, the lookup makes no service call.
        /// </summary>
        public string ViqId
        {
            get => Entity == null ? default(string) : Entity.ViqId;
            set
            {
                if (Entity == null) return;
                OnViqIdChanging(ref value);
                if (!Equals(Entity.ViqId, value))
                {
                    Entity.ViqId = value;
                    AddConditionalIsDirty();
                    OnViqIdChanged();
                }
                RaisePropertyChanged(() => ViqId);
            }
        }
        /// <summary>
        /// Drives two lookups: it is matched in the category response and becomes the search tag
        /// for the sub-category request.
        /// </summary>
        public string IalIdCategory
        {
            get => Entity == null ? default(string) : Entity.IalIdCategory;
            set
            {
                if (Entity == null) return;
                OnIalIdCategoryChanging(ref value);
                if (!Equals(Entity.IalIdCategory, value))
                {
                    Entity.IalIdCategory = value;
                    AddConditionalIsDirty();
                    OnIalIdCategoryChanged();
                }
                RaisePropertyChanged(() => IalIdCategory);
            }
        }
        public string ViqTMSAKPI
        {
            get => Entity == null ? default(string) : Entity.ViqTMSAKPI;
            set
            {
                if (Entity == null) return;
                OnViqTMSAKPIChanging(ref value);
                if (!Equals(Entity.ViqTMSAKPI, value))
                {
                    Entity.ViqTMSAKPI = value;
                    AddConditionalIsDirty();
                    OnViqTMSAKPIChanged();
                }
                RaisePropertyChanged(() => ViqTMSAKPI);
            }
        }

        /// <summary>
        /// Matched against IsmId in the ISM lookup. The displayed code comes from ISMCode, not from
        /// this field.
        /// </summary>
        public string DefISMCode
        {
            get => Entity == null ? default(string) : Entity.DefISMCode;
            set
            {
                if (Entity == null) return;
                OnDefISMCodeChanging(ref value);
                if (!Equals(Entity.DefISMCode, value))
                {
                    Entity.DefISMCode = value;
                    AddConditionalIsDirty();
                    OnDefISMCodeChanged();
                }
                RaisePropertyChanged(() => DefISMCode);
            }
        }
        /// <summary>
        /// Matched against IalId in the sub-category response, and required before an attribute
        /// entry is appended.
        /// </summary>
        public string DefPIF
        {
            get => Entity == null ? default(string) : Entity.DefPIF;
            set
            {
                if (Entity == null) return;
                OnDefPIFChanging(ref value);
                if (!Equals(Entity.DefPIF, value))
                {
                    Entity.DefPIF = value;
                    AddConditionalIsDirty();
                    OnDefPIFChanged();
                }
                RaisePropertyChanged(() => DefPIF);
            }
        }
        /// <summary>
        /// The static Equals compares list references here, so assigning a different list with the
        /// same items still counts as a change. Items added to the current list never pass through
        /// this setter.
        /// </summary>
        public List<InspectionAttributeDetails> AttributeDetail
        {
            get => Entity == null ? default(List<InspectionAttributeDetails>) : Entity.AttributeDetail;
            set
            {
                if (Entity == null) return;
                OnAttributeDetailsChanging(ref value);
                if (!Equals(Entity.AttributeDetail, value))
                {
                    Entity.AttributeDetail = value;
                    AddConditionalIsDirty();
                    OnAttributeDetailsChanged();
                }
                RaisePropertyChanged(() => AttributeDetail);
            }
        }

        #endregion

        #region View Linked Defects

        /// <summary>
        /// Created on first access and reused until Cleanup sets the field back to null. It is
        /// built without a can-execute test, so the command is always enabled.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _viewLinkedDefectsCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewLinkedDefectsCommand
        {
            get { return _viewLinkedDefectsCommand ?? (_viewLinkedDefectsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewLinkedDefects)); }
        }

        /// <summary>
        /// The parameters are built when the command runs, so they reflect the entity's DefId and
        /// VesselId at that moment, not when the command was created.
        /// </summary>
        private void ViewLinkedDefects()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkedVesselDefectsDialog(NavigationContext, GetDefectParameters());
        }

        /// <summary>
        /// Both parameter builders read Entity directly and so need a non-null entity; the wrapped
        /// property getters would have returned defaults instead.
        /// </summary>
        private Dictionary<string, object> GetDefectParameters()
        {
            // IsSource marks this finding as the source side of the defect link; the requisition
            // request below does not set it.
            var request = new LinkedModuleDetailRequest()
            {
                SourceId = Entity.DefId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFindings),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Defect),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.ReferenceToDefect),
                VesselId = Entity.VesselId,
                IsSource = true
            };

            // The template entry constructs a second view model through the two-argument
            // constructor. That constructor runs OnInitialised again, so the template starts its
            // own three lookups and busy counts.
            return new Dictionary<string, object>
            {
                {"ParentId", ID },
                {"VesselId", Entity.VesselId},
                {"LinkedModuleDetailRequest", request},
                {"TemplateViewModel", new FindingListForInspectionResponseViewModel(Entity, NavigationContext)}

            };
        }

        #endregion

        #region View Linked Requisition

        /// <summary>
        /// Lazily created like the defect command and also released by Cleanup.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _viewLinkedRequisitionCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewLinkedRequisitionCommand
        {
            get { return _viewLinkedRequisitionCommand ?? (_viewLinkedRequisitionCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewLinkedRequisition)); }
        }

        /// <summary>
        /// Follows the same dialog flow as ViewLinkedDefects, with the requisition parameter set.
        /// </summary>
        private void ViewLinkedRequisition()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkedVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }

        private Dictionary<string, object> GetRequisitionParameters()
        {
            // Differs from the defect request only in RelatedToName, the association type and
            // IsSource, which is left unset here.
            var request = new LinkedModuleDetailRequest()
            {
                SourceId = Entity.DefId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFindings),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Requisition),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.RequisitionReferenceToInspectionFinding),
                VesselId = Entity.VesselId
            };

            // Uses the same keys and template construction as GetDefectParameters, including the
            // extra lookups started by the template view model.
            return new Dictionary<string, object>
            {
                {"ParentId", ID },
                {"VesselId", Entity.VesselId},
                {"LinkedModuleDetailRequest", request},
                {"TemplateViewModel", new FindingListForInspectionResponseViewModel(Entity, NavigationContext)}

            };
        }

        #endregion

        #region Responsibility Name

        /// <summary>
        /// Picks the first non-blank of rank, role and third-party position, and only when a
        /// responsibility id is set. If none applies, Responsibility keeps its previous value
        /// instead of being cleared.
        /// </summary>
        public void SetResponsibilityName()
        {
            // With VlkIdResponsibility set, RankName blank and RoleName "Master", the result is
            // "Master" whatever ThirdPartyPosition holds.
            if (!string.IsNullOrWhiteSpace(VlkIdResponsibility))
            {
                if (!string.IsNullOrWhiteSpace(RankName))
                {
                    Responsibility = RankName;
                }
                else if (!string.IsNullOrWhiteSpace(RoleName))
                {
                    Responsibility = RoleName;
                }
                else if (!string.IsNullOrWhiteSpace(ThirdPartyPosition))
                {
                    Responsibility = ThirdPartyPosition;
                }
            }
        }

        #endregion

        #region Fetch Finding Reopen Detail

        private GalaSoft.MvvmLight.Command.RelayCommand _getFindingReopenDetailCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand GetFindingReopenDetailCommand
        {
            // The async lambda makes this fire-and-forget; the busy counter is the only sign that
            // work is in progress.
            get { return _getFindingReopenDetailCommand ?? (_getFindingReopenDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand(async () => await GetFindingReopenDetail())); }
        }

        /// <summary>
        /// Exceptions other than OperationCanceledException are not caught here; the finally still
        /// releases the busy count before they propagate.
        /// </summary>
        private async Task GetFindingReopenDetail()
        {
            // Fetches only once per instance: a loaded result is kept, and only reopened findings
            // with a status are queried. A cancelled call leaves ReopenDetails null so the next
            // command run retries.
            if (ReopenDetails == null && !string.IsNullOrWhiteSpace(IalIdStatus) && IsReopened)
            {
                // The busy count rises only inside the guard, so a skipped fetch leaves it
                // untouched, and the finally below always pairs it.
                AddIsBusy();
                // Identifies the finding by vessel, inspection and finding id, read through the
                // wrapped getters, which give null when Entity is null.
                FindingReopenDetailRequest request = new FindingReopenDetailRequest()
                {
                    VesselId = VesselId,
                    InspectionId = InspectionId,
                    FindingId = DefId
                };

                // Requests a token at call time rather than reusing the one OnInitialised passed
                // to the lookups.
                try { ReopenDetails = await VMService.DataService.InspectionManagerAPI.GetFindingReopenDetail(request, GetCurrentCancellationToken()); }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
        }
        #endregion

        #region Get Inspection Ism Code 

        /// <summary>
        /// The match below scans the response twice, with Any and then FirstOrDefault using the
        /// same predicate, so the FirstOrDefault result is never null where IsmCode is read.
        /// </summary>
        private async Task GetInspectionIsmCodeByViqId(System.Threading.CancellationToken token)
        {
            // The busy counter is raised before the try so that the finally always balances it,
            // including when ViqId is blank and no call is made.
            AddIsBusy();
            // Starts null so that a skipped or cancelled call reaches the match with nothing to
            // match against.
            List<InspectionIsmCodeResponse> response = null;

            try
            {
                // With no ViqId nothing is awaited, so the whole method finishes synchronously
                // inside the constructor's call.
                if (!string.IsNullOrWhiteSpace(ViqId))
                    response = await VMService.DataService.VesselServiceCoreAPI.GetInspectionIsmCodeByViqId(ViqId, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Matching runs after the busy counter is released; a null response after cancellation
            // or a missing ViqId leaves ISMCode unchanged. The match is case-sensitive on IsmId.
            if (!string.IsNullOrWhiteSpace(DefISMCode) && response != null && response.Any(x => x.IsmId.Equals(DefISMCode)))
                ISMCode = response.FirstOrDefault(x => x.IsmId.Equals(DefISMCode)).IsmCode;

        }

        #endregion

        #region Get Inspection Maintainer Attribute 

        /// <summary>
        /// The single-entry request asks only for the category attribute list. The resulting
        /// selection is matched by IalId alone, because the lookup-code test and the IalId test are
        /// separate Any calls.
        /// </summary>
        private async Task GetInspectionMaintainerAttribute(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<InspectionMaintainerAttributeDetail> response = null;
            var request = new List<InspectionMaintainerAttribute> { InspectionMaintainerAttribute.InspectionIALCategory };

            try
            {
                // Called even when IalIdCategory is blank; the blank test only happens after the
                // response arrives.
                response = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            
            // The category is set only when the response contains entries of the category lookup
            // and one of them has this finding's id; otherwise SelectedCategory stays as it was.
            if (!string.IsNullOrWhiteSpace(IalIdCategory) && response != null && response.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.InspectionIALCategory)) && response.Any(x => x.IalId.Equals(IalIdCategory)))
                SelectedCategory = response.FirstOrDefault(x => x.IalId.Equals(IalIdCategory));
        }

        #endregion

        #region Get Inspection Mainatainer Attribute By Search Param

        /// <summary>
        /// Depends on IalIdCategory through the request builder and on DefPIF for the match, so the
        /// sub-category resolves only when both are set.
        /// </summary>
        private async Task GetInspectionMaintainerAttributeBySearchParam(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<InspectionMaintainerAttributeDetail> response = null;
            // Without a category id there is no search tag, so no request is built and the
            // sub-category cannot be resolved.
            InspectionMaintainerAttributeRequest request = GetInspectionMaintainerAttributeRequest();

            try
            {
                // A null request skips the call and leaves response null, so the match below is
                // skipped as well.
                if (request != null) response = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttributeBySearchParam(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // As in the category lookup, the lookup-code and IalId tests are separate Any calls.
            // The chosen entry is the first one whose IalId equals DefPIF, whatever its
            // LookupCode.
            if (!string.IsNullOrWhiteSpace(DefPIF) && response != null && response.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.InspectionIALSubCategory)) && response.Any(x => x.IalId.Equals(DefPIF)))
            {
                SelectedSubCategory = response.FirstOrDefault(x => x.IalId.Equals(DefPIF));
            }

            // This can also pass on a SelectedSubCategory left from an earlier call, since the
            // check does not require a match in this response.
            if(SelectedSubCategory != null && !string.IsNullOrWhiteSpace(DefPIF))
            {
                // A missing list is created through the property setter, which marks the entity
                // dirty when the tracking base allows it.
                if(AttributeDetail == null)
                {
                    AttributeDetail = new List<InspectionAttributeDetails>();
                }                 
                // Only IalDescription is filled, taken from the sub-category's AttributeName; the
                // entry's other fields are left unset here.
                var attributeDetail = new InspectionAttributeDetails
                {
                    IalDescription = SelectedSubCategory.AttributeName,
                };
                // Appends to the entity's list rather than replacing it, so each run adds another
                // entry; the setter is bypassed here, so no change notification or dirty mark is
                // raised for the added item.
                AttributeDetail.Add(attributeDetail);
            }
        }
        /// <summary>
        /// Returns null on purpose when no category is known; the caller treats null as no lookup
        /// needed.
        /// </summary>
        private InspectionMaintainerAttributeRequest GetInspectionMaintainerAttributeRequest()
        {
            // Whitespace-only ids count as missing, which is the same test the category match
            // uses.
            if (!string.IsNullOrWhiteSpace(IalIdCategory))
            {
                // The category id becomes the search tag, so sub-categories are requested under
                // the finding's own category.
                return new InspectionMaintainerAttributeRequest
                {
                    LookupCode = InspectionMaintainerAttribute.InspectionIALSubCategory,
                    SearchTag = IalIdCategory
                };
            }
            return null;
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Clears the backing fields directly so no change notifications fire during teardown, and
        /// drops the cached commands so a later access builds fresh ones.
        /// </summary>
        public override void Cleanup()
        {
            // Goes through the property setter, unlike the two selections below, which are cleared
            // by writing their fields.
            if (ReopenDetails != null)
            {
                ReopenDetails = null;
            }

            // Writing the field bypasses Set, so no PropertyChanged is raised for SelectedCategory
            // or, below, for SelectedSubCategory.
            if (_selectedCategory != null)
            {
                _selectedCategory = null;
            }

            if (_selectedSubCategory != null)
            {
                _selectedSubCategory = null;
            }

            // Cleanup runs base last, after this class's own references are released.
            _getFindingReopenDetailCommand = null;
            _viewLinkedDefectsCommand = null;
            _viewLinkedRequisitionCommand = null;
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// The wrapped setters call these hooks in pairs. Each Changing hook gets the incoming
        /// value by ref and may replace it before the comparison, and each Changed hook runs only
        /// after the entity value has actually changed. A hook that no part of the class implements
        /// is a no-op.
        /// </summary>
        partial void OnDefIdChanging(ref string value);
        partial void OnDefIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnInspectionIdChanging(ref string value);
        partial void OnInspectionIdChanged();
        partial void OnVesselReferenceNoChanging(ref string value);
        partial void OnVesselReferenceNoChanged();
        partial void OnInspectionRefNoChanging(ref string value);
        partial void OnInspectionRefNoChanged();
        partial void OnInspectionFindingTypeNameChanging(ref string value);
        partial void OnInspectionFindingTypeNameChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnLinkedDefectCountChanging(ref int value);
        partial void OnLinkedDefectCountChanged();
        partial void OnLinkedRequisitionCountChanging(ref int value);
        partial void OnLinkedRequisitionCountChanged();
        partial void OnVlkIdResponsibilityChanging(ref string value);
        partial void OnVlkIdResponsibilityChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnRankNameChanging(ref string value);
        partial void OnRankNameChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnThirdPartyPositionChanging(ref string value);
        partial void OnThirdPartyPositionChanged();
        partial void OnPscActionCodeChanging(ref string value);
        partial void OnPscActionCodeChanged();
        partial void OnPscGroupCodeChanging(ref string value);
        partial void OnPscGroupCodeChanged();
        partial void OnRiskAssessmentAreaNameChanging(ref string value);
        partial void OnRiskAssessmentAreaNameChanged();
        partial void OnDateDueChanging(ref DateTime? value);
        partial void OnDateDueChanged();
        partial void OnDateClearedChanging(ref DateTime? value);
        partial void OnDateClearedChanged();
        partial void OnDateIssuedChanging(ref DateTime? value);
        partial void OnDateIssuedChanged();
        partial void OnActualRiskChanging(ref int? value);
        partial void OnActualRiskChanged();
        partial void OnActualRiskDescriptionChanging(ref string value);
        partial void OnActualRiskDescriptionChanged();
        partial void OnDocumentCountChanging(ref int value);
        partial void OnDocumentCountChanged();
        partial void OnManageActionCountChanging(ref int value);
        partial void OnManageActionCountChanged();
        partial void OnClearedActionCountChanging(ref int value);
        partial void OnClearedActionCountChanged();
        partial void OnCausationCountChanging(ref int value);
        partial void OnCausationCountChanged();
        partial void OnDefectNumberChanging(ref string value);
        partial void OnDefectNumberChanged();
        partial void OnDefectIdChanging(ref string value);
        partial void OnDefectIdChanged();
        partial void OnRaiseTechnicalDefectChanging(ref bool value);
        partial void OnRaiseTechnicalDefectChanged();
        partial void OnIalIdStatusChanging(ref string value);
        partial void OnIalIdStatusChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
        partial void OnIsReopenedChanging(ref bool value);
        partial void OnIsReopenedChanged();
        partial void OnLinksCountChanging(ref int value);
        partial void OnLinksCountChanged();
        partial void OnViqIdChanging(ref string value);
        partial void OnViqIdChanged();
        partial void OnIalIdCategoryChanging(ref string value);
        partial void OnIalIdCategoryChanged();
        partial void OnViqTMSAKPIChanging(ref string value);
        partial void OnViqTMSAKPIChanged();
        partial void OnDefISMCodeChanging(ref string value);
        partial void OnDefISMCodeChanged();
        partial void OnDefPIFChanging(ref string value);
        partial void OnDefPIFChanged();
        partial void OnAttributeDetailsChanging(ref List<InspectionAttributeDetails> value);
        partial void OnAttributeDetailsChanged();

        /// <summary>
        /// Both parameter builders use this constructor for the template view model. It calls the
        /// base's two-argument form and runs OnInitialised, but not OnCreated.
        /// </summary>
        public FindingListForInspectionResponseViewModel(FindingListForInspectionResponse entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Passes false where the new-entity constructor passes true for the third base argument.
        /// It runs no initialisation of its own, so Order, TechDefect, ManageActionColor and the
        /// three lookups are left at their defaults.
        /// </summary>
        public FindingListForInspectionResponseViewModel(FindingListForInspectionResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
