/*
 * xUnit tests for the insurance view models, run against ModuleHost's canned service answers. One
 * test checks that renewing an insurance record turns it into a new record with its ids cleared
 * and only the chosen section kept. The others check that damage-report views finish without busy
 * flags when no report comes back, and that a tab's attachments follow the report the tab was
 * shown with last.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Marine.InsuranceClaim;
using EvraTo.Framework.Common.Module.ViewModel.InsuranceClaim;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Insurance.ViewModel.Start.DamageReport;
using EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 050: renewing a vessel's insurance from its current details.
    /// </summary>
    public class InsuranceTests
    {
        [Fact]
        public async Task ARenewalStartsAsANewRecordKeepingOnlyTheChosenSection()
        {
            using (var host = new ModuleHost())
            {
                host.Answer("GetInsuranceMaintainerDetails", "{\"PviId\":\"PV1\",\"VesId\":\"V9\","
                    + "\"PURCHInsuranceHullMachineries\":[{\"PviId\":\"PV1\",\"PhmId\":\"H1\"}],"
                    + "\"PURCHInsurancePiclubs\":[{\"PviId\":\"PV1\",\"PaiId\":\"P1\"}]}");
                var renew = new AddEditInsuranceDetailsViewModel();
                await renew.OnNavigatedTo(new Dictionary<string, object> { { "DetailsId", "PV1" }, { "IsCopy", true }, { "IsHMSelected", true }, { "IsPISelected", false } });

                Assert.Contains(host.Requests, r => r.PathAndQuery.EndsWith("GetInsuranceMaintainerDetails?pviId=PV1"));
                Assert.Equal("Renew", renew.Title);
                var details = renew.InsuranceDetails.Entity;
                Assert.True(details.IsCopy);
                Assert.Null(details.PviId);
                Assert.Equal("V9", details.CopiedFromVesselId);
                Assert.Null(details.PURCHInsuranceHullMachineries[0].PhmId);
                Assert.Null(details.PURCHInsuranceHullMachineries[0].PviId);
                Assert.Empty(details.PURCHInsurancePiclubs);
            }
        }

        /// <summary>
        /// No answers are registered. Once the report is idle, DamageDetails is null, and the busy
        /// flags of both its tabs and the shared NavigationContext are cleared.
        /// </summary>
        [Fact]
        public async Task AClaimWhoseDamageReportComesBackEmptyLeavesItsDamageReportTabsNoLongerBusy()
        {
            using (var host = new ModuleHost())
            {
                var context = new NavigationContext("Insurance", "InsuranceStartView");
                var report = new DamageReportViewModel(context);
                report.NavigateRefresh(new InsuranceClaimViewModel(new InsuranceClaim { Id = "CL1", VesId = "V1" }, context));
                await ModuleHost.Until(() => !report.IsBusy);

                Assert.Null(report.DamageDetails);
                Assert.False(report.DamageReportTabs.IsBusy);
                Assert.False(context.IsBusy);
            }
        }

        /// <summary>
        /// The tab is refreshed first with a damage record lacking DamageReportId and then with
        /// DR1, so the attachments' parameters end up with DR1 as source and V1 as vessel. Cleanup
        /// is called before the host is disposed.
        /// </summary>
        [Fact]
        public void ADamageReportTabFirstShownWithoutAReportIdTakesTheDocumentsOfTheReportItIsShownWithNext()
        {
            using (var host = new ModuleHost())
            {
                var context = new NavigationContext("Insurance", "InsuranceStartView");
                var tab = new NatureOfIncidentTabViewModel(context, "V1");
                tab.NavigateRefresh(new InsuranceClaimDamageDetailsResponseViewModel(new InsuranceClaimDamageDetailsResponse { ClaimId = "CL1", VesselId = "V1" }, context, false));
                tab.NavigateRefresh(new InsuranceClaimDamageDetailsResponseViewModel(new InsuranceClaimDamageDetailsResponse { ClaimId = "CL1", VesselId = "V1", DamageReportId = "DR1" }, context, false));

                // The documents' load (GetDocumentDetails) isn't seen here: its client has no address in the tests' settings.
                Assert.Equal("DR1", tab.NatureOfIncidentAttachments.Parameters.SourceId);
                Assert.Equal("V1", tab.NatureOfIncidentAttachments.Parameters.VesselId);
                tab.Cleanup();
            }
        }
    }
}
