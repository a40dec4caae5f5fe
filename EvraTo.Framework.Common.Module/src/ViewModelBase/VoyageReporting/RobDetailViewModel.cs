/*
 * Describes one remaining-on-board item: its type, its amount, and its percentage of capacity.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public partial class RobDetailViewModel : BaseViewModel
    {
        private string _type;
        private decimal? _percentage;
        private int _sortOrder;
        private decimal? _rob;

        /// <summary>
        /// The percentage is rob / capacity * 100, so rob 250 with capacity 1000 gives 25. It stays
        /// null when the capacity is null or zero, which avoids a division by zero, and it is also
        /// null when rob is null.
        /// </summary>
        public RobDetailViewModel(string type, decimal? rob, decimal? capacity)
        {
            int MULITIPLIER = 100;
            _rob = rob;
            decimal? percentage = null;
            if (capacity.HasValue && capacity.Value != 0)
            {
                var result = rob / capacity;
                if (result != null)
                {
                    percentage = result * MULITIPLIER;
                }
            }
            Percentage = percentage;
            Type = type;
        }
    }
}
