/*
 * Drives common dialogs end to end: each test builds a ModuleHost, registers canned server replies
 * by operation name, opens a dialog view model, and then checks the request body recorded for an
 * operation and the callback, message or control value the dialog produced. Dialogs reached
 * through the navigation service are not built by that call. The test builds them with
 * IModuleService.CreateViewModel, using the parameter the host's dialog recorder captured, so each
 * navigation call has to come before that creation. Loads and saves run asynchronously, so each
 * step waits on ModuleHost.Until for the state it depends on before it asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard;
using EvraTo.Framework.Common.Module.ViewModel.EntityOrderSearch;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.LinkDialogs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.MapUnmapRoles;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;
using EvraTo.Framework.Common.Module.ViewModel.InspectionManager;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 001: dialogs that build their request and lists when they open (the entity order search that
    /// 028's delivery tab opens to link a purchase order, the link rank dialog, the system area lookup, the
    /// role mapping dialog, the print dialogs), and the link dialogs that save the chosen records themselves.
    /// </summary>
    public class CommonSearchDialogsTests
    {
        [Fact]
        public async Task TheEntityOrderSearchOpenedToLinkAnOrderSearchesItsCompanyAndListsTheOrders()
        {
            // The host lives only for this using block, so its canned replies and recorded
            // requests are disposed with it at the end of the test.
            using (var host = new ModuleHost())
            {
                // A single page holding two orders for company C1, so the finished list should
                // hold exactly PO1 and PO2 in that order.
                host.Answer("SearchEntityPurchaseOrderPaged", "{\"Result\":[{\"CoyId\":\"C1\",\"OrderNumber\":\"PO1\"},{\"CoyId\":\"C1\",\"OrderNumber\":\"PO2\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Common", null));
                // CreateViewModel can only resolve the view name once the module and the view have
                // been registered here.
                views.RegisterView<object, EntityOrderSearchNavigationViewModel>("Common", "EntityOrderSearchNavigationView");
                var context = new NavigationContext("SalesInvoicing", "EntitySalesOrderDeliveryTabView");
                // What 028's delivery tab hands over to link a purchase order to sales order SO1.
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().Common.NavigateToEntityOrderSearchDialogView(context,
                    new Dictionary<string, object> { { "AccountingCompanyId", "C1" }, { "IsLinkedPurchaseOrder", true }, { "OrderNumber", "SO1" } });
                // Each Shown entry is a module/view path, so the part after the slash is the view
                // name. ShownParameters[0] is the dictionary passed to the navigation call above,
                // which the search reads when it opens.
                var search = (EntityOrderSearchNavigationViewModel)views.CreateViewModel("Common", host.Dialogs.Shown.Single().Split('/')[1], context, host.Dialogs.ShownParameters[0]);
                // The wait covers initialisation, the load it starts, and the request taking its
                // company from the parameter. Searching any earlier would not test the company
                // that was handed over.
                await ModuleHost.Until(() => search.IsInitialised && !search.IsBusy && search.SearchRequest?.CoyId != null);

                Assert.True(search.SearchCommand.CanExecute(null));
                search.SearchCommand.Execute(null);
                await ModuleHost.Until(() => search.OrderList.Count == 2);

                // The recursive path ..CoyId finds the company wherever the request nests it.
                Assert.Equal("C1", (string)JObject.Parse(host.BodyOf("SearchEntityPurchaseOrderPaged")).SelectToken("..CoyId"));
                Assert.Equal(new[] { "PO1", "PO2" }, search.OrderList.Select(o => o.Entity.OrderNumber));
            }
        }

        [Fact]
        public async Task TheLinkRankDialogsSearchListsTheRanksAndHandsTheTickedOneBack()
        {
            using (var host = new ModuleHost())
            {
                // The reply holds two ranks whose descriptions both start with the searched text,
                // so the list should reach a count of two.
                host.Answer("SearchCrewRankPaged", "{\"Result\":[{\"RankId\":\"R1\",\"RankDescription\":\"Master\"},{\"RankId\":\"R2\",\"RankDescription\":\"Master Mariner\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":2}");
                IEnumerable<SearchCrewRankResponse> linked = null;
                var dialog = new LinkRankDialogViewModel();
                dialog.HookContext(new NavigationContext("Common", "LinkRankDialogView"));
                // The SelectedRankToLink callback copies the ranks that are handed back into
                // linked, which the final assertion reads.
                await dialog.OnNavigatedTo(new CommonViewNavigationParameter { ParentId = "P1", SelectedRankToLink = ranks => linked = ranks.ToList() });

                dialog.SearchText = "Master";
                dialog.SearchCommand.Execute(null);
                await ModuleHost.Until(() => dialog.RanksList.Count == 2);
                // The recursive path ..RankSearchText checks that the typed text went into the
                // request, wherever it is nested.
                Assert.Equal("Master", (string)JObject.Parse(host.BodyOf("SearchCrewRankPaged")).SelectToken("..RankSearchText"));
                // Only the second rank, R2, is ticked. Single below then proves that exactly that
                // one was handed back.
                dialog.RanksList[1].IsSelected = true;
                // Select is expected to become executable only after a rank has been ticked.
                Assert.True(dialog.SelectCommand.CanExecute(null));
                dialog.SelectCommand.Execute(null);

                Assert.Equal("R2", linked.Single().RankId);
            }
        }

        [Fact]
        public async Task TheSystemAreaLookupListsTheSearchedAreasAndHandsThePickedOneToItsControl()
        {
            using (var host = new ModuleHost())
            {
                // This lookup's reply is a bare array rather than a paged wrapper.
                host.Answer("GetPTOMSystemAreaListForLookup", "[{\"Identifier\":\"A1\",\"Description\":\"Engine Room\"}]");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Common", null));
                views.RegisterView<object, TOMSystemAreaLookupViewModel>("Common", "TOMSystemAreaLookupView");
                var context = new NavigationContext("ProcurementTOM", "CategoryMaintainerView");
                // The control view model is created directly with the caller's context, as the
                // category maintainer would hold it.
                var picker = new TOMSystemAreaLookupControlViewModel(context);
                // Searching from the control opens the lookup dialog. ShownParameters.Single below
                // confirms that exactly one dialog was opened, and passes its parameter on.
                picker.SearchBySearchText("Eng");
                var lookup = (TOMSystemAreaLookupViewModel)views.CreateViewModel("Common", "TOMSystemAreaLookupView", context, host.Dialogs.ShownParameters.Single());
                await ModuleHost.Until(() => lookup.IsInitialised);

                lookup.SearchText = "Eng";
                lookup.SearchCommand.Execute(null);
                await ModuleHost.Until(() => lookup.SystemAreaList.Count == 1);
                // Choosing the only listed area and then running Select should hand it back to the
                // control that opened the lookup.
                lookup.SelectedSystemArea = lookup.SystemAreaList[0];
                lookup.SelectCommand.Execute(null);

                // The chosen area reaches the control's SelectedItem, not just the dialog's own
                // selection.
                Assert.Equal("A1", picker.SelectedItem.Entity.Identifier);
            }
        }

        [Fact]
        public async Task TheRoleMappingDialogListsTheServersRolesAndSendsTheMappedOnes()
        {
            using (var host = new ModuleHost())
            {
                // The server lists three roles. R1 is already mapped by the caller, so only R2 and
                // R3 should remain available.
                host.Answer("GetSecRoles", "[{\"RoleId\":\"R1\",\"RoleName\":\"Master\"},{\"RoleId\":\"R2\",\"RoleName\":\"Chief Officer\"},{\"RoleId\":\"R3\",\"RoleName\":\"Bosun\"}]");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Common", null));
                views.RegisterView<object, MapUnmapRolesDialogViewModel>("Common", "MapUnmapRolesDialogView");
                var context = new NavigationContext("Common", "CommonEPermitSectionView");
                List<SecRoleResponse> saved = null;
                var recipient = new object();
                // The handler is registered under the token S1, which is the section id passed
                // below, so only a list sent with that token is stored in saved.
                Messenger.Default.Register<List<SecRoleResponse>>(recipient, "S1", roles => saved = roles);
                // What an e-permit section's Map Roles hands over: its id and the roles it maps.
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().Common.NavigateToMapUnmapRolesDialog(context,
                    new MarineMaintenanceParameter { ParentId = "S1", StatusName = "Hot Work", RoleIds = new List<string> { "R1" } });
                var dialog = (MapUnmapRolesDialogViewModel)views.CreateViewModel("Common", "MapUnmapRolesDialogView", context, host.Dialogs.ShownParameters.Single());
                // Two available roles means the three server roles minus the mapped R1.
                await ModuleHost.Until(() => dialog.AvailableRoles?.Count == 2);

                Assert.Equal(new[] { "R1" }, dialog.MappedRoles.Select(r => r.RoleId));
                // The available list is R2, R3, so index 1 marks R3 for mapping.
                dialog.AvailableRoles.MarkSelectedItems(new[] { dialog.AvailableRoles[1] });
                dialog.MapRoleCommand.Execute(dialog.AvailableRoles.SelectedItems);
                dialog.SaveCommand.Execute(null);
                // Unregistering keeps the static Messenger.Default from holding this recipient for
                // later tests.
                Messenger.Default.Unregister(recipient);

                // R1 was mapped already and R3 was added by the map command, so the saved list is
                // R1 then R3.
                Assert.Equal(new[] { "R1", "R3" }, saved.Select(r => r.RoleId));
            }
        }

        [Fact]
        public async Task ThePrintDialogsListTheCallersFormatsAndPrintTheChosenOne()
        {
            using (var host = new ModuleHost())
            {
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("Common", null));
                views.RegisterView<object, ExportToPdfAndExcelViewModel>("Common", "ExportToPdfAndExcelView");
                views.RegisterView<object, HazOcsExportPdfAndExcelViewModel>("Common", "HazOcsExportPdfAndExcelView");
                var context = new NavigationContext("Inspection", "ReportsSummaryTabView");
                // Both dialogs print into one list, so its order shows which dialog printed which
                // format.
                var printed = new List<ReportExportTypes>();
                var navigation = ServiceLocator.Current.GetInstance<IModuleNavigationService>().Common;
                // The standard print dialog is offered PDF then Excel.
                navigation.NavigateToExportToPdfAndExcelView(context, "Print Report Summary", new List<ReportExportTypes> { ReportExportTypes.PDF, ReportExportTypes.Excel }, (Action<ReportExportTypes>)printed.Add);
                // The HazOcs dialog is offered the same formats in the reverse order, Excel then
                // PDF.
                navigation.NavigateHazOcsToExportToPdfAndExcelView(context, "Print", new List<ReportExportTypes> { ReportExportTypes.Excel, ReportExportTypes.PDF }, (Action<ReportExportTypes>)printed.Add);
                var print = (ExportToPdfAndExcelViewModel)views.CreateViewModel("Common", "ExportToPdfAndExcelView", context, host.Dialogs.ShownParameters[0]);
                var hazOcsPrint = (HazOcsExportPdfAndExcelViewModel)views.CreateViewModel("Common", "HazOcsExportPdfAndExcelView", context, host.Dialogs.ShownParameters[1]);
                await ModuleHost.Until(() => print.IsInitialised && hazOcsPrint.IsInitialised);

                // The dialog lists the caller's formats in the order it was given them.
                Assert.True(new[] { ReportExportTypes.PDF, ReportExportTypes.Excel }.SequenceEqual(print.ReportExportTypesList.Select(f => f.ReportFormat)));
                print.PrintCommand.Execute(null);
                hazOcsPrint.PrintCommand.Execute(null);
                // With no format chosen, each dialog printed the first format in its own list: PDF
                // from the first dialog, then Excel from the HazOcs one.
                Assert.True(new[] { ReportExportTypes.PDF, ReportExportTypes.Excel }.SequenceEqual(printed));
            }
        }

        [Fact]
        public async Task APortCallAddedUnderAnotherLocationTypeIsSavedWithThatTypeAndShowsTheVesselsFirstTrade()
        {
            using (var host = new ModuleHost())
            {
                // A1 is an activity, while PRT and PLC are location types whose Param1 codes are P
                // and O. Picking PLC below should therefore send O.
                host.Answer("GetPosActivityType", "[{\"Id\":\"A1\",\"Type\":\"Port\",\"Description\":\"Loading\"},"
                        + "{\"Id\":\"PRT\",\"Type\":\"Type\",\"Description\":\"Port\",\"Param1\":\"P\"},"
                        + "{\"Id\":\"PLC\",\"Type\":\"Type\",\"Description\":\"Offshore Installation\",\"Param1\":\"O\"}]")
                    .Answer("GetPosTradeTypeForVoyage", "[{\"Identifier\":\"T1\",\"Description\":\"Dry Bulk\"},{\"Identifier\":\"T2\",\"Description\":\"Tanker\"}]");
                var dialog = new EvraTo.Framework.Common.Module.ViewModel.LandingPort.AddPortCallViewModel();
                dialog.HookContext(new NavigationContext("Common", "AddPortCallView"));
                // What a requisition's delivery step hands over to add a port call for vessel V1.
                await dialog.OnNavigatedTo(new CommonViewNavigationParameter { VesselId = "V1", ParentId = "P1", FromDate = new DateTime(2026, 3, 10) });

                // On opening, the dialog shows the description of the first trade in the vessel's
                // trade list.
                Assert.Equal("Dry Bulk", dialog.SharedObject.PosTrade);
                // The port call is moved from the port location type to the offshore installation
                // type.
                dialog.PortCallLocTypeSelectedItem = dialog.PortCallLocTypeList.Single(t => t.Id == "PLC");
                // The status, activity and port are filled in here so that the save has values to
                // send.
                dialog.SharedObject.PlkIdActivityStatus = "S1";
                dialog.SharedObject.ActivityType = "A1";
                dialog.SharedObject.PortId = "PORT1";
                dialog.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SavePortCallLocationDetail") != null);

                var sent = JObject.Parse(host.BodyOf("SavePortCallLocationDetail"));
                // The saved location type is the chosen type's Param1 code O, not its Id PLC.
                Assert.Equal("O", (string)sent["PortLocType"]);
                Assert.Equal("PORT1", (string)sent["PortId"]);
            }
        }

        [Fact]
        public async Task TheAddPortCallPopupOpenedWithoutADateRangeListsNoPortsAndIsNotLeftBusy()
        {
            using (var host = new ModuleHost())
            {
                // The parameter below has a vessel and an origin but no date range.
                var popup = new AddPortCallActivityAgainstInspectionViewModel();
                popup.HookContext(new NavigationContext("Common", "AddPortCallActivityAgainstInspectionView"));
                // What the never-done inspections view hands over when its search had no date range.
                await popup.OnNavigatedTo(new CommonViewNavigationParameter { VesselId = "V1", PopupOrigin = "P1", SharedObject = new SpecialisedObservableCollection<InspectionOverviewPlanningResponseViewModel>() });

                // Even with nothing to load, the popup must not be left showing busy.
                Assert.False(popup.IsBusy);
                Assert.Empty(popup.PortActivityList);
                // No port activity request was made, because there was no date range to search.
                Assert.Null(host.BodyOf("GetPortActivitiesByVesselId"));
            }
        }

        [Fact]
        public async Task TheLinkDrillsDialogSavesEachChosenDrillsIdWithItsLink()
        {
            using (var host = new ModuleHost())
            {
                // The save reply reports two affected records, one for each of the two drills.
                host.Answer("GetDrillCampaignVesselDetailList", "[{\"VdcId\":\"D1\",\"Title\":\"Fire drill\"},{\"VdcId\":\"D2\",\"Title\":\"Abandon ship\"}]")
                    .Answer("SaveVesselModuleAssociationMapping", "{\"Result\":true,\"RecordsAffected\":2}");
                var dialog = new LinkDrillsAndCampaignsDialogViewModel();
                dialog.HookContext(new NavigationContext("Common", "LinkDrillsAndCampaignsDialogView"));
                // What a corrective action hands over to link drills to action A1 on saving.
                await dialog.OnNavigatedTo(new LinkDrillAndCampaignModuleParameter
                {
                    VesselId = "V1",
                    IsFinalSave = true,
                    LinkedModuleRequest = new LinkedModuleDetailRequest { AssociationTypeId = "T1", SourceName = "ACTION", RelatedToName = "DRILL", SourceId = "A1", VesselId = "V1" }
                });
                // Selection only starts once both drills have loaded.
                await ModuleHost.Until(() => dialog.DrillAndCampaignList.Count == 2);

                // Both drills are marked so that the link command saves two associations.
                dialog.DrillAndCampaignList.MarkSelectedItems(dialog.DrillAndCampaignList.ToList());
                dialog.LinkDrillsCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveVesselModuleAssociationMapping") != null);

                // Each element of ModuleAssociations is one link. Its RelatedId is the drill and
                // its SourceId is the action from LinkedModuleRequest.
                var links = JObject.Parse(host.BodyOf("SaveVesselModuleAssociationMapping"))["ModuleAssociations"];
                Assert.Equal(new[] { "D1", "D2" }, links.Select(l => (string)l["RelatedId"]));
                // Every link carries the source id A1 from the request passed in.
                Assert.All(links, l => Assert.Equal("A1", (string)l["SourceId"]));
            }
        }

        [Fact]
        public async Task TheLinkOffHireDialogSavesEachChosenOffHireEntrysId()
        {
            using (var host = new ModuleHost())
            {
                // Two off-hire events are offered, and the save reply reports two records.
                host.Answer("GetOffHireVoyageReportList", "[{\"EventId\":\"E1\",\"EventName\":\"Engine failure\"},{\"EventId\":\"E2\",\"EventName\":\"Drifting\"}]")
                    .Answer("SaveVesselModuleAssociationMapping", "{\"Result\":true,\"RecordsAffected\":2}");
                var dialog = new LinkOffHireDialogViewModel();
                dialog.HookContext(new NavigationContext("Common", "LinkOffHireDialogView"));
                await dialog.OnNavigatedTo(new LinkOffHireParameter
                {
                    VesselId = "V1",
                    IsFinalSave = true,
                    OccurranceDate = new DateTime(2026, 3, 10),
                    SourceIdSeaBreak = new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail { AssociationTypeId = "T1", SourceName = "REPORT", RelatedTo = "OFFHIRE", SourceId = "R1" }
                });
                // The wait holds until both off-hire entries have loaded into LinkOffHire.
                await ModuleHost.Until(() => dialog.LinkOffHire.Count == 2);

                dialog.LinkOffHire.MarkSelectedItems(dialog.LinkOffHire.ToList());
                dialog.LinkOffHiresCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveVesselModuleAssociationMapping") != null);

                var links = JObject.Parse(host.BodyOf("SaveVesselModuleAssociationMapping"))["ModuleAssociations"];
                // Each chosen event id becomes the RelatedId of one link.
                Assert.Equal(new[] { "E1", "E2" }, links.Select(l => (string)l["RelatedId"]));
                // The SourceId comes from SourceIdSeaBreak, R1 in this parameter.
                Assert.All(links, l => Assert.Equal("R1", (string)l["SourceId"]));
            }
        }

        [Fact]
        public async Task TheLinkFindingWizardSavesEachTickedFindingsIdUnderItsRelatedTableAndHasItsCallerReload()
        {
            using (var host = new ModuleHost())
            {
                // A paged reply with one inspection, a findings reply with two findings for it,
                // and a save reply.
                host.Answer("GetVesselInspectionDetailList", "{\"Result\":[{\"InspectionId\":\"I1\",\"VesselId\":\"V1\",\"InspectionTypeName\":\"Port State\"}],\"PageNumber\":1,\"PageSize\":500,\"TotalPages\":1,\"TotalRecords\":1}")
                    .Answer("SearchInspectionFindingDetail", "[{\"FindingId\":\"F1\",\"InspectionId\":\"I1\",\"Description\":\"Rust\"},{\"FindingId\":\"F2\",\"InspectionId\":\"I1\",\"Description\":\"Leak\"}]")
                    .Answer("SaveVesselModuleAssociationMapping", "{\"Result\":true,\"RecordsAffected\":2}");
                // The nullable value tells apart a callback that never ran (null) from one that
                // reported false.
                bool? reloaded = null;
                var wizard = new CommonLinkFindingWizardViewModel();
                wizard.HookContext(new NavigationContext("Common", "CommonLinkFindingWizardView"));
                // What a hazardous occurrence's action hands over to link findings to action A1 on saving.
                await wizard.OnNavigatedTo(new LinkInspectionFindingModuleParameter
                {
                    VesselId = "V1",
                    IsFinalSave = true,
                    LinkedModuleRequest = new LinkedModuleDetailRequest { AssociationTypeId = "T1", SourceName = "ACTION", RelatedToName = "FINDING", SourceId = "A1", VesselId = "V1" },
                    OnInspectionFindingsMappingSaved = saved => reloaded = saved
                });
                // The wizard's steps are found by type; exactly one inspection search step is
                // expected.
                var inspections = wizard.Steps.OfType<CommonSearchInspectionWizardStepViewModel>().Single();
                await ModuleHost.Until(() => inspections.InspectionDetails != null && inspections.InspectionDetails.Count == 1);
                // Selecting the single inspection is what should make Next executable for the
                // first step.
                inspections.InspectionDetails.SelectedItem = inspections.InspectionDetails.Single();
                await ModuleHost.Until(() => wizard.NextCommand.CanExecute(null));
                wizard.NextCommand.Execute(null);

                var findingStep = wizard.Steps.OfType<CommonLinkFindingWizardStepViewModel>().Single();
                // The as cast yields null while the step's view is not yet a
                // FindingWizardStepViewModel, so the wait simply keeps going.
                await ModuleHost.Until(() => (findingStep.FindingWizardStepView as FindingWizardStepViewModel)?.Findings?.Count == 2);
                foreach (var finding in ((FindingWizardStepViewModel)findingStep.FindingWizardStepView).Findings)
                {
                    // Ticking every finding should mark both for linking when Next is run.
                    finding.IsChecked = true;
                }
                await ModuleHost.Until(() => wizard.NextCommand.CanExecute(null));
                // Next on the finding step is what triggers the save below.
                wizard.NextCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveVesselModuleAssociationMapping") != null);

                var links = JObject.Parse(host.BodyOf("SaveVesselModuleAssociationMapping"))["ModuleAssociations"];
                Assert.Equal(new[] { "F1", "F2" }, links.Select(l => (string)l["RelatedId"]));
                // Each link's RelatedTo is FINDING, the RelatedToName given in the request.
                Assert.All(links, l => Assert.Equal("FINDING", (string)l["RelatedTo"]));
                await ModuleHost.Until(() => reloaded != null);
                // The caller's reload callback receives true once the save has succeeded.
                Assert.True(reloaded);
            }
        }
    }
}
