/*
 * Tests the hazardous occurrences screens one at a time, each against its own ModuleHost with
 * canned answers to the service calls that screen makes. Most tests navigate a view model and then
 * inspect what the host recorded: the request body or path, the alerts shown through its dialogs,
 * or the lists the view model loaded. Results that travel as messages are caught by registering on
 * the default Messenger under the parent id and unregistering afterwards with the same token.
 * Several tests load or pick twice to check that the second round replaces, rather than adds to or
 * keeps, what the first round set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.HazOcs.ViewModel.Data.Start.Summary;
using EvraTo.Framework.HazOcs.ViewModel.Start.AddHazOcc;
using EvraTo.Framework.HazOcs.ViewModel.Start.Manage;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs.ViewModel.Start;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 018: the hazardous occurrences reported on a vessel, opened for a period; choosing a new report's type; reopening a report, mapping it to a parent, the reports linked to it and pending actions;
    /// the exposure hours of a vessel's period (001).
    /// </summary>
    public class HazOcsTests
    {
        [Fact]
        public async Task TheListShowsTheVesselsReportsOfThePeriodWithTheFirstSelected()
        {
            using (var host = new ModuleHost())
            {
                // Two reports come back in one page and in this order. The list must keep that
                // order and select the first one.
                host.Answer("GetHazOccPreviewPaged", "{\"Result\":[{\"Identifier\":\"H1\",\"ReportTitle\":\"Slip on deck\"},{\"Identifier\":\"H2\",\"ReportTitle\":\"Fuel spill\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}");
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("HazOcs", "HazOcsStartView"));
                // The filter's start date must reach both the request and the screen's FromDate.
                var period = new IncidentFilter { VesselIds = new List<string> { "V1" }, StartDateTime = new DateTime(2026, 1, 1), EndDateTime = new DateTime(2026, 6, 30) };
                await start.OnNavigatedTo(new HazOcsParameter { IncidentFilter = period });
                var reports = (StartItemsViewModel)start.SideList;
                // The list loads after OnNavigatedTo returns, so the test waits for both rows.
                await ModuleHost.Until(() => reports.Count() == 2);

                // The service body wraps the filter under requestParameter.
                var request = JObject.Parse(host.BodyOf("GetHazOccPreviewPaged"))["requestParameter"];
                Assert.Equal("V1", (string)request["VesselId"]);
                Assert.Equal(new DateTime(2026, 1, 1), (DateTime)request["StartDate"]);
                Assert.Equal(new DateTime(2026, 1, 1), start.FromDate);
                Assert.Equal(new[] { "Slip on deck", "Fuel spill" }, reports.Select(r => r.Entity.ReportTitle));
                Assert.Equal("H1", reports.SelectedItem.Entity.Identifier);
            }
        }

        [Fact]
        public async Task AClosedReportIsReopenedOnlyToAChosenStageAndItsListIsToldSo()
        {
            using (var host = new ModuleHost())
            {
                // The report comes back with Closed status, which is what IsReportClosed reflects,
                // and the reopen call is answered as successful.
                host.Answer("GetHazOccReportDetail", "{\"ReportId\":\"H1\",\"StatusId\":\"" + HazOccReportStatus.Closed.GetKeyValue() + "\"}")
                    .Answer("ReopenHazOccReport", "{\"OperationSuccess\":true}");
                bool? told = null;
                var token = new object();
                // The listener is keyed by the parent id P1. told stays null until that message
                // arrives, and its bool value is not checked.
                Messenger.Default.Register<bool>(token, "P1", b => told = b);
                var reopen = new ReOpenReportViewModel();
                reopen.HookContext(new NavigationContext("HazOcs", "ReOpenReportView"));
                await reopen.OnNavigatedTo(new HazOcsParameter { ReportId = "H1", ParentId = "P1", VesselId = "V1" });

                Assert.True(reopen.IsReportClosed);
                Assert.False(reopen.IsOriginalReport);
                reopen.Incident.ReopenComments = "Witness statement missing";
                // With comments entered but no stage chosen, the save stops at this single alert.
                reopen.SaveCommand.Execute(null);
                Assert.Equal("Error: Reopen status can not bLank.", host.Dialogs.Alerts.Single());

                // Choosing the report and office review stage lets the save through. The request
                // must then carry OfficeReview's key as StatusId along with the comments.
                reopen.IsReportAndOfficeReview = true;
                reopen.SaveCommand.Execute(null);
                // The message follows the asynchronous save, so the test waits for it before
                // unregistering the token.
                await ModuleHost.Until(() => told != null);
                Messenger.Default.Unregister(token);

                var request = JObject.Parse(host.BodyOf("ReopenHazOccReport"));
                Assert.Equal(HazOccReportStatus.OfficeReview.GetKeyValue(), (string)request["StatusId"]);
                Assert.Equal("Witness statement missing", (string)request["ReopenComments"]);
                Assert.Equal("Information: Report Re-Opened successfully.", host.Dialogs.Alerts.Last());
            }
        }

        [Fact]
        public async Task AReportIsMappedToAnotherReportAsItsParentButNeverToItself()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("MapParentHazOccReport", "{\"OperationSuccess\":true,\"Result\":true}");
                var map = new MapParentDialogViewModel();
                map.HookContext(new NavigationContext("HazOcs", "MapParentDialogView"));
                // The dialog is opened for H2, the child report being mapped.
                await map.OnNavigatedTo(new HazOccPreviewResponseViewModel(new HazOccPreviewResponse { Identifier = "H2", VesselId = "V1" }, map.NavigationContext));
                // Each call puts a lookup item for the given id into the selection and saves, as
                // picking a report and pressing save would.
                Action<string> mapTo = id =>
                {
                    map.HazOccLookup.SelectedItem = new BaseScrollItem<hazOccLookupWrapper>(new hazOccLookupWrapper(new IncidentPreview { Identifier = id }));
                    map.SaveCommand.Execute(null);
                };

                // Choosing the report itself must raise the alert and send no
                // MapParentHazOccReport request at all.
                mapTo("H2");
                Assert.Equal("Error: Parent report cannot be the same as child report.", host.Dialogs.Alerts.Single());
                Assert.Empty(host.Requests.Where(r => r.PathAndQuery.Contains("MapParentHazOccReport")));

                mapTo("H1");
                // The second alert is the success message, so waiting on the alert count means the
                // save has finished.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Count == 2);
                // Both ids travel in the query string, the child first as incidentId and then the
                // parent.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("MapParentHazOccReport?incidentId=H2&parentIncidentId=H1"));
                Assert.Equal("Information: Parent report mapped successfully.", host.Dialogs.Alerts.Last());
            }
        }

        [Fact]
        public async Task AChildReportsLinkedReportsAreThoseOfItsParent()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetIncidentPreviewsChildren", "[{\"Identifier\":\"H2\"},{\"Identifier\":\"H3\"}]")
                    .Answer("GetHazOccLinkPaged", "{\"Result\":[{\"Identifier\":\"H1\"}],\"PageNumber\":1,\"PageSize\":1,\"TotalPages\":1,\"TotalRecords\":1}");
                var linked = new ViewRelatedEventsViewModel();
                linked.HookContext(new NavigationContext("HazOcs", "ViewRelatedEventsView"));
                // H2 is opened with H1 as its parent report.
                await linked.OnNavigatedTo(new HazOcsParameter { SelectedIncidentId = "H2", ParentReportId = "H1", VesselId = "V1" });
                await ModuleHost.Until(() => linked.ChildHazoccReports != null && linked.ParentReport != null);

                // Children are looked up by the parent id H1, not by the selected H2, so the list
                // holds H2 together with its sibling H3.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetIncidentPreviewsChildren?reportId=H1"));
                var request = JObject.Parse(host.BodyOf("GetHazOccLinkPaged"));
                // The linked reports are likewise asked for by H1, on vessel V1.
                Assert.Equal(new[] { "H1", "V1" }, new[] { (string)request["RequestEntity"]["IncidentReportId"], (string)request["RequestEntity"]["VesselId"] });
                Assert.Equal(new[] { "H2", "H3" }, linked.ChildHazoccReports.Select(r => r.Entity.Identifier));
                Assert.Equal("H1", linked.ParentReport.Entity.Identifier);
            }
        }

        [Fact]
        public async Task PendingActionsAreListedToTheEndOfTheLastDayAskedForOrOfToday()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHazOccPendingActions", "{\"Result\":[{\"ActionToBeTaken\":\"Fix rail\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}");
                // Each call opens a fresh screen over the same canned answer. The second check
                // relies on BodyOf returning the newer request body.
                Func<DateTime, Task<ViewPendingActionsViewModel>> open = async end =>
                {
                    var pending = new ViewPendingActionsViewModel();
                    pending.HookContext(new NavigationContext("HazOcs", "ViewPendingActionsView"));
                    await pending.OnNavigatedTo(new HazOcsParameter { VesselId = "V1", PopupTitle = "Pending Actions - Aurora", StartDate = new DateTime(2026, 1, 1), EndDate = end });
                    await ModuleHost.Until(() => pending.PendingActions?.Count() == 1);
                    return pending;
                };

                // An end time of 09:00 on the last day must be widened to 23:59:59 of that same
                // day.
                var listed = await open(new DateTime(2026, 3, 31, 9, 0, 0));
                var request = JObject.Parse(host.BodyOf("GetHazOccPendingActions"));
                Assert.Equal("V1", (string)request["VesselId"]);
                Assert.Equal(new DateTime(2026, 3, 31, 23, 59, 59), (DateTime)request["ToDate"]);
                Assert.Equal("Pending Actions - Aurora", listed.Title);
                Assert.Equal("Fix rail", listed.PendingActions.Single().Entity.ActionToBeTaken);

                // With no end date (the default DateTime), the end falls back to today: one second
                // before tomorrow's midnight, which is 23:59:59 today.
                await open(default(DateTime));
                Assert.Equal(DateTime.Today.AddDays(1).AddSeconds(-1), (DateTime)JObject.Parse(host.BodyOf("GetHazOccPendingActions"))["ToDate"]);
            }
        }

        [Fact]
        public async Task ANewReportTakesOneTypeAndIllnessIsOfferedOnlyWithMedicalAccess()
        {
            using (var host = new ModuleHost())
            {
                // Illness is answered first, under IllnessReport's key. It must be left out
                // because the parameter denies medical access.
                host.Answer("GetHazoccReportTypes", "[{\"Identifier\":\"" + HazOccReportType.IllnessReport.GetKeyValue() + "\",\"Description\":\"Illness\"},"
                    + "{\"Identifier\":\"T2\",\"Description\":\"Near Miss\"},{\"Identifier\":\"T3\",\"Description\":\"Accident\"}]");
                object chosen = null;
                var token = new object();
                Messenger.Default.Register<HazOccReportViewModel>(token, "P1", t => chosen = t);
                var add = new AddHazOccViewModel();
                add.HookContext(new NavigationContext("HazOcs", "AddHazOccView"));
                await add.OnNavigatedTo(new HazOcsParameter { ParentId = "P1", HasAccessToMedicalManager = false });

                Assert.Equal(new[] { "Near Miss", "Accident" }, add.IncidentTypes.Select(t => t.Description));
                // Nothing is checked yet, so Next is disabled.
                Assert.False(add.NextCommand.CanExecute(null));
                var nearMiss = add.IncidentTypes[0];
                // Checking Accident disables Near Miss, because a new report takes only one type.
                add.IncidentTypes[1].IsChecked = true;
                Assert.False(nearMiss.IsEnabled);
                // chosen is read without waiting, so the type is expected to reach the P1 listener
                // within Execute.
                add.NextCommand.Execute(null);
                Messenger.Default.Unregister(token);
                Assert.Equal("Accident", ((HazOccReportViewModel)chosen).Description);
            }
        }

        [Fact]
        public async Task AReportsLinkedClaimsAreListedOnceWhenItsLinksTabLoadsAgain()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetLinkedInsuranceClaims", "[{\"ClaimId\":\"C1\",\"VmaId\":\"M1\"},{\"ClaimId\":\"C2\",\"VmaId\":\"M2\"}]");
                var links = new EvraTo.Framework.HazOcs.ViewModel.Start.Links.HazoccLinksTabViewModel(new NavigationContext("HazOcs", "StartDetailView"), true);
                var report = new HazOccPreviewResponseViewModel(new HazOccPreviewResponse { Identifier = "H1", VesselId = "V1", VesselName = "Aurora" }, new NavigationContext("HazOcs", "StartDetailView"));
                // Each round calls Refresh again and waits until the claims call count reaches
                // that round and the tab is no longer busy.
                Func<int, Task> load = async times =>
                {
                    links.Refresh(report);
                    await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.EndsWith("/GetLinkedInsuranceClaims")) == times && !links.IsBusy);
                };

                await load(1);
                await load(2);

                // After two loads, each of the two claims appears once rather than twice.
                Assert.Equal(new[] { "C1", "C2" }, links.InsuranceClaimExplander.InsuranceClaims.Select(c => c.ClaimId));
            }
        }

        [Fact]
        public async Task FindingsLinkedToAReportsActionsAreListedOnceWhenItsLinksTabLoadsAgain()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHazoccActions", "[{\"IaeId\":\"A1\",\"ActionToBeTaken\":\"Fix rail\"}]")
                    .Answer("GetLinkedInspectionFindingDetails", "[{\"FindingId\":\"F1\",\"VmaId\":\"M1\"},{\"FindingId\":\"F2\",\"VmaId\":\"M2\"}]");
                var links = new EvraTo.Framework.HazOcs.ViewModel.Start.Links.HazoccLinksTabViewModel(new NavigationContext("HazOcs", "StartDetailView"), true);
                var report = new HazOccPreviewResponseViewModel(new HazOccPreviewResponse { Identifier = "H1", VesselId = "V1", VesselName = "Aurora" }, new NavigationContext("HazOcs", "StartDetailView"));
                // This uses the same two-round load as the claims test, counted on the findings
                // call.
                Func<int, Task> load = async times =>
                {
                    links.Refresh(report);
                    await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.EndsWith("/GetLinkedInspectionFindingDetails")) == times && !links.IsBusy);
                };

                await load(1);
                await load(2);

                // The findings are replaced on reload rather than appended, and LinksCount must
                // stay at 2 after the second load.
                Assert.Equal(new[] { "F1", "F2" }, links.LinkedFindings.Select(f => f.FindingId));
                Assert.Equal(2, links.LinksCount);
            }
        }

        [Fact]
        public async Task AnIllnessReportSwitchedToACrewMemberWithoutDocumentsKeepsNoneOfThePreviousPassportAndBook()
        {
            using (var host = new ModuleHost())
            {
                // The answer depends on which id the body holds. C1 has a passport and a seaman's
                // book, while any other id has no documents.
                host.Answer("GetOnboardCrewDetailById", body => body.Contains("\"C1\"")
                    ? "{\"CrewId\":\"C1\",\"Surname\":\"Smith\",\"Documents\":[{\"DocId\":\"Passport\",\"Number\":\"P1\"},{\"DocId\":\"SeamansBook\",\"Number\":\"B1\"}]}"
                    : "{\"CrewId\":\"C2\",\"Surname\":\"Jones\",\"Documents\":[]}");
                var illness = new CrewIllnessDetailViewModel(new NavigationContext("HazOcs", "StartDetailView"));
                Func<string, Task> pick = async crewId =>
                {
                    illness.CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(
                        new OnboardCrewSearchResponseViewModel(new EvraTo.Contracts.Custom.Vessel.OnboardCrewSearchResponse { CrewId = crewId }, illness.NavigationContext));
                    // The wait lasts until the screen has taken the new crew id and finished
                    // loading that member's details.
                    await ModuleHost.Until(() => illness.CrewId == crewId && !illness.IsBusy);
                };

                await pick("C1");
                Assert.Equal("P1", illness.PassportNumber);
                // Switching to C2, who lists no documents, must clear the numbers set for C1
                // instead of keeping them.
                await pick("C2");

                Assert.Equal("Jones", illness.CrewLastName);
                Assert.Null(illness.PassportNumber);
                Assert.Null(illness.BookNumber);
            }
        }

        [Fact]
        public async Task AVesselRefusedForMedicalReportsIsNotKeptOnANewIllnessReport()
        {
            using (var host = new ModuleHost())
            {
                // An empty attribute list is answered for the vessel, and picking V1 afterwards
                // brings up an alert.
                host.Answer("GetVesselSpecificAttributes", "[]");
                var add = new AddIllnessViewModel();
                add.HookContext(new NavigationContext("HazOcs", "AddIllnessView"));
                // An empty VesselId means no vessel is preset, so one is picked through the
                // lookup.
                await add.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "" }, { "ParentId", "P1" } });

                add.Report.VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(
                    new EvraTo.DataServices.Shared.Contracts.Common.ManagementVesselDetail { VesselId = "V1", VesselName = "Aurora" }));
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any() && !add.Report.IsBusy);

                // The refused pick must not remain as the report's VesselId.
                Assert.Null(add.Report.VesselId);
            }
        }

        [Fact]
        public async Task AnAccidentsStoredPpeIsMarkedDeletedWhenEveryItemIsUntickedAndSaved()
        {
            using (var host = new ModuleHost())
            {
                // Helmet is the only PPE lookup item, and the stored event already records it as
                // worn under X1.
                host.Answer("GetHazOccStatLookup", "[{\"Identifier\":\"P1\",\"Description\":\"Helmet\",\"LookupCode\":\"" + HazOccStatCodes.PPE.GetKeyValue() + "\"}]")
                    .Answer("GetAccidentEventDetails", "{\"PpesWorn\":[{\"IhaId\":\"X1\",\"IadId\":\"P1\",\"AttributeBitValue\":true}]}");
                var accident = new EvraTo.Framework.HazOcs.ViewModel.Start.EventDetails.AccidentOverviewViewModel(
                    new NavigationContext("HazOcs", "StartDetailView"), "H1", true, "V1", new IncidentCommon(null, null, null, null), null);
                // The stored PPE shows as selected once the details have loaded.
                await ModuleHost.Until(() => accident.SelectedPpesWorn?.Count == 1);

                // Unticking the only item leaves nothing selected. Saving must then keep the
                // stored record in the list but mark it deleted.
                accident.PPEWornLookup.Single().IsSelected = false;
                await accident.Save();

                Assert.True(accident.AccidentDetail.Entity.PpesWorn.Single().IsDeleted);
            }
        }

        [Fact]
        public async Task AClosureCommentEditLoadsTheReportsClosureQuestionsWhenTheSettingShowsThem()
        {
            using (var host = new ModuleHost())
            {
                // The global setting is switched on before navigation so that the screen shows
                // closure questions.
                CommonServiceLocator.ServiceLocator.Current.GetInstance<EvraTo.Framework.Common.Services.IModuleService>().GlobalSettings.VesselHazoccShowClosureQuestion = true;
                host.Answer("GetHazoccAttributeValues", "[{\"IadId\":\"Q1\",\"Description\":\"Was the crew debriefed?\"}]");
                var comments = new EvraTo.Framework.HazOcs.ViewModel.Data.Start.Accident.ManagerCommentsCompleteReportViewModel();
                comments.HookContext(new NavigationContext("HazOcs", "ManagerCommentsCompleteReportView"));
                await comments.OnNavigatedTo(new HazOcsParameter { ReportId = "H1", ParentReportId = "T1", VesselId = "V1", PopupTitle = "Closure Comment", HseqManagerClosureComments = "Done" });

                // The question values are requested with the report id H1 as ImrId, not with the
                // parent id T1.
                Assert.Equal("H1", (string)JObject.Parse(host.BodyOf("GetHazoccAttributeValues"))["ImrId"]);
                Assert.True(comments.ShowClosureQuestions);
                Assert.Equal("Q1", comments.ClosureQuestions.Single().Entity.IadId);
            }
        }

        [Fact]
        public async Task ACrewAccidentSwitchedToACrewMemberWithoutDocumentsKeepsNoneOfThePreviousPassportAndBook()
        {
            using (var host = new ModuleHost())
            {
                // This is the same switch as in the illness test, but here the document ids are
                // PassportNumber and SeamansBookNumber.
                host.Answer("GetOnboardCrewDetailById", body => body.Contains("\"C1\"")
                    ? "{\"CrewId\":\"C1\",\"Surname\":\"Smith\",\"Documents\":[{\"DocId\":\"PassportNumber\",\"Number\":\"P1\"},{\"DocId\":\"SeamansBookNumber\",\"Number\":\"B1\"}]}"
                    : "{\"CrewId\":\"C2\",\"Surname\":\"Jones\",\"Documents\":[]}");
                var context = new NavigationContext("HazOcs", "StartDetailView");
                var details = new EvraTo.Framework.HazOcs.ViewModel.Start.Personnel.CrewAccident.PersonalDetailsSubTabViewModel(context, true);
                details.Refresh(new HazOccPreviewResponseViewModel(new HazOccPreviewResponse { Identifier = "H1", VesselId = "V1" }, context));
                // The report's accident details must exist before a crew member is picked, because
                // each pick waits on AccidentDetails.CrewId.
                await ModuleHost.Until(() => details.AccidentDetails != null && !details.IsBusy);
                Func<string, Task> pick = async crewId =>
                {
                    details.CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(
                        new OnboardCrewSearchResponseViewModel(new EvraTo.Contracts.Custom.Vessel.OnboardCrewSearchResponse { CrewId = crewId }, context));
                    await ModuleHost.Until(() => details.AccidentDetails.CrewId == crewId && !details.IsBusy);
                };

                await pick("C1");
                // Both numbers are filled from C1's documents before the switch.
                Assert.Equal(new[] { "P1", "B1" }, new[] { details.AccidentDetails.PassportNumber, details.AccidentDetails.BookNumber });
                await pick("C2");

                Assert.Equal("Jones", details.AccidentDetails.CrewLastName);
                Assert.Null(details.AccidentDetails.PassportNumber);
                Assert.Null(details.AccidentDetails.BookNumber);
            }
        }

        [Fact]
        public async Task RefreshingACruiseVesselsExposureHoursWithItsStartDateClearedLeavesTheScreenNotBusy()
        {
            using (var host = new ModuleHost())
            {
                // The vessel's general type is one the cruise rule names, so its charters and cruises are read too.
                host.Answer("GetVesselPreviewById", "{\"Id\":\"V1\",\"Name\":\"Aurora\",\"VgtId\":\"G1\"}")
                    .Answer("GetVesAttributeLookupDetails", "[{\"VlkSetting\":\"<Response><VesselAttributeSpecific CalculationType=\\\"Cruise\\\" VesGenType=\\\"G1\\\" /></Response>\"}]")
                    .Answer("GetIncidentExposureHrsByVessel", "{}");
                var calc = new EvraTo.Framework.Common.Module.ViewModel.MECalcViewModel();
                calc.HookContext(new NavigationContext("Common", "MECalcView"));
                // The vessel's general type G1 matches the rule, so the screen treats it as a
                // passenger vessel.
                await calc.RefreshAsync(new HazOcsParameter { VesselId = "V1", StartDate = new DateTime(2026, 1, 1), EndDate = new DateTime(2026, 3, 31) });
                Assert.True(calc.IsPassengerVessel);

                // The edge case is a refresh run with the start date cleared. The command must
                // still finish with IsBusy false.
                calc.StartDateTime = null;
                calc.RefreshCalc.Execute(null);
                await ModuleHost.Until(() => !calc.IsBusy);

                Assert.False(calc.IsBusy);
            }
        }
    }
}
