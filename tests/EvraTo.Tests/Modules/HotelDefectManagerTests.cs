/*
 * Drives the hotel defect manager's view models against a ModuleHost that answers named service
 * calls with canned JSON, then checks the request bodies they sent and the state and alerts they
 * show. Each test builds a view model, hooks a NavigationContext, calls OnNavigatedTo with the
 * parameters that screen reads, and then executes its commands. Commands that call a service
 * finish later, so tests wait with ModuleHost.Until on a visible outcome before reading requests.
 * A Messenger registration under the dialog's ParentId receives what a dialog reports after a
 * save, and every test that registers a token unregisters it before the test ends.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.CloseWorkOrder;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ChangeResponsibility;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.HDMJobDescription;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.Jobs;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.SearchDefects;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.HotelDefectManager.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 019: the hotel defect dashboard of the user's vessels for this month; closing a reviewed work order; reopening, deleting and rejecting defects, a work order's reschedules and responsibility, a job's vessel guidelines, the departments assigned to a vessel's areas, and searching defects by passenger and cabin.
    /// </summary>
    public class HotelDefectManagerTests
    {
        /// <summary>
        /// The dashboard request must cover the current calendar month. StartDate is the 1st, and
        /// EndDate is the 1st of the next month minus one day, so a 30-day month gives 1 to 30.
        /// Only the first vessel row comes back checked, and VesselCount counts every row returned.
        /// </summary>
        [Fact]
        public async Task TheDashboardShowsThisMonthsVesselsWithTheFirstChecked()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHotelDefectDashboardDetail", "[{\"VesselId\":\"V1\",\"VesselName\":\"Aurora\",\"DueCount\":1,\"OverdueCount\":0},{\"VesselId\":\"V2\",\"VesselName\":\"Borealis\",\"DueCount\":0,\"OverdueCount\":2}]");
                var start = new HotelDefectManagerStartViewModel();
                start.HookContext(new NavigationContext("HotelDefectManager", "HotelDefectManagerStartView"));
                // The dashboard takes no parameters. Its results are read straight after the await
                // with no Until, so the load completes inside OnNavigatedTo.
                await start.OnNavigatedTo(null);

                var request = JObject.Parse(host.BodyOf("GetHotelDefectDashboardDetail"));
                // AddMonths(1).AddDays(-1) on this value gives the month's last day, whatever its
                // length, which is what EndDate must equal.
                var month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                Assert.Equal(month, (DateTime)request["StartDate"]);
                Assert.Equal(month.AddMonths(1).AddDays(-1), (DateTime)request["EndDate"]);
                Assert.Equal(new[] { "Aurora", "Borealis" }, start.VesselDefectDetails.Select(v => v.Entity.VesselName));
                Assert.Equal(new[] { true, false }, start.VesselDefectDetails.Select(v => v.IsChecked));
                Assert.Equal(2, start.VesselCount);
            }
        }

        /// <summary>
        /// A whitespace-only comment counts as blank, so no request may be recorded for it. A real
        /// comment goes out with the ids from the WorkOrderRequest handed in on navigation.
        /// </summary>
        [Fact]
        public async Task AWorkOrderIsReopenedOnlyWithAComment()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("UpdateHotelWOStatus", "{\"Result\":true}");
                var reopen = new HMMReopenWOViewModel();
                reopen.HookContext(new NavigationContext("HotelDefectManager", "HMMReopenWOView"));
                await reopen.OnNavigatedTo(new Dictionary<string, object> { { "WorkOrderRequest", new HotelWOStatusUpdateRequest { HdwIds = new List<string> { "W1" } } } });

                reopen.ReopenComment = " ";
                reopen.SaveCommand.Execute(null);
                // BodyOf gives null for a service that received no request, which is how the test
                // shows the blank comment was refused.
                Assert.Null(host.BodyOf("UpdateHotelWOStatus"));

                reopen.ReopenComment = "Leak is back";
                reopen.SaveCommand.Execute(null);
                // The alert appears only after the service has replied, so once it shows, the
                // request body has been recorded.
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());
                var request = JObject.Parse(host.BodyOf("UpdateHotelWOStatus"));
                Assert.Equal("W1", (string)request["HdwIds"].Single());
                Assert.Equal("Leak is back", (string)request["ReopenComment"]);
                Assert.Equal("Information: Defect reopened successfully.", host.Dialogs.Alerts.Single());
            }
        }

        /// <summary>
        /// One dialog serves both actions, and IsDeleteDefect picks the title, the service and the
        /// alert text. Each successful save sends a bool under the dialog's ParentId, and told
        /// counts these.
        /// </summary>
        [Fact]
        public async Task ADefectIsDeletedOrRejectedWithItsCommentAndItsListIsTold()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("DeleteHotelDefect", "{\"Result\":true}").Answer("RejectHotelDefect", "{\"Result\":true}");
                var told = 0;
                var token = new object();
                // The token is registered under "P1", the same ParentId the dialog is given, so
                // only this dialog's reports are counted.
                Messenger.Default.Register<bool>(token, "P1", b => told++);
                Func<bool, Task<HDMAddDeleteRejectCommentViewModel>> comment = async delete =>
                {
                    var dialog = new HDMAddDeleteRejectCommentViewModel();
                    dialog.HookContext(new NavigationContext("HotelDefectManager", "HDMAddDeleteRejectCommentView"));
                    await dialog.OnNavigatedTo(new Dictionary<string, object> { { "DefectWorkOrderId", "W1" }, { "ParentId", "P1" }, { "IsDeleteDefect", delete } });
                    dialog.DeleteRejectComment.Comment = delete ? "Raised twice" : "Not a defect";
                    dialog.SaveCommand.Execute(null);
                    // told is shared across both calls: it reaches 1 after the delete and 2 after
                    // the reject. For this reason the delete on the next lines must run before the
                    // reject.
                    await ModuleHost.Until(() => told == (delete ? 1 : 2));
                    return dialog;
                };

                Assert.Equal("Delete Comment", (await comment(true)).Title);
                Assert.Equal("Reject Comment", (await comment(false)).Title);
                Messenger.Default.Unregister(token);

                // The delete body is checked only for its comment, while the reject body below
                // must also carry the work order id as HdwId.
                Assert.Equal("Raised twice", (string)JObject.Parse(host.BodyOf("DeleteHotelDefect"))["Comment"]);
                var rejected = JObject.Parse(host.BodyOf("RejectHotelDefect"));
                Assert.Equal(new[] { "W1", "Not a defect" }, new[] { (string)rejected["HdwId"], (string)rejected["Comment"] });
                // Alerts are kept in the order shown, delete first and then reject.
                Assert.Equal(new[] { "Information: Defect deleted successfully.", "Information: Defect rejected successfully." }, host.Dialogs.Alerts);
            }
        }

        /// <summary>
        /// With a WorkOrderId, the screen posts to GetHMMWorkOrderRescheduleLog with HdwId and a
        /// GetActive flag taken from GetActiveLogs. With only a WorkOrderHistoryId, it calls
        /// GetRescheduleHistoryByHrwId instead.
        /// </summary>
        [Fact]
        public async Task AWorkOrdersReschedulesAreListedFromItsOwnLogOrFromItsHistory()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHMMWorkOrderRescheduleLog", "[{\"WorkOrderReasonDescription\":\"Parts awaited\"},{\"WorkOrderReasonDescription\":\"Port stay\"}]")
                    .Answer("GetRescheduleHistoryByHrwId", "[{\"WorkOrderReasonDescription\":\"Dry dock\"}]");
                Func<string, string, Task<RescheduleHistoryViewModel>> open = async (workOrder, history) =>
                {
                    var logs = new RescheduleHistoryViewModel();
                    logs.HookContext(new NavigationContext("HotelDefectManager", "RescheduleHistoryView"));
                    await logs.OnNavigatedTo(new Dictionary<string, object> { { "WorkOrderId", workOrder }, { "WorkOrderHistoryId", history }, { "GetActiveLogs", true } });
                    // LogsList stays null until the service reply has been turned into rows.
                    await ModuleHost.Until(() => logs.LogsList != null);
                    return logs;
                };

                var current = await open("W1", null);
                var past = await open(null, "HR1");

                var request = JObject.Parse(host.BodyOf("GetHMMWorkOrderRescheduleLog"));
                Assert.Equal("W1", (string)request["HdwId"]);
                Assert.True((bool)request["GetActive"]);
                Assert.Equal(new[] { "Parts awaited", "Port stay" }, current.LogsList.Select(l => l.Entity.WorkOrderReasonDescription));
                // The history call carries its id in the query string rather than in a JSON body,
                // so it is found through the recorded request paths.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetRescheduleHistoryByHrwId?workOrderHistoryId=HR1"));
                Assert.Equal("Dry dock", past.LogsList.Single().Entity.WorkOrderReasonDescription);
            }
        }

        /// <summary>
        /// DescriptionKey seeds the current guidelines, and saving them unchanged sends nothing.
        /// After a change, the Result of the reply ("J1") is sent as a string under ParentId.
        /// </summary>
        [Fact]
        public async Task AJobsVesselGuidelinesAreSavedOnlyWhenChangedAndItsJobIsTold()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("SaveHMMVesselJobDescription", "{\"Result\":\"J1\"}");
                string told = null;
                var token = new object();
                Messenger.Default.Register<string>(token, "P1", id => told = id);
                var update = new HdmUpdateWorkOrderDescriptionViewModel();
                update.HookContext(new NavigationContext("HotelDefectManager", "HdmUpdateWorkOrderDescriptionView"));
                await update.OnNavigatedTo(new Dictionary<string, object> { { "JobId", "J1" }, { "ParentId", "P1" }, { "IsVesselDescription", true }, { "DescriptionKey", "Check valves" } });

                // With IsVesselDescription set, the dialog's title is "Update".
                Assert.Equal("Update", update.Title);
                update.SaveCommand.Execute(null);
                // The text still equals its DescriptionKey here, so no save request may exist yet.
                Assert.Null(host.BodyOf("SaveHMMVesselJobDescription"));

                update.NewJobDescription = "Check valves monthly";
                update.SaveCommand.Execute(null);
                // The job id is reported only after the save reply arrives, so the test waits on
                // told.
                await ModuleHost.Until(() => told != null);
                Messenger.Default.Unregister(token);

                var request = JObject.Parse(host.BodyOf("SaveHMMVesselJobDescription"));
                // The request names the job HjbId and carries the new text as
                // VesselJobDescription.
                Assert.Equal(new[] { "J1", "Check valves monthly" }, new[] { (string)request["HjbId"], (string)request["VesselJobDescription"] });
                Assert.Equal("J1", told);
                Assert.Equal("Information: Vessel job description updated successfully.", host.Dialogs.Alerts.Single());
            }
        }

        /// <summary>
        /// This dialog calls no service. AddCommand reports the trimmed text under ParentId, and
        /// the assertions run without waiting, so it reports synchronously.
        /// </summary>
        [Fact]
        public async Task EditedGuidelinesAreHandedBackTrimmedAndNeverBlank()
        {
            using (new ModuleHost())
            {
                string handed = null;
                var token = new object();
                Messenger.Default.Register<string>(token, "P1", g => handed = g);
                var edit = new EditVesselGuidelinesDialogViewModel();
                edit.HookContext(new NavigationContext("HotelDefectManager", "EditVesselGuidelinesDialogView"));
                await edit.OnNavigatedTo(new Dictionary<string, object> { { "VesselGuidelines", "Use gloves" }, { "ParentId", "P1" } });

                // Whitespace alone trims to nothing and must not be reported.
                edit.VesselGuidelines = "   ";
                edit.AddCommand.Execute(null);
                Assert.Null(handed);
                edit.VesselGuidelines = " Use gloves and goggles ";
                edit.AddCommand.Execute(null);
                Messenger.Default.Unregister(token);
                // Leading and trailing spaces are removed before the text is handed back.
                Assert.Equal("Use gloves and goggles", handed);
            }
        }

        /// <summary>
        /// Save stays disabled until the list changes. Deleting the selected row marks it
        /// IsDeleted, and a successful save reloads the list from GetAutoAssignDepartments.
        /// </summary>
        [Fact]
        public async Task AVesselsAreaDepartmentIsDeletedAloneAndTheListReloaded()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetAutoAssignDepartments", "[{\"HaoId\":\"A1\",\"AreaName\":\"Galley\"},{\"HaoId\":\"A2\",\"AreaName\":\"Cabins\"}]")
                    .Answer("SaveAutoAssignDepartments", "{\"Result\":true}");
                var list = new AutoAssignDepartmentListViewModel();
                list.HookContext(new NavigationContext("HotelDefectManager", "AutoAssignDepartmentListView"));
                await list.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" } });
                await ModuleHost.Until(() => list.AutoAssignDepartments != null);

                Assert.Equal(new[] { "Galley", "Cabins" }, list.AutoAssignDepartments.Select(d => d.Entity.AreaName));
                // Nothing has been edited yet, so Save cannot run.
                Assert.False(list.SaveCommand.CanExecute(null));
                list.SelectedItem = list.AutoAssignDepartments[1];
                list.DeleteCommand.Execute(null);
                list.SaveCommand.Execute(null);
                // Two GetAutoAssignDepartments calls are expected: one from navigation and one
                // from the reload after the save.
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.Contains("GetAutoAssignDepartments")) == 2);

                // Only the deleted Cabins row (A2) is sent; the untouched Galley row is not.
                var saved = JArray.Parse(host.BodyOf("SaveAutoAssignDepartments")).Single();
                Assert.Equal("A2", (string)saved["HaoId"]);
                Assert.True((bool)saved["IsDeleted"]);
                Assert.Equal("Success: Auto Assign Department deleted successfully.", host.Dialogs.Alerts.Single());
            }
        }

        /// <summary>
        /// With ApprovalRequired in the details, a save without NewApproverId sends nothing and
        /// shows no alert. Choosing a department loads the approver ranks from GetCrewRanks.
        /// </summary>
        [Fact]
        public async Task AWorkOrdersNewResponsibilityNeedsAnApproverWhereApprovalIsRequired()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHMMWOResponsibilityDetails", "{\"HdwId\":\"W1\",\"ApprovalRequired\":true,\"OldResponsibleRankId\":\"R1\"}")
                    .Answer("GetCrewRanks", "[{\"Identifier\":\"R7\",\"Description\":\"Chief Steward\"}]")
                    .Answer("SaveHMMWorkOrderResponsibility", "{\"Result\":{\"HdwId\":\"W1\"}}");
                var told = false;
                var token = new object();
                Messenger.Default.Register<bool>(token, "P1", b => told = b);
                var change = new HmmChangeResponsibilityDialogViewModel();
                change.HookContext(new NavigationContext("HotelDefectManager", "HmmChangeResponsibilityDialogView"));
                await change.OnNavigatedTo(new Dictionary<string, object> { { "WorkOrderId", "W1" }, { "VesselId", "V1" }, { "ParentId", "P1" } });
                var detail = change.WorkOrderResponsibilityDetail;
                detail.NewResponsibleDepartmentId = "D3";
                // Setting the department starts the GetCrewRanks load, and the test waits for its
                // single rank to arrive.
                await ModuleHost.Until(() => detail.ApproversList?.Count == 1);
                detail.NewResponsibleRankId = "R5";

                change.SaveCommand.Execute(null);
                // The blocked save shows no alert at all, not even a warning.
                Assert.Empty(host.Dialogs.Alerts);

                detail.NewApproverId = "R7";
                change.SaveCommand.Execute(null);
                // told becomes true when the dialog reports success under ParentId after the save
                // reply.
                await ModuleHost.Until(() => told);
                Messenger.Default.Unregister(token);

                var request = JObject.Parse(host.BodyOf("SaveHMMWorkOrderResponsibility"));
                // The body keeps HdwId from the loaded details and takes the department, rank and
                // approver from the edited fields.
                Assert.Equal(new[] { "W1", "D3", "R5", "R7" }, new[] { "HdwId", "NewResponsibleDepartmentId", "NewResponsibleRankId", "NewApproverId" }.Select(k => (string)request[k]));
                Assert.Equal("Information: Responsibility changed successfully.", host.Dialogs.Alerts.Last());
            }
        }

        /// <summary>
        /// The cabin list is loaded from GetCabins on navigation. A search sends a RequestEntity
        /// that holds the vessel, the passenger name and the chosen cabin's ComponentId.
        /// </summary>
        [Fact]
        public async Task AVesselsDefectsAreSearchedByPassengerAndCabin()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetCabins", "[{\"ComponentId\":\"K1\",\"ComponentName\":\"Suite 101\"}]")
                    .Answer("GetHDMWorkBasketSearchResponse", "{\"Result\":[{\"HdwId\":\"W1\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}");
                var search = new SearchDefectsDialogViewModel();
                search.HookContext(new NavigationContext("HotelDefectManager", "SearchDefectsDialogView"));
                await search.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" }, { "ParentId", "P1" } });
                // CabinLookup stays null until GetCabins has answered.
                await ModuleHost.Until(() => search.CabinLookup != null);

                search.PassengerName = "Lee";
                search.SelectedCabin = search.CabinLookup.Single();
                search.SearchCommand.Execute(null);
                await ModuleHost.Until(() => search.HotelDefects.Count() == 1);

                var request = JObject.Parse(host.BodyOf("GetHDMWorkBasketSearchResponse"))["RequestEntity"];
                // These key names are the ones the search request uses; SuitId carries the cabin's
                // ComponentId ("K1").
                Assert.Equal(new[] { "V1", "Lee", "K1" }, new[] { "VesselId", "PassagerName", "SuitId" }.Select(k => (string)request[k]));
                Assert.Equal("W1", search.HotelDefects.Single().HdwId);
            }
        }

        /// <summary>
        /// The detail request takes VesselId from the SelectedVessel's Identifier and HdwId from
        /// the SelectedWorkOrder. All symptom descriptions are joined with ", ", and the symptom
        /// whose PwsId is the OtherSymptoms key turns on ShowOtherSymptoms and supplies its
        /// Comment.
        /// </summary>
        [Fact]
        public async Task AReviewedWorkOrderShowsItsReportedSymptomsAndIsClosed()
        {
            using (var host = new ModuleHost())
            {
                // The second symptom's PwsId is built from WorkOrderSymptom.OtherSymptoms, so it
                // matches the key the view model compares against.
                host.Answer("GetScheduledHotelWODetail", "{\"WorkOrderSymptoms\":[{\"PwsId\":\"S1\",\"SymptomDescription\":\"Leak\"},"
                    + "{\"PwsId\":\"" + WorkOrderSymptom.OtherSymptoms.GetKeyValue() + "\",\"SymptomDescription\":\"Other\",\"Comment\":\"Smell\"}]}")
                    .Answer("UpdateHotelWOStatus", "{\"Result\":true}");
                var close = new HmmCloseWorkOrderDialogViewModel();
                close.HookContext(new NavigationContext("HotelDefectManager", "HmmCloseWorkOrderDialogView"));
                await close.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "SelectedVessel", new UserMenuItem { Identifier = "V1", DisplayText = "Aurora" } },
                    { "SelectedWorkOrder", new HotelDefectWorkBasketResponseViewModel(new HotelDefectWorkBasketResponse { HdwId = "W1" }, close.NavigationContext, false) },
                    { "ParentId", "P1" }, { "IsComponentCounterUpdated", false }
                });
                // The symptoms are read after the details are kept, the other symptoms' comment last.
                await ModuleHost.Until(() => close.OtherSymptomsObserved != null);

                Assert.Equal(new[] { "V1", "W1" }, new[] { "VesselId", "HdwId" }.Select(k => (string)JObject.Parse(host.BodyOf("GetScheduledHotelWODetail"))[k]));
                // The two descriptions, "Leak" and "Other", are joined in reply order into "Leak,
                // Other".
                Assert.Equal("Leak, Other", close.SymptomsObeserved);
                Assert.True(close.ShowOtherSymptoms);
                Assert.Equal("Smell", close.OtherSymptomsObserved);

                // Closing sends UpdateHotelWOStatus with the selected work order's id in HdwIds,
                // and its alert signals that the reply has arrived.
                close.CloseWorkOrderCommand.Execute(null);
                await ModuleHost.Until(() => host.Dialogs.Alerts.Any());
                Assert.Equal("W1", (string)JObject.Parse(host.BodyOf("UpdateHotelWOStatus"))["HdwIds"].Single());
                Assert.Equal("Information: Defect closed successfully.", host.Dialogs.Alerts.Single());
            }
        }

        /// <summary>
        /// After the approvers for a new department arrive, both the detail and the
        /// NavigationContext must report that they are no longer busy.
        /// </summary>
        [Fact]
        public async Task AWorkOrdersApproversLoadedForANewDepartmentLeaveTheDialogFree()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHMMWOResponsibilityDetails", "{\"HdwId\":\"W1\",\"ApprovalRequired\":true}")
                    .Answer("GetCrewRanks", "[{\"Identifier\":\"R7\",\"Description\":\"Chief Steward\"}]");
                var change = new HmmChangeResponsibilityDialogViewModel();
                change.HookContext(new NavigationContext("HotelDefectManager", "HmmChangeResponsibilityDialogView"));
                await change.OnNavigatedTo(new Dictionary<string, object> { { "WorkOrderId", "W1" }, { "VesselId", "V1" }, { "ParentId", "P1" } });
                var detail = change.WorkOrderResponsibilityDetail;

                detail.NewResponsibleDepartmentId = "D3";
                // The list can arrive before the busy flag is cleared, so the test waits on both
                // conditions.
                await ModuleHost.Until(() => detail.ApproversList?.Count == 1 && !change.NavigationContext.IsBusy);

                Assert.False(detail.IsBusy);
                Assert.False(change.NavigationContext.IsBusy);
            }
        }

        /// <summary>
        /// Even with no vessel and no service answers, opening the jobs screen yields one category
        /// node with a null Name and a job description list that is not null.
        /// </summary>
        [Fact]
        public async Task TheJobsScreenOpenedWithoutAVesselBuildsItsTreeAndList()
        {
            using (new ModuleHost())
            {
                var jobs = new HdmJobsViewModel();
                jobs.HookContext(new NavigationContext("HotelDefectManager", "HdmJobsView"));
                await jobs.OnNavigatedTo(null);

                Assert.Null(jobs.CategoryComponent.Single().Name);
                Assert.NotNull(jobs.JobDescriptionList);
            }
        }

        /// <summary>
        /// The approval screen's Items hold one request tab whose detail comes from the
        /// GetRescheduleHMMWOForEdit reply. The approve command can run once that tab has loaded.
        /// </summary>
        [Fact]
        public async Task ARescheduleRequestIsShownForApprovalWithoutItsHeader()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetRescheduleHMMWOForEdit", "{\"HdwId\":\"W1\",\"NewDueDate\":\"2026-05-01T00:00:00\"}");
                var approve = new HotelDefectApproveRescheduleNavigationViewModel();
                approve.HookContext(new NavigationContext("HotelDefectManager", "HotelDefectApproveRescheduleNavigationView"));
                // ComponentId, JobIntervalTypeId and RescheduleCount are passed as present keys
                // with null values.
                await approve.OnNavigatedTo(new Dictionary<string, object>
                {
                    { "WorkOrderId", "W1" }, { "ParentId", "P1" }, { "VesselId", "V1" }, { "ComponentId", null },
                    { "DueDate", new DateTime(2026, 4, 1) }, { "JobIntervalTypeId", null }, { "RescheduleCount", null }
                });
                // Items stays null until the reschedule detail has been read.
                await ModuleHost.Until(() => approve.Items != null);

                Assert.Equal("W1", approve.Items.OfType<HotelDefectApproveRescheduleRequestTabViewModel>().Single().RescheduleRequestDetail.Entity.HdwId);
                Assert.True(approve.ApproveRequestCommand.CanExecute(null));
            }
        }

        /// <summary>
        /// Validate compares a row's value with the other rows' values, ignoring case and
        /// surrounding spaces, and never with the row's own value.
        /// </summary>
        [Fact]
        public void AHierarchysAlternateNameIsADuplicateOnlyOfAnotherRowsName()
        {
            using (new ModuleHost())
            {
                var context = new NavigationContext("HotelDefectManager", "HdmManageHierarchyStartView");
                var names = new HdmManageHierarchyDetailsCollection(context);
                Func<string, HdmManageHierarchyDataViewModel> row = value => new HdmManageHierarchyDataViewModel(new VesselSpecificAttribute { AttributeDetail = new VesselSpecificAttributeDetail { AttributeValue = value } }, context, null, null);
                var lido = row("Lido");
                names.Add(lido);
                // A lone row cannot clash with itself, so it passes.
                Assert.True(names.Validate(lido, null));

                var again = row(" lido ");
                names.Add(again);
                // " lido " trims and case-folds to the same name as "Lido", so the second row is a
                // duplicate.
                Assert.False(names.Validate(again, null));
            }
        }

        /// <summary>
        /// No answer is registered, so the log service returns nothing and RefreshAsync must leave
        /// the collection empty.
        /// </summary>
        [Fact]
        public async Task AJobsLogWithNoEntriesShowsNoRows()
        {
            using (new ModuleHost())
            {
                var logs = new HdmJobAuditLogDetailsCollection(new NavigationContext("HotelDefectManager", "HdmAddEditJobNavigationView"), "J1");
                await logs.RefreshAsync();

                Assert.Empty(logs);
            }
        }

        /// <summary>
        /// The only side details menu item opens the work order's details and sends
        /// GetHDMRelatedJobs. With no answer for the details, WorkOrderDetails stays null and the
        /// spares command stays disabled.
        /// </summary>
        [Fact]
        public async Task AStandingWorkOrdersSparesOpenOnlyOnceItsDetailsHaveCome()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetHDMStandingWorkOrder", "[{\"PwoId\":\"W2\",\"JobName\":\"Clean filters\"}]");
                var standing = new EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddStandingWO.HdmStandingWorkOrderNavigationViewModel();
                standing.HookContext(new NavigationContext("HotelDefectManager", "HdmStandingWorkOrderNavigationView"));
                await standing.OnNavigatedTo(new Dictionary<string, object> { { "SelectedVessel", new UserMenuItem { Identifier = "V2", UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel } } });
                await ModuleHost.Until(() => standing.WorkOrders.Any());
                standing.SelectedWorkOrder = standing.WorkOrders.Single();
                standing.SideDetails.ShowDetailsMenu.Single().Command.Execute(null);
                // The wait needs both the related-jobs request and the side details to stop being
                // busy before the details are read.
                await ModuleHost.Until(() => host.BodyOf("GetHDMRelatedJobs") != null && !standing.SideDetails.IsBusy);

                // The server sent no details for the work order, so there are no spares to show.
                Assert.Null(standing.SideDetails.WorkOrderDetails);
                Assert.False(standing.SideDetails.ViewSparesCommand.CanExecute(null));
            }
        }

        /// <summary>
        /// With no work order loaded there is no task to pick, so saving must warn rather than send
        /// anything.
        /// </summary>
        [Fact]
        public async Task ARoundsReportWithNoTasksLoadedAsksForASelectionWhenSaved()
        {
            using (var host = new ModuleHost())
            {
                var report = new EvraTo.Framework.HotelDefectManager.ViewModel.Start.RoundWorkOrder.HdmRoundsReportWorkDoneViewModel();
                report.HookContext(new NavigationContext("HotelDefectManager", "HdmRoundsReportWorkDoneView"));
                await report.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" }, { "ParentId", "P1" }, { "WorkOrderId", "W1" } });

                // The server sent no work order, so there is no task to select; a date entered on the header enables Save.
                report.WorkOrderDetails.WorkDoneDate = DateTime.Today;
                report.SaveCommand.Execute(null);

                // The warning text is compared exactly as the view model shows it.
                Assert.Equal("Warning: Atleast one work order should be selected with remark and findings.", host.Dialogs.Alerts.Single());
            }
        }
    }
}
