/*
 * Builds a tree of view models over an InspectionRatingDetail entity and its ChildSectionRatings,
 * one node per section, sub-section or question, and exposes the entity's fields as bindable
 * properties. Each constructor calls OnInitialised, which derives comparison, answer, completeness
 * and tooltip state from the entity and then builds the child nodes. Because each child is
 * evaluated before UpdateParentSectionRatingIndications runs, the parent's counts and completeness
 * are rolled up from the bottom of the tree. After construction, SetOtherDetails must be called on
 * the root to push screen-wide context down to every node. The navigation commands read that
 * context to open the report detail or comment screens, and a comment reply returns through the
 * messenger keyed by the node's ID until Cleanup unregisters it.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Security;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Resource.Resources;

namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
    /// <summary>
    /// Entity-backed properties write through to Entity. Most derived flags have no setter and
    /// change only inside OnInitialised or UpdateParentSectionRatingIndications. Context fields are
    /// filled by SetOtherDetails or by the context properties at the end of the class.
    /// </summary>
    public class InspectionRatingDetailViewModel : BaseEntityWrapper<InspectionRatingDetail>
    {
        #region Private Variable

        /// <summary>
        /// Handed on unchanged to the report detail screen in its navigation parameters. It is
        /// filled by SetOtherDetails or the OnSaveAction property and cleared in Cleanup.
        /// </summary>
        private Action _onSaveAction;
        private string _vesselId;
        private string _inspectionId;
        /// <summary>
        /// Holds the list reference taken from SetOtherDetails, so every node it reaches shares the
        /// caller's list. It is used only to pick the previous inspection id from the entry with
        /// the latest FromDate.
        /// </summary>
        private List<HistoricalInspectionReportResponse> _historicalInspections;
        private string _templateId;
        private string _inspectionTypeId;
        private DateTime? _inspectionDate;
        private string _inspectionTypeName;
        private string _parentViewId;
        /// <summary>
        /// SetOtherDetails does not fill this; only the InspectionClosedDate property sets it.
        /// Navigation therefore passes null unless a caller sets it on this particular node.
        /// </summary>
        private DateTime? _inspectionClosedDate;
        private string _inspectionReportStatusId;
        private bool _isTemplateGradingScaleApplicable;
        private bool _isRootAndDirectCauseMandatory;

        private bool _isInspectionDeleted;

        private int? _vstVersionNo;

        /// <summary>
        /// Stays null when there is no entity. Otherwise OnInitialised assigns it: child view
        /// models for a parent, an empty collection for a leaf. Cleanup sets it back to null.
        /// </summary>
        private SpecialisedObservableCollection<InspectionRatingDetailViewModel> _childSectionRatings;

        /// <summary>
        /// A parent reads this flag from its direct children to set
        /// HasChildWithRatingBelowAgreedStandardScale.
        /// </summary>
        private bool _isCurrentRatingBelowGeneralStandardScale;

        private bool _isCurrentGeneralRatingBelowAverage;

        private bool _isCurrentGeneralRatingAboveAverage;

        //This flag is used to determine if there are children of this section rating with a current rating falling below the agreed standard scale value
        private bool _hasChildWithRatingBelowAgreedStandardScale;

        private bool _isExpanded;
        private bool _isParent;
        /// <summary>
        /// Only the roll-up sets this, so it stays 0 for a leaf. It counts direct children only,
        /// not deeper descendants.
        /// </summary>
        private int _totalChilds;
        /// <summary>
        /// Its meaning depends on the mode. In question mode it is the number of answered children;
        /// otherwise it is the number of children whose IsSectionComplete is true.
        /// </summary>
        private int _totalChildSectionRatingComplete;
        /// <summary>
        /// Computed only for leaves. A parent keeps the default false.
        /// </summary>
        private bool _isRatingCompleted;
        /// <summary>
        /// Set only for a leaf, where it copies the leaf's IsSectionComplete. It stays null on
        /// parents.
        /// </summary>
        private bool? _allRequiredChildSectionRatingCompleted;
        /// <summary>
        /// For a leaf, true when general or performance rating is required. For a parent, the
        /// roll-up replaces it with whether any direct child requires a rating.
        /// </summary>
        private bool _isSectionRatingRequired;
        /// <summary>
        /// Computed only in the leaf branch of OnInitialised. A parent keeps false.
        /// </summary>
        private bool _isRequiredRatingIncomplete;
        /// <summary>
        /// Combines the parameters' accessibility with the deleted state. It is forwarded as
        /// AreAccessible to the screens opened from this node.
        /// </summary>
        private bool _areButtonsAccessible;
        /// <summary>
        /// The parent assigns this after the child's constructor has returned, so it is still null
        /// while the child's OnInitialised runs.
        /// </summary>
        private InspectionRatingDetailViewModel _parentSectionRating;

        //Show value with data formatting
        private string _totalChildsStringValue;
        private string _totalChildSectionRatingCompleteStringValue;

        /// <summary>
        /// Three states: null when no findings are required; otherwise true or false for whether
        /// the section has at least one finding.
        /// </summary>
        private bool? _requiredFindingsAdded;
        /// <summary>
        /// SetOtherDetails passes the same object to every node. When it is present, its
        /// InspectionDate takes precedence over _inspectionDate in navigation parameters.
        /// </summary>
        private VesselInspectionItemViewModel _inspection;

        /// <summary>
        /// Three states: true for complete, false for incomplete, and null when there is nothing to
        /// judge, which hides the icon.
        /// </summary>
        private bool? _isSectionComplete;

        private KPI _kpiSectionComplete;

        /// <summary>
        /// Built with both assignment and appending, so earlier fragments can remain in it.
        /// OnInitialised trims it once after building it.
        /// </summary>
        private string _toolTipSection;

        private bool _showSectionCompleteIcon;


        /// <summary>
        /// Holds the question text for a question and the section name for anything else.
        /// </summary>
        private string _sectionOrQuestionName;

        /// <summary>
        /// Decides whether OnInitialised uses question-based completeness (photographs and required
        /// answers) or rating-based completeness for this node.
        /// </summary>
        private bool? _sectionHasQuestions;

        private bool _isSubSection;

        /// <summary>
        /// In question mode this counts every direct child, sub-sections included, not just
        /// questions.
        /// </summary>
        private int _totalSectionQuestions;

        private string _totalSectionQuestionsStringValue;

        private int _totalAnsweredQuestions;

        private string _totalAnsweredQuestionsStringValue;

        /// <summary>
        /// For a question, whether it has an answer. For a non-question leaf in question mode,
        /// forced to true. For a parent, the roll-up replaces it with whether all children are
        /// answered.
        /// </summary>
        private bool? _isQuestionAnswered;

        private bool _isTextAnswer;

        /// <summary>
        /// Only the constructors that take showQuestion set this before OnInitialised. The other
        /// constructors leave it false while the flags and children are computed.
        /// </summary>
        private bool _showQuestions;

        private bool _isSectionNameClickable;

        private bool _hasQuestionRemark;

        private bool _hasAnswerComment;

        private bool _hasLastInspectionAnswerComment;

        private bool _hasSecondLastInspectionAnswerComment;

        private bool _isLastInspectionQuestionAnswered;

        private bool _isSecondLastInspectionQuestionAnswered;

        private bool _showRiskRatingValue;

        private bool _showLastRiskRatingValue;

        private bool _showSecondLastRiskRatingValue;

        /// <summary>
        /// Null unless the item is a required question, or a non-question node flagged
        /// SectionHasRequiredQuestion.
        /// </summary>
        private bool? _isRequiredQuestionAnswered;

        /// <summary>
        /// The commands are created lazily on first read and dropped in Cleanup.
        /// </summary>
        private RelayCommand _navigateInspectionDetailsCommand;

        private RelayCommand<bool> _navigateSectionLevelDetailsCommand;

        private RelayCommand<bool> _viewSectionLevelDetailsCommand;

        private RelayCommand _updateCommentCommand;

        #endregion

        #region Properities

        /// <summary>
        /// Pattern shared by every entity-backed property down to SectionDescription. A write with
        /// no entity is dropped without notification. A differing value is stored and
        /// AddConditionalIsDirty is called. Change notification is raised whenever the entity
        /// exists, even for an equal value. None of these setters recompute the derived flags.
        /// </summary>
        public string VisId
        {
            get => Entity?.VisId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VisId, value))
                    {
                        Entity.VisId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VisId);
                }
            }
        }

        public string ParentVisId
        {
            get => Entity?.ParentVisId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentVisId, value))
                    {
                        Entity.ParentVisId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentVisId);
                }
            }
        }

        public string SecId
        {
            get => Entity?.SecId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecId, value))
                    {
                        Entity.SecId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SecId);
                }
            }
        }

        public string ParentSecId
        {
            get => Entity?.ParentSecId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentSecId, value))
                    {
                        Entity.ParentSecId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentSecId);
                }
            }
        }

        public string PtrId
        {
            get => Entity?.PtrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
        /// For non-questions, OnInitialised copies this into SectionOrQuestionName. A later edit
        /// here does not update that copy.
        /// </summary>
        public string SectionName
        {
            get => Entity?.SectionName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionName, value))
                    {
                        Entity.SectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionName);
                }
            }
        }

        public string ParentSectionName
        {
            get => Entity?.ParentSectionName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentSectionName, value))
                    {
                        Entity.ParentSectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentSectionName);
                }
            }
        }

        /// <summary>
        /// For a question, OnInitialised has already replaced this with the reference or sequence
        /// number when either exists, so reads return that value rather than the entity's original
        /// code.
        /// </summary>
        public string CodeNo
        {
            get => Entity?.CodeNo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CodeNo, value))
                    {
                        Entity.CodeNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CodeNo);
                }
            }
        }

        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// The agreed standard. A node whose current value falls below it also flags its parent
        /// through HasChildWithRatingBelowAgreedStandardScale.
        /// </summary>
        public decimal? GeneralStandardScaleValue
        {
            get => Entity?.GeneralStandardScaleValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralStandardScaleValue, value))
                    {
                        Entity.GeneralStandardScaleValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneralStandardScaleValue);
                }
            }
        }

        /// <summary>
        /// The below-average and above-average flags compare against this value only.
        /// GeneralSecondAverageValue is carried but not read by them.
        /// </summary>
        public decimal? GeneralFirstAverageValue
        {
            get => Entity?.GeneralFirstAverageValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralFirstAverageValue, value))
                    {
                        Entity.GeneralFirstAverageValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneralFirstAverageValue);
                }
            }
        }


        /// <summary>
        /// Boolean entity properties read as false when there is no entity, through the
        /// null-coalescing default.
        /// </summary>
        public bool GeneralPreviousReportCouldNotInspect
        {
            get => Entity?.GeneralPreviousReportCouldNotInspect ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralPreviousReportCouldNotInspect, value))
                    {
                        Entity.GeneralPreviousReportCouldNotInspect = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneralPreviousReportCouldNotInspect);
                }
            }
        }

        public decimal? GeneralSecondAverageValue
        {
            get => Entity?.GeneralSecondAverageValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralSecondAverageValue, value))
                    {
                        Entity.GeneralSecondAverageValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneralSecondAverageValue);
                }
            }
        }

        public bool GeneralSecondLastReportCouldNotInspect
        {
            get => Entity?.GeneralSecondLastReportCouldNotInspect ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralSecondLastReportCouldNotInspect, value))
                    {
                        Entity.GeneralSecondLastReportCouldNotInspect = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneralSecondLastReportCouldNotInspect);
                }
            }
        }

        /// <summary>
        /// Together with OperationalCurrentReportValue and CouldNotInspect, a non-null value here
        /// is what makes an otherwise unconstrained leaf count as complete.
        /// </summary>
        public decimal? GeneralCurrentReportValue
        {
            get => Entity?.GeneralCurrentReportValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralCurrentReportValue, value))
                    {
                        Entity.GeneralCurrentReportValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneralCurrentReportValue);
                }
            }
        }

        public string CurrentPerformanceRatingDescription
        {
            get => Entity?.CurrentPerformanceRatingDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentPerformanceRatingDescription, value))
                    {
                        Entity.CurrentPerformanceRatingDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentPerformanceRatingDescription);
                }
            }
        }

        /// <summary>
        /// A leaf's rating counts as completed without this value unless
        /// IsPerformanceRatingRequired is true.
        /// </summary>
        public decimal? OperationalCurrentReportValue
        {
            get => Entity?.OperationalCurrentReportValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalCurrentReportValue, value))
                    {
                        Entity.OperationalCurrentReportValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalCurrentReportValue);
                }
            }
        }

        public string GeneralCurrentReportGrade
        {
            get => Entity?.GeneralCurrentReportGrade;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralCurrentReportGrade, value))
                    {
                        Entity.GeneralCurrentReportGrade = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneralCurrentReportGrade);
                }
            }
        }

        /// <summary>
        /// The completeness logic does not read this. RequiredFindingsAdded uses
        /// SectionFindingsCount instead.
        /// </summary>
        public int? TotalFindings
        {
            get => Entity?.TotalFindings;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalFindings, value))
                    {
                        Entity.TotalFindings = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalFindings);
                }
            }
        }

        public int? TotalTechnicalDefects
        {
            get => Entity?.TotalTechnicalDefects;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalTechnicalDefects, value))
                    {
                        Entity.TotalTechnicalDefects = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalTechnicalDefects);
                }
            }
        }

        public int? TotalAttachmentCount
        {
            get => Entity?.TotalAttachmentCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAttachmentCount, value))
                    {
                        Entity.TotalAttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalAttachmentCount);
                }
            }
        }

        /// <summary>
        /// Takes priority in both the rating check and the icon. A leaf with this set counts its
        /// rating as completed and shows the positive icon, whatever its other requirements hold.
        /// </summary>
        public bool CouldNotInspect
        {
            get => Entity?.CouldNotInspect ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CouldNotInspect, value))
                    {
                        Entity.CouldNotInspect = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CouldNotInspect);
                }
            }
        }

        /// <summary>
        /// Fallback source for a question's CodeNo. It is formatted with the current culture, e.g.
        /// 3.0 gives "3.0" where the decimal separator is a dot.
        /// </summary>
        public decimal? SequenceNumber
        {
            get => Entity?.SequenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

        /// <summary>
        /// UpdateCommentCommand opens the comment screen with this as the starting text. The reply
        /// comes back through UpdateRemarks, not through this setter.
        /// </summary>
        public string Remarks
        {
            get => Entity?.Remarks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        public int HierarchyLevel
        {
            get => Entity?.HierarchyLevel ?? default(int);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HierarchyLevel, value))
                    {
                        Entity.HierarchyLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HierarchyLevel);
                }
            }
        }

        public string IssId
        {
            get => Entity?.IssId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IssId, value))
                    {
                        Entity.IssId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IssId);
                }
            }
        }

        /// <summary>
        /// Only the value true counts as required. Null and false behave alike in every check in
        /// this class, and the same holds for IsPerformanceRatingRequired.
        /// </summary>
        public bool? IsGeneralRatingRequired
        {
            get => Entity?.IsGeneralRatingRequired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsGeneralRatingRequired, value))
                    {
                        Entity.IsGeneralRatingRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsGeneralRatingRequired);
                }
            }
        }

        public bool? IsPerformanceRatingRequired
        {
            get => Entity?.IsPerformanceRatingRequired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPerformanceRatingRequired, value))
                    {
                        Entity.IsPerformanceRatingRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPerformanceRatingRequired);
                }
            }
        }

        /// <summary>
        /// If either this or IsPerformanceRatingFindingRequired is true, RequiredFindingsAdded
        /// becomes non-null.
        /// </summary>
        public bool? IsGeneralRatingFindingRequired
        {
            get => Entity?.IsGeneralRatingFindingRequired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsGeneralRatingFindingRequired, value))
                    {
                        Entity.IsGeneralRatingFindingRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsGeneralRatingFindingRequired);
                }
            }
        }

        /// <summary>
        /// Only a parent section's question-mode roll-up reads this. A leaf judges photographs by
        /// RequiredPhotographAttached alone.
        /// </summary>
        public bool? IsPhotographRequired
        {
            get => Entity?.IsPhotographRequired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPhotographRequired, value))
                    {
                        Entity.IsPhotographRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPhotographRequired);
                }
            }
        }

        /// <summary>
        /// In a node's own checks, null means not applicable and only false counts against
        /// completeness. The section roll-up instead treats null as missing for a child whose
        /// IsPhotographRequired is true.
        /// </summary>
        public bool? RequiredPhotographAttached
        {
            get => Entity?.RequiredPhotographAttached;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequiredPhotographAttached, value))
                    {
                        Entity.RequiredPhotographAttached = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequiredPhotographAttached);
                }
            }
        }

        public bool? IsPerformanceRatingFindingRequired
        {
            get => Entity?.IsPerformanceRatingFindingRequired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPerformanceRatingFindingRequired, value))
                    {
                        Entity.IsPerformanceRatingFindingRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPerformanceRatingFindingRequired);
                }
            }
        }

        /// <summary>
        /// Marks a top-level section. It is not clickable, and in question mode its completeness is
        /// rolled up from its children's photographs and required answers.
        /// </summary>
        public bool IsSection
        {
            get => Entity?.IsSection ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSection, value))
                    {
                        Entity.IsSection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSection);
                }
            }
        }

        /// <summary>
        /// If either this or IsHierarchySubSection is set, IsSubSection becomes true.
        /// </summary>
        public bool IsUserDefinedSubSection
        {
            get => Entity?.IsUserDefinedSubSection ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsUserDefinedSubSection, value))
                    {
                        Entity.IsUserDefinedSubSection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsUserDefinedSubSection);
                }
            }
        }

        public bool IsHierarchySubSection
        {
            get => Entity?.IsHierarchySubSection ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsHierarchySubSection, value))
                    {
                        Entity.IsHierarchySubSection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHierarchySubSection);
                }
            }
        }

        /// <summary>
        /// Checked alongside IsParent. With this set, a node counts as non-leaf for clickability
        /// and for the question-mode answered default, even when no child ratings were loaded.
        /// </summary>
        public bool HasChildNodes
        {
            get => Entity?.HasChildNodes ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasChildNodes, value))
                    {
                        Entity.HasChildNodes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasChildNodes);
                }
            }
        }

        /// <summary>
        /// Switches OnInitialised to question handling: the displayed name, CodeNo, the answered
        /// and comment flags, and the required-answer state.
        /// </summary>
        public bool IsQuestion
        {
            get => Entity?.IsQuestion ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsQuestion, value))
                    {
                        Entity.IsQuestion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsQuestion);
                }
            }
        }


        public string VsdId
        {
            get => Entity?.VsdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VsdId, value))
                    {
                        Entity.VsdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VsdId);
                }
            }
        }

        public string SdlId
        {
            get => Entity?.SdlId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SdlId, value))
                    {
                        Entity.SdlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SdlId);
                }
            }
        }

        public string Question
        {
            get => Entity?.Question;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Question, value))
                    {
                        Entity.Question = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Question);
                }
            }
        }

        /// <summary>
        /// Compared with the key of QuestionAnswerType.Text to decide whether answers are tested as
        /// HTML or as plain strings.
        /// </summary>
        public string AnswerTypeId
        {
            get => Entity?.AnswerTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnswerTypeId, value))
                    {
                        Entity.AnswerTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AnswerTypeId);
                }
            }
        }

        public string Answer
        {
            get => Entity?.Answer;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Answer, value))
                    {
                        Entity.Answer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Answer);
                }
            }
        }

        public string AnswerComment
        {
            get => Entity?.AnswerComment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AnswerComment, value))
                    {
                        Entity.AnswerComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AnswerComment);
                }
            }
        }

        public string QuestionRemarks
        {
            get => Entity?.QuestionRemarks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuestionRemarks, value))
                    {
                        Entity.QuestionRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionRemarks);
                }
            }
        }

        public string LastInspectionAnswer
        {
            get => Entity?.LastInspectionAnswer;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastInspectionAnswer, value))
                    {
                        Entity.LastInspectionAnswer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastInspectionAnswer);
                }
            }
        }

        public string LastInspectionAnswerComment
        {
            get => Entity?.LastInspectionAnswerComment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastInspectionAnswerComment, value))
                    {
                        Entity.LastInspectionAnswerComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastInspectionAnswerComment);
                }
            }
        }

        public string SecondLastInspectionAnswer
        {
            get => Entity?.SecondLastInspectionAnswer;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecondLastInspectionAnswer, value))
                    {
                        Entity.SecondLastInspectionAnswer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SecondLastInspectionAnswer);
                }
            }
        }

        public string SecondLastInspectionAnswerComment
        {
            get => Entity?.SecondLastInspectionAnswerComment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecondLastInspectionAnswerComment, value))
                    {
                        Entity.SecondLastInspectionAnswerComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SecondLastInspectionAnswerComment);
                }
            }
        }

        public string QuestionReferenceNumber
        {
            get => Entity?.QuestionReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuestionReferenceNumber, value))
                    {
                        Entity.QuestionReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionReferenceNumber);
                }
            }
        }

        public bool? HasAttachmentAddedForSection
        {
            get => Entity?.HasAttachmentAddedForSection;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasAttachmentAddedForSection, value))
                    {
                        Entity.HasAttachmentAddedForSection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasAttachmentAddedForSection);
                }
            }
        }

        /// <summary>
        /// Shown only when the section's risk rating applies and the value is not null. The last
        /// and second-last risk values follow the same rule.
        /// </summary>
        public decimal? RiskRatingValue
        {
            get => Entity?.RiskRatingValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RiskRatingValue, value))
                    {
                        Entity.RiskRatingValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskRatingValue);
                }
            }
        }

        public decimal? SecondLastInspectionRiskRatingValue
        {
            get => Entity?.SecondLastInspectionRiskRatingValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecondLastInspectionRiskRatingValue, value))
                    {
                        Entity.SecondLastInspectionRiskRatingValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SecondLastInspectionRiskRatingValue);
                }
            }
        }

        public decimal? LastInspectionRiskRatingValue
        {
            get => Entity?.LastInspectionRiskRatingValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastInspectionRiskRatingValue, value))
                    {
                        Entity.LastInspectionRiskRatingValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastInspectionRiskRatingValue);
                }
            }
        }

        public bool IsSectionRiskRatingApplicable
        {
            get => Entity?.IsSectionRiskRatingApplicable ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSectionRiskRatingApplicable, value))
                    {
                        Entity.IsSectionRiskRatingApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSectionRiskRatingApplicable);
                }
            }
        }

        /// <summary>
        /// For a non-question node, this makes IsRequiredQuestionAnswered copy
        /// AllRequiredQuestionAnswered. Without it, that flag stays null.
        /// </summary>
        public bool SectionHasRequiredQuestion
        {
            get => Entity?.SectionHasRequiredQuestion ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionHasRequiredQuestion, value))
                    {
                        Entity.SectionHasRequiredQuestion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionHasRequiredQuestion);
                }
            }
        }

        public bool AllRequiredQuestionAnswered
        {
            get => Entity?.AllRequiredQuestionAnswered ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllRequiredQuestionAnswered, value))
                    {
                        Entity.AllRequiredQuestionAnswered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllRequiredQuestionAnswered);
                }
            }
        }

        public bool IsQuestionRequired
        {
            get => Entity?.IsQuestionRequired ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsQuestionRequired, value))
                    {
                        Entity.IsQuestionRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsQuestionRequired);
                }
            }
        }

        /// <summary>
        /// A count above zero satisfies the findings requirement. When findings are required, 0
        /// leaves RequiredFindingsAdded false.
        /// </summary>
        public int? SectionFindingsCount
        {
            get => Entity?.SectionFindingsCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionFindingsCount, value))
                    {
                        Entity.SectionFindingsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionFindingsCount);
                }
            }
        }

        public int? SectionAttachmentsCount
        {
            get => Entity?.SectionAttachmentsCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionAttachmentsCount, value))
                    {
                        Entity.SectionAttachmentsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionAttachmentsCount);
                }
            }
        }

        public string SectionDescription
        {
            get => Entity?.SectionDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionDescription, value))
                    {
                        Entity.SectionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionDescription);
                }
            }
        }

        /// <summary>
        /// When set, CanExecute returns false for all three navigation commands, and the comment
        /// screen opens without access.
        /// </summary>
        public bool IsInspectionDeleted
        {
            get { return _isInspectionDeleted; }
            set { Set(() => IsInspectionDeleted, ref _isInspectionDeleted, value); }
        }

        /// <summary>
        /// Replacing the collection does not rerun the roll-up. The parent's counts and
        /// completeness stay as they were computed at construction.
        /// </summary>
        public SpecialisedObservableCollection<InspectionRatingDetailViewModel> ChildSectionRatings
        {
            get { return _childSectionRatings; }
            set { Set(() => ChildSectionRatings, ref _childSectionRatings, value); }
        }

        /// <summary>
        /// These read-only projections expose fields that OnInitialised and the roll-up fill. They
        /// have no setters because the values are derived.
        /// </summary>
        public bool IsCurrentRatingBelowGeneralStandardScale => _isCurrentRatingBelowGeneralStandardScale;

        public bool IsCurrentGeneralRatingBelowAverage => _isCurrentGeneralRatingBelowAverage;

        public bool IsCurrentGeneralRatingAboveAverage => _isCurrentGeneralRatingAboveAverage;

        public bool HasChildWithRatingBelowAgreedStandardScale => _hasChildWithRatingBelowAgreedStandardScale;

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        /// <summary>
        /// True only when the entity's child list is non-empty. It does not depend on
        /// HasChildNodes.
        /// </summary>
        public bool IsParent => _isParent;

        public int TotalChilds => _totalChilds;

        public int TotalChildSectionRatingComplete => _totalChildSectionRatingComplete;

        public bool IsRatingCompleted => _isRatingCompleted;

        public bool? AllRequiredChildSectionRatingCompleted => _allRequiredChildSectionRatingCompleted;

        public bool IsSectionRatingRequired => _isSectionRatingRequired;

        public bool IsRequiredRatingIncomplete => _isRequiredRatingIncomplete;

        /// <summary>
        /// Copied into the navigation parameters as AreAccessible. ViewSectionLevelDetails
        /// overrides it with false.
        /// </summary>
        public bool AreButtonsAccessible
        {
            get { return _areButtonsAccessible; }
            set { Set(() => AreButtonsAccessible, ref _areButtonsAccessible, value); }
        }

        public InspectionRatingDetailViewModel ParentSectionRating
        {
            get { return _parentSectionRating; }
            set { Set(() => ParentSectionRating, ref _parentSectionRating, value); }
        }

        public string TotalChildsStringValue => _totalChildsStringValue;

        public string TotalChildSectionRatingCompleteStringValue => _totalChildSectionRatingCompleteStringValue;

        public bool? RequiredFindingsAdded => _requiredFindingsAdded;

        public VesselInspectionItemViewModel Inspection
        {
            get { return _inspection; }
            set { Set(() => Inspection, ref _inspection, value); }
        }

        public bool? IsSectionComplete => _isSectionComplete;

        /// <summary>
        /// The icon state for the node. For a parent, the roll-up replaces the value set in
        /// OnInitialised, including the could-not-inspect icon.
        /// </summary>
        public KPI KpiSectionComplete
        {
            get { return _kpiSectionComplete; }
            set { Set(() => KpiSectionComplete, ref _kpiSectionComplete, value); }
        }

        public string ToolTipSection
        {
            get { return _toolTipSection; }
            set { Set(() => ToolTipSection, ref _toolTipSection, value); }
        }

        public bool ShowSectionCompleteIcon => _showSectionCompleteIcon;

        public string SectionOrQuestionName
        {
            get { return _sectionOrQuestionName; }
            set { Set(() => SectionOrQuestionName, ref _sectionOrQuestionName, value); }
        }

        public bool? SectionHasQuestions => _sectionHasQuestions;

        public bool IsSubSection => _isSubSection;

        public int TotalSectionQuestions => _totalSectionQuestions;

        public string TotalSectionQuestionsStringValue => _totalSectionQuestionsStringValue;

        public int TotalAnsweredQuestions => _totalAnsweredQuestions;

        public string TotalAnsweredQuestionsStringValue => _totalAnsweredQuestionsStringValue;

        public bool? IsQuestionAnswered => _isQuestionAnswered;

        public bool IsTextAnswer => _isTextAnswer;

        public bool ShowQuestions => _showQuestions;

        public bool IsSectionNameClickable => _isSectionNameClickable;

        public bool HasQuestionRemark => _hasQuestionRemark;

        public bool HasAnswerComment => _hasAnswerComment;

        public bool HasLastInspectionAnswerComment => _hasLastInspectionAnswerComment;

        public bool HasSecondLastInspectionAnswerComment => _hasSecondLastInspectionAnswerComment;

        public bool IsLastInspectionQuestionAnswered => _isLastInspectionQuestionAnswered;

        public bool IsSecondLastInspectionQuestionAnswered => _isSecondLastInspectionQuestionAnswered;

        public bool ShowRiskRatingValue => _showRiskRatingValue;

        public bool ShowLastRiskRatingValue => _showLastRiskRatingValue;

        public bool ShowSecondLastRiskRatingValue => _showSecondLastRiskRatingValue;

        public bool? IsRequiredQuestionAnswered => _isRequiredQuestionAnswered;

        /// <summary>
        /// Opens the report detail in view mode with this node's context. CanExecute returns false
        /// while the inspection is deleted.
        /// </summary>
        public RelayCommand NavigationInspectionDetailsCommand
        {
            get
            {
                return _navigateInspectionDetailsCommand
                       ?? (_navigateInspectionDetailsCommand = new RelayCommand(NavigationInspectionDetails, CanNavigationInspectionDetails));
            }
        }

        /// <summary>
        /// The bool argument selects the photos tab when true and the findings tab when false.
        /// </summary>
        public RelayCommand<bool> NavigationSectionLevelDetailsCommand
        {
            get
            {
                return _navigateSectionLevelDetailsCommand
                       ?? (_navigateSectionLevelDetailsCommand = new RelayCommand<bool>(NavigationSectionLevelDetails, CanNavigationSectionLevelDetails));
            }
        }

        /// <summary>
        /// Like the section-level navigation, but the detail screen is always opened without
        /// access.
        /// </summary>
        public RelayCommand<bool> ViewSectionLevelDetailsCommand
        {
            get
            {
                return _viewSectionLevelDetailsCommand
                       ?? (_viewSectionLevelDetailsCommand = new RelayCommand<bool>(ViewSectionLevelDetails, CanViewSectionLevelDetails));
            }
        }

        /// <summary>
        /// Has no CanExecute. Read-only access is handled instead by the AreAccessible value passed
        /// to the comment screen.
        /// </summary>
        public RelayCommand UpdateCommentCommand
        {
            get
            {
                return _updateCommentCommand
                       ?? (_updateCommentCommand = new RelayCommand(NavigateUpdateCommentView));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Gets whether the rating was built for the summary of its parent report.
        /// </summary>
        public bool FromParentSummary { get; private set; }

        /// <summary>
        /// Wraps a fresh empty entity and leaves _showQuestions false. The flags, and any children,
        /// are therefore computed in rating mode, and their values depend on the new entity's
        /// defaults.
        /// </summary>
        public InspectionRatingDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InspectionRatingDetail(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// The only constructor that sets FromParentSummary. It is also one of two that set
        /// _showQuestions before OnInitialised, which both the flags and the children's mode depend
        /// on.
        /// </summary>
        public InspectionRatingDetailViewModel(INavigationContext navigationContext, InspectionRatingDetail entity, bool showQuestion, bool isStartMarkingDirty = true, bool fromParentSummary = false) : base(entity, navigationContext, false, isStartMarkingDirty)
        {
            _showQuestions = showQuestion;
            FromParentSummary = fromParentSummary;
            RaisePropertyChanged(() => ShowQuestions);
            OnInitialised();
        }

        /// <summary>
        /// Like the constructor above, but over a fresh empty entity, with FromParentSummary left
        /// false.
        /// </summary>
        public InspectionRatingDetailViewModel(INavigationContext navigationContext, bool showQuestion, bool isStartMarkingDirty) : base(new InspectionRatingDetail(), navigationContext, true, isStartMarkingDirty)
        {
            _showQuestions = showQuestion;
            RaisePropertyChanged(() => ShowQuestions);
            OnInitialised();
        }

        /// <summary>
        /// Derives every display flag from the wrapped entity once, at construction. Later edits to
        /// the entity through the property setters do not recompute these flags, so a changed
        /// rating or answer is only reflected when the view model is rebuilt.
        /// </summary>
        private void OnInitialised()
        {
            // Listens for comment strings sent with this instance's ID as the token; the comment
            // screen opened by NavigateUpdateCommentView receives ID as ParentId, which is how the
            // reply finds its way back here. Cleanup must unregister with the same token.
            Messenger.Default.Register<string>(this, ID, UpdateRemarks);

            // With no entity, every derived flag keeps its default and ChildSectionRatings stays
            // null. The messenger registration above still takes place.
            if (Entity != null)
            {
                // Both values must be present; with either one null the flag keeps its default of
                // false rather than treating null as zero.
                if (GeneralCurrentReportValue != null && GeneralStandardScaleValue != null)
                {
                    // Example: a current value of 2 with a standard of 3 gives true; 3 with 3
                    // gives false.
                    _isCurrentRatingBelowGeneralStandardScale = GeneralCurrentReportValue < GeneralStandardScaleValue;
                    RaisePropertyChanged(() => IsCurrentRatingBelowGeneralStandardScale);
                }

                // Above-average is simply the negation of below-average, so a rating equal to the
                // average counts as above average.
                if (GeneralFirstAverageValue != null && GeneralCurrentReportValue != null)
                {
                    // Example: a current value of 3.5 against an average of 4 gives below true and
                    // above false.
                    _isCurrentGeneralRatingBelowAverage = GeneralCurrentReportValue < GeneralFirstAverageValue;
                    RaisePropertyChanged(() => IsCurrentGeneralRatingBelowAverage);

                    _isCurrentGeneralRatingAboveAverage = !IsCurrentGeneralRatingBelowAverage;
                    RaisePropertyChanged(() => IsCurrentGeneralRatingAboveAverage);
                }

                // Stays null when no findings are required, which the completeness checks below
                // treat as "not applicable" rather than "missing".
                if (Entity.IsGeneralRatingFindingRequired == true || Entity.IsPerformanceRatingFindingRequired == true)
                {
                    // Convert.ToInt32 maps a null count to 0, so a missing count reads as no
                    // findings added.
                    _requiredFindingsAdded = Convert.ToInt32(Entity.SectionFindingsCount) > 0; // That means, all Findings count for that section 
                    RaisePropertyChanged(() => RequiredFindingsAdded);
                }

                // When risk rating does not apply, all three Show flags stay false even if values
                // are present.
                if (Entity.IsSectionRiskRatingApplicable)
                {
                    _showRiskRatingValue = RiskRatingValue != null;
                    RaisePropertyChanged(() => ShowRiskRatingValue);

                    _showLastRiskRatingValue = LastInspectionRiskRatingValue != null;
                    RaisePropertyChanged(() => ShowLastRiskRatingValue);

                    _showSecondLastRiskRatingValue = SecondLastInspectionRiskRatingValue != null;
                    RaisePropertyChanged(() => ShowSecondLastRiskRatingValue);
                }

                // The clickability and roll-up branches below read this, so it must be set before
                // them.
                _isSubSection = IsUserDefinedSubSection || IsHierarchySubSection;
                RaisePropertyChanged(() => IsSubSection);

                // Reads the entity's child list, because the child view models are built only at
                // the end of this method.
                _isParent = Entity.ChildSectionRatings != null && Entity.ChildSectionRatings.Any();
                RaisePropertyChanged(() => IsParent);

                // Uses the property setter so the bound name is notified. Question and SectionName
                // are not tracked after this point.
                SectionOrQuestionName = IsQuestion ? Question : SectionName;

                // For questions, CodeNo is overwritten from the reference number, falling back to
                // the sequence number. This writes the entity directly, bypassing the setter, so
                // it neither marks the view model dirty nor raises CodeNo changed.
                if (IsQuestion)
                {
                    if (!string.IsNullOrWhiteSpace(Entity.QuestionReferenceNumber))
                    {
                        Entity.CodeNo = Entity.QuestionReferenceNumber;
                    }
                    else if (Entity.SequenceNumber != null)
                    {
                        Entity.CodeNo = Entity.SequenceNumber.ToString();
                    }

                    // Computed before the answered checks, because they branch on it.
                    _isTextAnswer = AnswerTypeId == QuestionAnswerType.Text.GetKeyValue();
                    RaisePropertyChanged(() => IsTextAnswer);

                    // Text answers are compared as HTML so that markup with no visible text counts
                    // as unanswered; other answer types only need a non-blank string.
                    if (_isTextAnswer)
                    {
                        _isQuestionAnswered = !SharedFunctions.CheckHTMLTextBlank(Answer);
                        _isLastInspectionQuestionAnswered = !SharedFunctions.CheckHTMLTextBlank(LastInspectionAnswer);
                        _isSecondLastInspectionQuestionAnswered = !SharedFunctions.CheckHTMLTextBlank(SecondLastInspectionAnswer);
                    }
                    else
                    {
                        _isQuestionAnswered = !string.IsNullOrWhiteSpace(Answer);
                        _isLastInspectionQuestionAnswered = !string.IsNullOrWhiteSpace(LastInspectionAnswer);
                        _isSecondLastInspectionQuestionAnswered = !string.IsNullOrWhiteSpace(SecondLastInspectionAnswer);
                    }

                    RaisePropertyChanged(() => IsQuestionAnswered);
                    RaisePropertyChanged(() => IsLastInspectionQuestionAnswered);
                    RaisePropertyChanged(() => IsSecondLastInspectionQuestionAnswered);

                    // This is set first for a question. The IsSection and IsSubSection branches
                    // below still run, so a question that also carries a sub-section flag can end
                    // up clickable.
                    _isSectionNameClickable = false;
                    RaisePropertyChanged(() => IsSectionNameClickable);

                    // Comments are tested with the same HTML blank check for every question,
                    // whatever its answer type.
                    _hasAnswerComment = !SharedFunctions.CheckHTMLTextBlank(AnswerComment);
                    RaisePropertyChanged(() => HasAnswerComment);

                    _hasLastInspectionAnswerComment = !SharedFunctions.CheckHTMLTextBlank(LastInspectionAnswerComment);
                    RaisePropertyChanged(() => HasLastInspectionAnswerComment);

                    _hasSecondLastInspectionAnswerComment = !SharedFunctions.CheckHTMLTextBlank(SecondLastInspectionAnswerComment);
                    RaisePropertyChanged(() => HasSecondLastInspectionAnswerComment);

                    _hasQuestionRemark = !SharedFunctions.CheckHTMLTextBlank(QuestionRemarks);
                    RaisePropertyChanged(() => HasQuestionRemark);

                    // Stays null for an optional question, so an unanswered optional question does
                    // not make its parent incomplete.
                    if (IsQuestionRequired)
                    {
                        // Example: a required question with a blank answer gets false here. In
                        // question mode, that false marks its parent section incomplete.
                        _isRequiredQuestionAnswered = _isQuestionAnswered;
                    }
                }
                else
                {
                    if (SectionHasRequiredQuestion)
                    {
                        // Taken straight from the entity's aggregate value for the section. No
                        // child is inspected here.
                        _isRequiredQuestionAnswered = AllRequiredQuestionAnswered;
                    }
                }

                RaisePropertyChanged(() => IsRequiredQuestionAnswered);

                // The inner test repeats the outer one, so the value is always true here; the flag
                // is therefore either true or null, never false.
                if (Entity.ChildSectionRatings != null && Entity.ChildSectionRatings.Any(x => x.IsQuestion))
                {
                    _sectionHasQuestions = Entity.ChildSectionRatings != null && Entity.ChildSectionRatings.Any(x => x.IsQuestion);
                    RaisePropertyChanged(() => SectionHasQuestions);
                }
                else
                {
                    _sectionHasQuestions = null;
                }

                // Top-level sections are never clickable. A sub-section is clickable when it holds
                // questions or is a leaf, but not when it holds only further sub-sections. Items
                // that are neither keep the value set earlier (false for questions, default false
                // otherwise).
                if (IsSection)
                {
                    _isSectionNameClickable = false;
                }
                else if (_isSubSection)
                {
                    if (_sectionHasQuestions != null && _sectionHasQuestions == true)
                    {
                        _isSectionNameClickable = true;
                    }
                    else if (HasChildNodes ||
                             IsParent)
                    {
                        _isSectionNameClickable = false;
                    }
                    else
                    {
                        _isSectionNameClickable = true;
                    }
                }

                RaisePropertyChanged(() => IsSectionNameClickable);

                // In question mode a leaf that is not a question counts as answered, so it does
                // not lower its parent's answered count.
                if (ShowQuestions)
                {
                    if (!HasChildNodes &&
                        !IsQuestion)
                    {
                        _isQuestionAnswered = true;
                    }
                }

                // For sections that hold questions, completeness depends only on photographs and
                // required answers. Null means neither applies, giving no completeness icon.
                if (_sectionHasQuestions == true)
                {
                    if (RequiredPhotographAttached == null &&
                        IsRequiredQuestionAnswered == null)
                    {
                        _isSectionComplete = null;
                    }
                    else
                    {
                        // Example: photograph null and required answers false gives false;
                        // photograph true and required answers null gives true.
                        _isSectionComplete = (RequiredPhotographAttached == null ||
                                              RequiredPhotographAttached == true) &&
                                             (IsRequiredQuestionAnswered == null ||
                                              IsRequiredQuestionAnswered == true);
                    }
                }
                else
                {
                    // A parent's completeness is recomputed from its children in
                    // UpdateParentSectionRatingIndications, so only leaves are evaluated here.
                    if (IsParent == false)
                    {
                        // Example: IsGeneralRatingRequired null with IsPerformanceRatingRequired
                        // true gives true.
                        _isSectionRatingRequired = IsGeneralRatingRequired == true || IsPerformanceRatingRequired == true;
                        RaisePropertyChanged(() => IsSectionRatingRequired);

                        // Parsed by C# precedence (&& binds tighter than ||): CouldNotInspect
                        // alone completes the rating; otherwise the general part is true unless
                        // general is required and missing, and the performance part requires
                        // OperationalCurrentReportValue only when performance rating is required.
                        // Example: general required with value 3, performance required with no
                        // value gives false.
                        _isRatingCompleted = CouldNotInspect ||
                                             (IsGeneralRatingRequired == true &&
                                              GeneralCurrentReportValue != null ||
                                              !(GeneralCurrentReportValue == null &&
                                                IsGeneralRatingRequired == true)) &&
                                             (IsPerformanceRatingRequired != true ||
                                              OperationalCurrentReportValue != null);
                        RaisePropertyChanged(() => IsRatingCompleted);

                        // Example: a required rating with nothing entered gives true. That later
                        // produces the mandatory-fields tooltip.
                        _isRequiredRatingIncomplete = _isSectionRatingRequired &&
                                                      !_isRatingCompleted;
                        RaisePropertyChanged(() => IsRequiredRatingIncomplete);

                        // When nothing is mandatory, a leaf counts as complete only once something
                        // has been entered (a rating or could-not-inspect); otherwise it stays
                        // null and shows no icon.
                        if (IsSectionRatingRequired == false &&
                            _requiredFindingsAdded == null &&
                            RequiredPhotographAttached == null &&
                            SectionHasRequiredQuestion == false)
                        {
                            _isSectionComplete = null;
                            // Example: a leaf with nothing required and a
                            // GeneralCurrentReportValue of 4 becomes true. With no values and
                            // CouldNotInspect false it stays null.
                            if (GeneralCurrentReportValue != null ||
                                OperationalCurrentReportValue != null ||
                                CouldNotInspect)
                            {
                                _isSectionComplete = true;
                            }
                        }
                        else
                        {
                            // Every applicable requirement must hold. Example: a completed rating
                            // where findings are required but none are added gives false.
                            _isSectionComplete = _isRatingCompleted &&
                                                 (_requiredFindingsAdded == null ||
                                                  _requiredFindingsAdded == true) &&
                                                 (RequiredPhotographAttached == null ||
                                                  RequiredPhotographAttached == true) && (SectionHasRequiredQuestion == false || SectionHasRequiredQuestion == true && AllRequiredQuestionAnswered);
                        }

                        RaisePropertyChanged(() => IsSectionComplete);
                    }
                }

                // Could-not-inspect wins over the computed completeness and always shows a
                // positive icon.
                if (CouldNotInspect)
                {
                    // For a parent, UpdateParentSectionRatingIndications replaces this KPI and
                    // tooltip with the rolled-up state.
                    KpiSectionComplete = KPI.SectionCompletePositive;
                    ToolTipSection = "Could not inspect.";
                    _showSectionCompleteIcon = true;
                }
                else if (IsSectionComplete == true)
                {
                    KpiSectionComplete = KPI.SectionComplete;
                    // A question is a leaf, so its IsSectionComplete comes from the rating branch
                    // above, not from its answer. The answer only affects the tooltip text here.
                    if (IsQuestion)
                    {
                        if (IsQuestionRequired &&
                            IsQuestionAnswered == true)
                        {
                            // Appended with += to a tooltip that starts out null, so this becomes
                            // the whole text. The result is trimmed below.
                            ToolTipSection += "Question is answered.";
                        }
                    }
                    else
                    {
                        ToolTipSection = "All required fields are completed in section.";
                    }

                    _showSectionCompleteIcon = true;
                }
                else if (IsSectionComplete == false)
                {
                    KpiSectionComplete = KPI.SectionNotComplete;
                    if (IsQuestion)
                    {
                        if (IsQuestionRequired &&
                            IsQuestionAnswered == false)
                        {
                            ToolTipSection += "Please answer the question.";
                        }
                    }
                    else
                    {
                        // Each applicable reason is appended, then trimmed below. Example: only
                        // missing findings and photographs give "Please add Findings. Please add
                        // required photographs."
                        if (IsRequiredRatingIncomplete)
                        {
                            ToolTipSection = "Ensure all mandatory fields are completed in order to complete report.";
                        }

                        if (_requiredFindingsAdded == false)
                        {
                            ToolTipSection += " Please add Findings.";
                        }

                        if (RequiredPhotographAttached == false)
                        {
                            ToolTipSection += " Please add required photographs.";
                        }

                        if (SectionHasRequiredQuestion && AllRequiredQuestionAnswered == false)
                        {
                            ToolTipSection += " Please answer all required questions.";
                        }
                    }

                    _showSectionCompleteIcon = true;
                }
                else
                {
                    // The tooltip is left unchanged, which for a freshly built node means null.
                    KpiSectionComplete = KPI.None;
                    _showSectionCompleteIcon = false;
                }

                RaisePropertyChanged(() => ShowSectionCompleteIcon);

                if (!string.IsNullOrWhiteSpace(ToolTipSection))
                {
                    ToolTipSection = ToolTipSection.Trim();
                }

                // Each child is built, and so fully evaluated, before
                // UpdateParentSectionRatingIndications reads the children's flags; this ordering
                // is what lets the roll-up work bottom-up through the tree.
                if (Entity.ChildSectionRatings != null && Entity.ChildSectionRatings.Any())
                {
                    // Each child receives this node's current _showQuestions and always starts
                    // marking dirty, whatever this node was given.
                    ChildSectionRatings = new SpecialisedObservableCollection<InspectionRatingDetailViewModel>(NavigationContext, Entity.ChildSectionRatings.Select(x => new InspectionRatingDetailViewModel(NavigationContext, x , _showQuestions, true) {ParentSectionRating = this}));
                    UpdateParentSectionRatingIndications();
                }
                else
                {
                    // Assigns an empty collection rather than null, so bindings and callers get an
                    // empty list for a leaf.
                    ChildSectionRatings = new SpecialisedObservableCollection<InspectionRatingDetailViewModel>();
                    // A leaf reports its own completeness as the state of its required children.
                    _allRequiredChildSectionRatingCompleted = IsSectionComplete;
                    RaisePropertyChanged(() => AllRequiredChildSectionRatingCompleted);
                }
            }
        }

        /// <summary>
        /// Rolls child states up into this parent. Children must already be initialised. It runs
        /// once during construction, so later changes in a child do not propagate upward by
        /// themselves.
        /// </summary>
        private void UpdateParentSectionRatingIndications()
        {
            // This guard holds whenever the method is reached from OnInitialised, because the
            // collection has just been assigned.
            if (ChildSectionRatings != null)
            {
                _hasChildWithRatingBelowAgreedStandardScale = ChildSectionRatings.Any(x => x.IsCurrentRatingBelowGeneralStandardScale);
                RaisePropertyChanged(() => HasChildWithRatingBelowAgreedStandardScale);

                // Only direct children count. A grandchild's requirement reaches this node only
                // through its own parent's roll-up.
                _isSectionRatingRequired = ChildSectionRatings.Any(x => x.IsSectionRatingRequired);
                RaisePropertyChanged(() => IsSectionRatingRequired);

                _totalChilds = ChildSectionRatings.Count;
                RaisePropertyChanged(() => TotalChilds);
                // D2 pads to two digits, e.g. 7 becomes "07"; 123 stays "123".
                _totalChildsStringValue = string.Format("{0:D2}", _totalChilds);
                RaisePropertyChanged(() => TotalChildsStringValue);

                // All() on an empty collection is true, but this method only runs when there are
                // children.
                _isQuestionAnswered = ChildSectionRatings.All(x => x.IsQuestionAnswered == true);
                RaisePropertyChanged(() => IsQuestionAnswered);
                if (_showQuestions)
                {
                    // use only when questions and sections
                    // all the sub section
                    if (IsSection)
                    {
                        // only on section
                        if (ChildSectionRatings.Any(x => x.IsPhotographRequired == true && (x.RequiredPhotographAttached == null || x.RequiredPhotographAttached == false)) || ChildSectionRatings.Any(x => x.IsRequiredQuestionAnswered == false))
                        {
                            // Example: one child with IsPhotographRequired true and
                            // RequiredPhotographAttached null is enough to make the whole section
                            // incomplete.
                            _isSectionComplete = false;
                        }
                        else if (ChildSectionRatings.Where(x => x.IsPhotographRequired == true).All(y => y.RequiredPhotographAttached == true) && ChildSectionRatings.Where(x => x.SectionHasRequiredQuestion).All(y => y.IsRequiredQuestionAnswered == true))
                        {
                            // Where followed by All is true on an empty filter. A section whose
                            // children need no photographs and hold no required questions
                            // therefore counts as complete.
                            _isSectionComplete = true;
                        }
                        else
                        {
                            // Reached when a child flagged SectionHasRequiredQuestion has
                            // IsRequiredQuestionAnswered null. The photograph test cannot fail
                            // here, because the branch above already caught missing photographs.
                            _isSectionComplete = null;
                        }
                    }
                    else if (IsSubSection)
                        if (RequiredPhotographAttached == null && IsRequiredQuestionAnswered == null)
                        {
                            // A sub-section judges its own photograph and required-answer flags,
                            // not its children's. Only this if/else belongs to the else-if, so the
                            // counts below run for every parent in question mode. A parent that is
                            // neither a section nor a sub-section keeps the value from
                            // OnInitialised.
                            _isSectionComplete = null;
                        }
                        else
                        {
                            _isSectionComplete = (RequiredPhotographAttached == null ||
                                                  RequiredPhotographAttached == true) &&
                                                 (IsRequiredQuestionAnswered == null ||
                                                  IsRequiredQuestionAnswered == true);
                        }

                    // Counts every direct child. Example: 3 questions and 1 sub-section give 4,
                    // shown as "04".
                    _totalSectionQuestions = ChildSectionRatings.Count;
                    RaisePropertyChanged(() => TotalSectionQuestions);
                    _totalSectionQuestionsStringValue = string.Format("{0:D2}", _totalSectionQuestions);
                    RaisePropertyChanged(() => TotalSectionQuestionsStringValue);

                    // A child sub-section counts as answered only when all of its own children are
                    // answered.
                    _totalAnsweredQuestions = ChildSectionRatings.Count(x => x.IsQuestionAnswered == true);
                    RaisePropertyChanged(() => TotalAnsweredQuestions);
                    _totalAnsweredQuestionsStringValue = string.Format("{0:D2}", _totalAnsweredQuestions);
                    RaisePropertyChanged(() => TotalAnsweredQuestionsStringValue);

                    // In question mode the "complete" count is the number of answered children,
                    // not completed ones.
                    _totalChildSectionRatingComplete = ChildSectionRatings.Count(x => x.IsQuestionAnswered == true);
                }
                else
                {
                    // Any incomplete child makes the parent incomplete; all complete makes it
                    // complete; a mix of complete and null leaves it null. Example: children true,
                    // null, true gives null, with a complete count of 2.
                    if (ChildSectionRatings.Any(x => x.IsSectionComplete == false))
                    {
                        _isSectionComplete = false;
                    }
                    else if (ChildSectionRatings.All(x => x.IsSectionComplete == true))
                    {
                        _isSectionComplete = true;
                    }
                    else
                    {
                        _isSectionComplete = null;
                    }

                    _totalChildSectionRatingComplete = ChildSectionRatings.Count(x => x.IsSectionComplete == true);
                }

                RaisePropertyChanged(() => IsSectionComplete);
                RaisePropertyChanged(() => TotalChildSectionRatingComplete);

                // Replaces the KPI and tooltip that OnInitialised set for this node, including the
                // could-not-inspect state.
                if (IsSectionComplete == true)
                {
                    KpiSectionComplete = KPI.SectionComplete;
                    ToolTipSection = "All required sections are completed.";
                    _showSectionCompleteIcon = true;
                }
                else if (IsSectionComplete == false)
                {
                    KpiSectionComplete = KPI.SectionNotComplete;

                    if (_showQuestions)
                    {
                        if (IsSection)
                        {
                            ToolTipSection = "Ensure all mandatory sections are completed.";
                        }
                        else if (IsSubSection)
                        {
                            // Both messages can apply, e.g. a missing photograph and unanswered
                            // questions give both sentences. The second is appended to whatever
                            // the tooltip already holds.
                            if (RequiredPhotographAttached == false)
                            {
                                ToolTipSection = "Please add required photographs.";
                            }

                            if (SectionHasRequiredQuestion && AllRequiredQuestionAnswered == false)
                            {
                                ToolTipSection += " Please answer all required questions.";
                            }
                        }
                    }
                    else
                    {
                        ToolTipSection = "Ensure all mandatory sections are completed.";
                    }

                    _showSectionCompleteIcon = true;
                }
                else
                {
                    // The icon is hidden, but the tooltip keeps its previous text.
                    KpiSectionComplete = KPI.None;
                    _showSectionCompleteIcon = false;
                }

                // Example: 5 complete children out of 12 shows as "05" against a
                // TotalChildsStringValue of "12".
                _totalChildSectionRatingCompleteStringValue = string.Format("{0:D2}", _totalChildSectionRatingComplete);
                RaisePropertyChanged(() => TotalChildSectionRatingCompleteStringValue);
            }
        }

        /// <summary>
        /// Collects the context needed by the report detail screen. It opens in view mode, and its
        /// parent is identified by this instance's ID.
        /// </summary>
        private InspectionNavigationParameter GetParamtersForInspectionReportDetailNavigation()
        {
            // A new object is built on every call, so the null checks in the callers always pass
            // and each navigation gets its own copy. PreviousInspectionId is the VstId of the
            // history entry with the latest FromDate, or null when there is no history.
            InspectionNavigationParameter parameters = new InspectionNavigationParameter()
            {
                VesselId = _vesselId,
                RatingId = VisId,
                InspectionId = _inspectionId,
                TplId = _templateId,
                IsViewMode = true,

                AreAccessible = AreButtonsAccessible,
                SectionId = SecId,
                PtrId = PtrId,
                InspectionTypeId = _inspectionTypeId,
                InspectionStartDate = Inspection != null ? Inspection.InspectionDate : _inspectionDate,
                InspectionType = _inspectionTypeName,
                ParentId = ID,
                ParentViewId = _parentViewId,
                PreviousInspectionId = _historicalInspections != null && _historicalInspections.Any() ? _historicalInspections.OrderByDescending(x => x.FromDate).FirstOrDefault()?.VstId : null,
                InspectionClosedDate = _inspectionClosedDate,
                InspectionReportStatusId = _inspectionReportStatusId,
                ShowQuestions = _showQuestions,
                IsTemplateGradingScaleApplicable = _isTemplateGradingScaleApplicable,
                VstVersionNo = _vstVersionNo,
                IsRootAndDirectCauseMandatory = _isRootAndDirectCauseMandatory,

                OnSaveAction = _onSaveAction
            };

            return parameters;
        }

        private bool CanNavigationInspectionDetails()
        {
            // The same rule applies to all three navigation commands.
            return !IsInspectionDeleted;
        }

        private void NavigationInspectionDetails()
        {
            var parameters = GetParamtersForInspectionReportDetailNavigation();

            // Navigates with the parameters exactly as built, with no section flag and no tab
            // chosen.
            VMService.ModuleNavigationService.Inspection.NavigateViewInspectionReportDetail(NavigationContext, parameters);
        }

        /// <summary>
        /// The chosen tab does not affect whether the command can run.
        /// </summary>
        private bool CanNavigationSectionLevelDetails(bool isPhotosSelected)
        {
            return !IsInspectionDeleted;
        }

        private void NavigationSectionLevelDetails(bool isPhotosSelected)
        {
            var parameters = GetParamtersForInspectionReportDetailNavigation();
            if (parameters != null)
            {
                // Example: true selects the photos tab and leaves findings unselected; false
                // selects findings.
                parameters.IsSection = IsSection;
                parameters.IsSelectPhotosTab = isPhotosSelected;
                parameters.IsSelectFindingsTab = !isPhotosSelected;
            }

            // Unlike ViewSectionLevelDetails, this keeps the node's own AreButtonsAccessible
            // value.
            VMService.ModuleNavigationService.Inspection.NavigateViewInspectionReportDetail(NavigationContext, parameters);
        }

        private bool CanViewSectionLevelDetails(bool isPhotosSelected)
        {
            return !IsInspectionDeleted;
        }

        private void ViewSectionLevelDetails(bool isPhotosSelected)
        {
            var parameters = GetParamtersForInspectionReportDetailNavigation();
            if (parameters != null)
            {
                parameters.IsSection = IsSection;
                parameters.IsSelectPhotosTab = isPhotosSelected;
                parameters.IsSelectFindingsTab = !isPhotosSelected;
                // Same as NavigationSectionLevelDetails, but always read-only regardless of
                // AreButtonsAccessible.
                parameters.AreAccessible = false;
            }

            VMService.ModuleNavigationService.Inspection.NavigateViewInspectionReportDetail(NavigationContext, parameters);
        }


        /// <summary>
        /// Copies the screen-wide context into this node and then every descendant. It must run
        /// after construction, because the navigation parameters and commands built above read
        /// these fields. It replaces _showQuestions but does not re-run the flag calculations that
        /// used it.
        /// </summary>
        public void SetOtherDetails(InspectionNavigationParameter parameters)
        {
            // A null parameter leaves this node and all its descendants untouched.
            if (parameters != null)
            {
                _vesselId = parameters.VesselId;
                _inspectionId = parameters.InspectionId;
                _templateId = parameters.TplId;
                _inspectionTypeId = parameters.InspectionTypeId;
                _inspectionDate = parameters.InspectionStartDate;
                _historicalInspections = parameters.HistoricalRatingDetails;
                _inspectionTypeName = parameters.InspectionType;
                _parentViewId = parameters.ParentId;
                _inspectionReportStatusId = parameters.InspectionReportStatusId;
                // The as cast gives null when InspectionDetail is another type. Navigation then
                // falls back to _inspectionDate.
                Inspection = parameters.InspectionDetail as VesselInspectionItemViewModel;
                // A null AreAccessible counts as accessible; only an explicit false or a deleted
                // inspection disables the buttons.
                AreButtonsAccessible = !(parameters.AreAccessible == false) && !parameters.IsInspectionDeleted;
                // Example: a tree built with false and then given true still shows rating-mode
                // counts and completeness, while bindings see ShowQuestions as true.
                _showQuestions = parameters.ShowQuestions;
                _isTemplateGradingScaleApplicable = parameters.IsTemplateGradingScaleApplicable;
                // Set through the property, so the CanExecute refresh below sees the new deleted
                // state.
                IsInspectionDeleted = parameters.IsInspectionDeleted;
                _vstVersionNo = parameters.VstVersionNo;
                _isRootAndDirectCauseMandatory = parameters.IsRootAndDirectCauseMandatory;
                _onSaveAction = parameters.OnSaveAction;

                // Reading the property creates the command if needed, so this check is always
                // true; the call refreshes CanExecute now that IsInspectionDeleted may have
                // changed.
                if (NavigationInspectionDetailsCommand != null)
                {
                    NavigationInspectionDetailsCommand.RaiseCanExecuteChanged();
                }

                RaisePropertyChanged(() => ShowQuestions);

                if (ChildSectionRatings != null && ChildSectionRatings.Any())
                {
                    // ToList copies the children first, so the recursion iterates over a snapshot
                    // rather than the observable collection.
                    ChildSectionRatings.ToList().ForEach((rating) =>
                    {
                        rating.SetOtherDetails(parameters); // this is used when we do intitalaisation. Not when child count=0
                    });
                }
            }
        }

        /// <summary>
        /// Returns the VisId of every leaf under this node, depth first. It returns null when SecId
        /// is blank, and AddRange throws on null, so every descendant must have a SecId.
        /// </summary>
        public List<string> GetRatingIds()
        {
            if (string.IsNullOrWhiteSpace(SecId))
            {
                return null;
            }

            // Example: a section with two leaf children returns their two VisIds. A leaf returns a
            // one-item list holding its own VisId, even if that is null.
            List<string> ratingIds = new List<string>();

            if (_childSectionRatings != null && _childSectionRatings.Any())
            {
                _childSectionRatings.ToList().ForEach(section =>
                {
                    // Recursion collects leaves at any depth, in child order.
                    ratingIds.AddRange(section.GetRatingIds());
                });
            }
            else
            {
                ratingIds.Add(VisId);
            }

            return ratingIds;
        }

        private void NavigateUpdateCommentView()
        {
            // ParentId carries this node's ID, which matches the messenger token registered in
            // OnInitialised, so the reply reaches UpdateRemarks. Comment starts from the current
            // Remarks. Access requires both accessible buttons and an inspection that is not
            // deleted.
            InspectionNavigationParameter parameter = new InspectionNavigationParameter
            {
                VesselId = _vesselId,
                RatingId = VisId,
                ParentId = ID,
                Comment = Remarks,
                InspectionType = _inspectionTypeName,
                IsFinalSave = true,
                AreAccessible = AreButtonsAccessible && !IsInspectionDeleted
            };

            VMService.ModuleNavigationService.Inspection.NavigateUpdateSectionRatingCommentView(NavigationContext, parameter);
        }

        /// <summary>
        /// Receives the comment sent back for this ID. It writes the entity directly, so the change
        /// is not marked dirty.
        /// </summary>
        private void UpdateRemarks(string comment)
        {
            // Only the messenger calls this, passing the comment string sent for this node's ID.
            Entity.Remarks = comment;

            RaisePropertyChanged(() => Remarks);
        }

        /// <summary>
        /// Unregisters first so that no message reaches a half-cleared instance, then releases the
        /// child tree recursively, the history and the inspection view model.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, ID, UpdateRemarks);

            if (_childSectionRatings != null)
            {
                // Children are released through the collection's own Cleanup before the reference
                // is dropped.
                _childSectionRatings.Cleanup();
                _childSectionRatings = null;
            }

            if (_historicalInspections != null)
            {
                // Clear empties the list object handed in by SetOtherDetails. That is the same
                // object held by the caller's parameters and by every other node that received
                // them, not a private copy.
                _historicalInspections.Clear();
                _historicalInspections = null;
            }

            if (_inspection != null)
            {
                // SetOtherDetails gives the same Inspection object to every node, so cleaning a
                // whole tree calls its Cleanup once per node that holds it.
                _inspection.Cleanup();
                _inspection = null;
            }

            // Once the commands are dropped, a later read of a command property builds a new one.
            _navigateInspectionDetailsCommand = null;
            _navigateSectionLevelDetailsCommand = null;
            _viewSectionLevelDetailsCommand = null;
            _updateCommentCommand = null;

            _onSaveAction = null;

            // The base cleanup runs last, after this class has released what it owns.
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Raises change notification on every write, even for the same delegate. The value is
        /// passed on in the detail screen's navigation parameters.
        /// </summary>
        public Action OnSaveAction
        {
            get { return _onSaveAction; }
            set
            {
                _onSaveAction = value;
                RaisePropertyChanged(() => OnSaveAction);
            }
        }

        /// <summary>
        /// These context properties write the same fields SetOtherDetails fills, but only on this
        /// node. Unlike SetOtherDetails, they do not reach the children.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string InspectionId
        {
            get { return _inspectionId; }
            set
            {
                _inspectionId = value;
                RaisePropertyChanged(() => InspectionId);
            }
        }

        public string InspectionTypeId
        {
            get { return _inspectionTypeId; }
            set
            {
                _inspectionTypeId = value;
                RaisePropertyChanged(() => InspectionTypeId);
            }
        }

        public string ParentViewId
        {
            get { return _parentViewId; }
            set
            {
                _parentViewId = value;
                RaisePropertyChanged(() => ParentViewId);
            }
        }

        /// <summary>
        /// The only way to set the closed date passed to the detail screen.
        /// </summary>
        public DateTime? InspectionClosedDate
        {
            get { return _inspectionClosedDate; }
            set
            {
                _inspectionClosedDate = value;
                RaisePropertyChanged(() => InspectionClosedDate);
            }
        }

        public string InspectionReportStatusId
        {
            get { return _inspectionReportStatusId; }
            set
            {
                _inspectionReportStatusId = value;
                RaisePropertyChanged(() => InspectionReportStatusId);
            }
        }

        public bool IsTemplateGradingScaleApplicable
        {
            get { return _isTemplateGradingScaleApplicable; }
            set
            {
                _isTemplateGradingScaleApplicable = value;
                RaisePropertyChanged(() => IsTemplateGradingScaleApplicable);
            }
        }

        public bool IsRootAndDirectCauseMandatory
        {
            get { return _isRootAndDirectCauseMandatory; }
            set
            {
                _isRootAndDirectCauseMandatory = value;
                RaisePropertyChanged(() => IsRootAndDirectCauseMandatory);
            }
        }

        /// <summary>
        /// Passed to the detail screen as VstVersionNo. SetOtherDetails also overwrites it from the
        /// parameters.
        /// </summary>
        public int? VstVersionNo
        {
            get { return _vstVersionNo; }
            set
            {
                _vstVersionNo = value;
                RaisePropertyChanged(() => VstVersionNo);
            }
        }

        /// <summary>
        /// Uses the base's two-argument form and leaves _showQuestions false, so this node and its
        /// children are evaluated in rating mode.
        /// </summary>
        public InspectionRatingDetailViewModel(InspectionRatingDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Like the constructor above, but passes the marking flag through. _showQuestions still
        /// stays false during OnInitialised.
        /// </summary>
        public InspectionRatingDetailViewModel(InspectionRatingDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }
    }
}
