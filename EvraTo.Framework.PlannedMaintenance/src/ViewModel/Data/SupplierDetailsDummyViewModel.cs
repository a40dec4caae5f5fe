/*
 * Holds supplier order summary values for binding: visibility, purchase order status, supplier
 * company name, and base total and freight costs. SupplierOrderStatusColor is fixed at Amber.
 * Setting IsVisible to a new value also raises VisibilityChanged, so listeners can react to the
 * row being shown or hidden.
 */
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class SupplierDetailsDummyViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts with an empty handler, so raising it needs no subscriber.
        /// </summary>
        public event System.EventHandler VisibilityChanged = delegate { };

        private bool _isVisible;
        private PurchaseOrderStatus _purchaseOrderStatus;
        private string _supplierCompanyName;
        private decimal? _baseTotalCost;
        /// <summary>
        /// Freight cost starts at zero, while total cost starts as null until it is set.
        /// </summary>
        private decimal? _baseFreightCost = 0.0M;

        public SupplierDetailsDummyViewModel()
        {
        }

        public SupplierDetailsDummyViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        public bool IsVisible
        {
            get { return _isVisible; }
           
            set
            {
                // VisibilityChanged fires only when Set reports a real change, so assigning the
                // same value again raises nothing.
                if (Set(() => IsVisible, ref _isVisible, value))
                {
                    VisibilityChanged?.Invoke(this, System.EventArgs.Empty);
                }
            }
        }
        
        public PurchaseOrderStatus PurchaseOrderStatus
        {
            get { return _purchaseOrderStatus; }
            set { Set(() => PurchaseOrderStatus, ref _purchaseOrderStatus, value); }
        }

        /// <summary>
        /// Returns Amber whatever PurchaseOrderStatus holds.
        /// </summary>
        public KPI SupplierOrderStatusColor => KPI.Amber;

        public string SupplierCompanyName
        {
            get { return _supplierCompanyName; }
            set { Set(() => SupplierCompanyName, ref _supplierCompanyName, value); }
        }

        public decimal? BaseTotalCost
        {
            get { return _baseTotalCost; }
            set { Set(() => BaseTotalCost, ref _baseTotalCost, value); }
        }

        public decimal? BaseFreightCost
        {
            get { return _baseFreightCost; }
            set { Set(() => BaseFreightCost, ref _baseFreightCost, value); }
        }
    }
}
