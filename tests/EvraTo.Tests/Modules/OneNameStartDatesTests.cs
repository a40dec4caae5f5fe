/*
 * Three tests check start dates on environmental screens. Two of them open a ballast screen for
 * vessel V1 at sea and wait for the first voyage. They then change the start date and wait until
 * the voyage shown carries the code of that date. The voyage header service answers each request
 * with a code built from the SelectedDate it was asked for. The third answers the logbook lock
 * date with three days before today, and checks that a new garbage discharge starts today and
 * passes its start date and time validation.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// 048's records set their start under one name and 001's detail read it under another. A start picked
    /// for a discharge of ballast from a clean tank never reloaded the voyage; a new garbage discharge showed
    /// 01/01/0001 as its start, which a cut-off date refused.
    /// </summary>
    public class OneNameStartDatesTests
    {
        [Fact]
        public async Task ACleanTanksStartChangeLoadsTheVoyageOfTheNewDate()
        {
            using (var host = new ModuleHost())
            {
                // The answer echoes the requested date as yyyyMMddHHmm, so the voyage shown
                // reveals which date was asked for; yesterday at midnight gives a code ending in
                // 0000.
                host.Answer("GetVoyageDetailsForHeader", body => "{\"ChtVoyCode\":\"" + ((DateTime)JObject.Parse(body)["SelectedDate"]).ToString("yyyyMMddHHmm") + "\"}");
                var screen = new DischargeOfBallastFromCleanTankViewModel();
                screen.HookContext(new NavigationContext("EnvironmentalManagement", "DischargeOfBallastFromCleanTankView"));
                await screen.OnNavigatedTo(new EnvironmentalManagementParameter
                {
                    MenuItem = new UserMenuItem { Identifier = "V1" },
                    DischargedType = DischargeType.DischargeOfBallastFromCleanTank,
                    ApplicableForSea = true
                });
                // The voyage loaded on navigation is awaited first, so the later wait is about the
                // reload for the changed start.
                await ModuleHost.Until(() => screen.VoyageDetails != null);

                // The code of this date is awaited below, so the wait ends only once a voyage for
                // this start is shown.
                var start = DateTime.Today.AddDays(-1);
                screen.TemplateDetail.DischargeCleanTankDetailModel.StartOnlyDate = start;

                await ModuleHost.Until(() => screen.VoyageDetails?.Entity?.ChtVoyCode == start.ToString("yyyyMMddHHmm"));
                // The request body must carry the new start itself as SelectedDate.
                Assert.Equal(start, (DateTime)JObject.Parse(host.BodyOf("GetVoyageDetailsForHeader"))["SelectedDate"]);
            }
        }

        [Fact]
        public async Task ADedicatedCleanTanksStartChangeLoadsTheBallastingsVoyageOfTheNewDate()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVoyageDetailsForHeader", body => "{\"ChtVoyCode\":\"" + ((DateTime)JObject.Parse(body)["SelectedDate"]).ToString("yyyyMMddHHmm") + "\"}");
                var screen = new AddBallastingOfDedicatedCleanBallastTankViewModel();
                screen.HookContext(new NavigationContext("EnvironmentalManagement", "AddBallastingOfDedicatedCleanBallastTankView"));
                await screen.OnNavigatedTo(new EnvironmentalManagementParameter { MenuItem = new UserMenuItem { Identifier = "V1" }, ApplicableForSea = true });
                await ModuleHost.Until(() => screen.VoyageDetails != null);

                var start = DateTime.Today.AddDays(-2);
                // Here the start is set on the DedicatedCleanBallastTank of the ballasting detail
                // rather than on a template detail.
                screen.BallastingDetail.DedicatedCleanBallastTank.StartOnlyDate = start;

                await ModuleHost.Until(() => screen.VoyageDetails?.Entity?.ChtVoyCode == start.ToString("yyyyMMddHHmm"));
                Assert.Equal(start, (DateTime)JObject.Parse(host.BodyOf("GetVoyageDetailsForHeader"))["SelectedDate"]);
            }
        }

        [Fact]
        public async Task ANewGarbageDischargeShowsTodaysStartAndPassesACutOffBeforeIt()
        {
            using (var host = new ModuleHost())
            {
                // The lock date is three days before today, in sortable ISO form, so a start of
                // today lies after it.
                host.Answer("GetEnvironmentalLogbookLockDate", "{\"LogbookLockDate\":\"" + DateTime.Today.AddDays(-3).ToString("s") + "\"}");
                var add = new AddEditGarbageDischargeViewModel();
                add.HookContext(new NavigationContext("EnvironmentalManagement", "AddEditGarbageDischargeView"));
                await add.OnNavigatedTo(new EnvironmentalManagementParameter { MenuItem = new UserMenuItem { Identifier = "V1" } });
                var discharge = add.GarbageDischarge.WasteDischarge;
                // The wait ends once MaxValidDate is set; the date and validation are checked only
                // after that.
                await ModuleHost.Until(() => discharge.MaxValidDate != null);

                // A new discharge must open with today's date as its start.
                Assert.Equal(DateTime.Today, discharge.StartOnlyDate);
                // Validating the start date and time together must pass, because today is after
                // the cut-off three days back.
                Assert.True(discharge.IsValidPropertyGroup(new[] { "StartOnlyDate", "StartOnlyTime" }));
            }
        }
    }
}
