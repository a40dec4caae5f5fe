/*
 * A single crew list row whose fields are all strings, with dates kept as display text. It can
 * also hold a collection of other rows in CrewList. GetContractList fills that collection with
 * three fixed sample rows and returns it.
 */
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    /// <summary>
    /// Only CrewList raises a change notification. The row fields are plain auto-properties, so
    /// changing them after binding doesn't refresh the view.
    /// </summary>
    public class CrewListDataViewModel : ViewModelBase
    {
        private SpecialisedObservableCollection<CrewListDataViewModel> _crewList;

        public string SrNo { get; set; }

        public string Rank { get; set; }

        public string Name { get; set; }

        public string DOB { get; set; }

        public string Nationality { get; set; }

        public string SignedOn { get; set; }

        public string SignedOff { get; set; }

        public string PCN { get; set; }

        public SpecialisedObservableCollection<CrewListDataViewModel> CrewList
        {
            get { return _crewList; }
            set { Set(()=> CrewList, ref _crewList, value); }
        }
        public CrewListDataViewModel()
        {

        }
        /// <summary>
        /// Each call replaces CrewList with a new collection, which notifies through Set and drops
        /// any earlier rows. The same instance is then returned. The child rows leave their own
        /// CrewList null.
        /// </summary>
        public SpecialisedObservableCollection<CrewListDataViewModel> GetContractList()
        {
            CrewList = new SpecialisedObservableCollection<CrewListDataViewModel>();
            CrewList.Add(new CrewListDataViewModel
            {
                SrNo="1",
                 Rank="Master",
                 Name="DOE, JOHN",
                DOB="21 May 1953",
                 Nationality="HRV",
                 SignedOn="12 Jan 2016",
                 SignedOff="11 May 2016",
                 PCN="1114789"
            });
            CrewList.Add(new CrewListDataViewModel
            {
                SrNo = "2",
                Rank = "2/Off",
                Name = "ROE, RICHARD",
                DOB = "12 Jun 1983",
                Nationality = "PHL",
                SignedOn = "12 Jan 2016",
                SignedOff = "11 Apr 2016",
                PCN = "6414789"
            });
            CrewList.Add(new CrewListDataViewModel
            {
                SrNo = "3",
                Rank = "A/B",
                Name = "POE, MARK",
                DOB = "02 Mar 1983",
                Nationality = "PHL",
                SignedOn = "12 Jan 2016",
                SignedOff = "07 Oct 2016",
                PCN = "5114789"
            });

            return CrewList;
        }
    }
}
