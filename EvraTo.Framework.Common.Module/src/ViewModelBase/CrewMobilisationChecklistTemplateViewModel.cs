/*
 * Wraps a mobilisation checklist template together with the collection of question view models
 * that belong to it. The completion figures are computed from Questions on each read: the question
 * count, the number of questions whose AnswerValue is non-empty, and a message built from both.
 * None of these raise notifications when an answer changes. An owner calls RaiseIsCompleted to
 * refresh IsCompleted, and the IsCompleted getter in turn refreshes CompletedOutOfMessage. Cleanup
 * releases the questions before the base cleanup runs.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System.Linq;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.Crew;

    public partial class CrewMobilisationChecklistTemplateViewModel : BaseEntityWrapper<CrewMobilisationChecklistTemplate>, IDragData
    {
        private SpecialisedObservableCollection<CrewMobilisationChecklistQuestionViewModel> _questions;
        private bool _isManualCheckSelected;
        /// <summary>
        /// Starts true, unlike the other fields, which start false or null.
        /// </summary>
        private bool _isExpanded = true;

        #region Calculated Property

        /// <summary>
        /// Checklist template wrapper that owns its question view models and reports how many of
        /// them are answered.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                // The getter raises a change for CompletedOutOfMessage each time it is read, so
                // the message refreshes whenever completion is read.
                this.RaisePropertyChanged(() => this.CompletedOutOfMessage);
                // An empty or null question list gives 0 == 0, so it counts as completed.
                return this.NumberOfQuestions == this.NumberOfCompletedQuestion;
            }
        }
        

        public int NumberOfQuestions
        {
            // A null Questions counts as zero questions, which matches the zero that
            // NumberOfCompletedQuestion returns in the same case.
            get { return this.Questions != null ? this.Questions.Count : 0; }
        }

        public int NumberOfCompletedQuestion
        {
            get
            {
                if (this.Questions != null)
                {
                    // Null entries count as completed. A question is completed when its
                    // AnswerValue is non-empty; whitespace counts as completed here, unlike
                    // IsQuestionAnswered.
                    return
                        this.Questions.Count(
                            question =>
                            question != null ?
                            !string.IsNullOrEmpty(
                                            question.AnswerValue): true);
                }
                else
                {
                    return 0;
                }
            }
        }

        public string CompletedOutOfMessage
        {
            get
            {
                // For example, 3 answered out of 5 questions gives "3 out of 5 completed".
                return string.Format("{0} out of {1} completed", NumberOfCompletedQuestion, NumberOfQuestions);
            }
        }

        /// <summary>
        /// Callers use this after an answer changes, because the counts raise no notifications of
        /// their own.
        /// </summary>
        public void RaiseIsCompleted()
        {
            // Only IsCompleted is raised here. Bindings to CompletedOutOfMessage are refreshed
            // when the IsCompleted getter runs.
            this.RaisePropertyChanged(() => this.IsCompleted);
        }

        #endregion


        #region Cleanup

        /// <summary>
        /// Questions are cleaned up and released before base cleanup, so base never touches a live
        /// collection.
        /// </summary>
        public override void Cleanup()
        {
            // A second call finds Questions null and goes straight to the base cleanup.
            if (this.Questions != null)
            {
                this.Questions.Cleanup();
                // Assigning null goes through the setter, so a Questions change notification is
                // raised during cleanup.
                this.Questions = null;
            }

            base.Cleanup();
        }
        #endregion Cleanup

        #region === Entity Properties ===

        /// <summary>
        /// Each entity property below reads through to the entity and calls AddConditionalIsDirty
        /// only on a changed value. Without an entity, reads give null or false and writes are
        /// ignored.
        /// </summary>
        public string MctId
        {
            get
            {
                return Entity != null ? Entity.MctId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MctId, value))
                    {
                        Entity.MctId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MctId);
                }
            }
        }

        public string HtmId
        {
            get
            {
                return Entity != null ? Entity.HtmId : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HtmId, value))
                    {
                        Entity.HtmId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.HtmId);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Description);
                }
            }
        }

        public bool IsDefault
        {
            get
            {
                return Entity != null ? Entity.IsDefault : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDefault, value))
                    {
                        Entity.IsDefault = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.IsDefault);
                }
            }
        }

        public bool IsActive
        {
            get
            {
                return Entity != null ? Entity.IsActive : false;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>this.IsActive);
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return Entity != null ? Entity.IsSelected : false;
            }

            // Selection is stored on the entity, so toggling it marks the template dirty just like
            // a data change.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSelected, value))
                    {
                        Entity.IsSelected = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>IsSelected);
                }
            }
        }

        public string Nationalities
        {
            get
            {
                return Entity != null ? Entity.Nationalities : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationalities, value))
                    {
                        Entity.Nationalities = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>Nationalities);
                }
            }
        }

        public string NationalitiesDesc
        {
            get
            {
                return Entity != null ? Entity.NationalitiesDesc : null;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NationalitiesDesc, value))
                    {
                        Entity.NationalitiesDesc = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(()=>NationalitiesDesc);
                }
            }
        }
        #endregion

        #region === Constructors ===

        /// <summary>
        /// Creates an empty template. Questions stays null until a caller assigns it, so both
        /// counts read 0 and IsCompleted reads true.
        /// </summary>
        public CrewMobilisationChecklistTemplateViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new CrewMobilisationChecklistTemplate(), context, true, isStartMarkingDirty, true)
        {
        }

        #endregion

        /// <summary>
        /// Replacing the collection raises a notification for Questions only. IsCompleted and the
        /// counts are not re-raised, so bound completion values need RaiseIsCompleted afterwards.
        /// </summary>
        public SpecialisedObservableCollection<CrewMobilisationChecklistQuestionViewModel> Questions
        {
            get { return _questions; }
            set
            {
                _questions = value;
                RaisePropertyChanged(() => Questions);
            }
        }
    }
}
