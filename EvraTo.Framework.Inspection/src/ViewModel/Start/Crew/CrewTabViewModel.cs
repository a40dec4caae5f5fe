/*
 * Supplies the data for a tab titled "CREW" by building a list of three crew rows with generated
 * service dates. Both constructors and Refresh rebuild the list through LoadCrewGridView, while
 * Cleanup drops it before the base cleanup runs.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Inspection.ViewModel.Start.Crew
{
    public class CrewTabViewModel : TabItemViewModel
    {
        #region members

        private SpecialisedObservableCollection<CrewDetails> _crewList;

        #endregion members

        #region properties

        public SpecialisedObservableCollection<CrewDetails> CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }

        #endregion properties

        #region constructor

        public CrewTabViewModel(INavigationContext context) : base(context, "CREW", false)
        {
            LoadCrewGridView();
        }

        /// <summary>
        /// Design-time constructor uses the design navigation context and an empty title, and fills
        /// the list only in design mode.
        /// </summary>
        public CrewTabViewModel() : base(NavigationContext.DesignContext(), "", false)
        {
            if (IsInDesignMode)
            {
                LoadCrewGridView();
            }
        }

        #endregion constructor


        public void LoadCrewGridView()
        {
            // Assigns a new collection on every call rather than clearing the old one.
            CrewList = new SpecialisedObservableCollection<CrewDetails>();
            
            var crewNames = new[] { "Jimmy", "Henry", "Bobby" };
            var crewRanks = new[] { "Master", "C/O","Ch/Eng"};
            var now = DateTime.Now;
            Random random = new Random();

            // The same index reads crewRanks, so it must be at least as long as crewNames.
            for (int i = 0; i < crewNames.Count(); i++)
            {
                var crew = new CrewDetails();
                crew.Name = crewNames[i];
                crew.Rank = crewRanks[i];
                crew.FromDate = now;
                // Random.Next(1, 10) yields 1 to 9, so a FromDate of Jan 1 gives a ToDate between
                // Jun 2 and Jun 10.
                crew.ToDate = now.AddMonths(5).AddDays(random.Next(1, 10));
                // Each following crew row starts 1 to 9 days after the previous one.
                now = now.AddDays(random.Next(1, 10));
                CrewList.Add(crew);
            }
        }

        public override void Refresh(object parameter)
        {
            // The list is rebuilt before the base refresh runs.
            LoadCrewGridView();
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            
            if (CrewList != null)
            {
                CrewList = null;
            }

            base.Cleanup();
        }
    }

    public class CrewDetails
    {
        public String Rank { get; set; }
        public String Name { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
