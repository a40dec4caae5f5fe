/*
 * Loads the checklist questions for a work plan held in SharedObject and wraps each one in a row
 * view model. Answers given to the constructor are laid over the fetched questions. Whenever an
 * answer changes, the view model recalculates the work plan's HSE, MOC, JSA and permit flags. If a
 * JSA or a permit linked to the job would no longer be required, it turns the changed answer back
 * to Yes. Refresh sets SharedObject, decides view mode and then fetches the questions. Validate,
 * SetSave and ClearViewDirty act later on the collection built by that fetch.
 */
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class AdhocJobCheckListViewModel : BaseViewModel
    {
        #region Declaration

        /// <summary>
        /// Invoked at the end of every answer-change pass, after the flags are recalculated. A null
        /// value means no listener. Cleanup resets it to null.
        /// </summary>
        public Action RaiseExternalChanges;

        /// <summary>
        /// Runs after RaiseExternalChanges and before CheckBookmarkSectionIsValid in each
        /// answer-change pass.
        /// </summary>
        public Action OnChecklistAnsweredUpdateRisk;

        public Action CheckBookmarkSectionIsValid;

        /// <summary>
        /// Answers passed to the constructor. The fetch copies them onto questions with a matching
        /// QudId. Cleanup empties this list and then drops it.
        /// </summary>
        private List<WorkPlanningChecklistResponse> _savedChecklistResponse;

        /// <summary>
        /// Answers from an earlier checklist. They are applied after the saved answers, so they
        /// override them. They apply only when the status is SavedatPPWPartOne, and only to
        /// questions that are not system generated.
        /// </summary>
        private List<WorkPlanningChecklistResponse> _previousCOWChecklist;

        /// <summary>
        /// After construction, only Refresh changes this, and only when the constructor received
        /// false.
        /// </summary>
        private bool _isInViewMode;

        private WorkPlanningDetailResponseViewModel _sharedObject;

        /// <summary>
        /// Set once by the constructor and exposed read-only.
        /// </summary>
        private int _stepNumber;

        #endregion

        #region Properties

        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;

            }
        }

        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public int StepNumber
        {
            get { return _stepNumber; }
        }

        #endregion

        #region Constructors

        public AdhocJobCheckListViewModel(INavigationContext navigationContext, bool isInViewMode, int stepNumber,
            List<WorkPlanningChecklistResponse> checklistResponses, List<WorkPlanningChecklistResponse> previousCOWChecklist = null)
            : base(navigationContext)
        {
            _isInViewMode = isInViewMode;
            RaisePropertyChanged(() => IsInViewMode);

            _stepNumber = stepNumber;
            RaisePropertyChanged(() => StepNumber);

            _savedChecklistResponse = checklistResponses;
            _previousCOWChecklist = previousCOWChecklist;
        }

        /// <summary>
        /// Design-time constructor: the fields keep their defaults, so IsInViewMode is false,
        /// StepNumber is 0 and both answer lists are null.
        /// </summary>
        public AdhocJobCheckListViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The checks run only when the collection has items, so a null or empty collection adds no
        /// message here. The Yes check runs only after the answered check passes, so at most one
        /// message is added per call. For example, three questions answered No, No, No add "At
        /// least one answer should be Yes." The non-short-circuit &amp; makes base.Validate run
        /// even when this data is invalid.
        /// </summary>
        public override bool Validate()
        {
            var isDataValid = true;


            if (SharedObject != null && SharedObject.ChecklistCollection != null && SharedObject.ChecklistCollection.Any())
            {
                if (SharedObject.ChecklistCollection.Any(x => !x.BooleanAnswer.HasValue))
                {
                    SharedObject.ErrorList.Add("Kindly answer all questions.");
                    isDataValid = false;
                }

                if (isDataValid && !SharedObject.ChecklistCollection.Any(x => x.BooleanAnswerYes))
                {
                    SharedObject.ErrorList.Add("At least one answer should be Yes.");
                    isDataValid = false;
                }
            }

            return base.Validate() & isDataValid;
        }

        /// <summary>
        /// Applies the same two rules as Validate but writes nothing to ErrorList, so a section can
        /// be checked quietly. It still calls base.Validate.
        /// </summary>
        public bool ValidateChecklistSection()
        {
            var isDataValid = true;


            if (SharedObject != null && SharedObject.ChecklistCollection != null && SharedObject.ChecklistCollection.Any())
            {
                if (SharedObject.ChecklistCollection.Any(x => !x.BooleanAnswer.HasValue))
                {
                    isDataValid = false;
                }

                if (isDataValid && !SharedObject.ChecklistCollection.Any(x => x.BooleanAnswerYes))
                {
                    isDataValid = false;
                }
            }

            return base.Validate() & isDataValid;
        }

        /// <summary>
        /// When the constructor set view mode, it stays on whatever the status is. Otherwise the
        /// form is editable only when the status is blank, WorkStarted or SavedatPPWPartOne. A null
        /// parameter gives view mode.
        /// </summary>
        public async Task Refresh(WorkPlanningDetailResponseViewModel parameter)
        {
            SharedObject = parameter;

            if (!IsInViewMode)
            {
                if (SharedObject != null
                    && (string.IsNullOrWhiteSpace(SharedObject.StatusId) || SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted)
                    || SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.SavedatPPWPartOne)))
                {
                    _isInViewMode = false;
                }
                else
                {
                    _isInViewMode = true;
                }


                RaisePropertyChanged(() => IsInViewMode);
            }
            await GetWorkPlanningChecklistAsync();

        }

        private async Task GetWorkPlanningChecklistAsync()
        {
            List<WorkPlanningChecklistResponse> checkList = null;

            ReleaseCurrentCancelationToken();
            // Each fetch takes a fresh cancellation token.
            var token = GetCurrentCancellationToken();

            // RemoveIsBusy sits in the finally block, so the busy count is restored even when the
            // call throws. A cancelled call is swallowed and leaves checkList null, which sends
            // control to the branch that clears the collection.
            AddIsBusy();
            var request = new WorkPlanningChecklistRequest
            {
                VesselId = SharedObject?.VesselId,
                WorkPlanningId = SharedObject?.PpwId,
                WorkPlanningSourceId = SharedObject?.SourceId,
                WorkPlanningSourceTypeId = SharedObject?.SourceTypeId,
                WorkPlanningSourceHistoryId = SharedObject?.SourceHistoryId
            };
            try
            {
                checkList = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningChecklist(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (checkList != null && checkList.Any())
            {
                // Saved answers are merged first and previous-checklist answers second, so for a
                // question present in both lists the previous answer wins.
                if (_savedChecklistResponse != null && _savedChecklistResponse.Any())
                {
                    _savedChecklistResponse.ForEach(r =>
                    {
                        var updatedChecklistResponse = checkList.FirstOrDefault(c => string.Equals(c.QudId, r.QudId));
                        if (updatedChecklistResponse != null)
                        {
                            updatedChecklistResponse.BooleanAnswer = r.BooleanAnswer;
                        }
                    });
                }

                if (_previousCOWChecklist != null && _previousCOWChecklist.Any() &&
                        SharedObject.StatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.SavedatPPWPartOne))
                {

                    _previousCOWChecklist.ForEach(x =>
                    {
                        var updatedChecklistResponse = checkList.FirstOrDefault(c => string.Equals(c.QudId, x.QudId));
                        if (updatedChecklistResponse != null && !updatedChecklistResponse.IsQuestionSystemGenerated)
                        {
                            updatedChecklistResponse.BooleanAnswer = x.BooleanAnswer;
                        }
                    });
                }


                // Select is lazy, so srNo rises as the collection enumerates. Serial numbers start
                // at 1, and the group names run WorkPlanningAdhocJobGroup1,
                // WorkPlanningAdhocJobGroup2 and so on. This keeps each question's radio buttons
                // in their own group.
                var srNo = 0;
                SharedObject.ChecklistCollection = new SpecialisedObservableCollection<WorkPlanningChecklistResponseViewModel>(NavigationContext,
                    checkList.Select(x => new WorkPlanningChecklistResponseViewModel(x, NavigationContext) { OnAnswerChanged = OnCheckistAnswered, SerialNo = ++srNo, RadioButtonGroupName = "WorkPlanningAdhocJobGroup" + srNo.ToString() }));
            }
            else
            {
                SharedObject.ChecklistCollection = null;
            }

            // Runs the answer-change pass once for the loaded answers so the flags and callbacks
            // match them. Because qudId is null, the forcing steps look for a question whose QudId
            // is null.
            OnCheckistAnswered(null);
        }

        /// <summary>
        /// Each flag is true when any question answered Yes carries the matching attribute. For
        /// example, if one Yes answer has the JSARequired attribute, IsJsaRequired becomes true,
        /// whatever the other answers are. IsPermitRequired instead needs a Yes answer whose entity
        /// lists at least one required permit.
        /// </summary>
        private void OnCheckistAnswered(string qudId)
        {
            if (SharedObject != null && SharedObject.ChecklistCollection != null && SharedObject.ChecklistCollection.Any())
            {
                SharedObject.IsHseRequired =
                    SharedObject.ChecklistCollection.Any(x => x.BooleanAnswerYes && x.Entity.Attributes.Any(y => y.VlkIdAttribute == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.HSERequired)));

                SharedObject.IsMocRequired =
                    SharedObject.ChecklistCollection.Any(x => x.BooleanAnswerYes && x.Entity.Attributes.Any(y => y.VlkIdAttribute == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.MOCRequired)));

                SharedObject.IsJsaRequired =
                    SharedObject.ChecklistCollection.Any(x => x.BooleanAnswerYes && x.Entity.Attributes.Any(y => y.VlkIdAttribute == EnumsHelper.GetKeyValue(QuestionChecklistAttribute.JSARequired)));

                SharedObject.IsPermitRequired =
                    SharedObject.ChecklistCollection.Any(x => x.BooleanAnswerYes && x.Entity.RequiredPermits != null && x.Entity.RequiredPermits.Any());

                // Must follow the flag recalculation because it reads IsJsaRequired.
                VerifyIfJSAIsMapped(qudId);

                VerifyIfPermitIsMapped(qudId);
                // Runs after both checks, so it sees any flag they forced back to true.
                SharedObject.SetRequiredLinks();
            }

            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }

            if (OnChecklistAnsweredUpdateRisk != null)
            {
                OnChecklistAnsweredUpdateRisk();
            }

            if (CheckBookmarkSectionIsValid != null)
            {
                CheckBookmarkSectionIsValid();
            }


        }

        /// <summary>
        /// Acts only when no Yes answer requires a JSA while a JSA is mapped. It alerts the user,
        /// restores IsJsaRequired and sets the changed question back to Yes.
        /// </summary>
        private void VerifyIfJSAIsMapped(string qudId)
        {
            if (SharedObject != null && !SharedObject.IsJsaRequired)
            {
                if (SharedObject.IsJsaMapped)
                {
                    if (SharedObject.ChecklistCollection != null)
                    {
                        VMService.DialogService.Alert("At least one of the answer for checklist question should have JSA required as JSA is linked to this job. If JSA is not required to job, unlink JSA from Links then update checklist question.");
                        SharedObject.IsJsaRequired = true;
                        SharedObject.ChecklistCollection.ForEach(x =>
                        {
                            if (x.QudId == qudId)
                            {
                                x.SetBooleanAnswerToYes();
                            }
                        });

                    }
                }
            }
        }

        /// <summary>
        /// Example: the changed question A lists permits P1 and P2, and question B, answered Yes,
        /// lists P2. After the removal loop only P1 remains. If a required link with Identifier P1
        /// is mapped and A is answered No, the user is alerted and A is set back to Yes.
        /// </summary>
        private void VerifyIfPermitIsMapped(string qudId)
        {
            if (SharedObject != null && SharedObject.ChecklistCollection != null)
            {
                List<string> permitsToCheck = null;
                // The permits are collected whatever the changed question's answer is. The answer
                // is checked only before forcing.
                if (SharedObject.ChecklistCollection.FirstOrDefault(x => x.QudId == qudId) != null && SharedObject.ChecklistCollection.FirstOrDefault(x => x.QudId == qudId).Entity != null && SharedObject.ChecklistCollection.FirstOrDefault(x => x.QudId == qudId).Entity.RequiredPermits != null)
                {
                    permitsToCheck = SharedObject.ChecklistCollection.FirstOrDefault(x => x.QudId == qudId).Entity.RequiredPermits.Select(y => y.EPermitId).ToList();
                }

                // Removes every permit that another question answered Yes also lists. What
                // remains is required only by the changed question.
                SharedObject.ChecklistCollection.ForEach(x =>
                {
                    if (x.QudId != qudId && x.BooleanAnswerYes)
                    {
                        if (x.Entity != null && x.Entity.RequiredPermits != null)
                        {
                            x.Entity.RequiredPermits.ForEach(y =>
                            {
                                if (permitsToCheck != null)
                                {
                                    if (permitsToCheck.Any(epm => epm == y.EPermitId))
                                    {
                                        // List.Remove drops only the first occurrence, so a permit
                                        // listed twice by the changed question can survive one
                                        // match.
                                        permitsToCheck.Remove(y.EPermitId);
                                    }
                                }
                            });
                        }

                    }
                });
                // permitsToCheck stays null when no question matches qudId or its entity or permit
                // list is null, and then nothing is enforced.
                if (permitsToCheck != null && SharedObject.RequiredLinks!=null)
                {
                    var showAlert = false;
                    if (SharedObject.RequiredLinks != null)
                    {
                        SharedObject.RequiredLinks.ForEach(x =>
                        {
                            if (permitsToCheck.Any(epm => epm == x.Identifier) && x.IsMapped)
                            {
                                showAlert = true;
                            }
                        });                       

                    }
                    if (showAlert)
                    {
                        SharedObject.ChecklistCollection.ForEach(x =>
                        {
                            if (x.QudId == qudId)
                            {
                                // Only a No answer is forced to Yes. An unanswered question is
                                // left alone.
                                if (x.BooleanAnswerNo)
                                {
                                    VMService.DialogService.Alert("At least one of the answer for checklist question should have Permit required as Permit is linked to this job. If Permit is not required to job, unlink Permit from Links then update checklist question.");
                                    SharedObject.IsPermitRequired = true;
                                    x.SetBooleanAnswerToYes();
                                }
                            }
                        });

                    }
                }
            }
        }

        /// <summary>
        /// Copies each row's Entity into the work plan entity. A null or empty collection is stored
        /// as null, not as an empty list.
        /// </summary>
        public void SetSave()
        {
            if (SharedObject != null && SharedObject.Entity != null)
            {
                if (SharedObject.ChecklistCollection != null && SharedObject.ChecklistCollection.Any())
                {
                    SharedObject.Entity.Checklist = SharedObject.ChecklistCollection.Select(x => x.Entity).ToList();
                }
                else
                {
                    SharedObject.Entity.Checklist = null;
                }
            }
        }

        /// <summary>
        /// Clears the dirty state at three levels: this view model, the collection and each row.
        /// </summary>
        public void ClearViewDirty()
        {
            if (IsDirty)
            {
                ClearIsDirty();
            }
            if (SharedObject.ChecklistCollection != null)
            {
                SharedObject.ChecklistCollection.ClearIsDirty();
                if (SharedObject.ChecklistCollection.Any())
                {
                    SharedObject.ChecklistCollection.ToList()
                        .ForEach(x => x.ClearIsDirty());
                }
            }
        }
        /// <summary>
        /// Only RaiseExternalChanges is detached here. Clearing _savedChecklistResponse empties the
        /// same list object the caller passed in, not a copy. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            RaiseExternalChanges = null;
            if (_savedChecklistResponse != null)
            {
                _savedChecklistResponse.Clear();
                _savedChecklistResponse = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
