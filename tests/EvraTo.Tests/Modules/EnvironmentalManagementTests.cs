/*
 * Checks the environmental management screens against a ModuleHost that answers named service
 * calls with canned JSON, records requests and collects alert texts in Dialogs.Alerts. Most tests
 * hook a view model to a NavigationContext and navigate it with a parameter naming vessel V1 and
 * the record to open. They wait with ModuleHost.Until for the loaded state, then act and inspect
 * the recorded request bodies. Several leave a call unanswered, or answer it with an empty or null
 * result, to check that loading, closing or selection still behave. The last tests build row view
 * models directly to check display rules such as truncation, descriptions and coordinate
 * conversion.
 */
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.AddSEEMP;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SubViews;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 048: the environmental management landing page shows the discharge statistics of the user's vessels.
    /// </summary>
    public class EnvironmentalManagementTests
    {
        [Fact]
        public async Task TheLandingPageShowsEachVesselsDischargeStatisticsForTheFilteredPeriod()
        {
            using (var host = new ModuleHost())
            {
                // V1's logbook detail holds one row that needs an attachment, while V2's logbook
                // detail is null.
                host.Answer("GetVesselDischargeStatistics", "[{\"VesselId\":\"V1\",\"VesselName\":\"Alpha\",\"GarbageDischargeCount\":3,\"LogbookDetail\":[{\"IsAttachmentRequired\":true}]},"
                    + "{\"VesselId\":\"V2\",\"VesselName\":\"Beta\",\"LogbookDetail\":null}]");
                // The landing page comes from the view model locator and is attached by the
                // binder, as a view would do, rather than through HookContext.
                var landing = ViewModelLocator.LandingPage;
                ViewModelBinder.Attach(landing, new NavigationContext("EnvironmentalManagement", "LandingPageView"), null);
                // The wait ends on either the two rows or an alert. A failed load therefore stops
                // the wait and shows up when the empty-alerts check fails.
                await ModuleHost.Until(() => landing.VesselEnviromentManagementDischargeDetails?.Count == 2 || host.Dialogs.Alerts.Any());

                var rows = landing.VesselEnviromentManagementDischargeDetails;
                Assert.Equal(new[] { "Alpha", "Beta" }, rows.Select(r => r.VesselName));
                // An attachment is outstanding only where a logbook row requires one, and a null
                // logbook detail counts as none outstanding.
                Assert.Equal(new[] { true, false }, rows.Select(r => r.IsAttachmentOutstanding));
                // With no vessel chosen, the selection shows "Responsibilities".
                Assert.Equal("Responsibilities", landing.SelectedVessel.DisplayText);
                var sent = JObject.Parse(host.BodyOf("GetVesselDischargeStatistics"));
                // The request carries three vessel ratings and a start date no later than its end
                // date.
                Assert.Equal(3, sent["VesselRatings"].Count());
                Assert.True((System.DateTime)sent["StartDate"] <= (System.DateTime)sent["EndDate"]);
                Assert.Empty(host.Dialogs.Alerts);
            }
        }

        [Fact]
        public async Task AnEditedDedicatedCleanBallastEntryKeepsItsWasteTypeAndRecordedTransferMethod()
        {
            using (var host = new ModuleHost())
            {
                // The stored entry has waste type W2 with code B, and transfer method M2.
                host.Answer("GetBallastingDedicatedCleanBallastTankDetail", "{\"DischargeId\":\"D1\",\"VesselId\":\"V1\",\"WasteTypeCodeId\":\"W2\",\"WasteTypeCode\":\"B\",\"WasteTypeSubItemId\":\"M2\"}");
                host.Answer("GetCargoWasteType", "[{\"Identifier\":\"W1\",\"Description\":\"A\"},{\"Identifier\":\"W2\",\"Description\":\"B\"}]");
                host.Answer("GetOilItemSubCode", "[{\"EnoId\":\"M1\",\"ApplicableAtSea\":true,\"ApplicableAtport\":true},{\"EnoId\":\"M2\",\"ApplicableAtSea\":true,\"ApplicableAtport\":true}]");
                var screen = new AddBallastingOfDedicatedCleanBallastTankViewModel();
                screen.HookContext(new NavigationContext("EnvironmentalManagement", "AddBallastingOfDedicatedCleanBallastTankView"));
                await screen.OnNavigatedTo(new EnvironmentalManagementParameter { MenuItem = new UserMenuItem { Identifier = "V1" }, WasteDischargeId = "D1", IsEditMode = true });
                await ModuleHost.Until(() => screen.SelectedTransferMethod != null);

                // The sub-code request sends the stored waste type code B as EnoCode, so the
                // method list matches the stored type.
                Assert.Equal("B", (string)JObject.Parse(host.BodyOf("GetOilItemSubCode"))["EnoCode"]);
                // The stored method M2 is reselected from the returned list rather than left at
                // the first item, M1.
                Assert.Equal("M2", screen.SelectedTransferMethod.EnoId);
            }
        }

        [Fact]
        public async Task AnEditedOilyWasteEntryStillLoadsWhenNoWasteTypesComeBack()
        {
            using (var host = new ModuleHost())
            {
                // No GetCargoWasteType answer is registered, and the oil record's option type is
                // Tank.
                host.Answer("GetMachineryWasteDetail", "{\"WasteDischargeDetail\":{\"DischargeId\":\"D1\",\"VesselId\":\"V1\"},\"OilRecord\":{\"WasteTypeCodeId\":\"W1\",\"WasteTypeSubItemOptionType\":\"" + EnumsHelper.GetKeyValue(OilItemOptionType.Tank) + "\"}}");
                var screen = new AddEditOilyWasteDischargeViewModel();
                screen.HookContext(new NavigationContext("EnvironmentalManagement", "AddEditOilyWasteDischargeView"));
                // No wait follows, so the checks rely on everything being loaded by the time
                // OnNavigatedTo completes.
                await screen.OnNavigatedTo(new EnvironmentalManagementParameter { MenuItem = new UserMenuItem { Identifier = "V1" }, WasteDischargeId = "D1", IsEditMode = true });

                // With no waste types the list stays null, yet the tank details are still shown
                // for the Tank option type.
                Assert.Null(screen.OilWasteTypeList);
                Assert.True(screen.IsTanksDetailVisible);
            }
        }

        [Fact]
        public async Task OpeningASavedAccidentalOilDischargeLoadsItWithPortAndSeaFixed()
        {
            using (var host = new ModuleHost())
            {
                // The oil record is empty; only the discharge id and the vessel are given.
                host.Answer("GetAccidentallyOilDischargeTemplateDetails", "{\"WasteDischargeDetail\":{\"DischargeId\":\"D1\",\"VesselId\":\"V1\"},\"OilRecord\":{}}");
                var discharge = new AccidentallyOilDischargeViewModel();
                discharge.HookContext(new NavigationContext("EnvironmentalManagement", "AccidentallyOilDischargeView"));

                await discharge.OnNavigatedTo(new EnvironmentalManagementParameter
                {
                    MenuItem = new UserMenuItem { Identifier = "V1" },
                    DischargedType = DischargeType.AccidentallyOilDischarge,
                    WasteDischargeId = "D1",
                    IsEditMode = true,
                    ApplicableForPort = true,
                    ApplicableForSea = true
                });

                Assert.Equal("D1", discharge.TemplateDetail.WasteDischargeDetail.DischargeId);
                // When the parameter marks the entry applicable both at port and at sea, neither
                // choice can be changed in edit mode.
                Assert.False(discharge.IsAtPortEnabled);
                Assert.False(discharge.IsAtSeaEnabled);
            }
        }

        [Fact]
        public async Task AnsweringYesToSavingAnInternalTransferWithoutItsExpectedAttachmentSavesIt()
        {
            using (var host = new ModuleHost())
            {
                // The answers give one waste type, two transfer methods, one tank, and an
                // attachment-required attribute whose value is Yes.
                host.Answer("GetCargoWasteType", "[{\"Identifier\":\"W1\",\"Description\":\"Slops\"}]");
                host.Answer("GetOilItemSubCode", "[{\"EnoId\":\"E1\",\"EalIdOptionType\":\"X\",\"ApplicableAtSea\":true,\"ApplicableAtport\":true},"
                    + "{\"EnoId\":\"E2\",\"EalIdOptionType\":\"X\",\"ApplicableAtSea\":true,\"ApplicableAtport\":true}]");
                host.Answer("GetWasteTankDetails", "[{\"TankId\":\"T1\",\"TankName\":\"Slop 1\",\"TankCapacity\":100}]");
                host.Answer("GetAttributesByItemCodeId", "[{\"LookupCode\":\"" + EnvironmentAttributeLookup.AttachmentRequired.GetKeyValue()
                    + "\",\"LongDescription\":\"" + EnvironmentAttachmentMandatoryType.Yes.GetKeyValue() + "\"}]");
                // The save itself succeeds, so the attachment prompt is the only step that could
                // hold it back.
                host.Answer("SaveInternalTransferTemplateDetails", "{\"OperationSuccess\":true}");
                var transfer = new InternalTransferViewModel();
                transfer.HookContext(new NavigationContext("EnvironmentalManagement", "InternalTransferView"));
                await transfer.OnNavigatedTo(new EnvironmentalManagementParameter
                {
                    MenuItem = new UserMenuItem { Identifier = "V1" },
                    DischargedType = DischargeType.InternalTransferOfCargoAndBallast,
                    ApplicableForSea = true,
                    IsForApprove = true
                });
                // The test waits until both the methods and the tanks are listed before choosing
                // from them.
                await ModuleHost.Until(() => transfer.TransferMethodByBoolean?.Count == 2 && transfer.FromTankList?.Count == 1);
                // Choosing a method loads its attributes. The next wait covers that load, which
                // sets the mandatory-attachment object.
                transfer.SelectedTransferMethod = transfer.TransferMethodByBoolean.First();
                await ModuleHost.Until(() => transfer.AttachmentMandatoryObject != null && !transfer.IsBusy);
                var detail = transfer.InternalTransferDetail;
                transfer.SelectedFromTank = transfer.FromTankList.First();
                // The end date is set to the start date, and the quantities to 50 before and 20
                // after, giving the entry the dates and figures it is saved with.
                detail.WasteDischargeDetailModel.EndDate = detail.WasteDischargeDetailModel.StartDate;
                detail.InternalWasteDischargeModel.FromInitialQty = 50;
                detail.InternalWasteDischargeModel.FromFinalQty = 20;

                transfer.SaveCommand.Execute(null);

                // Reaching the save request means the prompt did not stop the save.
                await ModuleHost.Until(() => host.BodyOf("SaveInternalTransferTemplateDetails") != null);
                // The prompt names the expected report and asks whether to save without an
                // attachment, and it must have been shown.
                Assert.Contains("A discharge or service report is expected for this Event.\nSave without adding an attachment?", host.Dialogs.Alerts);
                Assert.NotNull(host.BodyOf("SaveInternalTransferTemplateDetails"));
            }
        }

        [Fact]
        public async Task AReportWithoutACommentDoesNotShowTheCommentOfTheReportOpenedBefore()
        {
            using (var host = new ModuleHost())
            {
                var calls = 0;
                // The answer counts its calls: the first returns a quoted string, and every later
                // call returns the JSON null.
                host.Answer("GetEUMRVReportComment", body => ++calls == 1 ? "\"Bunkers from two suppliers\"" : "null");
                var comments = new EUMRVEditCommentsNavigationViewModel();
                comments.HookContext(new NavigationContext("EnvironmentalManagement", "EUMRVEditCommentsNavigationView"));
                await comments.OnNavigatedTo(new EumrvNavParameter { VesselId = "V1", EvhId = "H1" });
                await ModuleHost.Until(() => comments.Remarks == "Bunkers from two suppliers");
                Assert.Equal("Bunkers from two suppliers", comments.Remarks);

                // Navigating the same view model to report H2 reuses it, which is how a leftover
                // remark could still be showing.
                await comments.OnNavigatedTo(new EumrvNavParameter { VesselId = "V1", EvhId = "H2" });

                // The call counter confirms that the second fetch ran before the remark is
                // checked.
                await ModuleHost.Until(() => calls == 2 && !comments.IsBusy);
                // A null comment must leave the remark empty rather than keep the first report's
                // text.
                Assert.True(string.IsNullOrEmpty(comments.Remarks));
            }
        }

        [Fact]
        public async Task SavingALoadingWhoseTemplateHidesTheInitialQuantityKeepsItsSavedTankRows()
        {
            using (var host = new ModuleHost())
            {
                // The stored entry has one tank row, R1, with 40 discharged.
                host.Answer("GetLoadingAndBallastingTemplateDetails", "{\"WasteDischargeDetail\":{\"DischargeId\":\"D1\",\"VesselId\":\"V1\",\"StartDate\":\"2026-03-01T10:00:00\",\"EndDate\":\"2026-03-01T12:00:00\"},"
                    + "\"OilRecord\":{\"WasteTypeCodeId\":\"W1\",\"WasteTypeSubItemId\":\"E1\"}}");
                host.Answer("GetCargoWasteType", "[{\"Identifier\":\"W1\",\"Description\":\"Cargo\"}]");
                host.Answer("GetOilItemSubCode", "[{\"EnoId\":\"E1\",\"EalIdOptionType\":\"X\",\"ApplicableAtSea\":true,\"ApplicableAtport\":true}]");
                host.Answer("GetWasteTankDetails", "[{\"EidId\":\"R1\",\"TankId\":\"T1\",\"TankName\":\"Cargo 1\",\"TankCapacity\":100,\"DischargeQty\":40}]");
                host.Answer("SaveLoadingAndBallastingTemplateDetails", "{\"OperationSuccess\":true}");
                var loading = new LoadingAndBallastingDetailViewModel();
                loading.HookContext(new NavigationContext("EnvironmentalManagement", "LoadingAndBallastingDetailView"));
                // Param1 carries the template setting that hides the initial quantity column. The
                // shared object is the discharge event, EV1, that the entry belongs to.
                await loading.OnNavigatedTo(new EnvironmentalManagementParameter
                {
                    MenuItem = new UserMenuItem { Identifier = "V1" },
                    DischargedType = DischargeType.Ballasting,
                    WasteDischargeId = "D1",
                    IsEditMode = true,
                    IsForApprove = true,
                    Param1 = "{\"HideInitialQtyColumn\":\"1\"}",
                    SharedObject = new EnvironmentLogbookDischargeEventViewModel(new EnvironmentLogbookDischargeEvent { DischargeEventId = "EV1" }, null)
                });
                // The wait covers the method, the single tank row and the end of loading, so a
                // late load cannot overwrite the edit that follows.
                await ModuleHost.Until(() => loading.SelectedTransferMethod != null && loading.TankDetailsList?.Count == 1 && !loading.IsBusy);

                // Edits the one tank row from 40 to 45.
                loading.TankDetailsList.Single().DischargeQty = 45;
                loading.SaveCommand.Execute(null);

                await ModuleHost.Until(() => host.BodyOf("SaveLoadingAndBallastingTemplateDetails") != null);
                // The saved body holds exactly one tank row: R1 keeps its key, is not marked
                // deleted, and carries the edited 45.
                var tank = JObject.Parse(host.BodyOf("SaveLoadingAndBallastingTemplateDetails"))["WasteROBDetail"].Single();
                Assert.Equal("R1", (string)tank["EidId"]);
                Assert.False((bool)tank["IsDeleted"]);
                Assert.Equal(45m, (decimal)tank["DischargeQty"]);
            }
        }

        [Fact]
        public async Task APlanWithoutAVoyageSummaryStillShowsItsMainEngineTargets()
        {
            using (var host = new ModuleHost())
            {
                // One master comment row in the main engine category for plan P1.
                host.Answer("GetSeempVesselMasterComments", "[{\"ScaId\":\"" + SeempCategory.MainEngine.GetKeyValue() + "\",\"SphId\":\"P1\"}]");
                // The tab is built with a context instead of being navigated to.
                var details = new SeempDetailsTabViewModel(new NavigationContext("EnvironmentalManagement", "SEEMPStartView"));

                details.Refresh(new SeempHeaderResponseViewModel(new SeempHeaderResponse { SphId = "P1", VesId = "V1" }, details.NavigationContext));
                // The wait ends on either a target view or a finished parameter list, so the test
                // ends even if no target view is made.
                await ModuleHost.Until(() => details.SelectedTargetView != null || (details.PerformanceParameterList != null && !details.IsBusy));

                // The voyage summary is requested with the plan id but never answered.
                Assert.Contains(host.Requests, r => r.PathAndQuery.Contains("/GetSeempVoyageSummary?sphId=P1"));
                Assert.IsType<MainEngineTargetViewModel>(details.SelectedTargetView);
                // The main engine target still appears and reports no voyage details.
                Assert.False(((MainEngineTargetViewModel)details.SelectedTargetView).HasVoyageDetails);
            }
        }

        [Fact]
        public async Task TheSeempPlansOfAVesselLoadWhenNoStatusesComeBack()
        {
            using (var host = new ModuleHost())
            {
                // One paged result holding plan P1 for V1.
                host.Answer("GetSeempHeaderPreviewsPaged", "{\"Result\":[{\"SphId\":\"P1\",\"VesId\":\"V1\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}");
                var plans = new SEEMPStartItemsViewModel(new NavigationContext("EnvironmentalManagement", "SEEMPStartView"));

                // Refresh takes the vessel from the parameter's menu item.
                plans.Refresh(new EnvironmentalManagementParameter { MenuItem = new UserMenuItem { Identifier = "V1" } });
                await ModuleHost.Until(() => plans.SelectedItem != null);

                Assert.Equal(new[] { "P1" }, plans.Select(p => p.SphId));
                // The request wraps its filter in RequestEntity. With no statuses loaded,
                // StatusIds is sent as an empty list rather than left out.
                var sent = JObject.Parse(host.BodyOf("GetSeempHeaderPreviewsPaged"))["RequestEntity"];
                Assert.Equal("V1", (string)sent["VesId"]);
                Assert.Empty(sent["StatusIds"]);
            }
        }

        [Fact]
        public async Task AskingForTheVoyagesOfADateRangeAgainSendsTheSameEndOfTheLastDay()
        {
            using (var host = new ModuleHost())
            {
                // Signing in supplies the user for the save call.
                host.SignIn("{\"UserId\":\"U1\"}");
                var add = new AddSEEMPNavigationViewModel();
                add.HookContext(new NavigationContext("EnvironmentalManagement", "AddSEEMPNavigationView"));
                await add.OnNavigatedTo(new SeempNavParameter { VesselId = "V1" });
                // Date selection mode makes GetVoyage use the from and to dates.
                add.IsDateSelection = true;
                add.FromDate = new System.DateTime(2025, 3, 1);
                add.ToDate = new System.DateTime(2025, 3, 20);

                // GetVoyage sends SaveSeempDetails; the wait also covers the end of the busy state
                // before the second run.
                add.GetVoyageCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveSeempDetails") != null && !add.IsBusy);
                add.GetVoyageCommand.Execute(null);
                await ModuleHost.Until(() => host.Requests.Count(r => r.PathAndQuery.EndsWith("/SaveSeempDetails")) == 2 && !add.IsBusy);

                var sent = host.Requests.Where(r => r.PathAndQuery.EndsWith("/SaveSeempDetails")).Select(r => (System.DateTime)JObject.Parse(r.Body)["ToDate"]).ToList();
                // Both requests carry 20 March at 23:59, so the end-of-day time set on ToDate is
                // the same on both runs and stays on the chosen day.
                Assert.Equal(new[] { new System.DateTime(2025, 3, 20, 23, 59, 0), new System.DateTime(2025, 3, 20, 23, 59, 0) }, sent);
            }
        }

        [Fact]
        public async Task AnInadequacySummaryWhoseDetailDoesNotComeBackCanStillBeClosed()
        {
            using (var host = new ModuleHost())
            {
                // No answer is registered for the inadequacy detail.
                var summary = new EvraTo.Framework.EnvironmentalManagement.ViewModel.Inadequacy.InadequacySummaryViewModel();
                summary.HookContext(new NavigationContext("EnvironmentalManagement", "InadequacySummaryView"));

                await summary.OnNavigatedTo(new EnvironmentalManagementParameter { MenuItem = new UserMenuItem { Identifier = "V1" }, InadequacyId = "I1" });

                // The detail request is still sent.
                Assert.Contains(host.Requests, r => r.PathAndQuery.Contains("GetPortInadequacyDetail"));
                Assert.Null(summary.PortInadequacies);
                // With nothing loaded, the inadequacies stay null and close remains executable.
                Assert.True(summary.CloseCommand.CanExecute(null));
            }
        }

        [Fact]
        public async Task AnInadequacySearchThatFindsNoRowsLeavesNoRecordSelected()
        {
            using (var host = new ModuleHost())
            {
                var searches = 0;
                // The first search returns record P1, and every later search returns an empty
                // list.
                host.Answer("GetPortInadequacyRecords", body => ++searches == 1 ? "[{\"EnpId\":\"P1\"}]" : "[]");
                var dialog = new EvraTo.Framework.EnvironmentalManagement.ViewModel.Inadequacy.InadequacyDialogViewModel();
                dialog.HookContext(new NavigationContext("EnvironmentalManagement", "InadequacyDilaogView"));
                await dialog.OnNavigatedTo(new EnvironmentalManagementParameter { MenuItem = new UserMenuItem { Identifier = "V1" }, VesselId = "V1", PortId = "PT1" });
                // Navigation runs the first search and selects its only row.
                await ModuleHost.Until(() => dialog.SelectedInadequacy != null && !dialog.IsBusy);
                Assert.Equal("P1", dialog.SelectedInadequacy.EnpId);

                // Searching again replaces the rows with none.
                dialog.SearchCommand.Execute(null);

                await ModuleHost.Until(() => searches == 2 && !dialog.IsBusy);
                Assert.Empty(dialog.Inadequacies);
                Assert.Null(dialog.SelectedInadequacy);
                // With no selection left, the view command is disabled.
                Assert.False(dialog.ViewCommand.CanExecute(null));
            }
        }

        [Fact]
        public async Task SavingAnEditedAndANewMeasuringEquipmentKeepsTheListedKeyAndSendsNoScreenKeyForTheNewOne()
        {
            using (var host = new ModuleHost())
            {
                // One listed equipment item, E1, for V1.
                host.Answer("GetMeasuringEquipment", "[{\"EmeId\":\"E1\",\"EquipmentName\":\"Flow meter\",\"VesId\":\"V1\"}]");
                host.Answer("SaveMeasuringEquipment", "{\"Result\":true}");
                var context = new NavigationContext("EnvironmentalManagement", "MonitoringPlanNavigationView");
                var tab = new EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.MeasuringEquipment.MeasuringEquipmentTabViewModel(context) { IsSelected = true };
                tab.NavigateRefresh("V1");
                // The test waits until the listed row is in and the list has stopped loading, so
                // the messages below reach a loaded list.
                await ModuleHost.Until(() => tab.MeasuringEquipmentList?.Count == 1 && !tab.MeasuringEquipmentList.IsBusy);

                // What the add/edit dialog hands back: the listed equipment edited (opened with IsNew false), and a new one.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new MeasuringEquipmentViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.MeasuringEquipment { EmeId = "E1", EquipmentName = "Flow meter 2", VesId = "V1" }, context, false) { IsExistingRecord = false }, "AddEditEquipementDetails");
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new MeasuringEquipmentViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV.MeasuringEquipment { EquipmentName = "Sounding tape", VesId = "V1" }, context, false) { IsExistingRecord = true }, "AddEditEquipementDetails");
                // Both messages are sent with the token the tab receives, and the save then sends
                // the combined list.
                tab.SaveCommand.Execute(null);

                await ModuleHost.Until(() => host.BodyOf("SaveMeasuringEquipment") != null);
                var sent = JObject.Parse(host.BodyOf("SaveMeasuringEquipment"))["MeasuringEquipment"];
                // The edited entry keeps the key E1, and the new one goes with no key.
                Assert.Equal("E1", (string)sent.Single(e => (string)e["EquipmentName"] == "Flow meter 2")["EmeId"]);
                Assert.Null((string)sent.Single(e => (string)e["EquipmentName"] == "Sounding tape")["EmeId"]);
            }
        }

        [Fact]
        public async Task AFailedSaveOfACompleteFuelChangeOverKeepsTheScreenOpenWithItsEdits()
        {
            using (var host = new ModuleHost())
            {
                // One tank row T1 at the change-over stage: 10 from, 5 to, with a position of 12
                // degrees 30 minutes N and 4 degrees 15 minutes E.
                host.Answer("GetRENTEVIAFuelChangeOverDetail", "[{\"TankDetailId\":\"T1\",\"FromQuantity\":10,\"ToQuantity\":5,\"LatitudeLongitudeId\":\"L1\",\"LatLongStageId\":\""
                    + EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIAChangeOverStage.RENTEVIAStage.GetKeyValue() + "\",\"LatitudeDegree\":12,\"LatitudeMinute\":30,\"LatitudeIndicator\":\"N\",\"LongitudeDegree\":4,\"LongitudeMinute\":15,\"LogitudeIndicator\":\"E\"}]");
                var context = new NavigationContext("EnvironmentalManagement", "CompleteFuelChangeOverDetailsNavigationView");
                var complete = new EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA.CompleteFuelChangeOverDetailsNavigationViewModel();
                complete.HookContext(context);
                // The parameter asks for the complete fuel change-over stage only.
                await complete.OnNavigatedTo(new RENTEVIAParameter { VesselId = "V1", RENTEVIADetailId = "R1", ListOfStageIds = new System.Collections.Generic.List<string> { EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIAChangeOverStage.CompleteFuelChangeOver.GetKeyValue() } });
                await ModuleHost.Until(() => complete.TankDetail?.TankDetailId == "T1" && !complete.IsBusy);

                complete.TankDetail.ToQuantity = 6;
                // No answer is registered for SaveStageWiseChangeOverDetail, so the save fails.
                complete.SaveCommand.Execute(null);

                // The failure is reported with the alert text "Error: Failed to save.".
                await ModuleHost.Until(() => host.Dialogs.Alerts.Contains("Error: Failed to save."));
                // The failed request still carried the edited to-quantity of 6.
                Assert.Equal(6m, (decimal)JObject.Parse(host.BodyOf("SaveStageWiseChangeOverDetail"))["RENTEVIATankDetail"]["ToQuantity"]);
                Assert.False(context.IsClosed);
                // After the failure the screen stays open, is marked dirty and keeps the edit.
                Assert.True(context.IsDirty);
                Assert.Equal(6m, complete.TankDetail.ToQuantity);
            }
        }

        [Fact]
        public async Task AnInternalTransferSummaryShowsItsReceivingTankWhenTheSourceTankIsNoLongerListed()
        {
            using (var host = new ModuleHost())
            {
                // The transfer names source tank T9, which the tank list does not hold, and
                // receiving tank T2.
                host.Answer("GetInternalTransferTemplateDetails", "{\"InternalWasteDischarge\":{\"FromTankId\":\"T9\",\"ToTankId\":\"T2\"},"
                    + "\"OilRecord\":{\"WasteTypeSubItemOptionType\":\"" + EnumsHelper.GetKeyValue(OilItemOptionType.SludgeStacked) + "\"}}");
                host.Answer("GetWasteTankDetails", "[{\"TankId\":\"T1\",\"TankName\":\"Slop 1\"},{\"TankId\":\"T2\",\"TankName\":\"Sludge 2\"}]");
                var context = new NavigationContext("EnvironmentalManagement", "SummaryTabView");
                // The summary is built from a list row for discharge D1, with vessel V1 chosen.
                var row = new VesselDischargeDetailsResponseViewModel(new VesselDischargeDetailsResponse { DischargeId = "D1", DischargeType = DischargeType.InternalTransfer }, context)
                {
                    SelectedVessel = new UserMenuItem { Identifier = "V1" }
                };

                var summary = new EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary.InternalTransferSummaryViewModel(row, context);

                // Construction starts the load itself, so the test waits on the receiving tank's
                // name.
                await ModuleHost.Until(() => summary.ToTank != null);
                // The sludge-stacked option type shows the tank details. The unlisted source tank
                // leaves FromTank null, while T2 resolves to its name.
                Assert.True(summary.IsTankDetailVisible);
                Assert.Equal("Sludge 2", summary.ToTank);
                Assert.Null(summary.FromTank);
            }
        }

        [Fact]
        public async Task TheRegionMapOutlinesItsRegionsWhenACoordinateHasNoRegionName()
        {
            using (var host = new ModuleHost())
            {
                // The middle coordinate has no region name.
                host.Answer("GetRenteviaRegionCoordinates", "[{\"RegionName\":\"North Sea\",\"LatitudeCoordinate\":51.5,\"LongitudeCoordinate\":2.5},"
                    + "{\"LatitudeCoordinate\":52,\"LongitudeCoordinate\":3},{\"RegionName\":\"North Sea\",\"LatitudeCoordinate\":53,\"LongitudeCoordinate\":4}]");
                var map = new EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA.RENTEVIARegionMapViewModel();
                map.HookContext(new NavigationContext("EnvironmentalManagement", "RENTEVIARegionMapView"));

                // GetPositionList is awaited directly rather than triggered by navigation.
                await map.GetPositionList();

                // Coordinates without a region name are skipped. Only North Sea forms a region,
                // with its two points 51.5 and 53.0 kept in order.
                Assert.Equal(new[] { "North Sea" }, map.RegionCollection.Keys);
                Assert.Equal(new[] { 51.5, 53.0 }, map.RegionCollection["North Sea"].Select(l => l.Latitude));
            }
        }

        [Fact]
        public void ASeempPlansVesselDetailsShowALongClassNotationShortened()
        {
            using (var host = new ModuleHost())
            {
                // The class notation is 50 characters long.
                var details = new EvraTo.Framework.Common.Module.ViewModel.Seemp.SeempPlanningVesselGeneralDetailsViewModel(
                    new EvraTo.Framework.Common.Model.Marine.SEEMP.SeempPlanningVesselGeneralDetails { CurrentClassNotation = new string('A', 50) },
                    new NavigationContext("EnvironmentalManagement", "SEEMPStartView"));

                // Past 45 characters the notation is cut to its first 45 and followed by "...",
                // giving 48 characters here.
                Assert.Equal(new string('A', 45) + "...", details.CurrentClassNotationTruncated);
            }
        }

        [Fact]
        public void AnAdvanceNotificationWasteRowShowsTheDescriptionOfTheMarpolItIsChangedTo()
        {
            using (new ModuleHost())
            {
                // As the advance notification screen loads a stored discharge row.
                var rows = new EvraTo.Framework.EnvironmentalManagement.ViewModel.AdvancedNotification.AdvanceNotificationCollectionViewModel(
                    new System.Collections.Generic.List<AdvancedNotificationWasteDetails> { new AdvancedNotificationWasteDetails { EndId = "E1", MarPol = EnumsHelper.GetKeyValue(EnvironmentCategoriesType.AnnexI), DischargeToPort = true } },
                    "V1", true, new NavigationContext("EnvironmentalManagement", "AddEditAdvanceNotificationView"));
                var row = rows.Single();
                // Records the description at the moment MarpolDescription raises its change, to
                // check that the notification already carries the new value.
                string shown = null;
                row.PropertyChanged += (sender, e) => { if (e.PropertyName == nameof(row.MarpolDescription)) shown = row.MarpolDescription; };

                row.MarPol = EnumsHelper.GetKeyValue(EnvironmentCategoriesType.AnnexSix);

                // The description seen at change time is Annex VI's, not the old one.
                Assert.Equal(EnumsHelper.GetDescription(EnvironmentCategoriesType.AnnexSix), shown);
            }
        }

        [Fact]
        public void AStageCoordinateWithDecimalMinutesIsPlacedAtItsDegreesAndMinutes()
        {
            using (new ModuleHost())
            {
                // A stage at 51 degrees 30.5 minutes N and 4 degrees 15 minutes W.
                var stage = new RENTEVIAStageCoordinatesDetailViewModel(new EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA.RENTEVIAStageCoordinatesDetail
                {
                    LatitudeDegree = 51.00m, LatitudeMinutes = 30.5m, LatitudeIndicator = "N",
                    LongitudeDegree = 4m, LongitudeMinutes = 15m, LongitudeIndicator = "W",
                }, new NavigationContext("EnvironmentalManagement", "RENTEVIARegionMapView"), false);

                // Latitude is degrees plus minutes over 60: 51 + 30.5 / 60 = 51.5083 to four
                // places.
                Assert.Equal(51.5083, stage.CoordinateLocation.Latitude, 4);
                // West makes the longitude negative: 4 + 15 / 60 = 4.25, so -4.25.
                Assert.Equal(-4.25, stage.CoordinateLocation.Longitude, 4);
            }
        }
    }
}
