/*
 * Opens the position list's start view with an office filter and checks three things. The side
 * list loads the vessels the host answers, sends the filter in its request and selects the first
 * vessel. The wait covers both the load and the selection, since either may finish after
 * OnNavigatedTo returns.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PositionList;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PositionList.ViewModel;
using EvraTo.Framework.PositionList.ViewModel.Start;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 017: the position list's vessels under the filter it is opened with.
    /// </summary>
    public class PositionListTests
    {
        [Fact]
        public async Task TheListShowsTheVesselsOfItsFilterWithTheFirstSelected()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselPreviewsPaged", "{\"Result\":[{\"Id\":\"V1\",\"Name\":\"Aurora\"},{\"Id\":\"V2\",\"Name\":\"Borealis\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}");
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("PositionList", "PositionListStartView"));
                await start.OnNavigatedTo(new PositionListParameter { Filter = new VesselPreviewFilter { OfficeId = "O1" } });
                // The side list is reached through the start view and cast to its concrete items
                // view model to get at its vessels and selection.
                var vessels = (StartItemsViewModel)start.SideList;
                await ModuleHost.Until(() => vessels.SelectedItem != null && vessels.Count() == 2);

                // The filter's office id travels inside the request's RequestEntity object.
                Assert.Equal("O1", (string)JObject.Parse(host.BodyOf("GetVesselPreviewsPaged"))["RequestEntity"]["OfficeId"]);
                // Vessels keep the order of the answer: Aurora, then Borealis.
                Assert.Equal(new[] { "Aurora", "Borealis" }, vessels.Select(v => v.Entity.Name));
                Assert.Equal("V1", vessels.SelectedItem.Entity.Id);
            }
        }
    }
}
