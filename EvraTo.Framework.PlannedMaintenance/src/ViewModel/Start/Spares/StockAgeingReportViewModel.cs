/*
 * Shows the stock ageing rows of one spare together with the vessel currency. RefreshAsync reads
 * the spare and the currency name from a dictionary parameter. It then fetches the report by the
 * spare's VivId under a fresh cancellation token and replaces StockAgeings with a new collection,
 * which is empty when nothing came back. In design mode the constructor fills in one sample row
 * and a sample spare so the layout can be previewed.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class StockAgeingReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Backing field for StockAgeings; Cleanup works on it directly.
        /// </summary>
        private SpecialisedObservableCollection<SpareStockAgingReportViewModel> _sockAgeings;
        public SpecialisedObservableCollection<SpareStockAgingReportViewModel> StockAgeings
        {
            get { return _sockAgeings; }
            set { Set(() => StockAgeings, ref _sockAgeings, value); }
        }

        private VesselInventoryViewModel _selectedSpare;
        public VesselInventoryViewModel SelectedSpare
        {
            get { return _selectedSpare; }
            set { Set(() => SelectedSpare, ref _selectedSpare, value); ; }
        }

        private string _vesselCurrency;
        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set { Set(() => VesselCurrency, ref _vesselCurrency, value); ; }
        }
        public StockAgeingReportViewModel()
            : base("Stock Ageing Report", "Stock Ageing Report", null)
        {
            // Outside design mode nothing is created here, and StockAgeings stays null until the
            // first refresh.
            if (IsInDesignMode)
            {

                var context = NavigationContext.DesignContext();
                _sockAgeings = new SpecialisedObservableCollection<SpareStockAgingReportViewModel>(context);
                StockAgeings.Add(new SpareStockAgingReportViewModel(new SpareStockAgingReport()
                {
                    Stock = 10,
                    ConditionType = "New",
                    CostUSD = 5,
                    ExpiryDate = DateTime.Now
                }, context));
                SelectedSpare = new VesselInventoryViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.VesselInventory()
                {
                    VesselInventoryName = "Details",
                    MakerReferenceNumber = "22012",
                    MeasurementUnit = "PC",
                    DrawingPosition = "Drawing 1",
                    ShelfLifeDurationUnit = "Month",
                    ShelfLifeDuration = 5
                }, context);
            }
        }

        #region Refresh
        public override async System.Threading.Tasks.Task RefreshAsync(object parameter)
        {
            // Only a Dictionary<string, Object> is accepted; any other parameter makes the refresh
            // do nothing and keeps the previous rows.
            var spareParameter = parameter as Dictionary<string, Object>;
            
            if (spareParameter != null)
            {
                // Both keys must be present, because the dictionary indexer throws
                // KeyNotFoundException for a missing key; a value of the wrong type becomes null
                // through the as cast.
                SelectedSpare = spareParameter["SharedObject"] as VesselInventoryViewModel;
                VesselCurrency = spareParameter["CurrencyName"] as String;
                
                // An empty placeholder spare keeps SelectedSpare non-null for the VivId check
                // below and for the view.
                if (SelectedSpare == null) 
                {
                    SelectedSpare = new VesselInventoryViewModel(NavigationContext);
                }

                AddIsBusy();
                // The token held from a previous refresh is released before a new one is created
                // for this request.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                
                List<SpareStockAgingReport> data = null;
                try
                {
                    // With no VivId the service is not called, and the list ends up empty.
                    if (!String.IsNullOrWhiteSpace(SelectedSpare.VivId))
                    {
                        data = await VMService.DataService.VesselServiceCoreAPI.GetStockAgingReport(SelectedSpare.VivId, token);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call and an empty response both end in an empty collection rather
                // than null.
                if (data != null && data.Any())
                {
                    StockAgeings = new SpecialisedObservableCollection<SpareStockAgingReportViewModel>(NavigationContext,
                                                    data.Select(usage => new SpareStockAgingReportViewModel(usage, NavigationContext)));
                }
                else
                {
                    StockAgeings = new SpecialisedObservableCollection<SpareStockAgingReportViewModel>(NavigationContext);
                }
            }
        }
        #endregion

        #region Finalise
        /// <summary>
        /// SelectedSpare comes from the caller's dictionary, yet it is cleaned up here along with
        /// the rows.
        /// </summary>
        public override void Cleanup()
        {
            if (_sockAgeings != null)
            {
                _sockAgeings.Cleanup();
                _sockAgeings = null;
            }

            if (_selectedSpare != null)
            {
                _selectedSpare.Cleanup();
                _selectedSpare = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
