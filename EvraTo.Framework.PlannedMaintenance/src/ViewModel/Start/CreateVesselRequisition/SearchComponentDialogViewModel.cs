/*
 * Drives a dialog for finding a component, spare part or consumable and passing the chosen row on
 * to requisition creation. The host calls Refresh with a vessel id, the order type and a defect
 * flag, and these are kept for later steps. The search fields and the type drop-down build a
 * request for the owned ComponentList, which does the paged loading. Selecting a row enables
 * SelectCommand, which navigates to the create-requisition view and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using PurchasingOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;
using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
	public class SearchComponentDialogViewModel : BaseNavigationViewModel
	{
		#region Private Members

		/// <summary>
		/// Order type passed in through Refresh. It is separate from SelectedPurchaseOrderType,
		/// which the user picks in the drop-down; both aliases name the same enum.
		/// </summary>
		private PurchasingOrderType _purchaseOrderType;
		private string _vesselId;
		private bool _isFromDefect;

		#endregion

		#region Properties
		private string _currencyName;
		public string CurrencyName { get => _currencyName; set => Set(() => CurrencyName, ref _currencyName, value); }


		private List<PurchaseOrderType> _purchaseOrderTypeList;
		public List<PurchaseOrderType> PurchaseOrderTypeList { get => _purchaseOrderTypeList; set => Set(() => PurchaseOrderTypeList, ref _purchaseOrderTypeList, value); }

		private PurchaseOrderType _selectedPurchaseOrderType;
		public PurchaseOrderType SelectedPurchaseOrderType
		{
			set
			{
				// Only an actual change re-derives IsComponent and clears both search texts, so a
				// search cannot mix text typed for the previous type. Clearing the texts also
				// turns the search command off again.
				if (Set(() => SelectedPurchaseOrderType, ref _selectedPurchaseOrderType, value))
				{
					IsComponent = SelectedPurchaseOrderType == PurchaseOrderType.Component;
					MakerRefNumber = string.Empty;
					ComponentName = string.Empty;
					RaiseCommandChanges();
				}
			}
			get => _selectedPurchaseOrderType;
		}

		private string _componentName;
		public string ComponentName
		{
			set
			{
				if (Set(() => ComponentName, ref _componentName, value))
				{
					RaiseCommandChanges();
				}
			}
			get => _componentName;
		}

		private string _makerRefNumber;
		public string MakerRefNumber
		{
			set
			{
				if (Set(() => MakerRefNumber, ref _makerRefNumber, value))
				{
					RaiseCommandChanges();
				}
			}
			get => _makerRefNumber;
		}

		private ComponentSearchScrollCollectionViewModel _componentList;
		public ComponentSearchScrollCollectionViewModel ComponentList
		{
			get => _componentList;
			set => Set(() => ComponentList, ref _componentList, value);
		}


		private bool _isComponent = true;
		private bool _showSpareGideView;
		private bool _isConsumable;
		private bool _canShowNoItemsLabel;

		public bool IsComponent { get => _isComponent; set => Set(() => IsComponent, ref _isComponent, value); }

		public bool ShowSpareGideView
		{
			get => _showSpareGideView;
			set => Set(() => ShowSpareGideView, ref _showSpareGideView, value);
		}

		public bool IsConsumable
		{
			get => _isConsumable;
			set => Set(() => IsConsumable, ref _isConsumable, value);
		}

		public bool CanShowNoItemsLabel
		{
			get => _canShowNoItemsLabel;
			set
			{
				Set(() => CanShowNoItemsLabel, ref _canShowNoItemsLabel, value);
			}
		}

		#endregion

		#region Constructors, Destructor and Cleanup implementation


		public SearchComponentDialogViewModel() : base("Search Component", "Search Component", null)
		{
			// Subscribing here lets a change of selection in the list re-evaluate SelectCommand;
			// Cleanup removes this handler.
			ComponentList = new ComponentSearchScrollCollectionViewModel(NavigationContext);
			ComponentList.OnSelectionChanged += OnSelectionChanged;

			// Design-time sample data only; this replaces the list with a parameterless instance.
			if (IsInDesignMode)
			{
				PurchaseOrderTypeList = new List<PurchaseOrderType>() { PurchaseOrderType.Component, PurchaseOrderType.Consumable };
				SelectedPurchaseOrderType = PurchaseOrderType.Component;
				ShowSpareGideView = true;
				ComponentName = @"Main Engin";
				MakerRefNumber = @"HYUNDAI HEAVY INDUSTRIES CO.Ltd.";
				ComponentList = new ComponentSearchScrollCollectionViewModel();
			}
		}
		#endregion

		#region Commands

		private RelayCommand _searchCommand;
		public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(SearchComponent, CanSearchComponent));

		private RelayCommand _selectCommand;
		public RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new RelayCommand(SelectComponent, CanSelectComponent));


		private bool CanSelectComponent()
		{
			// SelectComponent reads SelectedItem directly, so this guard keeps it from running
			// without a selected row.
			return ComponentList != null && ComponentList.SelectedItem != null;
		}

		private void SelectComponent()
		{
			// Combines the selected row's ids with the vessel, order type and defect flag stored
			// by Refresh. IsEditMode and NavigateToOrderLine are both false.
			var _parameter = new OrderLineParameters(NavigationContext) { VesselId = _vesselId, ComponentId = ComponentList.SelectedItem.ComponentId, SystemAreaId = ComponentList.SelectedItem.SystemAreaId, OrderType = _purchaseOrderType, IsEditMode = false, NavigateToOrderLine = false, VesselInventoryId = ComponentList.SelectedItem.InventoryId ,IsFromDefectManager= _isFromDefect };

			VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(_parameter);
			// The dialog closes only after navigation has been requested.
			CloseAfterSave();
		}

		#endregion

		#region Methods
		private bool CanSearchComponent()
		{
			// Because && binds tighter than ||, the first two clauses together only test for a
			// non-blank ComponentName, whatever the type. Example: type Consumable, name blank,
			// maker "X" gives true; name and maker both blank gives false.
			if (SelectedPurchaseOrderType == PurchaseOrderType.Component && !string.IsNullOrWhiteSpace(ComponentName) ||
				(SelectedPurchaseOrderType != PurchaseOrderType.Component && !string.IsNullOrWhiteSpace(ComponentName)) || !string.IsNullOrWhiteSpace(MakerRefNumber))
			{
				return true;
			}

			return false;
		}

		private void SearchComponent()
		{
			// The one name text is sent both as the component name and as the part name.
			// SearchByComponent follows the drop-down, while SearchConsumables follows the order
			// type given to Refresh.
			var searchCompomponent = new ComponentSearchRequest
			{
				ComponentName = ComponentName,
				MakerRefNo = MakerRefNumber,
				PartName = ComponentName,
				VesId = _vesselId,
				SearchByComponent = SelectedPurchaseOrderType == PurchaseOrderType.Component,
				SearchConsumables = _purchaseOrderType == PurchasingOrderType.Consumable
			};
			ShowSpareGideView = SelectedPurchaseOrderType == PurchaseOrderType.Component;
			// The request must be in place before Refresh, because the list loads its pages from
			// it.
			ComponentList.SearchCompomponent = searchCompomponent;
			ComponentList.Refresh();
			// Set only after a first search, so the "no items" text does not appear before the
			// user has searched.
			CanShowNoItemsLabel = true;
		}

		private void OnSelectionChanged()
		{
			RaiseCommandChanges();
		}

		protected override void Refresh(object parameter)
		{
			// Expects the keys "VesselId", "OrderType" and "IsFromDefect". A missing key or a
			// wrong value type throws here. A non-dictionary parameter does nothing.
			var parameters = parameter as Dictionary<string, object>;
			if (parameters != null)
			{
				_vesselId = (string)parameters["VesselId"];
				_purchaseOrderType = (PurchasingOrderType)parameters["OrderType"];
				_isFromDefect = (bool)parameters["IsFromDefect"];
				// For SparePart the title, type list and selection keep their current values.
				// Consumable offers Component/Consumable; any other type offers
				// Component/SparePart.
				if (_purchaseOrderType != PurchasingOrderType.SparePart)
				{
					if (_purchaseOrderType == PurchasingOrderType.Consumable)
					{
						Title = @"Search Consumable Component";
						PurchaseOrderTypeList = new List<PurchaseOrderType>() { PurchaseOrderType.Component, PurchaseOrderType.Consumable }; ;
					}
					else
					{
						Title = @"Search Component";
						PurchaseOrderTypeList = new List<PurchaseOrderType>() { PurchaseOrderType.Component, PurchaseOrderType.SparePart }; ;
					}

					SelectedPurchaseOrderType = PurchaseOrderType.Component;
					ShowSpareGideView = true;
				}

				// Starts loading the currency without waiting for it, so CurrencyName is filled in
				// after Refresh returns.
				Task getCurrency = GetVesselCurrency();

				IsConsumable = (_purchaseOrderType == PurchasingOrderType.Consumable);
				// Raised explicitly so bindings refresh even when Set found the value unchanged.
				RaisePropertyChanged(() => IsConsumable);
			}
		}

		/// <summary>
		/// The busy indicator is counted up and released in finally, so it always drops back even
		/// on cancellation. A cancelled call leaves CurrencyName as it was.
		/// </summary>
		private async Task GetVesselCurrency()
		{
			AddIsBusy();
			AccountCompanyInfo accountCompanyInfo = null;
			try
			{
				accountCompanyInfo = await VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(_vesselId, GetCurrentCancellationToken());
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}
			if (accountCompanyInfo != null)
			{
				CurrencyName = accountCompanyInfo.CUR_ID;

			}
		}

		public override void RaiseCommandChanges()
		{
			// Reading these properties creates a command if it does not exist yet.
			SearchCommand?.RaiseCanExecuteChanged();
			SelectCommand?.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Runs cleanup for this class including its properties
		/// </summary>
		public override void Cleanup()
		{
			if (_purchaseOrderTypeList != null)
			{
				_purchaseOrderTypeList.Clear();
				_purchaseOrderTypeList = null;
			}

			if (_componentList != null)
			{
				// The handler is removed before the child is cleaned up and released, so the child
				// no longer refers back to this dialog.
				_componentList.OnSelectionChanged -= OnSelectionChanged;
				_componentList.Cleanup();
				_componentList = null;
			}
			_searchCommand = null;
			_selectCommand = null;
			base.Cleanup();
		}


		#endregion
	}
}
