/*
 * Holds one remaining-on-board row for the dashboard: a label, a quantity, a percentage and a sort
 * position, each kept in its own backing field and assigned through Set.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public partial class RobDetailViewModel: BaseViewModel
    {
        public string Type
        {
            get => _type;
            set
            {
                Set(() => Type, ref _type, value);
            }
        }

        public decimal? Percentage
        {
            get => _percentage;
            set
            {
                Set(() => Percentage, ref _percentage, value);
            }
        }

        /// <summary>
        /// Tie-breaker when rows have the same ROB, with lower values first. It is 0 when no
        /// configured index was found.
        /// </summary>
        public int SortOrder
        {
            get => _sortOrder;
            set
            {
                Set(() => SortOrder, ref _sortOrder, value);
            }
        }

        public decimal? ROB
        {
            get => _rob;
            set
            {
                Set(() => ROB, ref _rob, value);
            }
        }

    }
}
