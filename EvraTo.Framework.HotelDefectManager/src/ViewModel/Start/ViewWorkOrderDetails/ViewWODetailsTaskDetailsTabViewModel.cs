/*
 * Backs the task-details tab of the work order view with a crew list and a task-breakdown list.
 * The constructor that takes a navigation context sets the tab header and flags through the base
 * class, then builds both collections with fixed entries. The parameterless constructor does
 * neither, leaving both collections null.
 */
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails
{
  public class ViewWODetailsTaskDetailsTabViewModel : TabItemViewModel
    {
        private string _vesselId;
        private HotelDefectManagerViewModel _sharedObject;
        private SpecialisedObservableCollection<JSACrewDetailViewModel> _crewList;
        private int _crewCount;
        private SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel> _taskBreakdownItems;

        public HotelDefectManagerViewModel SharedObject { get { return _sharedObject; } set { Set(() => SharedObject, ref _sharedObject, value); } }
        public SpecialisedObservableCollection<JSACrewDetailViewModel> CrewList { get { return _crewList; } set { Set(() => CrewList, ref _crewList, value); } }
        public int CrewCount { get { return _crewCount; } set { Set(() => CrewCount, ref _crewCount, value); } }
        public SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel> TaskBreakdownItems { get { return _taskBreakdownItems; } set { Set(() => TaskBreakdownItems, ref _taskBreakdownItems, value); } }
        /// <summary>
        /// Leaves CrewList and TaskBreakdownItems null, so bindings show no rows until something
        /// assigns them.
        /// </summary>
        public ViewWODetailsTaskDetailsTabViewModel() { }
        /// <summary>
        /// The header text "TASK DETAILS" and the two flags go to TabItemViewModel; OnInitialised
        /// runs after the base constructor, and the child view models are built with the context
        /// handed to the base.
        /// </summary>
        public ViewWODetailsTaskDetailsTabViewModel(INavigationContext navigationContext) : base(navigationContext, "TASK DETAILS", true, false)
        {
            OnInitialised();
        }
        private void OnInitialised()
        {
            // CrewList must exist before CreateDummyCrewList runs, because that method only calls
            // Add on it.
            CrewList = new SpecialisedObservableCollection<JSACrewDetailViewModel>(NavigationContext);
            // Holds one breakdown step with SeqNo 1, whose estimated completion is today's date at
            // midnight.
            TaskBreakdownItems = new SpecialisedObservableCollection<JSATaskBreakdownDetailViewModel>(NavigationContext) { new JSATaskBreakdownDetailViewModel( new JSATaskBreakdownDetail() { StepDescription="Step1",  EstCompletionDateTime = System.DateTime.Today, CrewForeName="Alex",CrewLastName="Sample"}, NavigationContext, false) { SeqNo = 1 } };
            CreateDummyCrewList();
        }
        /// <summary>
        /// Appends six fixed crew entries in order, spread over the engineering, purser, crew and
        /// deck/navigation departments; it never clears the list, so calling it twice would
        /// duplicate them.
        /// </summary>
        private void CreateDummyCrewList()
        {
            CrewList.Add(new JSACrewDetailViewModel(new JSACrewDetail() { FirstName = "Tango", LastName = "Charlie", Department = "Engineering", Rank = "Chief Engineer" }, NavigationContext));
            CrewList.Add(new JSACrewDetailViewModel(new JSACrewDetail() { FirstName = "Chris", LastName = "Angels", Department = "Purser", Rank = "Chief Purser" }, NavigationContext));
            CrewList.Add(new JSACrewDetailViewModel(new JSACrewDetail() { FirstName = "Julien", LastName = "Angle", Department = "Crew", Rank = "Chief Head" }, NavigationContext));
            CrewList.Add(new JSACrewDetailViewModel(new JSACrewDetail() { FirstName = "Tango", LastName = "David", Department = "Crew", Rank = "Chief Crew" }, NavigationContext));
            CrewList.Add(new JSACrewDetailViewModel(new JSACrewDetail() { FirstName = "Todd", LastName = "Dreamer", Department = "Engineering", Rank = "2nd Engineer" }, NavigationContext));
            CrewList.Add(new JSACrewDetailViewModel(new JSACrewDetail() { FirstName = "Paul", LastName = "DeAngelo", Department = "Deck/Navigation", Rank = "Chief Deck Officer" }, NavigationContext));
        }
    }
}
