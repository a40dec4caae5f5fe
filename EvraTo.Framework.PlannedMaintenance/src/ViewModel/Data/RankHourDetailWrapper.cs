using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Represents a wrapper around the RankHourDetail class and provides additional properties for managing rank hour
    /// details in a UI context.
    /// </summary>
    /// <remarks>
    /// The RankHourDetailWrapper extends BaseWrapper<RankHourDetail> and exposes properties for rank name, rank
    /// lookup view model, and crew rank identifier. It is typically used for data binding scenarios where rank
    /// information needs to be displayed or edited. All properties raise change notifications as expected for MVVM data
    /// binding.
    /// </remarks>
    public class RankHourDetailWrapper : BaseWrapper<RankHourDetail>
    {
        private string _rank;
        private MarineRankLookupControlViewModel _rankLookup;
        private string _crewRankId;

        public string Rank
        {
            get { return _rank; }
            set { Set(() => Rank, ref _rank, value); }
        }

        public MarineRankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        public string CrewRankId
        {
            get { return _crewRankId; }
            set { Set(() => CrewRankId, ref _crewRankId, value); }
        }
        /// <summary>
        /// The lookup callback copies the chosen rank's id into the wrapped entity and its
        /// description into Rank; a null selection or one without an entity leaves both unchanged.
        /// CrewRankId on this wrapper is not touched here, only Entity.CrewRankId.
        /// </summary>
        public RankHourDetailWrapper() : base(new RankHourDetail())
        {
            // NavigationContext is read while the constructor runs, so it must already be
            // available from the base constructor.
            RankLookup = new MarineRankLookupControlViewModel(NavigationContext, selectedRank =>
            {
                if (selectedRank != null && selectedRank.Entity != null)
                {
                    Entity.CrewRankId = selectedRank.Entity.RankId;
                    Rank = selectedRank.Entity.RankDescription;
                }
            });
        }
    }

}
