using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 048: the environmental management landing page shows the discharge statistics of the user's vessels.
    /// </summary>
    public class EnvironmentalManagementTests
    {
        [Fact]
        public async Task TheLandingPageShowsEachVesselsDischargeStatisticsForTheFilteredPeriod()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselDischargeStatistics", "[{\"VesselId\":\"V1\",\"VesselName\":\"Alpha\",\"GarbageDischargeCount\":3,\"LogbookDetail\":[{\"IsAttachmentRequired\":true}]},"
                    + "{\"VesselId\":\"V2\",\"VesselName\":\"Beta\",\"LogbookDetail\":null}]");
                var landing = ViewModelLocator.LandingPage;
                ViewModelBinder.Attach(landing, new NavigationContext("EnvironmentalManagement", "LandingPageView"), null);
                await ModuleHost.Until(() => landing.VesselEnviromentManagementDischargeDetails?.Count == 2 || host.Dialogs.Alerts.Any());

                var rows = landing.VesselEnviromentManagementDischargeDetails;
                Assert.Equal(new[] { "Alpha", "Beta" }, rows.Select(r => r.VesselName));
                Assert.Equal(new[] { true, false }, rows.Select(r => r.IsAttachmentOutstanding));
                Assert.Equal("Responsibilities", landing.SelectedVessel.DisplayText);
                var sent = JObject.Parse(host.BodyOf("GetVesselDischargeStatistics"));
                Assert.Equal(3, sent["VesselRatings"].Count());
                Assert.True((System.DateTime)sent["StartDate"] <= (System.DateTime)sent["EndDate"]);
                Assert.Empty(host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task AnEditedDedicatedCleanBallastEntryKeepsItsWasteTypeAndRecordedTransferMethod()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetBallastingDedicatedCleanBallastTankDetail", "{\"DischargeId\":\"D1\",\"VesselId\":\"V1\",\"WasteTypeCodeId\":\"W2\",\"WasteTypeCode\":\"B\",\"WasteTypeSubItemId\":\"M2\"}");
                host.Answer("GetCargoWasteType", "[{\"Identifier\":\"W1\",\"Description\":\"A\"},{\"Identifier\":\"W2\",\"Description\":\"B\"}]");
                host.Answer("GetOilItemSubCode", "[{\"EnoId\":\"M1\",\"ApplicableAtSea\":true,\"ApplicableAtport\":true},{\"EnoId\":\"M2\",\"ApplicableAtSea\":true,\"ApplicableAtport\":true}]");
                var screen = new AddBallastingOfDedicatedCleanBallastTankViewModel();
                screen.HookContext(new NavigationContext("EnvironmentalManagement", "AddBallastingOfDedicatedCleanBallastTankView"));
                await screen.OnNavigatedTo(new EnvironmentalManagementParameter { MenuItem = new UserMenuItem { Identifier = "V1" }, WasteDischargeId = "D1", IsEditMode = true });
                await ModuleHost.Until(() => screen.SelectedTransferMethod != null);

                Assert.Equal("B", (string)JObject.Parse(host.BodyOf("GetOilItemSubCode"))["EnoCode"]);
                Assert.Equal("M2", screen.SelectedTransferMethod.EnoId);
            }
        }

        [Fact]
        public async Task AnEditedOilyWasteEntryStillLoadsWhenNoWasteTypesComeBack()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetMachineryWasteDetail", "{\"WasteDischargeDetail\":{\"DischargeId\":\"D1\",\"VesselId\":\"V1\"},\"OilRecord\":{\"WasteTypeCodeId\":\"W1\",\"WasteTypeSubItemOptionType\":\"" + EnumsHelper.GetKeyValue(OilItemOptionType.Tank) + "\"}}");
                var screen = new AddEditOilyWasteDischargeViewModel();
                screen.HookContext(new NavigationContext("EnvironmentalManagement", "AddEditOilyWasteDischargeView"));
                await screen.OnNavigatedTo(new EnvironmentalManagementParameter { MenuItem = new UserMenuItem { Identifier = "V1" }, WasteDischargeId = "D1", IsEditMode = true });

                Assert.Null(screen.OilWasteTypeList);
                Assert.True(screen.IsTanksDetailVisible);
            }
        }
    }
}
