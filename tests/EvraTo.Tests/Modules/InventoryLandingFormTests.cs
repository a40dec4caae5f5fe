/*
 * xUnit tests for the landing form module against ModuleHost's canned answers. The list test
 * answers the paged preview from the requested page number, so both forms appear only if every
 * page is fetched, and it checks the filters the request carries. The screen test wires the start
 * screen through ViewModelLocator and ViewModelBinder to check that choosing a form in the side
 * list drives the detail. The basket test listens on the MVVM Light messenger for the items the
 * basket hands to a landing form.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.InventoryLandingForm.ViewModel;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 043: the landing form screen's list of a vessel's forms, opened from a form's page address.
    /// </summary>
    public class InventoryLandingFormTests
    {
        [Fact]
        public async Task AVesselsFormsAreLoadedEveryPageUnderTheChosenFiltersAndTheFirstIsSelected()
        {
            using (var host = new ModuleHost())
            {
                // Statuses and types both come from GetMaintenanceAttributes, told apart by
                // LookupCode: two statuses, and one type, TY1.
                host.Answer("GetMaintenanceAttributes", "[{\"LookupCode\":\"AuditViewLandingFormStatus\",\"AttributeId\":\"ST1\",\"AttributeName\":\"N\",\"AttributeDescription\":\"New\"},"
                        + "{\"LookupCode\":\"AuditViewLandingFormStatus\",\"AttributeId\":\"ST2\",\"AttributeName\":\"L\",\"AttributeDescription\":\"Landed\"},"
                        + "{\"LookupCode\":\"AuditViewLandingFormType\",\"AttributeId\":\"TY1\",\"AttributeName\":\"Warehouse\"}]")
                    .Answer("GetExpectedReceiveItemsCount", "3")
                    .Answer("GetLandingFormPreviewPaged", body =>
                    {
                        // The answer is built from the posted body, where PagedRequest.PageNumber
                        // (or 1 when absent) names the single form returned: page 1 yields LF1 and
                        // page 2 yields LF2. With TotalPages 2, both rows appear only if the
                        // second page is requested.
                        var page = (int?)JObject.Parse(body).SelectToken("PagedRequest.PageNumber") ?? 1;
                        return JsonConvert.SerializeObject(new
                        {
                            Result = new[] { new { LfdId = "LF" + page, VesselId = "V1", ReferenceNumber = "LF-0" + page } },
                            PageNumber = page, PageSize = 500, TotalPages = 2, TotalRecords = 2
                        });
                    });
                var forms = new InventoryLandingFormStartItemsViewModel(new NavigationContext("InventoryLandingForm", "InventoryLandingFormStartView"), "P1");

                // The search text LF-0 is posted as Description, the type filter carries TY1 while
                // StatusIds is posted as null, and GetExpectedReceiveItemsCount's answer of 3
                // becomes ExpectedReturnItemsCount.
                forms.Refresh("{\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"SearchText\":\"LF-0\"}");
                await ModuleHost.Until(() => forms.SelectedItem != null);

                Assert.Equal(new[] { "LF1", "LF2" }, forms.Select(f => f.LfdId));
                Assert.Equal("LF1", forms.SelectedItem.LfdId);
                Assert.Equal(3, forms.ExpectedReturnItemsCount);
                var sent = JObject.Parse(host.BodyOf("GetLandingFormPreviewPaged"))["RequestEntity"];
                Assert.Equal("V1", (string)sent["VesselId"]);
                Assert.Equal("LF-0", (string)sent["Description"]);
                Assert.Equal(JTokenType.Null, sent["StatusIds"].Type);
                Assert.Equal(new[] { "TY1" }, sent["TypeIds"].Select(t => (string)t));
            }
        }

        /// <summary>
        /// Attaching the start screen builds its side list and detail asynchronously. Once both
        /// exist, setting the side list's SelectedItem passes the same form instance to the detail
        /// as its NavParameter.
        /// </summary>
        [Fact]
        public async Task AFormChosenInTheScreensListIsShownInItsDetail()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("InventoryLandingForm", "InventoryLandingFormStartView");
                var screen = ViewModelLocator.Start;
                ViewModelBinder.Attach(screen, context, null);
                await ModuleHost.Until(() => screen.SideList != null && screen.Detail != null);
                var form = new LandingFormDetailResponseViewModel(new LandingFormDetailResponse { LfdId = "LF1", VesselId = "V1" }, context);

                ((InventoryLandingFormStartItemsViewModel)screen.SideList).SelectedItem = form;

                Assert.Same(form, ((InventoryLandingFormStartItemViewModel)screen.Detail).NavParameter);
            }
        }

        /// <summary>
        /// Two basket rows share reason R1: VI1 is only ticked, while VI2 has its quantity changed
        /// to 2 without being ticked. The command sends only VI1, with its stored quantity 1, under
        /// the messenger token LF1AddItemsFromBasket.
        /// </summary>
        [Fact]
        public async Task ABasketItemTheUserOnlyTickedGoesToTheLandingFormButAnEditedUntickedItemStaysInTheBasket()
        {
            using (var host = new ModuleHost())
            {
                var basket = new EvraTo.Framework.Common.Module.ViewModel.LandingBasket.LandingBasketNavigationViewModel();
                basket.HookContext(new NavigationContext("Common", "LandingBasketNavigationView"));
                // What the landing form LF1 hands over when it opens vessel V1's basket.
                await basket.OnNavigatedTo(new EvraTo.Framework.Common.ModuleNavigation.Common.LandingBasketNavigationParameter { VesselId = "V1", ParentId = "LF1" });
                var reason = new EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup { AttributeId = "R1", AttributeName = "Repair" };
                // Two stored basket rows, each with its quantity, package and reason.
                var ticked = new LandingBasketItemResponseViewModel(new EvraTo.Contracts.Custom.LandingBasket.LandingBasketItemResponse { VivId = "VI1", ItemName = "Valve", LandingQuantity = 1 }, basket.NavigationContext) { PackageNumber = 1, SelectedLandingReason = reason };
                var edited = new LandingBasketItemResponseViewModel(new EvraTo.Contracts.Custom.LandingBasket.LandingBasketItemResponse { VivId = "VI2", ItemName = "Gasket", LandingQuantity = 1 }, basket.NavigationContext) { PackageNumber = 2, SelectedLandingReason = reason };
                basket.LandingItems.Add(ticked);
                basket.LandingItems.Add(edited);
                System.Collections.Generic.List<LandingFormItemDetail> carried = null;
                var recipient = new object();
                // The handler captures the list the basket sends for landing form LF1, the
                // ParentId given on navigation.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<System.Collections.Generic.List<LandingFormItemDetail>>(recipient, "LF1AddItemsFromBasket", items => carried = items);

                edited.LandingQuantity = 2;
                ticked.IsSelected = true;
                Assert.True(basket.AddToLandingFormCommand.CanExecute(null));
                basket.AddToLandingFormCommand.Execute(null);
                // The recipient is unregistered straight after the command, so its handler does
                // not stay on the shared Messenger.Default beyond this test.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(recipient);

                Assert.NotNull(carried);
                Assert.Equal(new[] { "VI1" }, carried.Select(i => i.VivId));
                Assert.Equal(1, carried[0].LandingQuantity);
            }
        }
    }
}
