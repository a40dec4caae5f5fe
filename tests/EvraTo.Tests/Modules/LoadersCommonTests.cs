/*
 * Checks Common module loaders, each driven by canned replies, navigation and a wait on the view
 * model's list, then by reading back the request body or query the host recorded. The port
 * services dialog's three tabs load their port's rows only when each tab is selected, the map
 * landing item wizard loads the chosen form's items on moving to the next step, and the link
 * certificate dialog fills its list from a search and counts the documents passed in. The last
 * three tests cover a dialog opened with an empty vessel id, a screen opened without a ToDate, and
 * a log dialog navigated a second time for another alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapLandingItem;
using EvraTo.Framework.Common.Module.ViewModel.LinkDialogs;
using EvraTo.Framework.Common.Module.ViewModel.Port;
using EvraTo.Framework.Common.Module.ViewModel.Port.VesselAlertAcknowledgement;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services.Default;
using Newtonsoft.Json.Linq;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 001: loaders that nothing ran. The port services dialog's Services, Agents and Companies tabs
    /// never asked for their port's rows; the map landing item wizard's items step never loaded the chosen form's
    /// items; the link certificate dialog's search never filled its list.
    /// </summary>
    public class LoadersCommonTests
    {
        [Fact]
        public async Task ThePortServicesTabsLoadTheirPortsRowsWhenChosen()
        {
            using (var host = new ModuleHost())
            {
                // S2 names a parent S9, "Supplies", that is not itself in the reply; the tab
                // builds that parent from S2's fields and nests Fresh water under it.
                host.Answer("GetPortServicesByPortId", "[{\"PstId\":\"S1\",\"ServiceName\":\"Bunkers\",\"PortId\":\"P1\"},{\"PstId\":\"S2\",\"ServiceName\":\"Fresh water\",\"ParentPstId\":\"S9\",\"ParentServiceName\":\"Supplies\",\"PortId\":\"P1\"}]");
                host.Answer("GetPortAgentsByPortId", "[{\"CompanyId\":\"A1\",\"Name\":\"Harbour Agency\",\"PortId\":\"P1\"}]");
                host.Answer("GetCompaniesAtPortByPortId", "[{\"CompanyId\":\"C1\",\"Name\":\"Dock Repairs\",\"PortId\":\"P1\"},{\"CompanyId\":\"C2\",\"Name\":\"Ship Chandler\",\"PortId\":\"P1\"}]");
                var dialog = new PortServicesDialogViewModel();
                dialog.HookContext(new NavigationContext("Common", "PortServicesDialogView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "PortId", "P1" }, { "ParentId", "X" }, { "HasAlertTab", true } });

                var services = dialog.Items.OfType<PortServicesTabViewModel>().Single();
                // Selecting the tab is what starts its load, so each tab is selected before its
                // rows are awaited.
                dialog.Items.SelectedItem = services;
                await ModuleHost.Until(() => services.PortServices != null && services.PortServices.Count == 2);
                // The port id is sent as a bare JSON string body, hence the quotes.
                Assert.Equal("\"P1\"", host.BodyOf("GetPortServicesByPortId"));
                // The top level holds Bunkers and the built parent Supplies; the child is not
                // listed at the top level.
                Assert.Equal(new[] { "Bunkers", "Supplies" }, services.PortServices.Select(s => s.ServiceName));
                Assert.Equal("Fresh water", services.PortServices[1].ChildServices.Single().ServiceName);

                var agents = dialog.Items.OfType<PortServicesAgentsTabViewModel>().Single();
                dialog.Items.SelectedItem = agents;
                await ModuleHost.Until(() => agents.Agents != null && agents.Agents.Any());
                Assert.Equal("\"P1\"", host.BodyOf("GetPortAgentsByPortId"));
                Assert.Equal("Harbour Agency", agents.Agents.Single().Name);

                var companies = dialog.Items.OfType<PortServicesCompaniesTabViewModel>().Single();
                dialog.Items.SelectedItem = companies;
                await ModuleHost.Until(() => companies.Companies != null && companies.Companies.Any());
                Assert.Equal("\"P1\"", host.BodyOf("GetCompaniesAtPortByPortId"));
                Assert.Equal(new[] { "Dock Repairs", "Ship Chandler" }, companies.Companies.Select(c => c.Name));
            }
        }

        [Fact]
        public async Task TheMapLandingItemWizardListsTheChosenFormsItems()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetLandingFormPreviewPaged", "{\"Result\":[{\"LfdId\":\"LF1\",\"Description\":\"Spring landing\"}],\"TotalPages\":1,\"TotalRecords\":1,\"PageSize\":50,\"PageNumber\":1}");
                host.Answer("GetLandingFormItems", "[{\"LfiId\":\"I1\",\"ItemName\":\"Fuel pump\"}]");
                var wizard = new CommonMapLandingItemWizardViewModel();
                wizard.HookContext(new NavigationContext("Common", "CommonMapLandingItemWizardView"));
                await wizard.OnNavigatedTo(new CommonViewNavigationParameter { VesselId = "V1" });
                var forms = wizard.Steps.OfType<SelectLandingFormWizardStepViewModel>().Single().LandingFormDetailsList;
                await ModuleHost.Until(() => forms.Any());

                forms.SelectedItem = forms.Single();
                // Moving past the form step with one form selected is what makes the items step
                // load that form's items.
                wizard.NextCommand.Execute(null);
                var items = wizard.Steps.OfType<SelectLandingItemWizardStepViewModel>().Single();
                await ModuleHost.Until(() => items.LandingItemsList != null && items.LandingItemsList.Any());

                // The id values travel in the query string, so the last matching GET's path is
                // checked rather than a body.
                var query = host.Requests.Last(r => r.PathAndQuery.Contains("/GetLandingFormItems?")).PathAndQuery;
                Assert.Contains("vesselId=V1", query);
                Assert.Contains("lfdId=LF1", query);
                Assert.Equal("Fuel pump", items.LandingItemsList.Single().ItemName);
            }
        }

        [Fact]
        public async Task TheLinkCertificateDialogSearchListsTheDocumentsFound()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetDocumentDetailForMapping", "[{\"DocId\":\"D1\",\"DocDesc\":\"Fire fighting\"},{\"DocId\":\"D2\",\"DocDesc\":\"Fire watch\"}]");
                var dialog = new LinkCertificateDocumentDialogViewModel();
                dialog.HookContext(new NavigationContext("Common", "LinkCertificateDocumentDialogView"));
                await dialog.OnNavigatedTo(new CertificateDocumentNavigationParameter { VesselId = "V1", JobId = "J1", IsEnableGroupType = true });

                // The search text is sent as DocDesc in the request body, checked below.
                dialog.SearchText = "Fire";
                dialog.SearchCommand.Execute(null);
                await ModuleHost.Until(() => dialog.CertificateDocumentsList.Count == 2);

                Assert.Equal("Fire", (string)JObject.Parse(host.BodyOf("GetDocumentDetailForMapping"))["DocDesc"]);
                Assert.Equal(new[] { "D1", "D2" }, dialog.CertificateDocumentsList.Select(d => d.DocId));
            }
        }

        [Fact]
        public async Task TheLinkCertificateDialogCountsTheDocumentsTheJobAlreadyHas()
        {
            // No replies are registered: the mapped documents come in with the navigation
            // parameter, not from a service.
            using (new ModuleHost())
            {
                var dialog = new LinkCertificateDocumentDialogViewModel();
                var context = new NavigationContext("Common", "LinkCertificateDocumentDialogView");
                dialog.HookContext(context);
                var mapped = new List<CertificateDocumentForMappingResponseViewModel>
                {
                    new CertificateDocumentForMappingResponseViewModel(new CertificateDocumentForMappingResponse { DocId = "D1", DocDesc = "Fire fighting" }, context, false),
                    new CertificateDocumentForMappingResponseViewModel(new CertificateDocumentForMappingResponse { DocId = "D2", DocDesc = "First aid" }, context, false)
                };
                await dialog.OnNavigatedTo(new CertificateDocumentNavigationParameter { VesselId = "V1", JobId = "J1", MappedCertificateDocumentsList = mapped });

                Assert.Equal(new[] { "D1", "D2" }, dialog.MappedCertificateDocumentList.Select(d => d.DocId));
                // MappedCertCount matches the number of documents passed in, here 2.
                Assert.Equal(2, dialog.MappedCertificateDocumentList.MappedCertCount);
            }
        }

        [Fact]
        public async Task ThePendingPortAlertsDialogOpenedWithoutAVesselShowsNoAlertsInsteadOfFailing()
        {
            using (var host = new ModuleHost())
            {
                var dialog = new PendingAcknowledgementDialogViewModel();
                dialog.HookContext(new NavigationContext("Common", "PendingAcknowledgementDialogView"));
                // The vessel id is an empty string, the case in the test name.
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "" }, { "ParentId", "X" } });

                var outstanding = dialog.TabItems.OfType<PendingAcknowledgementOutstandingAlertsTabViewModel>().Single();
                // The tab's list stays null, no alert request is sent and Acknowledge stays
                // disabled, instead of the dialog failing.
                Assert.Null(outstanding.PortExpanderList);
                Assert.Null(host.BodyOf("GetPortCallWithPortAlert"));
                Assert.False(dialog.AcknowledgeCommand.CanExecute(null));
            }
        }

        [Fact]
        public async Task TheAddPortCallActivityScreenOpenedWithoutAToDateListsNoActivitiesAndIsNotLeftBusy()
        {
            using (var host = new ModuleHost())
            {
                var screen = new CommonAddPortCallActivityViewModel();
                screen.HookContext(new NavigationContext("Common", "CommonAddPortCallActivityView"));
                // FromDate is set but ToDate is not, which is the case under test.
                await screen.OnNavigatedTo(new CommonViewNavigationParameter { VesselId = "V1", FromDate = new DateTime(2024, 5, 1) });

                Assert.False(screen.IsBusy);
                Assert.Empty(screen.PortActivityList);
                Assert.Null(host.BodyOf("GetPortActivitiesByVesselId"));
            }
        }

        [Fact]
        public async Task ThePortAlertLogsDialogShownForAnAlertWithoutLogsNoLongerShowsTheLogsOfTheAlertBefore()
        {
            using (var host = new ModuleHost())
            {
                // The reply depends on the body: a body naming PA1 gets one log, any other alert
                // gets an empty array.
                host.Answer("GetPortAlertLogs", body => body.Contains("\"PA1\"") ? "[{\"PolId\":\"L1\",\"Description\":\"Alert raised\"}]" : "[]");
                var dialog = new PortServicesLogDialogViewModel();
                dialog.HookContext(new NavigationContext("Common", "PortServicesLogDialogView"));
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" }, { "ParentId", "X" }, { "PortAlertId", "PA1" } });
                await ModuleHost.Until(() => !dialog.IsBusy);
                Assert.Equal("Alert raised", dialog.Logs.Single().Entity.Description);

                // The same dialog instance is navigated again for PA2, so any logs left over from
                // PA1 would show here.
                await dialog.OnNavigatedTo(new Dictionary<string, object> { { "VesselId", "V1" }, { "ParentId", "X" }, { "PortAlertId", "PA2" } });
                await ModuleHost.Until(() => !dialog.IsBusy);

                Assert.Equal("PA2", (string)JObject.Parse(host.BodyOf("GetPortAlertLogs"))["PatId"]);
                // Either a null or an empty list passes, as long as PA1's log is gone.
                Assert.True(dialog.Logs == null || !dialog.Logs.Any());
            }
        }
    }
}
