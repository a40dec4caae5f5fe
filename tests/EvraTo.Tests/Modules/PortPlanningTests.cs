using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Overview;
using GalaSoft.MvvmLight.Messaging;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 020: the add-ports dialog searches ports by country and hands the chosen ones to the view that opened it.
    /// </summary>
    public class PortPlanningTests
    {
        [Fact]
        public async Task PortsFoundInTheChosenCountryAreHandedToTheOpeningView()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetCountries", "[{\"CntId\":\"GR\",\"CntDesc\":\"Greece\",\"CntActive\":true}]");
                host.Answer("SearchPortsPaged", "{\"Result\":[{\"PortIdentifier\":\"P1\",\"PortName\":\"Piraeus\"},{\"PortIdentifier\":\"P2\",\"PortName\":\"Patras\"}],\"PageNumber\":1,\"TotalPages\":1,\"PageSize\":2,\"TotalRecords\":2}");
                List<PortDetail> handed = null;
                var owner = new object();
                Messenger.Default.Register<List<PortDetail>>(owner, "overview-1", ports => handed = ports);
                var dialog = new AddPortsDialogViewModel();
                dialog.HookContext(new NavigationContext("PortPlanning", "Add Ports"));
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "ParentId", "overview-1" } });

                dialog.SelectedCountry = dialog.Countries.Single();
                dialog.SearchCommand.Execute(null);
                await ModuleHost.Until(() => dialog.PortList.Count == 2);
                dialog.PortList.Single(p => p.Entity.PortName == "Patras").IsSelected = true;
                dialog.SelectCommand.Execute(null);

                Messenger.Default.Unregister(owner);
                Assert.Contains("\"CountryId\":\"GR\"", host.BodyOf("SearchPortsPaged"));
                Assert.Equal("P2", handed.Single().PortIdentifier);
            }
        }
    }
}
