/*
 * Holds a paged, auto-paging list of vessel inventory spare parts, searched by part name, drawing
 * position, maker reference or plate sheet number. The base collection calls GetItems on Refresh
 * and while paging, and GetItems reads the current field values. Changing a field re-evaluates
 * SearchCommand. Selecting a row broadcasts a SelectionMessage through the MvvmLight messenger,
 * keyed by the navigation context id. The owner's callback in ParentRaiseNavigationChangedCommand
 * runs after a search and after each selection change, so the owner can update its own state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
	public class SearchSparePartScrollCollectionViewModel : BaseScrollCollection<VesselInventoryResponseWrapper>
	{
		#region Properties

		/// <summary>
		/// Set by the owning view model and cleared in Cleanup; it is invoked only when non-null.
		/// </summary>
		public Action ParentRaiseNavigationChangedCommand;

		private string _partName;

		public string PartName
		{
			set
			{
				// Like the other three search fields, this re-evaluates SearchCommand only when
				// the value actually changes. VesselId, CoyId and OrderNumber do not affect the
				// command.
				if (Set(() => PartName, ref _partName, value))
				{
					RaiseCommandChanges();
				}
			}
			get { return _partName; }
		}

		private string _drawingPosition;

		public string DrawingPosition
		{
			set
			{
				if (Set(() => DrawingPosition, ref _drawingPosition, value))
				{
					RaiseCommandChanges();
				}
			}
			get { return _drawingPosition; }
		}

		private string _makerReferenceNumber;
		public string MakerReferenceNumber
		{
			set
			{
				if (Set(() => MakerReferenceNumber, ref _makerReferenceNumber, value))
				{
					RaiseCommandChanges();
				}
			}
			get { return _makerReferenceNumber; }
		}

		private string _plateSheetNumber;

		public string PlateSheetNumber
		{
			set
			{
				if (Set(() => PlateSheetNumber, ref _plateSheetNumber, value))
				{
					RaiseCommandChanges();
				}
			}
			get { return _plateSheetNumber; }
		}

		private string _vesselId;

		public string VesselId
		{
			get { return _vesselId; }
			set { Set(() => VesselId, ref _vesselId, value); }
		}

		private string _coyId;

		public string CoyId
		{
			get { return _coyId; }
			set { Set(() => CoyId, ref _coyId, value); }
		}

		private string _orderNumber;
		public string OrderNumber
		{
			get { return _orderNumber; }
			set { Set(() => OrderNumber, ref _orderNumber, value); }
		}

		#endregion

		#region Commands

		private RelayCommand _searchCommand;
		public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(SearchData, CanSearch));

		private RelayCommand _clearCommand;
		public RelayCommand ClearCommand => _clearCommand ?? (_clearCommand = new RelayCommand(ResetFields));
		#endregion

		#region Constructors, Destructor and Cleanup implementation

		public SearchSparePartScrollCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
		{
			AutoPage = true;
		}

		/// <summary>
		/// Preloads a known list without a server call; a null list leaves the collection empty.
		/// </summary>
		public SearchSparePartScrollCollectionViewModel(INavigationContext context, List<VesselInventoryResponseWrapper> partList) : base(context, false)
		{
			AutoPage = true;
			if (partList != null)
				AddRange(partList);
		}

		/// <summary>
		/// Design-time constructor; it fills random sample rows and search texts only when
		/// IsInDesignMode is true.
		/// </summary>
		public SearchSparePartScrollCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false)
		{
			if (IsInDesignMode)
			{
				AutoPage = true;
				var random = new Random();
				var _navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

				AddRange(new List<VesselInventoryResponseWrapper>
				{
					new VesselInventoryResponseWrapper
						(new VesselInventoryResponse
						{
							ComponentId = "CPSS00000261", ComponentName = "Test Component 9", DrawingPosition = "PST1",
							EstimatedPrice = random.Next(1, 500), IsCritical = 1000/random.Next(1,5)<500, MakerReferenceNumber = "GL-5478-56", MeasurUnit = "PC", MinimunStock = random.Next(1,50), PartName = "spare04", PendingOrderCount = random.Next(1,30), PlateSheetNumber = "GL - 5478 - 56", QuantityROB = random.Next(1,15), RecommendedQuantity = random.Next(1,30),VesselInventoryId = "FKAT00000001"
						}, _navigationContext) { QuantityRequired = random.Next(1, 45), LastPurchaseCost = 1000/random.Next(1,5) ,ReorderLevel = random.Next(1,8) },

					new VesselInventoryResponseWrapper(
						new VesselInventoryResponse
						{
							ComponentId = "CPSS00000461", ComponentName = "Test Component 1", DrawingPosition = "UYT1",
							EstimatedPrice = random.Next(1, 500), IsCritical = 1000/random.Next(1,5)<500, MakerReferenceNumber = "KJ-5478-56", MeasurUnit = "PC", MinimunStock = random.Next(1,50), PartName = "TEst Spare", PendingOrderCount = random.Next(1,30), PlateSheetNumber = "GL - 5478 - 56", QuantityROB = random.Next(1,15), RecommendedQuantity = random.Next(1,30),VesselInventoryId = "FKAT00000004"
						}, _navigationContext) { QuantityRequired = random.Next(1, 45), LastPurchaseCost = 1000/random.Next(1,5) ,ReorderLevel = random.Next(1,8) , IsSorted = true}
				});
				PartName = @"ABC Fire Extinguisher";
				MakerReferenceNumber = @"16276";
				PlateSheetNumber = @"P90201-0220";
				DrawingPosition = @"6509001500";
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Get spare part items matching the search fields
		/// </summary>
		/// <param name="request"></param>
		/// <param name="token"></param>
		/// <returns></returns>
		protected override async Task<ScrollResult<List<VesselInventoryResponseWrapper>>> GetItems(PagedRequest request, CancellationToken token)
		{
			PagedResponse<List<VesselInventoryResponse>> response = null;
			var _requestParameters = new VesselInventoryRequest { VesselId = VesselId, PartName = PartName, DrawingPosition = DrawingPosition, MakerReferenceNumber = MakerReferenceNumber, PlateSheetNumber = PlateSheetNumber };
			// With no paged request, the page number and size stay at the request type's defaults.
			if (request != null)
			{
				_requestParameters.PageNumber = request.PageNumber;
				_requestParameters.PageSize = request.PageSize;
			}
			AddIsBusy();
			try
			{
				// The request object is never null here, so by precedence the service is called
				// only when at least one of the four fields is non-blank. Otherwise response stays
				// null and an empty result is returned.
				if (_requestParameters != null && (!string.IsNullOrWhiteSpace(_requestParameters.PartName) || !string.IsNullOrWhiteSpace(_requestParameters.DrawingPosition) || !string.IsNullOrWhiteSpace(_requestParameters.MakerReferenceNumber)) || !string.IsNullOrWhiteSpace(_requestParameters.PlateSheetNumber))

					response = await VMService.DataService.SSMarinePMSInventoryAPI.SearchSparePartDetail(_requestParameters, token);
			}
			catch (OperationCanceledException)
			{
				//ignore
			}


			finally
			{
				RemoveIsBusy();
			}
			// A cancelled call also ends here with a null response and so produces an empty
			// result.
			if (response != null && response.Result != null)
			{
				// Every server row is wrapped with IsSorted set, and the server's paging counts
				// are passed through unchanged.
				var data = response.Result.Select(x => new VesselInventoryResponseWrapper(x, NavigationContext) { IsSorted = true }).ToList();
				return new ScrollResult<List<VesselInventoryResponseWrapper>>(data, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
			}
			return ScrollResult<List<VesselInventoryResponseWrapper>>.EmptyResult();
		}


		private bool CanSearch()
		{
			// Same rule as GetItems: any one non-blank field is enough. Example: only
			// PlateSheetNumber "P1" gives true; all four blank gives false.
			if (string.IsNullOrWhiteSpace(PartName) && string.IsNullOrWhiteSpace(DrawingPosition) && string.IsNullOrWhiteSpace(MakerReferenceNumber))
			{
				return !string.IsNullOrWhiteSpace(PlateSheetNumber);
			}

			return true;
		}

		private void SearchData()
		{
			// The owner is notified before the reload starts.
			ParentRaiseNavigationChangedCommand?.Invoke();
			Refresh();
		}

		private void ResetFields()
		{
			// Each setter re-evaluates the command, so Search is disabled afterwards. Rows already
			// loaded stay in the list.
			PartName = null;
			MakerReferenceNumber = null;
			DrawingPosition = null;
			PlateSheetNumber = null;
		}

		private void RaiseCommandChanges()
		{
			// Uses the field rather than the property, so no command is created just to raise the
			// change.
			if (_searchCommand != null)
				_searchCommand.RaiseCanExecuteChanged();
		}

		#endregion

		protected override void OnSelectedItemChanged()
		{
			// When the selection is cleared an empty FindSpareResponseViewModel is sent instead,
			// so receivers always get a payload. Only PartId and VesselInventoryId are copied from
			// the row.
			Messenger.Default.Send(new SelectionMessage<FindSpareResponseViewModel>(
				SelectedItem != null ? new FindSpareResponseViewModel(
				new EvraTo.Contracts.Custom.PlannedMaintenance.FindSpareResponse
				{
					PartId = SelectedItem.PartId,
					VesselInventoryId = SelectedItem.VesselInventoryId
				}, NavigationContext) :
				new FindSpareResponseViewModel(
				NavigationContext), NavigationContext != null ? NavigationContext.ID : "",
				null));

			ParentRaiseNavigationChangedCommand?.Invoke();
		}

		/// <summary>
		/// Runs cleanup for this class including its properties
		/// </summary>
		public override void Cleanup()
		{
			// Dropping the commands and the owner callback releases references to this instance's
			// methods and to the owner before the base cleanup runs.
			if (_searchCommand != null)
				_searchCommand = null;

			if (_clearCommand != null)
				_clearCommand = null;

			if (ParentRaiseNavigationChangedCommand != null)
				ParentRaiseNavigationChangedCommand = null;

			base.Cleanup();
		}
	}
}
