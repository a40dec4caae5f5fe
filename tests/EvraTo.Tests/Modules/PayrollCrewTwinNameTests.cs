using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Voyage.CIIWithCorrection;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.GrossPayroll.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Overview;
using EvraTo.Framework.Vessel.ViewModels.Start.Crew;
using Newtonsoft.Json.Linq;
using Xunit;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Screens that named a state by a twin of its member's name: 016's gross payroll overview lists
    /// the vessels at its Payslip Generated stage, 033's COB configuration saves a new next review in
    /// days, and the CII correction dialog shows a berthed port call as berthed. (016's payroll items,
    /// which check a crew's payslip and onboard states, fill their crew grids through a WPF control
    /// provider, its allowance tracker keeps a grid control in a field, and 020's port planning
    /// colours its categories with brushes, so those run only where WPF does.)
    /// </summary>
    public class PayrollCrewTwinNameTests
    {
        [Fact]
        public async Task TheOverviewsPayslipGeneratedStageListsItsVessels()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetPayrollMenuTree", "[{\"Identifier\":\"F1\",\"Description\":\"North Fleet\",\"MenuItemType\":1}]")
                    .Answer("GetOverallPayrollStatusVesselCount", "{\"TotalVesselCount\":3}")
                    .Answer("GetPayrollSummaryPagedList", "{\"Result\":[{\"PayId\":\"P1\",\"VesselName\":\"Aurora\"}],\"PageNumber\":1,\"PageSize\":50,\"TotalPages\":1,\"TotalRecords\":1}");
                var start = ViewModelLocator.GrossPayrollStartViewModel;
                ViewModelBinder.Attach(start, new NavigationContext("GrossPayroll", "GrossPayrollStartView"), null);
                await ModuleHost.Until(() => start.Items != null);
                var overview = start.Items.OfType<GrossPayrollOverviewTabViewModel>().Single();
                await ModuleHost.Until(() => overview.OverallVesselCount != null);

                overview.PayrollProcessStageCommand.Execute(DashboardStatusTracker.PayslipGenerated);
                await ModuleHost.Until(() => overview.PayrollSummaryList != null && overview.PayrollSummaryList.Count() == 1);

                Assert.Equal("Aurora", overview.PayrollSummaryList.Single().Entity.VesselName);
                Assert.Equal("GLAS00000017", (string)JObject.Parse(host.BodyOf("GetPayrollSummaryPagedList"))["RequestEntity"]["StatusId"]);
            }
        }

        [Fact]
        public async Task TheCobConfigurationSavesANewNextReviewInDays()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselSpecificAttributesV2", "[]")
                    .Answer("SaveVesselSpecificAttributesV2", "{\"OperationSuccess\":true,\"Result\":[{\"VesId\":\"V1\"}]}");
                var cob = new COBConfigurationNavigationViewModel();
                cob.HookContext(new NavigationContext("Vessel", "COBConfigurationNavigationView"));
                await cob.OnNavigatedTo("V1");
                var configuration = cob.Items.OfType<COBConfigurationTabViewModel>().Single();

                configuration.NextReviewValue = 6;
                cob.SaveCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("SaveVesselSpecificAttributesV2") != null);

                var review = JArray.Parse(host.BodyOf("SaveVesselSpecificAttributesV2")).Single(a => a["AttributeDetail"] is JObject detail && (int?)detail["AttributeIntValue"] == 6);
                Assert.Equal("D", (string)review["AttributeDetail"]["Identifier"]);
            }
        }

        [Fact]
        public async Task TheCiiCorrectionDialogShowsABerthedPortCallAsBerthed()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVoyageActivityDetails", "{\"ActivityId\":\"A1\",\"IsSeaPassageEvent\":false,\"Events\":[{\"Status\":\"BERTHED\",\"IsEstimatedEventDate\":false,\"EventDate\":\"2026-03-02T08:00:00\"}]}");
                var dialog = new CIIWithCorrectionDialogViewModel();
                dialog.HookContext(new NavigationContext("Common", "CIIWithCorrectionDialogView"));
                await dialog.OnNavigatedTo(new VoyageListParameter { VesselId = "V1", PosId = "POS1" });
                await ModuleHost.Until(() => dialog.PortCallActivity != null);

                Assert.Equal("BTHD", dialog.PortCallActivity.FromStatus);
            }
        }
    }
}
