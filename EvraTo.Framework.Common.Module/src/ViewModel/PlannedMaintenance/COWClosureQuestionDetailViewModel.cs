/*
 * Presents one closure question together with its selectable answers and optional reasons.
 * OnInitialised, which both constructors call, copies entity data into child view models. Each
 * answer gets UpdateSelectedAnswer as its selection callback, so selecting an answer sets
 * AnswerSelected to that answer's entity. Comments is then validated against the selected answer's
 * CommentsMandatory flag. Comments, AnswerSelected and Sequence live only on this view model and
 * are not written back to Entity here.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;

using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class COWClosureQuestionDetailViewModel : BaseEntityWrapper<COWClosureQuestionDetail>
    {
        public string MlaIdQuestion
        {
            get { return Entity != null ? Entity.MlaIdQuestion : null; }
            set
            {
                if (Entity != null)
                {
                    OnMlaIdQuestionChanging(ref value);
                    if (!Equals(Entity.MlaIdQuestion, value))
                    {
                        Entity.MlaIdQuestion = value;
                        AddConditionalIsDirty();
                        OnMlaIdQuestionChanged();
                    }
                    RaisePropertyChanged(() => MlaIdQuestion);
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
                    OnQuestionChanging(ref value);
                    if (!Equals(Entity.Question, value))
                    {
                        Entity.Question = value;
                        AddConditionalIsDirty();
                        OnQuestionChanged();
                    }
                    RaisePropertyChanged(() => Question);
                }
            }
        }

        /// <summary>
        /// Holds the answer entity, not its view model; it is null until an answer is selected, and
        /// null again whenever no answer is selected.
        /// </summary>
        private COWClosureAnswerListDetail _answerSelected;
        public COWClosureAnswerListDetail AnswerSelected
        {
            get { return _answerSelected; }
            set
            {
                Set(() => AnswerSelected, ref _answerSelected, value);
            }
        }
        private SpecialisedObservableCollection<COWClosureAnswerListDetailViewModel> _answerList;
        public SpecialisedObservableCollection<COWClosureAnswerListDetailViewModel> AnswerList
        {
            get { return _answerList; }
            set
            {
                Set(() => AnswerList, ref _answerList, value);
            }
        }
        private string _comments;
        public string Comments
        {
            get { return _comments; }
            set
            {
                Set(() => Comments, ref _comments, value);
            }
        }
        private SpecialisedObservableCollection<COWClosureQuestionReasonDetailViewModel> _reasonDetails;
        public SpecialisedObservableCollection<COWClosureQuestionReasonDetailViewModel> ReasonDetails
        {
            get { return _reasonDetails; }
            set
            {
                Set(() => ReasonDetails, ref _reasonDetails, value);
            }
        }

        private int _sequence;
        public int Sequence
        {
            get { return _sequence; }
            set
            {
                Set(() => Sequence, ref _sequence, value);
            }
        }

        /// <summary>
        /// Unlike the entity-taking constructor, this one also runs OnCreated before OnInitialised.
        /// </summary>
        public COWClosureQuestionDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new COWClosureQuestionDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Passes false, true, true to the base rather than the two-argument form the answer and
        /// reason wrappers use, and calls OnInitialised without OnCreated.
        /// </summary>
        public COWClosureQuestionDetailViewModel(COWClosureQuestionDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        public void OnInitialised()
        {
            // When Entity.AnswerList is null, AnswerList keeps its previous value, which is null
            // for a new wrapper, so code reading it must allow for null.
            if (Entity != null && Entity.AnswerList != null)
            {
                // A new collection replaces any previous one rather than appending, so calling
                // OnInitialised again rebuilds the answers from Entity.
                AnswerList = new SpecialisedObservableCollection<COWClosureAnswerListDetailViewModel>(NavigationContext);
                // MlaIdQuestion is read once here, so changing it later does not rename existing
                // groups; a null id yields just "RadioButtonGroupClosure", shared by every
                // question without an id.
                AnswerList.AddRange(Entity.AnswerList.Select(x => new COWClosureAnswerListDetailViewModel(x, NavigationContext) { OnSelectedChange = UpdateSelectedAnswer, RadioButtonGroupName = "RadioButtonGroupClosure" + MlaIdQuestion }));
            }
            if (Entity != null && Entity.ReasonDetails != null)
            {
                ReasonDetails = new SpecialisedObservableCollection<COWClosureQuestionReasonDetailViewModel>(NavigationContext);
                ReasonDetails.AddRange(Entity.ReasonDetails.Select(x => new COWClosureQuestionReasonDetailViewModel(x, NavigationContext)));
            }
            CreateValidations();
        }

        private void UpdateSelectedAnswer()
        {
            // Takes the first selected answer in list order; with none selected AnswerSelected
            // becomes null, which switches off the Comments check. AnswerList is non-null here
            // because only its own items call back.
            var selected = AnswerList.FirstOrDefault(x => x.IsSelected);
            AnswerSelected = selected != null ? selected.Entity : null;
        }


        #region Restore & Delete
        #endregion

        #region Custom Methods
        #endregion

        #region Validation
        private void CreateValidations()
        {
            AddPropertyValidation(() => Comments, () =>
            {
                // Example: the selected answer has CommentsMandatory true and Comments is "  ", so
                // IsNullOrWhiteSpace is true and CommentBlankMessage is returned; non-blank text
                // or no selected answer returns null, meaning valid.
                if (AnswerSelected != null && AnswerSelected.CommentsMandatory && String.IsNullOrWhiteSpace(Comments))
                {
                    return Messages.CommentBlankMessage;
                }
                return null;
            });
        }

        #endregion

        /// <summary>
        /// Hooks for another part of this partial class; where no part implements them, the calls
        /// in the setters are dropped.
        /// </summary>
        partial void OnMlaIdQuestionChanging(ref string value);
        partial void OnMlaIdQuestionChanged();
        partial void OnQuestionChanging(ref string value);
        partial void OnQuestionChanged();
    }
}
