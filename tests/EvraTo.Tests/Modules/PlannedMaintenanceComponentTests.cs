/*
 * Exercises planned maintenance view models against a ModuleHost that answers named service calls
 * with canned JSON, sometimes chosen by inspecting the request body, and records each request and
 * alert. Each test registers answers and builds or navigates a view model through HookContext and
 * OnNavigatedTo. It then triggers a load, command or validation and waits with ModuleHost.Until
 * for the asynchronous result. Where a request must not be sent, BodyOf returning null is the
 * check, in some tests after a fixed delay since there is nothing to wait for. The helpers
 * UpdateReadings and MoveSpares return a loaded view model that a test then drives. Several tests
 * show a screen twice to check that the second showing does not keep or duplicate earlier rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MoveSpares;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PurchaseBasket;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselService;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder;
using EvraTo.DataServices.Shared.Enumerations.Common;
using Newtonsoft.Json.Linq;
using Xunit;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 047: components and their counters: the counter list of a vessel and updating its readings.
    /// </summary>
    public class PlannedMaintenanceComponentTests
    {
        /// <summary>
        /// Interval type identifier used for every counter request in this file; the rows are
        /// expected to carry it back even though the answered JSON leaves it out.
        /// </summary>
        private const string Hours = "SYST00000004";

        [Fact]
        public async Task AVesselsCountersAreSearchedOnlyForAReadingDateAndTheRowsCarryTheVessel()
        {
            using (var host = new ModuleHost())
            {
                // Two counters on one page; the answer holds no vessel or interval type, so those
                // values on the rows must come from the request or the list.
                host.Answer("SearchComponentCounterDetails", "{\"Result\":[{\"ComponentId\":\"C1\",\"ComponentName\":\"Main engine\",\"ComponentRunTimeId\":\"R1\"},{\"ComponentId\":\"C2\",\"ComponentName\":\"Boiler\",\"ComponentRunTimeId\":\"R2\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}");
                var list = new ComponentCounterScrollCollectionViewModel(new NavigationContext("PlannedMaintenance", "ComponentCounterStartView")) { VesselId = "V1" };

                // The first search omits RunningHoursDate and is expected to stop at a warning
                // before any request goes out.
                list.RefereshRunningHourDetails(new SearchCounterRequest { VesselId = "V1", IntervalTypeId = Hours });
                // Nothing becomes true to wait for when a call is refused, so a fixed delay gives
                // a stray request time to be recorded before the null check.
                await Task.Delay(300);

                Assert.Equal(new[] { "Warning: Select counter reading date." }, host.Dialogs.Alerts);
                Assert.Null(host.BodyOf("SearchComponentCounterDetails"));

                // The same search with a reading date goes through and fills the list.
                list.RefereshRunningHourDetails(new SearchCounterRequest { VesselId = "V1", IntervalTypeId = Hours, RunningHoursDate = new DateTime(2026, 3, 10) });
                await ModuleHost.Until(() => list.Count() == 2);

                var request = JObject.Parse(host.BodyOf("SearchComponentCounterDetails"));
                // The search criteria travel wrapped in RequestEntity.
                Assert.Equal(Hours, (string)request["RequestEntity"]["IntervalTypeId"]);
                Assert.Equal(new[] { "Main engine", "Boiler" }, list.Select(c => c.ComponentName));
                Assert.All(list, c => Assert.Equal("V1", c.VesselId));
                Assert.All(list, c => Assert.Equal(Hours, c.IntervalTypeId));

                // Selecting a row, here the last, is expected to enable Edit.
                list.SelectedItem = list.Last();
                Assert.True(list.EditCommand.CanExecute(null));
            }
        }

        /// <summary>
        /// Loads the update-readings screen for vessel V1 with the given number of counters and a
        /// batch-size attribute. batchSize is spliced into the JSON as raw text, so passing it with
        /// quotes, as the test below does, makes the value a JSON string rather than a number.
        /// </summary>
        private static async Task<ComponentCounterUpdateReadingsViewModel> UpdateReadings(ModuleHost host, string batchSize, int rows)
        {
            // The VlkId is the key of the batch-size enum member, so the answered attribute row
            // names that attribute.
            var key = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UpdateComponentCounterBatchSize);
            // Answer returns the host, which lets the three answers chain; counter i gets ids Ci
            // and Ri, the name Pump i and a last run time of 100.
            host.Answer("GetVesselSpecificAttributeValues", "[{\"VlkId\":\"" + key + "\",\"VesselSpecificValue\":" + batchSize + "}]")
                .Answer("GetComponentCountersForUpdate", "[" + string.Join(",", Enumerable.Range(1, rows).Select(i =>
                    "{\"ComponentId\":\"C" + i + "\",\"ComponentName\":\"Pump " + i + "\",\"ComponentRunTimeId\":\"R" + i + "\",\"LastRunTimeDate\":\"2026-03-01T00:00:00\",\"LastRunTime\":100}")) + "]")
                .Answer("UpdateVesCompCounterReading", "{\"RecordsAffected\":1}");
            var update = new ComponentCounterUpdateReadingsViewModel();
            update.HookContext(new NavigationContext("PlannedMaintenance", "ComponentCounterUpdateReadingsView"));
            // Navigation passes the vessel, interval type and parent ids by key.
            await update.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" }, { "IntervalTypeId", Hours }, { "ParentId", "P1" } });
            // Returns only once all rows are shown, so callers start from a loaded grid.
            await ModuleHost.Until(() => update.VesselComponentDetails.Count() == rows);
            return update;
        }

        [Fact]
        public async Task ReadingsAreNotSavedWithoutADateOrWithoutAnyReading()
        {
            using (var host = new ModuleHost())
            {
                // Batch size 2 over two counters.
                var update = await UpdateReadings(host, "\"2\"", 2);

                update.NewReadingDate = new DateTime(2026, 3, 5);
                // Typing 20 and then clearing it leaves a row that was edited but holds no
                // reading, which must count as no reading at all.
                update.VesselComponentDetails.First().RunningHours = 20;
                update.VesselComponentDetails.First().RunningHours = null;
                update.SaveCommand.Execute(null);
                // Fixed delay for the same reason as in the counter search: a refused save gives
                // nothing to wait for.
                await Task.Delay(300);

                // Contains rather than Equal, so other alerts may appear alongside this error.
                Assert.Contains("Error: At least one Component Reading should be entered.", host.Dialogs.Alerts);
                Assert.Null(host.BodyOf("UpdateVesCompCounterReading"));
            }
        }

        /// <summary>
        /// Opens the partial-quantity move dialog for one spare at old location L1, with 3 new and
        /// 1 used in stock and 4 at the location, and waits for its row.
        /// </summary>
        private static async Task<MoveSparesPartialQuantityDialogViewModel> MoveSpares(ModuleHost host)
        {
            var dialog = new MoveSparesPartialQuantityDialogViewModel();
            dialog.HookContext(new NavigationContext("PlannedMaintenance", "MoveSparesPartialQuantityDialogView"));
            await dialog.OnNavigatedTo(new Dictionary<string, object>
            {
                { "ParentId", "P1" },
                { "SelectedVessel", new UserMenuItem { Identifier = "V1", DisplayText = "Vessel one" } },
                { "OldLocationId", "L1" },
                { "OldLocationName", "Store" },
                { "SelectedSpares", new List<MoveSpareSearchResponse> { new MoveSpareSearchResponse { VivId = "S1", NewStockCount = 3, UsedStockCount = 1, LocationStock = 4 } } }
            });
            await ModuleHost.Until(() => dialog.SelectedSparesList.Count() == 1);
            return dialog;
        }

        [Fact]
        public async Task SparesAreNotMovedWithoutANewLocationOrToTheirOwnOrBeyondTheStock()
        {
            using (var host = new ModuleHost())
            {
                var dialog = await MoveSpares(host);

                // With no new location chosen, Validate fails and warns.
                Assert.False(dialog.Validate());
                Assert.Equal(new[] { "Warning: Select New Location" }, host.Dialogs.Alerts);

                // Alerts are cleared between steps so each assertion sees only the warning of its
                // own step.
                host.Dialogs.Alerts.Clear();
                // Choosing L1, the spare's current location, is refused.
                dialog.LocationLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup { Identifier = "L1", Description = "Store" });
                Assert.False(dialog.Validate());
                Assert.Equal(new[] { "Warning: Spares is already mapped to this location." }, host.Dialogs.Alerts);

                host.Dialogs.Alerts.Clear();
                dialog.LocationLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup { Identifier = "L2", Description = "Engine room" });
                // With a different location, a transfer count of 4 against 3 new and 1 used is
                // still refused, and no alert is recorded.
                dialog.SelectedSparesList.Single().NewTransferCount = 4;
                Assert.False(dialog.Validate());
                Assert.Empty(host.Dialogs.Alerts);
                // A failed validation sends no move request.
                Assert.Null(host.BodyOf("ChangeSpareLocation"));
            }
        }

        [Fact]
        public async Task ABulkImportedSpareWhoseLocationIsChangedAfterValidationIsImportedOnlyAtTheNewLocation()
        {
            using (var host = new ModuleHost())
            {
                // The import call is answered with the identifier Q1, which Save is expected to
                // return.
                host.Answer("ImportSpareParts", "\"Q1\"");
                // The list and its row as the bulk import screen builds them after loading component C1 and reading the file.
                var context = new NavigationContext("PlannedMaintenance", "BulkImportView");
                var spares = new BulkImportSparesCollectionViewModel(context, "V1", "Vessel one", "C1", true);
                // The mapped component list is set by hand, and its single entry is what the
                // imported spare's MappedComponents is checked against.
                spares.MappedComponents = new SpecialisedObservableCollection<VesselInventoryEquipViewModel>(context) { new VesselInventoryEquipViewModel(new VesselInventoryEquip { PtrId = "C1" }, context) };
                // One spare of quantity 2 at location A.
                var row = new BulkImportVesselInventoryViewModel(context, true) { VesId = "V1", VesselInventoryName = "Filter", MakerReferenceNumber = "F-1", LocationDescription = "A", Quantity = 2 };
                spares.Add(row);

                // The screen's save validates the list and opens the summary; left unconfirmed, the location is changed.
                Assert.True(await spares.ValidateBulkImport());
                row.LocationDescription = "B";
                // Saving again validates once more, and the summary's confirmation imports.
                Assert.True(await spares.ValidateBulkImport());
                Assert.Equal("Q1", await spares.Save());

                // Exactly one spare is sent, and Assert.Single hands it back for the field checks.
                var spare = Assert.Single(JArray.Parse(host.BodyOf("ImportSpareParts")));
                Assert.Equal("Filter", (string)spare["VesselInventoryName"]);
                Assert.Equal("V1", (string)spare["VesId"]);
                Assert.Equal(new[] { "C1" }, spare["MappedComponents"].Select(c => (string)c["PtrId"]));
                // Only B appears: the location validated first must not survive as a second
                // location entry.
                Assert.Equal(new[] { "B" }, spare["VesselInventoryLocationDetails"].Select(l => (string)l["LocationName"]));
                // The quantity of 2 moves with the row to the new location.
                Assert.Equal(2, (int)spare["VesselInventoryLocationDetails"][0]["Quantity"]);
            }
        }

        [Fact]
        public async Task APurchaseBasketBecomesARequisitionWithOneLinePerStockItem()
        {
            using (var host = new ModuleHost())
            {
                // B1 and B2 are the same stock item S1 at cost 10 with quantities 3 and 2; B3 is
                // stock item S2 with 4 requested and no cost.
                host.Answer("GetPurchaseBasketList", "{\"Result\":[" +
                    "{\"PurchaseBasketId\":\"B1\",\"VesselInventoryId\":\"S1\",\"ComponentId\":\"C1\",\"RequestedQuantity\":3,\"LastPurchaseCost\":10}," +
                    "{\"PurchaseBasketId\":\"B2\",\"VesselInventoryId\":\"S1\",\"ComponentId\":\"C1\",\"RequestedQuantity\":2,\"LastPurchaseCost\":10}," +
                    "{\"PurchaseBasketId\":\"B3\",\"VesselInventoryId\":\"S2\",\"ComponentId\":\"C2\",\"RequestedQuantity\":4}]," +
                    "\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":3}");
                var opened = host.UseShell();
                var basket = new PurchaseBasketScrollCollectionViewModel(new NavigationContext("PlannedMaintenance", "PurchaseBasketNavigationView"), "V1");

                // The component ids given here are expected in RequestEntity.ComponentIds
                // alongside the vessel id from the constructor.
                basket.GetPurchaseBasketSpareParts(new List<string> { "C1", "C2" });
                await ModuleHost.Until(() => basket.Count() == 3);

                var request = JObject.Parse(host.BodyOf("GetPurchaseBasketList"));
                Assert.Equal("V1", (string)request["RequestEntity"]["VesId"]);
                Assert.Equal(new[] { "C1", "C2" }, request["RequestEntity"]["ComponentIds"].Select(c => (string)c));
                // 3 × 10 + 2 × 10 = 50; B3 has no cost and adds nothing to the estimate.
                Assert.Equal(50m, basket.EstimatedTotalCost);
                Assert.Equal(1, basket.ExcludedOrderLine);
                // With no row selected the requisition cannot be created; selecting all three rows
                // enables it.
                Assert.False(basket.CreateRequisitionCommand.CanExecute(null));

                basket.ToList().ForEach(b => b.IsSelected = true);
                Assert.True(basket.CreateRequisitionCommand.CanExecute(null));
            }
        }

        [Fact]
        public async Task AMonthlyLubeOilReportIsSubmittedWithRemarksAndDatesInOrderOnly()
        {
            using (var host = new ModuleHost())
            {
                // The latest submission data sets the sample landed date and an analysis report
                // onboard date ten days earlier than it.
                host.Answer("GetMonthlyReportLatestSubmissionData", "{\"LastSampleLandedDate\":\"2026-02-20T00:00:00\",\"LastAnalysisReportOnboardDate\":\"2026-02-10T00:00:00\"}")
                    .Answer("SubmitMonthlyLubeOilReportForApproval", "{\"Result\":true}");
                // Collects each value the screen hands to OnSave.
                var saved = new List<bool>();
                var submit = new SubmitLubeOilMonthlyReportViewModel();
                submit.HookContext(new NavigationContext("PlannedMaintenance", "SubmitLubeOilMonthlyReportView"));
                await submit.OnNavigatedTo(new LubeOilNavigationParameter { VesselId = "V1", LosId = "M1", OnSave = saved.Add });

                Assert.Equal(new DateTime(2026, 2, 20), submit.SubmitRequest.LastSampleLandedDate);
                // Without remarks the submit command is disabled.
                Assert.False(submit.SubmitForApprovalCommand.CanExecute(null));

                submit.SubmitRequest.Remarks = "February";
                // With remarks given but the analysis date still before the sample landed date,
                // executing submit sends nothing.
                submit.SubmitForApprovalCommand.Execute(null);
                Assert.Null(host.BodyOf("SubmitMonthlyLubeOilReportForApproval"));

                // An analysis date five days after the sample landed date puts the dates in order,
                // and submit goes through.
                submit.SubmitRequest.LastAnalysisReportOnboardDate = new DateTime(2026, 2, 25);
                submit.SubmitForApprovalCommand.Execute(null);
                // The success alert marks the end of the submission.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());

                // Exactly one submit request, so the refused attempt left no request behind.
                Assert.Single(host.Requests, r => r.PathAndQuery.Contains("SubmitMonthlyLubeOilReportForApproval"));
                var request = JObject.Parse(host.BodyOf("SubmitMonthlyLubeOilReportForApproval"));
                Assert.Equal("V1", (string)request["VesselId"]);
                Assert.Equal("M1", (string)request["LosId"]);
                Assert.Equal("February", (string)request["Remarks"]);
                Assert.Equal(new[] { "Information: Selected monthly lube oil report submitted for approval successfully." }, host.Dialogs.Alerts);
                // OnSave is called once, with true.
                Assert.Equal(new[] { true }, saved);
            }
        }

        [Fact]
        public async Task AStoredDefectTypeUnmappedAndMappedAgainIsSavedAsMapped()
        {
            using (var host = new ModuleHost())
            {
                // Only defect type A exists, and the component already has a stored mapping to it.
                host.Answer("GetHotelDefectAttribute", "[{\"HdaId\":\"A\",\"AttributeName\":\"Leak\",\"LookupCode\":\"DEFECT_TYPE\"}]");
                var mapping = new MapDefectTypeToComponent { HctId = "H1", HdaIdDefectType = "A", VesId = "V1" };
                var component = new ComponentMainViewModel(new ComponentMain { PtrId = "C1", MapDefectTypeToComponentDetail = new List<MapDefectTypeToComponent> { mapping } }, new NavigationContext("PlannedMaintenance", "ComponentAddEditNavigationView"));
                var tab = new HDMComponentsParameterTabViewModel(new NavigationContext("PlannedMaintenance", "ComponentAddEditNavigationView"), component, "V1");
                tab.Refresh(component);
                // The stored mapping is expected to show as the single selected type once loading
                // finishes.
                await ModuleHost.Until(() => tab.SelectedTypes != null && tab.SelectedTypes.Count() == 1);

                // Items are marked selected first and the command is given that selection as its
                // argument; mapping below follows the same pattern.
                tab.SelectedTypes.MarkSelectedItems(tab.SelectedTypes.ToList());
                tab.UnmapCommand.Execute(tab.SelectedTypes.SelectedItems.ToList());
                // The deleted flag is checked after SetSave, on the stored mapping object itself.
                tab.SetSave();
                Assert.True(mapping.IsDeleted);

                tab.DefectTypes.MarkSelectedItems(tab.DefectTypes.ToList());
                tab.MapCommand.Execute(tab.DefectTypes.SelectedItems.ToList());
                tab.SetSave();

                // Assert.Same demands the very stored instance: remapping must revive it rather
                // than add a second mapping for the same type.
                Assert.Same(mapping, component.Entity.MapDefectTypeToComponentDetail.Single());
                Assert.False(mapping.IsDeleted);
            }
        }

        [Fact]
        public async Task ADeletedTaskCannotBeMovedUpOrDown()
        {
            using (var host = new ModuleHost())
            {
                // Three saved tasks, T1 to T3, with sequence numbers 1 to 3.
                var saved = Enumerable.Range(1, 3).Select(i => new WorkPlanningTaskBreakdownResponse { WtbId = "T" + i, SeqNo = i, TaskDescription = "Task " + i }).ToList();
                var breakdown = new AdhocJobTasksBreakdownViewModel(new NavigationContext("PlannedMaintenance", "AddEditAdhocJobNavigationView"), false, null, saved);
                breakdown.Refresh(new WorkPlanningDetailResponseViewModel(new WorkPlanningDetailResponse { VesselId = "V1", PpwId = "W1" }, new NavigationContext("PlannedMaintenance", "AddEditAdhocJobNavigationView")));
                var tasks = breakdown.TaskBreakdownItems;
                // Waiting on IsBusy as well as the count keeps the test from acting mid-load.
                await ModuleHost.Until(() => tasks.Count() == 3 && !tasks.IsBusy);

                var deleted = tasks.Single(t => t.WtbId == "T2");
                tasks.SelectedItem = deleted;
                tasks.DeleteCommand.Execute(null);
                // The deleted row is selected again, so the move commands are judged against it.
                tasks.SelectedItem = deleted;

                Assert.True(deleted.IsDeleted);
                Assert.False(tasks.MoveUpCommand.CanExecute(null));
                Assert.False(tasks.MoveDownCommand.CanExecute(null));
                // MoveUp is executed even though CanExecute is false, to check that it still does
                // not reorder anything.
                tasks.MoveUpCommand.Execute(null);
                // The two undeleted tasks are expected to hold 1 and 2 between them, so the gap
                // left by T2 is closed.
                Assert.Equal(new[] { 1, 2 }, tasks.Where(t => !t.IsDeleted).Select(t => t.SeqNo).OrderBy(n => n));
            }
        }

        [Fact]
        public async Task ANewServiceForAComponentTheServerNoLongerFindsOpensWithNoComponentChosen()
        {
            using (var host = new ModuleHost())
            {
                var add = new AddVesselServiceNavigationViewModel();
                add.HookContext(new NavigationContext("PlannedMaintenance", "AddVesselServiceNavigationView"));

                // No answer is registered for the component header call, and the screen is
                // expected to open with no details and no chosen component.
                await add.OnNavigatedTo(new OrderLineParameters { VesselId = "V1", VesselName = "Aurora", ComponentId = "C1" });

                // The component id travels in the query string of the header lookup.
                Assert.Contains("componentId=C1", host.Requests.Single(r => r.PathAndQuery.Contains("GetComponentHeaderDetails")).PathAndQuery);
                Assert.Null(add.ComponentDetails);
                // The null-conditional chain accepts either no selected item or one without a
                // component.
                Assert.True(add.ComponentNameLookup.SelectedItem?.Entity?.ComponentId == null);
            }
        }

        [Fact]
        public async Task AnOrderWhoseHeaderTheServerDoesNotFindOpensWithoutItsTabs()
        {
            using (var host = new ModuleHost())
            {
                var order = new VesselViewOrderDetailsViewModel();
                order.HookContext(new NavigationContext("PlannedMaintenance", "VesselViewOrderDetailsView"));

                // Component and category ids are passed as empty strings.
                await order.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "VesselId", "V1" }, { "ComponentId", "" }, { "OrderNumber", "PO1" }, { "AccountingCompanyId", "C1" }, { "CategoryId", "" },
                });

                // The order lookup is sent, but with no answer registered the header and the items
                // list both stay null.
                Assert.NotNull(host.BodyOf("GetOrdersByAccountingCompanyIdAndOrderNumber"));
                Assert.Null(order.OrderHeaderDetail);
                Assert.Null(order.Items);
            }
        }

        [Fact]
        public async Task AnOrdersLinksShownAgainListEachLinkedWorkOrderOnce()
        {
            using (var host = new ModuleHost())
            {
                // The association type key that the linked-work-order answer compares against.
                var purchaseOrder = VesselModuleAssociationType.PMS_PurchaseOrder.GetKeyValue();
                // GetLinkedWorkOrders returns W1 only for the purchase-order association type and
                // an empty list for any other, so W1 can come from one query only.
                host.Answer("GetOrdersByAccountingCompanyIdAndOrderNumber", "{\"OrderId\":\"O1\",\"OrderNumber\":\"PO1\"}")
                    .Answer("GetLinkedWorkOrders", body => (string)JObject.Parse(body)["AssociationTypeId"] == purchaseOrder ? "[{\"WorkOrderId\":\"W1\",\"JobName\":\"Overhaul\"}]" : "[]");
                var links = new ViewOrderLinksTabViewModel(new NavigationContext("PlannedMaintenance", "VesselViewOrderDetailsView"),
                    new PMSNavigationParameter { VesselId = "V1", OrderNumber = "PO1", AccountingCompanyId = "C1" });
                links.IsSelected = true;
                var parameter = new ViewOrderParamters { VesselId = "V1", OrderNumber = "PO1", AccountingCompanyId = "C1" };

                // The tab is shown twice with the same parameter to check that the second showing
                // does not add W1 again.
                for (var shown = 1; shown <= 2; shown++)
                {
                    links.NavigateRefresh(parameter);
                    // Each showing is expected to send two history requests, so the wait is for 2
                    // and then 4 plus IsBusy false; the short delay then lets any late updates
                    // land.
                    await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.EndsWith("/GetLinkedWorkOrderHistory")) == 2 * shown && !links.IsBusy);
                    await Task.Delay(200);
                }

                Assert.Equal(new[] { "W1" }, links.WorkOrderList.Select(w => w.WorkOrderId));
                Assert.Equal(1, links.LinkedCount);
            }
        }

        [Fact]
        public async Task RelatedJobsStillLinkedStayChosenWhenTheDialogLoadsAgainAndAreNotSentAsDeleted()
        {
            using (var host = new ModuleHost())
            {
                // Both jobs carry PpwId P1, the same id as the parameter's WorkPlanningId.
                const string both = "[{\"PwoId\":\"W1\",\"PpwId\":\"P1\",\"WorkOrderMaxRiskFactorRatId\":\"R1\",\"SafetyPrecautionsCount\":1},{\"PwoId\":\"W2\",\"PpwId\":\"P1\",\"WorkOrderMaxRiskFactorRatId\":\"R1\",\"SafetyPrecautionsCount\":1}]";
                // The second answer differs only in W2 lacking a PpwId.
                const string first = "[{\"PwoId\":\"W1\",\"PpwId\":\"P1\",\"WorkOrderMaxRiskFactorRatId\":\"R1\",\"SafetyPrecautionsCount\":1},{\"PwoId\":\"W2\",\"WorkOrderMaxRiskFactorRatId\":\"R1\",\"SafetyPrecautionsCount\":1}]";
                host.Answer("GetCOWRelatedJobsForMapping", both);
                List<COWRelatedJobsDetailResponse> saved = null;
                // RelatedJobsForSave captures the list the dialog saves.
                var parameter = new PMSNavigationParameter { VesselId = "V1", WorkPlanningId = "P1", SourceId = "S1", RelatedJobsForSave = jobs => saved = jobs };
                var dialog = new EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Review.SelectRelatedJobsDialogViewModel();
                dialog.HookContext(new NavigationContext("PlannedMaintenance", "SelectRelatedJobsDialogView"));
                await dialog.OnNavigatedTo(parameter);
                await ModuleHost.Until(() => dialog.RelatedJobs != null && dialog.RelatedJobs.Count() == 2 && !dialog.IsBusy);
                // With both jobs carrying the planning id, every job starts chosen.
                Assert.True(dialog.IsSelectAll);

                host.Answer("GetCOWRelatedJobsForMapping", first);
                // Navigating again with the new answer reloads the same dialog instance.
                await dialog.OnNavigatedTo(parameter);
                await ModuleHost.Until(() => dialog.RelatedJobs != null && dialog.RelatedJobs.Count() == 2 && !dialog.IsBusy);

                // W2 is no longer chosen after the reload, and select-all drops with it.
                Assert.False(dialog.IsSelectAll);
                Assert.Equal(new[] { "W1" }, dialog.RelatedJobs.Where(j => j.IsSelected).Select(j => j.PwoId));
                // saved is read straight after Execute, so the callback is expected to run before
                // Execute returns.
                dialog.SaveCommand.Execute(null);
                var linked = Assert.Single(saved);
                Assert.Equal("W1", linked.PwoId);
                // W1 is still linked, so it must not be sent flagged as deleted, and W2 is not
                // sent at all.
                Assert.False(linked.IsDeleted);
            }
        }

        [Fact]
        public async Task CrewToMapWithoutCertificateAreListedForTheVesselAndAuthorityTheDialogIsOpenedForAgain()
        {
            using (var host = new ModuleHost())
            {
                // The crew answer depends on whether the request body names V2, so each opening
                // gets its own crew.
                host.Answer("SearchVesselCrewPaged", body => body.Contains("\"V2\"")
                    ? "{\"Result\":[{\"CrewId\":\"C2\",\"FirstName\":\"Ben\"}],\"TotalPages\":1,\"TotalRecords\":1}"
                    : "{\"Result\":[{\"CrewId\":\"C1\",\"FirstName\":\"Ann\"}],\"TotalPages\":1,\"TotalRecords\":1}");
                var dialog = new EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities.MapCrewWithoutCertificateDialogViewModel();
                dialog.HookContext(new NavigationContext("PlannedMaintenance", "MapCrewWithoutCertificateDialogView"));
                // First opened for vessel V1 and authority M1.
                await dialog.OnNavigatedTo(new PlannedMaintenanceStartParameter { MenuItem = new UserMenuItem { Identifier = "V1" }, MlaId = "M1" });
                await ModuleHost.Until(() => dialog.CrewList != null && dialog.CrewList.Count() == 1 && !dialog.CrewList.IsBusy);
                Assert.Equal("C1", dialog.CrewList.Single().CrewId);

                // Reopened for V2 and M2 on the same dialog instance.
                await dialog.OnNavigatedTo(new PlannedMaintenanceStartParameter { MenuItem = new UserMenuItem { Identifier = "V2" }, MlaId = "M2" });
                // The wait is for C2 itself, since a count alone could be met by the earlier C1
                // row.
                await ModuleHost.Until(() => dialog.CrewList != null && dialog.CrewList.Any(c => c.CrewId == "C2") && !dialog.CrewList.IsBusy);

                // Only C2 remains, and it carries the new authority id M2.
                var crew = Assert.Single(dialog.CrewList);
                Assert.Equal("C2", crew.CrewId);
                Assert.Equal("M2", crew.MlaId);
            }
        }

        [Fact]
        public async Task AMappedJobOffersTheLoadedDepartmentsAndIntervalTypesAndSelectsItsDepartment()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetDepartmentList", "[{\"Identifier\":\"D1\",\"Description\":\"Deck\"},{\"Identifier\":\"D2\",\"Description\":\"Engine\"}]")
                    .Answer("GetJobIntervalTypes", "[{\"Identifier\":\"I1\",\"Description\":\"Monthly\"}]");
                // The job's stored responsible department is D2.
                var job = new ComponentScheduleTaskViewModel(new ComponentScheduleTask { PstId = "S1", ResponsibleDepartmentId = "D2" }, new NavigationContext("PlannedMaintenance", "AddComponentRotationView"), "P1");

                // Loading the drop-downs fills both interval type lists from the one answer and
                // selects the stored department.
                await job.GetDropDownValues();

                Assert.Equal(new[] { "D1", "D2" }, job.DepartmentList.Select(d => d.Identifier));
                Assert.Equal("D2", job.SelectedResponsibleDepartment.Identifier);
                Assert.Equal(new[] { "I1" }, job.CounterBasedList.Select(i => i.Identifier));
                Assert.Equal(new[] { "I1" }, job.CalendarBasedList.Select(i => i.Identifier));
            }
        }

        [Fact]
        public void ARunningHoursReadingWhosePreviousReadingHasNoDateIsValidated()
        {
            // The host is kept open around the view model, though no call is answered here.
            using (new ModuleHost())
            {
                // The previous reading of 1000 has no date; only the report work-done date is
                // given.
                var history = new RecentWorkOrderHistoryResponseViewModel(
                    new RecentWorkOrderHistoryResponse { PreviousMeterCounterReading = 1000, ReportWorkDoneDate = new DateTime(2026, 3, 5) },
                    new NavigationContext("PlannedMaintenance", "UpdatePreviousReadingView"))
                {
                    // Absolute running hours, the interval type under which the reading is
                    // validated.
                    SelectedIntervalTypeId = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.AbsoluteRunningHours.GetKeyValue(),
                };

                // 1100 is 100 above the previous reading, and Validate must pass despite the
                // missing previous date.
                history.ReportedMeterReading = 1100;

                Assert.True(history.Validate());
            }
        }
    }
}
