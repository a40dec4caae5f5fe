/*
 * Presents one inspection finding row to the UI, backed by an InspectionFindingLite DTO held as
 * Entity. Two kinds of property sit side by side. Entity wrappers write through to the DTO and
 * mark the record dirty on a real change. View-model-only values, such as selection, callout
 * state, order, reference and risk text, link flags, colour, ISM code and category choices, live
 * in backing fields and change through Set without touching the DTO or the dirty state. Several of
 * these pairs look alike, for example InspectionRefNo and InspectionReferenceNo, and nothing here
 * keeps a pair in step. Equality between rows is decided by DefId alone.
 */
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System;
using System.Threading;
using EvraTo.Contracts.Custom.Inspections;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an InspectionFindingLite DTO for display and editing. Derived display values are set
    /// once in OnInitialised, and the ISM code and quality-management category and sub-category are
    /// loaded in the background.
    /// </summary>
    public partial class InspectionFindingLiteViewModel : BaseEntityWrapper<EvraTo.Contracts.DtoClasses.InspectionFindingLite>
    {

        /// <summary>
        /// Starts marking dirty by default.
        /// </summary>
        public InspectionFindingLiteViewModel(Contracts.DtoClasses.InspectionFindingLite entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument because a DTO is supplied, and forwards
        /// isStartMarkingDirty unchanged.
        /// </summary>
        public InspectionFindingLiteViewModel(Contracts.DtoClasses.InspectionFindingLite entity,
            INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has received the entity, so OnInitialised works
            // on the supplied DTO and not on a missing Entity.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the overload below with dirty marking on, so a fresh empty DTO is built for
        /// this row.
        /// </summary>
        public InspectionFindingLiteViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a fresh empty DTO and passes true as the third base argument, where the entity
        /// overload passes false.
        /// </summary>
        public InspectionFindingLiteViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new Contracts.DtoClasses.InspectionFindingLite(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs against the freshly created DTO, so anything it derives starts
            // from that DTO's initial field values.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so the reference, order, risk text, link flags and colour are never
        /// derived.
        /// </summary>
        public InspectionFindingLiteViewModel()
        {
        }
        /// <summary>
        /// Row selection lives only in the view model. Toggling it neither writes to Entity nor
        /// calls AddConditionalIsDirty, so selecting a finding never marks it dirty.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The lambda names the property for the change notification. A copy of this block
                // for a new property needs both the lambda and the backing field changed together.
                Set(() => IsSelected, ref _isSelected, value);
            }
        }
        /// <summary>
        /// Open or closed state for a callout, held outside Entity. A new view model built over the
        /// same DTO starts with it closed again.
        /// </summary>
        public bool IsVCalloutOpen
        {
            get { return _isVCalloutOpen; }
            set
            {
                Set(() => IsVCalloutOpen, ref _isVCalloutOpen, value);
            }
        }
        /// <summary>
        /// Starts at 0 until assigned. It is not written to the DTO and does not count towards
        /// dirty state.
        /// </summary>
        public int Order
        {
            get { return _order; }
            set
            {
                Set(() => Order, ref _order, value);
            }
        }
        /// <summary>
        /// Separate from InspectionReferenceNo further down. This one is a view-model field, the
        /// other writes through to Entity, and neither setter updates the other.
        /// </summary>
        public string InspectionRefNo
        {
            get { return _inspectionRefNo; }
            set
            {
                Set(() => InspectionRefNo, ref _inspectionRefNo, value);
            }
        }        
        /// <summary>
        /// Separate from ActualRiskDescription on the DTO. Assigning either one leaves the other as
        /// it was.
        /// </summary>
        public string ActualRiskFullDescription
        {
            get { return _actualRiskFullDescription; }
            set
            {
                Set(() => ActualRiskFullDescription, ref _actualRiskFullDescription, value);
            }
        }
        /// <summary>
        /// Independent of LinkedDefectCount on the DTO. Writing a new count through that wrapper
        /// does not recompute this flag.
        /// </summary>
        public bool IsDefectLinked
        {
            get { return _isDefectLinked; }
            set
            {
                Set(() => IsDefectLinked, ref _isDefectLinked, value);
            }
        }
        /// <summary>
        /// The defect detail list is held outside Entity and does not count towards dirty state.
        /// Replacing the list notifies bindings through Set.
        /// </summary>
        public SpecialisedObservableCollection<InspectionFindingsDefectDetail> DefectList { get { return _defectList; } set { Set(() => DefectList, ref _defectList, value); } }
        /// <summary>
        /// View-model-only flag, written in the compact one-line form but following the same Set
        /// pattern as the properties above.
        /// </summary>
        public bool IsRootAndDirectClauseExists
        {
            get { return _isRootAndDirectClauseExists; }
            set { Set(() => IsRootAndDirectClauseExists, ref _isRootAndDirectClauseExists, value); }
        }
        

        /// <summary>
        /// Returns once GetDefectListAsync hands back its task, which can happen before the list
        /// has finished loading.
        /// </summary>
        private void GetDefectList()
        {
            // RelayCommand needs a synchronous action, so the load is started and its task is not
            // awaited.
            var t = GetDefectListAsync();
        }
        /// <summary>
        /// Kept apart from IsClearActions on the DTO. Setting one leaves the other unchanged.
        /// </summary>
        public bool IsAllCleared
        {
            get { return _isAllCleared; }
            set
            {
                Set(() => IsAllCleared, ref _isAllCleared, value);
            }
        }
        /// <summary>
        /// KPI value held outside Entity and separate from ManageActionCount on the DTO, so a new
        /// count does not change this value here.
        /// </summary>
        public KPI ManageActionColor
        {
            get { return _manageActionColor; }
            set
            {
                Set(() => ManageActionColor, ref _manageActionColor, value);
            }
        }

        #region Properties
        /// <summary>
        /// Each wrapper follows the same rule. With no Entity, the getter returns the type default
        /// and the setter does nothing, not even a notification. With an Entity, the view model is
        /// marked dirty only on a real change, but PropertyChanged is raised on every set.
        /// object.Equals lets null compare as a value.
        /// </summary>
        public string PotentialRiskId { get { return Entity != null ? Entity.PotentialRiskId : null; } set { if (Entity != null) { if (!object.Equals(Entity.PotentialRiskId, value)) { Entity.PotentialRiskId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PotentialRiskId); } } }
        /// <summary>
        /// Worked case for the shared rule: with Entity.ActualRiskId null, assigning null matches
        /// under object.Equals. Nothing is written and the record is not marked dirty, yet
        /// PropertyChanged for ActualRiskId still fires.
        /// </summary>
        public string ActualRiskId { get { return Entity != null ? Entity.ActualRiskId : null; } set { if (Entity != null) { if (!object.Equals(Entity.ActualRiskId, value)) { Entity.ActualRiskId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ActualRiskId); } } }
        /// <summary>
        /// Assigning an empty string over null counts as a change, because object.Equals treats
        /// null and empty as different values, so the record is marked dirty.
        /// </summary>
        public string ReasonOfRiskRatingChange { get { return Entity != null ? Entity.ReasonOfRiskRatingChange : null; } set { if (Entity != null) { if (!object.Equals(Entity.ReasonOfRiskRatingChange, value)) { Entity.ReasonOfRiskRatingChange = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReasonOfRiskRatingChange); } } }
        public string ViqId { get { return Entity != null ? Entity.ViqId : null; } set { if (Entity != null) { if (!object.Equals(Entity.ViqId, value)) { Entity.ViqId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ViqId); } } }
        public string QuestionIdentity { get { return Entity != null ? Entity.QuestionIdentity : null; } set { if (Entity != null) { if (!object.Equals(Entity.QuestionIdentity, value)) { Entity.QuestionIdentity = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => QuestionIdentity); } } }
        /// <summary>
        /// Chapter text and ChapterNumber are stored as separate DTO fields, and neither setter
        /// derives the other.
        /// </summary>
        public string Chapter { get { return Entity != null ? Entity.Chapter : null; } set { if (Entity != null) { if (!object.Equals(Entity.Chapter, value)) { Entity.Chapter = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Chapter); } } }
        /// <summary>
        /// Value-type wrappers box both sides for object.Equals, which then compares by value. With
        /// Entity.PotentialRisk = 3, assigning 3 leaves the dirty state alone, while assigning 4
        /// writes the value and marks the record dirty.
        /// </summary>
        public int PotentialRisk { get { return Entity != null ? Entity.PotentialRisk : default(int); } set { if (Entity != null) { if (!object.Equals(Entity.PotentialRisk, value)) { Entity.PotentialRisk = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PotentialRisk); } } }
        /// <summary>
        /// PotentialRiskId, PotentialRisk and PotentialRiskDescription are set independently.
        /// Changing one does not update the other two here.
        /// </summary>
        public string PotentialRiskDescription { get { return Entity != null ? Entity.PotentialRiskDescription : null; } set { if (Entity != null) { if (!object.Equals(Entity.PotentialRiskDescription, value)) { Entity.PotentialRiskDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PotentialRiskDescription); } } }
        public int ChapterNumber { get { return Entity != null ? Entity.ChapterNumber : default(int); } set { if (Entity != null) { if (!object.Equals(Entity.ChapterNumber, value)) { Entity.ChapterNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ChapterNumber); } } }
        /// <summary>
        /// With no Entity this reads 0, which cannot be told apart from a stored risk of 0.
        /// </summary>
        public int ActualRisk { get { return Entity != null ? Entity.ActualRisk : default(int); } set { if (Entity != null) { if (!object.Equals(Entity.ActualRisk, value)) { Entity.ActualRisk = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ActualRisk); } } }
        /// <summary>
        /// ActualRiskId, ActualRisk and ActualRiskDescription are likewise independent DTO fields
        /// with no cross-updates.
        /// </summary>
        public string ActualRiskDescription { get { return Entity != null ? Entity.ActualRiskDescription : null; } set { if (Entity != null) { if (!object.Equals(Entity.ActualRiskDescription, value)) { Entity.ActualRiskDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ActualRiskDescription); } } }
        /// <summary>
        /// A 0 written here is a real stored value, whereas reading 0 with no Entity is only the
        /// fallback.
        /// </summary>
        public int LinkedDefectCount { get { return Entity != null ? Entity.LinkedDefectCount : default(int); } set { if (Entity != null) { if (!object.Equals(Entity.LinkedDefectCount, value)) { Entity.LinkedDefectCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LinkedDefectCount); } } }
        public int ManageActionCount { get { return Entity != null ? Entity.ManageActionCount : default(int); } set { if (Entity != null) { if (!object.Equals(Entity.ManageActionCount, value)) { Entity.ManageActionCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ManageActionCount); } } }
        /// <summary>
        /// Does not touch IsRequisitionLinked, which is a separate view-model field.
        /// </summary>
        public int LinkedRequisitionCount { get { return Entity != null ? Entity.LinkedRequisitionCount : default(int); } set { if (Entity != null) { if (!object.Equals(Entity.LinkedRequisitionCount, value)) { Entity.LinkedRequisitionCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LinkedRequisitionCount); } } }
        /// <summary>
        /// With no Entity the getter returns false, so a missing DTO reads the same as one whose
        /// actions are not cleared.
        /// </summary>
        public bool IsClearActions { get { return Entity != null ? Entity.IsClearActions : default(bool); } set { if (Entity != null) { if (!object.Equals(Entity.IsClearActions, value)) { Entity.IsClearActions = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsClearActions); } } }
        public int DocumentCount { get { return Entity != null ? Entity.DocumentCount : default(int); } set { if (Entity != null) { if (!object.Equals(Entity.DocumentCount, value)) { Entity.DocumentCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DocumentCount); } } }
        public string ClearedBy { get { return Entity != null ? Entity.ClearedBy : null; } set { if (Entity != null) { if (!object.Equals(Entity.ClearedBy, value)) { Entity.ClearedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ClearedBy); } } }
        public string ControlManagementFailure { get { return Entity != null ? Entity.ControlManagementFailure : null; } set { if (Entity != null) { if (!object.Equals(Entity.ControlManagementFailure, value)) { Entity.ControlManagementFailure = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ControlManagementFailure); } } }
        public string DefCompanyReply { get { return Entity != null ? Entity.DefCompanyReply : null; } set { if (Entity != null) { if (!object.Equals(Entity.DefCompanyReply, value)) { Entity.DefCompanyReply = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DefCompanyReply); } } }
        /// <summary>
        /// DefId also drives Equals at the end of this class. Changing it changes which other view
        /// models compare equal to this one.
        /// </summary>
        public string DefId { get { return Entity != null ? Entity.DefId : null; } set { if (Entity != null) { if (!object.Equals(Entity.DefId, value)) { Entity.DefId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DefId); } } }
        public string Description { get { return Entity != null ? Entity.Description : null; } set { if (Entity != null) { if (!object.Equals(Entity.Description, value)) { Entity.Description = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Description); } } }
        public string DwoId { get { return Entity != null ? Entity.DwoId : null; } set { if (Entity != null) { if (!object.Equals(Entity.DwoId, value)) { Entity.DwoId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DwoId); } } }
        public string HumanFactors { get { return Entity != null ? Entity.HumanFactors : null; } set { if (Entity != null) { if (!object.Equals(Entity.HumanFactors, value)) { Entity.HumanFactors = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => HumanFactors); } } }
        public string IalIdCategory { get { return Entity != null ? Entity.IalIdCategory : null; } set { if (Entity != null) { if (!object.Equals(Entity.IalIdCategory, value)) { Entity.IalIdCategory = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IalIdCategory); } } }
        public string IalIdStatus { get { return Entity != null ? Entity.IalIdStatus : null; } set { if (Entity != null) { if (!object.Equals(Entity.IalIdStatus, value)) { Entity.IalIdStatus = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IalIdStatus); } } }
        public string IcrId { get { return Entity != null ? Entity.IcrId : null; } set { if (Entity != null) { if (!object.Equals(Entity.IcrId, value)) { Entity.IcrId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IcrId); } } }
        /// <summary>
        /// Boolean wrapper: reading with no Entity gives false, the same as a chapter reference
        /// that is not marked deleted.
        /// </summary>
        public bool InspectionChapterReferenceIcrDeleted { get { return Entity != null ? Entity.InspectionChapterReferenceIcrDeleted : default(bool); } set { if (Entity != null) { if (!object.Equals(Entity.InspectionChapterReferenceIcrDeleted, value)) { Entity.InspectionChapterReferenceIcrDeleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionChapterReferenceIcrDeleted); } } }
        public string InspectionChapterReferenceIcrDescription { get { return Entity != null ? Entity.InspectionChapterReferenceIcrDescription : null; } set { if (Entity != null) { if (!object.Equals(Entity.InspectionChapterReferenceIcrDescription, value)) { Entity.InspectionChapterReferenceIcrDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionChapterReferenceIcrDescription); } } }
        /// <summary>
        /// Prefix, number and postfix are kept as three separate DTO fields. Nothing here joins
        /// them into one reference string.
        /// </summary>
        public string InspectionChapterReferenceIcrReferenceNumber { get { return Entity != null ? Entity.InspectionChapterReferenceIcrReferenceNumber : null; } set { if (Entity != null) { if (!object.Equals(Entity.InspectionChapterReferenceIcrReferenceNumber, value)) { Entity.InspectionChapterReferenceIcrReferenceNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionChapterReferenceIcrReferenceNumber); } } }
        public string InspectionChapterReferenceIcrReferencePostfix { get { return Entity != null ? Entity.InspectionChapterReferenceIcrReferencePostfix : null; } set { if (Entity != null) { if (!object.Equals(Entity.InspectionChapterReferenceIcrReferencePostfix, value)) { Entity.InspectionChapterReferenceIcrReferencePostfix = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionChapterReferenceIcrReferencePostfix); } } }
        public string InspectionChapterReferenceIcrReferencePrefix { get { return Entity != null ? Entity.InspectionChapterReferenceIcrReferencePrefix : null; } set { if (Entity != null) { if (!object.Equals(Entity.InspectionChapterReferenceIcrReferencePrefix, value)) { Entity.InspectionChapterReferenceIcrReferencePrefix = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionChapterReferenceIcrReferencePrefix); } } }
        public string InspectionChapterReferenceNtyId { get { return Entity != null ? Entity.InspectionChapterReferenceNtyId : null; } set { if (Entity != null) { if (!object.Equals(Entity.InspectionChapterReferenceNtyId, value)) { Entity.InspectionChapterReferenceNtyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionChapterReferenceNtyId); } } }
        public string InspectionChapterReferenceVrpId { get { return Entity != null ? Entity.InspectionChapterReferenceVrpId : null; } set { if (Entity != null) { if (!object.Equals(Entity.InspectionChapterReferenceVrpId, value)) { Entity.InspectionChapterReferenceVrpId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionChapterReferenceVrpId); } } }
        /// <summary>
        /// InspectionfindingTypeId and InspectionFindingTypeName are independent. Setting the id
        /// leaves the name as it was, and each assignment raises only its own notification.
        /// </summary>
        public string InspectionfindingTypeId { get { return Entity != null ? Entity.InspectionfindingTypeId : null; } set { if (Entity != null) { if (!object.Equals(Entity.InspectionfindingTypeId, value)) { Entity.InspectionfindingTypeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionfindingTypeId); } } }
        public string InspectionFindingTypeName { get { return Entity != null ? Entity.InspectionFindingTypeName : null; } set { if (Entity != null) { if (!object.Equals(Entity.InspectionFindingTypeName, value)) { Entity.InspectionFindingTypeName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionFindingTypeName); } } }
        public string InspectionId { get { return Entity != null ? Entity.InspectionId : null; } set { if (Entity != null) { if (!object.Equals(Entity.InspectionId, value)) { Entity.InspectionId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionId); } } }
        public string InspectionReferenceNo { get { return Entity != null ? Entity.InspectionReferenceNo : null; } set { if (Entity != null) { if (!object.Equals(Entity.InspectionReferenceNo, value)) { Entity.InspectionReferenceNo = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionReferenceNo); } } }
        public string InspectionTypeId { get { return Entity != null ? Entity.InspectionTypeId : null; } set { if (Entity != null) { if (!object.Equals(Entity.InspectionTypeId, value)) { Entity.InspectionTypeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => InspectionTypeId); } } }
        public string Jobfactors { get { return Entity != null ? Entity.Jobfactors : null; } set { if (Entity != null) { if (!object.Equals(Entity.Jobfactors, value)) { Entity.Jobfactors = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Jobfactors); } } }
        public string PgrId { get { return Entity != null ? Entity.PgrId : null; } set { if (Entity != null) { if (!object.Equals(Entity.PgrId, value)) { Entity.PgrId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PgrId); } } }
        /// <summary>
        /// Each PSC code has a paired Id property. The two are separate fields, and setting one
        /// does not look up or change the other.
        /// </summary>
        public string PscActionCode { get { return Entity != null ? Entity.PscActionCode : null; } set { if (Entity != null) { if (!object.Equals(Entity.PscActionCode, value)) { Entity.PscActionCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PscActionCode); } } }
        public string PscActionCodeId { get { return Entity != null ? Entity.PscActionCodeId : null; } set { if (Entity != null) { if (!object.Equals(Entity.PscActionCodeId, value)) { Entity.PscActionCodeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PscActionCodeId); } } }
        public string PscGroupCode { get { return Entity != null ? Entity.PscGroupCode : null; } set { if (Entity != null) { if (!object.Equals(Entity.PscGroupCode, value)) { Entity.PscGroupCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PscGroupCode); } } }
        public string PscGroupCodeId { get { return Entity != null ? Entity.PscGroupCodeId : null; } set { if (Entity != null) { if (!object.Equals(Entity.PscGroupCodeId, value)) { Entity.PscGroupCodeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PscGroupCodeId); } } }
        public string PscSubCode { get { return Entity != null ? Entity.PscSubCode : null; } set { if (Entity != null) { if (!object.Equals(Entity.PscSubCode, value)) { Entity.PscSubCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PscSubCode); } } }
        public string PscSubCodeId { get { return Entity != null ? Entity.PscSubCodeId : null; } set { if (Entity != null) { if (!object.Equals(Entity.PscSubCodeId, value)) { Entity.PscSubCodeId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PscSubCodeId); } } }
        public string PtrId { get { return Entity != null ? Entity.PtrId : null; } set { if (Entity != null) { if (!object.Equals(Entity.PtrId, value)) { Entity.PtrId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PtrId); } } }
        /// <summary>
        /// Rank and RankId follow the same pairing: two stored fields with no lookup between them.
        /// </summary>
        public string Rank { get { return Entity != null ? Entity.Rank : null; } set { if (Entity != null) { if (!object.Equals(Entity.Rank, value)) { Entity.Rank = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Rank); } } }
        public string RankId { get { return Entity != null ? Entity.RankId : null; } set { if (Entity != null) { if (!object.Equals(Entity.RankId, value)) { Entity.RankId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RankId); } } }
        /// <summary>
        /// Area and category each carry an Id and a Name stored separately. Both must be assigned
        /// for them to agree.
        /// </summary>
        public string RiskAssessmentAreaId { get { return Entity != null ? Entity.RiskAssessmentAreaId : null; } set { if (Entity != null) { if (!object.Equals(Entity.RiskAssessmentAreaId, value)) { Entity.RiskAssessmentAreaId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RiskAssessmentAreaId); } } }
        public string RiskAssessmentAreaName { get { return Entity != null ? Entity.RiskAssessmentAreaName : null; } set { if (Entity != null) { if (!object.Equals(Entity.RiskAssessmentAreaName, value)) { Entity.RiskAssessmentAreaName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RiskAssessmentAreaName); } } }
        public string RiskAssessmentCategoryId { get { return Entity != null ? Entity.RiskAssessmentCategoryId : null; } set { if (Entity != null) { if (!object.Equals(Entity.RiskAssessmentCategoryId, value)) { Entity.RiskAssessmentCategoryId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RiskAssessmentCategoryId); } } }
        public string RiskAssessmentCategoryName { get { return Entity != null ? Entity.RiskAssessmentCategoryName : null; } set { if (Entity != null) { if (!object.Equals(Entity.RiskAssessmentCategoryName, value)) { Entity.RiskAssessmentCategoryName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RiskAssessmentCategoryName); } } }
        public string SubstandardActs { get { return Entity != null ? Entity.SubstandardActs : null; } set { if (Entity != null) { if (!object.Equals(Entity.SubstandardActs, value)) { Entity.SubstandardActs = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SubstandardActs); } } }
        public string SubstandardConditions { get { return Entity != null ? Entity.SubstandardConditions : null; } set { if (Entity != null) { if (!object.Equals(Entity.SubstandardConditions, value)) { Entity.SubstandardConditions = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SubstandardConditions); } } }
        /// <summary>
        /// Goes through the same wrapper rule, so assigning a new UpdatedBy marks the record dirty
        /// just as an edit to any other field would.
        /// </summary>
        public string UpdatedBy { get { return Entity != null ? Entity.UpdatedBy : null; } set { if (Entity != null) { if (!object.Equals(Entity.UpdatedBy, value)) { Entity.UpdatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UpdatedBy); } } }
        public string VesparticularPtrName { get { return Entity != null ? Entity.VesparticularPtrName : null; } set { if (Entity != null) { if (!object.Equals(Entity.VesparticularPtrName, value)) { Entity.VesparticularPtrName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesparticularPtrName); } } }
        public string VesselComponentPvcName { get { return Entity != null ? Entity.VesselComponentPvcName : null; } set { if (Entity != null) { if (!object.Equals(Entity.VesselComponentPvcName, value)) { Entity.VesselComponentPvcName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselComponentPvcName); } } }
        public string VesselId { get { return Entity != null ? Entity.VesselId : null; } set { if (Entity != null) { if (!object.Equals(Entity.VesselId, value)) { Entity.VesselId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselId); } } }
        public string VesselName { get { return Entity != null ? Entity.VesselName : null; } set { if (Entity != null) { if (!object.Equals(Entity.VesselName, value)) { Entity.VesselName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselName); } } }
        public string VesselReferenceNo { get { return Entity != null ? Entity.VesselReferenceNo : null; } set { if (Entity != null) { if (!object.Equals(Entity.VesselReferenceNo, value)) { Entity.VesselReferenceNo = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselReferenceNo); } } }
        public string VisId { get { return Entity != null ? Entity.VisId : null; } set { if (Entity != null) { if (!object.Equals(Entity.VisId, value)) { Entity.VisId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VisId); } } }
        /// <summary>
        /// Stored on the DTO, while ISMCode below is a view-model field filled separately. Setting
        /// DefIsmcode does not refresh ISMCode.
        /// </summary>
        public string DefIsmcode { get { return Entity != null ? Entity.DefIsmcode : null; } set { if (Entity != null) { if (!object.Equals(Entity.DefIsmcode, value)) { Entity.DefIsmcode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DefIsmcode); } } }
        public string ViqTmsakpi { get { return Entity != null ? Entity.ViqTmsakpi : null; } set { if (Entity != null) { if (!object.Equals(Entity.ViqTmsakpi, value)) { Entity.ViqTmsakpi = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ViqTmsakpi); } } }
        public string DefPif { get { return Entity != null ? Entity.DefPif : null; } set { if (Entity != null) { if (!object.Equals(Entity.DefPif, value)) { Entity.DefPif = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DefPif); } } }

        #endregion

        /// <summary>
        /// Always true, so the command stays enabled even when IsDefectLinked is false.
        /// </summary>
        private bool CanViewLinkedDefects()
        {
            return true;
        }

        /// <summary>
        /// Opens the linked-defects dialog for this finding and passes whatever GetDefectParameters
        /// returns straight through.
        /// </summary>
        private void ViewLinkedDefects()
        {
            // GetDefectParameters is called again on every invocation, so this method caches
            // nothing between clicks.
            VMService.ModuleNavigationService.Common.NavigateLinkedVesselDefectsDialog(NavigationContext, GetDefectParameters());
        }

        /// <summary>
        /// Always true, so the command stays enabled even when IsRequisitionLinked is false.
        /// </summary>
        private bool CanViewLinkedRequisition()
        {
            return true;
        }

        /// <summary>
        /// Mirrors ViewLinkedDefects but opens the requisition dialog with
        /// GetRequisitionParameters.
        /// </summary>
        private void ViewLinkedRequisition()
        {
            // NavigationContext from the base wrapper goes along with the parameters, as in the
            // defect dialog call.
            VMService.ModuleNavigationService.Common.NavigateLinkedVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }

        #region Vessel Logix Question
        /// <summary>
        /// Sits in this region but is a view-model-only flag. It changes through Set and is not
        /// written to the DTO.
        /// </summary>
        public bool IsRequisitionLinked
        {
            get { return _isRequisitionLinked; }
            set
            {
                Set(() => IsRequisitionLinked, ref _isRequisitionLinked, value);
            }
        }

        #region ISM Code
        /// <summary>
        /// Held in the view model apart from DefIsmcode on the DTO. Assigning it does not mark the
        /// record dirty.
        /// </summary>
        public string ISMCode
        {
            get { return _iSMCode; }
            set
            {
                Set(() => ISMCode, ref _iSMCode, value);
            }
        }

        #endregion
        #region QMS Category & Sub Category
        /// <summary>
        /// Holds the chosen QMS category as an InspectionMaintainerAttributeDetail. Selecting a
        /// category does not clear or change SelectedSubCategory, so the two can disagree until
        /// both are assigned.
        /// </summary>
        public InspectionMaintainerAttributeDetail SelectedCategory
        {
            get
            {
                return _selectedCategory;
            }

            set
            {
                Set(() => SelectedCategory, ref _selectedCategory, value);
            }
        }
        /// <summary>
        /// Like SelectedCategory, this selection is not written to Entity and does not mark the
        /// record dirty.
        /// </summary>
        public InspectionMaintainerAttributeDetail SelectedSubCategory
        {
            get
            {
                return _selectedSubCategory;
            }

            set
            {
                Set(() => SelectedSubCategory, ref _selectedSubCategory, value);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Two view models count as equal when their DefIds match, and two null DefIds are also
        /// equal. This overloads rather than overrides object.Equals, so a caller holding the
        /// argument as object reaches object.Equals instead.
        /// </summary>
        public bool Equals(InspectionFindingLiteViewModel vm)
        {
            // The argument must not be null because its DefId is read directly. Strings compare by
            // ordinal value, so ids that differ only in letter case are not equal.
            return object.Equals(vm.DefId, DefId);
        }
    }
}
