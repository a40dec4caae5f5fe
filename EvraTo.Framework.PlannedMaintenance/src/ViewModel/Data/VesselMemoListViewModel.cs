/*
 * Lists the memos of one purchase order and offers add, reply and print commands for them. The
 * caller sets OrderDetails before Refresh runs. Refresh asks the purchasing data service for that
 * order's memos, wraps each one in an OrderNoteDetailsViewModel, selects the first and then
 * re-evaluates the commands. The Print and Reply commands are built on first access, and
 * RaiseCommandChanges notifies only those already built. Cleanup drops both commands and the order
 * parameters.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
	using GalaSoft.MvvmLight.Command;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using EvraTo.DataServices.Shared.Enumerations.Purchasing;
	using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
	using EvraTo.Framework.Common.Messaging;
	using EvraTo.Framework.Common.Model.Icons;
	using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
	using EvraTo.Framework.Common.ModuleNavigation.Common;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Common.ViewModel.Menu;
	using EvraTo.Framework.Resource.Common;
	public class VesselMemoListViewModel : BaseEntityCollection<OrderNoteDetailsViewModel>
	{
		/// <summary>
		/// Order context supplied from outside. Refresh loads nothing while it is null or while its
		/// company id or order number is blank, and ExecuteAdd then passes nulls on.
		/// </summary>
		public ViewOrderParamters OrderDetails;
		private RelayCommand _printCommand;
		private RelayCommand _replyCommand;
		public RelayCommand PrintCommand
		{
			get
			{
				// CanPrint is only re-queried by the UI when RaiseCommandChanges raises
				// CanExecuteChanged.
				return this._printCommand ?? (this._printCommand = new RelayCommand(new Action(this.Print), new Func<bool>(this.CanPrint)));
			}
		}
		public RelayCommand ReplyCommand
		{
			get
			{
				return this._replyCommand ?? (this._replyCommand = new RelayCommand(new Action(this.ReplyMemo), new Func<bool>(this.CanReplyMemo)));
			}
		}
		private bool _disableNotes = true;
		public VesselMemoListViewModel(INavigationContext context) : base(context)
		{
			// Design-time sample row, so the designer shows one information-only memo without
			// calling any data service.
			if (base.IsInDesignMode)
			{
				base.Add(new OrderNoteDetailsViewModel(new OrderNoteDetails
				{
					MorDate = DateTime.Now.AddMonths(-1).AddDays(-5.0),
					MorTitle = "Test",
					MorFrom = "John",
					MorTo = "Invoice Hub",
					OrderNoteType = new EvraTo.Framework.Common.Model.Purchasing.OrderNoteTypeDetails
					{
						OntId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<OrderMemoType>(OrderMemoType.InfoOnly),
						OntName = "For Information Only"
					},
					UsrDisplayName = "John"
				}, base.NavigationContext));
			}
		}
		/// <summary>
		/// Adding is allowed even when no order is loaded.
		/// </summary>
		protected override bool CanAdd() => true;

		/// <summary>
		/// The create-memo screen receives the loaded order's company and number.
		/// </summary>
		protected override void ExecuteAdd()
		{
			CreateMemoParameter memoData = new CreateMemoParameter
			{
				AccountingCompanyId = this.OrderDetails?.AccountingCompanyId,
				OrderNumber = this.OrderDetails?.OrderNumber,
				OrderStage = PurchaseOrderStage.Approved
			};
			this.VMService.ModuleNavigationService.Common.NavigateCreateMemo(this.NavigationContext, memoData);
		}
		protected override async Task Refresh(CancellationToken token)
		{
			// Both identifiers must be non-blank. Otherwise the request is skipped and only the
			// command states are refreshed.
			if (OrderDetails != null && !(string.IsNullOrWhiteSpace(OrderDetails.AccountingCompanyId) || string.IsNullOrWhiteSpace(OrderDetails.OrderNumber)))
			{
				EvraTo.Framework.Common.Model.Purchasing.GetOrderMemoDetailRequest orderMemorequest = new EvraTo.Framework.Common.Model.Purchasing.GetOrderMemoDetailRequest
				{
					AccountingCompanyId = OrderDetails.AccountingCompanyId,
					OrderNumber = OrderDetails.OrderNumber
				};
				List<OrderNoteDetails> response = await this.VMService.DataService.PurchasingDataserviceAPI.GetOrderMemos(orderMemorequest, token);


				// A null or empty response leaves the items and the selection as they were.
				if (response != null && response.Any())
				{

					AddRange(response.Select(x => new OrderNoteDetailsViewModel(x, NavigationContext)).ToList());
					// Selecting the first memo enables Print, and enables Reply when that memo has
					// ReplyPending set.
					SelectedItem = this.FirstOrDefault();
				}
			}
			// Runs on every path, so Print and Reply always match the current SelectedItem.
			RaiseCommandChanges();
		}
		private bool CanReplyMemo() => this.SelectedItem != null && this.SelectedItem.ReplyPending;

		private void ReplyMemo()
		{
			// Repeats the CanExecute check, because Execute can be invoked directly without the UI
			// consulting CanReplyMemo first.
			if (this.CanReplyMemo())
			{
				CreateMemoParameter memoData = new CreateMemoParameter();
				this.VMService.ModuleNavigationService.Common.NavigateCreateMemo(this.NavigationContext, memoData);
			}
		}
		private bool CanPrint() => this.SelectedItem != null;

		private void Print()
		{
			if (this.CanPrint())
			{
				// Exceptions thrown while starting GetPurchaseOrderDetails are caught here, so the
				// command does not throw to the UI.
				try
				{
					var t = this.GetPurchaseOrderDetails();
				}
				catch (Exception)
				{
				}
			}
		}
		private void PrintReport()
		{

		}
		private async Task GetPurchaseOrderDetails()
		{

		}

		protected override List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem> InitialiseContextMenu()
		{
			List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem> menu = new List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem>();



			// The menu holds a single Reply entry bound to the same ReplyCommand, so its enabled
			// state follows CanReplyMemo.
			menu.Add(new EvraTo.Framework.Common.ViewModel.Menu.MenuItem
			{
				Label = "Reply",
				Command = this.ReplyCommand,
				Icon = new ResourceIcon("ReplyGeometry")
			});


			return menu;
		}
		protected override void RaiseCommandChanges()
		{
			// Checking the backing field avoids creating a command only to notify it.
			if (this._printCommand != null)
			{
				this.PrintCommand.RaiseCanExecuteChanged();
			}

			if (this._replyCommand != null)
			{
				this.ReplyCommand.RaiseCanExecuteChanged();
			}

			base.RaiseCommandChanges();
		}
		public override void Cleanup()
		{
			// With these fields nulled, a later access to PrintCommand or ReplyCommand builds
			// fresh commands.
			this._printCommand = null;
			this._replyCommand = null;
			if (OrderDetails != null)
			{
				// The order parameters have their own Cleanup, which runs before the reference is
				// dropped.
				this.OrderDetails.Cleanup();
				this.OrderDetails = null;
			}

			base.Cleanup();
		}
	}
}
