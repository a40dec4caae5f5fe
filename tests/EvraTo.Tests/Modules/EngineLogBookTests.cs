/*
 * Drives the engine log book screens through their view models against a ModuleHost that supplies
 * canned server replies, records requests and collects alert text. Each test builds a navigation
 * context, hooks it to a view model or passes it to a constructor, and navigates with the
 * parameters a caller would pass. It then waits with ModuleHost.Until for the asynchronous loading
 * to finish before it checks state, request bodies or alerts. The tests cover the start screen's
 * list of days, the setup screen's saved answers and propulsion choice, the remarks tab's drill
 * links, the parameter management screen and a single reading's limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.EngineLogBook;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using EvraTo.Framework.EngineLogBook.ViewModel.Start;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.ManageParameters;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 004: the engine log book's days of a vessel, opened for a date.
    /// </summary>
    public class EngineLogBookTests
    {
        /// <summary>
        /// Opens the start screen for vessel V1 on 10 March at 14:30, with the given reply to the
        /// initiated-date call, and returns the screen's side list of days. The wait ends when two
        /// days are listed with one selected, or when an alert appears. A vessel without a log book
        /// therefore returns as soon as its alert is raised.
        /// </summary>
        private static async Task<EngineLogBookSideListViewModel> Open(ModuleHost host, string prerequisites)
        {
            // The reply is registered before navigating so that it is in place when the screen
            // asks for it.
            host.Answer("GetEngineLogBookInitiatedDate", prerequisites);
            var start = new EngineLogBookStartViewModel();
            start.HookContext(new NavigationContext("EngineLogBook", "EngineLogBookStartView"));
            await start.OnNavigatedTo(new EngineLogbookNavigationParameter { VesselId = "V1", SelectedDate = new DateTime(2026, 3, 10, 14, 30, 0) });
            var days = (EngineLogBookSideListViewModel)start.SideList;
            // && binds tighter than ||, so this condition reads as (two days and a selection) or
            // any alert.
            await ModuleHost.Until(() => days.Count() == 2 && days.SelectedItem != null || host.Dialogs.Alerts.Any());
            return days;
        }

        [Fact]
        public async Task AVesselsLogBookOpensOnTheChosenDayAndOnlyDaysFromItsStartCanBeOpened()
        {
            using (var host = new ModuleHost())
            {
                // The log book started on 11 March at 08:00 and is generated, one day after the
                // chosen date.
                var days = await Open(host, "{\"InitiatedDate\":\"2026-03-11T08:00:00\",\"LogBookStatus\":\"Generated\"}");

                // The vessel id from the navigation parameter travels in the query string as
                // vesId.
                Assert.Contains("vesId=V1", host.Requests.First(r => r.PathAndQuery.Contains("GetEngineLogBookInitiatedDate")).PathAndQuery);
                // Days are listed newest first with their times dropped: 11 March, then the chosen
                // 10 March.
                Assert.Equal(new[] { new DateTime(2026, 3, 11), new DateTime(2026, 3, 10) }, days.Select(d => d.Entity.LogDate));
                // The chosen day is selected even though it falls before the log book's start.
                Assert.Equal(new DateTime(2026, 3, 10), days.SelectedItem.Entity.LogDate);
                // 11 March, the start day, can be opened; 10 March, which is before it, cannot.
                Assert.Equal(new[] { true, false }, days.Select(d => d.Entity.IsLogDateSelectable));
                Assert.Empty(host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task AVesselWithoutAGeneratedLogBookIsToldSoAndNoDayCanBeOpened()
        {
            using (var host = new ModuleHost())
            {
                // A JSON null reply means that no initiated date and no status come back.
                var days = await Open(host, "null");

                Assert.Equal("Logbook has not been generated for this vessel.", host.Dialogs.Alerts.Single());
                // Open may have returned on the alert before the list was filled, so this waits
                // again for both days.
                await ModuleHost.Until(() => days.Count() == 2);
                // With no start date, none of the listed days can be opened.
                Assert.All(days, d => Assert.False(d.Entity.IsLogDateSelectable));
            }
        }

        /// <summary>
        /// Opens the setup screen for motor-propelled vessel V1. It waits until the screen has
        /// selected a tab, which is the sign used here that loading is done.
        /// </summary>
        private static async Task<SetupEngineLogBookStartViewModel> OpenSetup(NavigationContext context)
        {
            var setup = new SetupEngineLogBookStartViewModel();
            setup.HookContext(context);
            await setup.OnNavigatedTo(new Dictionary<string, object> { { "PropulsionType", "Motor" }, { "VesId", "V1" } });
            await ModuleHost.Until(() => setup.SelectedTab != null);
            return setup;
        }

        [Fact]
        public async Task GeneratorsSwitchedOffAndOnAgainWithTheSameCountKeepTheirCountOnSave()
        {
            using (new ModuleHost())
            {
                var setup = await OpenSetup(new NavigationContext("EngineLogBook", "SetupEngineLogBookStartView"));
                // The path checked here switches the diesel generators off and back on between two
                // entries of the same count. The DGCount row in the save collection must still
                // carry "2" and must not be flagged as deleted.
                setup.GeneratorData.IsDieselGeneratorAvailable = true;
                setup.GeneratorData.GeneratorCount = 2;
                setup.GeneratorData.IsDieselGeneratorAvailable = false;
                setup.GeneratorData.IsDieselGeneratorAvailable = true;
                setup.GeneratorData.GeneratorCount = 2;

                // EnumsHelper.GetKeyValue turns the setup enum into the id that the rows in the
                // save collection carry.
                var count = setup.SharedData.GetCollectionToSave().Single(x => x.EngineLogBookSetupId == EnumsHelper.GetKeyValue(EngineLogBookSetup.DGCount));
                Assert.Equal("2", count.SetupAnswer);
                Assert.False(count.IsDeleted);
            }
        }

        [Fact]
        public async Task ASetupTheServerDoesNotSaveStaysOpenWithItsChanges()
        {
            using (var host = new ModuleHost())
            {
                // A "false" reply makes the setup save fail.
                host.Answer("SaveEngineLogBookSetup", "false");
                var context = new NavigationContext("EngineLogBook", "SetupEngineLogBookStartView");
                var setup = await OpenSetup(context);
                // Makes a change so that there is something unsaved.
                setup.GeneratorData.IsDieselGeneratorAvailable = true;

                setup.SaveLogBookCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // On failure the only alert is the error text. The context is neither closed nor
                // cleared of its unsaved flag, so the user's changes remain.
                Assert.Equal(new[] { "Error: Engine LogBook Setup Not Saved" }, host.Dialogs.Alerts);
                Assert.False(context.IsClosed);
                Assert.True(context.IsDirty);
            }
        }

        [Fact]
        public void AMainEngineCountEnteredAgainKeepsTheEnginesDetails()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("EngineLogBook", "SetupEngineLogBookView");
                // Passes five no-op callbacks.
                var engine = new MotorEngineViewModel(context, () => { }, () => { }, () => { }, () => { }, () => { });
                engine.MainEngineCount = 2;
                var engines = engine.MotorPropulsionMainEngineList;
                engines[1].CylinderCount = 6;

                // Entering the same count again must not rebuild the list: the same instance and
                // engine 2's six cylinders are expected.
                engine.MainEngineCount = 2;

                Assert.Same(engines, engine.MotorPropulsionMainEngineList);
                Assert.Equal(6, engine.MotorPropulsionMainEngineList[1].CylinderCount);
            }
        }

        [Fact]
        public async Task ADrillLinkedToTheDaySavedAgainAfterAFailedSaveIsSentOnce()
        {
            using (var host = new ModuleHost())
            {
                // Loading the day returns log book E1. A JSON null reply to the save makes every
                // save fail.
                host.Answer("GetEngineLogbookByLogDate", "{\"EngineLogbookId\":\"E1\"}")
                    .Answer("SaveEngineLogBook", "null");
                var context = new NavigationContext("EngineLogBook", "EngineLogBookDetailView");
                var tab = new RemarksTabViewModel(context, "REMARKS", () => { }) { LoggedInUserId = "U1", LoggedInUserRoleId = "R1", IsSelected = true };
                // Loads the remarks tab for vessel V1 on 10 March.
                tab.NavigateRefresh(new BaseScrollItem<VesselVoyagePreview>(new VesselVoyagePreview { VesselId = "V1", LogDate = new DateTime(2026, 3, 10) }));
                // Waits for the linked-drill request and for the tab to stop being busy, so the
                // drill sent next arrives after loading has finished.
                await ModuleHost.Until(() => host.Requests.Any(r => r.PathAndQuery.Contains("GetLinkedDrillCampaignDetailToELB")) && !tab.IsBusy);
                // As the drill link dialog hands the chosen drill to the day's planned drills.
                Messenger.Default.Send(new List<DrillCampaignHistoryDetail> { new DrillCampaignHistoryDetail { VdhId = "D1" } }, "LinkDrillCampaignHistoryDetail" + EnumsHelper.GetKeyValue(DrillCampaignCategory.Planned));
                // Marks the context as having unsaved changes before saving.
                context.AddIsDirty();

                // There are two saves, each awaited by its own alert, so the second save is a
                // retry after the first one failed.
                tab.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Count == 1);
                tab.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Count == 2);

                Assert.Equal(new[] { "Error: Remarks save failed.", "Error: Remarks save failed." }, host.Dialogs.Alerts);
                // The body parsed here holds one log book whose LinkedDrillDetail lists D1 exactly
                // once, so the retry did not add the link a second time.
                var links = JArray.Parse(host.BodyOf("SaveEngineLogBook")).Single()["LinkedDrillDetail"];
                Assert.Equal(new[] { "D1" }, links.Select(l => (string)l["RelatedId"]));
            }
        }

        [Fact]
        public async Task AFailedSaveOfTheManagedParametersKeepsTheScreenOpenAndTheLogBookUnrefreshed()
        {
            using (var host = new ModuleHost())
            {
                // A "false" reply to SaveELBVesselParameter makes the save fail.
                host.Answer("SaveELBVesselParameter", "false");
                // Counts the calls to the close callback that the caller passes in.
                var refreshed = 0;
                var context = new NavigationContext("EngineLogBook", "ELBManageParametersView");
                var closed = false;
                context.Closed += (s, e) => closed = true;
                var manage = new ELBManageParametersViewModel();
                manage.HookContext(context);
                // The callback goes in under OnManageParameterClose, alongside the vessel id.
                await manage.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" }, { "OnManageParameterClose", (Action)(() => refreshed++) } });

                context.AddIsDirty();
                manage.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // After a failed save the error is alerted, the Closed event never fires and the
                // callback is never called.
                Assert.Equal("Error: Parameter save failed.", host.Dialogs.Alerts.Single());
                Assert.False(closed);
                Assert.Equal(0, refreshed);
            }
        }

        [Fact]
        public void AReadingTypedSignFirstIsCheckedAgainstTheMakersLimitOnceItsDigitsFollow()
        {
            using (new ModuleHost())
            {
                var reading = new ParameterValue(new NavigationContext("EngineLogBook", "EngineLogBookDetailView"), () => { }, false) { ParameterName = "Jacket water temperature", ManufacturerMinimumValue = 0, ManufacturerMaximumValue = 100 };
                // The limits of 0 to 100 are checked only after AddValidationRules has been
                // called.
                reading.AddValidationRules();

                // A lone minus sign is accepted while the number is still being typed.
                reading.CurrentValue = "-";
                Assert.True(reading.Validate());
                // Once its digits follow, -5 is below the 0 minimum and fails with the message
                // that names the reading.
                reading.CurrentValue = "-5";
                Assert.False(reading.Validate());
                Assert.Contains("Jacket water temperature cannot be less than 0.", reading.Error);
            }
        }

        [Fact]
        public async Task ASavedDieselElectricSetupOpensWithItsDieselElectricPropulsion()
        {
            using (var host = new ModuleHost())
            {
                // The saved answers are a diesel-electric propulsion type and two propellers,
                // serialised as JSON for the reply.
                host.Answer("GetEngineLogBookSetupDetail", Newtonsoft.Json.JsonConvert.SerializeObject(new[]
                {
                    new { EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.MainEnginePropulsionType), SetupAnswer = EnumsHelper.GetKeyValue(EngineType.DieselElectric), VesselId = "V1" },
                    new { EngineLogBookSetupId = EnumsHelper.GetKeyValue(EngineLogBookSetup.NoOfPropeller), SetupAnswer = "2", VesselId = "V1" },
                }));
                var setup = new SetupEngineLogBookStartViewModel();
                setup.HookContext(new NavigationContext("EngineLogBook", "SetupEngineLogBookStartView"));
                await setup.OnNavigatedTo(new Dictionary<string, object> { { "PropulsionType", "DieselElectric" }, { "VesId", "V1" } });
                await ModuleHost.Until(() => setup.SelectedTab != null);

                // The propulsion view model chosen for the loaded setup is the diesel-electric
                // one.
                Assert.IsType<DieselElectricEngineViewModel>(setup.SharedData.SelectedPropulsionViewModel);
            }
        }
    }
}
