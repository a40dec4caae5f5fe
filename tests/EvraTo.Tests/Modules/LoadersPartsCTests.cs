/*
 * Four tests each start a ModuleHost with canned answers and build a hotel defect panel, the
 * finance dashboard or the environmental landing page as its screen would. Each waits for the
 * asynchronous load, then checks what the view model shows and what the host captured of the
 * requests. The two landing page tests take the view model from the environmental locator and
 * attach a navigation context to start its loads. The next position test sets a private static
 * field of InstallationSettings through reflection and replaces the module service's
 * VesselDetails. It restores both in a finally block, since that state is shared by every test in
 * the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddStandingWO;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.SideDetails;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json.Linq;
using Xunit;
using static EvraTo.Framework.Dashboard.EntityFinance.Data.Enumerations;
using EntityFinanceStartViewModel = EvraTo.Framework.Dashboard.EntityFinance.ViewModel.StartViewModel;
using ViewModelLocator = EvraTo.Framework.EnvironmentalManagement.ViewModel.ViewModelLocator;
using HotelDefectWorkBasketResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager.HotelDefectWorkBasketResponseViewModel;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Loaders of parts 019, 038 and 048 that their screens run: a hotel work order's related jobs, the finance
    /// dashboard's inter-company totals and depreciation periods, the vessel's next position in the environmental
    /// landing header, and that page's Attachment Outstanding tile. (018's landing page holds a WPF type and 047's spares
    /// screen stops the Mono runtime as it opens, so neither is reached under Mono.)
    /// </summary>
    public class LoadersPartsCTests
    {
        /// <summary>
        /// Both positions belong to V1. Antwerp has fewer remaining days (1 against 3) and the
        /// earlier arrival, and it is listed second, so the expected Antwerp proves the pick is not
        /// simply the first row.
        /// </summary>
        private const string Positions = "[{\"VesId\":\"V1\",\"ToPort\":\"Rotterdam\",\"RemainingDaysforArrival\":3,\"DateOfArrival\":\"2026-05-04T00:00:00\"},"
            + "{\"VesId\":\"V1\",\"ToPort\":\"Antwerp\",\"RemainingDaysforArrival\":1,\"DateOfArrival\":\"2026-05-02T00:00:00\"}]";

        [Fact]
        public async Task AHotelWorkOrdersSidePanelsListTheRelatedJobsOfTheWorkOrderOnTheVessel()
        {
            using (var host = new ModuleHost())
            {
                // One GetHDMRelatedJobs reply serves both panels in this test, so the two halves
                // are told apart only by the request bodies they send.
                host.Answer("GetHDMRelatedJobs", "[{\"WorkOrderName\":\"BATTERY - RENEW\"},{\"WorkOrderName\":\"EPIRB TESTS - INSPECT\"}]")
                    .Answer("GetHDMStandingWorkOrder", "[{\"PwoId\":\"W2\",\"JobName\":\"Clean filters\"}]");
                // The crew task list's details panel, as the list creates it and sends it the chosen work order.
                var context = new NavigationContext("HotelDefectManager", "HotelDefectCrewTaskView");
                var details = new HotelDefectWorkOrderDetailsViewModel(context, false, "V1", true);
                // The selection is sent under the context's ID, so the details view model built on
                // that same context takes W1 as its chosen work order.
                Messenger.Default.Send(new SelectionMessage<HotelDefectWorkBasketResponseViewModel>(
                    new HotelDefectWorkBasketResponseViewModel(new HotelDefectWorkBasketResponse { HdwId = "W1", HjbId = "J1" }, context), context.ID, null));
                details.ShowDetailsMenu.Single().Command.Execute(null);
                // SideDetails is cast with as because it stays null, or of another type, until the
                // details menu command has built the work order panel.
                await ModuleHost.Until(() => (details.SideDetails as HdmWorkOrderSideDetailsViewModel)?.RelatedJobsDetailList?.Count == 2);

                Assert.Equal(new[] { "BATTERY - RENEW", "EPIRB TESTS - INSPECT" }, ((HdmWorkOrderSideDetailsViewModel)details.SideDetails).RelatedJobsDetailList.Select(j => j.WorkOrderName));
                var request = JObject.Parse(host.BodyOf("GetHDMRelatedJobs"));
                // The vessel comes from the details constructor and the work order from the HdwId
                // in the selection message.
                Assert.Equal(new[] { "V1", "W1" }, new[] { (string)request["VesselId"], (string)request["WorkOrderId"] });

                // The standing work orders dialog's panel does the same for a standing work order.
                var standing = new HdmStandingWorkOrderNavigationViewModel();
                standing.HookContext(new NavigationContext("HotelDefectManager", "HdmStandingWorkOrderNavigationView"));
                // This dialog gets vessel V2 and standing work order W2, so its request can be
                // told apart from the first panel's V1 and W1.
                await standing.OnNavigatedTo(new Dictionary<string, object> { { "SelectedVessel", new UserMenuItem { Identifier = "V2", UserMenuItemType = UserMenuItemType.Vessel } } });
                await ModuleHost.Until(() => standing.WorkOrders.Any());
                standing.SelectedWorkOrder = standing.WorkOrders.Single();
                standing.SideDetails.ShowDetailsMenu.Single().Command.Execute(null);
                await ModuleHost.Until(() => standing.SideDetails.RelatedJobsDetailList?.Count == 2);

                // The expected V2 and W2 show that the body read here is the one from the standing
                // panel's load, not the earlier one.
                request = JObject.Parse(host.BodyOf("GetHDMRelatedJobs"));
                Assert.Equal(new[] { "V2", "W2" }, new[] { (string)request["VesselId"], (string)request["WorkOrderId"] });
            }
        }

        [Fact]
        public async Task TheFinanceDashboardShowsTheInterCompanyTotalsAndADepreciationPeriodsCompanies()
        {
            using (var host = new ModuleHost())
            {
                // The inter-company rows sum to AR 1.25+2.5=3.75 and unaccounted AP 4+0=4, since
                // C2 has no AP field. AccCompAPPosted is asserted as 0 rather than the 12 from the
                // count reply, so the totals' value replaces it.
                host.Answer("GetEntityPendingActivitiesOverviewCount", "{\"AccCompAPPosted\":12}")
                    .Answer("UpdateAuxControlAccount", "0")
                    .Answer("GetGroupInterCompanyTotals", "[{\"AccountingCompanyId\":\"C1\",\"AccountedCompanyAccRecivablePosted\":1.25,\"UnaccountedCompanyAccPayablePosted\":4},"
                        + "{\"AccountingCompanyId\":\"C2\",\"AccountedCompanyAccRecivablePosted\":2.5}]")
                    .Answer("GetEFDBAccCompanyByUser", "[{\"AccountingCompanyId\":\"C1\",\"AccountingCompanyName\":\"One\"},{\"AccountingCompanyId\":\"C2\",\"AccountingCompanyName\":\"Two\"}]");
                var start = new EntityFinanceStartViewModel();
                start.HookContext(new NavigationContext("EntityFinanceDashboard", "EntityFinanceDashboardStartView"));
                // No navigation parameters are passed; the dashboard's loads start from its own
                // state.
                await start.OnNavigatedTo(null);
                await ModuleHost.Until(() => start.PendingActivitiesCount?.AccCompARPosted == 3.75m);

                Assert.Equal(new[] { 3.75m, 4m, 0m }, new[] { start.PendingActivitiesCount.AccCompARPosted, start.PendingActivitiesCount.UnAccCompAPPosted, start.PendingActivitiesCount.AccCompAPPosted });

                // The fixed-asset depreciation's "6 Months" count lists the companies due for that period.
                start.PendingActiviesCountClickCommand.Execute(PeriodEndProcessOverviewEnum.FixedAssetDepreciationSixMonths);
                await ModuleHost.Until(() => start.PendingActivitiesDetails?.Count == 2);

                Assert.Equal(new[] { "One", "Two" }, start.PendingActivitiesDetails.Select(d => d.AccountingCompanyName));
                Assert.Equal(2, start.ListTotalCount);
                // The period reaches the server as the enum's name in the query string.
                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetEFDBAccCompanyByUser?period=SixMonths"));
                // A null body means the accrual overview was never requested for this item.
                Assert.Null(host.BodyOf("FetchEntityAccrualDetailsOverview"));
            }
        }

        [Fact]
        public async Task TheEnvironmentalLandingHeaderShowsTheVesselsNextPositionInVesselView()
        {
            // The field is private and static, so it is set through reflection and affects every
            // later reader until it is reset below.
            var vesselView = typeof(BaseViewModel).Assembly.GetType("EvraTo.Framework.Common.ViewModel.InstallationSettings").GetField("_isVesselView", BindingFlags.NonPublic | BindingFlags.Static);
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselCurrentPositions", Positions).Answer("GetVesselHeaderDetail", "{\"Name\":\"Aurora\"}");
                var modules = ServiceLocator.Current.GetInstance<IModuleService>();
                // The current vessel details are kept so the finally block can put them back.
                var vessel = modules.VesselDetails;
                // On board, the page is the installation's vessel's.
                vesselView.SetValue(null, true);
                modules.VesselDetails = new VesselDetails { VesselId = "V1" };
                try
                {
                    // Attaching a navigation context starts the landing page's loads. In vessel
                    // view, they include the next position of the installation's vessel.
                    var landing = ViewModelLocator.LandingPage;
                    ViewModelBinder.Attach(landing, new NavigationContext("EnvironmentalManagement", "LandingPageView"), null);
                    await ModuleHost.Until(() => landing.VesselNextPosition != null);

                    Assert.Equal("Antwerp", landing.VesselNextPosition.Entity.ToPort);
                    // The position request body is a JSON array of vessel ids, here just the
                    // installation's V1.
                    Assert.Equal(new[] { "V1" }, JArray.Parse(host.BodyOf("GetVesselCurrentPositions")).Select(v => (string)v));
                }
                finally
                {
                    // Resetting the field to null and restoring the vessel details keeps vessel
                    // view and V1 from leaking into other tests.
                    vesselView.SetValue(null, null);
                    modules.VesselDetails = vessel;
                }
            }
        }

        [Fact]
        public async Task TheEnvironmentalLandingPagesAttachmentOutstandingTileListsTheOutstandingRecords()
        {
            using (var host = new ModuleHost())
            {
                // The one vessel has one logbook entry that requires attachments and has two
                // outstanding, so its Attachment Outstanding tile has records to open.
                host.Answer("GetVesselDischargeStatistics", "[{\"VesselId\":\"V1\",\"VesselName\":\"Alpha\",\"LogbookDetail\":[{\"IsAttachmentRequired\":true,\"AttachmentOutstandingCount\":2}]}]")
                    .Answer("GetEnvManAttachmentOutstandingDetail", "[{\"DischargeId\":\"D1\",\"DischargeType\":0},{\"DischargeId\":\"D2\",\"DischargeType\":0}]");
                var landing = ViewModelLocator.LandingPage;
                ViewModelBinder.Attach(landing, new NavigationContext("EnvironmentalManagement", "LandingPageView"), null);
                await ModuleHost.Until(() => landing.VesselEnviromentManagementDischargeDetails?.Count == 1);

                var tile = landing.VesselEnviromentManagementDischargeDetails.Single().AttachmentOutstanding;
                // The tile is passed as the command parameter, which is how the page learns which
                // tile and vessel were clicked.
                tile.EnvDataCommand.Execute(tile);
                // DischargeDetails is cast before counting because its declared type is wider than
                // the discharge record list this tile fills.
                await ModuleHost.Until(() => (landing.DischargeDetails as IEnumerable<VesselDischargeDetailsResponseViewModel>)?.Count() == 2);

                var records = (IEnumerable<VesselDischargeDetailsResponseViewModel>)landing.DischargeDetails;
                Assert.Equal(new[] { "D1", "D2" }, records.Select(r => r.Entity.DischargeId));
                Assert.Equal("V1", (string)JObject.Parse(host.BodyOf("GetEnvManAttachmentOutstandingDetail"))["VesselId"]);
                // The selected value count follows the number of records listed, two here.
                Assert.Equal(2, landing.SelectedValueCount);
            }
        }
    }
}
