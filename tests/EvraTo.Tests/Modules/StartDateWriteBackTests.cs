/*
 * Checks that a start date and time picked on a new equipment maintenance log is written into the
 * record's FromDate, reaches the voyage lookup and is sent by the save. The voyage answer echoes
 * the date it was asked for as a yyyyMMddHHmm code, so the test can tell from the screen alone
 * which start the lookup used.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// 001's environmental records of 048 keep the start their date and time pickers set (`StartDateTime`) in the
    /// record's own start date, which the screen's voyage lookup reads and its save sends; a new record holds no start
    /// until one is picked.
    /// </summary>
    public class StartDateWriteBackTests
    {
        [Fact]
        public async Task AStartPickedForANewMaintenanceLogReachesItsVoyageAndItsSave()
        {
            using (var host = new ModuleHost())
            {
                // Echoes the request's SelectedDate back as ChtVoyCode, formatted to the minute.
                host.Answer("GetVoyageDetailsForHeader", body => "{\"ChtVoyCode\":\"" + ((DateTime)JObject.Parse(body)["SelectedDate"]).ToString("yyyyMMddHHmm") + "\"}");
                host.Answer("GetEquipmentContainingODSDetail", "[{\"ComponentId\":\"C1\"}]");
                host.Answer("GetWorkOrderHistoryDetailById", "{\"WorkOrderHistoryId\":\"H1\"}");
                host.Answer("CheckWorkOrderHistoryMappedAgainstODS", "false");
                var screen = new AddEquipmentMaintenanceLogViewModel();
                screen.HookContext(new NavigationContext("EnvironmentalManagement", "AddEquipmentMaintenanceLogView"));
                await screen.OnNavigatedTo(new EnvironmentalManagementParameter
                {
                    MenuItem = new UserMenuItem { Identifier = "V1" }, ComponentId = "C1", PwhId = "H1", IsForApprove = true
                });
                await ModuleHost.Until(() => screen.VoyageDetails != null);
                var log = screen.EquipmentMaintenanceDetail;
                // A new log holds no start until one is picked.
                Assert.Null(log.Entity.FromDate);

                var start = DateTime.Today.AddDays(-1);
                // DateTime.Today has no time part, so this start is yesterday at midnight; the end
                // time two hours later keeps the end after the start.
                log.StartOnlyDate = start;
                log.EndOnlyTime = start.AddHours(2);

                // Waiting for this exact code, rather than for any voyage details, skips the
                // lookup made when the screen loaded.
                await ModuleHost.Until(() => screen.VoyageDetails?.Entity?.ChtVoyCode == start.ToString("yyyyMMddHHmm"));
                Assert.Equal(start, (DateTime)JObject.Parse(host.BodyOf("GetVoyageDetailsForHeader"))["SelectedDate"]);
                screen.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveEquipmentMaintenanceLogDetail") != null);
                // The save body carries the same picked start as FromDate.
                Assert.Equal(start, (DateTime)JObject.Parse(host.BodyOf("SaveEquipmentMaintenanceLogDetail"))["FromDate"]);
            }
        }
    }
}
