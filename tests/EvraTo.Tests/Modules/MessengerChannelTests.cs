/*
 * Checks that mapping a hazardous-occurrence report to a parent makes the open report list reload.
 * The list is opened on one vessel and period, and its first load answers an empty page. The map
 * dialog then saves H2 under parent H1. A counter in the paged answer switches every later load to
 * two rows, so those rows can only reach the list through a reload after the save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs.ViewModel.Start;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Screens that tell others to follow over the messenger: the sender's channel is the one the listener registers.
    /// </summary>
    public class MessengerChannelTests
    {
        [Fact]
        public async Task TheHazOcsReportListReloadsWhenAReportIsMappedToAParent()
        {
            using (var host = new ModuleHost())
            {
                var loads = 0;
                // The counter makes the first call return an empty page and every later call the
                // two-row page, so the row count shows whether a reload happened.
                host.Answer("GetHazOccPreviewPaged", body => ++loads == 1
                        ? "{\"Result\":[],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":0,\"TotalRecords\":0}"
                        : "{\"Result\":[{\"Identifier\":\"H1\",\"ReportTitle\":\"Slip on deck\"},{\"Identifier\":\"H2\",\"ReportTitle\":\"Fall from ladder\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}")
                    .Answer("MapParentHazOccReport", "{\"OperationSuccess\":true,\"Result\":true}");
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("HazOcs", "HazOcsStartView"));
                var period = new IncidentFilter { VesselIds = new List<string> { "V1" }, StartDateTime = new DateTime(2026, 1, 1), EndDateTime = new DateTime(2026, 6, 30) };
                await start.OnNavigatedTo(new HazOcsParameter { IncidentFilter = period });
                var reports = (StartItemsViewModel)start.SideList;
                // Waiting for the first load and checking it is empty means the final count of two
                // can only come from a reload.
                await ModuleHost.Until(() => loads == 1);
                Assert.Empty(reports);

                var map = new MapParentDialogViewModel();
                map.HookContext(new NavigationContext("HazOcs", "MapParentDialogView"));
                await map.OnNavigatedTo(new HazOccPreviewResponseViewModel(new HazOccPreviewResponse { Identifier = "H2", VesselId = "V1" }, map.NavigationContext));
                // H1 is picked as the parent of H2, the report the dialog was opened on.
                map.HazOccLookup.SelectedItem = new BaseScrollItem<hazOccLookupWrapper>(new hazOccLookupWrapper(new IncidentPreview { Identifier = "H1" }));
                map.SaveCommand.Execute(null);

                // Lists left open by other tests may reload too, so only this list's rows are checked.
                await ModuleHost.Until(() => reports.Count() == 2);
                Assert.Equal(new[] { "Slip on deck", "Fall from ladder" }, reports.Select(r => r.Entity.ReportTitle));
            }
        }
    }
}
