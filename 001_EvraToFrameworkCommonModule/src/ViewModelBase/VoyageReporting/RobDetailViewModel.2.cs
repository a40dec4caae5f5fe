using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public class RobDetailViewModel: BaseViewModel
    {
        private string _type;
        private decimal? _percentage;
        private int _sortOrder;
        private decimal? _rob;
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

        /// <summary>
        /// The percentage of capacity is rob divided by capacity, times 100. For example, 250 of
        /// 1000 gives 25. It stays null when capacity is null or zero, which avoids a division by
        /// zero, and when rob is null.
        /// </summary>
        public RobDetailViewModel(string type, decimal? rob, decimal? capacity)
        {
            int percentageMultiplier = 100;
            // Assigned to the field, so no change notification is raised for ROB during
            // construction.
            _rob = rob;
            decimal? percentage = null;

            if (capacity.HasValue && capacity.Value != decimal.Zero)
            {
                var fraction = rob / capacity;
                // The fraction is null only when rob is null.
                if (fraction != null)
                {
                    percentage = fraction * percentageMultiplier;
                }
            }

            Percentage = percentage;
            Type = type;
        }

    }
}
