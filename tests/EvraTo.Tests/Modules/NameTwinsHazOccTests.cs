using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.HazOcs.ViewModel.Start;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Issue 68: the HazOcc list reads a report's status and category by the keyed status and type members, so INCMAN000001 is a draft as a status and a crew accident as a category.
    /// </summary>
    public class NameTwinsHazOccTests
    {
        [Fact]
        public async Task AReportOfStatusOneIsADraftAndAHazPagReportOfCategoryOneIsACrewAccident()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHazOccPreviewPaged", "{\"Result\":[{\"Identifier\":\"H1\",\"StatusId\":\"INCMAN000001\"},"
                    + "{\"Identifier\":\"H2\",\"StatusId\":\"INCMAN000002\",\"TypeId\":\"" + HazOccReportCodes.HazPag.GetKeyValue() + "\",\"CategoryId\":\"INCMAN000001\"}],"
                    + "\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}");
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("HazOcs", "HazOcsStartView"));
                var period = new IncidentFilter { VesselIds = new List<string> { "V1" }, StartDateTime = new DateTime(2026, 1, 1), EndDateTime = new DateTime(2026, 6, 30) };
                await start.OnNavigatedTo(new HazOcsParameter { IncidentFilter = period });
                var reports = (StartItemsViewModel)start.SideList;
                await ModuleHost.Until(() => reports.Count() == 2);

                var draft = reports.First().IncidentCommon;
                var crewAccident = reports.Last();
                Assert.Equal(new[] { true, false }, new[] { draft.IsDraft, draft.IsCrewAccident });
                Assert.Equal(new[] { false, true, true }, new[] { crewAccident.IncidentCommon.IsDraft, crewAccident.IncidentCommon.IsCrewAccident, crewAccident.ShowActualSeverity });
            }
        }
    }
}
