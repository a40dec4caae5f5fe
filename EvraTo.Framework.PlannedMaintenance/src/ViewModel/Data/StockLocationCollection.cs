/*
 * Keeps the stock locations of one vessel inventory item in an observable collection and exposes
 * totals for new, reconditioned, used and overall stock. RefreshDetails starts GetStockDetails
 * without awaiting it. That method empties the collection and, for a non-blank id, loads the stock
 * details from the vessel service and adds them as rows. Each collection change goes through
 * OnCollectionChanged, which recomputes the four totals.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class StockLocationCollection: SpecialisedObservableCollection<InventoryStockDetailsViewModel>
    {
        private int _newCount;
        public int NewCount
        {
            get { return _newCount; }
            set { Set(() =>NewCount, ref _newCount, value); }
        }
        private int _reconditioned;
        public int Reconditioned
        {
            get { return _reconditioned; }
            set { Set(() => Reconditioned, ref _reconditioned, value); }
        }
        private int _usedNoValues;
        public int UsedNoValues
        {
            get { return _usedNoValues; }
            set { Set(() => UsedNoValues, ref _usedNoValues, value); }
        }

        private int _totalStock;
        public int TotalStock
        {
            get { return _totalStock; }
            set { Set(() => TotalStock, ref _totalStock, value); }
        }
        public StockLocationCollection() : base()
        {
        }

        public void RefreshDetails(string _vesselInventoryId)
        {
            var task = GetStockDetails(_vesselInventoryId);
        }
        private async Task GetStockDetails(string _vesselInventoryId)
        {
            // Existing rows are cleaned up before being cleared. This happens even when the new id
            // is blank, which leaves the collection empty.
            if (Items != null && Items.Any())
            {
                CleanupItems();
                Clear();
            }

            if (!string.IsNullOrWhiteSpace(_vesselInventoryId))
            {
                AddIsBusy();
                System.Collections.Generic.List<InventoryStockDetails> result = null;
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                // A cancelled request leaves result null, so no rows are added and the collection
                // stays empty.
                try
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetStockDetailsByVivId(_vesselInventoryId, token);
                }
                catch (System.OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Any())
                {
                    AddRange(result.Select(x => new InventoryStockDetailsViewModel(x, NavigationContext)));
                }
            }
        }
        /// <summary>
        /// Totals are recomputed on every collection change, with null quantities counted as 0.
        /// When the collection becomes empty, the totals return to 0.
        /// </summary>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            if (Items != null)
            {
                // Example: rows with (new 2, reconditioned null, used 5) and (new 4, reconditioned
                // 2, used 1) give NewCount 6, Reconditioned 2 and UsedNoValues 6.
                NewCount = Items.Sum(x => x.NewStockQuantity.GetValueOrDefault());
                Reconditioned = Items.Sum(x => x.ReconditionedQuantity.GetValueOrDefault());
                UsedNoValues = Items.Sum(x => x.UsedStockQuantity.GetValueOrDefault());
                // TotalStock sums each row's TotalQuantity rather than adding the three totals
                // above.
                TotalStock = Items.Sum(x => x.TotalQuantity);
            }
        }
    }
}
