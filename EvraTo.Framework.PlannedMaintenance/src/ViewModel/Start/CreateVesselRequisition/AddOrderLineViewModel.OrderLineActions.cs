/*
 * Code-behind actions for the add-order-line screen: they forward the incoming order parameters
 * from _ordelineParametres to the suggested-order-line, new-part, edit-part and history screens,
 * and they publish the chosen lines through the MVVM Light messenger under the "Order Lines"
 * token. NavigateNewPart awaits GetCompomponentDetails, which fills _componentDetails, before it
 * builds its parameters. _isRecommendedOrderLineOpen is set once the suggested-lines screen opens.
 * After that, the close flows call CloseAfterSave instead of offering recommended lines again.
 * Lines count as chosen when they are flagged IsSorted and have a non-zero QuantityRequired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public partial class AddOrderLineViewModel : BaseNavigationViewModel
    {
        private void ShowSuggestedOrderLine()
        {
            if (_ordelineParametres != null && PartList != null)
            {
                string componentIdList = string.Empty;
                if (IsServices && ComponentList != null)
                {
                    // Joins every component identifier except the "All" entry into one
                    // comma-separated string, so identifiers "A" and "B" give "A,B".
                    componentIdList = ComponentList
                        .Where(x => x.Description != Constant.All)
                        .Select(x => x.Identifier)
                        .Aggregate((a, x) => a + "," + x);
                }
                // Only parts not yet flagged IsSorted are passed on, wrapped again with their
                // IsDeleted state. For services with a selected component, choosing "All" sends
                // the comma list and any other choice sends that single identifier. Otherwise the
                // incoming ComponentId is kept.
                OrderLineParameters orderLineParameters = new OrderLineParameters(NavigationContext)
                {
                    Orderlines = PartList
                    .Where(x => !x.IsSorted)
                    .Select(x => new VesselInventoryResponseWrapper(x.Entity, NavigationContext, false) { IsDeleted = x.IsDeleted })
                    .ToList(),
                    ComponentId = (IsServices) && SelectedComponent != null ? (SelectedComponent.Description == Constant.All ? componentIdList : SelectedComponent.Identifier) : _ordelineParametres.ComponentId,
                    CurrencyName = _ordelineParametres.CurrencyName,
                    VesselId = _ordelineParametres.VesselId,
                    AccountingCompanyId = _ordelineParametres.AccountingCompanyId,
                    OrderNumber = _ordelineParametres.OrderNumber,
                    CatalogueIds = _ordelineParametres.CatalogueIds,
                    IsCatalogueId = _ordelineParametres.IsCatalogueId
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateSuggestedOrderLine(NavigationContext, orderLineParameters);
                // Setting this flag makes the close flows call CloseAfterSave rather than
                // prompting for recommended lines a second time.
                _isRecommendedOrderLineOpen = true;
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "Is Recommended Order Line Open");
            }
        }

        private void AddNewPart()
        {
            // The returned task is not awaited, so AddNewPart returns before the component lookup
            // and navigation finish.
            var x = NavigateNewPart();
        }

        private async System.Threading.Tasks.Task NavigateNewPart()
        {
            if (_ordelineParametres != null)
            {
                // Copy of the component list without the "All" entry; it is passed on only when
                // "All" is the selected component.
                Common.ViewModel.SpecialisedObservableCollection<Lookup> componentList = new Common.ViewModel.SpecialisedObservableCollection<Lookup>();
                if (ComponentList != null)
                {
                    componentList.AddRange(ComponentList
                        .Where(x => x.Description != Constant.All)
                        .Select(x => new Lookup() { Description = x.Description, Identifier = x.Identifier, LongDescription = x.LongDescription })
                        .ToList());
                }

                if (SelectedComponent != null && SelectedComponent.Description != Constant.All)
                {
                    // Awaited so that _componentDetails holds this component's header before the
                    // parameters below read it.
                    await GetCompomponentDetails(SelectedComponent.Identifier);
                }

                // A specific component supplies its fetched details, its id and its name; the id
                // and name are used only for services. Selecting "All" supplies the component list
                // instead. Existing lines are taken from _localPartList, carrying only inventory
                // id, quantity, line number and IsSorted, and are passed only when PartList has
                // items.
                OrderLineParameters ordelineParametres = new OrderLineParameters(NavigationContext)
                {
                    ComponentDetails = (SelectedComponent != null && SelectedComponent.Description != Constant.All) == true ? _componentDetails : _ordelineParametres.ComponentDetails,
                    ComponentDetailList = (SelectedComponent != null && SelectedComponent.Description == Constant.All) == true ? componentList : null,
                    ComponentId = (IsServices == true && SelectedComponent != null && SelectedComponent.Description != Constant.All) == true ? SelectedComponent.Identifier : _ordelineParametres.ComponentId,
                    ComponentName = (IsServices == true && SelectedComponent != null && SelectedComponent.Description != Constant.All) == true ? SelectedComponent.Description : _ordelineParametres.ComponentName,
                    VesselId = _ordelineParametres.VesselId,
                    CurrencyName = _ordelineParametres.CurrencyName,
                    AccountingCompanyId = _ordelineParametres.AccountingCompanyId,
                    OrderNumber = _ordelineParametres.OrderNumber,
                    Orderlines = (PartList != null && PartList.Any()) == true ? _localPartList.Select(x => new VesselInventoryResponseWrapper(new VesselInventoryResponse
                    {
                        VesselInventoryId = x.VesselInventoryId,
                        QuantityRequired = x.QuantityRequired,
                        OrderLineNumber = x.OrderLineNumber
                    }, NavigationContext, false)
                    { IsSorted = x.IsSorted }).ToList() : new List<VesselInventoryResponseWrapper>(),
                    OrderType = _ordelineParametres.OrderType,
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewPart(NavigationContext, ordelineParametres);
            }
        }

        private async System.Threading.Tasks.Task GetCompomponentDetails(string componentId)
        {
            // A fresh cancellation token is created for each lookup. A blank id fetches nothing
            // and leaves _componentDetails as it was.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            if (!string.IsNullOrWhiteSpace(componentId))
            {
                AddIsBusy();
                try
                {
                    _componentDetails = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(componentId, cancelToken);

                    if (_componentDetails != null && !string.IsNullOrWhiteSpace(_componentDetails.SerialNo))
                    {
                        // The serial number is trimmed only when it has non-blank text, so null
                        // and whitespace-only values are left untouched.
                        _componentDetails.SerialNo = _componentDetails.SerialNo.Trim();
                    }

                    if (_componentDetails != null)
                    {
                        // The requested id is stamped onto the result, so the details always carry
                        // the id they were fetched for.
                        _componentDetails.ComponentId = componentId;
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The finally block pairs RemoveIsBusy with AddIsBusy, so the busy count is
                    // restored after success, cancellation or any other exception.
                    RemoveIsBusy();
                }
            }
        }

        private bool CanEditPart()
        {
            // Editing needs a selected part; the same test gates viewing history.
            return PartList != null && PartList.SelectedItem != null;
        }

        private void EditPart()
        {
            if (PartList != null && PartList.SelectedItem != null && _ordelineParametres != null)
            {
                // Edit mode targets the selected part's component and inventory id, gets its own
                // copy of the catalogue list, and passes this screen's context as
                // ParentNavigationContext.
                OrderLineParameters ordelineParametres = new OrderLineParameters(NavigationContext)
                {
                    ComponentDetails = _ordelineParametres.ComponentDetails,
                    ComponentId = PartList.SelectedItem.ComponentId,
                    VesselId = _ordelineParametres.VesselId,
                    CurrencyName = _ordelineParametres.CurrencyName,
                    AccountingCompanyId = _ordelineParametres.AccountingCompanyId,
                    OrderNumber = _ordelineParametres.OrderNumber,
                    VesselInventoryId = PartList.SelectedItem.VesselInventoryId,
                    OrderType = _ordelineParametres.OrderType,
                    CatalogueIds = GetCatalogueIds(),
                    IsEditMode = true,
                    ParentNavigationContext = NavigationContext
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddNewPart(NavigationContext, ordelineParametres);
            }
        }

        private List<AvailableCatalogResponse> GetCatalogueIds()
        {
            // Returns a new list holding the same catalogue entries, or an empty list when none
            // are set, never null.
            List<AvailableCatalogResponse> catalogueIds = new List<AvailableCatalogResponse>();
            if (_ordelineParametres != null && _ordelineParametres.CatalogueIds != null
               && _ordelineParametres.CatalogueIds.Any())
            {
                _ordelineParametres.CatalogueIds.ForEach((AvailableCatalogResponse id) => catalogueIds.Add((id)));
            }
            return catalogueIds;
        }

        private bool CanViewHistory()
        {
            return PartList != null && PartList.SelectedItem != null;
        }

        private void ViewHistory()
        {
            if (PartList != null && PartList.SelectedItem != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewOrderHistory(NavigationContext, PartList.SelectedItem.Entity, _ordelineParametres.VesselId, _ordelineParametres.CurrencyName);
            }
        }

        private void CloseAddOderLineView()
        {
            // Three cases are handled. If any chosen line exists and a quantity line lacks a
            // catalogue item while a catalogue is available, the user is asked first. If chosen
            // lines exist without that gap, they are published at once. With no chosen lines,
            // nothing is published.
            if (PartList != null && PartList.Any(x => x.IsSorted && x.QuantityRequired != null && x.QuantityRequired != 0))
            {
                if (PartList.Any(x => x.QuantityRequired != null && x.QuantityRequired != 0
                && string.IsNullOrWhiteSpace(x.CatalogueItemId)) && IsCatalogueAvailble)
                {
                    // Answering Yes does nothing here, which leaves the screen open so the user
                    // can validate from the catalogue. Any other answer publishes the lines.
                    VMService.DialogService.Confirm("To validate the Inventory item with the catalogue you can select the Inventory item and click on Validate from Catalogue.\r\nDo you want to validate the selected order line from the catalogue?", (obj) =>
                    {
                        if (obj != true)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, string.Format(IsConsumable ?
                                "{0} Consumable(s) successfully added to the order lines." : "{0} Part(s) successfully added to the order lines.", LinesSelectedCount));
                            // Publishes a new list of the chosen lines with non-zero quantity to
                            // subscribers of the "Order Lines" token.
                            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(PartList.Where(x => x.IsSorted && x.QuantityRequired != null && x.QuantityRequired != 0).ToList(), "Order Lines");

                            // On this path a mapped catalogue id also skips the recommended-lines
                            // prompt.
                            if (!IsConsumable && !_isRecommendedOrderLineOpen && !_isCatalogueIdMapped)
                            {

                                ShowRecommendedOrderLine();
                            }
                            else
                            {
                                CloseAfterSave();
                            }
                        }
                    });
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, string.Format(IsConsumable ?
                    "{0} Consumable(s) successfully added to the order lines." : "{0} Part(s) successfully added to the order lines.", LinesSelectedCount));
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(PartList.Where(x => x.IsSorted && x.QuantityRequired != null && x.QuantityRequired != 0).ToList(), "Order Lines");

                    if (!IsConsumable && !_isRecommendedOrderLineOpen)
                    {
                        ShowRecommendedOrderLine();
                    }
                    else
                    {
                        CloseAfterSave();
                    }
                }
            }
            else
            {
                // With nothing to publish, parts screens still offer recommended lines unless they
                // were already opened.
                if (!IsConsumable && !_isRecommendedOrderLineOpen)
                {
                    ShowRecommendedOrderLine();
                }
                else
                {
                    CloseAfterSave();
                }
            }
        }

        private void ShowRecommendedOrderLine()
        {
            // Yes opens the suggested order lines, which sets _isRecommendedOrderLineOpen. No
            // closes the screen through CloseAfterSave.
            DialogParameters yesNoDialogParamsImpl = new DialogParameters
            {
                Content = "Do you want to view the Recommended Order Lines?",
                CancelButtonContent = "No",
                Header = "Add Part",
                OkButtonContent = "Yes",
                Closed = (bool? value) =>
                {
                    if (value == true)
                    {
                        ShowSuggestedOrderLine();
                    }

                    else
                    {
                        CloseAfterSave();
                    }
                }
            };
            VMService.DialogService.Confirm(yesNoDialogParamsImpl);
            // The message is sent right after Confirm is called, not from the Closed callback, so
            // it goes out whatever the answer.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "Is Recommended Order Line Open");
        }

        private bool CanAddOrderLine()
        {
            // Adding needs at least one line with non-zero quantity that is not yet flagged
            // IsSorted.
            return PartList != null && PartList.Any(x => x.QuantityRequired != null && x.QuantityRequired != 0 && !x.IsSorted);
        }

        private void AddOrderLine()
        {
            // A line counts as unvalidated only when both CatalogueItemId and CatalogItemSourceId
            // are blank. A line with only a source id does not trigger the prompt, unlike the
            // close flow, which checks CatalogueItemId alone.
            if (PartList.Any(x => x.QuantityRequired != null && x.QuantityRequired != 0 && string.IsNullOrWhiteSpace(x.CatalogueItemId)
            && string.IsNullOrWhiteSpace(x.CatalogItemSourceId)) && IsCatalogueAvailble)
            {
                VMService.DialogService.Confirm("To validate the Inventory item with the catalogue you can select the Inventory item and click on Validate from Catalogue.\r\nDo you want to validate the selected order line from the catalogue?", (obj) =>
                {
                    // Only an answer other than Yes adds the lines; Yes leaves them for catalogue
                    // validation.
                    if (obj != true)
                    {
                        Add();
                    }
                });
            }
            else
            {
                Add();
            }
        }

        private void AddToOrderLineOnClose()
        {
            // If some chosen line lacks a catalogue item, only the catalogue-backed chosen lines
            // are published, and no alert or close follows. With no chosen lines at all, All
            // returns true, so the else branch alerts, publishes an empty list and closes.
            if (_request != null && IsCatalogueAvailble && !PartList.Where(x => x.QuantityRequired != null && x.QuantityRequired != 0 && x.IsSorted).
                    All(y => !string.IsNullOrWhiteSpace(y.CatalogueItemId)))
            {
                // This test looks at all lines, but the list sent below keeps only chosen ones, so
                // the published list can be empty.
                if (PartList.Any(x => x.QuantityRequired != null && x.QuantityRequired != 0 && !string.IsNullOrWhiteSpace(x.CatalogueItemId)))
                {
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(PartList.Where(x => x.IsSorted && x.QuantityRequired != null && x.QuantityRequired != 0 && !string.IsNullOrWhiteSpace(x.CatalogueItemId)).ToList(), "Order Lines");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, string.Format(IsConsumable ?
                    "{0} Consumable(s) successfully added to the order lines." : "{0} Part(s) successfully added to the order lines.", LinesSelectedCount));
                // Every chosen line with non-zero quantity is published before the screen closes.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(PartList.Where(x => x.IsSorted && x.QuantityRequired != null && x.QuantityRequired != 0).ToList(), "Order Lines");
                CloseAfterSave();
            }
        }
    }
}
