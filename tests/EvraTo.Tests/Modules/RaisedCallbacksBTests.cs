/*
 * Drives view models of the planned maintenance, landing form and hazardous occurrence screens
 * against canned service answers and checks that a change on a row or detail reaches the screen
 * that owns it. Each test opens a ModuleHost in a using block and registers the JSON answers the
 * screen's loads will ask for before building the screen. It then waits with ModuleHost.Until for
 * the asynchronous load to land. Finally it flips one property or runs one command and asserts on
 * the owner's state, or on a counter fed by a subscribed event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.HazOcs.ViewModel.Start.Summary;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingForm;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder;
using Xunit;
using LandingFormType = EvraTo.Framework.InventoryLandingForm.ViewModel.Data.LandingFormType;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Callbacks that the screens subscribe to and that their rows and details never raised. A ticked
    /// order line never told its list; the landing form's "same as landing details" and the
    /// accident's "not related to a work order" never reached their screens; an edited part's Validate In Catalogue never
    /// closed its popup, as its details never handed the general tab's close on.
    /// </summary>
    public class RaisedCallbacksBTests
    {
        [Fact]
        public async Task ValidatingAnEditedPartInCatalogueClosesTheEditPartPopup()
        {
            using (var host = new ModuleHost())
            {
                // Both answers are registered before the part is built, because Refresh and the
                // general tab's catalogue check ask for them. The validation's Result array holds
                // one entry.
                host.Answer("GetSparePartDetailsByVivId", "{\"VivId\":\"P1\"}");
                host.Answer("ValidateCatalogue", "{\"Result\":[{}]}");
                // Edit mode, the vessel inventory id P1 matching the answered VivId, and a single
                // catalogue entry set the part up as an existing one being edited.
                var part = new AddNewPartDetailsViewModel(new NavigationContext("PlannedMaintenance", "AddNewPartView"), new EvraTo.Framework.Common.Module.ViewModel.Data.OrderLineParameters
                {
                    IsEditMode = true, VesselId = "V1", VesselInventoryId = "P1",
                    CatalogueIds = new List<EvraTo.Contracts.Custom.Catalogue.AvailableCatalogResponse> { new EvraTo.Contracts.Custom.Catalogue.AvailableCatalogResponse { CatId = "C1" } }
                });
                await part.Refresh();
                var closed = 0;
                // Subscribed only after Refresh, so the counter sees closes caused by the command
                // below; the assertion expects exactly one.
                part.ClosePopup += () => closed++;
                // Running the command before the catalogue request has gone out and the general
                // tab is idle would test a tab that is still loading.
                await ModuleHost.Until(() => host.BodyOf("ValidateCatalogue") != null && !part.GeneralTab.IsBusy);

                // The command lives on the general tab, yet the close is counted on the details
                // view model, so a count of one proves the tab's close was passed up.
                part.GeneralTab.ValidateInCatalogueCommand.Execute(null);

                Assert.Equal(1, closed);
            }
        }

        [Fact]
        public async Task TickingAnOrderLineOpensItsDetails()
        {
            using (var host = new ModuleHost())
            {
                // A single order line L1 is answered, so Parts ends with exactly one row for
                // Single() to pick.
                host.Answer("GetVesselOrderLineDetail", "[{\"OrderLineId\":\"L1\"}]");
                var lines = new ViewOrderLinesTabViewModel(new NavigationContext("PlannedMaintenance", "VesselViewOrderDetailsView"), false, "P1", "CO1", "O1", null, "V1", null, PurchaseOrderType.Normal, null);
                // Refresh is not awaited here; the wait below covers the load. The parameters
                // repeat the ids already given to the constructor.
                lines.Refresh(new ViewOrderParamters
                {
                    ParentId = "P1", VesselId = "V1", AccountingCompanyId = "CO1", OrderNumber = "O1", OrderType = PurchaseOrderType.Normal,
                    OrderStage = PurchaseOrderStage.Requisition, OrderStatus = PurchaseOrderStatus.PendingForLastUpdate
                });
                // The ?. with == true tolerates Parts still being null while the load runs.
                await ModuleHost.Until(() => lines.Parts?.Any() == true);

                // Setting IsSelected directly, as a tick in the grid does, must by itself make the
                // details view visible.
                lines.Parts.Single().IsSelected = true;

                Assert.True(lines.DetailsView.IsVisible);
            }
        }

        [Fact]
        public async Task SameAsLandingDetailsCopiesAndClearsTheReceivingCompany()
        {
            using (var host = new ModuleHost())
            {
                // The landing type travels as the enum's key value, both in the answered detail
                // and in the navigation parameter, so the two match.
                var calibration = EnumsHelper.GetKeyValue<LandingFormType>(LandingFormType.LandingForCalibration);
                // The answered form names C1 as the landing agent company, which is the id the
                // receiving company is expected to copy.
                host.Answer("GetLandingFormDetail", "{\"LfdId\":\"LF1\",\"VesId\":\"V1\",\"MlaIdLandingType\":\"" + calibration + "\",\"LandedWithAgentCmpId\":\"C1\",\"LandedWithAgentCompanyName\":\"Agents Ltd\"}");
                var dialog = new AddEditLandingFormDialogViewModel();
                dialog.HookContext(new NavigationContext("InventoryLandingForm", "AddEditLandingFormDialogView"));
                await dialog.OnNavigatedTo(new LandingFormNavigationParameter { VesselId = "V1", ParentId = "P1", LfdId = "LF1", LandingTypeId = calibration });
                var details = dialog.Items.OfType<LandingFormDetailsTabViewModel>().Single();
                // Both lookups must exist and the landing company lookup must hold its answered
                // selection before the flag has anything to copy.
                await ModuleHost.Until(() => details.ReceivingCompanyLookup != null && details.CompanyLookup?.SelectedItem != null);

                // Ticking copies the landing agent id into the receiving company. Unticking,
                // below, clears it to null rather than restoring a previous value.
                details.LandingFormDetails.SameAsLandingDetails = true;
                Assert.Equal("C1", details.LandingFormDetails.ReceivingAgentCmpId);

                details.LandingFormDetails.SameAsLandingDetails = false;
                Assert.Null(details.LandingFormDetails.ReceivingAgentCmpId);
            }
        }

        [Fact]
        public async Task AnAccidentNotRelatedToAWorkOrderDropsItsLinkedWorkOrders()
        {
            using (var host = new ModuleHost())
            {
                // The saved summary says the accident is related to a work order, so answering No
                // afterwards has a true value to overturn.
                host.Answer("GetAccidentSummary", "{\"IreAccidentRelatedToWorkOrder\":true}");
                var context = new NavigationContext("HazOcs", "SummaryTabView");
                var report = new HazOccPreviewResponseViewModel(new HazOccPreviewResponse { Identifier = "H1", VesselId = "V1" }, context);
                // One linked work order, W1, is passed in; it is the row expected to end up marked
                // deleted.
                var summary = new AccSummaryViewModel(context, report, "Vessel", false, new List<WorkOrderHistoryResponse> { new WorkOrderHistoryResponse { WorkOrderId = "W1" } }, true);
                await ModuleHost.Until(() => summary.SummaryDetail != null);

                // Answering No must both clear the related flag and mark the linked work order
                // deleted.
                summary.SummaryDetail.AccidentRelatedNo = true;

                Assert.False(summary.SummaryDetail.IreAccidentRelatedToWorkOrder);
                Assert.True(summary.LinkWorkOrderHistoryList.Single().IsDeleted);
            }
        }
    }
}
