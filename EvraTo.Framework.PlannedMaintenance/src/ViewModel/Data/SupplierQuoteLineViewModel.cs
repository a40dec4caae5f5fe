/*
 * Represents one order line inside a supplier's quote. It keeps its Quantity in step with the
 * wrapped order line by listening for its QtyChanged event, and it computes a discounted subtotal
 * from quantity, unit price and a percentage discount. It implements IDragData, using the order
 * line text as the drag title.
 */
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class SupplierQuoteLineViewModel : BaseViewModel, IDragData
    {
		#region Fields

		private bool _isLowestPrice;
		private OrderLineEntityWrapperViewModel _orderLine;
		private int? _quantity;
		private decimal _unitPrice;
		private decimal _discount;
		private KPI _subTotalKPI;
		private int _exWorks;
		private bool _hasQuoted;
		private PortEntity _supplierQuotePort;
		
		#endregion

		#region Properties

		public bool IsLowestPrice
		{
			get { return _isLowestPrice; }
			set { Set(() => IsLowestPrice, ref _isLowestPrice, value); }
		}

		public OrderLineEntityWrapperViewModel OrderLine
		{
			get { return _orderLine; }
			set { Set(() => OrderLine, ref _orderLine, value); }
		}

		public int? Quantity
		{
			get { return _quantity; }
			set
			{
				// SubTotalKPI is raised only on quantity changes; SubTotal is also raised when
				// UnitPrice or Discount changes.
				if (Set(() => Quantity, ref _quantity, value))
				{
					RaisePropertyChanged(() => SubTotal);
					RaisePropertyChanged(() => SubTotalKPI);
				}
			}
		}

		public decimal UnitPrice
		{
			get { return _unitPrice; }
			set
			{
				if (Set(() => UnitPrice, ref _unitPrice, value))
				{
					RaisePropertyChanged(() => SubTotal);
				}
			}
		}

		public decimal Discount
		{
			get { return _discount; }
			set
			{
				if (Set(() => Discount, ref _discount, value))
				{
					RaisePropertyChanged(() => SubTotal);
				}
			}
		}

		/// <summary>
		/// Quantity times unit price, less Discount percent of that product; a null Quantity gives
		/// 0. Example: Quantity 4, UnitPrice 25 and Discount 10 give 100 − 100 × 0.10 = 90.
		/// </summary>
		public decimal SubTotal => ((Quantity * UnitPrice) ?? 0) - (((Quantity * UnitPrice) ?? 0) * (Discount / 100));

		public KPI SubTotalKPI
		{
			get { return _subTotalKPI; }
			set { Set(() => SubTotalKPI, ref _subTotalKPI, value); }
		}

		public int ExWorks
		{
			get { return _exWorks; }
			set { Set(() => ExWorks, ref _exWorks, value); }
		}

		public bool HasQuoted
		{
			get { return _hasQuoted; }
			set { Set(() => HasQuoted, ref _hasQuoted, value); }
		}

		public PortEntity SupplierQuotePort
		{
			get { return _supplierQuotePort; }
			set
			{
				Set(() => SupplierQuotePort, ref _supplierQuotePort, value);
			}
		}

		/// <summary>
		/// Falls back to an empty string once Cleanup has released the order line.
		/// </summary>
		public string DragTitle => OrderLine != null ? OrderLine.OrderLine : "";

		#endregion

		#region Constructors

		/// <summary>
		/// The field is assigned directly, without a notification, then Quantity is copied and
		/// QtyChanged is subscribed so later quantity edits on the order line flow into this quote
		/// line. A null orderLine throws here.
		/// </summary>
		public SupplierQuoteLineViewModel(OrderLineEntityWrapperViewModel orderLine)
        {
            _orderLine = orderLine;
            Quantity = orderLine.Qty;
            orderLine.QtyChanged += OrderLineOnQuantityChanged;
        }

		#endregion

		#region Methods

		private void OrderLineOnQuantityChanged()
        {
            Quantity = _orderLine.Qty;
        }

        /// <summary>
        /// Unsubscribes from QtyChanged before cleaning up and releasing the order line, so the
        /// order line no longer calls back into this object. The quote line treats the order line
        /// as its own and cleans it up as well.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            if (_orderLine != null)
            {
                _orderLine.QtyChanged -= OrderLineOnQuantityChanged;
                _orderLine.Cleanup();
                _orderLine = null;
            }
            if (SupplierQuotePort != null)
            {
                SupplierQuotePort = null;
            }
        }

		#endregion
    }
}
