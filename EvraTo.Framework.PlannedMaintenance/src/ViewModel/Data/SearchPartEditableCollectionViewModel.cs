/*
 * Holds part search results as an editable list and can sum their spare prices into
 * TotalCostSpares on request. Items come only from the constructor, since RefreshItems loads
 * nothing, and the base class checks each one through the item's own Validate method.
 * IsMarkForOrderAny is a plain notifying flag that this class never sets itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class SearchPartEditableCollectionViewModel : BaseEditableCollection<SearchPartResponseViewModel>
    {
        private bool _isMarkForOrderAny;
        private decimal? _totalCostSpares;

        public bool IsMarkForOrderAny
        {
            get { return _isMarkForOrderAny; }
            set { Set(() => IsMarkForOrderAny, ref _isMarkForOrderAny, value); }
        }

        public decimal? TotalCostSpares
        {
            get { return _totalCostSpares; }
            set { Set(() => TotalCostSpares, ref _totalCostSpares, value); }
        }

        public SearchPartEditableCollectionViewModel(INavigationContext navigationContext, List<SearchPartResponseViewModel> items) : base(navigationContext)
        {
            AddRange(items);
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // A completed task with no work; the list keeps only the constructor's items.
            return Task.FromResult<SearchPartResponseViewModel>(null);
        }

        protected override bool ValidateItem(SearchPartResponseViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        /// <summary>
        /// Sums TotalSparesPrice and skips nulls; for example, prices 4, null and 6 give 10. When
        /// Items is null or empty, the previous total is left as it was rather than reset to zero.
        /// </summary>
        public void CalculateTotalSparesCost()
        {
            if (Items != null && Items.Any())
            {
                TotalCostSpares = Items.Where(x => x.TotalSparesPrice.HasValue).Sum(x => x.TotalSparesPrice.Value);
            }
        }

    }
}
