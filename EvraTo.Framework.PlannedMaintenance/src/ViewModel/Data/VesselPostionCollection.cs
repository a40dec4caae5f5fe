/*
 * Loads one vessel's positions between FromDate and ToDate page by page, and tracks which position
 * is highlighted. Refresh starts RefreshItems without awaiting it. RefreshItems marks the
 * collection busy and resets it, then fetches pages until the reported page count is passed, a
 * page comes back empty or the token is cancelled. It then puts on top the position arriving
 * nearest at or after now. Selection messages for this navigation context move the highlight, and
 * Cleanup stops them.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
	using GalaSoft.MvvmLight.Messaging;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using EvraTo.DataServices.Shared;
	using EvraTo.DataServices.Shared.Contracts;
	using EvraTo.DataServices.Shared.Contracts.Vessel;
	using EvraTo.Framework.Common.Messaging;
	using EvraTo.Framework.Common.Model.Common;
	using EvraTo.Framework.Common.Model.VesselDetails;
	using EvraTo.Framework.Common.Module.ViewModel.Vessel;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.Services.Default;
	using EvraTo.Framework.Common.ViewModel;
	public class VesselPostionCollection : SpecialisedObservableCollection<VesselPostionDetailViewModel>
	{
		#region Private
		/// <summary>
		/// The constructor assigns these fields directly, so no change notification fires during
		/// construction.
		/// </summary>
		private string _vesselId;
		private DateTime _fromDate;
		private DateTime _toDate;

		private VesselPostionDetailViewModel _selectedItem;
		#endregion

		#region Properties
		public string VesselId
		{
			get
			{
				return _vesselId;
			}
			set
			{
				Set(() => VesselId, ref _vesselId, value);
			}
		}
		public DateTime FromDate
		{
			get
			{
				return _fromDate;
			}
			set
			{
				Set(() => FromDate, ref _fromDate, value);
			}
		}
		public DateTime ToDate
		{
			get
			{
				return _toDate;
			}
			set
			{
				Set(() => ToDate, ref _toDate, value);
			}
		}
		#endregion

		#region Private Methods

		private void OnShowAllPortNamesChanged()
		{
			DateTime fromDate = DateTime.Now;
			DateTime toDate = DateTime.Now;
			int count = 0;

			// In arrival order, in-range positions alternate between top and bottom: the first
			// goes on top, the second below, the third on top again. Positions out of range lose
			// both their label and their top placement.
			foreach (var data in this.OrderBy(x => x.Entity.DateOfArrival))
			{
				if (data.Entity.DateOfArrival >= fromDate && data.Entity.DateOfArrival <= toDate)
				{
					data.IsDisplayOnTop = (count % 2 == 0);
					count++;
				}
				else
				{
					data.ShowLabel = false;
					data.IsDisplayOnTop = false;
				}
			}

			var currentDate = DateTime.Now;
			// Picks the nearest arrival at or after now. With now at 10:00 and arrivals at 09:00,
			// 11:00 and 14:00, 09:00 is excluded and 11:00 wins. A null arrival fails the >= test,
			// so .Value is never read on null.
			this._selectedItem = this.Where(x => x.Entity != null && x.Entity.DateOfArrival >= currentDate).OrderBy(x => Math.Abs((x.Entity.DateOfArrival.Value - currentDate).Ticks)).FirstOrDefault();
			if (this._selectedItem != null)
			{
				this._selectedItem.ShowLabel = true;
				this._selectedItem.IsDisplayOnTop = true;
			}
		}

		private void PostionSelected(SelectionMessage<VesselPostionDetailViewModel> message)
		{
			// Messages from other navigation contexts are ignored, and reselecting the current
			// item does nothing.
			if (this.NavigationContext != null && Equals(message.ContextId, this.NavigationContext.ID))
			{
				if (!Equals(_selectedItem, message.SelectedItem))
				{
					// The previous highlight is cleared before the switch.
					if (this._selectedItem != null)
					{
						this._selectedItem.ShowLabel = false;
						this._selectedItem.IsDisplayOnTop = false;
					}
					this._selectedItem = message.SelectedItem;
					if (this._selectedItem != null)
					{
						// Every item leaves the top so that only the new selection sits there. The
						// ShowLabel flags of the other items are left as they are.
						foreach (var data in this.OrderBy(x => x.Entity.DateOfArrival))
						{
							data.IsDisplayOnTop = false;
						}
						message.SelectedItem.ShowLabel = true;
						message.SelectedItem.IsDisplayOnTop = true;
					}
				}
			}
		}
		#endregion

		#region Constructor
		public VesselPostionCollection(INavigationContext context, string vesselId, DateTime fromDate, DateTime toDate) : base(context)
		{
			// Messenger.Default keeps delivering selection messages to this instance until Cleanup
			// unregisters it.
			Messenger.Default.Register<SelectionMessage<VesselPostionDetailViewModel>>(this, PostionSelected);
			this._vesselId = vesselId;
			this._fromDate = fromDate;
			this._toDate = toDate;
		}

		/// <summary>
		/// The design-time constructor registers no handler, so PostionSelected never runs for it.
		/// </summary>
		public VesselPostionCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
		{
		}
		#endregion
		public override void Refresh()
		{
			// The task is not awaited, so Refresh returns before loading finishes.
			var task = RefreshItems();
		}
		private async Task RefreshItems()
		{
			this.AddIsBusy();
			// Reset runs before the vessel id check, so a blank VesselId leaves the collection
			// empty.
			this.Reset();
			if (!string.IsNullOrWhiteSpace(VesselId))
			{
				int currentPage = 1;
				// Starting at 1 makes the first page always requested; after that the count comes
				// from each response. With TotalPages 3, pages 1 to 3 load, and currentPage 4 ends
				// the loop.
				int totalPages = 1;
				PagedRequest request = new PagedRequest
				{
					PageNumber = 1
				};
				this.ReleaseCurrentCancelationToken();
				// This token is checked before each page and passed to every service call.
				CancellationToken token = this.GetCurrentCancellationToken();
				while (totalPages > 0 && currentPage <= totalPages && !token.IsCancellationRequested)
				{
					PagedResponse<List<VesselPosition>> vesselPositionList = null;

					try
					{
						CorePagedRequest<GetVesPosListRangePagedRequest> data = new CorePagedRequest<GetVesPosListRangePagedRequest>(request, new GetVesPosListRangePagedRequest
						{
							VesselId = this._vesselId,
							StartDate = this.FromDate,
							EndDate = this.ToDate
						});
						vesselPositionList = await this.VMService.DataService.VesselServiceCoreAPI.GetVesPosListRangePaged(data, token);
					}
					catch (OperationCanceledException)
					{

					}
					if (vesselPositionList != null && vesselPositionList.Result != null)
					{
						AddRange(vesselPositionList.Result.Select(x => new VesselPostionDetailViewModel(this.NavigationContext, x)));
						totalPages = vesselPositionList.TotalPages;
						// The total record count from the response is carried into the next page
						// request.
						request.TotalRecords = vesselPositionList.TotalRecords;
					}
					else
					{
						totalPages = 0;
					}
					currentPage++;
					request.PageNumber = currentPage;
					vesselPositionList = null;
				}
				var currentDate = DateTime.Now;
				// Same nearest-arrival pick as above. Here only IsDisplayOnTop is set, and
				// ShowLabel is left untouched.
				this._selectedItem = this.Where(x => x.Entity != null && x.Entity.DateOfArrival >= currentDate).OrderBy(x => Math.Abs((x.Entity.DateOfArrival.Value - currentDate).Ticks)).FirstOrDefault();
				if (this._selectedItem != null)
				{
					this._selectedItem.IsDisplayOnTop = true;
				}
			}
			this.RemoveIsBusy();
		}
		public override void Cleanup()
		{
			// The unregistration mirrors the constructor's registration, so no further selection
			// messages reach this instance.
			Messenger.Default.Unregister<SelectionMessage<VesselPostionDetailViewModel>>(this, PostionSelected);
			if (this._selectedItem != null)
			{
				this._selectedItem = null;
			}
			base.Cleanup();
		}
	}
}
