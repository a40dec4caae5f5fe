/*
 * Tests the confirm landing form dialog against canned service replies registered on a ModuleHost.
 * Each test navigates the dialog to form LF1 of vessel V1, waits for its items tab to fill
 * asynchronously, then runs SaveCommand so the answered ConfirmLandingFormDetail call completes.
 * The first test checks that a separately built attachments tab with the same parent id P1 reacts
 * to the confirmation by loading attachments for LF1. The second checks that removing an item
 * marked to return to the vessel leaves nothing to block the save, so only the success alert
 * appears.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ConfirmLandingForm;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingFormDetails;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 043: the confirm landing form dialog, opened from a form in the landing form screen.
    /// </summary>
    public class LandingFormConfirmTests
    {
        [Fact]
        public async Task TheFormsAttachmentsTabReloadsAfterTheFormIsConfirmed()
        {
            using (var host = new ModuleHost())
            {
                // All three replies are registered before any view model exists, because loading
                // starts as soon as the dialog is navigated to; the confirm reply echoes LF1, the
                // id the attachments tab is later expected to carry.
                host.Answer("GetLandingFormDetail", "{\"LfdId\":\"LF1\",\"VesId\":\"V1\",\"Description\":\"Spares\",\"PosId\":\"PS1\",\"CrewId\":\"CR1\",\"Comment\":\"Landed\","
                        + "\"LandedWithAgentName\":\"Ann\",\"LandedWithAgentPosition\":\"Agent\",\"LandedWithAgentCmpId\":\"C1\",\"ForwardingAgentName\":\"Bo\",\"ForwardingAgentCmpId\":\"C2\","
                        + "\"SupplierAgentName\":\"Cy\",\"SupplierAgentCmpId\":\"C3\"}")
                    .Answer("GetLandingFormItems", "[{\"VesId\":\"V1\",\"ItemName\":\"Pump seal\",\"LandingQuantity\":1}]")
                    .Answer("ConfirmLandingFormDetail", "{\"Result\":{\"LfdId\":\"LF1\",\"VesId\":\"V1\"}}");
                var context = new NavigationContext("InventoryLandingForm", "InventoryLandingFormStartView");
                // The tab is built before the save and with parent P1, the same ParentId the
                // dialog is navigated with, so it already exists when the confirmation completes;
                // its Attachments stays null until then.
                var tab = new LandingFormAttachmentsTabViewModel(context, "P1");
                var confirm = new ConfirmLandingFormDialogViewModel();
                confirm.HookContext(new NavigationContext("InventoryLandingForm", "ConfirmLandingFormDialogView"));
                await confirm.OnNavigatedTo(new LandingFormNavigationParameter { VesselId = "V1", ParentId = "P1", LfdId = "LF1" });
                // OnNavigatedTo returns before the items arrive; the null-conditional chain with
                // == true keeps the condition false while Items is still null, so the save runs
                // only on loaded items.
                await ModuleHost.Until(() => confirm.Items?.OfType<ConfirmLandingFormItemsTabViewModel>().Single().LandingItems.Any() == true);

                confirm.SaveCommand.Execute(null);
                await ModuleHost.Until(() => tab.Attachments != null);

                // SourceId LF1 is the form id from the confirm reply, showing the reload targets
                // the confirmed form.
                Assert.Equal("LF1", tab.Attachments?.Parameters.SourceId);
                tab.Cleanup();
            }
        }

        [Fact]
        public async Task ARemovedItemReturningToTheVesselNeedsNoReturningDetailsToConfirm()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetLandingFormDetail", "{\"LfdId\":\"LF1\",\"VesId\":\"V1\",\"Description\":\"Spares\",\"PosId\":\"PS1\",\"CrewId\":\"CR1\",\"Comment\":\"Landed\","
                        + "\"LandedWithAgentName\":\"Ann\",\"LandedWithAgentPosition\":\"Agent\",\"LandedWithAgentCmpId\":\"C1\",\"ForwardingAgentName\":\"Bo\",\"ForwardingAgentCmpId\":\"C2\","
                        + "\"SupplierAgentName\":\"Cy\",\"SupplierAgentCmpId\":\"C3\"}")
                    .Answer("GetLandingFormItems", "[{\"LfiId\":\"I1\",\"VesId\":\"V1\",\"ItemName\":\"Pump seal\",\"LandingQuantity\":1},"
                        + "{\"LfiId\":\"I2\",\"VesId\":\"V1\",\"ItemName\":\"Gauge\",\"LandingQuantity\":1,\"ReturnBackToVessel\":true}]")
                    .Answer("ConfirmLandingFormDetail", "{\"Result\":{\"LfdId\":\"LF1\",\"VesId\":\"V1\"}}");
                var confirm = new ConfirmLandingFormDialogViewModel();
                confirm.HookContext(new NavigationContext("InventoryLandingForm", "ConfirmLandingFormDialogView"));
                await confirm.OnNavigatedTo(new LandingFormNavigationParameter { VesselId = "V1", ParentId = "P1", LfdId = "LF1" });
                await ModuleHost.Until(() => confirm.Items?.OfType<ConfirmLandingFormItemsTabViewModel>().Single().LandingItems.Any() == true);
                var items = confirm.Items.OfType<ConfirmLandingFormItemsTabViewModel>().Single().LandingItems;
                // The item is chosen by its LfiId because RemoveItemCommand acts on the list's
                // SelectedItem.
                items.SelectedItem = items.Single(i => i.LfiId == "I2");
                items.RemoveItemCommand.Execute(null);

                confirm.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // Comparing the whole alert list, not just its last entry, shows that no error
                // alert came before the success message.
                Assert.Equal(new[] { "Success: The record has been saved." }, host.Dialogs.Alerts);
            }
        }
    }
}
