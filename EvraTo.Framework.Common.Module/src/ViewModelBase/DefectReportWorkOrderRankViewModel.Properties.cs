/*
 * Holds the rank row's wrapper-only state, none of it written to DefectReportWorkOrderRank: a
 * deletion flag, the rank lookup, the staff kind, nested rows, display text, a total and a parent
 * id. Cleanup empties RankHours and cleans RankLookup before the base teardown.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectReportWorkOrderRankViewModel
    {
        public bool IsDeleted
        {
            get => _isDeleted;
            set => Set(() => IsDeleted, ref _isDeleted, value);
        }
        /// <summary>
        /// Null until OnInitialised runs, so it stays null after the parameterless constructor.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get => _rankLookup;
            set => Set(() => RankLookup, ref _rankLookup, value);
        }
        /// <summary>
        /// Selects which rank rule applies: true requires ShoreStaffRank, false requires RnkId.
        /// </summary>
        public bool IsShoreStaff
        {
            get => _isShoreStaff;
            set => Set(() => IsShoreStaff, ref _isShoreStaff, value);
        }

        /// <summary>
        /// Cleanup clears this list in place, so every holder of the same list sees it empty.
        /// </summary>
        public List<DefectReportWorkOrderRankViewModel> RankHours
        {
            get => _rankHours;
            set => Set(() => RankHours, ref _rankHours, value);
        }

        public string Rank
        {
            get => _rank;
            set => Set(() => Rank, ref _rank, value);
        }

        public string StaffType
        {
            get => _staffType;
            set => Set(() => StaffType, ref _staffType, value);
        }
        public float? TotalHours
        {
            get => _totalHours;
            set => Set(() => TotalHours, ref _totalHours, value);
        }

        public string ParentId
        {
            get => _parentId;
            set => Set(() => ParentId, ref _parentId, value);
        }

    }
}
