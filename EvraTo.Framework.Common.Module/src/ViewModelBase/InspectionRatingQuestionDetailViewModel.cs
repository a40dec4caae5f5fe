/*
 * Presents one inspection rating question and its answer for editing and display in WPF, wrapping
 * an InspectionRatingQuestionDetail entity. Construction runs OnInitialised, which turns stored
 * plain text into HTML, builds the read-only Answer string and the per-answer-type control flags,
 * and registers the comment validation rule. The two commands open a shared comment editor with a
 * navigation parameter whose CommentSource and ParentId spell the same Messenger tokens the
 * four-argument constructor registers. A string sent on "TextAnswer"+ID or "AnswerComment"+ID is
 * therefore written into the entity by UpdateTextAnswer or UpdateAnswerComment. Entity-backed
 * properties mark the wrapper dirty only on a real change, while view-only state lives in fields;
 * Cleanup unregisters the tokens and releases the list view models.
 */
using CefSharp.Wpf;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionRatingQuestionDetailViewModel : BaseEntityWrapper<InspectionRatingQuestionDetail>
    {
        #region Private Fields
        /// <summary>
        /// Vessel identifier passed to the comment editor; it is set by the four-argument
        /// constructor or by the VesselId property.
        /// </summary>
        private string _vesselId;
        private string _inspectionTypeName;
        private string _questionNo;
        /// <summary>
        /// Display text of the stored answer, built once in OnInitialised from the answer type; the
        /// answer setters do not rebuild it.
        /// </summary>
        private string _answer;
        /// <summary>
        /// One flag per answer type, each true only when AnswerTypeId equals that type's key; all
        /// of them are computed in OnInitialised.
        /// </summary>
        private bool _isNumericControl;
        private bool _isYesNoControl;
        private bool _isDateControl;
        private bool _isDropdownControl;
        private bool _isTextboxControl;
        /// <summary>
        /// When true, the comment editor is opened with AreAccessible false; change it through
        /// SetViewMode so the commands are refreshed as well.
        /// </summary>
        private bool _isViewMode;
        /// <summary>
        /// Radio button states seeded from BooleanAnswer at initialisation; their setters do not
        /// write back to BooleanAnswer.
        /// </summary>
        private bool _booleanAnswerYes;
        private bool _booleanAnswerNo;
        private string _radioButtonGroupName;
        /// <summary>
        /// True when a comment is expected because an answer has been given and the question
        /// requires a comment; recomputed by the answer-change handlers.
        /// </summary>
        private bool _isAnswerCommentRequired;
        private bool _isQuestionDescriptionAdded;

        private bool _isUserDefinedAnswer;
        /// <summary>
        /// First stored user-defined list answer, cached in OnInitialised and used by
        /// SetQuestionUserDefinedAnswer to find the matching list value.
        /// </summary>
        private UserDefinedListAnswerResponse _userDefinedListAnswerResponse;
        private SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> _userDefinedListValues;
        private UserDefinedListLibraryResponseViewModel _selectedUserDefinedListValue;
        /// <summary>
        /// Combined finding flag: true if the entity demands a finding or the chosen list value
        /// does.
        /// </summary>
        private bool _findingRequired;

        private InspectionTemplateScaleDetail _selectedGradingScale;

        /// <summary>
        /// Created lazily by the command getters and cleared in Cleanup.
        /// </summary>
        private RelayCommand _updateAnswerCommentCommand;
        private RelayCommand _updateAnswerTextCommand;
        #endregion

        #region Public Properties
        public RelayCommand UpdateAnswerCommentCommand
        {
            get
            {
                // The getter builds the command on first access, so callers never get null; after
                // Cleanup clears the field, the next access builds a new command.
                return _updateAnswerCommentCommand ?? (_updateAnswerCommentCommand = new RelayCommand(NavigateUpdateAnswerComment, CanNavigateUpdateAnswerComment));
            }
        }
        public RelayCommand UpdateAnswerTextCommand
        {
            get
            {
                return _updateAnswerTextCommand ?? (_updateAnswerTextCommand = new RelayCommand(NavigateUpdateTextAnswer, CanNavigateUpdateTextAnswer));
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Wraps a loaded InspectionRatingQuestionDetail.
        /// </summary>
        public InspectionRatingQuestionDetailViewModel(InspectionRatingQuestionDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // OnInitialised reads the entity through the wrapper properties, so it runs only after
            // the base constructor has stored the entity.
            OnInitialised();
        }

        public InspectionRatingQuestionDetailViewModel(Services.INavigationContext navigationContext, InspectionRatingQuestionDetail entity, string vesselId,string inspectionTypeName)
            : this(entity, navigationContext)
        {
            // Each token joins a source name with ID, so each question receives only the messages
            // addressed to it; ID must stay the same until Cleanup, which unregisters with the
            // same strings.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, "TextAnswer" + ID, UpdateTextAnswer);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, "AnswerComment" + ID, UpdateAnswerComment);

            // These values are read only when a navigation command runs, not during construction.
            _vesselId = vesselId;
            _inspectionTypeName = inspectionTypeName;

        }
        #endregion

        #region Command Methods

        /// <summary>
        /// Refreshes CanExecute on both commands before the base class refreshes its own.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (UpdateAnswerCommentCommand != null)
                UpdateAnswerCommentCommand.RaiseCanExecuteChanged();

            if (UpdateAnswerTextCommand != null)
                UpdateAnswerTextCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        /// <summary>
        /// The answer editors open for a known rating question.
        /// </summary>
        private bool CanNavigateUpdateTextAnswer()
        {
            return !string.IsNullOrWhiteSpace(VisId);
        }

        /// <summary>
        /// Same rule as the text-answer command: enabled only while VisId is non-blank.
        /// </summary>
        private bool CanNavigateUpdateAnswerComment()
        {
            return !string.IsNullOrWhiteSpace(VisId);
        }



        /// <summary>
        /// Opens the editor with the current HTML text answer; CommentSource "TextAnswer" plus
        /// ParentId ID equals the token UpdateTextAnswer listens on. AreAccessible is read at this
        /// moment, so a later SetViewMode does not change an editor already open.
        /// </summary>
        private void NavigateUpdateTextAnswer()
        {
            var vesselRatingDetailsNavigationParameter = new InspectionNavigationParameter
            {
                VesselId = _vesselId,
                RatingId = VisId,
                ParentId = ID,
                Comment = TextAnswer,
                InspectionType = _inspectionTypeName,
                CommentSource = "TextAnswer",
                IsFinalSave = false,
                AreAccessible = !_isViewMode
            };
            VMService.ModuleNavigationService.Inspection.NavigateUpdateSectionRatingCommentView(NavigationContext, vesselRatingDetailsNavigationParameter);
        }
        /// <summary>
        /// Same navigation as above for the comment; CommentSource "AnswerComment" plus ParentId ID
        /// equals the token UpdateAnswerComment listens on.
        /// </summary>
        private void NavigateUpdateAnswerComment()
        {
            var vesselRatingDetailsNavigationParameter = new InspectionNavigationParameter
            {
                VesselId = _vesselId,
                RatingId = VisId,
                ParentId = ID,
                Comment = Comment,
                InspectionType = _inspectionTypeName,
                CommentSource = "AnswerComment",
                IsFinalSave = false,
                AreAccessible = !_isViewMode
            };
            VMService.ModuleNavigationService.Inspection.NavigateUpdateSectionRatingCommentView(NavigationContext, vesselRatingDetailsNavigationParameter);
        }
        #endregion

        #region Additional Methods
        /// <summary>
        /// Receives the edited text from the Messenger and writes the entity directly, bypassing
        /// the TextAnswer setter, so the OnTextAnswerChanged hook is not run; the property change
        /// is raised here instead.
        /// </summary>
        private void UpdateTextAnswer(string textAnswer)
        {
            Entity.TextAnswer = textAnswer;
            AddConditionalIsDirty();
            RaisePropertyChanged(() => TextAnswer);
            // A comment is expected only when the question requires one and the HTML answer has
            // visible text. For example, IsCommentRequired true with a blank HTML answer gives
            // false, and IsCommentRequired false always gives false.
            IsAnswerCommentRequired = IsCommentRequired ? (!SharedFunctions.CheckHTMLTextBlank(TextAnswer)) : IsCommentRequired;
        }

        /// <summary>
        /// Same direct-write path for the comment; IsAnswerCommentRequired is left alone because it
        /// depends on the answer, not on the comment.
        /// </summary>
        private void UpdateAnswerComment(string answerComment)
        {
            Entity.Comment = answerComment;
            AddConditionalIsDirty();
            RaisePropertyChanged(() => Comment);
        }

        /// <summary>
        /// Unlike the IsViewMode setter, this also refreshes the commands so bound controls query
        /// CanExecute again.
        /// </summary>
        public void SetViewMode(bool isViewMode)
        {
            _isViewMode = isViewMode;
            RaisePropertyChanged(() => IsViewMode);
            RaiseCommandChanges();
        }

        private void CreateValidations()
        {
            // The rule reads current values each time it is evaluated, so registering it once at
            // initialisation also covers later answer changes.
            AddPropertyValidation(() => Comment, () =>
            {
                // Error only when all three hold: an answer of the question's own type is present,
                // the comment has no visible HTML text, and IsCommentRequired is set. Example: a
                // numeric question with NumericAnswer 5, an empty comment and IsCommentRequired
                // true yields the message; with NumericAnswer null it yields an empty string.
                if (((AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.DateTimeControl) && DateAnswer != null) ||
                    (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.NumericControl) && NumericAnswer != null) ||
                    (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.BoolenControl) && BooleanAnswer != null) ||
                    (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.DropDownControl) && !string.IsNullOrWhiteSpace(SclId)) ||
                    (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.TextboxControl) && !SharedFunctions.CheckHTMLTextBlank(TextAnswer)) ||
                    (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.UserDefinedListAnswer) && SelectedUserDefinedListValue != null)) &&
                    SharedFunctions.CheckHTMLTextBlank(Comment) && IsCommentRequired)
                {
                    return "Comment cannot be blank.";
                }

                // An empty string signals no error for Comment.
                return string.Empty;
            });
        }

        /// <summary>
        /// WPF groups radio buttons by GroupName, so each Yes/No question gets its own name built
        /// from Index (Index 2 gives "RadioButtonGroup2"), and one question's choice cannot clear
        /// another's. Other answer types keep a null group name.
        /// </summary>
        public void SetRadioButtonGroupName()
        {
            if (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.BoolenControl))
            {
                _radioButtonGroupName = "RadioButtonGroup" + Index;
                RaisePropertyChanged(() => RadioButtonGroupName);
            }
        }

        /// <summary>
        /// Call after UserDefinedListValues has been filled; it selects the entry whose QalId
        /// matches the cached stored answer, or null if none matches. The field is set directly, so
        /// the entity's answer list is not rewritten and the wrapper is not marked dirty.
        /// </summary>
        public void SetQuestionUserDefinedAnswer()
        {
            if (_userDefinedListAnswerResponse != null && UserDefinedListValues != null && UserDefinedListValues.Any())
            {
                _selectedUserDefinedListValue = UserDefinedListValues.FirstOrDefault(x => x.QalId == _userDefinedListAnswerResponse.QalId);
                RaisePropertyChanged(() => SelectedUserDefinedListValue);
            }
        }

        /// <summary>
        /// Writes the selected list value into the entity's answer list, then refreshes the comment
        /// and finding flags and marks the wrapper dirty.
        /// </summary>
        private void OnSelectedUserDefinedListValueChanged()
        {
            // Creating the list first lets the add below work on entities loaded without one.
            if (Entity.UserDefinedListAnswer == null)
            {
                Entity.UserDefinedListAnswer = new List<UserDefinedListAnswerResponse>();
            }

            if (SelectedUserDefinedListValue != null)
            {
                UserDefinedListAnswerResponse entity = null;

                // An existing entry not flagged deleted is updated in place rather than joined by
                // a second one; a new entry is added only when the list is empty or every entry is
                // deleted.
                if (Entity.UserDefinedListAnswer.Any(x => x.IsDeleted != true))
                {
                    entity = Entity.UserDefinedListAnswer.FirstOrDefault(x => x.IsDeleted != true);

                    if (entity != null)
                    {
                        entity.QalId = SelectedUserDefinedListValue.QalId;
                        entity.RiskRatingValue = SelectedUserDefinedListValue.RiskRating;
                    }
                }
                else
                {
                    entity = new UserDefinedListAnswerResponse
                    {
                        QalId = SelectedUserDefinedListValue.QalId,
                        RiskRatingValue = SelectedUserDefinedListValue.RiskRating,
                    };

                    Entity.UserDefinedListAnswer.Add(entity);
                }

            }

            // With no selection both flags become false, but existing entries in the answer list
            // are left unchanged.
            IsAnswerCommentRequired = IsCommentRequired && SelectedUserDefinedListValue != null;
            _findingRequired = SelectedUserDefinedListValue != null && SelectedUserDefinedListValue.IsFindingRequired == true;
            RaisePropertyChanged(() => FindingRequired);

            AddConditionalIsDirty();
        }

        /// <summary>
        /// Unregisters with the same ID-based tokens used in the constructor, then releases the
        /// list view models before the base class cleans up.
        /// </summary>
        public override void Cleanup()
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<string>(this, "TextAnswer" + ID, UpdateTextAnswer);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<string>(this, "AnswerComment" + ID, UpdateAnswerComment);

            _updateAnswerCommentCommand = null;
            _updateAnswerTextCommand = null;

            if (_userDefinedListValues != null)
            {
                _userDefinedListValues.Cleanup();
                _userDefinedListValues = null;
            }

            if (_selectedUserDefinedListValue != null)
            {
                _selectedUserDefinedListValue.Cleanup();
                _selectedUserDefinedListValue = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Pattern for all entity-backed properties below: with no entity the getter returns a
        /// default and the setter does nothing; the entity is written and the wrapper marked dirty
        /// only when the value really differs, but PropertyChanged is raised on every set.
        /// </summary>
        public string QuestionId
        {
            get { return Entity != null ? Entity.QuestionId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuestionId, value))
                    {
                        Entity.QuestionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionId);
                }
            }
        }
        public string Question
        {
            get { return Entity != null ? Entity.Question : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Question, value))
                    {
                        Entity.Question = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Question);
                }
            }
        }

        public string AnswerTypeId
        {
            get { return Entity != null ? Entity.AnswerTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AnswerTypeId, value))
                    {
                        Entity.AnswerTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AnswerTypeId);
                }
            }
        }
        /// <summary>
        /// Besides the dirty mark, a real change runs the OnTextAnswerChanged hook; this setter
        /// itself does not recompute IsAnswerCommentRequired or Answer.
        /// </summary>
        public string TextAnswer
        {
            get { return Entity != null ? Entity.TextAnswer : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TextAnswer, value))
                    {
                        Entity.TextAnswer = value;
                        AddConditionalIsDirty();
                        OnTextAnswerChanged();
                    }
                    RaisePropertyChanged(() => TextAnswer);
                }
            }
        }
        /// <summary>
        /// A real change recomputes IsAnswerCommentRequired through OnNumericAnswerChanged; the
        /// Answer display text is not rebuilt.
        /// </summary>
        public decimal? NumericAnswer
        {
            get { return Entity != null ? Entity.NumericAnswer : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumericAnswer, value))
                    {
                        Entity.NumericAnswer = value;
                        AddConditionalIsDirty();
                        OnNumericAnswerChanged();
                    }
                    RaisePropertyChanged(() => NumericAnswer);
                }
            }
        }
        /// <summary>
        /// A real change recomputes IsAnswerCommentRequired through OnBooleanAnswerChanged;
        /// BooleanAnswerYes and BooleanAnswerNo are not updated from here.
        /// </summary>
        public bool? BooleanAnswer
        {
            get { return Entity != null ? Entity.BooleanAnswer : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BooleanAnswer, value))
                    {
                        Entity.BooleanAnswer = value;
                        AddConditionalIsDirty();
                        OnBooleanAnswerChanged();
                    }
                    RaisePropertyChanged(() => BooleanAnswer);
                }
            }
        }
        /// <summary>
        /// A real change recomputes IsAnswerCommentRequired through OnDateAnswerChanged.
        /// </summary>
        public DateTime? DateAnswer
        {
            get { return Entity != null ? Entity.DateAnswer : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateAnswer, value))
                    {
                        Entity.DateAnswer = value;
                        AddConditionalIsDirty();
                        OnDateAnswerChanged();
                    }
                    RaisePropertyChanged(() => DateAnswer);
                }
            }
        }
        /// <summary>
        /// After initialisation the comment is held as HTML, and the validation rule tests it with
        /// CheckHTMLTextBlank rather than an empty-string check.
        /// </summary>
        public string Comment
        {
            get { return Entity != null ? Entity.Comment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }
        public decimal? Sequence
        {
            get { return Entity != null ? Entity.Sequence : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Sequence, value))
                    {
                        Entity.Sequence = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Sequence);
                }
            }
        }
        public string VsdId
        {
            get { return Entity != null ? Entity.VsdId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VsdId, value))
                    {
                        Entity.VsdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VsdId);
                }
            }
        }
        public string VisId
        {
            get { return Entity != null ? Entity.VisId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VisId, value))
                    {
                        Entity.VisId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VisId);
                }
            }
        }
        public string SdlId
        {
            get { return Entity != null ? Entity.SdlId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SdlId, value))
                    {
                        Entity.SdlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SdlId);
                }
            }
        }
        public string ScaleDescription
        {
            get { return Entity != null ? Entity.ScaleDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ScaleDescription, value))
                    {
                        Entity.ScaleDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScaleDescription);
                }
            }
        }
        /// <summary>
        /// A real change runs the OnSclIdChanged hook; a non-blank SclId counts as an answer for
        /// dropdown questions in the validation rule.
        /// </summary>
        public string SclId
        {
            get { return Entity != null ? Entity.SclId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SclId, value))
                    {
                        Entity.SclId = value;
                        AddConditionalIsDirty();
                        OnSclIdChanged();
                    }
                    RaisePropertyChanged(() => SclId);
                }
            }
        }

        /// <summary>
        /// Reports false when there is no entity.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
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
        /// Feeds the validation rule and the IsAnswerCommentRequired calculations; changing it does
        /// not recompute IsAnswerCommentRequired, which updates only when an answer changes.
        /// </summary>
        public bool IsCommentRequired
        {
            get { return Entity != null ? Entity.IsCommentRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCommentRequired, value))
                    {
                        Entity.IsCommentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCommentRequired);
                }
            }
        }
        public bool IsRequired
        {
            get { return Entity != null ? Entity.IsRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsRequired, value))
                    {
                        Entity.IsRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRequired);
                }
            }
        }
        public string QuestionDescription
        {
            get { return Entity != null ? Entity.QuestionDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuestionDescription, value))
                    {
                        Entity.QuestionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionDescription);
                }
            }
        }
        /// <summary>
        /// Takes precedence over Sequence when QuestionNo is built in OnInitialised.
        /// </summary>
        public string QuestionReferenceNumber
        {
            get { return Entity != null ? Entity.QuestionReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuestionReferenceNumber, value))
                    {
                        Entity.QuestionReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionReferenceNumber);
                }
            }
        }
        public string QalId
        {
            get { return Entity != null ? Entity.QalId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QalId, value))
                    {
                        Entity.QalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QalId);
                }
            }
        }
        /// <summary>
        /// Entity flag only; FindingRequired combines it with the chosen list value's flag.
        /// </summary>
        public bool IsFindingRequired
        {
            get { return Entity != null ? Entity.IsFindingRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFindingRequired, value))
                    {
                        Entity.IsFindingRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFindingRequired);
                }
            }
        }

        /// <summary>
        /// Derives all view state from the loaded entity. The order matters: HTML conversion comes
        /// before the Answer text, the cached list answer before FindingRequired, and validation is
        /// registered last.
        /// </summary>
        private void OnInitialised()
        {
            // Both radio flags stay false when BooleanAnswer is null, so neither button shows as
            // selected.
            if (BooleanAnswer != null)
            {
                _booleanAnswerYes = Convert.ToBoolean(BooleanAnswer);
                RaisePropertyChanged(() => BooleanAnswerYes);
                _booleanAnswerNo = !Convert.ToBoolean(BooleanAnswer);
                RaisePropertyChanged(() => BooleanAnswerNo);
            }

            // Plain text is turned into HTML once; text already starting with the doctype marker
            // is left as is, so it is never wrapped twice. The entity is written directly, so this
            // conversion does not mark the wrapper dirty.
            if (!string.IsNullOrWhiteSpace(TextAnswer) && !TextAnswer.StartsWith("<!DOCTYPE html"))
            {
                Entity.TextAnswer = SharedFunctions.GetJobDescriptionInHtmlFormat(TextAnswer);
            }

            // Picks the display text by answer type; a date, numeric or Yes/No question with no
            // stored value leaves _answer null. The textbox branch runs after the conversion
            // above, so Answer then holds HTML.
            if (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.DateTimeControl) && DateAnswer != null)
            {
                // Day as two digits, full month name and four-digit year, with month names from
                // the current culture.
                _answer = ((DateTime)DateAnswer).ToString("dd MMMM yyyy");
            }
            else if (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.NumericControl) && NumericAnswer != null)
            {
                _answer = NumericAnswer.ToString();
            }
            else if (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.TextboxControl))
            {
                _answer = TextAnswer;
            }
            else if (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.BoolenControl)
                && BooleanAnswer != null)
            {
                _answer = BooleanAnswer.Value ? "Yes" : "No";
            }
            else if (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.DropDownControl))
            {
                _answer = ScaleDescription;
            }
            else if (AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.UserDefinedListAnswer))
            {
                // Only the first stored entry is used, whether or not it is marked deleted.
                if (Entity.UserDefinedListAnswer != null && Entity.UserDefinedListAnswer.Any())
                {
                    _userDefinedListAnswerResponse = Entity.UserDefinedListAnswer.FirstOrDefault();

                    if (_userDefinedListAnswerResponse != null)
                    {
                        _answer = _userDefinedListAnswerResponse.ListName;
                    }
                }
            }

            RaisePropertyChanged(() => Answer);
            // Each flag compares AnswerTypeId with one type key; an unknown or null type leaves
            // all six false.
            _isDateControl = AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.DateTimeControl);
            RaisePropertyChanged(() => IsDateControl);
            _isNumericControl = AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.NumericControl);
            RaisePropertyChanged(() => IsNumericControl);
            _isYesNoControl = AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.BoolenControl);
            RaisePropertyChanged(() => IsYesNoControl);
            _isDropdownControl = AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.DropDownControl);
            RaisePropertyChanged(() => IsDropdownControl);
            _isTextboxControl = AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.TextboxControl);
            RaisePropertyChanged(() => IsTextboxControl);
            _isUserDefinedAnswer = AnswerTypeId == EnumsHelper.GetKeyValue(QuestionAnswerType.UserDefinedListAnswer);
            RaisePropertyChanged(() => IsUserDefinedAnswer);

            // The comment gets the same one-time HTML conversion as the text answer.
            if (!string.IsNullOrWhiteSpace(Comment) && !Comment.StartsWith("<!DOCTYPE html"))
            {
                Entity.Comment = SharedFunctions.GetJobDescriptionInHtmlFormat(Comment);
            }
            _isQuestionDescriptionAdded = !(SharedFunctions.CheckHTMLTextBlank(QuestionDescription));
            RaisePropertyChanged(() => IsQuestionDescriptionAdded);
            // Examples: reference "A.1" gives "A.1"; no reference and Sequence 3 give "3"; neither
            // gives an empty string.
            QuestionNo = !string.IsNullOrWhiteSpace(QuestionReferenceNumber) ? QuestionReferenceNumber : Sequence.HasValue ? Sequence.ToString() : string.Empty;

            // Uses the response cached above, so it must follow the answer-type branch; for
            // non-list questions that cache is null and only the entity flag counts.
            _findingRequired = IsFindingRequired ? true : _userDefinedListAnswerResponse != null && _userDefinedListAnswerResponse.IsFindingRequired == true;
            RaisePropertyChanged(() => FindingRequired);
            // Registered after the comment has been turned into HTML, so the rule always sees the
            // stored form.
            CreateValidations();
        }

        /// <summary>
        /// Same as IsCommentRequired &amp;&amp; NumericAnswer != null. For example, a required
        /// comment with the value cleared to null gives false, so no comment is expected until a
        /// number is entered.
        /// </summary>
        private void OnNumericAnswerChanged()
        {
            IsAnswerCommentRequired = IsCommentRequired ? NumericAnswer != null : IsCommentRequired;
        }

        /// <summary>
        /// Same rule for the Yes/No answer: a comment is expected only once Yes or No has been
        /// chosen.
        /// </summary>
        private void OnBooleanAnswerChanged()
        {
            IsAnswerCommentRequired = IsCommentRequired ? BooleanAnswer != null : IsCommentRequired;
        }

        /// <summary>
        /// Same rule for the date answer: a comment is expected only once a date is set.
        /// </summary>
        private void OnDateAnswerChanged()
        {
            IsAnswerCommentRequired = IsCommentRequired ? DateAnswer != null : IsCommentRequired;
        }
        /// <summary>
        /// Hooks run after a real change to TextAnswer or SclId; another part of this partial class
        /// may implement them.
        /// </summary>
        partial void OnTextAnswerChanged();
        partial void OnSclIdChanged();

        /// <summary>
        /// Changing it affects only editors opened afterwards, since the value is read at
        /// navigation time.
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

        public string QuestionNo
        {
            get { return _questionNo; }
            set
            {
                _questionNo = value;
                RaisePropertyChanged(() => QuestionNo);
            }
        }

        /// <summary>
        /// The setter lets callers replace the display text; nothing in this class keeps it in step
        /// with the answer properties.
        /// </summary>
        public string Answer
        {
            get { return _answer; }
            set
            {
                _answer = value;
                RaisePropertyChanged(() => Answer);
            }
        }

        public bool IsNumericControl
        {
            get { return _isNumericControl; }
            set
            {
                _isNumericControl = value;
                RaisePropertyChanged(() => IsNumericControl);
            }
        }

        public bool IsYesNoControl
        {
            get { return _isYesNoControl; }
            set
            {
                _isYesNoControl = value;
                RaisePropertyChanged(() => IsYesNoControl);
            }
        }

        public bool IsDateControl
        {
            get { return _isDateControl; }
            set
            {
                _isDateControl = value;
                RaisePropertyChanged(() => IsDateControl);
            }
        }

        public bool IsDropdownControl
        {
            get { return _isDropdownControl; }
            set
            {
                _isDropdownControl = value;
                RaisePropertyChanged(() => IsDropdownControl);
            }
        }

        public bool IsTextboxControl
        {
            get { return _isTextboxControl; }
            set
            {
                _isTextboxControl = value;
                RaisePropertyChanged(() => IsTextboxControl);
            }
        }

        /// <summary>
        /// This setter skips RaiseCommandChanges; use SetViewMode when the commands must also be
        /// refreshed.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
            }
        }

        /// <summary>
        /// Independent of BooleanAnswerNo: setting one does not clear the other and does not write
        /// BooleanAnswer.
        /// </summary>
        public bool BooleanAnswerYes
        {
            get { return _booleanAnswerYes; }
            set
            {
                _booleanAnswerYes = value;
                RaisePropertyChanged(() => BooleanAnswerYes);
            }
        }

        public bool BooleanAnswerNo
        {
            get { return _booleanAnswerNo; }
            set
            {
                _booleanAnswerNo = value;
                RaisePropertyChanged(() => BooleanAnswerNo);
            }
        }

        public string RadioButtonGroupName
        {
            get { return _radioButtonGroupName; }
            set
            {
                _radioButtonGroupName = value;
                RaisePropertyChanged(() => RadioButtonGroupName);
            }
        }

        /// <summary>
        /// Shown by the view; the validation rule does not read it and uses IsCommentRequired
        /// instead.
        /// </summary>
        public bool IsAnswerCommentRequired
        {
            get { return _isAnswerCommentRequired; }
            set
            {
                _isAnswerCommentRequired = value;
                RaisePropertyChanged(() => IsAnswerCommentRequired);
            }
        }

        public bool IsQuestionDescriptionAdded
        {
            get { return _isQuestionDescriptionAdded; }
            set
            {
                _isQuestionDescriptionAdded = value;
                RaisePropertyChanged(() => IsQuestionDescriptionAdded);
            }
        }

        public bool IsUserDefinedAnswer
        {
            get { return _isUserDefinedAnswer; }
            set
            {
                _isUserDefinedAnswer = value;
                RaisePropertyChanged(() => IsUserDefinedAnswer);
            }
        }

        /// <summary>
        /// After setting it, call SetQuestionUserDefinedAnswer to select the stored value; Cleanup
        /// releases the collection.
        /// </summary>
        public SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> UserDefinedListValues
        {
            get { return _userDefinedListValues; }
            set
            {
                _userDefinedListValues = value;
                RaisePropertyChanged(() => UserDefinedListValues);
            }
        }

        /// <summary>
        /// The setter only stores and notifies; OnSelectedUserDefinedListValueChanged is what
        /// writes the choice into the entity.
        /// </summary>
        public UserDefinedListLibraryResponseViewModel SelectedUserDefinedListValue
        {
            get { return _selectedUserDefinedListValue; }
            set
            {
                _selectedUserDefinedListValue = value;
                RaisePropertyChanged(() => SelectedUserDefinedListValue);
            }
        }

        /// <summary>
        /// Derived in OnInitialised and OnSelectedUserDefinedListValueChanged; this setter
        /// overrides it without touching the entity.
        /// </summary>
        public bool FindingRequired
        {
            get { return _findingRequired; }
            set
            {
                _findingRequired = value;
                RaisePropertyChanged(() => FindingRequired);
            }
        }
    }
}
