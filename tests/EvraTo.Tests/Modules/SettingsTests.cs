/*
 * Walks the vessel settings fleet screen from lookups to a save. The lookups load when the view
 * model is constructed, and a search by site and type fills the fleet list. Choosing a fleet loads
 * its vessels and the vessels still free. Adding a selected free vessel posts a save. ModuleHost
 * answers every server call with JSON.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Settings.ViewModel.Vessel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 032: the vessel settings' fleet search, the chosen fleet's vessels and adding vessels to it.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public async Task AChosenFleetShowsItsVesselsAndTheSelectedFreeVesselsAreAddedToIt()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetAllOfficeSites", "[{\"Identifier\":\"S1\",\"Description\":\"Glasgow\"}]")
                    .Answer("GetFleetTypes", "[{\"Identifier\":\"T1\",\"Description\":\"Technical\"}]")
                    .Answer("GetAllOfficeDepartments", "[{\"Identifier\":\"D1\",\"Description\":\"Marine\"}]")
                    .Answer("GetFleetsBySiteAndType", "[{\"Identifier\":\"FL1\",\"Description\":\"North\"}]")
                    .Answer("GetFleetAvailableVessels", "[{\"Identifier\":\"V7\",\"Description\":\"Seven\"},{\"Identifier\":\"V8\",\"Description\":\"Eight\"}]")
                    .Answer("GetFleetById", JsonConvert.SerializeObject(new
                    {
                        FltId = "FL1", FltDesc = "North", FltType = "T1", SitId = "S1", DepId = "D1", FltActive = true,
                        FleetVessels = new[] { new { FltId = "FL1", VesId = "V1", FlvId = "X1", Vessel = new { VesName = "One" } } }
                    }));
                var settings = new VesselSettingsViewModel();
                // Construction starts the lookups; the test waits for Department before reading
                // Site and Type.
                await ModuleHost.Until(() => settings.Department != null);
                Assert.Equal("Glasgow", settings.Site.Single().Description);
                Assert.Equal("T1", settings.Type.Single().Identifier);

                settings.SelectedSite = "S1";
                settings.SelectedType = "T1";
                settings.SearchFleetCommand.Execute(null);
                await ModuleHost.Until(() => settings.Fleets != null);
                // The selected site is sent as SiteId.
                Assert.Equal("S1", (string)JObject.Parse(host.BodyOf("GetFleetsBySiteAndType"))["SiteId"]);

                settings.SelectedFleet = settings.Fleets[0];
                await ModuleHost.Until(() => settings.FleetVessel != null);
                Assert.Equal(new[] { "Seven", "Eight" }, settings.AvailableFleet.Select(v => v.Description));
                Assert.Equal("V1", settings.FleetVessel.Single().VesId);

                // Only the second free vessel, V8 "Eight", is selected.
                settings.SelectedAvailableItems = new ObservableCollection<object> { settings.AvailableFleet[1] };
                settings.AddToFleetCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveFleetMaintenance") != null);
                var saved = JObject.Parse(host.BodyOf("SaveFleetMaintenance"));
                Assert.Equal("FL1", (string)saved["Item"]["FltId"]);
                Assert.Equal("North", (string)saved["Item"]["FltDesc"]);
                // The saved FleetVessels holds only the added vessel and not V1, which is already
                // in the fleet, hence Single.
                var added = (JArray)saved["Item"]["FleetVessels"];
                Assert.Single(added);
                Assert.Equal("V8", (string)added[0]["VesId"]);
                Assert.Equal("Eight", (string)added[0]["Vessel"]["VesName"]);
            }
        }
    }
}
