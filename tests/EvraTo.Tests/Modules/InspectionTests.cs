using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Inspection.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Start;
using Newtonsoft.Json.Linq;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 009: the inspection manager's list of a vessel's inspections.
    /// </summary>
    public class InspectionTests
    {
        [Fact]
        public async Task TheListShowsTheInspectionsOfTheVesselItIsOpenedForWithTheirScreeningOutcome()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselInspectionDetailList", "{\"Result\":[{\"InspectionId\":\"I1\",\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"InspectionTypeName\":\"Port State\"},"
                    + "{\"InspectionId\":\"I2\",\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"InspectionTypeName\":\"Vetting\",\"ScreeningStatusId\":\"" + InspectionScreeningStatus.Rejected.GetKeyValue() + "\"}],\"PageNumber\":1,\"PageSize\":500,\"TotalPages\":1,\"TotalRecords\":2}");
                host.Answer("GetInspectionMaintainerAttribute", "[{\"IalId\":\"D1\",\"Description\":\"Detained\",\"LookupCode\":\"" + InspectionMaintainerAttribute.DetentionStatus.GetKeyValue() + "\"}]");
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("Inspection", "StartView"));
                await start.OnNavigatedTo("{\"VesselId\":\"V1\",\"FromDate\":\"2026-01-01\",\"ToDate\":\"2026-06-30\"}");
                var inspections = (StartItemsViewModel)start.SideList;
                await ModuleHost.Until(() => inspections.Count() == 2);

                var request = JObject.Parse(host.BodyOf("GetVesselInspectionDetailList"))["RequestEntity"];
                Assert.Equal("V1", (string)request["VesselId"]);
                Assert.Equal(new[] { "I1", "I2" }, inspections.Select(i => i.Entity.InspectionId));
                Assert.Equal("Aurora", inspections.DashboardSideView.MenuLabel);
                Assert.False(inspections[0].IsVisibleScreeningStatus);
                Assert.Equal("Screening Rejected", inspections[1].ScreeningStatusDescription);
            }
        }

        [Fact]
        public async Task AMenuLinksStartIsTakenFromItsTextWithAnIntervalBeforeTheEndDateAndOnlyKnownCategories()
        {
            using (new ModuleHost())
            {
                var parameters = await new ParameterTransform().Transform("{\"VesselId\":\"V1\",\"ToDate\":\"2026-06-30\",\"FromDateIntervalType\":\"" + JobIntervalType.Months.GetKeyValue()
                    + "\",\"FromDateInterval\":-6,\"InspectionFilterList\":\"" + InspectionsFilter.PortState.GetKeyValue() + ",Other\",\"Status\":\"Never Done\"}");

                Assert.Equal(new DateTime(2025, 12, 30), parameters.FromDate);
                Assert.Equal("V1", parameters.Filter.Identifier);
                Assert.Equal(InspectionsFilter.PortState, Assert.Single(parameters.InspectionFilterList));
                Assert.True(parameters.OpenPanningDialog);

                var defaults = await new ParameterTransform().Transform("{}");
                Assert.Equal(DateTime.Today.AddMonths(-3), defaults.FromDate);
                Assert.Equal(4, defaults.InspectionFilterList.Count);
            }
        }
    }
}
