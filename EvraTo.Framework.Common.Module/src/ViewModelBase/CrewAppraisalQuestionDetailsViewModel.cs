/*
 * Wraps a crew appraisal question-details entity for data binding. Edits to its fields are passed
 * to the entity, and the wrapper is marked dirty only when a value actually changes. At
 * construction, the stored numeric answer and training flag are turned into at most one rating
 * boolean, so a view can show the answer as a set of options. Which number maps to which rating
 * depends on whether the question counts as a new template: either the IsNewTemplate flag is set
 * or the template id matches one of two enumeration keys. The rating flags live only in this
 * wrapper, and the code here never writes them back to the entity.
 */
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewAppraisalQuestionDetailsViewModel : BaseEntityWrapper<CrewAppraisalQuestionDetails>
    {
        #region Properties

        /// <summary>
        /// Rating fields belong to the view model alone; setting them neither changes the entity
        /// nor marks anything dirty.
        /// </summary>
        private bool _ratingHEF = false;
        private bool _ratingEFF = false;
        private bool _ratingIMP = false;
        private bool _ratingSIR = false;
        private bool _ratingSEF = false;
        private bool _ratingNA = false;
        private bool _ratingTraining = false;
        /// <summary>
        /// Read by CheckIsNewTemplate, which OnInitialised runs from the constructors, so a caller
        /// that sets it afterwards does not change the ratings chosen at construction.
        /// </summary>
        private bool _isNewTemplate = false;

        /// <summary>
        /// Every entity-backed property follows the same rule: with no entity the getter returns
        /// the type default and the setter does nothing. Otherwise the value goes to the entity and
        /// AddConditionalIsDirty runs only on a real change, while the change notification is
        /// raised even when the value is equal.
        /// </summary>
        public string AppraisalQuestionId
        {
            get { return Entity?.AppraisalQuestionId; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalQuestionId, value))
                    {
                        Entity.AppraisalQuestionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalQuestionId);
                }
            }
        }

        public string AppraisalQuestionDescription
        {
            get { return Entity?.AppraisalQuestionDescription; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalQuestionDescription, value))
                    {
                        Entity.AppraisalQuestionDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalQuestionDescription);
                }
            }
        }

        public string AppraisalTemplateId
        {
            get { return Entity?.AppraisalTemplateId; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalTemplateId, value))
                    {
                        Entity.AppraisalTemplateId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalTemplateId);
                }
            }
        }

        /// <summary>
        /// Null means no numeric answer. The rating flags are derived from this value only at
        /// construction, so changing it later leaves them as they were.
        /// </summary>
        public short? AnswerId
        {
            get { return Entity?.AnswerId; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AnswerId, value))
                    {
                        Entity.AnswerId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AnswerId);
                }
            }
        }

        public string AppraisalResultId
        {
            get { return Entity?.AppraisalResultId; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AppraisalResultId, value))
                    {
                        Entity.AppraisalResultId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AppraisalResultId);
                }
            }
        }

        public bool IsCancelled
        {
            // Value types cannot use the null-conditional operator alone, so a missing entity
            // yields false here.
            get { return Entity != null ? Entity.IsCancelled : default(bool); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCancelled, value))
                    {
                        Entity.IsCancelled = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCancelled);
                }
            }
        }

        public bool IsTraining
        {
            // Besides its own binding, this flag decides between RatingTraining and RatingNA when
            // AnswerId is null.
            get { return Entity != null ? Entity.IsTraining : default(bool); }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTraining, value))
                    {
                        Entity.IsTraining = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsTraining);
                }
            }
        }

        public string QuestionComments
        {
            get { return Entity?.QuestionComments; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuestionComments, value))
                    {
                        Entity.QuestionComments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuestionComments);
                }
            }
        }

        public string QuestionId
        {
            get { return Entity?.QuestionId; }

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


        #endregion

        #region Constructor

        /// <summary>
        /// Builds a fresh entity to wrap; if its AnswerId is null and IsTraining false,
        /// OnInitialised ends by setting RatingNA.
        /// </summary>
        public CrewAppraisalQuestionDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewAppraisalQuestionDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Convenience overload that starts with isStartMarkingDirty set to true.
        /// </summary>
        public CrewAppraisalQuestionDetailsViewModel(CrewAppraisalQuestionDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity, so the ratings reflect the answer already stored on it.
        /// </summary>
        public CrewAppraisalQuestionDetailsViewModel(CrewAppraisalQuestionDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Translates the stored answer into one rating flag. Flags start false, so at most one
        /// becomes true. For example, AnswerId 3 sets RatingSEF under a new template but RatingIMP
        /// under an old one.
        /// </summary>
        private void OnInitialised()
        {
            // The two branches differ only in the numbering, because the new scheme inserts SEF at
            // position 3 and shifts IMP and SIR up by one.
            if(CheckIsNewTemplate())
            {
                switch (AnswerId)
                {
                    // New scheme: 1 HEF, 2 EFF, 3 SEF, 4 IMP, 5 SIR. Any other non-null value,
                    // such as 6, sets no flag.
                    case 1:
                        RatingHEF = true;
                        break;
                    case 2:
                        RatingEFF = true;
                        break;
                    case 3:
                        RatingSEF = true;
                        break;
                    case 4:
                        RatingIMP = true;
                        break;
                    case 5:
                        RatingSIR = true;
                        break;
                    // An unanswered question counts as a training item when IsTraining is set, and
                    // as not applicable otherwise.
                    case null:

                        if (IsTraining)
                        {
                            // IsTraining is known to be true here, so this always sets
                            // RatingTraining to true.
                            RatingTraining = IsTraining;
                        }
                        else
                        {
                            RatingNA = true;
                        }

                        break;
                }
            }
            else
            {
                // Old scheme: 1 HEF, 2 EFF, 3 IMP, 4 SIR, with no SEF. A value of 5 or any other
                // unlisted number sets no flag.
                switch (AnswerId)
                {
                    case 1:
                        RatingHEF = true;
                        break;
                    case 2:
                        RatingEFF = true;
                        break;
                    case 3:
                        RatingIMP = true;
                        break;
                    case 4:
                        RatingSIR = true;
                        break;
                    case null:

                        if (IsTraining)
                        {
                            RatingTraining = IsTraining;
                        }
                        else
                        {
                            RatingNA = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// True when the flag was set or the template id equals the key of either NewTemplate or
        /// NewShipAssignedTemplate. An id matching neither key selects the old numbering.
        /// </summary>
        private bool CheckIsNewTemplate()
        {
           return IsNewTemplate ||
                 (AppraisalTemplateId ==
                 EnumsHelper.GetKeyValue(CrewAppraisalTemplate.NewTemplate) || AppraisalTemplateId == EnumsHelper.GetKeyValue(CrewAppraisalTemplate.NewShipAssignedTemplate));
        }

        /// <summary>
        /// Never clears RatingNA. If it is false, it becomes true only when IsTraining and every
        /// other rating flag are false. For example, with RatingEFF true it stays false; with
        /// everything false and IsTraining false it turns true.
        /// </summary>
        private void SetNAIfAllUnchecked()
        {
            if (!RatingNA)
            {
                RatingNA = !IsTraining && !RatingHEF && !RatingIMP && !RatingSIR && !RatingTraining && !RatingSEF && !RatingEFF;
            }
        }

        #endregion

        /// <summary>
        /// Rating setters store the value and notify unconditionally. They do not clear the other
        /// flags, so keeping only one selected is left to the caller or the view.
        /// </summary>
        public bool RatingHEF
        {
            get { return _ratingHEF; }
            set
            {
                _ratingHEF = value;
                RaisePropertyChanged(() => RatingHEF);
            }
        }

        public bool RatingEFF
        {
            get { return _ratingEFF; }
            set
            {
                _ratingEFF = value;
                RaisePropertyChanged(() => RatingEFF);
            }
        }

        public bool RatingIMP
        {
            get { return _ratingIMP; }
            set
            {
                _ratingIMP = value;
                RaisePropertyChanged(() => RatingIMP);
            }
        }

        public bool RatingSIR
        {
            get { return _ratingSIR; }
            set
            {
                _ratingSIR = value;
                RaisePropertyChanged(() => RatingSIR);
            }
        }

        public bool RatingSEF
        {
            get { return _ratingSEF; }
            set
            {
                _ratingSEF = value;
                RaisePropertyChanged(() => RatingSEF);
            }
        }

        public bool RatingNA
        {
            get { return _ratingNA; }
            set
            {
                _ratingNA = value;
                RaisePropertyChanged(() => RatingNA);
            }
        }

        public bool RatingTraining
        {
            get { return _ratingTraining; }
            set
            {
                _ratingTraining = value;
                RaisePropertyChanged(() => RatingTraining);
            }
        }

        /// <summary>
        /// Changing this after construction only notifies; the rating flags are not recomputed.
        /// </summary>
        public bool IsNewTemplate
        {
            get { return _isNewTemplate; }
            set
            {
                _isNewTemplate = value;
                RaisePropertyChanged(() => IsNewTemplate);
            }
        }
    }
}
