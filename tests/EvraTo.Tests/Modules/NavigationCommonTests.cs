/*
 * Checks that the Common and PositionList navigation services open the intended module and view
 * with the parameter its view model reads. The Register helper records each module once and each
 * view against a plain object type, so no WPF view is built, then returns the navigation service.
 * ModuleHost records dialogs and shell openings as name and parameter pairs. Two tests assert only
 * on what was recorded. The third feeds a recorded parameter to a real view model and checks the
 * request that view model sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PositionList;
using EvraTo.Framework.Common.Module.ViewModel.Replication;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PositionList.ViewModel;
using EvraTo.Framework.PositionList.ViewModel.Start;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The Common area's navigation (part 001's shared dialogs) and the position list's: each job's navigation opens
    /// the view its screen means, registered by module and view name as the ModuleInits register them, with the
    /// parameter in the shape that view's view model reads.
    /// </summary>
    public class NavigationCommonTests
    {
        /// <summary>
        /// Each argument is "Module/View". Every distinct module is registered first, then each
        /// view under its module, and the shared navigation service is returned.
        /// </summary>
        private static IModuleNavigationService Register(params string[] views)
        {
            // The view types need WPF; the names are those the ModuleInits register, with the look-alike views that
            // the name guessing used to pick among them.
            var modules = ServiceLocator.Current.GetInstance<IModuleService>();
            // Distinct registers a module once however many of its views are listed, so the nine
            // Common views here add Common only once.
            foreach (var module in views.Select(v => v.Split('/')[0]).Distinct())
            {
                modules.RegisterModule(new ModuleInfo(module, null));
            }

            foreach (var view in views)
            {
                // A name without a slash yields a single part from Split, so indexing [1] would
                // throw.
                modules.RegisterView<object>(view.Split('/')[0], view.Split('/')[1]);
            }

            return ServiceLocator.Current.GetInstance<IModuleNavigationService>();
        }

        [Fact]
        public void TheSharedDialogsOpenPart001sOwnViewsNotAnotherModulesLookAlike()
        {
            using (var host = new ModuleHost())
            {
                // Look-alike views from other modules are registered alongside, so an assertion
                // fails if a navigation opens one of them instead of the Common view.
                var navigation = Register("Common/LinkVesselJSADialogView", "PlannedMaintenance/LinkJsaDialogView", "Common/MapQuestionView",
                    "CrewMaintenance/MapAppraisalQuestionsView", "Common/CommonUpdateJobDescriptionDialogView", "PlannedMaintenance/UpdateJobDescriptionView",
                    "Common/YardLookupView", "Common/CompanyLookupView", "Common/CompanyMaintainerDocumentPreviewDialogView",
                    "SalesInvoicing/SalesInvoicePreviewDocumentView", "Common/POSupportingDocNavigationView", "Common/MapMaintainerRiskAssessmentsDialogView",
                    "Common/MapRiskAssessmentView", "Common/CommonMapComponentView", "PlannedMaintenance/MapComponentView",
                    "Invoicing/InvoiceCamparatorView", "Invoicing/InvoiceComparatorReportView").Common;
                // UseShell collects openings in the main area, which are kept apart from dialogs;
                // only the invoice comparator should appear there.
                var opened = host.UseShell();
                var context = new NavigationContext("Common", "CommonSparesMappedComponentListView");
                var jsa = new JSANavigationParameter();
                var questions = new InspectionMaintainerNavigationParameter();
                var description = new PMSNavigationParameter();
                // A bare object has no content to match, so only the same instance passing through
                // satisfies the check.
                var yard = new object();
                // The null VixID stays in the dictionary, so the preview must pass the dictionary
                // on as given, null entry included.
                var preview = new Dictionary<string, object> { { "CompanyId", "C1" }, { "DocumentMetadataId", "M1" }, { "DocumentStatusId", "1" }, { "VixID", null } };
                var supporting = new Dictionary<string, object> { { "DocumentId", null }, { "OrderNumber", "PO1" } };
                var assessments = new MarineMaintenanceParameter { ParentId = "P" };
                var components = new List<string> { "C7" };

                navigation.NavigateLinkJSADialog(context, jsa);
                navigation.NavigateMapQuestionsView(context, questions);
                navigation.NavigateUpdateJobDescriptionDialog(context, description);
                navigation.NavigateShipyardCompanyLookupView(context, yard);
                navigation.NavigatePreviewDocument(context, preview);
                navigation.NavigateAddSupportingDocument(context, supporting);
                navigation.NavigateToMapRiskAssessmentDialog(context, assessments);
                // The arguments give vessel, vessel name, parent, mapped components, four flags,
                // module "NA" and a final flag. The checks below show how the dialog's array
                // orders them.
                navigation.NavigateMapComponent(context, "V1", "Aurora", "P", components, true, false, false, false, "NA", false);
                // The comparator takes no context and opens in the shell, so it is missing from
                // the dialog list below.
                navigation.NavigateInvoiceComparator(null);

                // The eight dialogs must appear in the order they were called, each under its
                // Common name.
                Assert.Equal(new[] { "Common/LinkVesselJSADialogView", "Common/MapQuestionView", "Common/CommonUpdateJobDescriptionDialogView", "Common/YardLookupView",
                    "Common/CompanyMaintainerDocumentPreviewDialogView", "Common/POSupportingDocNavigationView", "Common/MapMaintainerRiskAssessmentsDialogView",
                    "Common/CommonMapComponentView" }, host.Dialogs.Shown);
                // The first seven dialogs receive their parameters unchanged, in call order.
                Assert.Equal(new object[] { jsa, questions, description, yard, preview, supporting, assessments }, host.Dialogs.ShownParameters.Take(7));
                // The component map reads parent (its reply token), module, vessel, system area, component, then the mapped
                // components and the revolution, running-hour, event and calendar flags: a calendar job maps any component.
                var map = Assert.IsType<object[]>(host.Dialogs.ShownParameters[7]);
                // The component id and the system area stay null because the call gives neither.
                // Index five is not checked.
                Assert.Equal(new object[] { "P", "NA", "V1", null, null }, map.Take(5));
                // Assert.Same requires the caller's own list, not a copy.
                Assert.Same(components, map[6]);
                // The flags come out in dialog order, with the calendar flag set at the fourth
                // place.
                Assert.Equal(new object[] { false, false, false, true, false }, map.Skip(7));
                // Single also fails if the comparator opened more than once.
                Assert.Equal("Invoicing/InvoiceCamparatorView", opened.Single().Item1);
            }
        }

        [Fact]
        public async Task TheSharedDialogsGetTheDictionariesTheirViewModelsRead()
        {
            using (var host = new ModuleHost())
            {
                var navigation = Register("Common/CloseDefectWorkOrderDialogView", "Common/InsuranceClaimLookupView", "Common/MapAssociatedJobView",
                    "Common/MarineRankLookupView", "Common/MapCompanyAccountPayableGroupDialogView", "Common/MapSparesDialogView",
                    "PlannedMaintenance/AddInventoryLocationView", "Common/DocumentRequestHistoryView").Common;
                var context = new NavigationContext("Common", "CompletedWorkOrderDetailView");
                // The callbacks do nothing. Only their identity matters, since the checks below
                // look for these same delegates in the dialogs' dictionaries.
                Action<object> picked = item => { };
                Action saved = () => { };
                var parts = new List<object>();

                navigation.NavigateCloseDefectWorkOrder(context, "V1", "DWO1", "P");
                navigation.NavigateToInsuranceClaimLookup(context, "V1", picked);
                // This dictionary goes in, but the dialog gets a tuple of parent, vessel id and
                // vessel name, and the null JobIdListKey is dropped.
                navigation.NavigateToMapAssociatedJobs(context, new Dictionary<string, object> { { "VesselName", "Aurora" }, { "VesselId", "V1" }, { "ParentId", "P" }, { "JobIdListKey", null } });
                navigation.NavigateMarineRankLookupView(context, "Mas", picked);
                navigation.NavigateToMapCompanyAccountPayableGroupDialogViewModel(context, "C1", saved);
                navigation.NavigateMapSparesDialog(context, "V1", "P", "C7", parts);
                navigation.NavigateAddInventoryLocation(context, "V1", null);
                navigation.NavigateDocumentHistoryRequest(context, "D7");

                var shown = host.Dialogs.ShownParameters;
                // The count is checked first, so a missing dialog fails here rather than as an
                // index error below.
                Assert.Equal(8, host.Dialogs.Shown.Count);
                Assert.Equal(new Dictionary<string, object> { { "VesselId", "V1" }, { "DefectWorkOrderId", "DWO1" }, { "ParentId", "P" } }, shown[0]);
                Assert.Equal(new Dictionary<string, object> { { "VesselId", "V1" }, { "ActionToBePerformed", picked } }, shown[1]);
                Assert.Equal(Tuple.Create("P", "V1", "Aurora"), shown[2]);
                Assert.Equal(new Dictionary<string, object> { { "SearchText", "Mas" }, { "Action", picked } }, shown[3]);
                Assert.Equal(new Dictionary<string, object> { { "CompanyId", "C1" }, { "ActionDetail", saved } }, shown[4]);
                Assert.Equal(new Dictionary<string, object> { { "VesselId", "V1" }, { "ParentId", "P" }, { "ComponentId", "C7" }, { "PartListKey", parts } }, shown[5]);
                // A null location parent is still passed, as a ParentId key with a null value.
                Assert.Equal(new Dictionary<string, object> { { "VesselId", "V1" }, { "ParentId", null } }, shown[6]);

                // The document's request history reads the document id from its dictionary and asks for that document.
                var history = new DocumentRequestHistoryViewModel();
                // The view model is built by hand and given the eighth recorded dictionary, as its
                // dialog would be.
                history.HookContext(new NavigationContext("Common", "DocumentRequestHistoryView"));
                await history.OnNavigatedTo(shown[7]);
                // The history request is sent asynchronously, so the test waits until one appears
                // before checking its query.
                await ModuleHost.Until(() => host.Requests.Any(r => r.PathAndQuery.Contains("GetDocumentHistoryDetails")));
                // The query must carry D7, the id passed to the navigation call, which shows the
                // id was read from the dictionary.
                Assert.Contains(host.Requests, r => r.PathAndQuery.Contains("GetDocumentHistoryDetails?documentId=D7"));
            }
        }

        [Fact]
        public async Task AVesselsPositionOpensThePositionListOnThatVessel()
        {
            using (var host = new ModuleHost())
            {
                // One vessel page is answered, so the start view has a single row to select.
                host.Answer("GetVesselPreviewsPaged", "{\"Result\":[{\"Id\":\"V1\",\"Name\":\"Aurora\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}");
                var navigation = Register("PositionList/PositionListStartView").PositionList;
                var opened = host.UseShell();

                // No context is passed. The position list opens in the shell, not as a dialog.
                navigation.NavigateVesselPosition("V1", "Aurora");

                Assert.Equal("PositionList/PositionListStartView", opened.Single().Item1);
                var start = new StartViewModel();
                start.HookContext(new NavigationContext("PositionList", "PositionListStartView"));
                // IsType both asserts the parameter's type and casts it, so the start view gets
                // the parameter exactly as navigation produced it.
                await start.OnNavigatedTo(Assert.IsType<PositionListParameter>(opened.Single().Item2));
                var vessels = (StartItemsViewModel)start.SideList;
                // Selection happens after the page loads, so the test waits for it before
                // checking.
                await ModuleHost.Until(() => vessels.SelectedItem != null);
                // The request body's RequestEntity.VesselId shows that the parameter's vessel
                // filtered the paged request.
                Assert.Equal("V1", (string)JObject.Parse(host.BodyOf("GetVesselPreviewsPaged"))["RequestEntity"]["VesselId"]);
                // The selected row must be V1, the vessel that navigation named.
                Assert.Equal("V1", vessels.SelectedItem.Entity.Id);
            }
        }
    }
}
