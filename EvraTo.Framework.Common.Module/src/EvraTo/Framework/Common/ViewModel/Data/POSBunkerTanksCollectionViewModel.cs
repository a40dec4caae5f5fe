/*
 * Holds the tank rows of a bunkering fuel-detail grid. It loads the rows from the vessel service,
 * keeps footer totals over the rows not marked deleted, and builds the list that goes back for
 * saving. Refresh first empties the collection through CleanupDetails, which records each row that
 * has a PbtId in a private deleted list. It then fetches rows for TankRequest, wraps them, copies
 * IsBunkering onto each row and subscribes to RaiseQuantityChanged. Every quantity change
 * recomputes the totals and calls the callback given to the constructor. SetTankData returns the
 * live rows plus the recorded deleted ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.ViewModel.Data
{
    public class PosBunkerTanksCollectionViewModel : BaseEntityCollection<POSBunkeringFuelDetailResponseViewModel>
    {
        /// <summary>
        /// Entities of rows removed from the grid, kept so SetTankData can send them with the save;
        /// entries stay here across refreshes.
        /// </summary>
        private List<POSBunkeringFuelDetailResponse> _deletedBunkerList;
        /// <summary>
        /// Callback from the owner, run after the totals are recomputed for a row's quantity
        /// change; it may be null.
        /// </summary>
        private Action RaiseExternalChanges;
        private bool _isBunkering;
        private decimal? _totalInitialQty;
        private decimal? _totalTankCapacity;
        private decimal? _totalBunkeredQty;
        private bool _isFooterVisible;
        private decimal? _totalFinalQty;
        private POSBunkeringFuelDetailRequest _tankRequest;

        /// <summary>
        /// Setting this doesn't touch rows already loaded; Refresh copies it onto the rows it
        /// fetches, and AddItems does not copy it.
        /// </summary>
        public bool IsBunkering
        {
            get { return _isBunkering; }
            set { Set(() => IsBunkering, ref _isBunkering, value); }
        }

        public decimal? TotalInitialQty
        {
            get { return _totalInitialQty; }
            private set { Set(() => TotalInitialQty, ref _totalInitialQty, value); }
        }

        public decimal? TotalTankCapacity
        {
            get { return _totalTankCapacity; }
            private set { Set(() => TotalTankCapacity, ref _totalTankCapacity, value); }
        }

        public decimal? TotalBunkeredQty
        {
            get { return _totalBunkeredQty; }
            private set { Set(() => TotalBunkeredQty, ref _totalBunkeredQty, value); }
        }

        public bool IsFooterVisible
        {
            get { return _isFooterVisible; }
            private set { Set(() => IsFooterVisible, ref _isFooterVisible, value); }
        }

        public decimal? TotalFinalQty
        {
            get { return _totalFinalQty; }
            private set { Set(() => TotalFinalQty, ref _totalFinalQty, value); }
        }

        /// <summary>
        /// Request passed to GetPOSBunkeringFuelDetail on every Refresh, so it must be set before
        /// refreshing.
        /// </summary>
        public POSBunkeringFuelDetailRequest TankRequest
        {
            get { return _tankRequest; }
            set { Set(() => TankRequest, ref _tankRequest, value); }
        }

        public PosBunkerTanksCollectionViewModel(INavigationContext context, Action raiseExternalChange) : base(context)
        {
            _deletedBunkerList = new List<POSBunkeringFuelDetailResponse>();
            RaiseExternalChanges = raiseExternalChange;
        }

        protected override async Task Refresh(CancellationToken token)
        {
            CleanupDetails();
            AddIsBusy();
            List<POSBunkeringFuelDetailResponse> response = null;
            // A cancelled fetch leaves response null, so the grid ends up empty with null totals;
            // other exceptions propagate after the busy flag is removed.
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetPOSBunkeringFuelDetail(TankRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // In finally so the busy count is undone even when the call throws.
                RemoveIsBusy();
            }

            if (response != null)
            {
                this.AddRange(response.Select(x => new POSBunkeringFuelDetailResponseViewModel(x, NavigationContext)));
                if (Items != null && Items.Any())
                {
                    // After CleanupDetails cleared the collection, this loop only reaches the rows
                    // just fetched.
                    this.ToList().ForEach(x =>
                    {
                        x.RaiseQuantityChanged += RaiseItemPropertyChanged;
                        x.IsBunkering = IsBunkering;
                    });
                }
            }
            // Runs even when nothing was fetched, so the totals go null and the footer hides.
            UpdateAggregates();
        }

        public void CleanupDetails()
        {
            if (Items != null)
            {
                this.ToList().ForEach(x =>
                {
                    // Rows with a blank PbtId are dropped without a record, and the PbtId check
                    // stops the same row being added twice when the grid is cleaned up repeatedly.
                    // Example: rows "A" and "" put only "A" into the list, once.
                    if (!string.IsNullOrWhiteSpace(x.PbtId) && _deletedBunkerList != null && !_deletedBunkerList.Any(y => x.PbtId == y.PbtId))
                    {
                        x.IsDeleted = true;
                        _deletedBunkerList.Add(x.Entity);
                    }
                    x.Cleanup();
                });
                // Clear runs after every row has had Cleanup called.
                Clear();
            }
            UpdateAggregates();
        }

        /// <summary>
        /// Each total sums the rows not IsDeleted, with null read as 0, and a sum of 0 or less
        /// becomes null. Example: initial quantities 10.5 and null give 10.5, while 0 and null give
        /// null. IsFooterVisible counts deleted rows too.
        /// </summary>
        private void UpdateAggregates()
        {
            var activeItems = this.Where(x => !x.IsDeleted).ToList();
            if (activeItems.Any())
            {
                decimal total = activeItems.Sum(y => y.InitialQuantity.GetValueOrDefault());
                TotalInitialQty = total > 0 ? total : null;

                total = activeItems.Sum(y => y.FinalQuantity.GetValueOrDefault());
                TotalFinalQty = total > 0 ? total : null;

                total = activeItems.Sum(y => y.BunkeredQuantity.GetValueOrDefault());
                TotalBunkeredQty = total > 0 ? total : null;

                total = activeItems.Sum(y => y.TankCapacity.GetValueOrDefault());
                TotalTankCapacity = total > 0 ? total : null;
            }
            else
            {
                TotalTankCapacity = null;
                TotalBunkeredQty = null;
                TotalFinalQty = null;
                TotalInitialQty = null;
            }
            IsFooterVisible = this.Any();
        }

        /// <summary>
        /// Handler attached to each row's RaiseQuantityChanged.
        /// </summary>
        private void RaiseItemPropertyChanged()
        {
            UpdateAggregates();
            if (RaiseExternalChanges != null)
            {
                RaiseExternalChanges();
            }
        }

        /// <summary>
        /// Rows already marked deleted only go to the deleted list. Note the AddRange here wraps
        /// only the live entries.
        /// </summary>
        public void AddItems(List<POSBunkeringFuelDetailResponse> bunkeringFuelDetail)
        {
            // Deleted entries are appended without the PbtId check that CleanupDetails uses.
            if (bunkeringFuelDetail != null && bunkeringFuelDetail.Any(x => x.IsDeleted))
            {
                _deletedBunkerList.AddRange(bunkeringFuelDetail.Where(x => x.IsDeleted));
            }

            if (bunkeringFuelDetail != null && bunkeringFuelDetail.Any(x => !x.IsDeleted))
            {
                this.AddRange(bunkeringFuelDetail.Where(x => !x.IsDeleted).Select(x => new POSBunkeringFuelDetailResponseViewModel(x, NavigationContext)));
                // If every entry is deleted, this branch is skipped and the totals are left as
                // they were.
                UpdateAggregates();
                if (Items != null && Items.Any())
                {
                    this.ToList().ForEach(x => x.RaiseQuantityChanged += RaiseItemPropertyChanged);
                }
            }
        }

        /// <summary>
        /// Rounds each live row's InitialQuantity and BunkeredQuantity to 2 places in place through
        /// the row setters. The default banker's rounding turns 12.345 into 12.34. Recorded deleted
        /// entities are then appended, except those whose PbtId matches a live row.
        /// </summary>
        public List<POSBunkeringFuelDetailResponse> SetTankData()
        {
            var saveDetails = new List<POSBunkeringFuelDetailResponse>();
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(x =>
                {
                    if (x.InitialQuantity.HasValue)
                    {
                        x.InitialQuantity = Math.Round(x.InitialQuantity.Value, 2);
                    }
                    if (x.BunkeredQuantity.HasValue)
                    {
                        x.BunkeredQuantity = Math.Round(x.BunkeredQuantity.Value, 2);
                    }
                    saveDetails.Add(x.Entity);
                });
            }

            if (_deletedBunkerList != null && _deletedBunkerList.Any())
            {
                _deletedBunkerList.ForEach(x =>
                {
                    if (!saveDetails.Any(y => x.PbtId == y.PbtId))
                    {
                        saveDetails.Add(x);
                    }
                });
            }

            // Callers get null rather than an empty list when there is nothing to save.
            return saveDetails.Any() ? saveDetails : null;
        }
    }
}
