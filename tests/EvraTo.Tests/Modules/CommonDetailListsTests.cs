/*
 * Exercises common-module view models inside a ModuleHost, which answers service calls by name
 * with canned JSON, records requests, and captures dialog parameters and alerts. The dialog tests
 * first register the dialog view model under its view name, then run the input's open command.
 * They build the view model from the first parameter shown, wait for it to load, and then drive
 * search, selection and save. The other tests build a collection or row directly and run its
 * commands, using ModuleHost.Until where the work is asynchronous. The assertions check recorded
 * request bodies and the state handed back to the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries;
using Newtonsoft.Json.Linq;
using Xunit;
using System;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.Module.ViewModel.InspectionMaintainer;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 001: the lists its report dialogs and detail rows make for themselves (the report crew and
    /// parameter value pickers, a seafarer recovery line's aux codes, a bunker record's attachments).
    /// </summary>
    public class CommonDetailListsTests
    {
        /// <summary>Registers the dialog as 001's ModuleInit does (the view types need WPF).</summary>
        private static IModuleService Views<TViewModel>(string view)
            where TViewModel : class
        {
            // Each caller runs inside a ModuleHost block; the module service is reached through
            // the global ServiceLocator.
            var views = ServiceLocator.Current.GetInstance<IModuleService>();
            views.RegisterModule(new ModuleInfo("Common", null));
            // CreateViewModel later finds TViewModel by this module and view name.
            views.RegisterView<object, TViewModel>("Common", view);
            return views;
        }

        [Fact]
        public async Task TheReportCrewMultiSelectDialogListsTheCrewFoundAndHandsTheMappedCrewBack()
        {
            using (var host = new ModuleHost())
            {
                // Two crew who share the surname Lee; the save answers with a JSON string.
                host.Answer("GetReportControlCrewList", "[{\"CrewId\":\"C1\",\"ForeName\":\"Ann\",\"SurName\":\"Lee\"},{\"CrewId\":\"C2\",\"ForeName\":\"Bo\",\"SurName\":\"Lee\"}]")
                    .Answer("SaveMultiSelectParameters", "\"S1\"");
                var views = Views<ReportCrewMultiSelectDialogViewModel>("ReportCrewMultiSelectDialogView");
                var context = new NavigationContext("Reports", "ReportView");
                // "RPT1" is the report id the save body must carry as RptId.
                var input = new ReportCrewMultiSelect(new ReportParameter { Title = "Crew" }, context, () => { }, null, "RPT1");
                input.OpenMultiSelectDialogCommand.Execute(null);
                // No view is shown, so the test builds the dialog view model from the parameter
                // the open command passed to the dialog service.
                var dialog = (ReportCrewMultiSelectDialogViewModel)views.CreateViewModel("Common", "ReportCrewMultiSelectDialogView", context, host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => dialog.IsDataLoaded);

                dialog.LastName = "Lee";
                dialog.SearchCommand.Execute(null);
                await ModuleHost.Until(() => dialog.AvailableCrewList.Count == 2);
                // Only the second row (C2) is marked and then passed to the add command as the
                // selected items.
                dialog.AvailableCrewList.MarkSelectedItems(new[] { dialog.AvailableCrewList[1] });
                dialog.AddCrewCommand.Execute(dialog.AvailableCrewList.SelectedItems);
                dialog.SaveCommand.Execute(null);
                // The mapped crew reach the input after the save completes, so the test waits for
                // them.
                await ModuleHost.Until(() => input.MappedCrews.Any());

                Assert.Equal("Lee", (string)JObject.Parse(host.BodyOf("GetReportControlCrewList"))["LastName"]);
                var saved = JObject.Parse(host.BodyOf("SaveMultiSelectParameters"));
                // Only the added crew goes into the save, under the input's report id.
                Assert.Equal(new[] { "C2" }, saved["ParameterIds"].Select(i => (string)i));
                Assert.Equal("RPT1", (string)saved["RptId"]);
                Assert.Equal(new[] { "C2" }, input.MappedCrews.Select(c => c.CrewId));
            }
        }

        [Fact]
        public async Task TheReportCrewSingleSelectDialogListsTheCrewFound()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetReportControlCrewList", "[{\"CrewId\":\"C1\",\"ForeName\":\"Ann\",\"SurName\":\"Lee\"}]");
                var views = Views<ReportCrewSingleSelectDialogViewModel>("ReportCrewSingleSelectDialogView");
                var context = new NavigationContext("Reports", "ReportView");
                var input = new ReportCrewSingleSelect(new ReportParameter { Title = "Crew" }, context, () => { }, null);
                input.OpenCrewSelectDialogCommand.Execute(null);
                var dialog = (ReportCrewSingleSelectDialogViewModel)views.CreateViewModel("Common", "ReportCrewSingleSelectDialogView", context, host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => dialog.IsDataLoaded);

                dialog.FirstName = "Ann";
                dialog.SearchCommand.Execute(null);
                await ModuleHost.Until(() => dialog.CrewList.Count == 1);

                // FirstName is sent under the body key ForeName.
                Assert.Equal("Ann", (string)JObject.Parse(host.BodyOf("GetReportControlCrewList"))["ForeName"]);
                Assert.Equal("C1", dialog.CrewList[0].CrewId);
            }
        }

        [Fact]
        public async Task TheParameterValueMultiSelectDialogListsTheValuesWithTheMappedOnesAndSavesAnAddedOne()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetParameterDataSource", "[{\"ValueId\":\"V1\",\"Description\":\"One\"},{\"ValueId\":\"V2\",\"Description\":\"Two\"}]")
                    .Answer("SaveMultiSelectParameters", "\"S1\"");
                var views = Views<GeneralParameterValueMultiSelectDialog>("GeneralParameterValueMultiSelectDialogView");
                var context = new NavigationContext("Reports", "ReportView");
                // The input starts with V2 already mapped, so the dialog shows it as mapped once
                // it has loaded.
                var input = new ReportGeneralParameterValueMultiSelect(new ReportParameter { Title = "Values", RrpId = "P1" }, context, () => { }, "RPT1", new List<string> { "V2" });
                input.OpenMultiSelectDialogCommand.Execute(null);
                var dialog = (GeneralParameterValueMultiSelectDialog)views.CreateViewModel("Common", "GeneralParameterValueMultiSelectDialogView", context, host.Dialogs.ShownParameters[0]);
                // The null-conditional covers the time before the mapped list exists.
                await ModuleHost.Until(() => dialog.MappedParameterValueList?.Any() == true);

                Assert.Equal(new[] { "V1", "V2" }, dialog.AvailableParameterValueList.Select(v => v.ValueId));
                Assert.Equal(new[] { "V2" }, dialog.MappedParameterValueList.Select(v => v.ValueId));
                // V1 is the only value marked and added.
                dialog.AvailableParameterValueList.MarkSelectedItems(new[] { dialog.AvailableParameterValueList[0] });
                dialog.AddParameterValueCommand.Execute(dialog.AvailableParameterValueList.SelectedItems);
                dialog.SaveCommand.Execute(null);
                // Text being set is the sign that the save result reached the input.
                await ModuleHost.Until(() => input.Text != null);

                // The saved order is V2 then V1: the existing mapping stays first and the added
                // value follows it.
                Assert.Equal(new[] { "V2", "V1" }, JObject.Parse(host.BodyOf("SaveMultiSelectParameters"))["ParameterIds"].Select(i => (string)i));
                Assert.Equal(new[] { "V2", "V1" }, input.MappedIds);
            }
        }

        [Fact]
        public async Task ASeafarerRecoveryLinesAuxDetailsAskForTheDescriptionsOfItsCodes()
        {
            using (var host = new ModuleHost())
            {
                // The recovery line carries account 6000 and aux 7 short code N1; the aux detail
                // reply has an entry for account 6000 with Aux7 set.
                host.Answer("FetchOCRSeafarerRecoveryDetailsPaged", "{\"Result\":[{\"SeafarerRecoveryId\":\"R1\",\"Account\":\"6000\",\"Aux7ShortCode\":\"N1\",\"InvLineId\":\"L1\"}],\"PageNumber\":1,\"PageSize\":500,\"TotalPages\":1,\"TotalRecords\":1}")
                    .Answer("GetAccCompanyEntityAuxDetail", "{\"Result\":[{\"AccId\":\"6000\",\"Aux7\":1}],\"PageNumber\":1,\"PageSize\":2,\"TotalPages\":1,\"TotalRecords\":1}");
                var list = new SeafarerRecoveriesCollectionViewModel(new NavigationContext("Invoicing", "SeafarerRecoveriesStartView"), null, () => { });
                // The search details and accounting company are set before Refresh, which loads
                // the single line.
                list.SetSeafarerDetails(new SeafarerRecoveriesSearchRequest { CoyIds = new List<string> { "C1" } });
                list.SetAccountingCompany(new AccCompanyDetail { CoyId = "C1", ChhId = "H1" });
                list.Refresh();
                await ModuleHost.Until(() => list.Count == 1);

                list.GetAuxiliariesCommand.Execute(list[0]);
                // No answer is set for GetAuxiliaryDetails; only the body it records is checked.
                await ModuleHost.Until(() => host.BodyOf("GetAuxiliaryDetails") != null);

                var asked = JObject.Parse(host.BodyOf("GetAuxiliaryDetails"));
                // The short code goes out as Aux7Id, and CoyId comes from the company set earlier.
                Assert.Equal("N1", (string)asked["Aux7Id"]);
                Assert.Equal("C1", (string)asked["CoyId"]);
            }
        }

        [Fact]
        public async Task ABunkerRecordsAttachmentsDialogGetsItsListBuiltForTheRecord()
        {
            using (var host = new ModuleHost())
            {
                // The reply whose PbnId and VesId the attachments list must carry.
                host.Answer("GetBunkerDetailById", "{\"PbnId\":\"B1\",\"VesId\":\"V1\"}");
                Views<ViewAttachmentsDialogViewModel>("ViewAttachmentsDialogView");
                var context = new NavigationContext("EnvironmentalManagement", "SummaryTabView");
                var discharge = new VesselDischargeDetailsResponseViewModel(new VesselDischargeDetailsResponse { DischargeId = "B1", PosId = "P1", DischargeType = DischargeType.Bunkering }, context, false);
                var summary = new BunkeringOfFuelEventSummaryViewModel(discharge, context, null);
                await ModuleHost.Until(() => summary.BunkerDetail != null);

                // The assertions follow without waiting, so the dialog parameter has to be shown
                // by the time the command returns.
                summary.BunkerDetail.OpenAttachmentsCommand.Execute(null);

                var shown = Assert.IsType<Dictionary<string, object>>(host.Dialogs.ShownParameters.Single());
                var attachments = Assert.IsType<DocumentDetailCollectionViewModel>(shown["Attachments"]);
                // The dialog gets the detail's own Items instance, not a copy.
                Assert.Same(summary.BunkerDetail.Items, attachments);
                Assert.Equal("B1", attachments.Parameters.SourceId);
                Assert.Equal("V1", attachments.Parameters.VesselId);
            }
        }

        [Fact]
        public async Task ThePhotographDetailsOfASubSectionKeepTheirLastLiveRowWhenTheOtherWasDeletedFirst()
        {
            using (var host = new ModuleHost())
            {
                // A successful delete of one record.
                host.Answer("DeleteInspectionTemplateSectionDetail", "{\"Result\":true,\"RecordsAffected\":1}");
                var context = new NavigationContext("Common", "InspectionTemplateMaintainerView");
                var images = new ImageDetailListCollectionViewModel(context);
                var first = new InspectionTemplateSubSectionDetailViewModel(new InspectionTemplateSubSectionDetail { SdlId = "D1", SecId = "S1", Description = "Bow" }, context);
                var second = new InspectionTemplateSubSectionDetailViewModel(new InspectionTemplateSubSectionDetail { SdlId = "D2", SecId = "S1", Description = "Stern" }, context);
                // Two live rows in the same section S1.
                images.Add(first);
                images.Add(second);

                images.SelectedItem = first;
                // The first delete is sent to the server.
                images.DeleteCommand.Execute(null);
                await ModuleHost.Until(() => !images.IsBusy);
                images.SelectedItem = second;
                // Deleting the second row would leave no live row, so it is refused: no request is
                // made, the row stays live and an error alert is shown.
                images.DeleteCommand.Execute(null);
                await ModuleHost.Until(() => !images.IsBusy);

                // Collects the SectionDetailId of every delete request; only D1 should appear.
                var deleted = host.Requests.Where(r => r.PathAndQuery.EndsWith("/DeleteInspectionTemplateSectionDetail")).Select(r => (string)JObject.Parse(r.Body)["SectionDetailId"]);
                Assert.Equal(new[] { "D1" }, deleted);
                Assert.False(second.IsDeleted);
                // Two rows minus the one deleted leaves 1.
                Assert.Equal(1, images.ImageDetailCount);
                Assert.Equal("Error: Photograph details should have atleast one item.", host.Dialogs.Alerts.Last());
            }
        }

        [Fact]
        public async Task ASystemAreaDeletedFromASubSectionCanBeMappedToItAgain()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("DeleteInspectionTemplateSectionDetail", "{\"Result\":true,\"RecordsAffected\":1}");
                var context = new NavigationContext("Common", "InspectionTemplateMaintainerView");
                var areas = new MappedSystemAreaListCollectionViewModel(context);
                // ReferenceId A1 links the row to the system area id the picker later sends.
                var engineRoom = new InspectionTemplateSubSectionDetailViewModel(new InspectionTemplateSubSectionDetail { SdlId = "D1", SecId = "S1", ReferenceId = "A1", Description = "Engine room" }, context);
                areas.Add(engineRoom);

                areas.SelectedItem = engineRoom;
                areas.DeleteCommand.Execute(null);
                // The test waits for both the deleted flag and the end of the busy state.
                await ModuleHost.Until(() => engineRoom.IsDeleted && !areas.IsBusy);
                // The hierarchy picker hands the same area back, now offered as unmapped.
                Messenger.Default.Send(new List<SystemAreaHierarchy> { new SystemAreaHierarchy { SyaId = "A1", SystemAreaName = "Engine room" } }, areas.ID);

                // With deleted rows filtered out, exactly one row with A1 shows that the area was
                // mapped again after its deletion.
                var mapped = areas.Where(a => !a.IsDeleted).ToList();
                Assert.Equal("A1", mapped.Single().ReferenceId);
                Assert.Equal(1, areas.MappedSystemAreaCount);
                // The collection receives through the static Messenger.Default, so it is cleaned
                // up before the test ends.
                areas.Cleanup();
            }
        }

        [Fact]
        public async Task AnAccountsBudgetDistributionRefreshedListsEachPeriodOnceWithItsTotal()
        {
            using (var host = new ModuleHost())
            {
                // The budget lookup gives the id and year; there are two periods, with amounts 310
                // and 280.
                host.Answer("GetBudIdFromBgdId", "{\"BudId\":\"B1\",\"BudgetYear\":2026}")
                    .Answer("GetBudgetDistributionDetails", "[{\"PeriodID\":\"P1\",\"PeriodDesc\":\"January\",\"DistributionAmount\":310},{\"PeriodID\":\"P2\",\"PeriodDesc\":\"February\",\"DistributionAmount\":280}]");
                var budget = new EvraTo.Framework.Common.Module.ViewModel.YTDBudget.YtdBudgetNavigationViewModel();
                budget.HookContext(new NavigationContext("Common", "YtdBudgetNavigationView"));
                // The key names, spelled as here, must match the ones the view model reads.
                var parameter = new Dictionary<string, object> { { "BudgetDetilId", "D1" }, { "AccId", "4000" }, { "Amount", 1200m } };

                await budget.OnNavigatedTo(parameter);
                // Navigating and then refreshing with the same parameter must not list a period
                // twice.
                await budget.RefreshAsync(parameter);

                Assert.Equal(new[] { "P1", "P2" }, budget.BudgetDistributionDetails.Select(d => d.PeriodID));
                // 310 + 280 = 590.
                Assert.Equal(590m, budget.BudgetDailyDistributionMonthlyTotal);
            }
        }

        [Fact]
        public void ABudgetDistributionRowKeepsAPercentageSetOnItAndWorksOneOutOfANewAmount()
        {
            using (new ModuleHost())
            {
                // The row starts with 2500 out of a principal of 30000.
                var row = new BudgetDistributionDetailResponseViewModel(new EvraTo.Framework.Common.DataServiceContracts.Custom.Budget.BudgetDistributionDetailResponse { DistributionAmount = 2500m },
                    new NavigationContext("Common", "YtdBudgetNavigationView"), false) { PrincipalAmount = 30000m };

                row.Percentage = 10m;
                // A percentage set directly is kept; it is not recomputed from 2500 / 30000, which
                // would give about 8.33.
                Assert.Equal(10m, row.Percentage);

                row.DistributionAmount = 6000m;
                // A new amount works the percentage out again: 6000 / 30000 = 20%.
                Assert.Equal(20m, row.Percentage);
            }
        }

        [Fact]
        public void ALoadedBudgetDistributionRowShowsItsDailyAmountForItsMonthAndYear()
        {
            using (new ModuleHost())
            {
                // As the budget screen builds a loaded row: the year first, then the principal.
                var row = new BudgetDistributionDetailResponseViewModel(new EvraTo.Framework.Common.DataServiceContracts.Custom.Budget.BudgetDistributionDetailResponse { PeriodDesc = "February", DistributionAmount = 2900m },
                    new NavigationContext("Common", "YtdBudgetNavigationView"), false) { BudgetYear = 2024, PrincipalAmount = 29000m };

                // February 2024 has 29 days, so 2900 / 29 = 100 a day.
                Assert.Equal(100m, row.DailyAmount);
                // 2900 / 29000 = 10%.
                Assert.Equal(10m, row.Percentage);
            }
        }

        [Fact]
        public void AManagementOfChangeTasksUnsavedPermitGoesIntoTheSaveOnce()
        {
            using (var host = new ModuleHost())
            {
                // The entity's TaskPermits starts with one permit, PTW-1.
                var entity = new EvraTo.Contracts.Custom.ManagementOfChange.MOCTaskBreakDownDetail { TaskPermits = new List<EvraTo.Contracts.Custom.ManagementOfChange.MOCTaskPermit> { new EvraTo.Contracts.Custom.ManagementOfChange.MOCTaskPermit { PermitNumber = "PTW-1" } } };
                var task = new MOCTaskBreakDownDetailViewModel(entity, new NavigationContext("Common", "ManagementOfChangeView"), false);

                // A retried save prepares the task's entity a second time.
                task.AddPermitsInEntity();
                task.AddPermitsInEntity();

                // Single requires that the second call added no duplicate.
                Assert.Equal("PTW-1", entity.TaskPermits.Single().PermitNumber);
            }
        }
    }
}
