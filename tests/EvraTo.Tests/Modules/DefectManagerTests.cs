using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.DefectManager.ViewModel;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using BrameZo.Common.Module.ViewModel.Causation;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 006: the defect manager's dashboard of the user's responsibilities with their open defect counts (its vessel rows build WPF colours, so none are given), and the root cause tree of its cause tabs.
    /// </summary>
    public class DefectManagerTests
    {
        [Fact]
        public async Task TheDashboardOfTheUsersResponsibilitiesShowsTheirOpenDefectCounts()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetDefectDashboardDetail", "{\"DefectDashboardList\":[],"
                    + "\"HeaderDetail\":{\"OpenDefectsTotalCount\":7,\"OpenCriticalCount\":1}}");
                var start = ViewModelLocator.Start;
                start.HookContext(new NavigationContext("DefectManager", "DefectManagerStartView"));
                await start.OnNavigatedTo(null);
                await ModuleHost.Until(() => start.VesselDefectDetails != null && start.OpenDefectStatisticsList != null);

                var request = JObject.Parse(host.BodyOf("GetDefectDashboardDetail"));
                Assert.Equal(6, (int)request["CreatedInLastNMonths"]);
                Assert.Equal(JTokenType.Null, request["VesselId"].Type);
                Assert.Equal("Responsibilities", start.SelectedMenuItemText);
                Assert.Empty(start.VesselDefectDetails);
                Assert.Equal(new[] { 7, 1 }, start.OpenDefectStatisticsList.Take(2).Select(s => s.Count));
            }
        }
    

        [Fact]
        public void ARootCauseTreeBuildsItsNodesThreeLevelsDown()
        {
            using (new ModuleHost())
            {
                var items = new List<HazOccStatDetailResponse>
                {
                    new HazOccStatDetailResponse { IadId = "B", IdaParent = "A" },
                    new HazOccStatDetailResponse { IadId = "C", IdaParent = "B" },
                    new HazOccStatDetailResponse { IadId = "D", IdaParent = "C" }
                };
                var root = new DefectRootCauseViewModel(new NavigationContext("DefectManager", "DirectCauseSubTabView"), new HazOccStatDetailResponse { IadId = "A" }, false);

                root.AddChildren(items);

                var c = Assert.Single(Assert.Single(root.Children).Children);
                Assert.Equal("D", Assert.Single(c.Children).IadId);
            }
        }

        [Fact]
        public void ADashboardCategoryTileCarriesTheVesselsName()
        {
            using (new ModuleHost())
            {
                var category = new EvraTo.Framework.Common.Module.ViewModelBase.DefectCategoryViewModel(
                    new EvraTo.Contracts.Custom.DefectManager.DefectCategory { VesselId = "V1", CategoryId = "CAT1", Category = "Hull", Count = 3 },
                    new NavigationContext("DefectManager", "DefectManagerStartView"), "Aurora");

                Assert.Equal("Aurora", category.CategoryType.ParametersData["VesselName"]);
            }
        }

        [Fact]
        public void ASystemAreaTileWithNoAreasShowsNoneInsteadOfFailing()
        {
            using (new ModuleHost())
            {
                var area = new EvraTo.Framework.Common.Module.ViewModelBase.DefectSystemAreaViewModel(
                    new EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea(),
                    new NavigationContext("DefectManager", "DefectManagerStartView"),
                    new List<EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea>());

                Assert.Equal(0, area.SystemAreaType.ValueData);
                Assert.Null(area.SystemAreaType.Description);
            }
        }

        [Fact]
        public void APartUsedWarnsWhenItsStockIsBelowTheAllocatedQuantity()
        {
            using (new ModuleHost())
            {
                var part = new EvraTo.Framework.Common.Module.ViewModelBase.DefectReportWorkOrderPartsUsedViewModel(
                    new EvraTo.Contracts.Custom.DefectManager.DefectReportWorkOrderPartsUsed { QuantityRob = 5, ConsumptionRate = 2, TotalBlockedQuantity = 8 },
                    new NavigationContext("DefectManager", "ReportWorkDoneView"));

                Assert.True(part.IsRobBelowWorkOrderAllocatedQuantity);
                Assert.Equal("ROB is less than Allocated Quantity. ROB is 5 and Allocated Quantity is 8.", part.SpareAllocatedText);
            }
        }
    }
}
