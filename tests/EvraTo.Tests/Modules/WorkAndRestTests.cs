/*
 * Drives the work and rest module's login, crew, hours and drill screens against a ModuleHost. The
 * host is given canned JSON answers per service method, and its requests, bodies, alerts and shown
 * dialogs are read back. Most tests follow one order: set the answers, call HookContext, await
 * OnNavigatedTo and poll with ModuleHost.Until for the load; then they change fields or run a
 * command and check the body sent and the alert raised. Messages on the shared MvvmLight messenger
 * stand in for other screens. They are either sent into a view model, as comments are, or caught
 * under a private token that is unregistered before the test ends. Several tests run a command
 * twice: first with a blank or wrong value to show nothing is sent, then with a good one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew;
using Newtonsoft.Json.Linq;
using Xunit;
using System.Collections.Generic;
using EvraTo.Framework.WorkAndRest;
using EvraTo.Framework.WorkAndRest.ViewModel.Start;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAlert;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 015: a crew member signing in to record their hours of work and rest.
    /// </summary>
    public class WorkAndRestTests
    {
        [Fact]
        public async Task TheChosenVesselsCrewIsListedAndOnlyTheRightDateOfBirthSignsIn()
        {
            using (var host = new ModuleHost())
            {
                // One crew member with a date of birth. The login screen loads it only once a
                // vessel is chosen.
                host.Answer("GetVesselCrewMembers", "[{\"CrewId\":\"C1\",\"FirstName\":\"Ann\",\"DateOfBirth\":\"1990-04-12T00:00:00\"}]");
                var login = new WorkAndRestLoginViewModel();
                login.HookContext(new NavigationContext("WorkAndRest", "WorkAndRestLoginView"));
                await login.OnNavigatedTo(null);
                // Choosing the vessel in the lookup is what requests the crew list for V1; the
                // wait ends when the list is set.
                login.VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V1", VesselName = "Aurora" }));
                await ModuleHost.Until(() => login.VesselCrewList != null);

                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetVesselCrewMembers?vesselId=V1"));
                login.SelectedVesselCrew = login.VesselCrewList.Single();
                // The birth date is one day off, so the login must fail quietly, setting
                // IsLoginFailed without raising an alert.
                login.CrewDateOfBirth = new DateTime(1990, 4, 13);
                login.LoginCommand.Execute(null);
                Assert.True(login.IsLoginFailed);
                Assert.Empty(host.Dialogs.Alerts);

                // The right day with a time of 15:00 is expected to sign in, so the time of day
                // does not count against the birth date.
                login.CrewDateOfBirth = new DateTime(1990, 4, 12, 15, 0, 0);
                login.LoginCommand.Execute(null);
                // The tests load no views, so the navigation names the crew view it was asked to open.
                Assert.Contains("WorkAndRest/WorkAndRestCrewView", Assert.Single(host.Dialogs.Alerts));
            }
        }

        [Fact]
        public async Task AMedicalLeaveIsSavedAsTheHalfHoursItCoversWidenedToWholeHalfHours()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SaveMedicalLeave", "{\"Result\":true}");
                var leave = new MedicalLeaveDialogViewModel();
                leave.HookContext(new NavigationContext("WorkAndRest", "MedicalLeaveDialog"));
                await leave.OnNavigatedTo(new RestAndWorkStartParameters { VesselId = "V1", WrkId = "W1", CrewId = "C1" });
                // From 08:10 to 10:05 widens to whole half hours, 08:00 to 10:30, which is the 2.5
                // hours asserted next.
                leave.FromDate = new DateTime(2026, 3, 10, 8, 10, 0);
                leave.ToDate = new DateTime(2026, 3, 10, 10, 5, 0);
                leave.Remarks = "Fever";
                Assert.Equal(2.5m, leave.TotalHours);

                leave.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                var saved = JObject.Parse(host.BodyOf("SaveMedicalLeave"));
                // The save lists the start of each half hour covered: 8.0, 8.5, 9.0, 9.5 and 10.0.
                // Five half hours match the 2.5 hours, and since the leave falls on one day,
                // HasMultipleDays is false.
                Assert.Equal(new[] { 8.0, 8.5, 9.0, 9.5, 10.0 }, saved["HourOfDayList"].Select(h => ((DateTime)h["ValueDate"]).TimeOfDay.TotalHours));
                Assert.False((bool)saved["HasMultipleDays"]);
                // The success alert is the only alert, so the save raised no warning first.
                Assert.Equal(new[] { "Success: Medical leave saved successfully." }, host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task TheVarianceReportsOpenForTheChosenVesselAndTheSeafarersDay()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselHeaderDetail", "{\"Name\":\"Aurora\"}");
                // Both views are registered with the module service under the WorkAndRest module,
                // and CreateViewModel below builds from that registration.
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("WorkAndRest", null));
                views.RegisterView<object, VarianceReportViewModel>("WorkAndRest", "VarianceReportView");
                views.RegisterView<object, HoursVarianceReportDialogViewModel>("WorkAndRest", "HoursVarianceReportDialogueView");
                var context = new NavigationContext("WorkAndRest", "WorkAndRestAdminView");
                var navigation = ServiceLocator.Current.GetInstance<IModuleNavigationService>().WorkAndRest;

                // Each navigation call is expected to record one shown dialog and its parameter,
                // in call order, as the Shown assert checks.
                navigation.WorkAndRestVarianceReport(context, "V1");
                navigation.WorkAndRestHoursVarianceReport(context, "Ann Lee", new CrewMonthHistoryResponse { RankDescription = "AB", RegimeName = "Watch" });

                Assert.Equal(new[] { "WorkAndRest/VarianceReportView", "WorkAndRest/HoursVarianceReportDialogueView" }, host.Dialogs.Shown);
                // The view models are built from the recorded parameters, so the asserts check
                // that what the navigation passed actually reaches them.
                var report = (VarianceReportViewModel)views.CreateViewModel("WorkAndRest", "VarianceReportView", context, host.Dialogs.ShownParameters[0]);
                var day = (HoursVarianceReportDialogViewModel)views.CreateViewModel("WorkAndRest", "HoursVarianceReportDialogueView", context, host.Dialogs.ShownParameters[1]);
                // Both view models load asynchronously, so the wait needs each loaded and neither
                // busy.
                await ModuleHost.Until(() => report.VesselName == "Aurora" && !report.IsBusy && day.Rank != null && !day.IsBusy);

                // The vessel header request must name V1, the vessel passed to the variance
                // report.
                Assert.Contains(host.Requests, r => r.PathAndQuery.Contains("GetVesselHeaderDetail") && r.PathAndQuery.Contains("V1"));
                Assert.Equal("Aurora", report.VesselName);
                Assert.Equal("Ann Lee", day.SeafarerName);
                Assert.Equal("AB", day.Rank);
            }
        }

        [Fact]
        public async Task CrewTickedFromTheOfficeAreSignedOnToTheVesselFromTheDayTheyStart()
        {
            using (var host = new ModuleHost())
            {
                // C1 starts at 10:30 and C2 carries no dates; only C1 is ticked below.
                host.Answer("GetCrewFromOffice", "[{\"CrewId\":\"C1\",\"FirstName\":\"Ann\",\"StartDate\":\"2026-03-02T10:30:00\",\"EndDate\":\"2026-09-02T00:00:00\"},{\"CrewId\":\"C2\",\"FirstName\":\"Bo\"}]")
                    .Answer("SaveCrewServiceDetail", body => { System.Threading.Thread.Sleep(200); return "{}"; });
                var signOn = new CrewSignOnDialogViewModel();
                signOn.HookContext(new NavigationContext("WorkAndRest", "CrewSignOnDialogView"));
                await signOn.OnNavigatedTo("V1");
                // The office tab is one of the dialog's items, and its list loads after
                // navigation, so the test waits for it.
                var office = signOn.Items.OfType<SignOnFromOfficeViewModel>().Single();
                await ModuleHost.Until(() => office.OfficeList != null);

                // The office crew request body carries the vessel id given to the dialog as VesId.
                Assert.Equal("V1", (string)JObject.Parse(host.BodyOf("GetCrewFromOffice"))["VesId"]);
                // Save stays disabled until a crew member is ticked.
                Assert.False(signOn.SaveCommand.CanExecute(null));
                office.OfficeList[0].IsChecked = true;
                // The answer waits so that, as on the UI thread, the save's continuation runs after the command returns.
                signOn.SaveCommand.Execute(null);
                // Two alerts are expected: the information message on success and the summary of
                // how many crew were signed on.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Count == 2);

                var saved = JArray.Parse(host.BodyOf("SaveCrewServiceDetail")).Single();
                Assert.Equal(new[] { "C1", "V1" }, new[] { (string)saved["CrewId"], (string)saved["VesId"] });
                // The 10:30 start is saved as the day itself, with the time of day dropped.
                Assert.Equal(new DateTime(2026, 3, 2), (DateTime)saved["StartDate"]);
                Assert.Equal("Information: The selected crew members were signed on successfully.", host.Dialogs.Alerts[0]);
                // The summary counts one crew member, since only C1 was ticked.
                Assert.StartsWith("You have signed on 1 crew member", host.Dialogs.Alerts[1]);
            }
        }

        [Fact]
        public async Task ACrewMembersDefaultHoursAreThoseOfTheirRankInTheirDepartmentForTheWatchChosen()
        {
            using (var host = new ModuleHost())
            {
                // The department has three default-hour rows, in this order: R1 on watch, R1 off
                // watch and R2 off watch.
                host.Answer("GetOnboardDepartmentDetail", "[{\"Identifier\":\"D2\",\"Description\":\"Engine\"}]")
                    .Answer("GetRankDefaultHourDetail", "[{\"RnkId\":\"R1\",\"IsOnWatch\":true},{\"RnkId\":\"R1\",\"IsOnWatch\":false},{\"RnkId\":\"R2\",\"IsOnWatch\":false}]");
                var sent = new List<RankDefaultHoursViewModel>();
                var token = new object();
                // The chosen row is caught on Constant.SetDefaultHours under a private token,
                // which is unregistered right after the command runs.
                Messenger.Default.Register<RankDefaultHoursViewModel>(token, Constant.SetDefaultHours, sent.Add);
                var hours = new SetDefaultHoursViewModel();
                hours.HookContext(new NavigationContext("WorkAndRest", "SetDefaultHoursView"));
                // The parameter array holds the crew member, a date and the vessel id. The crew
                // member is a watchkeeper of rank R1 in department D2.
                await hours.OnNavigatedTo(new object[] { new VesselCrewMember { RnkId = "R1", DepId = "D2", WatchKeeping = true }, new DateTime(2026, 3, 1), "V1" });
                await ModuleHost.Until(() => hours.WorkAndRestDetailsList.Count == 3);

                // The default-hour request asks by the crew member's department D2.
                Assert.Equal("D2", (string)JObject.Parse(host.BodyOf("GetRankDefaultHourDetail"))["DepartmentId"]);
                // A watchkeeper opens on watch.
                Assert.True(hours.IsOnWatch);
                hours.IsOnWatch = false;
                hours.OverwritePlannedHours = true;
                hours.SetDefaultHoursCommand.Execute(null);
                Messenger.Default.Unregister(token);

                // Switching off watch picks R1's off-watch row, the second of the three, and the
                // overwrite choice travels on that row.
                Assert.Same(hours.WorkAndRestDetailsList[1], sent.Single());
                Assert.True(sent.Single().OverwritePlannedHours);
            }
        }

        [Fact]
        public async Task AnEditedCrewMemberIsSavedOnlyWithTheirNamesAndTheCrewListIsTold()
        {
            using (var host = new ModuleHost())
            {
                // The record loaded for edit. SaveCommand sends it back with the changed surname;
                // the save answer is an empty object.
                host.Answer("GetCrewMemberForEdit", "{\"CrewId\":\"C1\",\"FirstName\":\"Ann\",\"Surname\":\"Lee\",\"DateOfBirth\":\"1990-04-12T00:00:00\",\"RnkId\":\"R1\",\"DepId\":\"D1\",\"NatId\":\"N1\","
                    + "\"StartDate\":\"2026-01-05T00:00:00\",\"EndDate\":\"2026-07-05T00:00:00\"}")
                    .Answer("SaveCrewMemberDetail", "{}");
                VesselCrewMember told = null;
                var token = new object();
                // CrewUpdated is caught under a private token to show the crew list is told after
                // the save.
                Messenger.Default.Register<VesselCrewMember>(token, "CrewUpdated", c => told = c);
                var edit = new EditCrewViewModel();
                edit.HookContext(new NavigationContext("WorkAndRest", "EditCrewDialogView"));
                await edit.OnNavigatedTo("C1");
                await ModuleHost.Until(() => edit.CrewDetails != null);

                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetCrewMemberForEdit?crewId=C1"));
                // A surname of only whitespace blocks the save, so no body is sent.
                edit.CrewDetails.Surname = " ";
                edit.SaveCommand.Execute(null);
                Assert.Null(host.BodyOf("SaveCrewMemberDetail"));

                edit.CrewDetails.Surname = "Lee-Park";
                edit.SaveCommand.Execute(null);
                // The wait ends on the CrewUpdated message, which comes once the save has
                // completed.
                await ModuleHost.Until(() => told != null);
                Messenger.Default.Unregister(token);

                Assert.Equal("Lee-Park", (string)JObject.Parse(host.BodyOf("SaveCrewMemberDetail"))["Surname"]);
                Assert.Equal("Success: The crew details have been updated.", host.Dialogs.Alerts.Single());
            }
        }

        [Fact]
        public async Task TheTickedDrillsOfADayAreRemovedWithTheReasonGiven()
        {
            using (var host = new ModuleHost())
            {
                // The answer lists D2 at 14:00 before D1 at 08:00, and the dialog is expected to
                // show them by start time, D1 then D2.
                host.Answer("GetDrillHoursBetweenDateRange", "[{\"VdhId\":\"D2\",\"StartDate\":\"2026-03-10T14:00:00\"},{\"VdhId\":\"D1\",\"StartDate\":\"2026-03-10T08:00:00\"}]")
                    .Answer("SaveRemovedDrillHoursWithReason", "{\"Result\":true}");
                var remove = new RemoveDrillsDialogViewModel();
                remove.HookContext(new NavigationContext("WorkAndRest", "RemoveDrillsDialogView"));
                await remove.OnNavigatedTo(new RestAndWorkStartParameters { VesselId = "V1", WrkId = "W1", SelectedDate = new DateTime(2026, 3, 10) });
                await ModuleHost.Until(() => remove.DrillHoursList != null);

                // The drill request is made during navigation for the work and rest record W1.
                Assert.Equal("W1", (string)JObject.Parse(host.BodyOf("GetDrillHoursBetweenDateRange"))["WrkId"]);
                Assert.Equal(new[] { "D1", "D2" }, remove.DrillHoursList.Select(d => d.VdhId));
                // Ticking the second shown row ticks D2.
                remove.DrillHoursList[1].IsSelected = true;
                // A reason of only whitespace stops the save before any request is made.
                remove.Reason = " ";
                remove.SaveCommand.Execute(null);
                Assert.Null(host.BodyOf("SaveRemovedDrillHoursWithReason"));

                remove.Reason = "Drill cancelled";
                remove.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());
                var removed = JArray.Parse(host.BodyOf("SaveRemovedDrillHoursWithReason")).Single();
                // Only the ticked drill is removed, and it carries the record's WrkId and the
                // reason given.
                Assert.Equal(new[] { "D2", "W1", "Drill cancelled" }, new[] { (string)removed["VdhId"], (string)removed["WrkId"], (string)removed["Reason"] });
                Assert.Equal("Success: Drill Hours removed successfully.", host.Dialogs.Alerts.Single());
            }
        }

        [Fact]
        public async Task ASignedOffCrewsHoursAreClearedFromTheDateTheServiceProposes()
        {
            using (var host = new ModuleHost())
            {
                // The service proposes the period to clear, and the clear reports three records
                // affected.
                host.Answer("GetCrewClearHoursDate", "{\"StartDate\":\"2026-03-10T00:00:00\",\"EndDate\":\"2026-03-31T00:00:00\"}")
                    .Answer("ClearCrewHoursAfterSignOff", "{\"RecordsAffected\":3}");
                VesselCrewMember told = null;
                var token = new object();
                Messenger.Default.Register<VesselCrewMember>(token, "CrewUpdated", c => told = c);
                var crew = new VesselCrewMember { CrewId = "C1" };
                var clear = new ClearCrewHoursAfterSignOffViewModel();
                clear.HookContext(new NavigationContext("WorkAndRest", "ClearCrewHoursAfterSignOffView"));
                // The crew member travels as CrewMemberDetail and the request key as SharedObject.
                // The date request is made during navigation, so its body is read without a wait.
                await clear.OnNavigatedTo(new RestAndWorkStartParameters { CrewMemberDetail = crew, SharedObject = new ClearCrewHoursRequest { WrkId = "W1", CrewId = "C1", VesselId = "V1" } });

                Assert.Equal("W1", (string)JObject.Parse(host.BodyOf("GetCrewClearHoursDate"))["WrkId"]);
                // The proposed start becomes the earliest date the user can pick, and the to date
                // is not made mandatory.
                Assert.Equal(new DateTime(2026, 3, 10), clear.SelectableStartDate);
                Assert.False(clear.IsToDateMadatory);
                clear.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());
                Messenger.Default.Unregister(token);

                var cleared = JObject.Parse(host.BodyOf("ClearCrewHoursAfterSignOff"));
                Assert.Equal("W1", (string)cleared["WrkId"]);
                // The save keeps the proposed start, and CrewUpdated carries the very crew object
                // passed in.
                Assert.Equal(new DateTime(2026, 3, 10), (DateTime)cleared["StartDate"]);
                Assert.Same(crew, told);
                Assert.Equal("Success: Clear hours successfully.", host.Dialogs.Alerts.Single());
            }
        }

        [Fact]
        public async Task ATemporaryRecordIsCombinedWithTheOneCrewRecordTicked()
        {
            using (var host = new ModuleHost())
            {
                // W9 is a temporary record (CrewIdTemp) and W2 a synced one. Passing wrkId W9 is
                // expected to send W9 to the unsynced list and C2 to the onboard list.
                host.Answer("GetCrewDetailForCombine", "[{\"WrkId\":\"W9\",\"CrewIdTemp\":\"T9\"},{\"WrkId\":\"W2\",\"CrewId\":\"C2\"}]")
                    .Answer("GetCrewFromOffice", "[{\"CrewId\":\"C5\"},{\"CrewId\":\"C6\"}]");
                var combine = new CrewCombineDialogViewModel();
                combine.HookContext(new NavigationContext("WorkAndRest", "CrewCombineDialogView"));
                await combine.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" }, { "wrkId", "W9" } });
                // The office list and the onboard list load separately, so the wait needs both
                // counts.
                await ModuleHost.Until(() => combine.FromOfficeCrewList.Count == 2 && combine.OnBoardCrewList.Count == 1);

                Assert.Equal("W9", combine.UnSyncedCrewList.Single().WrkId);
                Assert.Equal("C2", combine.OnBoardCrewList.Single().CrewId);
                // Combine stays disabled until an office crew record is ticked.
                Assert.False(combine.CombineCommand.CanExecute(null));
                combine.FromOfficeCrewList[0].IsChecked = true;
                combine.FromOfficeCrewList[1].IsChecked = true;
                // Ticking C6 unticks C5, so only one office crew record is ticked at a time.
                Assert.False(combine.FromOfficeCrewList[0].IsChecked);

                combine.CombineCommand.Execute(null);
                // The confirmation is looked for among both the alerts and the shown dialogs.
                Assert.Contains(host.Dialogs.Alerts.Concat(host.Dialogs.Shown), a => a.Contains("CombineConfirmationDialogView"));
            }
        }

        [Fact]
        public async Task SelectAllTicksEveryOnboardCrewMemberAndAFutureSignOffDateOnAnyTickedOneIsRefused()
        {
            using (var host = new ModuleHost())
            {
                // One department and two crew members to sign off.
                host.Answer("GetOnboardDepartmentDetail", "[{\"Identifier\":\"D1\",\"Description\":\"Deck\"}]")
                    .Answer("GetCrewSignOffDetail", "[{\"CrewId\":\"C1\",\"FirstName\":\"Ann\"},{\"CrewId\":\"C2\",\"FirstName\":\"Bo\"}]");
                var signOff = new CrewSignOffDialogViewModel();
                signOff.HookContext(new NavigationContext("WorkAndRest", "CrewSignOffDialogView"));
                await signOff.OnNavigatedTo("V1");
                // The wait also needs IsBusy to be false, so select-all acts on the fully loaded
                // list.
                await ModuleHost.Until(() => signOff.OnboardCrewList != null && signOff.OnboardCrewList.Count == 2 && !signOff.IsBusy);

                // Select all is expected to tick every onboard row.
                signOff.IsSelectAllRecords = true;
                Assert.All(signOff.OnboardCrewList, c => Assert.True(c.IsChecked));
                // A sign-off date of tomorrow on a ticked row makes the save refuse with exactly
                // one alert, and nothing else is raised.
                signOff.OnboardCrewList[1].EndDate = DateTime.Today.AddDays(1);
                signOff.SaveCommand.Execute(null);
                Assert.Equal(new[] { "Sign off date cannot be greater than current date." }, host.Dialogs.Alerts);

                // Clearing select all unticks every row.
                signOff.IsSelectAllRecords = false;
                Assert.DoesNotContain(signOff.OnboardCrewList, c => c.IsChecked);
            }
        }

        [Fact]
        public async Task ANewCrewFormOpenedAgainFromTheHistorySearchHoldsOnlyWhatItShows()
        {
            using (var host = new ModuleHost())
            {
                var signOn = new CrewSignOnDialogViewModel();
                signOn.HookContext(new NavigationContext("WorkAndRest", "CrewSignOnDialogView"));
                await signOn.OnNavigatedTo("V1");
                var create = signOn.Items.OfType<SignOnCreateNewViewModel>().Single();
                // The crew form is added and filled, then the history search runs, and then
                // AddCrewCommand runs again to reopen the form.
                create.AddCrewCommand.Execute(null);
                create.SelectedGender = "Female";
                create.SelectedCountry = new Lookup { Identifier = "N1" };
                create.SelectedDepartment = new Lookup { Identifier = "D1", Description = "Deck" };
                create.HistoricalSearchCommand.Execute(null);

                create.AddCrewCommand.Execute(null);
                var crew = create.CrewMember.Single();
                // Whatever the reopened form shows, a value or null, must match the crew entry's
                // gender, nationality and department. This proves the entry holds nothing the form
                // does not show.
                Assert.Equal(new[] { create.SelectedGender, create.SelectedCountry?.Identifier, create.SelectedDepartment?.Identifier }, new[] { crew.Gender, crew.NatId, crew.DepId });
            }
        }

        [Fact]
        public async Task ADayWithoutErrorsDoesNotStopTheDailyCommitOfTheCommentTyped()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("CommitCrewDailyHours", "{}");
                var day = new DateTime(2026, 3, 10);
                var commit = new DailyCommitHoursDialogViewModel();
                commit.HookContext(new NavigationContext("WorkAndRest", "DailyCommitHoursDialogView"));
                // C1's day has two error hours and C2's day has none; both go into one commit.
                await commit.OnNavigatedTo(new List<CrewDailyHoursResponse>
                {
                    new CrewDailyHoursResponse { CrewId = "C1", CrewMonthHistory = new CrewMonthHistoryResponse { WktId = "K1", TransactionDate = day, CrewErrors = new List<CrewErrors> { new CrewErrors { HourCount = 2 } } } },
                    new CrewDailyHoursResponse { CrewId = "C2", CrewMonthHistory = new CrewMonthHistoryResponse { WktId = "K2", TransactionDate = day } }
                });

                // The comment arrives as a CommentAdded message keyed to the selected row's
                // history, standing in for the comment dialog.
                Messenger.Default.Send(new Dictionary<string, object> { { "CrewMonthHistoryParameter", commit.SelectedCrewDailyHours.CrewHoursStatHistory }, { "Comment", "Drill overran" } }, "CommentAdded");
                commit.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // The commit sends both crew members in order: C1 with the comment typed and C2
                // with none. The day without errors does not stop the commit.
                Assert.Equal(new[] { "Drill overran", null }, JArray.Parse(host.BodyOf("CommitCrewDailyHours")).Select(d => (string)d["Comment"]));
                Assert.Equal("Information: Crew hours committed successfully.", host.Dialogs.Alerts.Single());
            }
        }

        [Fact]
        public async Task CommentsSavedForADayLeaveItsRowDirtyOnlyWhenTheUserHadEditedIt()
        {
            using (var host = new ModuleHost())
            {
                // Today's date in the answer's JSON format, so the loaded row falls on the
                // FromDate passed below.
                var day = DateTime.Today.ToString("yyyy-MM-dd") + "T00:00:00";
                host.Answer("GetCrewDailyHoursDetail", "{\"Result\":[{\"WrkId\":\"W1\",\"CrewId\":\"C1\",\"CrewMonthHistory\":{\"WrkId\":\"W1\",\"TransactionDate\":\"" + day + "\",\"Status\":\"Pending\"}}],"
                    + "\"TotalPages\":1,\"TotalRecords\":1,\"PageSize\":200,\"PageNumber\":1}");
                var daily = new CrewDailyHoursViewModel();
                daily.HookContext(new NavigationContext("WorkAndRest", "CrewDailyHoursView"));
                await daily.OnNavigatedTo(new Dictionary<string, object> { { "SelectedVessel", new ManagementVesselDetail { VesselId = "V1", VesselName = "Aurora" } }, { "FromDate", DateTime.Today } });
                // The wait needs the single row loaded and the screen no longer busy before
                // messages are sent.
                await ModuleHost.Until(() => daily.CrewDailyHoursList.Count == 1 && !daily.IsBusy);
                var row = daily.CrewDailyHoursList.Single().CrewHoursStatHistory;

                // A comment for today with WktId K1 updates the row's WktId but must leave it
                // clean, since the user had not edited it.
                Messenger.Default.Send(new List<TransactionComments> { new TransactionComments { WktId = "K1", TransactionDate = DateTime.Today, TransactionComment = "Engine breakdown" } }, "CommentAdded");
                Assert.Equal("K1", row.WktId);
                Assert.False(row.IsDirty);

                // Editing an hour makes the row dirty, and the next comment must not clear that.
                row.HourCount10 = 2;
                Messenger.Default.Send(new List<TransactionComments> { new TransactionComments { WktId = "K2", TransactionDate = DateTime.Today, TransactionComment = "Engine breakdown" } }, "CommentAdded");
                // Read before Cleanup so the value checked is the one the comment message left.
                var isDirty = row.IsDirty;
                daily.Cleanup();
                Assert.Equal("K2", row.WktId);
                Assert.True(isDirty);
            }
        }

        [Fact]
        public async Task AVesselWithoutCrewLeavesNoCrewMemberOfTheVesselChosenBeforeToSignIn()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselCrewMembers", "[{\"CrewId\":\"C1\",\"FirstName\":\"Ann\",\"DateOfBirth\":\"1990-04-12T00:00:00\"}]");
                var login = new WorkAndRestLoginViewModel();
                login.HookContext(new NavigationContext("WorkAndRest", "WorkAndRestLoginView"));
                await login.OnNavigatedTo(null);
                login.VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V1", VesselName = "Aurora" }));
                await ModuleHost.Until(() => login.VesselCrewList != null);
                login.SelectedVesselCrew = login.VesselCrewList.Single();
                login.CrewDateOfBirth = new DateTime(1990, 4, 12);

                // The second vessel has no crew. Replacing the answer before choosing the vessel
                // makes its crew request return the empty list.
                host.Answer("GetVesselCrewMembers", "[]");
                login.VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V2", VesselName = "Borealis" }));
                // The wait matches V2's crew request and IsBusy being false, so the reload has
                // finished.
                await ModuleHost.Until(() => host.Requests.Any(r => r.PathAndQuery.EndsWith("GetVesselCrewMembers?vesselId=V2")) && !login.IsBusy);

                // The crew member picked for V1 must not stay selected, and login is disabled.
                Assert.Null(login.SelectedVesselCrew);
                Assert.False(login.LoginCommand.CanExecute(null));
            }
        }

        [Fact]
        public async Task ARangeWithoutDrillsListsNoDrillOfTheRangeChosenBefore()
        {
            using (var host = new ModuleHost())
            {
                // The answer depends on the request body: a range whose FromDate falls on the 10th
                // gets the Fire drill, and any other start gets none.
                host.Answer("GetDrillsBetweenDates", body => ((DateTime)JObject.Parse(body)["FromDate"]).Day == 10 ? "[{\"DrillHistoryId\":\"H1\",\"DrillName\":\"Fire\"}]" : "[]");
                var import = new ImportDrillDialogViewModel();
                import.HookContext(new NavigationContext("WorkAndRest", "ImportDrillDialogView"));
                await import.OnNavigatedTo("V1");
                import.FromDate = new DateTime(2026, 3, 10);
                import.ToDate = new DateTime(2026, 3, 10);
                await ModuleHost.Until(() => import.DrillList != null);

                import.FromDate = new DateTime(2026, 3, 9);
                // Moving the start to the 9th gets the empty answer, and the list is expected back
                // to null rather than an empty list.
                await ModuleHost.Until(() => import.DrillList == null);

                Assert.Null(import.DrillList);
            }
        }

        [Fact]
        public async Task ADrillWithoutDatesOfItsOwnIsImportedForTheRangeChosen()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetDrillsBetweenDates", "[{\"DrillHistoryId\":\"H1\",\"DrillName\":\"Fire\"}]")
                    .Answer("GetDCVesselReportedHistoryDetail", "{\"VdhId\":\"D1\",\"Title\":\"Fire\"}")
                    .Answer("SaveImportDrill", "{\"Result\":true}");
                var import = new ImportDrillDialogViewModel();
                import.HookContext(new NavigationContext("WorkAndRest", "ImportDrillDialogView"));
                await import.OnNavigatedTo("V1");
                import.FromDate = new DateTime(2026, 3, 10, 8, 0, 0);
                import.ToDate = new DateTime(2026, 3, 10, 10, 0, 0);
                await ModuleHost.Until(() => import.DrillList != null);
                import.SelectedDrill = import.DrillList.Single();
                // Selecting the drill loads its details and requests its participants, so the
                // import waits for both and for IsBusy to be false.
                await ModuleHost.Until(() => import.DrillDetails != null && host.Requests.Any(r => r.PathAndQuery.Contains("GetDrillCampaignParticipents")) && !import.IsBusy);

                import.ImportDrillCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                var saved = JObject.Parse(host.BodyOf("SaveImportDrill"));
                Assert.Equal("D1", (string)saved["VdhId"]);
                // The drill has no dates of its own, so the end of the chosen range, 10:00, is
                // saved as ToDate.
                Assert.Equal(new DateTime(2026, 3, 10, 10, 0, 0), (DateTime)saved["ToDate"]);
                // One alert is expected, ending with the import's success message.
                Assert.EndsWith("Drills imported successfully.", host.Dialogs.Alerts.Single());
            }
        }

        [Fact]
        public async Task ACrewEditTheServiceDoesNotSaveIsReportedAndTheScreenStaysOpenWithTheEdits()
        {
            using (var host = new ModuleHost())
            {
                // No answer is set for SaveCrewMemberDetail, so the save below is expected to
                // fail.
                host.Answer("GetCrewMemberForEdit", "{\"CrewId\":\"C1\",\"FirstName\":\"Ann\",\"Surname\":\"Lee\",\"DateOfBirth\":\"1990-04-12T00:00:00\",\"RnkId\":\"R1\",\"DepId\":\"D1\",\"NatId\":\"N1\","
                    + "\"StartDate\":\"2026-01-05T00:00:00\",\"EndDate\":\"2026-07-05T00:00:00\"}");
                var context = new NavigationContext("WorkAndRest", "EditCrewDialogView");
                var edit = new EditCrewViewModel();
                edit.HookContext(context);
                await edit.OnNavigatedTo("C1");
                await ModuleHost.Until(() => edit.CrewDetails != null);

                edit.CrewDetails.Surname = "Lee-Park";
                edit.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // The failure is reported, the dialog stays open, the edit is kept and Save can
                // run again.
                Assert.EndsWith("The crew details updation failed.", host.Dialogs.Alerts.Single());
                Assert.False(context.IsClosed);
                Assert.Equal("Lee-Park", edit.CrewDetails.Surname);
                Assert.True(edit.SaveCommand.CanExecute(null));
            }
        }

        [Fact]
        public async Task AnActiveCrewMemberWithoutASignOffDateOpensWithTheirSignOnDateInTheFilter()
        {
            using (var host = new ModuleHost())
            {
                // The month history answer is an empty object; only the filter and the appraisal
                // flag are checked.
                host.Answer("GetCrewMonthHistory", "{}");
                var crew = new WorkAndRestCrewViewModel();
                crew.HookContext(new NavigationContext("WorkAndRest", "WorkAndRestCrewView"));
                // An active crew member with a start date and no end date, on vessel V1.
                await crew.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "CrewDetails", new VesselCrewMember { CrewId = "C1", WrkId = "W1", FirstName = "Ann", Surname = "Lee", IsActive = true, StartDate = new DateTime(2026, 1, 5) } },
                    { "SelectedVessel", new ManagementVesselDetail { VesselId = "V1", VesselName = "Aurora" } }
                });
                // Self appraisal is expected to be shown for an active crew member, and the wait
                // ends when it is.
                await ModuleHost.Until(() => crew.IsSelfAppraisalVisible);

                Assert.True(crew.IsSelfAppraisalVisible);
                // The filter's sign-on date is the crew member's start date, and the sign-off date
                // stays null because there is no end date.
                Assert.Equal(new DateTime(2026, 1, 5), crew.WorkAndRestFilterView.CrewSignOnDate);
                Assert.Null(crew.WorkAndRestFilterView.CrewSignOffDate);
            }
        }
    }
}
