/*
 * Holds one step of a job's task breakdown together with the crew member responsible for it. The
 * crew lookup created in the vessel constructor reports its selection back through SelectedCrew.
 * SelectedCrew copies the crew id, full name and rank code into this row, or blanks all three when
 * nothing is selected.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class DJSATaskBreakdownDetail : BaseViewModel
    {
        public string JtdId { get; set; }
        public string JobId { get; set; }
        public string CrewId { get; set; }
        public string RankId { get; set; }
        public string StepDescription { get; set; }
        public string TaskDescription { get; set; }
        public DateTime? EstCompletionDateTime { get; set; }
        private CrewLookupControlViewModel _crewLookup;
        public CrewLookupControlViewModel CrewLookup
        {
            get => _crewLookup;
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }
        public string ResponsiblePerson { get; set; }

        private string _rank;
        public string Rank
        {
            get => _rank;
            set
            {
                Set(() => Rank, ref _rank, value);
            }
        }
        public int SeqNo { get; set; }
        /// <summary>
        /// CrewLookup is created with SelectedCrew as its callback and only afterwards given the
        /// vessel id.
        /// </summary>
        public DJSATaskBreakdownDetail(INavigationContext context, string vesselId) : base(context)
        {
            CrewLookup = new CrewLookupControlViewModel(NavigationContext, SelectedCrew);
            CrewLookup.VesselId = vesselId;

        }

        /// <summary>
        /// Leaves CrewLookup null, so a row built this way has no crew selection.
        /// </summary>
        public DJSATaskBreakdownDetail()
        {
            
        }

        /// <summary>
        /// A null result, or a result without an entity, clears all three fields to empty strings
        /// instead of keeping the previous person.
        /// </summary>
        private void SelectedCrew(Common.ViewModel.BaseScrollItem<Common.Module.ViewModelBase.CrewSearchResultViewModel> selectedCrew)
        {
            if (selectedCrew != null && selectedCrew.Entity != null)
            {
                CrewId = selectedCrew.Entity.CrewId;
                ResponsiblePerson = selectedCrew.Entity.FullName;
                Rank = selectedCrew.Entity.RankShortCode;
            }
            else
            {
                CrewId = string.Empty;
                ResponsiblePerson= string.Empty;
                Rank = string.Empty;
            }
        }

    }
}
