/*
 * Shows the freight company of a purchase order: name, address, rating and a colour band for the
 * average rating. Refresh stores the order status and, when the status allows display and both
 * keys are given, loads supplier details from the purchasing data service into Details. The name,
 * address and rating are read live from Details, so Refresh raises change notifications for them
 * once Details is replaced. AddIsBusy and RemoveIsBusy are paired on every path through Refresh.
 */
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
	public class SummaryFreightCompanyDetailWrapper : BaseViewModel
	{
		#region Fields

		private PurchaseOrderStatus? _status;
		private string _title = "Freight Company";
		private SupplierRatingBreakdown _ratingsBreakdown;
		private double _averageRating;
		private SummaryPurchaseOrderSupplierViewModel _details;

		#endregion

		#region Properties

		/// <summary>
		/// False when no status is set. Accepted is shown, and any other status is shown unless it
		/// is BiddingFailed, Cancelled, Delete or Draft.
		/// </summary>
		public bool IsVisible => _status.HasValue && (_status.Value == PurchaseOrderStatus.Accepted
		                                              || (_status.Value != PurchaseOrderStatus.BiddingFailed &&
		                                                  _status.Value != PurchaseOrderStatus.Cancelled && _status.Value != PurchaseOrderStatus.Delete
		                                                  && _status.Value != PurchaseOrderStatus.Draft));


		public string Address
			=> Details != null && Details.CompanyDetails != null ? Details.CompanyDetails.Address : "";


		public string Title
		{
			get { return _title; }
			set { Set(() => Title, ref _title, value); }
		}

		public int Rating
			=> Details != null && Details.CompanyDetails != null ? (int)Details.CompanyDetails.SupplierRating : 0;

		public string CompanyName
			=> Details != null && Details.CompanyDetails != null ? Details.CompanyDetails.CompanyName : "";

		public SupplierRatingBreakdown RatingsBreakdown
		{
			get { return _ratingsBreakdown; }
			set
			{
				Set(() => RatingsBreakdown, ref _ratingsBreakdown, value);
			}
		}

		public double AverageRating
		{
			get { return _averageRating; }
			set
			{
				if (Set(() => AverageRating, ref _averageRating, value))
				{
					RaisePropertyChanged(() => RatingWarningTypeColor);
				}
			}
		}

		/// <summary>
		/// Bands: 0 to 1 gives POOR, above 1 up to 2.5 gives RISK, above 2.5 up to 5 gives NA. For
		/// example, 2.5 gives RISK and 2.6 gives NA. A negative value, a value over 5 or NaN falls
		/// through to Warning.
		/// </summary>
		public KPI RatingWarningTypeColor
		{
			get
			{
				if (AverageRating >= 0 && AverageRating <= 1)
				{
					return KPI.POOR;
				}

				if (AverageRating > 1 && AverageRating <= 2.5)
				{
					return KPI.RISK;
				}

				if (AverageRating > 2.5 && AverageRating <= 5)
				{
					return KPI.NA;
				}

				// Should never fall into this case - just in case
				return KPI.Warning;
			}
		}

		/// <summary>
		/// Assigned from purchase order view model. Set here but cater for null exceptions
		/// </summary>
		public SummaryPurchaseOrderSupplierViewModel Details
		{
			get { return _details; }
			set
			{
				Set(() => Details, ref _details, value);
			}
		}

		#endregion

		#region Constructors

		public SummaryFreightCompanyDetailWrapper(INavigationContext context)
			: base(context)
		{
			// In the designer, starts a Refresh with sample keys and does not await it.
			if (IsInDesignMode)
			{
				var task = Refresh("1001", "1111", default(PurchaseOrderStatus), CreateCurrentCancelationToken());
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// The status is stored before the check because IsVisible reads it. With a blank key or a
		/// hidden status, no data is loaded and Details becomes null.
		/// </summary>
		public async Task Refresh(string coyId, string orderNo, PurchaseOrderStatus? status, CancellationToken token)
		{
			AddIsBusy();
			_status = status;
			if (!string.IsNullOrWhiteSpace(coyId)
				&& !string.IsNullOrWhiteSpace(orderNo) && IsVisible)
			{
				EvraTo.DataServices.Shared.Contracts.Purchasing.SummaryPurchaseOrderSupplier entity = null;
				// A cancelled request is swallowed and leaves entity null. Any other exception
				// propagates after the finally block has removed the busy mark, and the
				// notifications below are then skipped.
				try
				{
					entity = await VMService.DataService.PurchasingDataserviceAPI.GetSummaryPoSupplier(new GetSummaryPoSuppliersRequest {CoyId = coyId, OrderNo = orderNo}, token);
				}
				catch (System.OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
				// A view model is built even when entity is null after cancellation.
				Details = new SummaryPurchaseOrderSupplierViewModel(entity, NavigationContext);
			}
			else
			{
				RemoveIsBusy();
				Details = null;
			}
			// These properties are computed or depend on _status or Details and have no
			// setter-driven notification, so views learn of the new values only through these
			// calls.
			RaisePropertyChanged(() => IsVisible);
			RaisePropertyChanged(() => Address);
			RaisePropertyChanged(() => Title);
			RaisePropertyChanged(() => CompanyName);
			RaisePropertyChanged(() => Rating);
		}

		public override void Cleanup()
		{
			// Nulling the breakdown and releasing Details goes through the setters, so bound views
			// are notified before the base Cleanup runs.
			if (RatingsBreakdown != null)
			{
				RatingsBreakdown = null;
			}
			if (Details != null)
			{
				Details.Cleanup();
				Details = null;
			}
			base.Cleanup();
		}

		#endregion
	}
}
