/*
 * Backs the details tab of an inspection finding dialog: it loads the lookups a finding needs,
 * binds the finding passed in, keeps its fields in step with the user's selections, and saves it
 * with its attribute rows and attachments. Refresh starts RefreshAsync, which copies the dialog
 * parameters into fields, runs nine loaders together on one cancellation token, and builds the
 * rank lookup and hierarchy explorer. It then exposes the held-back finding through Detail and
 * builds the lookups its inspection type needs. Selection setters and lookup callbacks copy ids
 * and names into Detail, and the property setters skip that write while Detail is null.
 * SaveDetailsData folds the subcategory and rank group choices into the entity, sends it, uploads
 * attachments under the returned id and broadcasts that id, and Cleanup releases the child view
 * models and the finding.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using CommonServiceLocator;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Data;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using HierarchyExplorerMappingDetail = EvraTo.Contracts.Custom.Common.HierarchyExplorerMappingDetail;
using ResponsibilitySource = EvraTo.DataServices.Shared.Enumerations.Vessel.ResponsibilitySource;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings
{
    /// <summary>
    /// This tab of the finding dialog loads the lookups, applies defaults for a new finding, keeps
    /// the finding in step with the selections, and saves it together with its attachments.
    /// </summary>
    public class AddEditFindingDetailsTabViewModel : TabItemViewModel<FindingsDialogParameters>
    {
        #region Variables

        /// <summary>
        /// Callback from the constructor. It is invoked through RaiseCommandChanges, by the
        /// hierarchy explorer callback, by both attachment collection events and, once loading
        /// ends, by the finding's OnValueChange, so the caller that supplied it is told of every
        /// tracked change.
        /// </summary>
        private Action _raiseCommandChanges;
        /// <summary>
        /// Copied from Parameter in RefreshAsync. It is compared with the PSC and OVIQ keys to
        /// choose which code lists, sections and lookups apply. It also scopes the type attributes,
        /// system areas and chapter references that are requested.
        /// </summary>
        string _inspectionTypeId;
        List<string> _inspectionReferences;
        /// <summary>
        /// Copied from Parameter at the start of RefreshAsync and used by the later calls. A blank
        /// _defId marks a new finding: RefreshAsync then applies the issue-date defaults, fetches a
        /// vessel reference and may fetch the next reference number.
        /// </summary>
        string _vtyId, _vesselId, _inspectionId, _vesselName, _defId;
        private bool _initilization = false;
        /// <summary>
        /// The finding handed to the constructor. Loaders that run inside the first Task.WhenAll
        /// read and write this reference, because Detail has not been assigned yet on the first
        /// refresh.
        /// </summary>
        readonly InspectionFindingDetailViewModel _findingDetail = null;
        /// <summary>
        /// Backing field of Detail. Once RefreshAsync assigns it, it is the same object as
        /// _findingDetail. Cleanup cleans it up and sets it to null.
        /// </summary>
        InspectionFindingDetailViewModel _detail;
        InspectionTypeDetail _inspectionTypeAttributeDetail;
        /// <summary>
        /// Question picked in the OVIQ question lookup. Its PotentialRiskId is compared with the
        /// chosen risk, and its ViqId decides which ISM codes are loaded.
        /// </summary>
        BaseScrollItem<InspectionReferenceQuestionResponseViewModel> _selectedQuestion;
        InspectionQuestionLookupViewModel _questionLookup;
        InspectionRefNoLookupControlViewModel _inspectionRefLookup;
        BaseScrollItem<InspectionChapterReferenceResponseViewModel> _selectedInspectionChapterReference;
        HierarchyExplorerControlViewModel _hierarchyExplorer;
        /// <summary>
        /// Copied from Parameter. When true, it disables the hierarchy explorer's button.
        /// </summary>
        bool _isInViewMode;
        List<InspectionFindingTypeDetail> _findingTypes;
        InspectionFindingTypeDetail _selectedFindingType;
        SpecialisedObservableCollection<LookupViewModel> _responsibilityList;
        RankLookupControlViewModel _rankLookup;
        List<RoleDetails> _roleList;
        RoleDetails _selectedRole;
        List<InspectionSystemAreaResponse> _riskAssessmentAreas;
        InspectionSystemAreaResponse _selectedRiskAssessmentArea;
        RiskRatingDetailViewModel _selectedRisk;
        List<RiskRatingDetailViewModel> _actualRiskList;
        List<IncidentStatusAnalysis> _actionCodes;
        IncidentStatusAnalysis _actionCode;
        List<IncidentStatusAnalysis> _pscGroupCodes;
        IncidentStatusAnalysis _pscGroupCode;
        List<IncidentStatusAnalysis> _pscSubCodes;
        IncidentStatusAnalysis _pscSubCode;
        /// <summary>
        /// Attachment collection. InitialiseItems creates it once and refreshes it on each load,
        /// and SaveAttachments uploads through it after a successful save.
        /// </summary>
        DocumentDetailCollectionViewModel _items;
        List<InspectionFindingCategoryViewModel> _categoryList;
        InspectionFindingCategoryViewModel _selectedCategory;
        List<InspectionIsmCodeResponse> _iSMList;
        InspectionIsmCodeResponse _selectedISM;
        FindingReopenDetailResponse _reopenDetails;
        /// <summary>
        /// Number of ticked subcategories in the selected category, recomputed by
        /// SetSelectedColumnsNumber.
        /// </summary>
        int _subCategoryItemsCount;
        bool _isHumanCategorySelected;
        /// <summary>
        /// SetSelectedPIFsDataForSave saves this value into the rank attribute row's IalParam1. A
        /// blank value there marks an existing row deleted.
        /// </summary>
        string _rankId;
        SpecialisedObservableCollection<CrewRankGroupsViewModel> _rankGroupList;
        RelayCommand _subCategoryListCommand;
        #endregion Variables

        #region Properties

        /// <summary>
        /// The setter only stores the value and raises the change notice. Change tracking is
        /// connected later in RefreshAsync through OnValueChange, so assigning a different finding
        /// here does not hook it up.
        /// </summary>
        public InspectionFindingDetailViewModel Detail
        {
            get { return _detail; }
            set { Set(() => Detail, ref _detail, value); }
        }
        /// <summary>
        /// Type attributes loaded for the inspection type. IsChapterReferenceRequired switches on
        /// the chapter reference lookup and skips the fetched reference number.
        /// VrpRequiredVettingCategory makes the category mandatory.
        /// </summary>
        public InspectionTypeDetail InspectionTypeAttributeDetail
        {
            get { return _inspectionTypeAttributeDetail; }
            set { Set(() => InspectionTypeAttributeDetail, ref _inspectionTypeAttributeDetail, value); }
        }

        /// <summary>
        /// Set from the question lookup callback. The SelectedRisk setter and the ISM code loader
        /// both read its Entity.
        /// </summary>
        public BaseScrollItem<InspectionReferenceQuestionResponseViewModel> SelectedQuestion
        {
            get { return _selectedQuestion; }
            set { Set(() => SelectedQuestion, ref _selectedQuestion, value); }
        }
        public InspectionQuestionLookupViewModel QuestionLookup
        {
            get { return _questionLookup; }
            set { Set(() => QuestionLookup, ref _questionLookup, value); }
        }
        public InspectionRefNoLookupControlViewModel InspectionRefLookup
        {
            get { return _inspectionRefLookup; }
            set { Set(() => InspectionRefLookup, ref _inspectionRefLookup, value); }
        }
        public BaseScrollItem<InspectionChapterReferenceResponseViewModel> SelectedInspectionChapterReference
        {
            get { return _selectedInspectionChapterReference; }
            set { Set(() => SelectedInspectionChapterReference, ref _selectedInspectionChapterReference, value); }
        }
        public HierarchyExplorerControlViewModel HierarchyExplorer { get => _hierarchyExplorer; set => Set(() => HierarchyExplorer, ref _hierarchyExplorer, value); }

        public bool IsInViewMode { get => _isInViewMode; set => Set(() => IsInViewMode, ref _isInViewMode, value); }
        public List<InspectionFindingTypeDetail> FindingTypes { get => _findingTypes; set => Set(() => FindingTypes, ref _findingTypes, value); }
        /// <summary>
        /// Only a real change writes back to the finding, and only while Detail is set. A null type
        /// clears the finding's type id and name together.
        /// </summary>
        public InspectionFindingTypeDetail SelectedFindingType
        {
            get => _selectedFindingType;
            set
            {
                if (Set(() => SelectedFindingType, ref _selectedFindingType, value))
                {
                    if (Detail != null)
                    {
                        if (_selectedFindingType != null)
                        {
                            Detail.InspectionfindingTypeId = _selectedFindingType.DtpId;
                            Detail.InspectionFindingTypeName = _selectedFindingType.DtpName;
                        }
                        else
                        {
                            Detail.InspectionfindingTypeId = null;
                            Detail.InspectionFindingTypeName = null;
                        }
                    }
                }
            }
        }
        public SpecialisedObservableCollection<LookupViewModel> ResponsibilityList { get => _responsibilityList; set => Set(() => ResponsibilityList, ref _responsibilityList, value); }
        public RankLookupControlViewModel RankLookup
        {
            get => _rankLookup;
            set => Set(() => RankLookup, ref _rankLookup, value);
        }
        public List<RoleDetails> RoleList { get => _roleList; set => Set(() => RoleList, ref _roleList, value); }
        /// <summary>
        /// A change goes to OnSelectedRoleChanged, which copies a role into the finding but does
        /// nothing for null. Clearing the selection therefore keeps DefRoleId and RoleName as they
        /// were.
        /// </summary>
        public RoleDetails SelectedRole
        {
            get => _selectedRole;
            set
            {
                if (Set(() => SelectedRole, ref _selectedRole, value))
                {
                    OnSelectedRoleChanged();
                }
            }
        }
        public List<InspectionSystemAreaResponse> RiskAssessmentAreas { get => _riskAssessmentAreas; set => Set(() => RiskAssessmentAreas, ref _riskAssessmentAreas, value); }
        /// <summary>
        /// Copies the area's Name and NtyId into the finding, or clears both for null. The chapter
        /// reference and question callbacks set it by matching their NtyId against
        /// RiskAssessmentAreas.
        /// </summary>
        public InspectionSystemAreaResponse SelectedRiskAssessmentArea
        {
            get => _selectedRiskAssessmentArea;
            set
            {
                if (Set(() => SelectedRiskAssessmentArea, ref _selectedRiskAssessmentArea, value))
                {
                    if (Detail != null)
                    {
                        if (_selectedRiskAssessmentArea != null)
                        {
                            Detail.RiskAssessmentAreaName = _selectedRiskAssessmentArea.Name;
                            Detail.RiskAssessmentAreaId = _selectedRiskAssessmentArea.NtyId;
                        }
                        else
                        {
                            Detail.RiskAssessmentAreaName = null;
                            Detail.RiskAssessmentAreaId = null;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For example, an OVIQ question with PotentialRiskId P and a chosen risk with RitId Q
        /// makes the reason required. Choosing the risk with RitId P, or leaving either id blank,
        /// makes it not required.
        /// </summary>
        public RiskRatingDetailViewModel SelectedRisk
        {
            get => _selectedRisk;
            set
            {
                if (Set(() => SelectedRisk, ref _selectedRisk, value))
                {
                    // A reason for the risk change is required only for OVIQ findings, and only
                    // when the question's potential risk and the chosen risk are both present and
                    // differ.
                    if (Detail != null)
                        Detail.IsReasonForRiskChangeRequired = Detail.IsOVMType && SelectedQuestion != null && SelectedRisk != null && SelectedQuestion.Entity != null && !string.IsNullOrWhiteSpace(SelectedRisk.RitId) && !string.IsNullOrWhiteSpace(SelectedQuestion.Entity.PotentialRiskId) && SelectedQuestion.Entity.PotentialRiskId != SelectedRisk.RitId;
                }
            }
        }
        public List<RiskRatingDetailViewModel> ActualRiskList { get => _actualRiskList; set => Set(() => ActualRiskList, ref _actualRiskList, value); }
        public List<IncidentStatusAnalysis> ActionCodes { get => _actionCodes; set => Set(() => ActionCodes, ref _actionCodes, value); }
        /// <summary>
        /// Copies StatusAnalysisId and Description into the finding's PSC action code fields, or
        /// clears both when the selection is null.
        /// </summary>
        public IncidentStatusAnalysis ActionCode
        {
            get => _actionCode;
            set
            {
                if (Set(() => ActionCode, ref _actionCode, value))
                {
                    if (Detail != null)
                    {
                        if (ActionCode != null)
                        {
                            Detail.PscActionCodeId = ActionCode.StatusAnalysisId;
                            Detail.PscActionCode = ActionCode.Description;
                        }
                        else
                        {
                            Detail.PscActionCodeId = null;
                            Detail.PscActionCode = null;
                        }
                    }
                }
            }
        }
        public List<IncidentStatusAnalysis> PscGroupCodes { get => _pscGroupCodes; set => Set(() => PscGroupCodes, ref _pscGroupCodes, value); }
        /// <summary>
        /// After a real change, PscGroupCodeChanged writes the group into the finding and reloads
        /// the sub code list for the new group.
        /// </summary>
        public IncidentStatusAnalysis PscGroupCode
        {
            get => _pscGroupCode;
            set
            {
                if (Set(() => PscGroupCode, ref _pscGroupCode, value))
                {
                    PscGroupCodeChanged();
                }
            }
        }
        public List<IncidentStatusAnalysis> PscSubCodes { get => _pscSubCodes; set => Set(() => PscSubCodes, ref _pscSubCodes, value); }
        public IncidentStatusAnalysis PscSubCode
        {
            get => _pscSubCode;
            set
            {
                if (Set(() => PscSubCode, ref _pscSubCode, value))
                {
                    if (Detail != null)
                    {
                        if (_pscSubCode != null)
                        {
                            Detail.PscSubCodeId = _pscSubCode.StatusAnalysisId;
                            Detail.Entity.PscSubCode = _pscSubCode.Description;
                            // This writes the entity directly instead of going through Detail's
                            // setter. The change notice is raised from this view model under the
                            // member name PscSubCode.
                            RaisePropertyChanged(() => Detail.PscSubCode);
                        }
                        else
                        {
                            Detail.PscSubCodeId = null;
                            Detail.PscSubCode = null;
                        }
                    }
                }
            }
        }
        public DocumentDetailCollectionViewModel Items { get => _items; set => Set(() => Items, ref _items, value); }
        public List<InspectionFindingCategoryViewModel> CategoryList { get => _categoryList; set => Set(() => CategoryList, ref _categoryList, value); }
        /// <summary>
        /// Set by SetFindingCategory while loading and by the user afterwards. Both paths run the
        /// same follow-up, which updates IalIdCategory, the rank group and the subcategory ticks.
        /// </summary>
        public InspectionFindingCategoryViewModel SelectedCategory
        {
            get => _selectedCategory;
            set
            {
                if (Set(() => SelectedCategory, ref _selectedCategory, value))
                {
                    // The human category is identified by a fixed identifier. It controls whether
                    // the rank group choice applies.
                    IsHumanCategorySelected = _selectedCategory != null && _selectedCategory.IalId == "GLAS00000093";
                    // This is not awaited, so the setter returns before the subcategories have
                    // loaded.
                    _ = OnSelectedCategoryChanged();
                }
            }
        }
        public List<InspectionIsmCodeResponse> ISMList { get => _iSMList; set => Set(() => ISMList, ref _iSMList, value); }

        public InspectionIsmCodeResponse SelectedISM { get => _selectedISM; set => Set(() => SelectedISM, ref _selectedISM, value); }
        public FindingReopenDetailResponse ReopenDetails { get => _reopenDetails; set => Set(() => ReopenDetails, ref _reopenDetails, value); }
        public int SubCategoryItemsCount { get => _subCategoryItemsCount; set => Set(() => SubCategoryItemsCount, ref _subCategoryItemsCount, value); }
        public bool IsHumanCategorySelected { get => _isHumanCategorySelected; set => Set(() => IsHumanCategorySelected, ref _isHumanCategorySelected, value); }

        /// <summary>
        /// Set by the rank group selection and by OnSelectedCategoryChanged. Each real change marks
        /// the tab dirty and calls the dialog callback; writing _rankId directly skips both.
        /// </summary>
        public string RankId
        {
            get => _rankId;
            set
            {
                if (Set(() => RankId, ref _rankId, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }
        public SpecialisedObservableCollection<CrewRankGroupsViewModel> RankGroupList { get => _rankGroupList; set => Set(() => RankGroupList, ref _rankGroupList, value); }
        /// <summary>
        /// Created on first read and dropped in Cleanup. It runs SubCategoryList, which recounts
        /// the ticked subcategories and marks the tab dirty.
        /// </summary>
        public RelayCommand SubCategoryListCommand => _subCategoryListCommand ?? (_subCategoryListCommand = new RelayCommand(SubCategoryList));
        #endregion Properties

        #region Constructors

        /// <summary>
        /// The detail is held back and exposed through Detail only after the lookups have loaded.
        /// </summary>
        public AddEditFindingDetailsTabViewModel(INavigationContext navigationContext, InspectionFindingDetailViewModel detail, Action raiseCommandChanges) : base(navigationContext, "DETAILS", true, true)
        {
            // Nothing loads here; the lookups and defaults wait for Refresh.
            _raiseCommandChanges = raiseCommandChanges;
            _findingDetail = detail;
        }

        #endregion Constructors
        #region Override Methods

        /// <summary>
        /// The argument is ignored. The values are read from Parameter, and loading is not awaited.
        /// </summary>
        public override void Refresh(FindingsDialogParameters parameter)
        {
            _ = RefreshAsync();
        }

        /// <summary>
        /// When Parameter is null, the whole loading block is skipped. Detail stays null,
        /// InitialiseItems creates no attachment collection, and only the validations and the
        /// initialisation flag are set.
        /// </summary>
        private async Task RefreshAsync()
        {
            if (Parameter != null)
            {
                IsInViewMode = Parameter.IsInViewMode;
                _inspectionTypeId = Parameter.InspectionTypeId;
                _inspectionReferences = Parameter.Refs;
                _vtyId = Parameter.VtyId;
                _inspectionId = Parameter.InspectionId;
                _vesselId = Parameter.VesselId;
                _vesselName = Parameter.VesselName;
                _defId = Parameter.DefId;

                // This token is shared by the first batch of loaders. The vessel reference, risk
                // rating and ISM code calls each ask for the current token again. The PSC, next
                // reference number and save calls use a default token.
                CancellationToken token = GetCurrentCancellationToken();

                // All nine lookups run at once on one token. Each catches its own cancellation, so
                // WhenAll still completes and whatever did not load stays null.
                await Task.WhenAll(GetInspectionTypeDetail(token), GetInspectionFindingTypeDetail(token), GetRoleList(token), GetVesAttributeLookupDetailsAsync(token), CallGetRiskAssessmentAreas(token), GetInspectionMaintainerAttribute(token), GetFindingClosureDetail(token), GetFindingReopenDetail(token), GetRankGroups(token));
                // This must come before SetResponsibilty, which writes RankLookup.SelectedItem
                // when the finding already has a rank.
                InitilizedRankLookup();
                // Needs _vesselId, _vesselName and _defId, so it must follow the copy from
                // Parameter above.
                InitialiseHierarchyExplorer();
                // PSC action and group codes load only for PSC inspections. They load together,
                // after the first batch, so they are in place before Detail is assigned.
                if (_inspectionTypeId == EnumsHelper.GetKeyValue(InspectionTypes.PSC))
                {
                    await Task.WhenAll(CallGetActionCodes(), CallGetPscGroupCodes());
                }

                // Detail stays null until the lookups above finish, so setters fired while
                // loading, which all check Detail first, do not write back into the finding. The
                // loaders read _findingDetail directly instead.
                Detail = _findingDetail;
                // Second call, now with Detail set, so it selects the saved category, which in
                // turn loads its subcategories and restores the rank group.
                SetFindingCategory();
                // A new finding takes its inspection type, inspection, vessel, issue date and
                // VisId from Parameter.
                if (string.IsNullOrWhiteSpace(_defId))
                {
                    Detail.InspectionTypeId = _inspectionTypeId;
                    Detail.InspectionId = _inspectionId;
                    Detail.VesselId = _vesselId;
                    Detail.DateIssued = Parameter.DateIssued;
                    // The due date defaults to one month after the issue date. AddMonths clamps to
                    // the end of the month, so 31 January gives 28 or 29 February.
                    Detail.DateDue = Parameter.DateIssued.AddMonths(1);
                    Detail.VisId = Parameter.VisId;
                    // Awaited so the vessel reference number is written before change tracking
                    // starts at the end of this method.
                    await CallGetVesselReference();
                }
                // Runs after Detail is set, so the saved responsibility, rank and role are read
                // from the finding. It also runs after InitilizedRankLookup, so RankLookup exists.
                SetResponsibilty();
                if (Detail != null)
                {
                    // IsOVMType is derived here, and the branches below depend on it, so nothing
                    // that reads it should move above this line.
                    Detail.IsOVMType = _inspectionTypeId == EnumsHelper.GetKeyValue(InspectionTypes.OVIQ);
                    // PSC inspections show the causes section; OVIQ and every other type hide it.
                    if (_inspectionTypeId == EnumsHelper.GetKeyValue(InspectionTypes.PSC))
                    {
                        Detail.IsCausesSectionVisible = true;
                    }
                    else if (_inspectionTypeId == EnumsHelper.GetKeyValue(InspectionTypes.OVIQ))
                    {
                        Detail.IsCausesSectionVisible = false;
                    }
                    else
                    {
                        Detail.IsCausesSectionVisible = false;
                    }
                    // The flag is copied only when true, so a false parameter keeps whatever the
                    // finding already holds.
                    if (Parameter.IsCloseFindingVisible)
                    {
                        Detail.IsCloseFindingVisible = Parameter.IsCloseFindingVisible;
                    }
                }
                // A reference number is fetched only for a new, non-OVIQ finding whose inspection
                // type needs no chapter reference. In the other cases it comes from the question
                // lookup or the chapter reference lookup.
                if (string.IsNullOrWhiteSpace(_defId) && !Detail.IsOVMType && (_inspectionTypeAttributeDetail == null || !_inspectionTypeAttributeDetail.IsChapterReferenceRequired))
                {
                    await GetMaxInspectionReferenceNumber();
                }
                // The question lookup is built before the risk ratings load. GetRiskRatingList
                // then restores the saved actual risk once ActualRiskList is filled.
                if (Detail.IsOVMType)
                {
                    InitilizedQuestionLookup();
                    await GetRiskRatingList();
                }

                // For chapter reference types, a saved reference is rebuilt from the finding's
                // IcrId, reference number, description and NtyId and placed in the lookup without
                // a fetch.
                if (_inspectionTypeAttributeDetail != null && _inspectionTypeAttributeDetail.IsChapterReferenceRequired)
                {
                    InitialiseInspectionRefLookup();
                    if (InspectionRefLookup != null && !string.IsNullOrWhiteSpace(_detail.IcrId))
                    {
                        InspectionRefLookup.SelectedItem = new BaseScrollItem<InspectionChapterReferenceResponseViewModel>(new InspectionChapterReferenceResponseViewModel(new InspectionChapterReferenceResponse()
                        {
                            IcrId = _detail.IcrId,
                            InspectionReferenceNumber = _detail.InspectionReferenceNo,
                            Description = _detail.InspectionChapterReferenceIcrDescription,
                            NtyId = _detail.InspectionChapterReferenceNtyId,
                        }, base.NavigationContext));
                    } 
                }
            }
            CreateValidations();
            InitialiseItems();
            // The flag is set only after SetResponsibilty has applied the defaults. Until then,
            // selecting a responsibility keeps the loaded rank and role, and only later user
            // changes clear them.
            _initilization = true;
            if (Detail != null)
            {
                // Change tracking is hooked up and the start state marked last, so the values
                // written during loading do not count as user edits.
                Detail.OnValueChange = RaiseCommandChanges;
                Detail.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Selects the saved responsibility source, or Crew for a finding without one, then
        /// restores the assignee. With a null or empty ResponsibilityList, which follows a
        /// cancelled or empty lookup, no source is selected.
        /// </summary>
        private void SetResponsibilty()
        {
            if (ResponsibilityList != null && ResponsibilityList.Any())
            {
                if (Detail != null && !string.IsNullOrWhiteSpace(Detail.VlkIdResponsibility))
                {
                    // This expects the list to hold an entry with the saved identifier.
                    ResponsibilityList.FirstOrDefault(x => x.Identifier == Detail.VlkIdResponsibility).IsSelected = true;
                }
                else
                {
                    // With no saved responsibility, Crew is preselected. This expects the list to
                    // contain a Crew entry.
                    ResponsibilityList.FirstOrDefault(x => x.Identifier == EnumsHelper.GetKeyValue(ResponsibilitySource.Crew)).IsSelected = true;
                }
            }
            // A saved rank takes precedence, and the role is restored only when no rank is stored.
            if (Detail != null && !string.IsNullOrWhiteSpace(Detail.RankId))
            {
                // The rank is restored from the stored id and name, so nothing is requested for
                // it.
                RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse() { RankId = Detail.RankId, RankDescription = Detail.RankName }, NavigationContext);
            }
            else if (RoleList != null && RoleList.Any() && Detail != null && !string.IsNullOrWhiteSpace(Detail.DefRoleId))
            {
                SelectedRole = RoleList.FirstOrDefault(x => x.RoleIdentifier == Detail.DefRoleId);
            }
        }
        public override bool Validate()
        {
            // A null Detail counts as invalid, so the tab reports invalid until loading has
            // assigned the finding.
            var isValid = Detail != null && Detail.Validate();
            IsTabValid = isValid;
            // The non-short-circuit & lets base validation run even when the detail is invalid, so
            // every message is shown.
            return base.Validate() & isValid;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Null-safe wrapper around the constructor callback. Detail.OnValueChange, RankId and
        /// SubCategoryList call it.
        /// </summary>
        private void RaiseCommandChanges()
        {
            _raiseCommandChanges?.Invoke();
        }
        /// <summary>
        /// Each rule returns a message or null. The category rule gives no message when
        /// InspectionTypeAttributeDetail is null, for example when its lookup was cancelled.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedFindingType, () => SelectedFindingType == null ? "Type of item cannot be blank." : null);
            // The vetting category is mandatory only when the inspection type attributes require
            // it.
            AddPropertyValidation(() => SelectedCategory, () => InspectionTypeAttributeDetail != null && InspectionTypeAttributeDetail.VrpRequiredVettingCategory && SelectedCategory == null ? "Vetting Category cannot be blank." : null);
        }

        /// <summary>
        /// Uses single selection, passes the base class ID and the Inspection module as the popup
        /// origin, and sets the mapping source to None.
        /// </summary>
        private void InitialiseHierarchyExplorer()
        {
            HierarchyExplorerParameter parameter = new HierarchyExplorerParameter(_vesselId, _vesselName, ID, HierarchySelection.Single)
            {
                SourceId = _defId,
                SourceReferenceId = EnumsHelper.GetKeyValue(HierarchyExplorerMappingSource.None),
                PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.Inspection)
            };
            HierarchyExplorer = new HierarchyExplorerControlViewModel(base.NavigationContext, parameter)
            {
                OnComponentChanged = HierarchyExplorerOnComponentChanged,
                IsButtonEnabled = !IsInViewMode
            };

        }

        /// <summary>
        /// Callback assigned to the explorer's OnComponentChanged. When the finding has no mapping
        /// list, one is created before it is refilled.
        /// </summary>
        private void HierarchyExplorerOnComponentChanged()
        {
            if (HierarchyExplorer != null)
            {
                if (Detail.HierarchyExplorerMapping == null)
                {
                    Detail.HierarchyExplorerMapping = new List<HierarchyExplorerMappingDetail>();
                }
                // The mapping is rebuilt from the explorer's list on every change. Items flagged
                // as deleted are copied too, so their deletion reaches the save.
                Detail.HierarchyExplorerMapping.Clear();
                if (HierarchyExplorer.ComponentList != null && HierarchyExplorer.ComponentList.Any())
                {
                    foreach (HierarchyExplorerMappingDetailViewModel item in HierarchyExplorer.ComponentList)
                    {
                        if (item != null)
                        {
                            HierarchyExplorerMappingDetail selectedComponent = new HierarchyExplorerMappingDetail
                            {
                                HemId = item.HemId,
                                ComponentName = item.ComponentName,
                                SourceId = item.SourceId,
                                PgrId = item.PgrId,
                                PtrId = item.PtrId,
                                IsDeleted = item.IsDeleted
                            };
                            Detail.HierarchyExplorerMapping.Add(selectedComponent);
                        }
                    }
                }
            }
            // Runs even when the explorer is null, so the caller is told of the change either way.
            _raiseCommandChanges?.Invoke();
        }

        /// <summary>
        /// Needs both the vessel and inspection ids; without either, nothing is fetched and the
        /// finding keeps its vessel reference number. The result is written through _detail, which
        /// here is the same object as Detail.
        /// </summary>
        private async Task CallGetVesselReference()
        {
            if (string.IsNullOrWhiteSpace(_vesselId) || string.IsNullOrWhiteSpace(_inspectionId))
                return;
            AddIsBusy();
            try
            {
                GetFindingVesselReferenceRequest request = new GetFindingVesselReferenceRequest
                {
                    InspectionId = _inspectionId,
                    VesselId = _vesselId
                };
                _detail.VesselReferenceNo = await VMService.DataService.VesselServiceCoreAPI.GetFindingVesselReference(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) {}
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Leaves InspectionTypeAttributeDetail null when there is no type id or the call is
        /// cancelled. RefreshAsync then treats the type as needing no chapter reference, and the
        /// category rule gives no message.
        /// </summary>
        private async Task GetInspectionTypeDetail(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_inspectionTypeId))
                {
                    InspectionTypeAttributeDetail = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTypeAttributes(_inspectionTypeId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Closure details load only for a finding with a cleared date. Any other finding, and a
        /// cancelled call, gets today's date as its closure date and keeps its closure comments.
        /// </summary>
        private async Task GetFindingClosureDetail(CancellationToken token)
        {
            AddIsBusy();
            FindingClosureDetailRequest request = new FindingClosureDetailRequest
            {
                VesselId = _findingDetail.VesselId,
                FindingId = _findingDetail.DefId,
                InspectionId = _findingDetail.InspectionId,

            };
            FindingClosureDetailResponse response = null;
            try
            {
                // Closure details are fetched only for a finding that has a cleared date.
                if (_findingDetail != null && _findingDetail.DateCleared.HasValue)
                    response = await VMService.DataService.InspectionManagerAPI.GetFindingClosureDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Writes go to _findingDetail because, on the first refresh, Detail is still null
            // while this runs.
            if (response != null && _findingDetail != null)
            {
                _findingDetail.ClosureDate = response.ClosureDate;
                _findingDetail.ClosureComments = response.ClosureComments;
            }
            else
            {
                // With no closure data, the closure date defaults to today with an unspecified
                // kind, so it is not shifted as a local or UTC time.
                _findingDetail.ClosureDate = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
            }
        }

        /// <summary>
        /// Runs only when Parameter flags the finding as reopened. Otherwise ReopenDetails keeps
        /// its current value and no busy mark is added.
        /// </summary>
        private async Task GetFindingReopenDetail(CancellationToken token)
        {
            if (Parameter != null && Parameter.IsFindingReopened)
            {
                AddIsBusy();
                FindingReopenDetailRequest request = new FindingReopenDetailRequest
                {
                    VesselId = _findingDetail.VesselId,
                    FindingId = _findingDetail.DefId,
                    InspectionId = _findingDetail.InspectionId
                };
                try
                {
                    ReopenDetails = await VMService.DataService.InspectionManagerAPI.GetFindingReopenDetail(request, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
        }

        /// <summary>
        /// The lookup is created once, so a later refresh keeps the existing lookup and its
        /// selection.
        /// </summary>
        private void InitialiseInspectionRefLookup()
        {
            if (_inspectionRefLookup == null)
            {
                InspectionChapterReferenceRequest request = new InspectionChapterReferenceRequest
                {
                    InspectionTypeId = _inspectionTypeId
                };
                InspectionRefLookup = new InspectionRefNoLookupControlViewModel(NavigationContext, OnSelectedInspectionRefChanged, request, false);
            }
        }

        private void OnSelectedInspectionRefChanged(BaseScrollItem<InspectionChapterReferenceResponseViewModel> selectedChapterReference)
        {
            // The lookup is created in RefreshAsync after Detail is assigned, which is what lets
            // this callback write to Detail without checking it. For example, a chapter reference
            // with NtyId N selects the area whose NtyId is N, or none when no area matches.
            if (selectedChapterReference != null)
            {
                Detail.InspectionReferenceNo = selectedChapterReference.Entity.InspectionReferenceNumber;
                SelectedInspectionChapterReference = selectedChapterReference;
                // The system area follows the chapter reference and is locked while one is chosen.
                // Clearing the reference unlocks it.
                SelectedRiskAssessmentArea = RiskAssessmentAreas != null && RiskAssessmentAreas.Any()
                    ? RiskAssessmentAreas.FirstOrDefault(x => x.NtyId == selectedChapterReference.Entity.NtyId)
                    : null;
                Detail.DisableSystemArea = true;
            }
            else
            {
                Detail.InspectionReferenceNo = null;
                SelectedInspectionChapterReference = null;
                SelectedRiskAssessmentArea = null;
                Detail.DisableSystemArea = false;
            }
        }

        /// <summary>
        /// Areas are requested for this inspection type and vessel. A cancelled call leaves the
        /// previous list in place.
        /// </summary>
        private async Task CallGetRiskAssessmentAreas(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                InspectionSystemAreaRequest request = new InspectionSystemAreaRequest
                {
                    InspectionTypeId = _inspectionTypeId,
                    VesselId = _vesselId
                };
                RiskAssessmentAreas = await VMService.DataService.VesselServiceCoreAPI.GetInspectionSystemAreas(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Only an existing finding, one with a DefId, restores its saved system area.
            if (_riskAssessmentAreas != null && _riskAssessmentAreas.Any() && _findingDetail != null && !string.IsNullOrWhiteSpace(_findingDetail.DefId))
            {
                // A saved id that is missing from the list gives null. On the first refresh Detail
                // is still null, so the setter changes only the selection and writes nothing into
                // the finding.
                SelectedRiskAssessmentArea = _riskAssessmentAreas.FirstOrDefault(x => x.NtyId == _findingDetail.RiskAssessmentAreaId);
            }
        }
        /// <summary>
        /// Needs an inspection id. A blank or missing reply, or a cancelled call, leaves the
        /// finding's current reference number.
        /// </summary>
        private async Task GetMaxInspectionReferenceNumber()
        {
            string _nextInspectionReferenceNumber = null;
            AddIsBusy();
            CancellationToken cancelToken = new CancellationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_inspectionId))
                {
                    _nextInspectionReferenceNumber = await VMService.DataService.VesselServiceCoreAPI.GetNextInspectionFindingRefNumber(_inspectionId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (!string.IsNullOrWhiteSpace(_nextInspectionReferenceNumber) && Detail != null)
                Detail.InspectionReferenceNo = _nextInspectionReferenceNumber;
        }
        /// <summary>
        /// The finding's saved type is matched against the loaded types. When it is absent, no type
        /// is selected and validation reports the type as blank.
        /// </summary>
        private async Task GetInspectionFindingTypeDetail(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                FindingTypes =await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingTypeDetail(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Equals is called on each DtpId, so every finding type needs a non-null DtpId.
            if (FindingTypes != null && FindingTypes.Any(x => x.DtpId.Equals(_findingDetail.InspectionfindingTypeId)))
            {
                // The backing field is set directly, and the notice is raised by hand so the view
                // updates.
                _selectedFindingType = FindingTypes.FirstOrDefault(x => x.DtpId.Equals(_findingDetail.InspectionfindingTypeId));
                RaisePropertyChanged(() => SelectedFindingType);
            }
        }
        /// <summary>
        /// The lookup is created once. For an existing finding, the saved question is rebuilt from
        /// the finding's stored fields.
        /// </summary>
        private void InitilizedQuestionLookup()
        {
            if (QuestionLookup == null)
            {
                QuestionLookup = new InspectionQuestionLookupViewModel(this.NavigationContext, SelectedInspectionRefChanged, _vtyId);
            }
            if (QuestionLookup != null && _detail != null && !string.IsNullOrWhiteSpace(_detail.DefId))
            {
                QuestionLookup.SelectedItem = new BaseScrollItem<InspectionReferenceQuestionResponseViewModel>(new InspectionReferenceQuestionResponseViewModel(new InspectionReferenceQuestionResponse { ViqId = _detail.ViqId, Description = _detail.Chapter, InspectionReferenceNumber = _detail.InspectionReferenceNo, PotensialRiskDescription = _detail.PotentialRiskDescription, PotentialRisk = _detail.PotentialRisk, PotentialRiskId = _detail.PotentialRiskId, NtyId = _detail.RiskAssessmentAreaId, ViqTmsakpi = _detail.ViqTMSAKPI }, base.NavigationContext));
            }
        }
        /// <summary>
        /// Callback from the question lookup. A question fills the KPI, reference number and
        /// potential risk, then picks the matching system area and the risk whose RitId equals the
        /// question's potential risk. For example, potential risk P selects risk P, so the two ids
        /// agree and no reason is required until the user picks another risk.
        /// </summary>
        private void SelectedInspectionRefChanged(BaseScrollItem<InspectionReferenceQuestionResponseViewModel> selectedRefNumber)
        {
            if (Detail != null)
            {
                if (selectedRefNumber != null)
                {
                    Detail.ViqTMSAKPI = selectedRefNumber.Entity.ViqTmsakpi;
                    Detail.InspectionReferenceNo = selectedRefNumber.Entity.InspectionReferenceNumber;
                    Detail.PotentialRiskId = selectedRefNumber.Entity.PotentialRiskId;
                    SelectedQuestion = selectedRefNumber;
                    SelectedRiskAssessmentArea = RiskAssessmentAreas != null && RiskAssessmentAreas.Any()
                        ? RiskAssessmentAreas.FirstOrDefault(x => x.NtyId == selectedRefNumber.Entity.NtyId)
                        : null;
                    SelectedRisk = ActualRiskList != null && ActualRiskList.Any()
                        ? ActualRiskList.FirstOrDefault(x => x.RitId == selectedRefNumber.Entity.PotentialRiskId)
                        : null;
                }
                else
                {
                    Detail.ViqTMSAKPI = null;
                    Detail.InspectionReferenceNo = null;
                    Detail.PotentialRiskId = null;
                    SelectedRiskAssessmentArea = null;
                    SelectedQuestion = null;
                    SelectedRisk = null;
                }
                // ViqId is taken from SelectedQuestion after either branch, so clearing the
                // question also clears ViqId.
                Detail.ViqId = SelectedQuestion != null && SelectedQuestion.Entity != null ? SelectedQuestion.Entity.ViqId : null;
                // This recomputes the same rule as the SelectedRisk setter, because that setter
                // runs only when the risk value actually changes.
                Detail.IsReasonForRiskChangeRequired = Detail.IsOVMType && SelectedQuestion != null && SelectedRisk != null && SelectedQuestion.Entity != null && !string.IsNullOrWhiteSpace(SelectedRisk.RitId) && !string.IsNullOrWhiteSpace(SelectedQuestion.Entity.PotentialRiskId) && SelectedQuestion.Entity.PotentialRiskId != SelectedRisk.RitId;
            }
            // Not awaited. A cleared question leads to a null ISM list and no selected ISM code.
            _ = GetInspectionIsmCodeByViqId();
        }

        /// <summary>
        /// Only OVIQ potential risk ratings are requested. An empty or cancelled reply leaves
        /// ActualRiskList as it was.
        /// </summary>
        private async Task GetRiskRatingList()
        {
            AddIsBusy();
            List<RiskRatingDetail> response = null;
            List<RiskRatingType> request = new List<RiskRatingType>
            {
                RiskRatingType.OVMPotentialRisk
            };
            try
            {
                GetRiskRatingDetailRequest req = new GetRiskRatingDetailRequest
                {
                    RatingType = request
                };
                response = await VMService.DataService.VesselServiceCoreAPI.GetRiskRatingDetail(req, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (response != null && response.Any())
            {
                ActualRiskList = new List<RiskRatingDetailViewModel>(response.Select(x => new RiskRatingDetailViewModel(x, base.NavigationContext, false)));
            }
            // The saved actual risk is restored only if it is still in the loaded list.
            if (Detail != null && !string.IsNullOrWhiteSpace(Detail.ActualRiskId) && ActualRiskList != null && ActualRiskList.Any(x => x.RitId == Detail.ActualRiskId))
            {
                SelectedRisk = ActualRiskList.Where(x => x.RitId == Detail.ActualRiskId).FirstOrDefault();
            }
        }
        /// <summary>
        /// A null or empty reply sets ResponsibilityList to null, which makes SetResponsibilty skip
        /// the source selection.
        /// </summary>
        private async Task GetVesAttributeLookupDetailsAsync(CancellationToken token)
        {
            List<Lookup> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.ResponsibilitySource, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null && result.Any())
            {
                // Each entry gets OnSelectedResponseChanged as its callback, so selecting a
                // responsibility updates the finding.
                ResponsibilityList = new SpecialisedObservableCollection<LookupViewModel>(this.NavigationContext, result.Select(x => new LookupViewModel(new Lookup { Description = x.Description, Identifier = x.Identifier }, base.NavigationContext, OnSelectedResponseChanged)).ToList());
            }
            else
            {
                ResponsibilityList = null;
            }
        }
        private void OnSelectedResponseChanged(LookupViewModel model)
        {
            // Only the entry that becomes selected updates the finding; events for entries being
            // deselected are ignored. For example, selecting the Crew entry sets IsRankSelected
            // and clears the role and position flags.
            if (model != null && !string.IsNullOrWhiteSpace(model.Identifier))
            {
                if (model.IsSelected)
                {
                    if (Detail != null)
                    {
                        // Exactly one of the three flags is true, matching the selected source.
                        // This decides which assignee input applies.
                        Detail.IsRankSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Crew) == model.Identifier;
                        Detail.IsRoleSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.UserGroup) == model.Identifier;
                        Detail.IsPositionSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Onshore) == model.Identifier;
                        Detail.VlkIdResponsibility = model.Identifier;
                        // Switching responsibility after loading clears the rank, role and
                        // third-party position, so only the assignee of the new source is kept.
                        if (_initilization)
                        {
                            Detail.RankId = null;
                            Detail.RankName = null;

                            if (RankLookup != null && RankLookup.SelectedItem != null)
                            {
                                RankLookup.SelectedItem = null;
                            }

                            Detail.DefRoleId = null;
                            Detail.RoleName = null;

                            if (SelectedRole != null)
                            {
                                SelectedRole = null;
                            }

                            Detail.DefThirdPartyPosition = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A new lookup is built on each refresh, with OnSelectedRankChanged as its callback.
        /// </summary>
        private void InitilizedRankLookup()
        {
            RankLookup = new RankLookupControlViewModel(base.NavigationContext, OnSelectedRankChanged);
        }
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            // A null selection leaves the stored rank as it is.
            if (selectedItem != null)
            {
                if (Detail != null)
                {
                    // An item whose Entity is null clears the finding's rank id and name.
                    Detail.RankId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.RankId : null;
                    Detail.RankName = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.RankDescription : null;
                }
            }
        }
        /// <summary>
        /// The role list is loaded for every finding. SetResponsibilty uses it to restore DefRoleId
        /// when the finding has no stored rank.
        /// </summary>
        private async Task GetRoleList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // This loads every role, including ones that are not vessel roles.
                RoleList = await VMService.DataService.SSSharedAPI.GetAllRoleList(new GetRoleListRequest() { RoleName = null, LoadOnlyVesselRoles = false }, token);
            }
            catch (OperationCanceledException) { }
            RemoveIsBusy();
        }
        /// <summary>
        /// Only a non-null role is written. OnSelectedResponseChanged clears DefRoleId and RoleName
        /// itself when the source changes.
        /// </summary>
        private void OnSelectedRoleChanged()
        {
            if (Detail != null && _selectedRole != null)
            {
                Detail.DefRoleId = _selectedRole.RoleIdentifier;
                Detail.RoleName = _selectedRole.RoleName;
            }
        }
        /// <summary>
        /// Loaded only for PSC inspections, alongside the action codes, on a default token. A
        /// cancelled call leaves PscGroupCodes as it was.
        /// </summary>
        private async Task CallGetPscGroupCodes()
        {
            AddIsBusy();
            CancellationToken token = new CancellationToken();
            try
            {
                PscGroupCodes = await VMService.DataService.VesselServiceCoreAPI.GetPscGroupCodes(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Called from the PscGroupCode setter after a real change.
        /// </summary>
        private void PscGroupCodeChanged()
        {
            if (Detail != null)
            {
                if (_pscGroupCode != null)
                {
                    Detail.PscGroupCodeId = _pscGroupCode.StatusAnalysisId;
                    Detail.PscGroupCode = _pscGroupCode.Description;
                }
                else
                {
                    Detail.PscGroupCodeId = null;
                    Detail.PscGroupCode = null;
                }
            }
            // The sub code list is reloaded for each group change.
            _ = CallGetPscSubCodes();
        }
        /// <summary>
        /// Sub codes are requested by the group's Abbreviation and replace PscSubCodes.
        /// PscGroupCodeChanged does not await this call.
        /// </summary>
        private async Task CallGetPscSubCodes()
        {
            // With no group, there are no sub codes.
            if (PscGroupCode == null)
            {
                PscSubCodes = null;
                return;
            }
            AddIsBusy();
            CancellationToken token = new CancellationToken();
            try
            {
                PscSubCodes = await VMService.DataService.VesselServiceCoreAPI.GetPscSubCodes(PscGroupCode.Abbreviation, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }
        /// <summary>
        /// Loaded only for PSC inspections, on a default token. A cancelled call leaves ActionCodes
        /// as it was.
        /// </summary>
        private async Task CallGetActionCodes()
        {
            AddIsBusy();
            CancellationToken token = new CancellationToken();
            try
            {
                ActionCodes = await VMService.DataService.VesselServiceCoreAPI.GetActionCodes(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }
        private void InitialiseItems()
        {
            if (Items == null && Detail != null)
            {
                // Attachments are tied to DefId. For a new finding they are uploaded at save time
                // under the id the server returns. The collection is created once, and Refresh
                // runs on every load.
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters() { SourceId = Detail.DefId, IsFinalSave = false, VesselId = Detail.VesselId, DocumentSubModule = SubModule.Inspection, Category = DocumentCategory.Inspections, EtxId = "GLAS00000192" });
                // Both attachment events go to the constructor callback, so changes reported by
                // the attachment collection reach the caller like any other change.
                Items.OnPropertyValuesChanged += _raiseCommandChanges;
                Items.OnDocumentCollectionChanged += _raiseCommandChanges;
            }
            if (Items != null)
                Items.Refresh();
        }

        /// <summary>
        /// Does nothing while Detail is null. Otherwise it folds the selections into attribute
        /// rows, sends the entity, stores the returned DefId, uploads attachments and broadcasts
        /// the id. It then shows either the technical defect prompt or a plain success message.
        /// </summary>
        public async Task SaveDetailsData()
        {
            if (Detail != null)
            {
                // A default token, so the save is not tied to the tab's current token.
                CancellationToken token = new CancellationToken();
                // The request is the same object as Detail.Entity, so the attribute rows added by
                // the next call are part of what is sent.
                InspectionFindingDetail request = Detail.Entity;
                SetSelectedPIFsDataForSave();
                try
                {
                    UpdateResponse<InspectionFindingDetail> result = await VMService.DataService.InspectionManagerAPI.SaveInspectionFindingDetail(request, token);
                    // A missing result or zero affected records counts as failure. The general
                    // catch below logs it and shows the failure alert.
                    if (result == null || result.RecordsAffected == 0)
                    {
                        throw new Exception("Save Finding operation failed.");
                    }
                    if (result != null && result.Result != null && !string.IsNullOrWhiteSpace(result.Result.DefId))
                    {
                        // The returned id is written into the entity, so a later save from this
                        // tab sends it.
                        Detail.Entity.DefId = result.Result.DefId;
                        // Attachments are uploaded only once the finding id is known. The id is
                        // then broadcast under the "InspectionFindingId" token.
                        await SaveAttachments(result.Result.DefId);
                        // Sent only when the save returned a DefId, after the attachment upload
                        // has finished.
                        Messenger.Default.Send(result.Result.DefId, "InspectionFindingId");
                    }
                    // A returned DwoId leads on to the system area tree, where technical defect
                    // creation continues.
                    if (result != null && result.Result != null && !string.IsNullOrWhiteSpace(result.Result.DwoId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Finding Saved Successfully. Please continue with Technical Defect creation.");
                        // The tree view receives the vessel, this tab's ID as ParentId, the
                        // Inspection module as origin, and ChangeSystemArea and
                        // ComponentSelectionMandatory both set to false.
                        Dictionary<string, object> parameter = new Dictionary<string, object>()
                        {
                            { "VesselId", _vesselId },
                            { "VesselName", _vesselName },
                            { "ChangeSystemArea", false },
                            { "ComponentSelectionMandatory", false },
                            { "ParentId", ID },
                            { "SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.Inspection) },
                        };
                        VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(this.NavigationContext, parameter);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Finding Saved Successfully");
                    }
                }
                catch (OperationCanceledException) { }
                catch (Exception ex)
                {
                    // Failures are logged and shown but not rethrown, so the awaited task
                    // completes normally whether or not the save succeeded. A cancelled save shows
                    // nothing.
                    VMService.LoggerService.Error(string.Format("An error occurred calling SaveInspectionFinding"), ex.Message, ex);
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Finding Save Failed");
                }
            }
        }

        /// <summary>
        /// Turns the subcategory ticks and the rank group into attribute rows on the entity. For
        /// example, a stored row for subcategory A that is now unticked gets BitValue false and
        /// IndDeleted true. A newly ticked B with no row gets a new row with BitValue true.
        /// </summary>
        private void SetSelectedPIFsDataForSave()
        {
            if (Detail != null && Detail.Entity != null)
            {
                if (Detail.Entity.AttributeDetail == null)
                {
                    Detail.Entity.AttributeDetail = new List<InspectionAttributeDetails>();
                }
                //update existing items in collection
                if (SelectedCategory != null && SelectedCategory.SubCategoryList != null && SelectedCategory.SubCategoryList.Any())
                {
                    foreach (var item in SelectedCategory.SubCategoryList)
                    {
                        // Rows already stored, those with an IndId, are updated in place.
                        // Unticking one marks it deleted rather than removing it.
                        if (item != null && item.Entity != null && Detail.Entity.AttributeDetail.Any(y => y.IalId == item.Entity.IalId && !string.IsNullOrWhiteSpace(y.IndId)))
                        {
                            InspectionAttributeDetails selectedPIF = Detail.Entity.AttributeDetail.FirstOrDefault(y => y.IalId == item.Entity.IalId && !string.IsNullOrWhiteSpace(y.IndId));
                            if (selectedPIF != null)
                            {
                                selectedPIF.BitValue = item.IsSelected;
                                selectedPIF.IndDeleted = !item.IsSelected;
                            }
                        }
                        else if (item.IsSelected)
                        {
                            // New rows are added only for ticked items. The item matching DefPIF
                            // is skipped because the finding holds it in its own field.
                            if (!string.IsNullOrWhiteSpace(Detail.DefPIF) && !string.IsNullOrWhiteSpace(item.Entity.IalId) && item.Entity.IalId == Detail.DefPIF)
                                continue;
                            // Skips an item that already has a row without an IndId, so repeated
                            // saves do not add the same unsaved row twice.
                            if (Detail.Entity.AttributeDetail.Any(y => y.IalId == item.Entity.IalId && string.IsNullOrWhiteSpace(y.IndId)))
                                continue;
                            InspectionAttributeDetails selectedPIF = new InspectionAttributeDetails
                            {
                                VesId = _vesselId,
                                VstId = _inspectionId,
                                IalIdSourceType = EnumsHelper.GetKeyValue(InspectionSource.MonitorInspectionCategory),
                                IndSourceId = Detail.DefId,
                                IalId = item.Entity.IalId,
                                BitValue = item.IsSelected
                            };
                            Detail.Entity.AttributeDetail.Add(selectedPIF);
                        }
                    }
                }
                // There is one rank attribute row per finding. An existing row is updated, and a
                // blank rank marks it deleted. A new row is added even when RankId is blank.
                if (Detail.Entity.AttributeDetail.Any(y => y.IalIdSourceType == EnumsHelper.GetKeyValue(InspectionSource.MonitorInspectionCategoryRank)))
                {
                    InspectionAttributeDetails selectedAttribute = Detail.Entity.AttributeDetail.FirstOrDefault(y => y.IalIdSourceType == EnumsHelper.GetKeyValue(InspectionSource.MonitorInspectionCategoryRank));
                    if (selectedAttribute != null)
                    {
                        // For example, a cleared rank group leaves IalParam1 null and flags the
                        // row deleted; choosing group G later writes G and clears the flag.
                        selectedAttribute.IalParam1 = RankId;
                        selectedAttribute.IndDeleted = string.IsNullOrWhiteSpace(RankId);
                    }
                }
                else
                {
                    InspectionAttributeDetails selectedAttribute = new InspectionAttributeDetails
                    {
                        VesId = _vesselId,
                        VstId = _inspectionId,
                        IalIdSourceType = EnumsHelper.GetKeyValue(InspectionSource.MonitorInspectionCategoryRank),
                        IndSourceId = Detail.DefId,
                        IalParam1 = RankId
                    };
                    Detail.Entity.AttributeDetail.Add(selectedAttribute);
                }
                // The chapter reference id is copied into the finding only when one is selected,
                // so an earlier IcrId is kept otherwise.
                if (SelectedInspectionChapterReference != null && SelectedInspectionChapterReference.Entity != null && !string.IsNullOrWhiteSpace(SelectedInspectionChapterReference.Entity.IcrId))
                {
                    Detail.IcrId = SelectedInspectionChapterReference.Entity.IcrId;
                }
            }

        }
        /// <summary>
        /// Uploads under the saved finding's id and the vessel. Nothing is uploaded when no vessel
        /// id was passed in.
        /// </summary>
        private async Task SaveAttachments(string sourceId)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                AddIsBusy();
                try
                {
                    await Items.UploadAttachments(_vesselId, sourceId, DocumentCategory.Inspections);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Only entries whose LookupCode is the category code become categories. A reply without
        /// any, or a cancelled call, leaves CategoryList as it was.
        /// </summary>
        private async Task GetInspectionMaintainerAttribute(CancellationToken token)
        {
            AddIsBusy();
            List<InspectionMaintainerAttributeDetail> response = null;
            List<InspectionMaintainerAttribute> request = new List<InspectionMaintainerAttribute>
            {
                InspectionMaintainerAttribute.MonitorInspectionCategory
            };
            try
            {
                response = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (response != null && response.Any(x=>x.LookupCode== EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.MonitorInspectionCategory)))
            {
                CategoryList = new List<InspectionFindingCategoryViewModel>(
                    response.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(InspectionMaintainerAttribute.MonitorInspectionCategory))
                    .Select(x => new InspectionFindingCategoryViewModel(NavigationContext, x, false)));
            }
            // On the first refresh this runs before Detail is set, so at that point it clears the
            // selection; RefreshAsync calls it again after assigning Detail.
            SetFindingCategory();
        }

        /// <summary>
        /// Selects the category whose IalId equals the finding's IalIdCategory and clears the
        /// selection otherwise. Equals is called on each category's IalId, so each needs a non-null
        /// IalId. When the saved id is missing and a category was selected before, the setter's
        /// follow-up writes null into IalIdCategory.
        /// </summary>
        private void SetFindingCategory()
        {
            if (Detail != null && !string.IsNullOrWhiteSpace(Detail.IalIdCategory) && CategoryList != null && CategoryList.Any(x => x.IalId.Equals(Detail.IalIdCategory)))
                SelectedCategory = CategoryList.FirstOrDefault(x => x.IalId.Equals(Detail.IalIdCategory));
            else
                SelectedCategory = null;
        }

        /// <summary>
        /// Runs after the selected category's subcategories load. When DefPIF is present in the
        /// list, it decides the tick; otherwise the stored attribute rows do. Either way the count
        /// is refreshed.
        /// </summary>
        private void SetFindingSubCategory()
        {
            if (_selectedCategory != null && _selectedCategory.SubCategoryList != null && Detail != null)
            {
                if (Detail != null && !string.IsNullOrWhiteSpace(Detail.DefPIF) && _selectedCategory.SubCategoryList.Any(x => x.Entity.IalId.Equals(Detail.DefPIF)))
                {
                    // FirstOrDefault with an assigning predicate ticks only the first match.
                    // DefPIF takes precedence over the stored attribute rows.
                    SelectedCategory.SubCategoryList.Where(area => area.Entity.IalId == Detail.DefPIF).FirstOrDefault(selectedArea => selectedArea.IsSelected = true);
                }
                else if (Detail.Entity != null)
                {
                    if (Detail.Entity.AttributeDetail != null && Detail.Entity.AttributeDetail.Any(x => _selectedCategory.SubCategoryList.Any(area => area.Entity != null && area.Entity.IalId == x.IalId)))
                    {
                        Detail.Entity.AttributeDetail.ForEach(x =>
                        {
                            if (_selectedCategory.SubCategoryList.Any(area => area.Entity != null && area.Entity.IalId == x.IalId))
                            {
                                // Every subcategory that matches a stored attribute row is ticked.
                                _selectedCategory.SubCategoryList.Where(area => area.Entity != null && area.Entity.IalId == x.IalId).ForEach(selectedArea => selectedArea.IsSelected = true);
                            }
                        });
                    }
                }
                SetSelectedColumnsNumber();
            }
        }

        /// <summary>
        /// Order matters: the category id is recorded first, then the rank group is restored or
        /// cleared, and last the subcategories load and the stored ticks are applied.
        /// </summary>
        private async Task OnSelectedCategoryChanged()
        {
            if (Detail != null)
                Detail.IalIdCategory = _selectedCategory != null ? _selectedCategory.IalId : null;
            // For example, with the human category and a rank row whose IalParam1 is G, _rankId
            // becomes G and the group with id G is selected. Any other category clears both.
            if (IsHumanCategorySelected && Detail.Entity != null && Detail.Entity.AttributeDetail != null && Detail.Entity.AttributeDetail.Any(x => x.IalIdSourceType == EnumsHelper.GetKeyValue(InspectionSource.MonitorInspectionCategoryRank)))
            {
                InspectionAttributeDetails detail = Detail.Entity.AttributeDetail.FirstOrDefault(x => x.IalIdSourceType == EnumsHelper.GetKeyValue(InspectionSource.MonitorInspectionCategoryRank));
                // The field is set directly, so loading the stored rank group does not mark the
                // tab dirty.
                _rankId = detail.IalParam1;
                RankGroupList.SelectedItem = RankGroupList.FirstOrDefault(x => x.RankGroupId == detail.IalParam1);
            }
            else
            {
                // Using the property here marks the tab dirty and clears the rank group for
                // non-human categories.
                RankId = null;
                RankGroupList.SelectedItem = null;
            }
            if (_selectedCategory != null)
            {
                AddIsBusy();
                try
                {
                    await _selectedCategory.InitialiseSubCategoryList();
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                    // This runs in finally, so stored subcategory ticks are applied even if
                    // loading was cancelled.
                    SetFindingSubCategory();
                }
            }
        }

        private async Task GetInspectionIsmCodeByViqId()
        {

            AddIsBusy();
            // Uses the tab's current token, unlike the save and PSC calls.
            CancellationToken token = this.GetCurrentCancellationToken();
            // This expects a selected question to carry a non-null Entity.
            string viqId = _selectedQuestion != null ? _selectedQuestion.Entity.ViqId : null;
            List<InspectionIsmCodeResponse> response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(viqId))
                    response = await VMService.DataService.VesselServiceCoreAPI.GetInspectionIsmCodeByViqId(viqId, token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }
            // The list is replaced even when no ViqId was given or the call was cancelled, leaving
            // it null.
            ISMList = response;

            // The saved ISM code is reselected only if it is still in the new list.
            if (Detail != null && !string.IsNullOrWhiteSpace(Detail.DefISMCode) && ISMList != null && ISMList.Any(x => x.IsmId.Equals(Detail.DefISMCode)))
                SelectedISM = ISMList.FirstOrDefault(x => x.IsmId.Equals(Detail.DefISMCode));
            else
                SelectedISM = null;
        }
        /// <summary>
        /// Handler of SubCategoryListCommand. Every run recounts, marks the tab dirty and calls the
        /// dialog callback, even when the count is unchanged.
        /// </summary>
        private void SubCategoryList()
        {
            SetSelectedColumnsNumber();
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// For example, ticking two of five subcategories gives 2. With no category or no
        /// subcategory list, the previous count is kept.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (SelectedCategory != null && SelectedCategory.SubCategoryList != null)
            {
                // The number shown is how many subcategories are currently ticked.
                SubCategoryItemsCount = SelectedCategory.SubCategoryList.Where(x => x.IsSelected).Count();
            }
        }
        private async Task GetRankGroups(CancellationToken token)
        {
            // The collection and its selection callback are created only once.
            if (RankGroupList == null)
                RankGroupList = new SpecialisedObservableCollection<CrewRankGroupsViewModel>(NavigationContext)
                {
                    OnSelectedItemChanged = OnSelectedFindingRankGroupChanged
                };
            List<CrewRankGroups> crewRankGroupList = new List<CrewRankGroups>();
            // Inactive groups are requested too, so a finding saved against a group that is now
            // inactive can still have that group selected when it is restored.
            CrewRankGroupsRequest request = new CrewRankGroupsRequest {FetchIsRequiredForOmv=true,FetchInActiveGroups=true}; 
            AddIsBusy();
            try
            {
                crewRankGroupList = await VMService.DataService.VesselOnboardCrewService.GetCrewRankGroups(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (crewRankGroupList != null && crewRankGroupList.Any())
            {
                RankGroupList.AddRange(crewRankGroupList.Select(item => new CrewRankGroupsViewModel(item, NavigationContext, false)));
            }
        }
        private void OnSelectedFindingRankGroupChanged(CrewRankGroupsViewModel selectedItem)
        {
            // RankId holds a rank group id, and clearing the selection sets it to null.
            RankId = selectedItem?.RankGroupId;
        }
        #endregion Methods

        #region Dispose
        /// <summary>
        /// The detail passed to the constructor is cleaned up here as well, so the caller must not
        /// use it after this tab is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            // Child view models that have their own Cleanup are cleaned first, plain lists are
            // cleared, and fields are set to null. Fields are written directly, so no change
            // notices are raised, except for RankLookup and RankGroupList, which go through their
            // setters.
            if (_detail != null)
            {
                _detail.Cleanup();
                _detail = null;
            }
            if (_inspectionTypeAttributeDetail != null)
            {
                _inspectionTypeAttributeDetail = null;
            }
            if (_selectedQuestion != null)
            {
                _selectedQuestion.Cleanup();
                _selectedQuestion = null;
            }
            if (_questionLookup != null)
            {
                _questionLookup.Cleanup();
                _questionLookup = null;
            }
            if (_inspectionRefLookup != null)
            {
                _inspectionRefLookup.Cleanup();
                _inspectionRefLookup = null;
            }
            if (_selectedInspectionChapterReference != null)
            {
                _selectedInspectionChapterReference.Cleanup();
                _selectedInspectionChapterReference = null;
            }
            if (_hierarchyExplorer != null)
            {
                _hierarchyExplorer.Cleanup();
                _hierarchyExplorer = null;
            }
            if (_findingTypes != null)
            {
                _findingTypes.Clear();
                _findingTypes = null;
            }
            if (_categoryList != null)
            {
                _categoryList.ForEach(x => x.Cleanup());
                _categoryList.Clear();
                _categoryList = null;
            }
            if (_selectedCategory != null)
            {
                _selectedCategory.Cleanup();
                _selectedCategory = null;
            }
            if (_selectedFindingType != null)
            {
                _selectedFindingType = null;
            }
            if (_responsibilityList != null)
            {
                _responsibilityList.Clear();
                _responsibilityList = null;
            }
            if (RankLookup != null)
            {
                RankLookup.Cleanup();
                RankLookup = null;
            }
            if (RankGroupList != null)
            {
                RankGroupList.Cleanup();
                RankGroupList = null;
            }
            if (_roleList != null)
            {
                _roleList.Clear();
                _roleList = null;
            }
            if (_selectedRole != null)
            {
                _selectedRole = null;
            }
            if (_riskAssessmentAreas != null)
            {
                _riskAssessmentAreas.Clear();
                _riskAssessmentAreas = null;
            }
            if (_actualRiskList != null)
            {
                _actualRiskList.Clear();
                _actualRiskList = null;
            }
            if (_selectedRisk != null)
            {
                _selectedRisk = null;
            }
            if (_actionCodes != null)
            {
                _actionCodes.Clear();
                _actionCodes = null;
            }
            if (_pscGroupCodes != null)
            {
                _pscGroupCodes.Clear();
                _pscGroupCodes = null;
            }
            if (_pscGroupCode != null)
            {
                _pscGroupCode = null;
            }
            if (_pscSubCodes != null)
            {
                _pscSubCodes = null;
            }
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }
            if (_selectedRiskAssessmentArea != null)
            {
                _selectedRiskAssessmentArea = null;
            }
            if (_pscSubCode != null)
            {
                _pscSubCode = null;
            }
            if (_actionCode != null)
            {
                _actionCode = null;
            }
            if (_reopenDetails != null)
            {
                _reopenDetails = null;
            }
            if (_iSMList != null)
            {
                _iSMList.Clear();
                _iSMList = null;
            }
            if (_selectedISM != null)
            {
                _selectedISM = null;
            }
            // The command is dropped, so a later read of SubCategoryListCommand would build a new
            // one.
            _subCategoryListCommand = null;
            base.Cleanup();
        }
        #endregion Dispose
    }
}
