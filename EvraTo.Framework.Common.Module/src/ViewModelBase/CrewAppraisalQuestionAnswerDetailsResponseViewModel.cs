/*
 * Wraps one appraisal question response for editing and keeps a child collection of answer view
 * models in step with it. Both constructors call OnInitialised. OnInitialised builds AnswerList
 * from Entity.QuestionAnswerList and gives each answer SetSelectedAnswerCount as its change
 * callback. It also picks the first selected answer as SelectedAnswer for single-choice questions
 * and subscribes SetSingleSelectionValue to the collection's OnSelectedItemChanged.
 * SetSelectedAnswerCount refreshes HeaderCount and the collection's SelectedItemCount and then
 * calls ExternalChange, while Cleanup detaches the handler and drops the collection before base
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewAppraisalQuestionAnswerDetailsResponseViewModel : BaseEntityWrapper<CrewAppraisalQuestionAnswerResponse>
    {
        /// <summary>
        /// Wraps an existing response and builds AnswerList from whatever answers it already
        /// carries; it passes false where the other constructor passes true as the third base
        /// argument.
        /// </summary>
        public CrewAppraisalQuestionAnswerDetailsResponseViewModel(CrewAppraisalQuestionAnswerResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Must run after the base constructor has stored Entity and NavigationContext, since
            // OnInitialised reads both.
            OnInitialised();
        }

        #region Constructor
        /// <summary>
        /// Public field with no initialiser, so it is still null when the constructor's call to
        /// SetSelectedAnswerCount runs; a caller that assigns it afterwards is only told of later
        /// recounts.
        /// </summary>
        public Action ExternalChange;
        /// <summary>
        /// Starts from a newly created CrewAppraisalQuestionAnswerResponse, so OnInitialised takes
        /// the empty-collection branch whenever that entity's QuestionAnswerList is null or empty.
        /// </summary>
        public CrewAppraisalQuestionAnswerDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewAppraisalQuestionAnswerResponse()
                   , context
                   , true
                   , isStartMarkingDirty
                   , true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Both branches leave AnswerList non-null, which the handler subscription and the first
        /// recount below rely on; a null or empty QuestionAnswerList yields an empty collection.
        /// </summary>
        private void OnInitialised()
        {
            if (Entity.QuestionAnswerList != null && Entity.QuestionAnswerList.Any())
            {

                // Each entity answer gets its own list view model, and SetSelectedAnswerCount is
                // handed to it as OnSelectedAnswerChange so a toggle on any answer can recount the
                // selection.
                AnswerList = new SpecialisedObservableCollection<CrewAppraisalQuestionAnswerListViewModel>(NavigationContext
                                                                                                              , Entity.QuestionAnswerList
                                                                                                              .Select(x => new CrewAppraisalQuestionAnswerListViewModel(x, NavigationContext)
                                                                                                              {
                                                                                                                  OnSelectedAnswerChange = SetSelectedAnswerCount

                                                                                                              }));
                // Only single-choice questions get an initial SelectedAnswer; if several answers
                // arrive already selected, the first in list order wins, and with IsAllowMultiple
                // true SelectedAnswer stays null.
                if (!IsAllowMultiple && AnswerList.Any(x => x.IsSelectedAnswer == true))
                {
                    // Written through the backing field and then announced on the next line, which
                    // has the same net effect as using the SelectedAnswer setter.
                    _selectedAnswer = AnswerList.FirstOrDefault(x => x.IsSelectedAnswer == true);
                    RaisePropertyChanged(() => this.SelectedAnswer);
                }
            }
            else
            {
                AnswerList = new SpecialisedObservableCollection<CrewAppraisalQuestionAnswerListViewModel>(NavigationContext);
            }
            // Subscribed after the collection is filled and whatever IsAllowMultiple holds;
            // Cleanup removes this same handler.
            AnswerList.OnSelectedItemChanged += SetSingleSelectionValue;
            // Sets the starting counts from the answers' initial flags, for example two of four
            // answers pre-selected gives HeaderCount 2.
            SetSelectedAnswerCount();
        }

        /// <summary>
        /// Keeps single selection exclusive: every answer is cleared, then the one matching selectedAnswer's
        /// QalId is marked. If two answers share that QalId, only the first is marked.
        /// </summary>
        private void SetSingleSelectionValue(CrewAppraisalQuestionAnswerListViewModel selectedAnswer)
        {
            // Clearing is skipped when nothing is selected; ToList takes a copy so List.ForEach
            // can reset each flag.
            if (AnswerList != null
                && AnswerList.Any(x => x.IsSelectedAnswer == true))
            {
                AnswerList.ToList().ForEach(x => x.IsSelectedAnswer = false);
            }
            // FirstOrDefault returns null if no answer has selectedAnswer's QalId, and setting
            // IsSelectedAnswer on it then throws. The chosen item must come from this list.
            AnswerList.FirstOrDefault(x => x.QalId == selectedAnswer.QalId).IsSelectedAnswer = true;
        }

        /// <summary>
        /// Public so callers can force a recount; once Cleanup has set AnswerList to null it does
        /// nothing, and it does not call ExternalChange either.
        /// </summary>
        public void SetSelectedAnswerCount()
        {
            if (AnswerList != null)
            {
                // Writing 0 first makes each count raise two notifications, so listeners fire even
                // when the total is unchanged; with three answers of which one is selected,
                // HeaderCount goes to 0 and then to 1.
                HeaderCount = 0;
                HeaderCount = AnswerList.Where(x => x.IsSelectedAnswer == true).Count();
                AnswerList.SelectedItemCount = 0;
                AnswerList.SelectedItemCount = AnswerList.Where(x => x.IsSelectedAnswer == true).Count();
                // ExternalChange runs last, after both counts hold the new total.
                if (this.ExternalChange != null)
                {
                    ExternalChange();
                }
            }
        }

        /// <summary>
        /// The handler is detached first because the event's delegate keeps a reference to this
        /// view model; the collection is then cleaned up and released before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (AnswerList != null)
            {
                AnswerList.OnSelectedItemChanged -= SetSingleSelectionValue;
                AnswerList.Cleanup();
                AnswerList = null;
            }
            base.Cleanup();
        }
        #endregion
        #region Properties

        /// <summary>
        /// Every entity-backed property below follows the same steps: ignore the set when Entity is
        /// null, write and call AddConditionalIsDirty only on a value change, then raise the
        /// notification.
        /// </summary>
        public string QadId
        {
            get { return Entity != null ? Entity.QadId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.QadId, value))
                    {
                        Entity.QadId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.QadId);
                }
            }
        }
        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }
        public string VlkIdSource
        {
            get { return Entity != null ? Entity.VlkIdSource : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VlkIdSource, value))
                    {
                        Entity.VlkIdSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VlkIdSource);
                }
            }
        }
        public string SourceDescription
        {
            get { return Entity != null ? Entity.SourceDescription : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SourceDescription, value))
                    {
                        Entity.SourceDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SourceDescription);
                }
            }
        }
        public string SourceId
        {
            get { return Entity != null ? Entity.SourceId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SourceId);
                }
            }
        }
        public string AqlId
        {
            get { return Entity != null ? Entity.AqlId : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AqlId, value))
                    {
                        Entity.AqlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AqlId);
                }
            }
        }
        public string QuestionTitle
        {
            get { return Entity != null ? Entity.QuestionTitle : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.QuestionTitle, value))
                    {
                        Entity.QuestionTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.QuestionTitle);
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }
        public string QuestionReferenceNumber
        {
            get { return Entity != null ? Entity.QuestionReferenceNumber : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.QuestionReferenceNumber, value))
                    {
                        Entity.QuestionReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.QuestionReferenceNumber);
                }
            }
        }
        public string AalIdAnswerType
        {
            get { return Entity != null ? Entity.AalIdAnswerType : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AalIdAnswerType, value))
                    {
                        Entity.AalIdAnswerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AalIdAnswerType);
                }
            }
        }
        public string AnswerType
        {
            get { return Entity != null ? Entity.AnswerType : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AnswerType, value))
                    {
                        Entity.AnswerType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AnswerType);
                }
            }
        }
        /// <summary>
        /// Boxed int? comparison: going from null to 0 is a change, while setting 3 over 3 is not.
        /// </summary>
        public int? SequenceNumber
        {
            get { return Entity != null ? Entity.SequenceNumber : default(System.Int32?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SequenceNumber);
                }
            }
        }
        public string TextAnswer
        {
            get { return Entity != null ? Entity.TextAnswer : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TextAnswer, value))
                    {
                        Entity.TextAnswer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TextAnswer);
                }
            }
        }
        /// <summary>
        /// Object.Equals on boxed decimals compares numeric value, so setting 1.00 when 1.0 is
        /// stored counts as unchanged and the entity keeps 1.0 with its original scale.
        /// </summary>
        public decimal? NumericAnswer
        {
            get { return Entity != null ? Entity.NumericAnswer : default(System.Decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NumericAnswer, value))
                    {
                        Entity.NumericAnswer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NumericAnswer);
                }
            }
        }
        /// <summary>
        /// Holds three states; moving between null and false counts as a change and calls
        /// AddConditionalIsDirty.
        /// </summary>
        public bool? BooleanAnswer
        {
            get { return Entity != null ? Entity.BooleanAnswer : default(System.Boolean?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BooleanAnswer, value))
                    {
                        Entity.BooleanAnswer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BooleanAnswer);
                }
            }
        }
        public DateTime? DateAnswer
        {
            get { return Entity != null ? Entity.DateAnswer : default(System.DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DateAnswer, value))
                    {
                        Entity.DateAnswer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DateAnswer);
                }
            }
        }
        public bool IsRequired
        {
            get { return Entity != null ? Entity.IsRequired : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsRequired, value))
                    {
                        Entity.IsRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsRequired);
                }
            }
        }
        public bool IsCommentRequired
        {
            get { return Entity != null ? Entity.IsCommentRequired : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCommentRequired, value))
                    {
                        Entity.IsCommentRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCommentRequired);
                }
            }
        }
        /// <summary>
        /// Read once by OnInitialised to decide on SelectedAnswer; setting it later recomputes
        /// neither SelectedAnswer nor the answers' selection flags.
        /// </summary>
        public bool IsAllowMultiple
        {
            get { return Entity != null ? Entity.IsAllowMultiple : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsAllowMultiple, value))
                    {
                        Entity.IsAllowMultiple = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsAllowMultiple);
                }
            }
        }
        public string Comment
        {
            get { return Entity != null ? Entity.Comment : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Comment);
                }
            }
        }
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(System.Boolean); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        /// <summary>
        /// Object.Equals is reference equality on the list, so assigning a different list with the
        /// same items still counts as a change; AnswerList is built only in the constructors, so a
        /// list assigned here is not wrapped into AnswerList.
        /// </summary>
        public List<CrewAppraisalQuestionAnswerList> QuestionAnswerList
        {
            get { return Entity != null ? Entity.QuestionAnswerList : default(List<CrewAppraisalQuestionAnswerList>); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.QuestionAnswerList, value))
                    {
                        Entity.QuestionAnswerList = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.QuestionAnswerList);
                }
            }
        }

        /// <summary>
        /// Backing field for AnswerList; Cleanup sets it to null through the property.
        /// </summary>
        SpecialisedObservableCollection<CrewAppraisalQuestionAnswerListViewModel> _answerList;
        /// <summary>
        /// Backing field for SelectedAnswer, also written directly by OnInitialised.
        /// </summary>
        CrewAppraisalQuestionAnswerListViewModel _selectedAnswer;
        public string QalIdParent
        {
            get { return Entity != null ? Entity.QalIdParent : default(System.String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.QalIdParent, value))
                    {
                        Entity.QalIdParent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.QalIdParent);
                }
            }
        }
        /// <summary>
        /// Selected-answer count as of the last SetSelectedAnswerCount call; it is not stored on
        /// Entity.
        /// </summary>
        private int _headerCount;

        /// <summary>
        /// View state only: the setter neither writes to Entity nor calls AddConditionalIsDirty,
        /// and it notifies even when the same collection is assigned again.
        /// </summary>
        public SpecialisedObservableCollection<CrewAppraisalQuestionAnswerListViewModel> AnswerList
        {
            get
            {
                return _answerList;
            }
            set
            {
                _answerList = value;
                RaisePropertyChanged(() => AnswerList);
            }
        }

        /// <summary>
        /// Setting this changes no answer's IsSelectedAnswer flag; those flags change through
        /// SetSingleSelectionValue when the collection raises OnSelectedItemChanged.
        /// </summary>
        public CrewAppraisalQuestionAnswerListViewModel SelectedAnswer
        {
            get
            {
                return _selectedAnswer;
            }
            set
            {
                _selectedAnswer = value;
                RaisePropertyChanged(() => SelectedAnswer);
            }
        }

        #endregion

        /// <summary>
        /// The setter raises a notification on every assignment, which SetSelectedAnswerCount uses
        /// by writing 0 before the real count.
        /// </summary>
        public int HeaderCount
        {
            get { return _headerCount; }
            set
            {
                _headerCount = value;
                RaisePropertyChanged(() => HeaderCount);
            }
        }
    }
}
