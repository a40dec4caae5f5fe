/*
 * Wraps one JSA task-breakdown step for editing. It adds a crew picker, links to the neighbouring
 * steps and a date-validity flag that is computed elsewhere. Choosing a crew member in the lookup
 * copies that member's identity and rank onto the step and derives NewCrewId. The property
 * validations then check NewCrewId along with the step description and completion date. The date
 * check comes from whoever subscribes to CheckEstimationDateInValid, and
 * RaiseEstimationDateValidationChange must be called to refresh the flag. Only the constructor
 * that takes a vessel id creates the lookup and registers validations.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class JSATaskBreakdownEntityWrapper : JSATaskBreakdownDetailViewModel
    {

        #region Private Fields
        private bool _estimationDateInValid = false;
        private string _newCrewId = null;

        private OnBoardCrewLookupControlViewModel _crewLookup;

        private DateTime? _proposedStartDate;
        private DateTime? _estimatedEndDate;

        private JSATaskBreakdownEntityWrapper _previousTask;
        private JSATaskBreakdownEntityWrapper _nextTask;

        #endregion

        #region Events
        /// <summary>
        /// The subscriber receives this step and returns whether its estimated dates are invalid.
        /// If several handlers are attached, only the last one's return value is used, as with any
        /// multicast Func.
        /// </summary>
        public event Func<JSATaskBreakdownEntityWrapper, bool> CheckEstimationDateInValid;
        #endregion

        #region Properties
        public bool EstimationDateInValid
        {
            get { return _estimationDateInValid; }
            set { Set(() => EstimationDateInValid, ref _estimationDateInValid, value); }
        }

        public string NewCrewId
        {
            get { return _newCrewId; }
            set { Set(() => NewCrewId, ref _newCrewId, value); }
        }

        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        public DateTime? ProposedStartDate
        {
            get { return _proposedStartDate; }
            set
            {
                if (Set(() => ProposedStartDate, ref _proposedStartDate, value)) {
                }
            }
        }

        public DateTime? EstimatedEndDate
        {
            get { return _estimatedEndDate; }
            set
            {
                if (Set(() => EstimatedEndDate, ref _estimatedEndDate, value)) {
                }
            }
        }

        public JSATaskBreakdownEntityWrapper PreviousTask
        {
            get { return _previousTask; }
            set
            {
                Set(() => PreviousTask, ref _previousTask, value);
            }
        }

        public JSATaskBreakdownEntityWrapper NextTask
        {
            get { return _nextTask; }
            set
            {
                Set(() => NextTask, ref _nextTask, value);
            }
        }



        #endregion

        #region Constructors

        public JSATaskBreakdownEntityWrapper()
        {

        }

        public JSATaskBreakdownEntityWrapper(INavigationContext NavigationContext)
        {
            this.RaiseCommandChanges();
        }



        /// <summary>
        /// The lookup is scoped to the given vessel and uses SelectedCrew as its selection
        /// callback. Validations are added here because the other two constructors add none.
        /// </summary>
        public JSATaskBreakdownEntityWrapper(INavigationContext navigationContext, string _vesselId) : base(navigationContext, false)
        {
            CrewLookup = new OnBoardCrewLookupControlViewModel( base.NavigationContext, SelectedCrew, true);
            CrewLookup.VesselId = _vesselId;
            CreateValidations();
        }

        /// <summary>
        /// Callback from the crew lookup. A selection with an Entity fills every crew field from
        /// the search result and recomputes NewCrewId. A null selection, or one with no Entity,
        /// clears the same fields and NewCrewId, so the crew validation fails.
        /// </summary>
        public void SelectedCrew(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            if (CrewLookup != null)
            {
                CrewLookup.SelectedItem = selectedCrew;
            }
            if (selectedCrew != null && selectedCrew.Entity != null)
            {
                CrewId = selectedCrew.Entity.CrewId;
                ResponsiblePerson = selectedCrew.Entity.FullName;
                CrewForeName = selectedCrew.Entity.FirstName;
                CrewLastName = selectedCrew.Entity.LastName;
                Rank = selectedCrew.Entity.RankShortCode;
                RankId = selectedCrew.Entity.RankId;
                CrewIdTp = selectedCrew.Entity.CrewTempId;

                SetNewCrewId();
            }
            else
            {
                CrewId = null;
                ResponsiblePerson = null;
                CrewForeName = null;
                CrewLastName = null;
                Rank = null;
                RankId = null;
                CrewIdTp = null;
                NewCrewId = null;

            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stores the subscriber's answer. Without a subscriber the dates are treated as valid.
        /// </summary>
        public void RaiseEstimationDateValidationChange()
        {
            if (CheckEstimationDateInValid != null)
            {
                EstimationDateInValid = CheckEstimationDateInValid(this);
            }
            else
            {
                EstimationDateInValid = false;
            }
        }

        /// <summary>
        /// NewCrewId holds whichever of CrewId and CrewIdTp is filled, and only when exactly one of
        /// them is. For example, CrewId "C1" with an empty CrewIdTp gives "C1". Both empty, or both
        /// filled, give null, which the "Crew cannot be blank" rule then reports.
        /// </summary>
        public void SetNewCrewId()
        {
            if (string.IsNullOrWhiteSpace(CrewId) && !string.IsNullOrWhiteSpace(CrewIdTp))
            {
                NewCrewId = CrewIdTp;
            }
            else if (!string.IsNullOrWhiteSpace(CrewId) && string.IsNullOrWhiteSpace(CrewIdTp))
            {
                NewCrewId = CrewId;
            }
            else
            {
                NewCrewId = null;
            }
        }

        /// <summary>
        /// Each rule returns an error message, or an empty string when the value is valid. Nothing
        /// is registered while ValidationRules is null.
        /// </summary>
        public void CreateValidations()
        {
           
            if (ValidationRules != null)
            {
                AddPropertyValidation(() => StepDescription, () => string.IsNullOrWhiteSpace(StepDescription) ? "Step description can not be blank" : string.Empty);
                AddPropertyValidation(() => EstCompletionDateTime, () => !EstCompletionDateTime.HasValue ? "Completion date can not be blank." : string.Empty);
                AddPropertyValidation(() => NewCrewId, () => string.IsNullOrWhiteSpace(NewCrewId) ? "Crew cannot be blank" : string.Empty);
            }
        }

        /// <summary>
        /// Removes the three rules added by CreateValidations. It does nothing when no rules are
        /// registered.
        /// </summary>
        public void RemoveValidations()
        {
            if (ValidationRules != null && ValidationRules.Any())
            {

                RemovePropertyValidation(() => StepDescription);
                RemovePropertyValidation(() => EstCompletionDateTime);
                RemovePropertyValidation(() => NewCrewId);
            }
        }


        /// <summary>
        /// Links this step to its neighbours. Set raises property-change notifications for
        /// bindings.
        /// </summary>
        public void SetPreviousTask(JSATaskBreakdownEntityWrapper previousTask)
        {
            PreviousTask = previousTask;
        }

        public void SetNextTask(JSATaskBreakdownEntityWrapper nextTask)
        {
            NextTask = nextTask;
        }


        #endregion

        #region Overriden Methods

        /// <summary>
        /// Each handler is removed before the event is nulled, so this step keeps no references to
        /// its subscribers. The crew lookup, which holds SelectedCrew as its callback, is cleaned
        /// up and the reference to it is dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (CheckEstimationDateInValid != null)
            {
                foreach (var del in CheckEstimationDateInValid.GetInvocationList())
                {
                    CheckEstimationDateInValid -= (del as Func<JSATaskBreakdownEntityWrapper, bool>);
                }
                CheckEstimationDateInValid = null;
            }
            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }
        }

        #endregion
    }
}
