/*
 * Serves each of the six last-file calls with a file name and a date some span before now, builds
 * the monitor's main view model and reads the colour each channel gets. Colours follow the whole
 * hours since the file. 2 h and 19:59 count as 19 or fewer hours and give GREEN. 25 h and 39:59
 * give ORANGE. 40:01 counts as 40 and gives RED, as does 72 h.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel;
using Newtonsoft.Json;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 044: the alarm colour of each interface channel from the age of its last file (green under 20
    /// whole hours, orange under 40, red after).
    /// </summary>
    public class PurchasingInterfacesMonitorTests
    {
        /// <summary>
        /// The file name repeats the method name, so a shown name can be traced to the call that
        /// served it; the host is returned for chaining.
        /// </summary>
        private static ModuleHost Serve(ModuleHost host, string method, TimeSpan age)
        {
            // DateTime.Now minus age makes the file that old when served; the few milliseconds
            // before the check do not change the whole hours, since no age sits right on an hour
            // boundary.
            return host.Answer(method, JsonConvert.SerializeObject(new { LastFilename = method + ".xml", LastFileDate = DateTime.Now - age }));
        }

        [Fact]
        public async Task EachChannelIsColouredByTheWholeHoursSinceItsLastFile()
        {
            using (var host = new ModuleHost())
            {
                Serve(host, "GetLastMTMLFileExported", TimeSpan.FromHours(2));
                Serve(host, "GetLastShipServFileExported", new TimeSpan(19, 59, 0));
                Serve(host, "GetLastMTMLFileImported", TimeSpan.FromHours(25));
                Serve(host, "GetLastShipServFileImported", new TimeSpan(40, 1, 0));
                Serve(host, "GetLastFreightFileExported", new TimeSpan(39, 59, 0));
                Serve(host, "GetLastFreightFileImported", TimeSpan.FromDays(3));

                var monitor = new MainViewModel();
                // The wait ends once the freight-imported channel has left "Light Green", which is
                // taken as the sign that the load has reached every channel.
                await ModuleHost.Until(() => monitor.AlarmButtonColourFreightImported != "Light Green");

                Assert.Equal("GetLastMTMLFileExported.xml", monitor.LastFilenameMTMLExported);
                Assert.Equal("GREEN", monitor.AlarmButtonColourMTMLExported);
                Assert.Equal("GREEN", monitor.AlarmButtonColourShipServExported);
                Assert.Equal("ORANGE", monitor.AlarmButtonColourMTMLImported);
                Assert.Equal("RED", monitor.AlarmButtonColourShipServImported);
                Assert.Equal("ORANGE", monitor.AlarmButtonColourFreightExported);
                Assert.Equal("RED", monitor.AlarmButtonColourFreightImported);
            }
        }

        [Fact]
        public async Task AChannelTheServerGivesNoFileForShowsRedAndTheOthersStillUpdate()
        {
            using (var host = new ModuleHost())
            {
                // Only two channels are served: the four with no file are expected to show RED,
                // and the served ones still turn GREEN.
                Serve(host, "GetLastMTMLFileExported", TimeSpan.FromHours(1));
                Serve(host, "GetLastFreightFileImported", TimeSpan.FromHours(1));

                var monitor = new MainViewModel();
                await ModuleHost.Until(() => monitor.AlarmButtonColourFreightImported != "Light Green");

                Assert.Equal("GREEN", monitor.AlarmButtonColourMTMLExported);
                Assert.Equal("RED", monitor.AlarmButtonColourShipServExported);
                Assert.Equal("RED", monitor.AlarmButtonColourFreightExported);
                Assert.Equal("GREEN", monitor.AlarmButtonColourFreightImported);
            }
        }
    }
}
