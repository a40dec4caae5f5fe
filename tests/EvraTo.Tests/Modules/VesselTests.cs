using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Vessel.ViewModels.Start.Crew;
using EvraTo.Framework.Vessel.ViewModels.Start.Performance;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 033: a vessel's main engine trials and the crew member editor.
    /// </summary>
    public class VesselTests
    {
        private const string Trials = "[{\"PerformanceTrialId\":\"T1\",\"TrialType\":\"Shop\"},{\"PerformanceTrialId\":\"T2\",\"TrialType\":\"Sea\"}]";

        private static PerformanceTrialViewModel OpenTrials(out VesselPreviewViewModel vessel)
        {
            var context = new NavigationContext("Vessel", "MainEnginePerformanceStartView");
            var tab = new PerformanceTrialViewModel(context);
            vessel = new VesselPreviewViewModel(new VesselPreview { Id = "V1", Name = "Aurora" }, context);
            tab.Refresh(vessel);
            return tab;
        }

        [Fact]
        public async Task TheTrialsTabListsTheVesselsTrialsWithTheFirstSelected()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetMainEngineTrialsList", Trials);
                var tab = OpenTrials(out _);
                var list = tab.PerformanceList;
                await ModuleHost.Until(() => list.SelectedItem != null);

                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetMainEngineTrialsList?vesselId=V1"));
                Assert.Equal(new[] { "T1", "T2" }, list.Select(i => i.Entity.PerformanceTrialId));
                Assert.Equal("T1", list.SelectedItem.Entity.PerformanceTrialId);
                tab.Cleanup();
            }
        }

        [Fact]
        public async Task ASavedTrialIsSelectedWhenTheTrialsTabIsShownAgain()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetMainEngineTrialsList", Trials);
                var tab = OpenTrials(out var vessel);
                await ModuleHost.Until(() => tab.PerformanceList.SelectedItem != null);

                Messenger.Default.Send("T2", "RefreshTrialIdToken");
                tab.Refresh(vessel);
                var list = tab.PerformanceList;
                await ModuleHost.Until(() => list.SelectedItem != null);

                Assert.Equal("T2", list.SelectedItem.Entity.PerformanceTrialId);
                Assert.Null(list.SelectedTrialId);
                tab.Cleanup();
            }
        }

        [Fact]
        public async Task EditingACrewMemberOpensWithTheirNationalityDepartmentAndRankChosen()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetNationalities", "[{\"Identifier\":\"GBR\",\"Description\":\"British\"},{\"Identifier\":\"IND\",\"Description\":\"Indian\"}]")
                    .Answer("GetDepartmentList", "[{\"Identifier\":\"D1\",\"Description\":\"Deck\"},{\"Identifier\":\"D2\",\"Description\":\"Engine\"}]");
                var crew = new AddEditCrewViewModel();
                crew.HookContext(new NavigationContext("Vessel", "AddEditCrewView"));
                await crew.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "VesselId", "V1" },
                    { "IsEditMode", true },
                    { "CrewDetails", new CrewServiceDetailResponse { NatId = "IND", DepId = "D2", RnkId = "R7", RankDescription = "Oiler" } }
                });

                Assert.True((bool)JObject.Parse(host.BodyOf("GetDepartmentList"))["IsUsedInMarine"]);
                Assert.Equal("Edit Crew", crew.Title);
                Assert.Equal("IND", crew.SelectedCountry.Identifier);
                Assert.Equal("D2", crew.SelectedDepartment.Identifier);
                Assert.Equal("D2", crew.RankLookup.DepartmentId);
                Assert.Equal("R7", crew.SelectedRank.Entity.RankId);
            }
        }
    }
}
