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
                host.Answer("GetMaintenanceAttributes", "[{\"LookupCode\":\"AuditViewLandingFormStatus\",\"AttributeId\":\"ST1\",\"AttributeName\":\"N\",\"AttributeDescription\":\"New\"},"
                        + "{\"LookupCode\":\"AuditViewLandingFormStatus\",\"AttributeId\":\"ST2\",\"AttributeName\":\"L\",\"AttributeDescription\":\"Landed\"},"
                        + "{\"LookupCode\":\"AuditViewLandingFormType\",\"AttributeId\":\"TY1\",\"AttributeName\":\"Warehouse\"}]")
                    .Answer("GetExpectedReceiveItemsCount", "3")
                    .Answer("GetLandingFormPreviewPaged", body =>
                    {
                        var page = (int?)JObject.Parse(body).SelectToken("PagedRequest.PageNumber") ?? 1;
                        return JsonConvert.SerializeObject(new
                        {
                            Result = new[] { new { LfdId = "LF" + page, VesselId = "V1", ReferenceNumber = "LF-0" + page } },
                            PageNumber = page, PageSize = 500, TotalPages = 2, TotalRecords = 2
                        });
                    });
                var forms = new InventoryLandingFormStartItemsViewModel(new NavigationContext("InventoryLandingForm", "InventoryLandingFormStartView"), "P1");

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
    }
}
