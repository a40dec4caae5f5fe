using System.Collections.Generic;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectReportWorkOrderRankViewModel
    {
        /// <summary>
        /// These properties live only on the view model. They are not written to Entity, and
        /// setting them never calls AddConditionalIsDirty.
        /// </summary>
        private bool _isDeleted;
        public bool IsDeleted
        {
            get => _isDeleted;
            set => Set(() => IsDeleted, ref _isDeleted, value);
        }

        /// <summary>
        /// Created in OnInitialised. Its selection writes RnkId and ShipStaffRank.
        /// </summary>
        private RankLookupControlViewModel _rankLookup;
        public RankLookupControlViewModel RankLookup
        {
            get => _rankLookup;
            set => Set(() => RankLookup, ref _rankLookup, value);
        }


        /// <summary>
        /// Chooses which rank rule applies: shore staff need ShoreStaffRank, everyone else needs
        /// RnkId.
        /// </summary>
        private bool _isShoreStaff;
        public bool IsShoreStaff
        {
            get => _isShoreStaff;
            set => Set(() => IsShoreStaff, ref _isShoreStaff, value);
        }

        /// <summary>
        /// Emptied and released by Cleanup.
        /// </summary>
        private List<DefectReportWorkOrderRankViewModel> _rankHours;

        public List<DefectReportWorkOrderRankViewModel> RankHours
        {
            get => _rankHours;
            set => Set(() => RankHours, ref _rankHours, value);
        }
        private string _rank;

        public string Rank
        {
            get => _rank;
            set => Set(() => Rank, ref _rank, value);
        }

        private string _staffType;

        public string StaffType
        {
            get => _staffType;
            set => Set(() => StaffType, ref _staffType, value);
        }
        private float? _totalHours;
        public float? TotalHours
        {
            get => _totalHours;
            set => Set(() => TotalHours, ref _totalHours, value);
        }

        private string _parentId;

        public string ParentId
        {
            get => _parentId;
            set => Set(() => ParentId, ref _parentId, value);
        }

    }
}
