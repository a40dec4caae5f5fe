/*
 * Loads the expected order deliveries of a drydock request and holds them as view models for the
 * orders grid. Refresh asks the drydock service with the request given at construction and appends
 * each response, wrapped in a view model, to the collection; the parameterless constructor gives
 * an empty design-time instance with no request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModel.OrderRequistion
{
	public class OrderDeliveryDetailEntityCollection : BaseEntityCollection<OrderDeliveryDetailResponseViewModel>
	{
		private OrderDeliveryDetailRequest _request;

		public OrderDeliveryDetailEntityCollection(INavigationContext navigationContext, OrderDeliveryDetailRequest request)
			: base(navigationContext)
		{
			_request = request;
		}
		public OrderDeliveryDetailEntityCollection(): base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
			if (base.IsInDesignMode)
			{
			}
		}
		/// <summary>
		/// Without a request or vessel id no call is made, so the collection is left unchanged; a
		/// cancelled call is swallowed and adds nothing. Results are appended with AddRange, so
		/// this method does not clear existing entries itself.
		/// </summary>
		protected async override Task Refresh(CancellationToken token)
		{
			AddIsBusy();
			List<OrderDeliveryDetailResponse> responseList = null;
			try
			{
				if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId))
				{
					responseList = await base.VMService.DataService.DrydockServiceAPI.GetExpectedOrderDeliveriesForDrydock(_request, token);
				}
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			if (responseList != null && responseList.Any())
			{
				this.AddRange(responseList.Select((OrderDeliveryDetailResponse x) => new OrderDeliveryDetailResponseViewModel(x, base.NavigationContext)));
			}
		}
		public override void Cleanup()
		{
			if (_request != null)
			{
				_request = null;
			}
			base.Cleanup();
		}
	}
}
