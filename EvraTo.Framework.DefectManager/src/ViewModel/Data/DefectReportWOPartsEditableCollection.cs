/*
 * An editable collection of parts-used rows for a defect report work order, filled from a list at
 * construction. Each row is validated by its own Validate method. RefreshItems loads nothing and
 * returns an already completed task. TotalCostSpares changes only when CalculateTotalSparesCost is
 * called, so callers must invoke it after rows change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    public class DefectReportWOPartsEditableCollection : BaseEditableCollection<DefectReportWorkOrderPartsUsedViewModel>
    {
        private decimal? _totalCostSpares;
        public decimal? TotalCostSpares
        {
            get { return _totalCostSpares; } set { Set(() => TotalCostSpares, ref _totalCostSpares, value); }
        }


        public DefectReportWOPartsEditableCollection(INavigationContext navigationContext, List<DefectReportWorkOrderPartsUsedViewModel> items) : base(navigationContext)
        {
            AddRange(items);
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Returns a completed task with a null result, so nothing is reloaded.
            return Task.FromResult<SearchPartResponseViewModel>(null);
        }

        protected override bool ValidateItem(DefectReportWorkOrderPartsUsedViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        public void CalculateTotalSparesCost()
        {
            // If Items is null or empty, TotalCostSpares is left unchanged, so an earlier total is
            // kept rather than reset.
            if (Items != null && Items.Any())
            {
                // Rows without a TotalSparesPrice are skipped: prices of 10.50, null and 4.00 give
                // 14.50.
                TotalCostSpares = Items.Where(x => x.TotalSparesPrice.HasValue).Sum(x => x.TotalSparesPrice.Value);
            }
        }
    }
}
