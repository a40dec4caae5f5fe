using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Data;

namespace EvraTo.Framework.Dashboard.MobilisationOverview.ViewModel.Start.MobilisationOverview.MobilisationOverviewSubTabs
{
    public partial class MobilisationOverviewOperationsViewModel : TabItemViewModel<MobilisationTabRefreshParameter>
    {
        private List<MoCrewTravelDetailsViewModel> _travelDetailsSourceCollection;

        /// <summary>
        /// The kind of crew cell this dashboard shows.
        /// </summary>
        public CrewPoolType MobilisationFlag
        {
            get { return CrewPoolType.MobilisationCell; }
        }

        /// <summary>
        /// The travel rows of the selected travel count.
        /// </summary>
        public List<MoCrewTravelDetailsViewModel> TravelDetailsSourceCollection
        {
            get { return _travelDetailsSourceCollection; }
            set { Set(() => TravelDetailsSourceCollection, ref _travelDetailsSourceCollection, value); }
        }

        /// <summary>
        /// The crewing service the crew travel of the cell is queried from.
        /// </summary>
        private ICrewingServiceCoreAPI _crewTravelServiceRepository
        {
            get { return VMService.DataService.CrewingDataserviceAPI; }
        }

        /// <summary>
        /// The signed-in user's session, which the travel queries need.
        /// </summary>
        private IUserSessionDataService _userProfileServiceRepository
        {
            get { return VMService.UserSessionData; }
        }

        /// <summary>
        /// The mobilisation cell whose crew travel the summary counts; null while no cell is
        /// selected.
        /// </summary>
        public string CurrentVesselId
        {
            get { return SelectedMobilisationCell?.Identifier; }
        }

        /// <summary>
        /// How many days ahead the upcoming travel is counted: the selected travel range.
        /// </summary>
        public int UpcomingTimeMachineFilterDays
        {
            get { return (int)_currentTravelDaysSelected; }
        }
    }
}
