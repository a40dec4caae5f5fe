/*
 * Tests of the defect manager's view models, each run inside a ModuleHost that answers named
 * server calls with canned JSON and keeps the bodies that were sent, which BodyOf reads back. The
 * async tests register answers first, then navigate or build the view model and wait with
 * ModuleHost.Until for the loaded state before checking both the view model and the request
 * bodies. The other tests build view models straight from model objects and check what those
 * models derive. Tests that pass lists through the MvvmLight default messenger use the token the
 * view model listens on, then call Cleanup or Unregister before the host is disposed.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.DefectManager.ViewModel;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using BrameZo.Common.Module.ViewModel.Causation;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 006: the defect manager's dashboard of the user's responsibilities with their open defect counts (its vessel rows build WPF colours, so none are given), and the root cause tree of its cause tabs.
    /// </summary>
    public class DefectManagerTests
    {
        /// <summary>
        /// With an empty DefectDashboardList and header counts of 7 open and 1 critical, the start
        /// view ends with no vessel rows, and its first two statistics carry 7 and then 1.
        /// </summary>
        [Fact]
        public async Task TheDashboardOfTheUsersResponsibilitiesShowsTheirOpenDefectCounts()
        {
            using (var host = new ModuleHost())
            {
                // Only the header counts are given, so the empty list can be checked as an empty
                // VesselDefectDetails.
                host.Answer("GetDefectDashboardDetail", "{\"DefectDashboardList\":[],"
                    + "\"HeaderDetail\":{\"OpenDefectsTotalCount\":7,\"OpenCriticalCount\":1}}");
                // The start view model comes from ViewModelLocator and is hooked to its context
                // before navigation. Every navigated view model in these tests follows that order.
                var start = ViewModelLocator.Start;
                start.HookContext(new NavigationContext("DefectManager", "DefectManagerStartView"));
                // Navigating with null parameters leaves the default menu and the default request
                // filter in force.
                await start.OnNavigatedTo(null);
                // Both collections may still be filled after OnNavigatedTo returns, so the test
                // waits until neither is null.
                await ModuleHost.Until(() => start.VesselDefectDetails != null && start.OpenDefectStatisticsList != null);

                var request = JObject.Parse(host.BodyOf("GetDefectDashboardDetail"));
                // With no parameters the request asks for six months and sends VesselId as an
                // explicit JSON null. If the key were left out, request["VesselId"] would be null
                // and reading .Type would throw instead of failing the assert.
                Assert.Equal(6, (int)request["CreatedInLastNMonths"]);
                Assert.Equal(JTokenType.Null, request["VesselId"].Type);
                Assert.Equal("Responsibilities", start.SelectedMenuItemText);
                Assert.Empty(start.VesselDefectDetails);
                // Take(2) fixes the order, with the open total first and then the open critical
                // count. Any later statistics are not checked.
                Assert.Equal(new[] { 7, 1 }, start.OpenDefectStatisticsList.Take(2).Select(s => s.Count));
            }
        }
    

        /// <summary>
        /// The items form a chain: B's parent is the root A, C's parent is B and D's parent is C.
        /// Each Assert.Single proves there is exactly one node at that level, and the node found
        /// two levels below the root must have D as its only child.
        /// </summary>
        [Fact]
        public void ARootCauseTreeBuildsItsNodesThreeLevelsDown()
        {
            using (new ModuleHost())
            {
                var items = new List<HazOccStatDetailResponse>
                {
                    new HazOccStatDetailResponse { IadId = "B", IdaParent = "A" },
                    new HazOccStatDetailResponse { IadId = "C", IdaParent = "B" },
                    new HazOccStatDetailResponse { IadId = "D", IdaParent = "C" }
                };
                // The root is built from its own response with IadId A, which is the IdaParent of
                // the first item in the list.
                var root = new DefectRootCauseViewModel(new NavigationContext("DefectManager", "DirectCauseSubTabView"), new HazOccStatDetailResponse { IadId = "A" }, false);

                root.AddChildren(items);

                // c is the single grandchild of the root, which is the node for C.
                var c = Assert.Single(Assert.Single(root.Children).Children);
                Assert.Equal("D", Assert.Single(c.Children).IadId);
            }
        }

        /// <summary>
        /// IsOverDueVisible depends on the status as well as the date. With the same estimated date
        /// a week back, InProgress shows overdue and Closed does not.
        /// </summary>
        [Fact]
        public void ADaughterCraftDefectPastItsEstimatedDateIsOverdueWhileInProgressAndNotOnceClosed()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("DefectManager", "DefectManagerStartView");
                // The date is taken relative to today, so it is in the past whenever the test
                // runs.
                var lastWeek = System.DateTime.Today.AddDays(-7);
                var inProgress = new EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft.DaughterCraftDefectDashboardDetailsResponseViewModel(
                    new EvraTo.Framework.Common.Model.Marine.DaughterCraft.DaughterCraftDefectDashboardDetailsResponse { EstimatedCompleteDate = lastWeek, StatusId = "InProgress" }, context, false);
                var closed = new EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft.DaughterCraftDefectDashboardDetailsResponseViewModel(
                    new EvraTo.Framework.Common.Model.Marine.DaughterCraft.DaughterCraftDefectDashboardDetailsResponse { EstimatedCompleteDate = lastWeek, StatusId = "Closed" }, context, false);

                Assert.True(inProgress.IsOverDueVisible);
                Assert.False(closed.IsOverDueVisible);
            }
        }

        /// <summary>
        /// The model gives only a VesselId. The vessel name comes from the third constructor
        /// argument and must reach CategoryType.ParametersData under the VesselName key.
        /// </summary>
        [Fact]
        public void ADashboardCategoryTileCarriesTheVesselsName()
        {
            using (new ModuleHost())
            {
                var category = new EvraTo.Framework.Common.Module.ViewModelBase.DefectCategoryViewModel(
                    new EvraTo.Contracts.Custom.DefectManager.DefectCategory { VesselId = "V1", CategoryId = "CAT1", Category = "Hull", Count = 3 },
                    new NavigationContext("DefectManager", "DefectManagerStartView"), "Aurora");

                Assert.Equal("Aurora", category.CategoryType.ParametersData["VesselName"]);
            }
        }

        /// <summary>
        /// A blank system area with an empty list of areas must still build, leaving SystemAreaType
        /// with ValueData 0 and a null Description.
        /// </summary>
        [Fact]
        public void ASystemAreaTileWithNoAreasShowsNoneInsteadOfFailing()
        {
            using (new ModuleHost())
            {
                var area = new EvraTo.Framework.Common.Module.ViewModelBase.DefectSystemAreaViewModel(
                    new EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea(),
                    new NavigationContext("DefectManager", "DefectManagerStartView"),
                    new List<EvraTo.Framework.Common.Model.Marine.DefectManager.DefectSystemArea>());

                Assert.Equal(0, area.SystemAreaType.ValueData);
                Assert.Null(area.SystemAreaType.Description);
            }
        }

        /// <summary>
        /// Worked case: ROB 5 is below a blocked quantity of 8, so the warning flag is set and the
        /// text quotes 5 and 8. ConsumptionRate 2 is set, but the expected text does not use it.
        /// </summary>
        [Fact]
        public void APartUsedWarnsWhenItsStockIsBelowTheAllocatedQuantity()
        {
            using (new ModuleHost())
            {
                var part = new EvraTo.Framework.Common.Module.ViewModelBase.DefectReportWorkOrderPartsUsedViewModel(
                    new EvraTo.Contracts.Custom.DefectManager.DefectReportWorkOrderPartsUsed { QuantityRob = 5, ConsumptionRate = 2, TotalBlockedQuantity = 8 },
                    new NavigationContext("DefectManager", "ReportWorkDoneView"));

                Assert.True(part.IsRobBelowWorkOrderAllocatedQuantity);
                Assert.Equal("ROB is less than Allocated Quantity. ROB is 5 and Allocated Quantity is 8.", part.SpareAllocatedText);
            }
        }

        /// <summary>
        /// The same finding F1 arrives twice on the collection's ID token, and the second list must
        /// not add a duplicate, so exactly one item remains.
        /// </summary>
        [Fact]
        public void AFindingLinkedEarlierIsNotLinkedAgainWhenTheWizardReturnsOnlyLinkedFindings()
        {
            using (new ModuleHost())
            {
                // Only the vessel id and name are given; the other optional arguments are null.
                // The collection receives finding lists sent on its own ID.
                var findings = new EvraTo.Framework.DefectManager.ViewModel.Data.DefectFindingsCollectionViewModel(
                    new NavigationContext("DefectManager", "AddDefectNavigationView"), null, "V1", "Aurora", false, null, null, null);

                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new List<EvraTo.Contracts.Custom.Inspections.InspectionFindingDetailSearchResponse>
                {
                    new EvraTo.Contracts.Custom.Inspections.InspectionFindingDetailSearchResponse { FindingId = "F1" }
                }, findings.ID);
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new List<EvraTo.Contracts.Custom.Inspections.InspectionFindingDetailSearchResponse>
                {
                    new EvraTo.Contracts.Custom.Inspections.InspectionFindingDetailSearchResponse { FindingId = "F1" }
                }, findings.ID);

                Assert.Equal("F1", Assert.Single(findings).FindingId);
                // The default messenger is shared, so the collection is cleaned up once the
                // asserts are done.
                findings.Cleanup();
            }
        }

        /// <summary>
        /// Sequence: load O1 from the server, unlink it, then receive a Create Requisition message
        /// that names O1 again. After the reload, exactly one O1 must exist and it must still be
        /// marked IsDeleted.
        /// </summary>
        [Fact]
        public async Task AnUnlinkedRequisitionStaysUnlinkedWhenTheLinkedRequisitionsAreLoadedAgain()
        {
            using (var host = new ModuleHost())
            {
                // One mapped requisition, O1 with number R-1, answers the first load.
                host.Answer("GetMappedRequisition", "[{\"OrderId\":\"O1\",\"OrderNumber\":\"R-1\"}]");
                var context = new NavigationContext("DefectManager", "AddDefectNavigationView");
                var defect = new EvraTo.Framework.Common.Module.ViewModelBase.DefectWorkOrderViewModel(
                    new EvraTo.Contracts.Custom.DefectManager.DefectWorkOrder { DwoId = "D1" }, context, false);
                var requisitions = new EvraTo.Framework.DefectManager.ViewModel.Data.DefectRequisitionCollectionViewModel(
                    context, new Dictionary<string, object>(), defect, "V1");
                // The list has to be loaded before unlinking, because the O1 item only exists
                // after RefreshAsync.
                await requisitions.RefreshAsync();
                requisitions.Single(x => x.OrderId == "O1").UnlinkCommand.Execute(null);

                // The message is a two-string list holding the order id and order number, sent on
                // the Create Requisition token. It starts a reload, so the test waits until IsBusy
                // clears.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new List<string> { "O1", "R-1" }, "Create Requisition");
                await ModuleHost.Until(() => !requisitions.IsBusy);

                Assert.True(Assert.Single(requisitions, x => x.OrderId == "O1").IsDeleted);
                requisitions.Cleanup();
            }
        }

        /// <summary>
        /// Opened from an inspection detail, the tab keeps the defect's FoundDate of three days
        /// back. It also takes the defect's staff type from the attribute lookup.
        /// </summary>
        [Fact]
        public async Task ADefectRaisedFromAnInspectionFindingKeepsTheFindingsReportedDate()
        {
            using (var host = new ModuleHost())
            {
                // The single StaffType attribute is the value the tab assigns as the defect's
                // StaffTypeId. GetSystemArea is answered with an empty list so that call also gets
                // a response.
                host.Answer("GetDefectWorkOrderAttribute", "[{\"LookupCode\":\"StaffType\",\"DalId\":\"GLAS00000007\",\"AttributeName\":\"Ship Staff\"}]");
                host.Answer("GetSystemArea", "[]");
                var context = new NavigationContext("DefectManager", "AddDefectNavigationView");
                var issued = System.DateTime.Today.AddDays(-3);
                var defect = new EvraTo.Framework.Common.Module.ViewModelBase.DefectWorkOrderViewModel(
                    new EvraTo.Contracts.Custom.DefectManager.DefectWorkOrder { FoundDate = issued }, context, false);

                var tab = new EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect.RepairJobDetailsTabViewModel(
                    context, "V1", "Aurora", defect, null, "U1", "Doe, John", false) { IsFromInspectionDetail = true };
                // The staff type is set by an asynchronous load, so the test waits for it before
                // asserting.
                await ModuleHost.Until(() => defect.StaffTypeId == "GLAS00000007");

                Assert.Equal("GLAS00000007", defect.StaffTypeId);
                Assert.Equal(issued, tab.FoundDate);
            }
        }

        /// <summary>
        /// The work order header gives ParentComponentId C1 and PgrId S1. Navigation must pass them
        /// as ComponentId and SystemAreaId of GetComponentHierarchy, ask for the header details of
        /// C1, and still build its tabs although no summary is answered.
        /// </summary>
        [Fact]
        public async Task ADefectOnASystemAreaShowsItsHistoryTabsAndPathEvenWithoutASummary()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetWODetailForReportDefect", "{\"HeaderDetail\":{\"ParentComponentId\":\"C1\",\"PgrId\":\"S1\"}}");
                var history = new EvraTo.Framework.DefectManager.ViewModel.Start.DefectHistory.DefectHistoryNavigationViewModel();
                history.HookContext(new NavigationContext("DefectManager", "DefectHistoryNavigationView"));

                // All five keys are supplied, with DamageFormLabel null and IsGuaranteeClaim
                // false.
                await history.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "VesselId", "V1" }, { "VesselName", "Aurora" }, { "DefectWorkOrderId", "D1" },
                    { "DamageFormLabel", null }, { "IsGuaranteeClaim", false },
                });

                Assert.NotEmpty(history.Items);
                var request = JObject.Parse(host.BodyOf("GetComponentHierarchy"));
                Assert.Equal("C1", (string)request["ComponentId"]);
                Assert.Equal("S1", (string)request["SystemAreaId"]);
                // This call carries componentId in the query string rather than a body, so it is
                // matched on PathAndQuery.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("/GetComponentHeaderDetails?componentId=C1"));
            }
        }

        /// <summary>
        /// The header gives only PtrId and no due date. The reschedule request is still created for
        /// defect D1 and the tabs are built.
        /// </summary>
        [Fact]
        public async Task ADefectWithoutADueDateOpensItsRescheduleRequest()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetWODetailForReportDefect", "{\"HeaderDetail\":{\"PtrId\":\"C1\"}}");
                var reschedule = new EvraTo.Framework.DefectManager.ViewModel.Start.RescheduleWorkOrder.DefectRescheduleWorkOrderNavigationViewModel();
                reschedule.HookContext(new NavigationContext("DefectManager", "DefectRescheduleWorkOrderNavigationView"));

                // VesselId and VesselName are null here, so navigation has to work without vessel
                // values.
                await reschedule.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "VesselId", null }, { "VesselName", null }, { "DefectWorkOrderId", "D1" },
                    { "ParentId", "P" }, { "CanCheckDefectRescheduleRules", false },
                });

                Assert.Equal("D1", reschedule.RescheduleRequest.DwoId);
                Assert.NotEmpty(reschedule.TabItems);
            }
        }

        /// <summary>
        /// Inventory item I1 is answered at locations L1 and L2 with the same MlaId, and only L1 is
        /// already used. Selecting the L2 row must send exactly that row, so the used-part check
        /// looks at location and not just the inventory id.
        /// </summary>
        [Fact]
        public async Task APartUsedAtOneLocationCanBeAddedAgainFromAnotherLocation()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetPartsForReportWorkOrder", "{\"Result\":[{\"VesselInventoryId\":\"I1\",\"LocationId\":\"L1\",\"MlaId\":\"M1\"},"
                    + "{\"VesselInventoryId\":\"I1\",\"LocationId\":\"L2\",\"MlaId\":\"M1\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}");
                var context = new NavigationContext("DefectManager", "FindSparePartView");
                var used = new List<EvraTo.Framework.Common.Module.ViewModelBase.SearchPartResponseViewModel>
                {
                    new EvraTo.Framework.Common.Module.ViewModelBase.SearchPartResponseViewModel(context, false) { VesselInventoryId = "I1", LocationId = "L1", MlaId = "M1" }
                };
                var search = new EvraTo.Framework.DefectManager.ViewModel.Start.MapSpare.DefectSparePartScrollCollectionViewModel(context, "V1", "C1", "P", used);
                List<EvraTo.Contracts.Custom.PlannedMaintenance.SearchPartResponse> sent = null;
                // The selection is sent on the SelectedSparePartList token. The test registers
                // itself to capture the list and unregisters right after adding.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<List<EvraTo.Contracts.Custom.PlannedMaintenance.SearchPartResponse>>(this, "SelectedSparePartList", parts => sent = parts);
                search.SearchCommand.Execute(null);
                // Both rows are listed after the search, including the one at L1 that is already
                // used.
                await ModuleHost.Until(() => search.Count() == 2);

                search.Single(p => p.LocationId == "L2").IsSelected = true;
                search.AddPartsCommand.Execute(null);
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(this);

                Assert.Equal("L2", Assert.Single(sent).LocationId);
            }
        }

        /// <summary>
        /// The action has a third-party responsibility and no known user. SaveClose must still mark
        /// it Closed, keep its title and hand the same object to OnSaveChanged.
        /// </summary>
        [Fact]
        public async Task ACorrectiveActionClosedWithoutAKnownUserIsHandedBackClosed()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("DefectManager", "AddEditDefectCorrectiveActionClosureDialogView");
                object closed = null;
                var dialog = new EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect.AddEditDefectCorrectiveActionClosureDialogViewModel();
                dialog.HookContext(context);
                // OnSaveChanged stores what it receives so the test can compare identity
                // afterwards.
                await dialog.OnNavigatedTo(new EvraTo.Framework.Common.ModuleNavigation.DefectManager.DefectManagerStartParameter
                {
                    MarineCorrectiveAction = new EvraTo.Framework.Common.Module.ViewModel.DefectManager.MarineCorrectiveActionDetailViewModel(new EvraTo.Framework.Common.Model.Marine.Common.MarineCorrectiveActionDetail
                    {
                        ActionTitle = "Renew the gasket", Description = "Renew the leaking gasket.", DueDate = new System.DateTime(2026, 3, 20),
                        VlkIdResponsibility = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ResponsibilitySource.ThirdParty), ThirdPartyPosition = "Superintendent",
                    }, context),
                    OnSaveChanged = action => closed = action,
                });

                dialog.MarineCorrectiveAction.ClosureComments = "Gasket renewed.";
                dialog.SaveCloseCommand.Execute(null);

                // Assert.Same checks reference identity, so the callback must receive the dialog's
                // own view model.
                Assert.Same(dialog.MarineCorrectiveAction, closed);
                Assert.Equal("Renew the gasket", dialog.MarineCorrectiveAction.ActionTitle);
                // The expected status is the key EnumsHelper.GetKeyValue gives for
                // CorrectiveActionStatus.Closed, which is the form VlkIdStatus holds.
                Assert.Equal(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CorrectiveActionStatus.Closed), dialog.MarineCorrectiveAction.VlkIdStatus);
            }
        }
    }
}
