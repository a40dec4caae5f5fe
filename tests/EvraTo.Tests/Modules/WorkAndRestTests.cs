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
                host.Answer("GetVesselCrewMembers", "[{\"CrewId\":\"C1\",\"FirstName\":\"Ann\",\"DateOfBirth\":\"1990-04-12T00:00:00\"}]");
                var login = new WorkAndRestLoginViewModel();
                login.HookContext(new NavigationContext("WorkAndRest", "WorkAndRestLoginView"));
                await login.OnNavigatedTo(null);
                login.VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "V1", VesselName = "Aurora" }));
                await ModuleHost.Until(() => login.VesselCrewList != null);

                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetVesselCrewMembers?vesselId=V1"));
                login.SelectedVesselCrew = login.VesselCrewList.Single();
                login.CrewDateOfBirth = new DateTime(1990, 4, 13);
                login.LoginCommand.Execute(null);
                Assert.True(login.IsLoginFailed);
                Assert.Empty(host.Dialogs.Alerts);

                login.CrewDateOfBirth = new DateTime(1990, 4, 12, 15, 0, 0);
                login.LoginCommand.Execute(null);
                // The tests load no views, so the navigation names the crew view it was asked to open.
                Assert.Contains("WorkAndRest.WorkAndRestCrewView", Assert.Single(host.Dialogs.Alerts));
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
                leave.FromDate = new DateTime(2026, 3, 10, 8, 10, 0);
                leave.ToDate = new DateTime(2026, 3, 10, 10, 5, 0);
                leave.Remarks = "Fever";
                Assert.Equal(2.5m, leave.TotalHours);

                leave.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                var saved = JObject.Parse(host.BodyOf("SaveMedicalLeave"));
                Assert.Equal(new[] { 8.0, 8.5, 9.0, 9.5, 10.0 }, saved["HourOfDayList"].Select(h => ((DateTime)h["ValueDate"]).TimeOfDay.TotalHours));
                Assert.False((bool)saved["HasMultipleDays"]);
                Assert.Equal(new[] { "Success: Medical leave saved successfully." }, host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task TheVarianceReportsOpenForTheChosenVesselAndTheSeafarersDay()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselHeaderDetail", "{\"Name\":\"Aurora\"}");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("WorkAndRest", null));
                views.RegisterView<object, VarianceReportViewModel>("WorkAndRest", "VarianceReportView");
                views.RegisterView<object, HoursVarianceReportDialogViewModel>("WorkAndRest", "HoursVarianceReportDialogueView");
                var context = new NavigationContext("WorkAndRest", "WorkAndRestAdminView");
                var navigation = ServiceLocator.Current.GetInstance<IModuleNavigationService>().WorkAndRest;

                navigation.WorkAndRestVarianceReport(context, "V1");
                navigation.WorkAndRestHoursVarianceReport(context, "Ann Lee", new CrewMonthHistoryResponse { RankDescription = "AB", RegimeName = "Watch" });

                Assert.Equal(new[] { "WorkAndRest/VarianceReportView", "WorkAndRest/HoursVarianceReportDialogueView" }, host.Dialogs.Shown);
                var report = (VarianceReportViewModel)views.CreateViewModel("WorkAndRest", "VarianceReportView", context, host.Dialogs.ShownParameters[0]);
                var day = (HoursVarianceReportDialogViewModel)views.CreateViewModel("WorkAndRest", "HoursVarianceReportDialogueView", context, host.Dialogs.ShownParameters[1]);
                await ModuleHost.Until(() => report.VesselName == "Aurora" && !report.IsBusy && day.Rank != null && !day.IsBusy);

                Assert.Contains(host.Requests, r => r.PathAndQuery.Contains("GetVesselHeaderDetail") && r.PathAndQuery.Contains("V1"));
                Assert.Equal("Aurora", report.VesselName);
                Assert.Equal("Ann Lee", day.SeafarerName);
                Assert.Equal("AB", day.Rank);
            }
        }
    }
}
