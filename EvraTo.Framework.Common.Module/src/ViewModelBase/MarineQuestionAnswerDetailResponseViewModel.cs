/*
 * Presents one marine inspection question answer to the view. It wraps a
 * MarineQuestionAnswerDetailResponse entity, exposes the entity's fields as bindable properties,
 * and derives several display values from them: which answer control to show, the yes/no radio
 * state, and whether a mandatory answer or comment is still missing. Construction runs
 * OnInitialised, which converts the text answer and comment to HTML, sets the control flags,
 * starts loading user-defined list values when QalId is set, and registers validation rules. The
 * public constructor then subscribes to messenger tokens built from ID. The text answer and the
 * comment are edited in a separate view opened by the two commands, and the edited strings come
 * back as messages that are written to the entity and mark it dirty. Cleanup must be called to
 * drop those subscriptions and release the list view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MarineQuestionAnswerDetailResponseViewModel : BaseEntityWrapper<MarineQuestionAnswerDetailResponse>
    {
        /// <summary>
        /// Vessel, inspection type and view mode are assigned by the public constructor only after
        /// OnInitialised has already run. They are passed on to the editing view by the navigate
        /// methods.
        /// </summary>
        private string _vesselId;
        private string _inspectionTypeName;
        /// <summary>
        /// Holds the first entry of the entity's UserDefinedListAnswer, captured at initialisation.
        /// Its QalId is matched against the loaded list values to preselect an item.
        /// </summary>
        private MarineQuestionListAnswerResponse _userDefinedListAnswerResponse;
        private bool _isViewMode;
        /// <summary>
        /// The control flags are computed once in OnInitialised from IalIdAnswerType. Changing
        /// IalIdAnswerType later does not update them.
        /// </summary>
        private bool _isNumericControl;
        private bool _isYesNoControl;
        private bool _isDateControl;
        private bool _isDropdownControl;
        private bool _isTextboxControl;
        /// <summary>
        /// The Yes/No radio states mirror BooleanAnswer only at initialisation. Both stay false
        /// when BooleanAnswer is null, so neither radio starts checked.
        /// </summary>
        private bool _booleanAnswerYes;
        private bool _booleanAnswerNo;
        private string _radioButtonGroupName;
        /// <summary>
        /// Computed once in OnInitialised. Answer or comment changes made afterwards do not
        /// recompute it.
        /// </summary>
        private bool _isMandatoryQuestionPending;
        private bool _isQuestionDescriptionAdded;
        private bool _isCommentAdded;
        private bool _isUserDefinedAnswer;
        /// <summary>
        /// Filled asynchronously by GetUserDefinedListValues. It is owned by this view model and
        /// released in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel> _userDefinedListValues;
        private UserDefinedListLibraryResponseViewModel _selectedUserDefinedListValue;
        private RelayCommand _updateAnswerCommentCommand;
        private RelayCommand _updateAnswerTextCommand;

        #region Commands

        /// <summary>
        /// Opens the editor for Comment. The command is created on first read and cached until
        /// Cleanup clears the field; after that, the next read builds a new command.
        /// </summary>
        public RelayCommand UpdateAnswerCommentCommand
        {
            get { return _updateAnswerCommentCommand ?? (_updateAnswerCommentCommand = new RelayCommand(NavigateUpdateAnswerComment)); }
        }

        /// <summary>
        /// Opens the same editor, but for the text answer instead of the comment.
        /// </summary>
        public RelayCommand UpdateAnswerTextCommand
        {
            get { return _updateAnswerTextCommand ?? (_updateAnswerTextCommand = new RelayCommand(NavigateUpdateTextAnswer)); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Chains to the two-argument constructor first. Base setup and OnInitialised therefore
        /// complete before the subscriptions and the vessel, inspection type and view-mode fields
        /// below are set.
        /// </summary>
        public MarineQuestionAnswerDetailResponseViewModel(INavigationContext navigationContext, MarineQuestionAnswerDetailResponse entity, string vesselId, string inspectionTypeName, bool isViewMode = false)
            : this(entity, navigationContext)
        {
            // Each token joins the string that the navigate methods pass as CommentSource with
            // this instance's ID, which they also pass as ParentId. A reply sent with token
            // CommentSource + ParentId therefore reaches only this question's handler.
            Messenger.Default.Register<string>(this, "TextAnswer" + ID, UpdateTextAnswer);
            Messenger.Default.Register<string>(this, "AnswerComment" + ID, UpdateAnswerComment);
            _vesselId = vesselId;
            _inspectionTypeName = inspectionTypeName;
            _isViewMode = isViewMode;
        }

        #endregion

        #region Private property

        /// <summary>
        /// Basic validations assigned during creation of question viewmodel
        /// </summary>
        private void CreateValidations()
        {
            // Each rule returns an error message, or an empty string when there is no error. The
            // comment rule depends only on IsCommentRequired, not on IsRequired, and uses
            // CheckHTMLTextBlank to decide whether the comment is blank.
            AddPropertyValidation<string>(() => Comment, () =>
            {
                if (IsCommentRequired && SharedFunctions.CheckHTMLTextBlank(Comment))
                {
                    return Messages.CommentBlankMessage;
                }

                return string.Empty;
            });

            // The answer rules fire only when IsRequired is true and IalIdAnswerType matches the
            // rule's type. For example, a required Date question with DateAnswer null gets the
            // blank message, while a Numeric question with DateAnswer null gets no error from this
            // rule.
            AddPropertyValidation<DateTime?>(() => DateAnswer, () =>
            {
                if (IalIdAnswerType == QuestionAnswerType.Date.GetKeyValue() && !DateAnswer.HasValue && IsRequired)
                {
                    return "Answer cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation<string>(() => TextAnswer, () =>
            {
                // Text answers use the HTML-aware blank test because OnInitialised stores them as
                // HTML.
                if (IalIdAnswerType == QuestionAnswerType.TextType.GetKeyValue() && SharedFunctions.CheckHTMLTextBlank(TextAnswer) && IsRequired)
                {
                    return "Answer cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation<decimal?>(() => NumericAnswer, () =>
            {
                if (IalIdAnswerType == QuestionAnswerType.NumericType.GetKeyValue() && !NumericAnswer.HasValue && IsRequired)
                {
                    return "Answer cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation<bool?>(() => BooleanAnswer, () =>
            {
                if (IalIdAnswerType == QuestionAnswerType.YesNoType.GetKeyValue() && !BooleanAnswer.HasValue && IsRequired)
                {
                    return "Answer cannot be blank.";
                }

                return string.Empty;
            });

            // For user-defined list questions, the rule checks the selected list item, not QalId.
            AddPropertyValidation<UserDefinedListLibraryResponseViewModel>(() => SelectedUserDefinedListValue, () =>
            {
                if (IalIdAnswerType == QuestionAnswerType.UserDefinedListType.GetKeyValue() && SelectedUserDefinedListValue == null && IsRequired)
                {
                    return "Answer cannot be blank.";
                }

                return string.Empty;
            });
        }

        #endregion

        #region Custom methods

        /// <summary>
        /// Loads the list entries for this question's QalId, then preselects the one matching the
        /// stored answer. OnInitialised starts this without awaiting it, so construction finishes
        /// and validations are registered before the entries arrive.
        /// </summary>
        private async Task GetUserDefinedListValues()
        {
            AddIsBusy();

            // Releases the previous cancellation token before creating a fresh one for this
            // request.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            List<UserDefinedListLibraryResponse> userDefinedListValues = null;

            // Only cancellation is caught, and it leaves userDefinedListValues null. The busy
            // marker added above is removed whether the call succeeds, is cancelled or throws.
            try
            {
                userDefinedListValues = await VMService.DataService.MaintainerService.GetUserDefinedListValues(QalId, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled fetch or a null result still produces a collection here, an empty one,
            // so UserDefinedListValues is non-null after a completed load.
            if (userDefinedListValues != null)
            {
                UserDefinedListValues = new SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel>(NavigationContext, userDefinedListValues.Select(x => new UserDefinedListLibraryResponseViewModel(x, NavigationContext)));
            }
            else
            {
                UserDefinedListValues = new SpecialisedObservableCollection<UserDefinedListLibraryResponseViewModel>(NavigationContext);
            }

            // Preselection writes the field directly instead of going through the setter. Loading
            // therefore neither runs OnSelectedUserDefinedListValueChanged nor marks the entity
            // dirty; only PropertyChanged is raised. If no entry has the stored QalId, the
            // selection becomes null.
            if (_userDefinedListAnswerResponse != null && UserDefinedListValues != null && UserDefinedListValues.Any())
            {
                _selectedUserDefinedListValue = UserDefinedListValues.FirstOrDefault(x => x.QalId == _userDefinedListAnswerResponse.QalId);
                RaisePropertyChanged(() => SelectedUserDefinedListValue);
            }
        }

        /// <summary>
        /// Writes the chosen list entry back to the entity. The first answer not flagged IsDeleted
        /// takes the new QalId; if there is none, a new answer is appended. For example, with
        /// answers [deleted A, live B], choosing C changes B to C. With only [deleted A], a new
        /// answer C is added and A stays in place.
        /// </summary>
        private void OnSelectedUserDefinedListValueChanged()
        {
            // Creates the list on first use so the Any and Add calls below never meet null.
            if (Entity.UserDefinedListAnswer == null)
            {
                Entity.UserDefinedListAnswer = new List<MarineQuestionListAnswerResponse>();
            }

            // A null selection leaves the stored answers unchanged, but the entity is still marked
            // dirty below.
            if (SelectedUserDefinedListValue != null)
            {
                MarineQuestionListAnswerResponse existingCalculationTable = null;
                if (Entity.UserDefinedListAnswer.Any(x => x.IsDeleted == false))
                {
                    existingCalculationTable = Entity.UserDefinedListAnswer.FirstOrDefault(x => x.IsDeleted == false);
                    if (existingCalculationTable != null)
                    {
                        existingCalculationTable.QalId = SelectedUserDefinedListValue.QalId;
                    }
                }
                else
                {
                    existingCalculationTable = new MarineQuestionListAnswerResponse
                    {
                        QalId = SelectedUserDefinedListValue.QalId
                    };
                    Entity.UserDefinedListAnswer.Add(existingCalculationTable);
                }
            }
            AddConditionalIsDirty();
        }

        /// <summary>
        /// Sends the current text answer to the shared editor view; ParentId and CommentSource say
        /// where the edited text is returned. IsViewMode is not set here, unlike in the comment
        /// navigation.
        /// </summary>
        private void NavigateUpdateTextAnswer()
        {
            var navigationParameter = new InspectionNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                Comment = TextAnswer,
                InspectionType = _inspectionTypeName,
                CommentSource = "TextAnswer"
            };

            VMService.ModuleNavigationService.Inspection.NavigateUpdateQuestionAnswerCommentView(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Uses the same editor as the text answer, but is tagged AnswerComment and carries the
        /// view-mode flag.
        /// </summary>
        private void NavigateUpdateAnswerComment()
        {
            var navigationParameter = new InspectionNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                Comment = Comment,
                InspectionType = _inspectionTypeName,
                CommentSource = "AnswerComment",
                IsViewMode = _isViewMode
            };

            VMService.ModuleNavigationService.Inspection.NavigateUpdateQuestionAnswerCommentView(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Messenger handler for the edited text answer. It writes the entity directly and skips
        /// the property's equality check, so the entity is marked dirty even when the text is
        /// unchanged. IsMandatoryQuestionPending is not recomputed.
        /// </summary>
        private void UpdateTextAnswer(string textAnswer)
        {
            Entity.TextAnswer = textAnswer;
            AddConditionalIsDirty();
            RaisePropertyChanged(() => TextAnswer);
        }

        /// <summary>
        /// Messenger handler for the edited comment. Like UpdateTextAnswer, it always marks the
        /// entity dirty; IsCommentAdded and IsMandatoryQuestionPending keep their initial values.
        /// </summary>
        private void UpdateAnswerComment(string answerComment)
        {
            Entity.Comment = answerComment;
            AddConditionalIsDirty();
            RaisePropertyChanged(() => Comment);
        }

        /// <summary>
        /// Gives each yes/no question its own radio group so that choosing an option on one row
        /// does not clear another row. For an Index of 3, the name is RadioButtonGroup3. Other
        /// answer types keep their current name.
        /// </summary>
        public void SetRadioButtonGroupName()
        {
            if (IalIdAnswerType == QuestionAnswerType.YesNoType.GetKeyValue())
            {
                _radioButtonGroupName = "RadioButtonGroup" + Index;
                RaisePropertyChanged(() => RadioButtonGroupName);
            }
        }

        /// <summary>
        /// Puts the given type between the prefix and Index, so questions with equal Index but a
        /// different type get separate groups. Type X with Index 3 gives RadioButtonGroupX3.
        /// </summary>
        public void SetOfficeRadioButtonGroupName(string type)
        {
            if (IalIdAnswerType == QuestionAnswerType.YesNoType.GetKeyValue())
            {
                _radioButtonGroupName = "RadioButtonGroup"+ type + Index;
                RaisePropertyChanged(() => RadioButtonGroupName);
            }
        }

        /// <summary>
        /// Unregisters with the same tokens used at construction, so ID must be unchanged since
        /// then or the handlers stay registered. The owned list values and selected value are
        /// cleaned up before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "TextAnswer" + ID, UpdateTextAnswer);
            Messenger.Default.Unregister<string>(this, "AnswerComment" + ID, UpdateAnswerComment);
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

        #endregion //Custom methods

        #region Model properties

        /// <summary>
        /// Every model property follows this pattern. With no Entity, the getter returns null or
        /// the default and the setter does nothing. Otherwise a changed value is written to the
        /// entity and marks it dirty, while PropertyChanged is raised even when the value is equal.
        /// </summary>
        public string MqaId
        {
            get { return (Entity != null) ? Entity.MqaId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MqaId, value))
                    {
                        Entity.MqaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MqaId);
                }
            }
        }

        public string VesId
        {
            get { return (Entity != null) ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VlkIdSource
        {
            get { return (Entity != null) ? Entity.VlkIdSource : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VlkIdSource, value))
                    {
                        Entity.VlkIdSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkIdSource);
                }
            }
        }

        public string SourceId
        {
            get { return (Entity != null) ? Entity.SourceId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public string VlkSourceDescription
        {
            get { return (Entity != null) ? Entity.VlkSourceDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VlkSourceDescription, value))
                    {
                        Entity.VlkSourceDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkSourceDescription);
                }
            }
        }

        public string QuestionDescription
        {
            get { return (Entity != null) ? Entity.QuestionDescription : null; }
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

        public string QuestionReferenceNumber
        {
            get { return (Entity != null) ? Entity.QuestionReferenceNumber : null; }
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

        /// <summary>
        /// Decides which answer control and which validation rule apply. The control flags are
        /// computed in OnInitialised, so setting a new type here does not switch the control.
        /// </summary>
        public string IalIdAnswerType
        {
            get { return (Entity != null) ? Entity.IalIdAnswerType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IalIdAnswerType, value))
                    {
                        Entity.IalIdAnswerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalIdAnswerType);
                }
            }
        }

        public string AnswerType
        {
            get { return (Entity != null) ? Entity.AnswerType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AnswerType, value))
                    {
                        Entity.AnswerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AnswerType);
                }
            }
        }

        public int? Sequence
        {
            get { return (Entity != null) ? Entity.Sequence : null; }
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

        /// <summary>
        /// The setter compares raw strings, so text that differs only in HTML markup still counts
        /// as a change.
        /// </summary>
        public string TextAnswer
        {
            get { return (Entity != null) ? Entity.TextAnswer : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TextAnswer, value))
                    {
                        Entity.TextAnswer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TextAnswer);
                }
            }
        }

        public decimal? NumericAnswer
        {
            get { return (Entity != null) ? Entity.NumericAnswer : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumericAnswer, value))
                    {
                        Entity.NumericAnswer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumericAnswer);
                }
            }
        }

        /// <summary>
        /// Setting this does not update BooleanAnswerYes or BooleanAnswerNo; OnInitialised is the
        /// only place that sets them from BooleanAnswer.
        /// </summary>
        public bool? BooleanAnswer
        {
            get { return (Entity != null) ? Entity.BooleanAnswer : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BooleanAnswer, value))
                    {
                        Entity.BooleanAnswer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BooleanAnswer);
                }
            }
        }

        public DateTime? DateAnswer
        {
            get { return (Entity != null) ? Entity.DateAnswer : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateAnswer, value))
                    {
                        Entity.DateAnswer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateAnswer);
                }
            }
        }

        public string ScaleDescription
        {
            get { return (Entity != null) ? Entity.ScaleDescription : null; }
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
        /// A blank SclId makes a required dropdown question count as pending in OnInitialised.
        /// </summary>
        public string SclId
        {
            get { return (Entity != null) ? Entity.SclId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SclId, value))
                    {
                        Entity.SclId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SclId);
                }
            }
        }

        /// <summary>
        /// Read by the comment validation rule together with IsCommentRequired.
        /// </summary>
        public string Comment
        {
            get { return (Entity != null) ? Entity.Comment : null; }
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

        /// <summary>
        /// A non-blank QalId at initialisation starts loading this question's list values. Setting
        /// it later does not reload them.
        /// </summary>
        public string QalId
        {
            get { return (Entity != null) ? Entity.QalId : null; }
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

        public bool IsFindingRequired
        {
            get { return (Entity != null) ? Entity.IsFindingRequired : default(bool); }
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
        /// Each of the five answer rules reads this every time it runs, so a change takes effect on
        /// the next validation.
        /// </summary>
        public bool IsRequired
        {
            get { return (Entity != null) ? Entity.IsRequired : default(bool); }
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

        public bool IsCommentRequired
        {
            get { return (Entity != null) ? Entity.IsCommentRequired : default(bool); }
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

        public bool IsDeleted
        {
            get { return (Entity != null) ? Entity.IsDeleted : default(bool); }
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

        public string QudId
        {
            get { return (Entity != null) ? Entity.QudId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QudId, value))
                    {
                        Entity.QudId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QudId);
                }
            }
        }

        /// <summary>
        /// IsQuestionDescriptionAdded is decided from this value, not from QuestionDescription.
        /// </summary>
        public string QuestionRemarks
        {
            get { return (Entity != null) ? Entity.QuestionRemarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuestionRemarks, value))
                    {
                        Entity.QuestionRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionRemarks);
                }
            }
        }

        #endregion //Model properties

        /// <summary>
        /// Derives the display state from the entity once, right after the base constructor. It
        /// dereferences Entity without a null check, so the wrapper must be built with a non-null
        /// entity.
        /// </summary>
        private void OnInitialised()
        {
            // With BooleanAnswer true, Yes is checked and No unchecked; with false it is the
            // reverse; with null, both radios stay unchecked.
            if (BooleanAnswer != null)
            {
                _booleanAnswerYes = Convert.ToBoolean(BooleanAnswer);
                RaisePropertyChanged(() => BooleanAnswerYes);
                _booleanAnswerNo = !Convert.ToBoolean(BooleanAnswer);
                RaisePropertyChanged(() => BooleanAnswerNo);
            }

            // Plain text is converted to HTML and stored straight on the entity, bypassing the
            // setter, so this conversion does not mark the entity dirty. Text already starting
            // with the DOCTYPE prefix is left unchanged.
            if (!string.IsNullOrWhiteSpace(TextAnswer) && TextAnswer.StartsWith("<!DOCTYPE html") == false)
            {
                Entity.TextAnswer = SharedFunctions.GetJobDescriptionInHtmlFormat(TextAnswer);
            }

            // Takes the first stored list answer regardless of its IsDeleted flag, to be used for
            // preselection once the list values load.
            if (Entity.UserDefinedListAnswer != null && Entity.UserDefinedListAnswer.Any())
            {
                _userDefinedListAnswerResponse = Entity.UserDefinedListAnswer.FirstOrDefault();
            }

            // Each flag compares the same IalIdAnswerType with a different QuestionAnswerType key.
            // A null type, or one matching none of the keys, leaves every flag false.
            _isDateControl = IalIdAnswerType == QuestionAnswerType.Date.GetKeyValue();
            RaisePropertyChanged(() => IsDateControl);

            _isNumericControl = IalIdAnswerType == QuestionAnswerType.NumericType.GetKeyValue();
            RaisePropertyChanged(() => IsNumericControl);

            _isYesNoControl = IalIdAnswerType == QuestionAnswerType.YesNoType.GetKeyValue();
            RaisePropertyChanged(() => IsYesNoControl);

            _isDropdownControl = IalIdAnswerType == QuestionAnswerType.DrodownType.GetKeyValue();
            RaisePropertyChanged(() => IsDropdownControl);

            _isTextboxControl = IalIdAnswerType == QuestionAnswerType.TextType.GetKeyValue();
            RaisePropertyChanged(() => IsTextboxControl);

            _isUserDefinedAnswer = IalIdAnswerType == QuestionAnswerType.UserDefinedListType.GetKeyValue();
            RaisePropertyChanged(() => IsUserDefinedAnswer);

            // The comment gets the same HTML conversion as the text answer, before the blank
            // checks below run on the converted value.
            if (!string.IsNullOrWhiteSpace(Comment) && Comment.StartsWith("<!DOCTYPE html") == false)
            {
                Entity.Comment = SharedFunctions.GetJobDescriptionInHtmlFormat(Comment);
            }


            // CheckHTMLTextBlank decides whether remarks or a comment count as added.
            _isQuestionDescriptionAdded = !SharedFunctions.CheckHTMLTextBlank(QuestionRemarks);
            RaisePropertyChanged(() => IsQuestionDescriptionAdded);

            _isCommentAdded = !SharedFunctions.CheckHTMLTextBlank(Comment);
            RaisePropertyChanged(() => IsCommentAdded);

            // Started without awaiting, so the remaining steps run while the list loads.
            if (!string.IsNullOrWhiteSpace(QalId))
            {
                GetUserDefinedListValues();
            }

            // The question is pending when a required question lacks the value for its type, or
            // when a comment is required and blank whatever IsRequired says. For example,
            // IsRequired true, type Numeric and NumericAnswer null gives true. IsRequired false
            // but IsCommentRequired true with an empty comment also gives true. For user-defined
            // lists this test uses QalId, while the validation rule uses the selected item.
            _isMandatoryQuestionPending = (
                 IsRequired &&
                 ((IalIdAnswerType == QuestionAnswerType.Date.GetKeyValue() && !DateAnswer.HasValue) ||
                 (IalIdAnswerType == QuestionAnswerType.NumericType.GetKeyValue() && !NumericAnswer.HasValue) ||
                 (IalIdAnswerType == QuestionAnswerType.YesNoType.GetKeyValue() && !BooleanAnswer.HasValue) ||
                 (IalIdAnswerType == QuestionAnswerType.DrodownType.GetKeyValue() && string.IsNullOrWhiteSpace(SclId)) ||
                 (IalIdAnswerType == QuestionAnswerType.TextType.GetKeyValue() && SharedFunctions.CheckHTMLTextBlank(TextAnswer)) ||
                 (IalIdAnswerType == QuestionAnswerType.UserDefinedListType.GetKeyValue() && string.IsNullOrWhiteSpace(QalId)))
                 )
                 ||
                 (
                 IsCommentRequired && SharedFunctions.CheckHTMLTextBlank(Comment)
                 );
            RaisePropertyChanged(() => IsMandatoryQuestionPending);

            // The rules read the properties each time they run, so they reflect later edits even
            // though the flags above do not.
            CreateValidations();
        }

        /// <summary>
        /// The setter only updates the stored value and notifies; it does not touch the entity's
        /// VesId.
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

        public bool IsViewMode
        {
            get { return _isViewMode; }
            set
            {
                _isViewMode = value;
                RaisePropertyChanged(() => IsViewMode);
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
        /// These are the bound yes/no radio states. Setting them does not write BooleanAnswer back
        /// to the entity.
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

        /// <summary>
        /// Also assigned by SetRadioButtonGroupName and SetOfficeRadioButtonGroupName, which write
        /// the field only for yes/no questions.
        /// </summary>
        public string RadioButtonGroupName
        {
            get { return _radioButtonGroupName; }
            set
            {
                _radioButtonGroupName = value;
                RaisePropertyChanged(() => RadioButtonGroupName);
            }
        }

        public bool IsMandatoryQuestionPending
        {
            get { return _isMandatoryQuestionPending; }
            set
            {
                _isMandatoryQuestionPending = value;
                RaisePropertyChanged(() => IsMandatoryQuestionPending);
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

        public bool IsCommentAdded
        {
            get { return _isCommentAdded; }
            set
            {
                _isCommentAdded = value;
                RaisePropertyChanged(() => IsCommentAdded);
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
        /// Replaced as a whole by GetUserDefinedListValues. The setter does not clean up the
        /// previous collection.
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

        public UserDefinedListLibraryResponseViewModel SelectedUserDefinedListValue
        {
            get { return _selectedUserDefinedListValue; }
            set
            {
                // Set returns true only when the value actually changes, so choosing the same item
                // again leaves the entity's list answers untouched.
                if (Set(() => SelectedUserDefinedListValue, ref _selectedUserDefinedListValue, value))
                {
                    OnSelectedUserDefinedListValueChanged();
                }
            }
        }

        /// <summary>
        /// Runs OnInitialised after the base constructor. Used on its own, it skips the messenger
        /// subscriptions and leaves vessel, inspection type and view mode at their defaults.
        /// </summary>
        public MarineQuestionAnswerDetailResponseViewModel(MarineQuestionAnswerDetailResponse entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
    }
}
