/*
 * Represents one step in a task breakdown: its description, sequence number and assigned crew
 * member, plus links to the previous and next steps. With a navigation context, the constructor
 * builds a crew lookup whose selection callback is SelectedCrew, then registers validations.
 * SelectedCrew copies the crew fields and derives NewCrewId through SetNewCrewId, and validation
 * requires both StepDescription and NewCrewId. The parameterless constructor creates no lookup and
 * no validations.
 */
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class TaskBreakdownDummyEntityViewModel : BaseViewModel
    {
        private string _crewId;
        private string _crewIdTp;
        private string _crewForeName;
        private string _crewLastName;
        private string _rankId;
        private string _rank;
        private string _stepDescription;
        private string _taskDescription;
        private bool _isDeleted;
        private int _seqNo;
        private string _responsiblePerson;
        /// <summary>
        /// NewCrewId is the one crew key that validation checks, taken from either CrewId or
        /// CrewIdTp.
        /// </summary>
        private string _newCrewId;

        private OnBoardCrewLookupControlViewModel _crewLookup;

        /// <summary>
        /// Previous and next links chain the steps; each side is set separately by SetPreviousTask
        /// and SetNextTask.
        /// </summary>
        private TaskBreakdownDummyEntityViewModel _previousTask;
        private TaskBreakdownDummyEntityViewModel _nextTask;

        public string CrewId
        {
            get { return _crewId; }
            set { Set(() => CrewId, ref _crewId, value); }
        }

        public string CrewIdTp
        {
            get { return _crewIdTp; }
            set { Set(() => CrewIdTp, ref _crewIdTp, value); }
        }

        public string CrewForeName
        {
            get { return _crewForeName; }
            set { Set(() => CrewForeName, ref _crewForeName, value); }
        }

        public string CrewLastName
        {
            get { return _crewLastName; }
            set { Set(() => CrewLastName, ref _crewLastName, value); }
        }
        
        public string RankId
        {
            get { return _rankId; }
            set { Set(() => RankId, ref _rankId, value); }
        }

        public string Rank
        {
            get { return _rank; }
            set { Set(() => Rank, ref _rank, value); }
        }

        public string StepDescription
        {
            get { return _stepDescription; }
            set { Set(() => StepDescription, ref _stepDescription, value); }
        }

        public string TaskDescription
        {
            get { return _taskDescription; }
            set { Set(() => TaskDescription, ref _taskDescription, value); }
        }

        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { Set(() => IsDeleted, ref _isDeleted, value);  }
        }

        public int SeqNo
        {
            get { return _seqNo; }
            set { Set(() => SeqNo, ref _seqNo, value); }
        }

        public string ResponsiblePerson
        {
            get { return _responsiblePerson; }
            set { Set(() => ResponsiblePerson, ref _responsiblePerson, value); }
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

        public TaskBreakdownDummyEntityViewModel PreviousTask
        {
            get { return _previousTask; }
            set { Set(() => PreviousTask, ref _previousTask, value); }
        }

        public TaskBreakdownDummyEntityViewModel NextTask
        {
            get { return _nextTask; }
            set { Set(() => NextTask, ref _nextTask, value); }
        }

        public TaskBreakdownDummyEntityViewModel()
        {
        }

        /// <summary>
        /// The lookup is created before CreateValidations runs, and SelectedCrew is passed in as
        /// the callback that fills this row when a crew member is picked.
        /// </summary>
        public TaskBreakdownDummyEntityViewModel(INavigationContext navigationContext, string _vesselId) : base(navigationContext)
        {
            CrewLookup = new OnBoardCrewLookupControlViewModel(
                       NavigationContext,
                       SelectedCrew, true);

            // The vessel id is given to the lookup after it is built, so its searches are tied to
            // that vessel.
            CrewLookup.VesselId = _vesselId;

            CreateValidations();
        }

        /// <summary>
        /// Sets the lookup's selected item first. A null selection or one without Entity clears
        /// every crew field, NewCrewId included, so the crew validation fails until someone is
        /// picked.
        /// </summary>
        public void SelectedCrew(EvraTo.Framework.Common.ViewModel.BaseScrollItem<EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewSearchResponseViewModel> selectedCrew)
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
                // Runs after CrewId and CrewIdTp are assigned, because it reads both.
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

        /// <summary>
        /// Only one of the two keys may be present. Example: CrewId null and CrewIdTp "T1" gives
        /// "T1"; both present, or both blank, gives null, which fails the crew validation.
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
        public void CreateValidations()
        {
            // Rules are added only when ValidationRules exists; otherwise the row has no
            // validation at all.
            if (ValidationRules != null)
            {
                // An empty message means valid; each rule re-reads its property whenever it is
                // checked.
                AddPropertyValidation(() => StepDescription, () => string.IsNullOrWhiteSpace(StepDescription) ? "Step description can not be blank" : string.Empty);
                AddPropertyValidation(() => NewCrewId, () => string.IsNullOrWhiteSpace(NewCrewId) ? "Crew cannot be blank" : string.Empty);
            }
        }

        public void SetPreviousTask(TaskBreakdownDummyEntityViewModel previousTask)
        {
            // Sets only this row's link; the other row's NextTask is left unchanged.
            PreviousTask = previousTask;
        }

        public void SetNextTask(TaskBreakdownDummyEntityViewModel nextTask)
        {
            // Sets only this row's link; the other row's PreviousTask is left unchanged.
            NextTask = nextTask;
        }
        public override void Cleanup()
        {
            // Cleans up the crew lookup and drops the reference, so it is not cleaned up twice if
            // Cleanup runs again.
            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }
        }

    }
}
