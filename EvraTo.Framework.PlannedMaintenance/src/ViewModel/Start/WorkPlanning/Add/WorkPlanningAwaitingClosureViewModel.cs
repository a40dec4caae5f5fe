/*
 * Drives the closure step of a work planning record, where the crew answers closure questions and
 * ticks reasons before the work is closed. Refresh receives the shared work planning detail. If
 * any approval detail is ready for closure, it loads the question set from the vessel service and
 * restores saved answers and reasons from the record's attribute values. If the record is already
 * completed without a closure approval, it marks the step as skipped and shows the completion
 * approval instead. Changes to questions mark the model dirty and invoke the two external
 * callbacks. SetSave then turns the current answers into a closure request.
 */
using GalaSoft.MvvmLight;
using Microsoft.Practices.ObjectBuilder2;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    /// <summary>
    /// Holds the step's own state; the shared detail object is supplied and replaced through
    /// Refresh rather than loaded here.
    /// </summary>
    public class WorkPlanningAwaitingClosureViewModel : BaseViewModel
    {
        #region Actions 
        /// <summary>
        /// Invoked at the end of Refresh and after every property change on a loaded question, so
        /// the owner can react to edits; null means nobody is notified.
        /// </summary>
        public Action RaiseExternalChanges;
        /// <summary>
        /// Invoked right after RaiseExternalChanges in the same two places, letting the owner
        /// recheck this section's validity.
        /// </summary>
        public Action CheckBookmarkSectionIsValid;
        /// <summary>
        /// Set only by the main constructor and read only in SetSave, where it supplies the
        /// request's user and role ids.
        /// </summary>
        private User _currentUserDetail;
        #endregion

        #region Properties 

        #region View Mode
        private bool _isInViewMode;

        /// <summary>
        /// Fixed at construction; there is no setter, so switching between view and edit needs a
        /// new instance.
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
        }
        #endregion

        #region Shared Object
        WorkPlanningDetailResponseViewModel _sharedObject;

        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }
        #endregion

        #region Step Number
        private int _stepNumber;

        /// <summary>
        /// Like IsInViewMode, fixed at construction and only exposed for binding.
        /// </summary>
        public int StepNumber
        {
            get { return _stepNumber; }
        }
        #endregion

        #region QuestionDetails 
        SpecialisedObservableCollection<COWClosureQuestionDetailViewModel> _questionDetails;

        public SpecialisedObservableCollection<COWClosureQuestionDetailViewModel> QuestionDetails
        {
            get { return _questionDetails; }
            set { Set(() => QuestionDetails, ref _questionDetails, value); }
        }
        #endregion

        #region ClosureUserDetails 
        WorkPlanningCurrentUserDetailViewModel _closureUserDetails;

        public WorkPlanningCurrentUserDetailViewModel ClosureUserDetails
        {
            get { return _closureUserDetails; }
            set { Set(() => ClosureUserDetails, ref _closureUserDetails, value); }
        }
        #endregion

        #region IsClosureStepSkipped
        private bool _isClosureStepSkipped;

        public bool IsClosureStepSkipped
        {
            get { return _isClosureStepSkipped; }
            set { Set(() => IsClosureStepSkipped, ref _isClosureStepSkipped, value); }
        }
        #endregion

        #region COW Completed Details 
        WorkPlanningApprovalDetailResponseViewModel _completeWorkDetail;

        public WorkPlanningApprovalDetailResponseViewModel CompleteWorkDetail
        {
            get { return _completeWorkDetail; }
            set { Set(() => CompleteWorkDetail, ref _completeWorkDetail, value); }
        }
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// The change notifications are raised here because the properties have no setters that
        /// would raise them.
        /// </summary>
        public WorkPlanningAwaitingClosureViewModel(INavigationContext navigationContext, bool isInViewMode, int stepNumber, User userDetails) : base(navigationContext)
        {
            _isInViewMode = isInViewMode;
            RaisePropertyChanged(() => IsInViewMode);

            _stepNumber = stepNumber;
            RaisePropertyChanged(() => StepNumber);

            _currentUserDetail = userDetails;
        }

        /// <summary>
        /// Parameterless constructor for the designer; it builds on a design navigation context and
        /// does no design-time setup.
        /// </summary>
        public WorkPlanningAwaitingClosureViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Runs each question's own Validate, then checks that every question has an answer and
        /// that mandatory reasons have at least one tick, showing one warning per failed rule.
        /// Writing x.Validate() before &amp;&amp; isValid makes every question validate even after
        /// an earlier one has failed. A null or empty question list is valid.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            bool isReasonValid = true;
            bool isAnswerValid = true;
            if (QuestionDetails != null && QuestionDetails.Any())
            {
                QuestionDetails.ForEach(x =>
                {
                    isValid = x.Validate() && isValid;
                    // A question whose reason list is null passes this check even when its answer
                    // makes a reason mandatory.
                    if (x.AnswerSelected != null && x.AnswerSelected.ReasonMandatory && x.ReasonDetails != null && !x.ReasonDetails.Any(y => y.IsChecked))
                    {
                        isReasonValid = false;
                    }
                    if (x.AnswerSelected == null)
                    {
                        isAnswerValid = false;
                    }
                });
                isValid = isReasonValid && isAnswerValid && isValid;
                if (!isReasonValid)
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Atleast one reason should be selected.");
                }
                if (!isAnswerValid)
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "It is mandatory to answer all the questions.");
                }
            }
            return isValid;
        }

        /// <summary>
        /// Silent counterpart of Validate: no dialogs and no per-question Validate call. It adds a
        /// check that comments are filled in when the chosen answer requires them. For example, an
        /// answer with CommentsMandatory and comments of only spaces fails.
        /// </summary>
        public bool ValidateClosureSection()
        {
            bool isValid = true;
            bool isReasonValid = true;
            bool isAnswerValid = true;
            if (QuestionDetails != null && QuestionDetails.Any())
            {
                QuestionDetails.ForEach(x =>
                {
                    if (x.AnswerSelected != null && x.AnswerSelected.CommentsMandatory && string.IsNullOrWhiteSpace(x.Comments))
                        isValid = false;
                    if (x.AnswerSelected != null && x.AnswerSelected.ReasonMandatory && x.ReasonDetails != null && !x.ReasonDetails.Any(y => y.IsChecked))
                        isReasonValid = false;
                    if (x.AnswerSelected == null)
                        isAnswerValid = false;
                });
                isValid = isReasonValid && isAnswerValid && isValid;
            }
            return isValid;
        }

        #region Refresh

        /// <summary>
        /// Branches on the approval details. If any has the ready-for-closure status, it loads
        /// questions and restores answers. Otherwise, if the record status is completed, the step
        /// is skipped. If neither holds, nothing but the shared object changes. In view mode the
        /// dirty flags are cleared afterwards, and both callbacks run in every case.
        /// </summary>
        public async Task Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            SharedObject = parameter;
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null)
            {
                if (SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.ReadyForCOWClosure)))
                {
                    // Questions are reloaded from the service on each refresh, so restored answers
                    // always land on a fresh set when the load succeeds. After a cancelled or
                    // empty load, the previous collection, or null, is used.
                    await GetCOWClosureDetailsAsync();
                    IsClosureStepSkipped = false;
                    if (SharedObject.Entity.AttributeValues != null && SharedObject.Entity.AttributeValues.Any())
                    {
                        if (QuestionDetails != null && QuestionDetails.Any())
                        {
                            foreach (COWClosureQuestionDetailViewModel item in QuestionDetails)
                            {
                                // Saved answers are matched by attribute id equal to the question
                                // id. Question and reason ids share the same attribute value list.
                                if (SharedObject.Entity.AttributeValues.Any(x => x.MlaIdAttribute == item.MlaIdQuestion))
                                {
                                    bool? value = SharedObject.Entity.AttributeValues.FirstOrDefault(x => x.MlaIdAttribute == item.MlaIdQuestion).BoolValue;
                                    // Marks the answer whose ValueOnSelected equals the stored
                                    // value; for example, a stored true selects the answer whose
                                    // value on selection is true. Non-matching answers are left as
                                    // they are, and a stored null only matches an answer whose
                                    // value is also null.
                                    item.AnswerList.ForEach(x => { if (x.ValueOnSelected == value) { x.IsSelected = true; } });
                                    item.Comments = SharedObject.Entity.AttributeValues.FirstOrDefault(x => x.MlaIdAttribute == item.MlaIdQuestion).Comments;
                                }
                                if (item.ReasonDetails != null && item.ReasonDetails.Any())
                                {
                                    // A reason with a saved attribute takes its stored value, with
                                    // null read as unchecked. Reasons without a saved attribute
                                    // keep their loaded state.
                                    item.ReasonDetails.ForEach(reason => { if (SharedObject.Entity.AttributeValues.Any(y => y.MlaIdAttribute == reason.MlaIdReason)) { reason.IsChecked = SharedObject.Entity.AttributeValues.FirstOrDefault(y => y.MlaIdAttribute == reason.MlaIdReason).BoolValue.GetValueOrDefault(); } });
                                }
                            }
                        }
                    }
                }
                else if (!SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.ReadyForCOWClosure)) && SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.COWCompleted))
                {
                    // No question is loaded in this branch, so QuestionDetails keeps whatever an
                    // earlier refresh left there.
                    IsClosureStepSkipped = true;
                    WorkPlanningApprovalDetailResponse completeWorkDetail = SharedObject.Entity.ApprovalDetails.FirstOrDefault(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.COWCompleted));

                    if (completeWorkDetail != null)
                    {
                        CompleteWorkDetail = new WorkPlanningApprovalDetailResponseViewModel(completeWorkDetail, NavigationContext, false);
                    }
                }
            }
            if (IsInViewMode)
            {
                // Clearing runs after the restore, so in view mode any dirty mark set by question
                // change handlers during the restore is dropped.
                ClearAllIsDirty();
            }
            #region Call External Action
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }

            if (CheckBookmarkSectionIsValid != null)
            {
                CheckBookmarkSectionIsValid();
            }
            #endregion
        }

        /// <summary>
        /// Takes the closing authority as the closure personnel that the closure request names.
        /// </summary>
        public Task LoadClosurePersonnelDetails()
        {
            if (ClosureAuthorityUserDetail != null)
            {
                ClosureUserDetails = ClosureAuthorityUserDetail;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Releases any earlier request's token before taking a new one, so a newer call supersedes
        /// an older one. The busy count is raised for the call and always lowered in finally. A
        /// cancelled call returns without touching QuestionDetails.
        /// </summary>
        public async Task GetCOWClosureDetailsAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            List<Contracts.Custom.PlannedMaintenance.COWClosureQuestionDetail> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselPMSService.GetCOWClosureDetails(token);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                base.RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // A new collection replaces the old one only when the service returned at least
                // one question.
                QuestionDetails = new SpecialisedObservableCollection<COWClosureQuestionDetailViewModel>(NavigationContext);
                QuestionDetails.AddRange(response.Select(x => new COWClosureQuestionDetailViewModel(x, NavigationContext)));
                // Dirty flags are cleared before the change handler is attached, so building the
                // collection does not count as an edit.
                ClearAllIsDirty();
                QuestionDetails.ForEach(x => x.PropertyChanged += AwaitingClosure_PropertyChanged);
            }
        }

        /// <summary>
        /// Handles a change on any loaded question: marks this model dirty, then notifies the owner
        /// in the same order as Refresh.
        /// </summary>
        private void AwaitingClosure_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AddIsDirty();

            #region Call External Action
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }

            if(CheckBookmarkSectionIsValid != null)
            {
                CheckBookmarkSectionIsValid();
            }
            #endregion
        }

        #region Set Save

        /// <summary>
        /// Returns null when no shared object has been set. The user and role come from the current
        /// user given at construction, and the crew, temporary crew and rank come from
        /// ClosureUserDetails. Each id is null when its source is missing.
        /// </summary>
        public COWClosureRequest SetSave()
        {
            if (SharedObject != null)
            {
                COWClosureRequest request = new COWClosureRequest
                {
                    PpwId = SharedObject.PpwId,
                    VesselId = SharedObject.VesselId,
                    UserId = _currentUserDetail != null ? _currentUserDetail.UserId : null,
                    RoleId = _currentUserDetail != null && _currentUserDetail.PrimaryRole != null ? _currentUserDetail.PrimaryRole.RoleId : null,
                    CrwId = ClosureUserDetails != null ? ClosureUserDetails.CrwId : null,
                    CrwIdTp = ClosureUserDetails != null ? ClosureUserDetails.CrwTempId : null,
                    RankId = ClosureUserDetails != null ? ClosureUserDetails.RankId : null,
                };

                // When there are no questions, AttributeValues is left unassigned by this method.
                if (QuestionDetails != null && QuestionDetails.Any())
                {
                    request.AttributeValues = new List<WorkPlanningAttributeValueResponse>();
                    QuestionDetails.ForEach(x =>
                    {
                        // Unanswered questions add no answer entry but still add their reasons
                        // below.
                        if (x.AnswerSelected != null)
                        {
                            request.AttributeValues.Add(new WorkPlanningAttributeValueResponse
                            {
                                PpwId = SharedObject.PpwId,
                                VesId = SharedObject.VesselId,
                                MlaIdAttribute = x.MlaIdQuestion,
                                BoolValue = x.AnswerSelected.ValueOnSelected,
                                Comments = x.Comments
                            });
                        }
                        // Every reason is written, checked or not, with IsChecked as its value.
                        // For example, an answered question with three reasons adds four entries:
                        // one for the answer and three for the reasons.
                        if (x.ReasonDetails != null && x.ReasonDetails.Any())
                        {
                            x.ReasonDetails.ForEach(y =>
                            {
                                request.AttributeValues.Add(new WorkPlanningAttributeValueResponse
                                {
                                    PpwId = SharedObject.PpwId,
                                    VesId = SharedObject.VesselId,
                                    MlaIdAttribute = y.MlaIdReason,
                                    BoolValue = y.IsChecked
                                });
                            });
                        }
                    });
                }
                return request;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Clears dirty state on this model, the question collection and each question, the closure
        /// user, the shared object, and the navigation context and its parent. This stops a load or
        /// a view-mode refresh from showing as unsaved changes further up.
        /// </summary>
        public void ClearAllIsDirty()
        {
            base.ClearIsDirty();
            if (_questionDetails != null)
            {
                _questionDetails.ClearIsDirty();
                if(_questionDetails.Any())
                    _questionDetails.ToList().ForEach(x => x.ClearIsDirty());
            }
            if (_closureUserDetails != null)
            {
                _closureUserDetails.ClearIsDirty();
            }
            if (SharedObject != null)
            {
                SharedObject.ClearIsDirty();
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();

                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }
        }

        /// <summary>
        /// Detaches the question change handler before cleaning up the collection, so the cleanup
        /// cannot trigger dirty marks or callbacks. The fields are then nulled, and the base class
        /// cleans up last.
        /// </summary>
        public override void Cleanup()
        {
            if (_questionDetails != null)
            {
                QuestionDetails.ForEach(x => x.PropertyChanged -= AwaitingClosure_PropertyChanged);
                _questionDetails.Cleanup();
                _questionDetails = null;
            }
            if (_closureUserDetails != null)
            {
                _closureUserDetails.Cleanup();
                _closureUserDetails = null;
            }
            base.Cleanup();
        }
        #endregion
        #endregion

        private EvraTo.Framework.Common.Module.ViewModel.WorkPlanning.WorkPlanningCurrentUserDetailViewModel _closureAuthorityUserDetail;

        /// <summary>
        /// Source for LoadClosurePersonnelDetails; when it is null, that method leaves
        /// ClosureUserDetails unchanged.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.WorkPlanning.WorkPlanningCurrentUserDetailViewModel ClosureAuthorityUserDetail
        {
            get { return _closureAuthorityUserDetail; }
            set { Set(() => ClosureAuthorityUserDetail, ref _closureAuthorityUserDetail, value); }
        }

        private EvraTo.Framework.Common.Module.ViewModel.WorkPlanning.WorkPlanningCurrentUserDetailViewModel _closureUserDetail;

        public EvraTo.Framework.Common.Module.ViewModel.WorkPlanning.WorkPlanningCurrentUserDetailViewModel ClosureUserDetail
        {
            get { return _closureUserDetail; }
            set { Set(() => ClosureUserDetail, ref _closureUserDetail, value); }
        }
    }
}
