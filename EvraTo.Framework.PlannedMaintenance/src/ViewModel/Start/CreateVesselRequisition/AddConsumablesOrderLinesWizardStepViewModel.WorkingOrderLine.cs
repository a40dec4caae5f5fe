/*
 * Keeps the working order-line list of the consumables requisition step in step with the shared
 * basket and the catalogue list. It hands the current lines to the add-part screen, merges picked
 * parts into PartList with new line numbers and exchange rates, and applies edits, quantity
 * changes and deletions to PartList, SharedData.SelectedItemBasket and CataloguePartList together.
 * Lines that already have an OrderLineId stay in the basket, flagged deleted with zero quantity;
 * lines without one are removed from it. AddToWorkingOrderLine reads isFromValidateSpares and then
 * clears it, so setting the flag affects only the next merge.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using TelerikGrid = Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Catalogue;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Model.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Attributes;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
	public partial class AddConsumablesOrderLinesWizardStepViewModel : WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>
	{
		#region Methods

		/// <summary>
		/// Does nothing unless _orderLineParameters is set. Vessel, currency, company, order number
		/// and order type come from it, and the component and current lines come from this step.
		/// </summary>
		private void NavigateNewPart()
		{
			if (_orderLineParameters != null)
			{
				ComponentSearchResponse componentDetailsResult = null;
				if (SelectedCategoryComponent != null)
				{
					componentDetailsResult = new ComponentSearchResponse
					{
						ComponentCode = SelectedCategoryComponent.Code,
						ComponentId = SelectedCategoryComponent.ComponentId,
						ComponentName = SelectedCategoryComponent.Name,
						SystemAreaId = SelectedCategoryComponent.PmsPgrId
					};
				}

				// Assigned after the category component, so SharedData.ComponentDetails wins
				// whenever both are present.
				if (SharedData.ComponentDetails != null)
				{
					componentDetailsResult = SharedData.ComponentDetails;
				}

				// Each current line is passed on with only its inventory id, required quantity,
				// line number and IsSorted flag; a null or empty PartList becomes an empty list,
				// not null.
				var orderLineParameters = new OrderLineParameters(NavigationContext)
				{
					ComponentDetails = componentDetailsResult,
					ComponentId = componentDetailsResult.ComponentId,
					ComponentName = componentDetailsResult.ComponentName,
					VesselId = _orderLineParameters.VesselId,
					CurrencyName = _orderLineParameters.CurrencyName,
					AccountingCompanyId = _orderLineParameters.AccountingCompanyId,
					OrderNumber = _orderLineParameters.OrderNumber,
					Orderlines = PartList != null && PartList.Any() ? PartList.Select(x => new VesselInventoryResponseWrapper(new VesselInventoryResponse
					{
						VesselInventoryId = x.VesselInventoryId,
						QuantityRequired = x.QuantityRequired,
						OrderLineNumber = x.OrderLineNumber
					}, NavigationContext, false)
					{
						IsSorted = x.IsSorted
					}).ToList() : new List<VesselInventoryResponseWrapper>(),
					OrderType = _orderLineParameters.OrderType
				};

				VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewPart(NavigationContext, orderLineParameters);
			}
		}

		/// <summary>
		/// A null or empty selection leaves PartList, the basket and the flags unchanged, including
		/// isFromValidateSpares.
		/// </summary>
		private void AddToWorkingOrderLine(List<VesselInventoryResponseWrapper> selectedParts)
		{
			if (selectedParts != null && selectedParts.Any())
			{
				#region Add items into working order line
				PartList.AddRange(selectedParts.Where(x => !PartList.Any(y => y.CatalogItemSourceId == x.CatalogItemSourceId)).Select(x => new VesselInventoryResponseWrapper(new VesselInventoryResponse
				{
					DrawingPosition = x.DrawingPosition,
					MakerReferenceNumber = x.MakerReferenceNumber,
					MakerName = x.MakerName,
					HasSpareReminder = x.HasSpareReminder,
					OrderLineNumber = ++PartList.CurrentLineNumber,
					PartName = x.PartName,
					PlateSheetNumber = x.PlateSheetNumber,
					VesselInventoryId = x.VesselInventoryId,
					ItemNotFoundInMarketPlace = x.ItemNotFoundInMarketPlace,
					IsItemNotValidatedWithMarketPlace = x.IsItemNotValidatedWithMarketPlace,
					CatalogName = x.CatalogName,
					VivUnitPrice = x.VivUnitPrice,
					Suppliers = x.Suppliers,
					IsBelvitoCatalogItemMapped = !string.IsNullOrWhiteSpace(x.VlkIdCatalogSource) ? true : false,
					QuantityRequired = x.QuantityRequired,
					OrderedSupplierRank = x.OrderedSupplierRank,
					SupplierName = x.SupplierName,
					ComponentId = x.ComponentId,
					CatalogueName = x.CatalogueName,
					CatalogItemSourceId = x.CatalogItemSourceId,
					CatalogueSourceId = x.CatalogueSourceId,
					VlkIdCatalogSource = x.VlkIdCatalogSource,
					CatalogueItemId = x.CatalogueItemId,
					CurrencyName = this.CurrencyName,
					MakerRank = x.MakerRank,
					SupplierDocumentNumber = x.SupplierDocumentNumber,
					OrderLineId = x.OrderLineId,
					OrderId = x.OrderId,
					SparesMarkup = x.SparesMarkup,
					MaintSystemLastUsedTimestamp = x.MaintSystemLastUsedTimestamp,
					IsItemAvailableInWapp = false,
					IsItemWithNoSupplier = false,
					IsSorted = false,
				}, NavigationContext, false)).ToList());
				#endregion

				// Exchange rates are set on the incoming parts only outside the validate-spares
				// path, but every PartList row, old and new, then has its unit-price drop-down
				// rebuilt from its UnitPriceForExchangeRate.
				if (!isFromValidateSpares)
				{
					selectedParts.ForEach(RateService.SetOrderlineExchangeRate);
				}
				PartList.ToList().ForEach(x => x.UnitPriceDropDown = RateService.FetchRate(x.UnitPriceForExchangeRate).ToList());

				#region ActualFlow
				// Each basket item is marked sorted exactly when some PartList row shares its
				// CatalogItemSourceId, and unmarked otherwise.
				if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any())
				{
					SharedData.SelectedItemBasket.ToList().ForEach(x => x.IsSorted = (PartList.Any(y => y.CatalogItemSourceId == x.CatalogItemSourceId)) ? true : false);
				}
				GetSortedPartList();
				// Cleared here so the validate-spares path skips the rate step for this one merge
				// only.
				isFromValidateSpares = false; 
				#endregion

			}
		}

		#region Is Short List Dialog Loaded
		/// <summary>
		/// Keeps the supplier text that UpdateEditedSpare later copies into an edited spare that
		/// has no catalogue mapping.
		/// </summary>
		private void GetSuplierList(string supplierList)
		{
			_supplierList = supplierList;
		}

		/// <summary>
		/// The matching PartList row is marked sorted and its quantity set to zero; it is flagged
		/// deleted only if it already has an OrderLineId.
		/// </summary>
		private void RemoveOldSpareQuantiy(string vivId)
		{
			VesselInventoryResponseWrapper vivReponse = PartList.FirstOrDefault(x => x.VesselInventoryId == vivId);
			if (vivReponse != null)
			{
				vivReponse.IsSorted = true;
				if (!string.IsNullOrWhiteSpace(vivReponse.OrderLineId))
				{
					vivReponse.IsDeleted = true;
				}
				vivReponse.QuantityRequired = 0;
			}

			// In the basket, a saved line is flagged deleted with zero quantity. In every other
			// case the basket entry is removed, including when no PartList row matched the id.
			if (SharedData.SelectedItemBasket != null)
			{
				VesselInventoryResponseWrapper sparePartResponse = SharedData.SelectedItemBasket.FirstOrDefault(x => x.VesselInventoryId == vivId);
				if (vivReponse != null && !string.IsNullOrWhiteSpace(vivReponse.OrderLineId))
				{
					if (sparePartResponse != null)
					{
						sparePartResponse.IsDeleted = true;
						sparePartResponse.QuantityRequired = 0;
					}
				}
				else
				{
					SharedData.SelectedItemBasket.Remove(sparePartResponse);
				}
			}
		}
		/// <summary>
		/// Applies the result of a spare edit to the PartList row with the same VivId. Nothing
		/// happens for a null result, and no row is added when no row matches.
		/// </summary>
		private void UpdateEditedSpare(ValidateCatalogueResponse updatedSpare)
		{

			if (updatedSpare != null)
			{
				if (PartList.Any(x => x.VesselInventoryId == updatedSpare.VivId))
				{
					VesselInventoryResponseWrapper vivReponse = PartList.FirstOrDefault(x => x.VesselInventoryId == updatedSpare.VivId);
					if (vivReponse != null)
					{
						// A non-blank VlkIdCatalogSource means the spare is now mapped to a
						// catalogue item. The row takes the new source ids and is marked mapped
						// and validated, and its name, maker reference and drawing position are
						// replaced only when OverwriteDetails is true.
						if (!string.IsNullOrWhiteSpace(updatedSpare.VlkIdCatalogSource))
						{
							vivReponse.CatalogueSourceId = updatedSpare.CatalogueSourceId;
							vivReponse.VlkIdCatalogSource = updatedSpare.VlkIdCatalogSource;
							vivReponse.CatalogItemSourceId = updatedSpare.CatalogItemSourceId;
							vivReponse.IsBelvitoCatalogItemMapped = true;
							vivReponse.IsItemNotValidatedWithMarketPlace = false;
							vivReponse.ItemNotFoundInMarketPlace = false;
							if (updatedSpare.OverwriteDetails == true)
							{
								vivReponse.PartName = updatedSpare.CatalogueItemName;
								vivReponse.MakerReferenceNumber = updatedSpare.CatalogueMakerReference;
								vivReponse.DrawingPosition = updatedSpare.CatalogueDrawingPosition;
							}
							// The row is already in PartList with this CatalogItemSourceId, so no
							// line is added. The call is used for its later steps: rates, basket
							// sort flags and re-sorting.
							AddToWorkingOrderLine(new List<VesselInventoryResponseWrapper> { vivReponse });
						}
						else
						{
							// Without a mapping, the catalogue name, reference, position, plate
							// sheet and item id are copied onto the row as they are.
							vivReponse.PartName = updatedSpare.CatalogueItemName;
							vivReponse.MakerReferenceNumber = updatedSpare.CatalogueMakerReference;
							vivReponse.DrawingPosition = updatedSpare.CatalogueDrawingPosition;
							vivReponse.PlateSheetNumber = updatedSpare.CataloguePlateSheetNumber;
							vivReponse.CatalogueName = updatedSpare.CatalogueItemName;
							vivReponse.CatalogueItemId = updatedSpare.CatalogueItemId;

							vivReponse.CatalogueName = updatedSpare.ComponentName;
							// Uses the text last stored by GetSuplierList.
							vivReponse.Suppliers = _supplierList;
						}
					}
				}
				// Runs for any non-null result, even when no row matched.
				RaiseCommandChanged();
			}
		}
		#endregion
		/// <summary>
		/// Copies the new quantity to the matching catalogue item, found by CidId equal to
		/// CatalogueItemId, or to the matching PartList row, found by VesselInventoryId. A null or
		/// zero quantity sets IsSorted to false on a catalogue item but to true on a PartList row.
		/// </summary>
		private void SelectedItemQuantityChanged(VesselInventoryResponseViewModel selectedItem)
		{
			if (IsFromCatalog)
			{
				if (CataloguePartList != null)
				{
					var catalogueItemDetailsResponse = CataloguePartList.FirstOrDefault(x => x.CidId == selectedItem.CatalogueItemId);
					if (catalogueItemDetailsResponse != null)
					{
						catalogueItemDetailsResponse.RequiredQuantity = selectedItem.QuantityRequired;
						if (catalogueItemDetailsResponse.RequiredQuantity == null || catalogueItemDetailsResponse.RequiredQuantity == 0)
							catalogueItemDetailsResponse.IsSorted = false;
					}
				}
			}
			else
			{
				if (PartList != null)
				{
					var vesselInventoryResponseViewModel = PartList.FirstOrDefault(x => x.VesselInventoryId == selectedItem.VesselInventoryId);
					if (vesselInventoryResponseViewModel != null)
					{
						vesselInventoryResponseViewModel.QuantityRequired = selectedItem.QuantityRequired;
						if (vesselInventoryResponseViewModel.QuantityRequired == null || vesselInventoryResponseViewModel.QuantityRequired == 0)
							vesselInventoryResponseViewModel.IsSorted = true;
					}
				}
			}
		}

		/// <summary>
		/// Zeros the item in the list for the current mode and finds its basket entry by the same
		/// key, catalogue item id or inventory id.
		/// </summary>
		private void SelectedItemDeleted(VesselInventoryResponseWrapper selectedItem)
		{
			VesselInventoryResponseWrapper sharedSparePartResponse = null;
			if (IsFromCatalog)
			{
				if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.CatalogueItemId == selectedItem.CatalogueItemId))
				{
					sharedSparePartResponse = SharedData.SelectedItemBasket.FirstOrDefault(x => x.CatalogueItemId == selectedItem.CatalogueItemId);
				}

				if (CataloguePartList != null)
				{
					var catalogueItemDetailsResponse = CataloguePartList.FirstOrDefault(x => x.CidId == selectedItem.CatalogueItemId);
					if (catalogueItemDetailsResponse != null)
					{
						catalogueItemDetailsResponse.SetRequiredQuantity(0);
						catalogueItemDetailsResponse.IsSorted = false;
					}
				}
			}
			else
			{
				if (SharedData.SelectedItemBasket != null && SharedData.SelectedItemBasket.Any(x => x.VesselInventoryId == selectedItem.VesselInventoryId))
				{
					sharedSparePartResponse = SharedData.SelectedItemBasket.FirstOrDefault(x => x.VesselInventoryId == selectedItem.VesselInventoryId);
				}

				if (PartList != null)
				{
					var vesselInventoryResponse = PartList.FirstOrDefault(x => x.VesselInventoryId == selectedItem.VesselInventoryId);
					if (vesselInventoryResponse != null)
					{
						vesselInventoryResponse.SetRequiredQuantity(0);
						vesselInventoryResponse.IsSorted = true;
					}
				}
			}
			// The basket entry is handled by whether the deleted item has an OrderLineId: a saved
			// line stays flagged deleted with zero quantity, and an unsaved one is marked sorted
			// and removed.
			if (sharedSparePartResponse != null)
			{
				if (!string.IsNullOrWhiteSpace(selectedItem.OrderLineId))
				{
					sharedSparePartResponse.IsDeleted = true;
					sharedSparePartResponse.QuantityRequired = 0;
				}
				else
				{
					sharedSparePartResponse.IsSorted = true;
					SharedData.SelectedItemBasket.Remove(sharedSparePartResponse);
				}
			}

			// Called after both lists and the basket have been updated, so the refresh sees the
			// final state.
			RefreshOrderLineSelected();
		}


		#endregion
	}
}
