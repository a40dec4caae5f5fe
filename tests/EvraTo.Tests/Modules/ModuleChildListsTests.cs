/*
 * Builds child view models the way their parent screens build them and drives them directly. The
 * engine log book's remarks tab is refreshed with a vessel day; it must flag the slot that has
 * default remarks and open the noted-condition dialog with them. A ledger consolidated entry must
 * disable its lines when select-all is turned on then off, and delete a line held in the grid's
 * selection. Two third-party collections must select and clear all rows through their flag. A
 * safety analysis risk-assessment tab must offer one unmap entry that removes the chosen
 * assessment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.TorvalixSafetyAnalysisDetails;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook;
using EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks;
using EvraTo.Framework.Ledger.ViewModel.Data;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Lists, menus and child tabs of the modules' screens that the screens read: each is made where its screen makes
    /// its other members and filled as the screen's code fills it.
    /// </summary>
    public class ModuleChildListsTests
    {
        [Fact]
        public async Task TheEngineLogBooksRemarksTabMarksTheTimeSlotsWithDefaultRemarksAndOpensTheirNotedCondition()
        {
            using (var host = new ModuleHost())
            {
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("EngineLogBook", null));
                views.RegisterView<object>("EngineLogBook", "NotedConditionView");
                // Only the 00:00 - 04:00 slot has a default remark, so of the two remark rows only
                // the first should be marked as having a noted condition.
                host.Answer("GetEngineLogBookDefaultRemarks", "[{\"TimeSlotDisplayText\":\"00:00 - 04:00\",\"TabName\":\"Main Engine\",\"ComponentName\":\"Turbocharger\",\"Remarks\":\"Noisy\"}]")
                    .Answer("GetEngineLogBookRemarks", "[{\"TimeSlotDisplayText\":\"00:00 - 04:00\",\"LogBookId\":\"L1\"},{\"TimeSlotDisplayText\":\"04:00 - 08:00\",\"LogBookId\":\"L2\"}]");
                // As the log book's day builds its remarks tab and hands it the day.
                var tab = new RemarksTabViewModel(new NavigationContext("EngineLogBook", "EngineLogBookDetailView"), "REMARKS", () => { }) { LoggedInUserId = "U1", LoggedInUserRoleId = "R1", IsSelected = true };
                // NavigateRefresh is not awaited and the remarks arrive later, so the test polls
                // until both rows are there.
                tab.NavigateRefresh(new BaseScrollItem<VesselVoyagePreview>(new VesselVoyagePreview { VesselId = "V1", LogDate = new DateTime(2026, 3, 10) }));
                var remarks = tab.LogBookTimeSlotRemarks.TimeSlotRemarks;
                await ModuleHost.Until(() => remarks.Count() == 2);

                Assert.Equal(new[] { true, false }, remarks.Select(r => r.IsAddedNotedCondition));
                remarks.SelectedItem = remarks.First();
                // The slot is selected before the command runs, and the recorded dialog parameter
                // must carry the default remark's tab name.
                remarks.First().NotedConditionCommand.Execute(null);
                Assert.Equal("EngineLogBook/NotedConditionView", host.Dialogs.Shown.Single());
                Assert.Equal("Main Engine", ((LogBookRemarksTimeSlot)host.Dialogs.ShownParameters.Single()).ListOfEquipments.Single().TabName);
            }
        }

        [Fact]
        public void AConsolidatedJournalsLinesClearedAfterSelectingAllAndTheLineChosenInTheGridIsDeleted()
        {
            using (var host = new ModuleHost())
            {
                var context = new NavigationContext("Ledger", "ConsolidatedDataEntryTabView");
                // The company and voucher give each line its context: a draft journal in USD with
                // two detail lines, sort orders 1 and 2.
                var company = new AccCompanyDetail { CoyId = "C1", CoyCurr = "USD", CoyCoyType = AccountingCompanyType.VGL };
                var voucher = new GeneralLedgerVoucherHeaderViewModel(new GeneralLedgerVoucher { VoucherType = JournalType.Journal, Status = GLVoucherStatus.DRAFT,
                    Details = new List<GeneralLedgerVoucherDetail> { new GeneralLedgerVoucherDetail { SortOrderNumber = 1 }, new GeneralLedgerVoucherDetail { SortOrderNumber = 2 } } }, context);
                // As the consolidated data entry tab builds its lines from the voucher's.
                var entry = new ConsGeneralLedgerAddEditCollectionViewModel(context, voucher.LineDetail.Select(d => new GeneralLedgerAddEditViewModel(context, company, voucher.VoucherNumber, voucher.VoucherType, voucher.Status, null, null, null, d, true)).ToList(), company, voucher, () => { }, true);

                // Turning select-all on and then off must leave every line disabled.
                entry.IsSelectAll = true;
                entry.IsSelectAll = false;
                Assert.All(entry, l => Assert.False(l.Enable));
                var first = entry.First();
                // The first line is enabled and added to CustomSelectedItems, and the single line
                // left after the delete shows that only that line was removed.
                first.Enable = true;
                // As the grid keeps the line chosen in it.
                entry.CustomSelectedItems.Add(first);
                entry.DeleteCommand.Execute(null);
                Assert.DoesNotContain(first, entry);
                Assert.Single(entry);
            }
        }

        [Fact]
        public void TickingAScheduleTasksThirdPartySelectAllSelectsItsRowsAndUntickingItClearsThem()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("PlannedMaintenance", "ScheduleTaskView");
                // The library and vessel task collections are separate types with the same
                // select-all flag, so both get the same two positions and are checked side by
                // side.
                var library = new EvraTo.Framework.Common.Module.ViewModel.PMSLibrary.GenericThirdPartyStaffCollectionViewModel(context);
                library.AddMappedThirdPartyList(new[] { "Engineer", "Painter" }.Select(p => new GenericScheduleTaskMappedRankViewModel(new EvraTo.Contracts.Custom.PMSLibrary.GenericScheduleTaskMappedRank { ThirdPartyPosition = p }, context)).ToList());
                var task = new EvraTo.Framework.Common.Module.ViewModelBase.Vessel.ThirdPartyCollectionViewModel(context);
                task.AddMappedThirdPartyList(new[] { "Engineer", "Painter" }.Select(p => new EvraTo.Framework.Common.Module.ViewModelBase.Vessel.TaskMappedRanksViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks { ThirdPartyPosition = p }, context)).ToList());

                library.IsSelectAllThirdParty = true;
                task.IsSelectAllThirdParty = true;
                Assert.All(library, r => Assert.True(r.IsSelected));
                Assert.All(task, r => Assert.True(r.IsSelected));
                // With all rows selected, the library's delete command must be able to run.
                Assert.True(library.DeleteThirdPartyCommand.CanExecute(null));

                library.IsSelectAllThirdParty = false;
                task.IsSelectAllThirdParty = false;
                Assert.All(library, r => Assert.False(r.IsSelected));
                Assert.All(task, r => Assert.False(r.IsSelected));
            }
        }

        [Fact]
        public async Task ASafetyAnalysisRiskAssessmentTabsMenuUnmapsTheChosenRiskAssessment()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetGenericHazardAnswerTypes", "[]")
                    .Answer("GetTORVALIXJobDetailById", "{\"JobId\":\"J1\",\"RiskAssessments\":[{\"RagId\":\"R1\",\"Originator\":\"ABC\",\"RefNumber\":1,\"WorkActivityDescription\":\"Welding\",\"HazardList\":[{\"Description\":\"Burns\"}]},"
                        + "{\"RagId\":\"R2\",\"Originator\":\"ABC\",\"RefNumber\":2,\"WorkActivityDescription\":\"Painting\",\"HazardList\":[{\"Description\":\"Fumes\"}]}]}");
                var context = new NavigationContext("CrewRiskAssessment", "TorvalixSafetyAnalysisDetailsView");
                // As the safety analysis details build the tab and hand it the job awaiting the office's approval.
                var tab = new TorvalixSafetyAnalysisRiskAssessmentTabViewModel(context);
                // The job is pending office approval and has vessel V1 selected. Refresh loads the
                // job detail unawaited, and a selected work activity marks the end of that load.
                tab.Refresh(new TorvalixJobDetailResponseViewModel(new TorvalixJobDetailResponse { JobId = "J1", StatusId = TorvalixJobStatus.TorvalixPendingOfficeRAApproval.GetKeyValue() }, context) { SelectedVessel = new UserMenuItem { Identifier = "V1" } });
                await ModuleHost.Until(() => tab.SelectedWorkActivity != null);

                // In this status the menu holds exactly one entry, whose label starts with a
                // space.
                var unmap = tab.MasterContextMenu.Single();
                Assert.Equal(" Unmap RA", unmap.Label);
                unmap.Command.Execute(null);
                // After unmapping, only the second assessment remains, shown as originator ABC, a
                // backslash, reference 2 and its activity.
                Assert.Equal(new[] { "ABC \\ 2 Painting" }, tab.WorkActivityList.Select(w => w.RiskArea));
            }
        }
    }
}
