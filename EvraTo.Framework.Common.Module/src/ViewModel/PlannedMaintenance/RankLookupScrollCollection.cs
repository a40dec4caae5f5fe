/*
 * Holds the rank search request that drives a scrolling lookup of crew ranks, and relays the base
 * collection's selection changes through one callback that the owner assigns.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class RankLookupScrollCollection : BaseScrollCollection<BaseScrollItem<SearchCrewRankResponse>>
    {
        /// <summary>
        /// Left null until the owner assigns it; while null, selection changes are simply not
        /// passed on.
        /// </summary>
        public Action OnSelectedItemChange;

        private SearchCrewRankRequest _rankFilter;
        public SearchCrewRankRequest RankFilter
        {
            get => _rankFilter;
            set => _rankFilter = value;
        }

        public RankLookupScrollCollection(SearchCrewRankRequest rankFilter)
        {
            _rankFilter = rankFilter;
        }

        /// <summary>
        /// Forwards the base selection change so the owner can refresh command state.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }
        public override void Cleanup()
        {

            // Releases the filter reference before the base collection runs its own cleanup.
            if (RankFilter != null)
            {
                RankFilter = null;
            }

            base.Cleanup();
        }
    }
}
