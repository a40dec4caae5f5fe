using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewFreightOrder
{
    /// <summary>
    /// This class contains properties that the Freight Order Cargo Page can use.
    ///  </summary>
    public class FreightOrderCargoViewModel : TabItemViewModel<ViewOrderParamters>
    {
        #region Fields

        private ViewOrderParamters _paramter;

        private string _freightOrderNumber;

        private string _coyId;

        private SpecialisedObservableCollection<FreightOrderCargoEntityDetails> _freightCargoDetailsList;

        private decimal _totalWeight;

        private int _totalPieces;

        private decimal _totalCbm;

        private decimal _totalBaseCurrencyAmount;

        private string _baseCurrency;

        private bool _isInitialLoad;

        #endregion

        #region Properties

        /// <summary>
        /// Represents the List of Freight Order Cargo Info.
        /// </summary>
        public SpecialisedObservableCollection<FreightOrderCargoEntityDetails> FreightCargoDetailsList
        {
            get { return _freightCargoDetailsList; }
            set { Set(() => FreightCargoDetailsList, ref _freightCargoDetailsList, value); }
        }

        /// <summary>
        /// Represents the total weight in this vessel.
        /// </summary>
        public decimal TotalWeight
        {
            get { return _totalWeight; }
            set { Set(() => TotalWeight, ref _totalWeight, value); }
        }

        /// <summary>
        /// Represents the total no of pieces in this vessel.
        /// </summary>
        public int TotalPieces
        {
            get { return _totalPieces; }
            set { Set(() => TotalPieces, ref _totalPieces, value); }
        }

        /// <summary>
        /// Represents the total cbm in this vessel.
        /// </summary>
        public decimal TotalCbm
        {
            get { return _totalCbm; }
            set { Set(() => TotalCbm, ref _totalCbm, value); }
        }

        /// <summary>
        /// Represents the total amount in base currency of this vessel.
        /// </summary>
        public decimal TotalBaseCurrencyAmount
        {
            get { return _totalBaseCurrencyAmount; }
            set { Set(() => TotalBaseCurrencyAmount, ref _totalBaseCurrencyAmount, value); }
        }

        /// <summary>
        /// Represents the base currency of purchase order.
        /// </summary>
        public string BaseCurrency
        {
            get { return _baseCurrency; }
            set { Set(() => BaseCurrency, ref _baseCurrency, value); }
        }

        /// <summary>
        /// Represents the value whether is it initial load or not.
        /// </summary>
        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }

        #endregion

        #region RelayCommand Propeties
        
        private RelayCommand<FreightOrderCargoEntityDetails> _navigateOrderCommand;
        /// <summary>
        ///  Represents a relay command that executes the click order event.
        /// </summary>
        public RelayCommand<FreightOrderCargoEntityDetails> NavigateOrderCommand
        {
            get { return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<FreightOrderCargoEntityDetails>(NavigateOrder)); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Intializes a new instance of the <see cref="FreightOrderCargoViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="freightOrderNumber">The freight order number.</param>
        /// <param name="coyId">The company id.</param>
        public FreightOrderCargoViewModel(INavigationContext context, string freightOrderNumber, string coyId) : base(context, "CARGO")
        {
            // Only the order number and company id are kept here; loading reads them from the
            // parameter passed to Refresh, not from these fields.
            _freightOrderNumber = freightOrderNumber;
            _coyId = coyId;
            FreightCargoDetailsList = new SpecialisedObservableCollection<FreightOrderCargoEntityDetails>();
        }

        /// <summary>
        /// Intializes a new instance of the <see cref="FreightOrderCargoViewModel"/> class.
        /// </summary>
        public FreightOrderCargoViewModel() : base(NavigationContext.DesignContext(), "CARGO")
        {
            // The design-time constructor adds one sample row only in the designer; at run time
            // the list stays null until a refresh assigns it.
            if (IsInDesignMode)
            {
                decimal weight = 1;
                // With weight 1 and amount 236, the sample row gives totals of 1 weight, 1 piece,
                // 0 cbm and 236 in the base currency.
                int ordAmount = 236;
                FreightCargoDetailsList = new SpecialisedObservableCollection<FreightOrderCargoEntityDetails>(NavigationContext.DesignContext());
                FreightCargoDetailsList.Add(new FreightOrderCargoEntityDetails
                {
                    CoyId = "3480",
                    OrdOrderNo = "90456",
                    OrdOrderDate = DateTime.Now,
                    OrdOrderName = "Galley Electric",
                    OrdWeight = weight,
                    OrdPieces = (int)weight,
                    OrdTotalCbm = default(decimal),
                    BaseCurrency = "USD",
                    OrdAmountBase = ordAmount,
                    AccId = "5430100",
                });
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Refresh the cargo info details
        /// </summary>
        /// <param name="parameter">The view order parameters</param>
        public override void Refresh(ViewOrderParamters parameter)
        {
            _paramter = parameter;
            // The load is started without being awaited, so Refresh returns at once and a later
            // Refresh can overtake it; the new cancellation token ends the earlier load.
            if (_paramter != null)
                _ = GetFreightOrderCargoDetailsAsync(_paramter);
        }

        #endregion

        #region Private Async Methods

        /// <summary>
        /// Gets the Freight order cargo
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private async Task GetFreightOrderCargoDetailsAsync(ViewOrderParamters parameter)
        {
            // Busy is raised before any check, and the finally block always lowers it, so the
            // count stays balanced even when the request is skipped or cancelled.
            AddIsBusy();

            // signal to cancel the current command token if warranted
            ReleaseCurrentCancelationToken();

            //create a new cancelation token
            var cancelToken = CreateCurrentCancelationToken();
            List<FreightOrderCargoEntityDetails> cargoDetailsList = null;

            try
            {
                // The request is skipped when the company id or order number is missing; the list
                // stays as it is and the totals are only recalculated.
                if (FreightCargoDetailsList != null && parameter != null && parameter.AccountingCompanyId != null && parameter.OrderNumber != null)
                {
                    GetFreightOrderCargoDetailsRequest request = new GetFreightOrderCargoDetailsRequest()
                    {
                        AccountingCompanyId = parameter.AccountingCompanyId,
                        OrderNumber = parameter.OrderNumber,
                    };

                    // On cancellation this throws OperationCanceledException, which is swallowed;
                    // cargoDetailsList stays null and the current list is kept.
                    cargoDetailsList = await VMService.DataService.PurchasingDataserviceAPI.GetFreightOrderCargoInfoDetails(request, cancelToken);

                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (cargoDetailsList != null)
            {
                // A new collection replaces the old one instead of being filled in place, so the
                // view rebinds once rather than once per row; the newest order date comes first.
                FreightCargoDetailsList = new SpecialisedObservableCollection<FreightOrderCargoEntityDetails>(cargoDetailsList.OrderByDescending(x => x.OrdOrderDate));
            }

            // After Cleanup the list is null, so a load finishing late must not try to total it.
            if (FreightCargoDetailsList != null)
            {
                CalculateTotals();
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Calculates the totals of cargo details.
        /// </summary>
        private void CalculateTotals()
        {
            // Missing values count as zero, so an order with no weight, pieces, volume or amount
            // still adds to the row count but not to the totals. For example, rows of 236 and null
            // give a total of 236.
            TotalBaseCurrencyAmount = FreightCargoDetailsList.Sum(x => x.OrdAmountBase.GetValueOrDefault());
            TotalWeight = FreightCargoDetailsList.Sum(x => x.OrdWeight.GetValueOrDefault());
            TotalPieces = FreightCargoDetailsList.Sum(x => x.OrdPieces.GetValueOrDefault());
            TotalCbm = FreightCargoDetailsList.Sum(x => x.OrdTotalCbm.GetValueOrDefault());
            // The currency is taken from the first row only, which after sorting is the newest
            // order; rows are assumed to share one base currency. An empty list gives null, and a
            // row with no currency gives an empty string.
            BaseCurrency = FreightCargoDetailsList.Select(x => x.BaseCurrency ?? "").FirstOrDefault();
        }

        /// <summary>
        /// Navigate to the order of selected row
        /// </summary>
        /// <param name="purchaseOrder">Row value</param>
        private void NavigateOrder(FreightOrderCargoEntityDetails purchaseOrder)
        {
            // ID passes this tab as the origin of the navigation. The product group is passed only
            // when the row has vessel particulars, and null otherwise.
            if (purchaseOrder != null)
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(purchaseOrder.VesId, purchaseOrder.OrdOrderNo, purchaseOrder.CoyId, ID, purchaseOrder.PtrId, purchaseOrder.Vesparticular?.PgrId);
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Dispose all variable and observable collection
        /// </summary>
        public override void Cleanup()
        {
            if (FreightCargoDetailsList != null)
            {
                FreightCargoDetailsList.Cleanup();
                // Setting the list to null raises a change notification, so bindings release the
                // old collection.
                FreightCargoDetailsList = null;
            }

            if (_navigateOrderCommand != null)
            {
                _navigateOrderCommand = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
