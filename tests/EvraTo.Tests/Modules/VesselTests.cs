/*
 * Exercises vessel module view models against a ModuleHost that is given canned JSON answers per
 * service method and whose requests, bodies and alerts the tests read back. The asynchronous tests
 * first set the answers, then open the view model through HookContext and OnNavigatedTo or a
 * constructor, and then drive a property or command. They poll with ModuleHost.Until before
 * asserting on the request sent or the state reached. The two trials tests share the Trials answer
 * and the OpenTrials helper, and a second Refresh for the same vessel is how a saved trial id is
 * picked up. The synchronous tests check values the view models derive by themselves: relative
 * wind, speed over ground and the not-deleted tank totals. The e-form test touches state shared by
 * the process, a file in the working folder and the certificate callback, and restores both in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement.ManageFleet;
using EvraTo.Framework.Vessel.ViewModels.Start.Crew;
using EvraTo.Framework.Vessel.ViewModels.Start.DaughterCraft.CraftMovement;
using EvraTo.Framework.Vessel.ViewModels.Start.Eforms;
using EvraTo.Framework.Vessel.ViewModels.Start.Performance;
using EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;
using VesselManageFleetDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.VesselManageFleetDetailViewModel;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 033: a vessel's main engine trials and a trial run's relative wind, the crew member editor and the crew
    /// history search, a daughter craft's move, and the overlap check of an edited mapped fleet.
    /// </summary>
    public class VesselTests
    {
        /// <summary>
        /// Two trials in a fixed order, T1 then T2. This lets the tests tell the default first
        /// selection apart from a selection carried in by message.
        /// </summary>
        private const string Trials = "[{\"PerformanceTrialId\":\"T1\",\"TrialType\":\"Shop\"},{\"PerformanceTrialId\":\"T2\",\"TrialType\":\"Sea\"}]";

        /// <summary>
        /// Builds the trials tab for vessel V1 and runs Refresh once, which sends the trials
        /// request. The vessel is handed back through out so a test can refresh the same tab for
        /// the same vessel again.
        /// </summary>
        private static PerformanceTrialViewModel OpenTrials(out VesselPreviewViewModel vessel)
        {
            var context = new NavigationContext("Vessel", "MainEnginePerformanceStartView");
            var tab = new PerformanceTrialViewModel(context);
            vessel = new VesselPreviewViewModel(new VesselPreview { Id = "V1", Name = "Aurora" }, context);
            tab.Refresh(vessel);
            return tab;
        }

        [Fact]
        public async Task TheTrialsTabListsTheVesselsTrialsWithTheFirstSelected()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetMainEngineTrialsList", Trials);
                var tab = OpenTrials(out _);
                var list = tab.PerformanceList;
                // The wait ends when the captured list picks its selection after the answer
                // arrives.
                await ModuleHost.Until(() => list.SelectedItem != null);

                // The vessel id goes in the query string, and the list keeps the answer's order,
                // T1 before T2.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetMainEngineTrialsList?vesselId=V1"));
                Assert.Equal(new[] { "T1", "T2" }, list.Select(i => i.Entity.PerformanceTrialId));
                Assert.Equal("T1", list.SelectedItem.Entity.PerformanceTrialId);
                tab.Cleanup();
            }
        }

        [Fact]
        public async Task ASavedTrialIsSelectedWhenTheTrialsTabIsShownAgain()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetMainEngineTrialsList", Trials);
                var tab = OpenTrials(out var vessel);
                await ModuleHost.Until(() => tab.PerformanceList.SelectedItem != null);

                // The saved trial id is sent on RefreshTrialIdToken before the tab refreshes. The
                // second Refresh is what is expected to apply it.
                Messenger.Default.Send("T2", "RefreshTrialIdToken");
                tab.Refresh(vessel);
                // PerformanceList is read again after the second Refresh, so the wait and the
                // asserts look at the list the tab now holds.
                var list = tab.PerformanceList;
                await ModuleHost.Until(() => list.SelectedItem != null);

                Assert.Equal("T2", list.SelectedItem.Entity.PerformanceTrialId);
                // T2 is selected instead of the first trial, and SelectedTrialId is expected to be
                // cleared once the saved trial has been selected.
                Assert.Null(list.SelectedTrialId);
                tab.Cleanup();
            }
        }

        [Fact]
        public void ATrialRunWithTheWindDeadAheadGetsItsRelativeWindSpeed()
        {
            using (new ModuleHost())
            {
                // The sea condition detail list is empty, so the run's parameters start blank and
                // take only the values set below.
                var run = new SeaConditionRunViewModel(new NavigationContext("Vessel", "PerformanceDialogView"), new List<VesselPerformanceTrialSeaConditionDetail>());

                run.WindSpeed.ParameterValue = 5;
                run.SpeedOverGround.ParameterValue = 10;
                // The direction is set last, and the relative wind is expected to be recomputed
                // from all three values. The head-on sum of about 19.7 knots is expected to come
                // out as a whole 20.
                run.WindDirection.ParameterValue = 0;

                // 5 m/s is 9.7 knots, met head on at 10 knots over ground.
                Assert.Equal(20m, run.RelativeWindSpeed.ParameterValue);
            }
        }

        [Fact]
        public async Task EditingACrewMemberOpensWithTheirNationalityDepartmentAndRankChosen()
        {
            using (var host = new ModuleHost())
            {
                // There are two nationalities and two departments, and the crew record picks the
                // second of each (IND, D2). Both being selected shows the editor matched the
                // record's ids rather than taking the first entry.
                host.Answer("GetNationalities", "[{\"Identifier\":\"GBR\",\"Description\":\"British\"},{\"Identifier\":\"IND\",\"Description\":\"Indian\"}]")
                    .Answer("GetDepartmentList", "[{\"Identifier\":\"D1\",\"Description\":\"Deck\"},{\"Identifier\":\"D2\",\"Description\":\"Engine\"}]");
                var crew = new AddEditCrewViewModel();
                crew.HookContext(new NavigationContext("Vessel", "AddEditCrewView"));
                // The parameters carry the vessel, edit mode and the crew record whose NatId,
                // DepId and RnkId the editor must select once navigation has finished.
                await crew.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "VesselId", "V1" },
                    { "IsEditMode", true },
                    { "CrewDetails", new CrewServiceDetailResponse { NatId = "IND", DepId = "D2", RnkId = "R7", RankDescription = "Oiler" } }
                });

                // The department request body must ask only for departments used in marine, with
                // IsUsedInMarine set to true.
                Assert.True((bool)JObject.Parse(host.BodyOf("GetDepartmentList"))["IsUsedInMarine"]);
                Assert.Equal("Edit Crew", crew.Title);
                Assert.Equal("IND", crew.SelectedCountry.Identifier);
                Assert.Equal("D2", crew.SelectedDepartment.Identifier);
                // The rank lookup is expected to be filtered by the chosen department, so its
                // DepartmentId follows D2, and rank R7 is then selected from that lookup.
                Assert.Equal("D2", crew.RankLookup.DepartmentId);
                Assert.Equal("R7", crew.SelectedRank.Entity.RankId);
            }
        }

        [Fact]
        public async Task ACrewHistorySearchByNameWithNoDepartmentListsTheCrewFound()
        {
            using (var host = new ModuleHost())
            {
                // The history answer holds one crew member; the wait below ends when the office
                // list holds it.
                host.Answer("GetCrewMemberFromHistory", "[{\"FirstName\":\"Ann\",\"LastName\":\"Lee\"}]");
                var crewList = new CrewListTabViewModel();
                crewList.HookContext(new NavigationContext("Vessel", "CrewListTabView"));
                // The tab opens with no parameter. The vessel and both names are set afterwards,
                // before the search runs.
                await crewList.OnNavigatedTo(null);
                // The vessel is a menu item of type Vessel, and its Identifier V1 is what the
                // search body must carry as VesId.
                crewList.SelectedVessel = new UserMenuItem { Identifier = "V1", UserMenuItemType = UserMenuItemType.Vessel };
                crewList.SearchFirstName = "Ann";
                crewList.SearchLastName = "Lee";

                crewList.SearchCommand.Execute(null);
                await ModuleHost.Until(() => crewList.OfficeList.Count == 1);

                var sent = JObject.Parse(host.BodyOf("GetCrewMemberFromHistory"));
                Assert.Equal("V1", (string)sent["VesId"]);
                Assert.Equal("Lee", (string)sent["LastName"]);
                // No department was chosen, so DepId must be sent as null rather than as an empty
                // or default id.
                Assert.Null((string)sent["DepId"]);
                Assert.Equal("Ann", crewList.OfficeList.Single().Entity.FirstName);
            }
        }

        [Fact]
        public async Task ADaughterCraftMovedToAWorkshopIsSavedAsAWorkshopAssignment()
        {
            using (var host = new ModuleHost())
            {
                // The craft details answer fixes DC1 and its start. The movement update answer
                // returns a result id for the save.
                host.Answer("GetDaughterCraftDetails", "{\"CraftId\":\"DC1\",\"StartDate\":\"2026-01-01T00:00:00\"}")
                    .Answer("UpdateMovementDetails", "{\"Result\":\"M1\"}");
                var move = new UpdateCraftMovementDialogViewModel();
                move.HookContext(new NavigationContext("Vessel", "UpdateCraftMovementDialogView"));
                await move.OnNavigatedTo(new VesselListParameter { VesselId = "V1" });
                // The choices below are made only after the dialog has loaded the craft for vessel
                // V1.
                await ModuleHost.Until(() => move.DaughterCraftDetails?.CraftId == "DC1");
                // "Moving to Workshop", picked over the dialog's default of a mother vessel.
                move.SelectedMovementReason = "GLAS00000545";
                // W1 is the destination, wrapped in a lookup view model that uses the dialog's own
                // navigation context.
                move.SelectedVessel = new VesselLookupForCraftResponseViewModel(new VesselLookupForCraftResponse { VesselId = "W1" }, move.NavigationContext);
                move.Remarks = "Hull repairs";
                // Start and end are the same day, and both are set after the load.
                move.EndDate = move.StartDate = new DateTime(2026, 3, 1);

                move.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("UpdateMovementDetails") != null);

                // The assignment sits in the body's nested UnassignedCraftRequest. The movement
                // reason chosen above is expected to arrive there under a different
                // assignment-type code, and that mapping is what this test pins.
                var assignment = JObject.Parse(host.BodyOf("UpdateMovementDetails"))["UnassignedCraftRequest"];
                Assert.Equal("W1", (string)assignment["AssignedToVesId"]);
                Assert.Equal("GLAS00000543", (string)assignment["VlkIdAssignemntType"]);
            }
        }

        [Fact]
        public async Task AnOpenEndedFleetStartingBeforeAnOpenEndedMappedFleetIsRefused()
        {
            using (var host = new ModuleHost())
            {
                var sent = new List<VesselManageFleetDetailViewModel>();
                // The list itself is the recipient, so one Unregister at the end removes the
                // handler. A save that passed the overlap check would send the new fleet on the
                // token ending in the parent id P1.
                Messenger.Default.Register<VesselManageFleetDetailViewModel>(sent, "MapNewServiceFleetP1", sent.Add);
                var editor = new EditMappedFleetViewModel();
                editor.HookContext(new NavigationContext("Vessel", "EditMappedFleetView"));
                // Both fleets have a FromDate and no end, so each is open-ended. South is the
                // fleet being edited; North is already mapped from a later start.
                await editor.OnNavigatedTo(new VesselListParameter
                {
                    VesselId = "V1",
                    ParentId = "P1",
                    CurrentMappedFleet = new VesselManageFleetDetail { FltId = "F1", FleetName = "South", FromDate = new DateTime(2026, 1, 1) },
                    MappedFleets = new List<VesselManageFleetDetail> { new VesselManageFleetDetail { FltId = "F2", FleetName = "North", FromDate = new DateTime(2026, 6, 1) } }
                });
                // Moving the new start one month on still leaves it before North's start and
                // without an end. The two open ranges therefore overlap, and the save must be
                // refused.
                editor.NewFleet.FromDate = new DateTime(2026, 2, 1);

                editor.SaveCommand.Execute(null);

                // Refused means nothing was sent on the fleet token, and an alert names the
                // clashing fleet.
                Assert.Empty(sent);
                Assert.Contains(host.Dialogs.Alerts, a => a.Contains("overlapping for the mapped fleet 'North'"));
                Messenger.Default.Unregister(sent);
                editor.Cleanup();
            }
        }

        [Fact]
        public void AMonthlyReportOfAVesselThatLayAtOnePositionGetsASpeedOverGroundOfNought()
        {
            using (new ModuleHost())
            {
                // A report opened for edit: twelve hours at anchor, 2 degrees 30' N, 0 degrees 0' E, the end position still to enter.
                var report = new EvraTo.Framework.Common.Module.ViewModel.VesselComponentPerformance.VesselPerformanceViewModel(new EvraTo.Contracts.DtoClasses.VesselPerformance
                {
                    PerformanceId = "P1",
                    StartTime = new DateTime(2026, 3, 1, 8, 0, 0),
                    EndTime = new DateTime(2026, 3, 1, 20, 0, 0),
                    StartLatitudeDegrees = 2, StartLatitudeMinutes = 30, StartLatitudeDirection = "N",
                    StartLongitudeDegrees = 0, StartLongitudeMinutes = 0, StartLongitudeDirection = "E"
                }, new NavigationContext("Vessel", "MonthlyPerformanceTabView"));

                // The end position is set equal to the start, one field at a time. A distance of
                // nought over the report's twelve hours gives the expected speed of 0.
                report.EndLatitudeDegrees = 2;
                report.EndLatitudeMinutes = 30;
                report.EndLongitudeDegrees = 0;
                report.EndLongitudeMinutes = 0;

                Assert.Equal(0m, report.SpeedOverGround);
            }
        }

        [Fact]
        public void ACargoTankDeletedAndThenRestoredCountsItsVolumeWeightAndBarrelsAgain()
        {
            using (new ModuleHost())
            {
                var tank = new EvraTo.Framework.Common.Module.ViewModelBase.VesselCargoTankCapacityViewModel(
                    new EvraTo.Contracts.DtoClasses.VesselCargoTankCapacity { TankName = "No. 1 centre", Volume = 100f, Weight = 85f, Barrels = 629m },
                    new NavigationContext("Vessel", "CargoTabView"));

                // Deleting the tank zeroes its not-deleted figures, shown here for volume.
                tank.IsDeleted = true;
                Assert.Equal(0f, tank.VolumeNotDeleted);
                // Restoring must bring each figure back from the tank's own values: volume 100,
                // weight 85 and barrels 629.
                tank.IsDeleted = false;

                Assert.Equal(100f, tank.VolumeNotDeleted);
                Assert.Equal(85f, tank.WeightNotDeleted);
                Assert.Equal(629m, tank.BarrelsNotDeleted);
            }
        }

        /// <summary>
        /// An e-form read from the forms folder with the self-signed certificate bypass set leaves the certificate
        /// check of the program's later connections as it was.
        /// </summary>
        [Fact]
        public async Task AnEformReadFromTheFormsFolderLeavesTheCertificateCheckOfLaterConnectionsAsItWas()
        {
            // The editor joins the folder and the form's name with a backslash.
            const string template = ".\\Checklist.pdf";
            using (var host = new ModuleHost())
            {
                // A blank one-page PDF is saved at the path the editor is expected to open, in the
                // working folder.
                var pdf = new PdfSharp.Pdf.PdfDocument();
                pdf.AddPage();
                pdf.Save(template);
                try
                {
                    var eform = new EformAddEditViewModel();
                    eform.HookContext(new NavigationContext("Vessel", "EformAddEditView"));
                    // View mode with a history id opens an existing form for reading, and
                    // ReloadEformsHandler is passed as null.
                    await eform.OnNavigatedTo(new Dictionary<string, object>
                    {
                        { "VesselId", "V1" }, { "VesselName", "Aurora" }, { "EformTemplate", new EformTemplate { FormName = "Checklist.xft" } },
                        { "EformHistory", new EformHistory { EformHistoryId = "H1" } }, { "ReloadEformsHandler", null }, { "IsInViewMode", true }, { "UserName", "user" }
                    });

                    // No alert and a loaded document show the form was found and read.
                    Assert.Empty(host.Dialogs.Alerts);
                    Assert.NotNull(eform.PDFDocument);
                    // ServicePointManager.ServerCertificateValidationCallback applies to every
                    // later connection in the process, so after the load it must be null.
                    Assert.Null(System.Net.ServicePointManager.ServerCertificateValidationCallback);
                }
                finally
                {
                    // Runs even when an assert fails. It resets the process-wide callback and
                    // deletes the PDF so neither carries over into other tests.
                    System.Net.ServicePointManager.ServerCertificateValidationCallback = null;
                    System.IO.File.Delete(template);
                }
            }
        }
    }
}
