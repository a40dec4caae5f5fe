using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Reports;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Issue 68: 048's oily water waste discharge report, opened from the environmental browse page,
    /// asks the report service for the oil record book's oily water layout, which the added report
    /// member names under another spelling.
    /// </summary>
    public class NameTwinsReportsTests
    {
        [Fact]
        public async Task TheOilyWaterWasteDischargeReportAsksForTheOilRecordBooksOilyWaterLayout()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetVesselHeaderDetail", "{\"Name\":\"Alpha\"}")
                    .Answer("GetReportLightByFilename", "{\"ReportParameters\":[{\"ParameterName\":\"@sVES_ID\"}]}")
                    .Answer("InitiateReportRequest", "\"Q1\"");
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("EnvironmentalManagement", null));
                views.RegisterView<object, OilyWaterWasteDischargeRepotViewModel>("EnvironmentalManagement", "OilyWaterWasteDischargeRepotView");
                var context = new NavigationContext("EnvironmentalManagement", "BrowsePageStartView");
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().EnvironmentalManagement.NavigateOilyWaterWasteDischargeReport(context, "V1");
                var report = (OilyWaterWasteDischargeRepotViewModel)views.CreateViewModel("EnvironmentalManagement", "OilyWaterWasteDischargeRepotView", context, host.Dialogs.ShownParameters[0]);
                await ModuleHost.Until(() => report.VesselName == "Alpha");

                report.PrintCommand.Execute(null);
                await ModuleHost.Until(() => host.BodyOf("InitiateReportRequest") != null);

                var asked = host.Requests.Last(r => r.PathAndQuery.Contains("/GetReportLightByFilename"));
                Assert.EndsWith("reportName=MarineOilRecordBookForOilWaterReport.rpt", asked.PathAndQuery);
            }
        }
    }
}
